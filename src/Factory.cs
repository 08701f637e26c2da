using System;
using System.Reflection;
using Code.IPlug.Entity;
using System.Reflection.Emit;

namespace Code.IPlug
{
    /// <summary>
    /// 插件工厂类
    /// </summary>
    public class Factory
    {
        /// <summary>
        /// 第一种创建工厂的方式
        /// </summary>
        /// <param name="dllfile">插件的Dll文件</param>
        /// <param name="type">需要创建的类型</param>
        /// <returns></returns>
        static object GetObj(string dllfile, Type type)
        {
            Assembly asm = Assembly.LoadFrom(dllfile);
            object obj = null;
            foreach (Module module in asm.GetModules())
            {
                foreach (Type newType in module.GetTypes())
                {
                    // IsAssignableFrom is true for classes and interfaces that implement or derive
                    // from the requested type, and for the requested type itself.
                    if (type.IsAssignableFrom(newType))
                    {
                        // There is no break, so when several types match, the last one found
                        // across all modules is returned.
                        obj = asm.CreateInstance(newType.FullName);
                    }
                }
            }
            // This is null when no type in the library matches the requested type.
            return obj;
        }

        /// <summary>
        /// 第一种方式(根据插件名称创建)
        /// </summary>
        /// <param name="name">插件名称</param>
        /// <param name="type">工厂类型</param>
        /// <returns></returns>
        public static object GetObject(string name, Type type)
        {
            // The match on name is exact because fuzzy is false; Search returns null when the name
            // is absent or the list file cannot be read, and then no object is created.
            Plug plug = PlugHandle.Search(name, false);
            if (plug == null)
            {
                return null;
            }
            Assembly asm = Assembly.LoadFrom(plug.DllFile);
            object obj = null;
            foreach (Module module in asm.GetModules())
            {
                foreach (Type newType in module.GetTypes())
                {
                    if (type.IsAssignableFrom(newType))
                    {
                        // CreateInstance by full name calls the public parameterless constructor
                        // of the matching type.
                        obj = asm.CreateInstance(newType.FullName);
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// 博客园文章
        /// </summary>
        /// <returns>文章接口</returns>
        public static IArticles Articles()
        {
            // The path depends on the current directory at the time of the call, not on where the
            // program is stored.
            return (IArticles)GetObj(Environment.CurrentDirectory + "\\Plug\\cnblogs\\Plug.Article.dll", typeof(IArticles));
        }
    }
}
