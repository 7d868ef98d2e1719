using System.IO;
using Xunit;

namespace RalvaNex.Tests
{
    [Collection("printer")]
    public class ProgramTests
    {
        [Fact]
        public void PrinterListNamesTheQueueAndItsPaperSizes()
        {
            string log = ProgramRun.Run("printer-list");
            Assert.Contains("Drucker : 'Label'", log);
            Assert.Contains("Papier-Name : 'A4'", log);
        }

        [Fact]
        public void PrintsALayoutOnTheConfiguredPrinter()
        {
            string log;
            string ps = ProgramRun.Print(out log, "sample.xpg");
            Assert.True(ps != null, log);
            Assert.StartsWith("%!PS", ps);
            Assert.Equal(1, ProgramRun.CountPages(ps));
        }

        [Fact]
        public void SheetsTimesCopiesArePrinted()
        {
            string log;
            string ps = ProgramRun.Print(out log, "-l", "sample.xpg", "-sheets", "3", "--copies", "2", "-k", "XY");
            Assert.True(ps != null, log);
            Assert.Equal(6, ProgramRun.CountPages(ps));
        }

        [Fact]
        public void SystemFolderOptionFindsTheLayoutThere()
        {
            string folder = Path.Combine(Path.GetTempPath(), "melvovan-sys");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "own.xpg"),
                "<kbltxpg><style>page { width: 400; height: 250; }</style><page id=\"pg\"><label>eigen</label></page></kbltxpg>");
            string log;
            string ps = ProgramRun.Print(out log, "-s", folder, "-l", "own.xpg");
            Assert.True(ps != null, log);
            Assert.Contains("melvovan-sys\\own.xpg", log.Replace('/', '\\'));
        }

        [Fact]
        public void OptionWithoutValueLogsTheSyntaxAndStillPrints()
        {
            string log;
            string ps = ProgramRun.Print(out log, "-k", "-l", "sample.xpg");
            Assert.Contains("Syntaxfehler -k", log);
            Assert.Contains("SYNTAX:", log);
            Assert.True(ps != null, log);
        }

        [Fact]
        public void MissingLayoutIsReported()
        {
            string log = ProgramRun.Run("-l", "missing.xpg");
            Assert.Contains("Layout-File nicht gefunden oder leer.", log);
        }
    }
}
