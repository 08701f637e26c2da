/*
 * Keeps the registry of Plug records in one binary file named by FileName. Each operation reads
 * the whole list through ReadAll, changes it in memory, then rewrites the whole file with
 * FileMode.Create. ReadAll needs the file to exist, so Add(List<Plug>) is the only call that can
 * create it; until then, Add(Plug), Set and Delete return false, and Search returns null.
 * Deserialization goes through PlugBinder, which admits only Plug, Members and lists or arrays of
 * them. Except for ReadAll, the public methods catch every exception and report it as false or
 * null.
 */
using System;
using System.Collections.Generic;
using Code.IPlug.Entity;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;

namespace Code.IPlug
{
    /// <summary>
    /// 插件的基本操作
    /// </summary>
    public class PlugHandle
    {
        /// <summary>
        /// 插件列表
        /// </summary>
        static string filename = "Plug.dat";

        /// <summary>
        /// 文件路径
        /// </summary>
        public static string FileName
        {
            get { return filename; }
            // A relative name such as the default "Plug.dat" resolves against the process's
            // current directory, and the new value applies to every later call.
            set { filename = value; }
        }


        /// <summary>
        /// 读取插件
        /// </summary>
        /// <returns></returns>
        public static List<Plug> ReadAll()
        {
            IFormatter formatter = new BinaryFormatter();
            // The binder must be set before Deserialize so that every type named in the stream is
            // checked by PlugBinder.
            formatter.Binder = new PlugBinder();
            // FileMode.Open throws if the file is missing; ReadAll does not catch this, so callers
            // get the exception.
            Stream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                // Fails with an InvalidCastException if the stored root object is an allowed type
                // other than List<Plug>, such as a single Plug.
                return (List<Plug>)formatter.Deserialize(stream);
            }
            finally
            {
                stream.Close();
            }
        }
        /// <summary>
        /// 插入插件
        /// </summary>
        /// <param name="plug"></param>
        /// <returns></returns>
        public static bool Add(Plug plug)
        {
            try
            {
                List<Plug> list = ReadAll();
                foreach (Plug item in list)
                {
                    // Names are compared with ==, which is ordinal and case-sensitive, so "Blog"
                    // and "blog" count as different plugins; a duplicate returns false without
                    // writing.
                    if (item.Name == plug.Name)
                    {
                        return false;
                    }
                }
                list.Add(plug);
                IFormatter formatter = new BinaryFormatter();
                Stream stream = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                try
                {
                    formatter.Serialize(stream, list);
                }
                finally
                {
                    stream.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 插入插件
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool Add(List<Plug> list)
        {
            try
            {
                IFormatter formatter = new BinaryFormatter();
                // Writes the list exactly as given, with no check for duplicate names.
                Stream stream = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                try
                {
                    formatter.Serialize(stream, list);
                }
                finally
                {
                    stream.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置插入插件
        /// </summary>
        /// <param name="i"></param>
        /// <param name="plug"></param>
        /// <returns></returns>
        public static bool Set(int i,Plug plug)
        {
            try
            {
                List<Plug> list = ReadAll();
                // An index outside 0..Count-1 throws, which the catch turns into false; the
                // replacement is not checked for a duplicate name.
                list[i] = plug;
                IFormatter formatter = new BinaryFormatter();
                Stream stream = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                try
                {
                    formatter.Serialize(stream, list);
                }
                finally
                {
                    stream.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除插件
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool Delete(string name)
        {
            try
            {
                List<Plug> list = ReadAll();
                // j follows the position of the current item. Returning right after RemoveAt means
                // the enumeration never continues over the changed list, and only the first match
                // is removed.
                int j = 0;
                foreach (Plug item in list)
                {
                    if (item.Name == name)
                    {
                        list.RemoveAt(j);
                        // The result of the save is returned, so false means writing failed.
                        return Add(list);
                    }
                    j++;
                }
                // No entry had that name, so nothing is written.
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 搜索插件
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Plug Search(string name, bool fuzzy)
        {
            try
            {
                List<Plug> list = ReadAll();               
                foreach (Plug item in list)
                {
                    // Within each entry, the exact test runs first, but list order decides. For
                    // example, with entries "abc" then "ab", a fuzzy search for "ab" returns
                    // "abc".
                    if (item.Name == name)
                    {
                        return item;
                    }
                    if (fuzzy)
                    {
                        // With fuzzy set, the first entry in list order whose name contains the
                        // text wins. An empty name matches the first entry.
                        if (item.Name.IndexOf(name) != -1)
                        {
                            return item;
                        }
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 只允许反序列化插件列表相关的类型
        /// </summary>
        private sealed class PlugBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The assembly-qualified name is resolved here, so a type that cannot be loaded is
                // refused before any allow-list check.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null)
                {
                    throw new SerializationException("不允许的类型: " + typeName);
                }
                // Arrays are judged by their element type, so Plug[] and Members[] pass, which the
                // backing arrays of List<Plug> and List<Members> need.
                Type check = type.IsArray ? type.GetElementType() : type;
                if (check == typeof(List<Plug>) || check == typeof(Plug)
                    || check == typeof(List<Members>) || check == typeof(Members))
                {
                    return type;
                }
                throw new SerializationException("不允许的类型: " + typeName);
            }
        }
    }
}
