using System;
using System.Collections.Generic;
using Xunit;

namespace RalvaNex.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel. This matters because both classes
    /// use the PrinterList.I singleton.
    /// </summary>
    [Collection("printer")]
    public class PrinterListTests
    {
        [Fact]
        public void EntriesAreKeptByName()
        {
            PrinterList list = PrinterList.I;
            // The list is shared, so it is emptied first to keep entries from other tests out.
            list.Clear();
            var pd = list.CreatePrinterData("Band");
            Assert.Equal("Band", pd.Name);
            Assert.True(pd.IsDirty);
            // A second entry with an existing name is refused.
            Assert.Throws<ArgumentException>(() => list.CreatePrinterData("Band"));
            list.CreatePrinterData("Rolle");
            Assert.Same(pd, list["Band"]);
            Assert.Equal(new List<string> { "Band", "Rolle" }, list.GetPrinterNames());
            list.Remove("Band");
            // Removing a name that is not in the list is not an error.
            list.Remove("gibt es nicht");
            Assert.Equal(new List<string> { "Rolle" }, list.GetPrinterNames());
            Assert.Throws<KeyNotFoundException>(() => list["Band"]);
            list.Clear();
            Assert.Equal(0, list.Count);
            // An empty list gives an empty string as the first name, never null.
            Assert.Equal("", list.GetFirstPrinterName());
        }

        [Fact]
        public void LoadHasAnEntryForEachQueueAndPaperSize()
        {
            PrinterList list = PrinterList.I;
            list.CreatePrinterData("alt");
            // Load replaces every entry, including ones created by hand.
            list.Load();
            Assert.DoesNotContain("alt", list.GetPrinterNames());
            // US Letter has the raw kind 1
            var letter = list["Label(1)"];
            Assert.Equal("Label", letter.SysName);
            Assert.Equal(1, letter.PaperSizeRaw);
            Assert.Equal(850, letter.PaperSizeW);
            Assert.Equal(1100, letter.PaperSizeH);
            Assert.True(letter.Active);
            list.Clear();
        }
    }
}
