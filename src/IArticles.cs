using System.Collections.Generic;
using Code.IPlug.Entity;

namespace Code.IPlug
{
    /// <summary>
    /// 提供最新文章模块
    /// </summary>
    public interface IArticles
    {
        /// <summary>
        /// 获取新闻列表
        /// </summary>
        /// <returns></returns>
        List<Article> GetArticles();
    }
} 
