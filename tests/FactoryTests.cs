/*
 * Tests article parsing and the factory against a local page instead of the live site. The
 * constructor writes two post blocks from the Item template into a temp file. It points
 * CNBLOGS_URL at that file and gives each test its own list file. Articles reads CNBLOGS_URL when
 * it is constructed, so every object the factory builds here parses that page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Code.IPlug;
using Code.IPlug.Entity;
using Xunit;

namespace Code.IPlug.Tests
{
    public class FactoryTests
    {
        /// <summary>
        /// Template for one post; the placeholders are the url, title, author, publish text,
        /// comment count and view count, set into the markup the regexes in Articles look for.
        /// </summary>
        const string Item = "<div class=\"post_item\">\n<div class=\"post_item_body\">\n"
            + "<h3><a class=\"titlelnk\" href=\"{0}\" target=\"_blank\">{1}</a></h3>\n"
            + "<p class=\"post_item_summary\">摘要</p>\n<div class=\"post_item_foot\">\n"
            + "<a href=\"https://www.cnblogs.com/someone/\" class=\"lightblue\">{2}</a>\n发布于 {3}\n"
            + "<span class=\"article_comment\"><a href=\"#\" class=\"gray\">评论({4})</a></span>"
            + "<span class=\"article_view\"><a href=\"#\" class=\"gray\">阅读({5})</a></span></div>\n</div>\n</div>\n";

        public FactoryTests()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string page = Path.Combine(dir, "index.html");
            File.WriteAllText(page, "<html><body><div id=\"post_list\">\n"
                + string.Format(Item, "https://www.cnblogs.com/a/p/1.html", "插件工厂", "张三", "2026-12-01 08:30", 4, 321)
                + string.Format(Item, "https://www.cnblogs.com/b/p/2.html", "Mono", "李四", "2026-12-02 19:05", 0, 7)
                + "</div></body></html>", Encoding.UTF8);
            // The file URI lets WebClient read the page from disk; it must be set before any
            // Articles object is created, since only its constructor reads it.
            Environment.SetEnvironmentVariable("CNBLOGS_URL", new Uri(page).AbsoluteUri);
            // Makes relative paths, such as the plug's DllFile, resolve against the test output
            // folder rather than wherever the runner started.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // xUnit builds a new instance per test, so each test starts with no list file in a
            // fresh directory.
            PlugHandle.FileName = Path.Combine(dir, "Plug.dat");
        }

        [Fact]
        public void ArticlesReadsTheCnblogsList()
        {
            List<Article> list = Factory.Articles().GetArticles();
            Assert.Equal(2, list.Count);
            Assert.Equal("https://www.cnblogs.com/a/p/1.html", list[0].Url);
            Assert.Equal("插件工厂", list[0].Title);
            Assert.Equal("张三", list[0].Author);
            Assert.Equal("2026-12-01 08:30", list[0].Datatime);
            Assert.Equal(4, list[0].Replys);
            Assert.Equal(321, list[0].Views);
            Assert.Equal("博客园", list[0].Site);
            Assert.Equal("首页", list[0].Category);
            Assert.Equal("https://www.cnblogs.com/b/p/2.html", list[1].Url);
            Assert.Equal("Mono", list[1].Title);
            Assert.Equal("李四", list[1].Author);
            Assert.Equal("2026-12-02 19:05", list[1].Datatime);
            // The second post carries "评论(0)", so this 0 comes from a real match, not from the
            // missing-label fallback.
            Assert.Equal(0, list[1].Replys);
            Assert.Equal(7, list[1].Views);
        }

        [Fact]
        public void GetObjectCreatesTypeFromListedPlug()
        {
            Plug plug = new Plug();
            plug.Name = "cnblogs";
            plug.DllFile = "Plug/cnblogs/Plug.Article.dll";
            // The empty list must exist before the single plug can be added.
            PlugHandle.Add(new List<Plug>());
            PlugHandle.Add(plug);

            IArticles articles = (IArticles)Factory.GetObject("cnblogs", typeof(IArticles));
            Assert.Equal("Mono", articles.GetArticles()[1].Title);
            // The plug is listed, but a type it does not provide gives null.
            Assert.Null(Factory.GetObject("cnblogs", typeof(IDisposable)));
            // A name that is not in the list also gives null rather than throwing.
            Assert.Null(Factory.GetObject("absent", typeof(IArticles)));
        }
    }
}
