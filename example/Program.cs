/*
 * Demonstrates the plug list and the factory in order. It makes sure a list file exists, registers
 * the cnblogs plug with one member, prints the list and does a partial-name search. It then asks
 * the factory for an IArticles by plug name and prints each article.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Code.IPlug;
using Code.IPlug.Entity;

namespace Code.IPlug.Example
{
    /// <summary>
    /// 插件列表与插件工厂的示例
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Adding a single plug fails while no list file exists, as the tests show, so an empty
            // list is written first.
            if (!File.Exists(PlugHandle.FileName))
            {
                PlugHandle.Add(new List<Plug>());
            }

            Plug plug = new Plug();
            plug.Name = "cnblogs";
            plug.Describe = "博客园文章";
            plug.Space = "Code.IPlug.Cnblogs";
            plug.DllFile = "Plug/cnblogs/Plug.Article.dll";
            Members member = new Members();
            member.ClassName = "Code.IPlug.IArticles";
            member.Describe = "提供最新文章模块";
            plug.Members = new List<Members>();
            plug.Members.Add(member);
            // Add refuses a second plug with a name already listed, so a rerun prints the "already
            // in list" message.
            if (PlugHandle.Add(plug))
            {
                Console.WriteLine("插件 cnblogs 已加入列表");
            }
            else
            {
                Console.WriteLine("插件 cnblogs 已在列表中");
            }

            Console.WriteLine("插件列表:");
            foreach (Plug item in PlugHandle.ReadAll())
            {
                Console.WriteLine("  {0}  {1}  {2}  {3}", item.Name, item.Describe, item.Space, item.DllFile);
            }
            // Passing true matches part of a name, so "blog" finds "cnblogs"; Members[0] is the
            // member added above.
            Plug found = PlugHandle.Search("blog", true);
            Console.WriteLine("搜索 blog: {0} ({1}: {2})", found.Name, found.Members[0].ClassName, found.Members[0].Describe);

            IArticles articles = (IArticles)Factory.GetObject("cnblogs", typeof(IArticles));
            foreach (Article article in articles.GetArticles())
            {
                Console.WriteLine("{0} | {1} | {2} | 评论 {3} | 阅读 {4} | {5}",
                    article.Title, article.Author, article.Datatime, article.Replys, article.Views, article.Url);
            }
            // The tests call Factory.Articles() with no plug in the list.
            Console.WriteLine("Factory.Articles(): {0} 篇文章", Factory.Articles().GetArticles().Count);
        }
    }
}
