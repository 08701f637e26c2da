/*
 * Tests the plug list store, which PlugHandle keeps in one file. Each test points the static
 * FileName at a new file in a fresh temp directory, so it starts with no list. The tests cover
 * ordered reads, replacing by index, deleting by name, changes that are refused, whole and partial
 * search, and a file holding another serialized type. The tests run one at a time because FileName
 * is shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Code.IPlug;
using Code.IPlug.Entity;
using Xunit;

// PlugHandle.FileName and the current directory are static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Code.IPlug.Tests
{
    public class PlugHandleTests
    {
        public PlugHandleTests()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            PlugHandle.FileName = Path.Combine(dir, "Plug.dat");
        }

        /// <summary>
        /// Giving each plug a DllFile derived from its name lets later asserts tell which copy of a
        /// plug was kept.
        /// </summary>
        static Plug NewPlug(string name)
        {
            Plug plug = new Plug();
            plug.Name = name;
            plug.DllFile = name + ".dll";
            return plug;
        }

        [Fact]
        public void ListLivesInItsFile()
        {
            // Writing the empty list creates the file that later Add calls need.
            Assert.True(PlugHandle.Add(new List<Plug>()));
            Plug cnblogs = NewPlug("cnblogs");
            Members member = new Members();
            member.ClassName = "Code.IPlug.IArticles";
            member.Describe = "文章";
            cnblogs.Members = new List<Members>();
            cnblogs.Members.Add(member);
            Assert.True(PlugHandle.Add(cnblogs));
            Assert.True(PlugHandle.Add(NewPlug("news")));

            List<Plug> list = PlugHandle.ReadAll();
            // ReadAll returns plugs in the order they were added.
            Assert.Equal(new string[] { "cnblogs", "news" }, list.ConvertAll(delegate(Plug p) { return p.Name; }).ToArray());
            Assert.Equal("cnblogs.dll", list[0].DllFile);
            Assert.Equal("Code.IPlug.IArticles", list[0].Members[0].ClassName);
            Assert.Equal("文章", list[0].Members[0].Describe);

            // The index is zero-based: 1 replaces "news", the second entry.
            Assert.True(PlugHandle.Set(1, NewPlug("weather")));
            Assert.Equal("weather", PlugHandle.ReadAll()[1].Name);

            // Removing the first entry shifts "weather" to index 0.
            Assert.True(PlugHandle.Delete("cnblogs"));
            list = PlugHandle.ReadAll();
            Assert.Single(list);
            Assert.Equal("weather", list[0].Name);
        }

        [Fact]
        public void ChangesThatBreakTheRulesGiveFalse()
        {
            // With no list file, Add returns false and does not create the file.
            Assert.False(PlugHandle.Add(NewPlug("cnblogs")));
            Assert.False(File.Exists(PlugHandle.FileName));

            PlugHandle.Add(new List<Plug>());
            Assert.True(PlugHandle.Add(NewPlug("cnblogs")));
            Plug again = NewPlug("cnblogs");
            again.DllFile = "other.dll";
            Assert.False(PlugHandle.Add(again));
            // With one plug listed, index 1 is out of range, so Set returns false.
            Assert.False(PlugHandle.Set(1, NewPlug("news")));
            Assert.False(PlugHandle.Delete("news"));

            List<Plug> list = PlugHandle.ReadAll();
            Assert.Single(list);
            Assert.Equal("cnblogs.dll", list[0].DllFile);
        }

        [Fact]
        public void SearchMatchesWholeOrPartOfName()
        {
            // Searching with no list file gives null instead of throwing.
            Assert.Null(PlugHandle.Search("cnblogs", false));

            PlugHandle.Add(new List<Plug>());
            PlugHandle.Add(NewPlug("cnblogs"));
            PlugHandle.Add(NewPlug("blog"));
            Assert.Equal("blog", PlugHandle.Search("blog", false).Name);
            // Both names contain "blog"; the partial search returns "cnblogs", which was added
            // first.
            Assert.Equal("cnblogs", PlugHandle.Search("blog", true).Name);
            // With false, only a whole name matches, so "cnblog" finds nothing.
            Assert.Null(PlugHandle.Search("cnblog", false));
            Assert.Null(PlugHandle.Search("weather", true));
        }

        [Fact]
        public void BinderRefusesOtherTypes()
        {
            using (Stream stream = File.Create(PlugHandle.FileName))
            {
                new BinaryFormatter().Serialize(stream, new List<string>(new string[] { "cnblogs" }));
            }
            // The file holds a serialized List<string> rather than a plug list, so reading it
            // throws.
            Assert.Throws<SerializationException>(delegate { PlugHandle.ReadAll(); });
            // Search returns null for the same file instead of passing the exception on.
            Assert.Null(PlugHandle.Search("cnblogs", true));
        }
    }
}
