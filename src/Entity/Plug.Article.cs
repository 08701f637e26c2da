/*
 * Holds one article record as plain serializable fields: category, address, title, view and reply
 * counts, publish time as text, author and site name. The only shared rule is in Url and Title,
 * whose setters refuse null or empty text with an ApplicationException. A new Article therefore
 * starts with both still null, and they stay null until assigned; once assigned, they can never be
 * set back to empty. The other members take any value unchecked, including negative counts.
 * IArticles.GetArticles hands back lists of these objects.
 */
using System;

namespace Code.IPlug.Entity
{
    /// <summary>
    /// 文章
    /// </summary>
    [Serializable]
    public class Article
    {
        /// <summary>
        /// 文章分类
        /// </summary>
        private string category;

        /// <summary>
        /// 文章分类
        /// </summary>
        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        /// <summary>
        /// 文章网站Url
        /// </summary>
        private string url;

        /// <summary>
        /// 文章网站Url
        /// </summary>
        public string Url
        {
            set
            {
                // Null is tested before Length, so a null value throws the ApplicationException
                // here rather than a NullReferenceException. Whitespace such as " " has length 1
                // and is accepted.
                if (value == null || value.Length == 0)
                {
                    throw new ApplicationException("文章的连接地址不能为空!");
                }
                else
                {
                    url = value;
                }
            }
            get
            {
                return url;
            }
        }

        /// <summary>
        /// 文章的标题
        /// </summary>
        private string title;

        /// <summary>
        /// 文章的标题
        /// </summary>
        public string Title
        {
            set
            {
                // Same check as Url: null or "" throws and leaves the previous title in place.
                if (value == null || value.Length == 0)
                {
                    throw new ApplicationException("文章的标题不能为空!");
                }
                else
                {
                    title = value;
                }
            }
            get
            {
                return title;
            }
        }

        /// <summary>
        /// 文章点击率
        /// </summary>
        private int views;

        /// <summary>
        /// 文章点击率
        /// </summary>
        public int Views
        {
            // No range check, so any int, including a negative one, is stored.
            get { return views; }
            set { views = value; }
        }

        /// <summary>
        /// 文章评论数量
        /// </summary>
        private int replys;

        /// <summary>
        /// 文章评论数量
        /// </summary>
        public int Replys
        {
            get { return replys; }
            set { replys = value; }
        }

        /// <summary>
        /// 文章发表时间
        /// </summary>
        private string datatime;

        /// <summary>
        /// 文章发表时间
        /// </summary>
        public string Datatime
        {
            // Kept as unparsed text, so no date format is enforced and ordering by this value is
            // textual.
            get { return datatime; }
            set { datatime = value; }
        }

        /// <summary>
        /// 文章的作者
        /// </summary>
        private string author;

        /// <summary>
        /// 文章的作者
        /// </summary>
        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        /// <summary>
        /// 网站名称
        /// </summary>
        private string site;

        /// <summary>
        /// 网站名称
        /// </summary>
        public string Site
        {
            get { return site; }
            set { site = value; }
        }
    } 
}
