using System.IO;
using Xunit;

namespace RalvaNex.Tests
{
    /// <summary>
    /// This shares the "printer" collection so it never runs in parallel with PrinterListTests.
    /// </summary>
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
            // Single- and double-dash option spellings are both accepted. With 3 sheets and 2
            // copies, 6 pages are printed.
            string ps = ProgramRun.Print(out log, "-l", "sample.xpg", "-sheets", "3", "--copies", "2", "-k", "XY");
            Assert.True(ps != null, log);
            Assert.Equal(6, ProgramRun.CountPages(ps));
        }

        [Fact]
        public void SystemFolderOptionFindsTheLayoutThere()
        {
            // The folder name is fixed, so the layout file is overwritten on each run.
            string folder = Path.Combine(Path.GetTempPath(), "melvovan-sys");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "own.xpg"),
                "<kbltxpg><style>page { width: 400; height: 250; }</style><page id=\"pg\"><label>eigen</label></page></kbltxpg>");
            string log;
            string ps = ProgramRun.Print(out log, "-s", folder, "-l", "own.xpg");
            Assert.True(ps != null, log);
            // Separators are unified so the check holds with either slash.
            Assert.Contains("melvovan-sys\\own.xpg", log.Replace('/', '\\'));
        }

        [Fact]
        public void OptionWithoutValueLogsTheSyntaxAndPrintsNothing()
        {
            // An option followed by another option counts as having no value, and nothing is
            // printed.
            string log = ProgramRun.Run("-k", "-l", "sample.xpg");
            Assert.Contains("Syntaxfehler -k", log);
            Assert.Contains("SYNTAX:", log);
            Assert.DoesNotContain("BeginPrint", log);
            log = ProgramRun.Run("-s", "-l", "sample.xpg");
            Assert.Contains("Syntaxfehler -s", log);
            Assert.DoesNotContain("BeginPrint", log);
            // an option as the last argument
            log = ProgramRun.Run("-l", "sample.xpg", "--copies");
            Assert.Contains("parseCmdLine:", log);
            Assert.DoesNotContain("BeginPrint", log);
        }

        [Fact]
        public void ConfiguredSheetsPerPageOfOneDigitAreUsed()
        {
            // This test changes the program's own config file. The finally block restores it even
            // when an assertion fails.
            string config = ProgramRun.Exe + ".config";
            string original = File.ReadAllText(config);
            try
            {
                // With two labels to a page, the two sheets fit on one page.
                File.WriteAllText(config, original.Replace("</appSettings>", "<add key=\"paper-sheets\" value=\"2\" /></appSettings>"));
                string log;
                string ps = ProgramRun.Print(out log, "-l", "sample.xpg", "-sheets", "2");
                Assert.True(ps != null, log);
                // two labels on one page
                Assert.Equal(1, ProgramRun.CountPages(ps));
            }
            finally
            {
                File.WriteAllText(config, original);
            }
        }

        [Fact]
        public void MissingLayoutIsReported()
        {
            string log = ProgramRun.Run("-l", "missing.xpg");
            Assert.Contains("Layout-File nicht gefunden oder leer.", log);
        }
    }
}
