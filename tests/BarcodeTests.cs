/*
 * Prints one page of QR and barcode elements into a bitmap and decodes each element's area with
 * ZXing, so the tests check what a scanner reads rather than layout numbers. PrintAndRead runs
 * once, when the static Read table is first used, and every fact looks up its results there by
 * element id. The page is built from the inline style sheet through LayoutProbe and printed with
 * an offset that the bitmap size and each crop add back.
 */
using System.Collections.Generic;
using System.Drawing;
using RalvaNex.Elements;
using RalvaNex.Interfaces.XPG;
using Xunit;
using ZXing;

namespace RalvaNex.Tests
{
    public class BarcodeTests
    {
        /// <summary>
        /// Code type and data come from style rules keyed by element id; qr carries its text as
        /// content instead, and "none" has no rule at all.
        /// </summary>
        const string Xpg = @"<kbltxpg>
  <style>
    page { orientation: vertical; width: 600; height: 1000; }
    #ean { barcode-type: EAN13; barcode: 4006381333931; }
    #c128 { barcode-type: CODE128B; barcode: ""Abc-123""; }
    #gs1 { barcode-type: EAN128C; barcode: "":FNC1:0104012345678901""; }
    #qrright { qrcode: ""ABC123""; width: 600; height: 200; text-align: right; version: 2; correctionlevel: H; }
  </style>
  <page id=""pg"">
    <qrcode id=""qr"">Hallo QR 123</qrcode>
    <barcode id=""ean""/>
    <barcode id=""c128""/>
    <barcode id=""gs1""/>
    <barcode id=""none""/>
    <qrcode id=""qrright""/>
  </page>
</kbltxpg>";

        /// <summary>
        /// Decode returns null for an area with no readable code, so entries may be null.
        /// </summary>
        static readonly Dictionary<string, Result> Read = PrintAndRead();

        /// <summary>
        /// Lays out and prints the page into a bitmap, shifted by a print offset, then reads each
        /// element's area back.
        /// </summary>
        static Dictionary<string, Result> PrintAndRead()
        {
            PageElement page = new LayoutProbe(new PrinterList.PrinterData(), Xpg).Page;
            page.PrintOffsetX = 100;
            page.PrintOffsetY = 20;
            var ret = new Dictionary<string, Result>();
            // The page is 600 by 1000; adding the offset of 100 and 20 gives 700 by 1020, so
            // nothing printed falls outside.
            using (var bmp = new Bitmap(700, 1020))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    page.Print(page, g);
                }
                var reader = new BarcodeReader();
                reader.Options.TryHarder = true;
                foreach (IElement e in page.SubElements)
                {
                    // a right-aligned code is read from the square at the element's right end only
                    float x = e.TextAlign == "right" ? e.Left + e.Width - System.Math.Min(e.Width, e.Height) : e.Left;
                    // For qrright, 600 wide and 200 high, x is Left + 400 and the crop is 200
                    // wide; other elements keep x = Left and their full width. The +100 and +20
                    // move each layout position onto the shifted print.
                    using (Bitmap part = bmp.Clone(new RectangleF(x + 100, e.Top + 20, e.Left + e.Width - x, e.Height), bmp.PixelFormat))
                        ret[e.Props.ID] = reader.Decode(part);
                }
            }
            return ret;
        }

        static void AssertReads(string id, BarcodeFormat format, string text)
        {
            // An unreadable area fails here with the element's id, not with a null reference
            // below.
            Assert.True(Read[id] != null, id + " is not readable");
            Assert.Equal(format, Read[id].BarcodeFormat);
            Assert.Equal(text, Read[id].Text);
        }

        [Fact]
        public void QRcodeElementPrintsItsText()
        {
            AssertReads("qr", BarcodeFormat.QR_CODE, "Hallo QR 123");
        }

        [Fact]
        public void QRcodeElementAlignedRightPrintsInTheRightHalf()
        {
            AssertReads("qrright", BarcodeFormat.QR_CODE, "ABC123");
            // the style's correction level reaches the encoder
            Assert.Equal("H", Read["qrright"].ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL]);
        }

        [Fact]
        public void BarcodeElementsPrintTheirStyledCodes()
        {
            AssertReads("ean", BarcodeFormat.EAN_13, "4006381333931");
            AssertReads("c128", BarcodeFormat.CODE_128, "Abc-123");
            // The ":FNC1:" marker in the style is not in the decoded text, only the digits after
            // it.
            AssertReads("gs1", BarcodeFormat.CODE_128, "0104012345678901");
            // GS1-128: the code starts with FNC1
            Assert.Equal("]C1", Read["gs1"].ResultMetadata[ResultMetadataType.SYMBOLOGY_IDENTIFIER]);
        }

        [Fact]
        public void BarcodeElementWithoutCodePrintsTheSampleData()
        {
            // Without a style rule the barcode element falls back to a QR code holding fixed
            // sample data.
            AssertReads("none", BarcodeFormat.QR_CODE, "Belrarex-C ERP-DataServer");
        }
    }
}
