/*
 * Downloads the blog home page and turns each post block in it into an Article. The page address
 * is fixed in the constructor, from CNBLOGS_URL when that is set and non-empty, otherwise the
 * public home page. GetArticles splits the HTML at each post's opening div, then pulls the link,
 * title, author and publish text out with regexes. The Number helper reads the two counts.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Code.IPlug.Entity;

namespace Code.IPlug.Cnblogs
{
    /// <summary>
    /// 博客园首页文章
    /// </summary>
    public class Articles : IArticles
    {
        /// <summary>
        /// 博客园首页地址(环境变量 CNBLOGS_URL 可替换)
        /// </summary>
        private string url;

        /// <summary>
        /// 博客园首页文章
        /// </summary>
        public Articles()
        {
            url = Environment.GetEnvironmentVariable("CNBLOGS_URL");
            // An empty variable counts as unset, so setting CNBLOGS_URL to "" still gives the
            // default address.
            if (url == null || url.Length == 0)
            {
                url = "https://www.cnblogs.com/";
            }
        }

        /// <summary>
        /// 获取新闻列表
        /// </summary>
        /// <returns></returns>
        public List<Article> GetArticles()
        {
            WebClient client = new WebClient();
            client.Encoding = Encoding.UTF8;
            string html = client.DownloadString(url);
            List<Article> list = new List<Article>();
            // Splitting on the exact opening tag leaves the text before the first post in
            // items[0], which the loop skips; a page with two posts gives three pieces.
            string[] items = html.Split(new string[] { "<div class=\"post_item\">" }, StringSplitOptions.None);
            // 第一段是列表之前的内容
            for (int i = 1; i < items.Length; i++)
            {
                // If a block has no title link, the failed match's groups give empty strings, so
                // Url and Title become "" rather than null.
                Match title = Regex.Match(items[i], "<a class=\"titlelnk\" href=\"([^\"]*)\"[^>]*>([^<]*)</a>");
                Article article = new Article();
                article.Url = title.Groups[1].Value;
                article.Title = title.Groups[2].Value;
                article.Author = Regex.Match(items[i], "<a href=\"[^\"]*\" class=\"lightblue\">([^<]*)</a>").Groups[1].Value;
                // The lazy capture and the \s* on both sides trim the whitespace around the
                // publish text; "发布于 a b\n<span" yields "a b".
                article.Datatime = Regex.Match(items[i], "发布于\\s*([^<]*?)\\s*<").Groups[1].Value;
                article.Replys = Number(items[i], "评论");
                article.Views = Number(items[i], "阅读");
                article.Site = "博客园";
                article.Category = "首页";
                list.Add(article);
            }
            return list;
        }

        /// <summary>
        /// 读取 评论(N)、阅读(N) 中的数字
        /// </summary>
        /// <param name="item">文章的 HTML</param>
        /// <param name="label">数字前的文字</param>
        /// <returns>没有时为 0</returns>
        static int Number(string item, string label)
        {
            // Matches the label followed by digits in parentheses, so "评论(4)" gives 4; a block
            // without the label gives 0 instead of failing.
            Match match = Regex.Match(item, label + "\\((\\d+)\\)");
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }
    }
}
