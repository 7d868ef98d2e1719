/*
 * Checks the in-memory helpers with fixed inputs: control-character display, CSV quoting and
 * splitting, compression, lenient number and boolean parsing, NVE numbers, base64 text and images,
 * and the placeholder resolvers. No fact shares state with another; encodeCSV's output is fed back
 * into the splitter to show the two agree.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using RalvaNex.IO;
using Xunit;

namespace RalvaNex.Tests
{
    public class MemoryIOTests
    {
        [Fact]
        public void DisplayStringNamesControlCharacters()
        {
            // Each control character is written as its name in angle brackets, while the space and
            // '~' stay as they are.
            Assert.Equal("a<HT>b<CR><LF><NUL><US> ~", MemoryIO.DisplayString("a\tb\r\n\0\x1f ~"));
        }

        [Fact]
        public void EncodeCsvQuotesFieldsThatNeedIt()
        {
            Assert.Equal("abc", MemoryIO.encodeCSV(";", "abc"));
            Assert.Equal("\"a;b\"", MemoryIO.encodeCSV(";", "a;b"));
            // A space forces quotes as well, even with a tab delimiter.
            Assert.Equal("\"a b\"", MemoryIO.encodeCSV("\t", "a b"));
            // Inner quotes are doubled and the whole field is quoted.
            Assert.Equal("\"say \"\"hi\"\"\"", MemoryIO.encodeCSV(";", "say \"hi\""));
            Assert.Null(MemoryIO.encodeCSV(";", null));
        }

        [Fact]
        public void SplitCsvLinesKeepsQuotedSeparators()
        {
            // Quotes around a field are removed, and two delimiters in a row give an empty field.
            Assert.Equal(new List<string> { "a", "b;c", "", "d" }, MemoryIO.splitCSVLineBySemicolon("a;\"b;c\";;d"));
            Assert.Equal(new List<string> { "a", "b,c" }, MemoryIO.splitCSVLineByComma("a,\"b,c\""));
            // a delimiter at the end ends an empty last field
            Assert.Equal(new List<string> { "a", "b", "" }, MemoryIO.splitCSVLineByTab("a\tb\t"));
            // a doubled quote in a quoted field is one quote, as encodeCSV writes it
            Assert.Equal(new List<string> { "say \"hi\"", "x" }, MemoryIO.splitCSVLineBySemicolon(MemoryIO.encodeCSV(";", "say \"hi\"") + ";x"));
            // CR LF is one break, a quoted break stays in its line with its quotes
            Assert.Equal(new List<string> { "l1", "l2", "\"x\ny\"", "l4" }, MemoryIO.splitIntoLines("l1\r\nl2\n\"x\ny\"\rl4"));
            // An empty line gives no fields, not one empty field.
            Assert.Empty(MemoryIO.splitCSVLine("", ';'));
        }

        [Fact]
        public void CompressAndDecompress()
        {
            byte[] data = Encoding.UTF8.GetBytes(new string('x', 5000) + "Ende");
            byte[] packed = MemoryIO.Compress(data);
            // 5000 equal bytes plus four more pack into fewer than 200 bytes, and Decompress
            // restores them exactly.
            Assert.True(packed.Length < 200);
            Assert.Equal(data, MemoryIO.Decompress(packed));
        }

        [Fact]
        public void Conversions()
        {
            Assert.Equal(42, MemoryIO.ToInt("42"));
            // A partly numeric string gives 0, not the leading 4.
            Assert.Equal(0, MemoryIO.ToInt("4x"));
            Assert.True(MemoryIO.ToBool("yes") && MemoryIO.ToBool("1") && MemoryIO.ToBool("True") && MemoryIO.ToBool("y"));
            Assert.False(MemoryIO.ToBool("no") || MemoryIO.ToBool("0"));
            // Comma and dot both work as decimal separator; empty or non-numeric text gives 0.
            Assert.Equal(1.5, MemoryIO.ToDouble("1,5"));
            Assert.Equal(1.5, MemoryIO.ToDouble("1.5"));
            Assert.Equal(0.0, MemoryIO.ToDouble(""));
            Assert.Equal(0.0, MemoryIO.ToDouble("abc"));
            Assert.Equal(2.25m, MemoryIO.ToDecimal("2,25"));
            // null is accepted and gives 0.
            Assert.Equal(0m, MemoryIO.ToDecimal(null));
            Assert.Equal(0m, MemoryIO.ToDecimal("x"));
        }

        [Fact]
        public void GenNveBuildsEighteenDigitsWithTheCheckDigit()
        {
            // The 18 digits are 3, the seven-digit prefix, the nine-digit serial 000000001 and a
            // check digit; the GS1 mod 10 weights 3,1,3,... over the 17 digits give
            // 9+4+0+1+6+3+12+5+3 = 43, so the check digit is 7.
            Assert.Equal("340123450000000017", MemoryIO.GenNVE("4012345", 1));
            // The long overload gives the same number; the 11-digit prefix contributes only its
            // first seven digits.
            Assert.Equal("340123450000000017", MemoryIO.GenNVE("40123456789", 1L));
            // short parts are padded with zeros, long ones cut
            Assert.Equal("300001230000000421", MemoryIO.GenNVE("123", "42"));
            // The serial is cut to its first nine digits, dropping the final 9, and the check
            // digit becomes 5.
            Assert.Equal("340123451234567895", MemoryIO.GenNVE("4012345", "1234567899"));
        }

        [Fact]
        public void Base64StringsAndImages()
        {
            // In UTF-8 "Grüße" is seven bytes, as ü and ß take two each; seven bytes end in a
            // one-byte group, hence the "==" padding.
            Assert.Equal("R3LDvMOfZQ==", MemoryIO.StrTobase64("Grüße"));
            Assert.Equal("Grüße", MemoryIO.Base64ToStr("R3LDvMOfZQ=="));
            // Text that is not valid base64 comes back unchanged instead of throwing.
            Assert.Equal("kein base64!", MemoryIO.Base64ToStr("kein base64!"));
            var img = new Bitmap(2, 2);
            img.SetPixel(1, 0, Color.Blue);
            var back = (Bitmap)MemoryIO.B64ToImage(MemoryIO.ImageToB64(img, ImageFormat.Png));
            Assert.Equal(Color.Blue.ToArgb(), back.GetPixel(1, 0).ToArgb());
        }

        [Fact]
        public void ResolversReplaceTheirPlaceholders()
        {
            // A fresh symbol table; the placeholders below resolve to empty strings.
            var sym = new SymTab("job", null);
            string text = "Art: $ART{bez} / $ART{nr}.";
            // Both $ART placeholders are replaced, and true reports that a replacement happened.
            Assert.True(MemoryIO.ArtResolver(sym, ref text, true));
            Assert.Equal("Art:  / .", text);
            string whs = "Lager $WHS{platz}!";
            Assert.True(MemoryIO.WhsResolver(sym, ref whs));
            Assert.Equal("Lager !", whs);
            string none = "nichts $XYZ{a}";
            // Text without the resolver's own placeholder gives false and is left as it was.
            Assert.False(MemoryIO.ArtResolver(sym, ref none));
            Assert.False(MemoryIO.WhsResolver(sym, ref none, true));
            Assert.Equal("nichts $XYZ{a}", none);
        }
    }
}
