using System;

namespace Code.IPlug.Entity
{
    /// <summary>
    /// 插件的成员
    /// </summary>
    [Serializable]
    public class Members
    {
        /// <summary>
        /// 工厂类
        /// </summary>
        private string classname;

        /// <summary>
        /// 工厂类
        /// </summary>
        public string ClassName
        {
            // Plain getter and setter with no check, so a null or empty class name is stored as
            // given.
            get { return classname; }
            set { classname = value; }
        }

        /// <summary>
        /// 工厂类型的描述
        /// </summary>
        private string describe;

        /// <summary>
        /// 工厂类型的描述
        /// </summary>
        public string Describe
        {
            // Describe is free text and may stay null.
            get { return describe; }
            set { describe = value; }
        }
    }
}
