/*
 * Builds pages from inline layout XML through LayoutProbe and checks both the laid-out rectangles
 * and the pixels that Print draws into a bitmap. The shared Xpg document sets printer properties
 * in kbltprop and a page split into a bordered row of three elements and an empty box. Pixel
 * checks use Dark, a brightness threshold, and DarkColumns, which finds where a label's ink starts
 * and ends. The image test changes SymTab.global through ServerFolders, which is why the class is
 * in the "global" collection.
 */
using System.Drawing;
using System.Globalization;
using System.Drawing.Imaging;
using System.IO;
using RalvaNex.Elements;
using RalvaNex.Interfaces.XPG;
using Xunit;

namespace RalvaNex.Tests
{
    [Collection("global")]
    public class LayoutTests
    {
        /// <summary>
        /// kbltprop values go to the manager and its PrinterData; the style gives the page 400 by
        /// 200, one fixed width and a right-aligned class.
        /// </summary>
        const string Xpg = @"<?xml version=""1.0"" encoding=""utf-8""?>
<kbltxpg>
  <kbltprop>
    <printer>Label2</printer> <paper-name>Etikett</paper-name> <paper-width>400</paper-width> <paper-height>250</paper-height>
    <paper-sheets>2</paper-sheets> <paper-orient>landscape</paper-orient> <paper-gap>5</paper-gap> <printer-load>false</printer-load>
  </kbltprop>
  <style>
    page { width: 400; height: 200; }
    .row { border: true; }
    #left { width: 100; }
    .r { text-align: right; }
  </style>
  <page id=""pg"">
    <box class=""row"">
      <box id=""left""/>
      <label>A</label>
      <label class=""r"">B</label>
    </box>
    <box/>
  </page>
</kbltxpg>";

        [Fact]
        public void KbltPropReachesTheManager()
        {
            var pd = new PrinterList.PrinterData();
            var m = new LayoutProbe(pd, Xpg);
            // The printer name lands on the manager, while paper name and size are written into
            // the PrinterData passed in.
            Assert.Equal("Label2", m.PrinterName);
            Assert.Equal("Etikett", pd.Name);
            Assert.Equal(400, pd.PaperSizeW);
            Assert.Equal(250, pd.PaperSizeH);
            Assert.Equal(2, m.SheetPerPage);
            Assert.True(m.Landscape);
            Assert.Equal(5f, m.SheetGap);
        }

        [Fact]
        public void BoxesSplitTheirSpaceAndEachElementKeepsItsOwnPlace()
        {
            PageElement page = new LayoutProbe(new PrinterList.PrinterData(), Xpg).Page;
            // The size comes from the page rule, not from the paper size of 400 by 250.
            Assert.Equal(new SizeF(400, 200), page.Size);
            Assert.Equal(2, page.SubElements.Count);
            IElement row = page.SubElements[0];
            // The page's two boxes share its 400 width evenly, 200 each, side by side.
            Assert.Equal(new RectangleF(0, 0, 200, 200), Rect(row));
            Assert.Equal(new RectangleF(200, 0, 200, 200), Rect(page.SubElements[1]));
            Assert.Equal(3, row.SubElements.Count);
            // the fixed width is taken first, the two labels share the rest
            Assert.Equal(new RectangleF(0, 0, 100, 200), Rect(row.SubElements[0]));
            // The row is 200 wide: 100 go to #left, and the remaining 100 split into 50 per label,
            // placing them at 100 and 150.
            Assert.Equal(new RectangleF(100, 0, 50, 200), Rect(row.SubElements[1]));
            Assert.Equal(new RectangleF(150, 0, 50, 200), Rect(row.SubElements[2]));
            Assert.Equal("A", row.SubElements[1].Text);
        }

