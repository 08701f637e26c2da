using System;
using System.Collections.Generic;
namespace Code.IPlug.Entity
{
    /// <summary>
    /// 插件 DLL
    /// </summary>
    [Serializable]
    public class Plug
    {
        /// <summary>
        /// 插件的名字
        /// </summary>
        private string name;

        /// <summary>
        /// 插件的名字
        /// </summary>
        public string Name
        {
            // Name is the key used by Add, Delete and Search; Add refuses a second entry with the
            // same name.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 插件的描述
        /// </summary>
        private string describe;

        /// <summary>
        /// 插件的描述
        /// </summary>

        public string Describe
        {
            get { return describe; }
            set { describe = value; }
        }

        /// <summary>
        /// 插件的命名空间
        /// </summary>
        private string space;

        /// <summary>
        /// 插件的命名空间
        /// </summary>

        public string Space
        {
            get { return space; }
            set { space = value; }
        }

        /// <summary>
        /// 插件DLL所在的路径
        /// </summary>
        private string dllfile;

        /// <summary>
        /// 插件DLL所在的路径
        /// </summary>

        public string DllFile
        {
            // The path is passed to Assembly.LoadFrom as it is, so a relative path depends on the
            // current directory.
            get { return dllfile; }
            set { dllfile = value; }
        }

        /// <summary>
        /// 插件实例化时的方式
        /// </summary>
        private List<Members> members;

        /// <summary>
        /// 插件实例化时的方式
        /// </summary>
        public List<Members> Members
        {
            // This list is stored as part of each entry. The binder accepts it because both
            // Members and List<Members> are on its allowed list.
            get { return members; }
            set { members = value; }
        }
    }
}
