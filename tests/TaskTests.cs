using System.Collections.Generic;
using System.IO;
using RalvaNex.Exceptions;
using RalvaNex.IO;
using RalvaNex.Task;
using Xunit;

namespace RalvaNex.Tests
{
    /// <summary>
    /// This test writes to SymTab.global, so it runs apart from other tests that use it.
    /// </summary>
    [Collection("global")]
    public class TaskTests
    {
        /// <summary>
        /// This subclass exposes the protected layout, printer and XPG text to the assertions.
        /// </summary>
        class Task : SetPrinter
        {
            public string Layout { get { return mLayout; } }
            public string Printer { get { return mPrinter; } }
            public string XPG() { return GetXPG(); }
        }

        [Fact]
        public void SetPrinterReadsItsLayoutOrGivesTheErrorPage()
        {
            using (var folders = new ServerFolders())
            {
                File.WriteAllText(Path.Combine(folders.Sys, "lbl.xpg"), "<kbltxpg><page/></kbltxpg>");
                var data = new SymTab("data", null);
                // The layout is found in the folder given by folders.Sys.
                data["prtlayout"] = "/lbl.xpg";
                data["printto"] = "Label";
                var task = new Task();
                Assert.Equal(true, task.runTask(data));
                Assert.Equal("SetPrinter", task.Name);
                Assert.Equal("Label", task.Printer);
                // The key is stored in upper case, but lookups ignore case.
                Assert.Equal("/lbl.xpg", task.SymTab["PRTLAYOUT"]);
                Assert.Equal("<kbltxpg><page/></kbltxpg>", task.XPG());

                data.Remove("printto");
                data["prtlayout"] = "/fehlt.xpg";
                task.runTask(data);
                // Without "printto", the printer from the previous run is kept.
                Assert.Equal("Label", task.Printer);
                string page = task.XPG();
                Assert.Contains("<style href=\"/css/nve.css\" />", page);
                // A missing layout gives an error page that names the requested path.
                Assert.Contains("<label class=\"fs15\">/fehlt.xpg</label>", page);
                // With no printer set in the data, all three lookups fall back to "STANDARD".
                Assert.Equal("STANDARD", SetPrinter.LabelPrinter(data));
                Assert.Equal("STANDARD", SetPrinter.NVEPrinter(data));
                Assert.Equal("STANDARD", SetPrinter.LayoutPrinter(data));
            }
        }

        [Fact]
        public void ErrorPageIsALayoutThatPrints()
        {
            var task = new Task();
            task.runTask(new SymTab("data", null));
            // These folders must be set before LayoutProbe reads the error page.
            SymTab.global["CUSTPATH"] = Path.Combine(ProgramRun.Root, "src", "MelvoVan", "prtcust");
            SymTab.global["SYSPATH"] = Path.Combine(ProgramRun.Root, "src", "MelvoVan", "prtsys");
            var page = new LayoutProbe(new PrinterList.PrinterData(), task.XPG()).Page;
            Assert.Equal(400, page.Width);
            Assert.Equal(3, page.SubElements[0].SubElements.Count);
            Assert.Equal("ERROR:", page.SubElements[0].SubElements[0].Text);
        }

        [Fact]
        public void DirectoryWalksVisitSubfoldersFirstAndStopOnTrue()
        {
            string root = Path.Combine(Path.GetTempPath(), "melvovan-walk");
            Directory.CreateDirectory(Path.Combine(root, "a"));
            Directory.CreateDirectory(Path.Combine(root, "b"));
            File.WriteAllText(Path.Combine(root, "a", "x.txt"), "");
            File.WriteAllText(Path.Combine(root, "b", "y.log"), "");
            File.WriteAllText(Path.Combine(root, "z.txt"), "");
            var seen = new List<string>();
            new DirectoryIO().walkFolders(root, (p, f, filter) => { seen.Add(f); return false; });
            Assert.Equal(3, seen.Count);
            // Subfolders are walked before the files of the folder itself, so z.txt comes last.
            Assert.Equal("z.txt", seen[2]);
            seen.Clear();
            new DirectoryIO().walkFoldersFilter(root, "*.txt", (p, f, filter) => { seen.Add(f + filter); return false; });
            // The filter is passed to the callback, and y.log is skipped.
            Assert.Equal(new[] { "x.txt*.txt", "z.txt*.txt" }, seen);
            seen.Clear();
            var walker = new DirectoryIO();
            walker.walkFolders(root, (p, f, filter) => { seen.Add(f); return true; });
            // Returning true ends the walk after the first file.
            Assert.Single(seen);
            // a stop ends that walk only
            walker.walkFolders(root, (p, f, filter) => { seen.Add(f); return false; });
            // The first walk added 1 file and this one adds 3 more, making 4.
            Assert.Equal(4, seen.Count);
        }

        [Fact]
        public void JsonErrorIndexGivesLineAndColumn()
        {
            int line, col;
            new JsonDeserializationException("x", 3).GetLineAndColumn("a\nbc", out line, out col);
            Assert.Equal(new[] { 2, 2 }, new[] { line, col });
            new JsonDeserializationException("x", 1).GetLineAndColumn("a\nbc", out line, out col);
            Assert.Equal(new[] { 1, 2 }, new[] { line, col });
            new JsonDeserializationException("x", 99).GetLineAndColumn("a\n\nbc", out line, out col);
            Assert.Equal(new[] { 3, 3 }, new[] { line, col });
            new JsonDeserializationException("x", -1).GetLineAndColumn("a\nbc", out line, out col);
            Assert.Equal(new[] { 1, 1 }, new[] { line, col });
            Assert.Throws<System.ArgumentNullException>(() => new JsonDeserializationException("x", 0).GetLineAndColumn(null, out line, out col));
        }
    }
}