        [Fact]
        public void TextAndBordersLandWhereTheStylePutsThem()
        {
            PageElement page = new LayoutProbe(new PrinterList.PrinterData(), Xpg).Page;
            using (var bmp = new Bitmap(400, 200))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                page.Print(page, g);
                // the row's border, and none around the box beside it
                Assert.True(Dark(bmp, 0, 100) && Dark(bmp, 100, 0));
                // These points sit on the top, right and bottom edges of the second box, which has
                // no border class.
                Assert.False(Dark(bmp, 300, 0) || Dark(bmp, 399, 100) || Dark(bmp, 300, 199));
                // "A" sits at the top left of its label, "B" at the right of its own
                int[] a = DarkColumns(bmp, 100, 150);
                int[] b = DarkColumns(bmp, 150, 200);
                // A's ink starts within 10 pixels of its label's left edge and ends before the
                // label's middle at 125; B's starts past 170 in a label spanning 150 to 200.
                Assert.True(a[0] >= 100 && a[0] < 110 && a[1] < 125, "A at " + a[0] + ".." + a[1]);
                Assert.True(b[0] > 170 && b[1] < 200, "B at " + b[0] + ".." + b[1]);
            }
        }

        [Fact]
        public void VerticalRowStaysVerticalInAShiftedSlot()
        {
            PageElement page = new LayoutProbe(new PrinterList.PrinterData(),
                "<kbltxpg><style>page { width: 100; height: 100; } vr { border-size: 2; }</style><page id=\"pg\"><vr/></page></kbltxpg>").Page;
            // The offset moves the whole page, so the 100 by 100 slot covers x 30 to 130 and y 20
            // to 120.
            page.PrintOffsetX = 30;
            page.PrintOffsetY = 20;
            using (var bmp = new Bitmap(200, 200))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                page.Print(page, g);
                // the line runs down the left edge of the shifted slot
                Assert.True(Dark(bmp, 30, 25) && Dark(bmp, 30, 115));
            }
        }

        [Fact]
        public void ImageElementShowsThePictureItsStyleNames()
        {
            // ServerFolders points SYSPATH at a fresh folder, and the picture is saved under img
            // there to match the /img/red.png URL.
            using (var folders = new ServerFolders())
            using (var red = new Bitmap(4, 4))
            using (var bmp = new Bitmap(100, 100))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Directory.CreateDirectory(Path.Combine(folders.Sys, "img"));
                using (Graphics rg = Graphics.FromImage(red))
                    rg.Clear(Color.Red);
                red.Save(Path.Combine(folders.Sys, "img", "red.png"), ImageFormat.Png);
                PageElement page = new LayoutProbe(new PrinterList.PrinterData(),
                    "<kbltxpg><style>page { width: 100; height: 100; } image { image: url(/img/red.png); }</style><page id=\"pg\"><image/></page></kbltxpg>").Page;
                g.Clear(Color.White);
                // A 4 by 4 picture reaches the pixel at 50,50 of a 100 by 100 element only if it
                // is scaled up.
                page.Print(page, g);
                // the picture is stretched over the element
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(50, 50).ToArgb());
                // a background image is drawn at the element's top left corner
                page = new LayoutProbe(new PrinterList.PrinterData(),
                    "<kbltxpg><style>page { width: 80; height: 80; } #b { background-image: url(/img/red.png); }</style><page id=\"pg\"><box/><box id=\"b\"/></page></kbltxpg>").Page;
                // The two boxes split the 80 wide page into 40 each, so #b starts at x 40; with
                // the offset its corner is at 50,20.
                page.PrintOffsetX = 10;
                page.PrintOffsetY = 20;
                g.Clear(Color.White);
                page.Print(page, g);
                // 51,21 lies inside the unscaled 4 by 4 picture at that corner; 11,21 is the same
                // spot in the first box, which has no image.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(51, 21).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(11, 21).ToArgb());
            }
        }

        [Fact]
        public void ARuleSharedByTwoElementsKeepsEachOnesPlace()
        {
            PageElement page = new LayoutProbe(new PrinterList.PrinterData(),
                "<kbltxpg><style>page { width: 100; height: 50; } label { left: 0; }</style><page id=\"pg\"><label>A</label><label>B</label></page></kbltxpg>").Page;
            // left: 0 matches both labels, yet the second keeps the 50 the split gives it, so one
            // rule does not pin every matching element to one place.
            Assert.Equal(0, page.SubElements[0].Left);
            Assert.Equal(50, page.SubElements[1].Left);
        }

        [Fact]
        public void FractionalLengthsReadTheSameUnderACommaCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as decimal separator, so a culture-dependent parse would misread
            // 20.5, 1.5 and 7.5.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                PageElement page = new LayoutProbe(new PrinterList.PrinterData(),
                    "<kbltxpg><style>page { width: 100; height: 50; } #a { width: 20.5; margin-top: 1.5; } label { font-size: 7.5; }</style><page id=\"pg\"><box id=\"a\"/><label>B</label></page></kbltxpg>").Page;
                Assert.Equal(new RectangleF(0, 0, 20.5f, 50), Rect(page.SubElements[0]));
                Assert.Equal(1.5f, page.SubElements[0].MarginTop);
                // The label starts right after the 20.5 wide box.
                Assert.Equal(new RectangleF(20.5f, 0, 79, 50), Rect(page.SubElements[1]));
                Assert.Equal(7.5f, page.SubElements[1].Font.Size);
            }
            finally
            {
                // The culture belongs to the thread; restoring it keeps later tests on this thread
                // unaffected.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void APageThatDoesNotParseStopsTheJob()
        {
            var m = new LayoutProbe(new PrinterList.PrinterData(), Xpg);
            // The unclosed page makes the XML invalid; any exception type passes, as long as
            // parsing does not go on.
            Assert.ThrowsAny<System.Exception>(() => m.parseXpg("<kbltxpg><page id=\"pg\">"));
        }

        [Fact]
        public void WrappedLinesFitTheElement()
        {
            using (var bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                var label = new LabelElement();
                // a line ends before the character that overflows
                label.Width = 40;
                label.Text = "WWWWWWWWWW";
                // wordWrapText gets the unwrapped text size and the Graphics used to measure, and
                // returns the text with breaks inserted.
                AssertLinesFit(label, label.wordWrapText(g.MeasureString(label.Text, label.Font), g), g);
                // also when only the last character overflows
                label.Text = "ABCDEF";
                // The width lies halfway between the widths of "ABCDE" and "ABCDEF", so only the F
                // overflows and must move to a new line.
                label.Width = (g.MeasureString("ABCDE", label.Font).Width + g.MeasureString("ABCDEF", label.Font).Width) / 2;
                string wrapped = label.wordWrapText(g.MeasureString(label.Text, label.Font), g);
                Assert.Contains("\n", wrapped);
                AssertLinesFit(label, wrapped, g);
            }
        }

        static void AssertLinesFit(LabelElement label, string text, Graphics g)
        {
            // Lines are split on Environment.NewLine, the break wordWrapText is expected to
            // insert, and each must measure no wider than the label.
            foreach (string line in text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None))
                Assert.True(g.MeasureString(line, label.Font).Width <= label.Width, line + " is wider than " + label.Width);
        }

        [Fact]
        public void CopyAllCopiesTheChildren()
        {
            var source = new BoxElement();
            var child = new LabelElement();
            child.Text = "a";
            source.Add(child);
            var copy = new BoxElement();
            // The copy gets its own children: renaming the copy's child leaves the source child's
            // text and parent as they were, and the new child is parented to the copy.
            copy.CopyAll(source);
            copy.SubElements[0].Text = "b";
            Assert.Equal("a", child.Text);
            Assert.Same(source, child.Parent);
            Assert.Same(copy, copy.SubElements[0].Parent);
        }

        static RectangleF Rect(IElement e)
        {
            return new RectangleF(e.Left, e.Top, e.Width, e.Height);
        }

        static bool Dark(Bitmap bmp, int x, int y)
        {
            // Brightness below 0.5 counts as ink, so lighter anti-aliased edges are ignored.
            return bmp.GetPixel(x, y).GetBrightness() < 0.5f;
        }

        /// <summary>The first and last column between from and to that hold ink in the top rows.</summary>
        static int[] DarkColumns(Bitmap bmp, int from, int to)
        {
            int first = -1, last = -1;
            // Leaving out the outer columns of the range and row 0 keeps border lines out of the
            // result; both values stay -1 when no ink is found.
            for (int x = from + 1; x < to - 1; x++)
                for (int y = 1; y < 40; y++)
                    if (Dark(bmp, x, y))
                    {
                        if (first < 0) first = x;
                        last = x;
                    }
            return new[] { first, last };
        }
    }
}
