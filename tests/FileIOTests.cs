/*
 * Checks the file helpers against real files in fresh temporary folders. ServerFolders creates a
 * customer and a system folder under one unique root, points the global CUSTPATH and SYSPATH
 * entries at them and deletes the root on Dispose. FileIOTests builds one per fact, as xUnit
 * creates a new instance for each fact and disposes it afterwards. The facts cover byte-order
 * marks, the lookup order of server files, writing and appending, XML escaping, key-to-path
 * helpers and base64 files.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using RalvaNex.IO;
using Xunit;

namespace RalvaNex.Tests
{
    /// <summary>Sets CUSTPATH and SYSPATH of the global table to two temporary folders.</summary>
    public class ServerFolders : IDisposable
    {
        /// <summary>
        /// Full paths of the two folders; both sit under the root that Dispose deletes.
        /// </summary>
        public readonly string Cust, Sys;

        public ServerFolders()
        {
            // A new GUID per instance keeps runs from sharing folders.
            string root = Path.Combine(Path.GetTempPath(), "melvovan-" + Guid.NewGuid().ToString("N"));
            Cust = Directory.CreateDirectory(Path.Combine(root, "prtcust")).FullName;
            Sys = Directory.CreateDirectory(Path.Combine(root, "prtsys")).FullName;
            // These entries live in the process-wide SymTab.global table, which is why the classes
            // using ServerFolders are in the "global" collection.
            SymTab.global["CUSTPATH"] = Cust;
            SymTab.global["SYSPATH"] = Sys;
        }

        public void Dispose()
        {
            // Cust's parent is the root, so the recursive delete removes both folders with every
            // file written in them.
            Directory.Delete(Path.GetDirectoryName(Cust), true);
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so changes to SymTab.global do not
    /// overlap.
    /// </summary>
    [Collection("global")]
    public class FileIOTests : IDisposable
    {
        readonly ServerFolders mFolders = new ServerFolders();

        public void Dispose()
        {
            mFolders.Dispose();
        }

        /// <summary>
        /// Writes raw bytes into the system folder and returns the full path for the reader under
        /// test.
        /// </summary>
        string Write(string name, params byte[] bytes)
        {
            string path = Path.Combine(mFolders.Sys, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Fact]
        public void TextIsReadByItsByteOrderMark()
        {
            byte[] text = Encoding.UTF8.GetBytes("<a>Grüße</a>");
            byte[] utf8 = new byte[] { 0xEF, 0xBB, 0xBF };
            // The UTF-8 mark EF BB BF, the little-endian UTF-16 mark FF FE and the big-endian mark
            // FE FF each pick their decoder and do not appear in the returned text.
            Assert.Equal("<a>Grüße</a>", FileIO.ReadTextFile(Write("u8", Combine(utf8, text))));
            Assert.Equal("<a>Grüße</a>", FileIO.ReadTextFile(Write("u16", Combine(new byte[] { 0xFF, 0xFE }, Encoding.Unicode.GetBytes("<a>Grüße</a>")))));
            Assert.Equal("<a>Grüße</a>", FileIO.ReadTextFile(Write("be", Combine(new byte[] { 0xFE, 0xFF }, Encoding.BigEndianUnicode.GetBytes("<a>Grüße</a>")))));
            // without a mark the text is code page 1252, or the encoding given
            Assert.Equal("<a>Grüße</a>", FileIO.ReadTextFile(Write("cp", Encoding.GetEncoding(1252).GetBytes("<a>Grüße</a>"))));
            // Mark-less UTF-8 read by the 1252 default would turn ü and ß into two characters
            // each, so the encoding has to be given.
            Assert.Equal("<a>Grüße</a>", FileIO.ReadTextFileEnc(Write("enc", text), Encoding.UTF8));
            // a missing file, or one of three bytes or fewer, is empty
            Assert.Equal("", FileIO.ReadTextFile(Path.Combine(mFolders.Sys, "missing")));
            Assert.Equal("", FileIO.ReadTextFile(Write("short", 0x41, 0x42, 0x43)));
        }

        static byte[] Combine(byte[] a, byte[] b)
        {
            // Concatenates a before b, used to put a byte-order mark in front of encoded text.
            byte[] ret = new byte[a.Length + b.Length];
            a.CopyTo(ret, 0);
            b.CopyTo(ret, a.Length);
            return ret;
        }

        [Fact]
        public void ServerFilesAreLookedUpInCustPathBeforeSysPath()
        {
            Directory.CreateDirectory(Path.Combine(mFolders.Sys, "css"));
            Directory.CreateDirectory(Path.Combine(mFolders.Cust, "css"));
            File.WriteAllText(Path.Combine(mFolders.Sys, "css", "a.css"), "sys");
            File.WriteAllText(Path.Combine(mFolders.Sys, "css", "b.css"), "sys");
            File.WriteAllText(Path.Combine(mFolders.Cust, "css", "b.css"), "cust");
            // a.css is only in the system folder, b.css in both; the customer copy wins, and a
            // file in neither gives "" rather than null.
            Assert.Equal(Path.Combine(mFolders.Sys, "css", "a.css"), FileIO.GetServerFile("/css/a.css"));
            Assert.Equal(Path.Combine(mFolders.Cust, "css", "b.css"), FileIO.GetServerFile("/css/b.css"));
            Assert.Equal("", FileIO.GetServerFile("/css/c.css"));
            Assert.True(FileIO.ServerFileExists("/css/a.css"));
            Assert.True(FileIO.ServerFileExists("/css/b.css"));
            Assert.False(FileIO.ServerFileExists("/css/c.css"));
        }

        [Fact]
        public void WritingAndAppendingText()
        {
            string path = Path.Combine(mFolders.Cust, "out.txt");
            // ä and ö come back unchanged after the append, so WriteTextFile's encoding is one
            // ReadTextFile recognises.
            FileIO.WriteTextFile(path, "Zeile 1ä\n");
            FileIO.Append2TextFile(path, "Zeile 2ö\n");
            Assert.Equal("Zeile 1ä\nZeile 2ö\n", FileIO.ReadTextFile(path));
            // This write replaces the content, and its mark-less 1252 bytes are read back by the
            // 1252 default.
            FileIO.WriteTextFileEnc(path, "neu ü", Encoding.GetEncoding(1252));
            FileIO.Append2TextFileEnc(path, "!", Encoding.GetEncoding(1252));
            Assert.Equal("neu ü!", FileIO.ReadTextFile(path));
            // Characters above 127 survive this writer and the reader, so ß, Ö and é are not
            // replaced.
            FileIO.WriteASCIITextFile(path, "Maß Öl é");
            Assert.Equal("Maß Öl é", FileIO.ReadTextFile(path));
            FileIO.ClearFile(path);
            Assert.Equal("", FileIO.ReadTextFile(path));
        }

        [Fact]
        public void XmlEncodeAndDecodeAreInverse()
        {
            string text = "<a href=\"x\">Tom & Jerry's &lt; Größe</a>";
            string enc = FileIO.XmlEncode(text);
            // Markup characters become named entities and non-ASCII letters numeric references (ö
            // is 246, ß is 223); an existing "&lt;" is escaped again as "&amp;lt;", which decoding
            // turns back.
            Assert.Equal("&lt;a href=&quot;x&quot;&gt;Tom &amp; Jerry&apos;s &amp;lt; Gr&#246;&#223;e&lt;/a&gt;", enc);
            Assert.Equal(text, FileIO.XmlDecode(enc));
            // With false, letters above 127 are left as they are in both directions and only named
            // entities such as &amp; are converted.
            Assert.Equal("Größe &amp;", FileIO.XmlEncode("Größe &", false));
            Assert.Equal("Gr&#246;&#223;e &", FileIO.XmlDecode("Gr&#246;&#223;e &amp;", false));
        }

        [Fact]
        public void PathHelpers()
        {
            // The part before '/' is kept with '-' dropped; with no '/' the result is "".
            Assert.Equal("AB_C", FileIO.getImgSubPath("A-B_C/D1"));
            Assert.Equal("", FileIO.getImgSubPath("A-B_C"));
            // The path joins the fourth argument, the folder, the third argument and the key with
            // backslashes; in the key '*', '/', ':' and '?' each become '_'.
            Assert.Equal(@"M1\artikel\ABCD\a_b_c_d_e", FileIO.getRelPath("artikel", "a*b/c:d?e", "ABCD", "M1"));
            // "_no_" as third argument leaves that level out.
            Assert.Equal(@"M1\artikel\a_b", FileIO.getRelPath("artikel", "a/b", "_no_", "M1"));
            // a key stays one name inside its folder
            Assert.Equal(@"M1\artikel\_", FileIO.getRelPath("artikel", "..", "_no_", "M1"));
            // A backslash in the key becomes '_', so "..\x" stays a single name instead of a step
            // up.
            Assert.Equal(@"M1\artikel\.._x", FileIO.getRelPath("artikel", @"..\x", "_no_", "M1"));
            Assert.Equal(@"ABCD\.._x", FileIO.getDBRelPath(@"..\x", "ABCD"));
            // getDBRelPath turns '/' and ':' into '_' but keeps '?'.
            Assert.Equal(@"ABCD\a_b_c?", FileIO.getDBRelPath("a/b:c?", "ABCD"));
            // With "abc" as second argument no folder is put in front of the key.
            Assert.Equal("a_b", FileIO.getDBRelPath("a/b", "abc"));
        }

        [Fact]
        public void ImagesInBase64Files()
        {
            var img = new Bitmap(3, 2);
            img.SetPixel(2, 1, Color.Red);
            string b64 = Path.Combine(mFolders.Cust, "img.b64");
            // PNG is lossless, so the red pixel at 2,1 survives the trip through base64 text on
            // disk.
            FileIO.WriteImageToFileB64(b64, img, ImageFormat.Png);
            var back = (Bitmap)FileIO.B64FileToImage(b64);
            Assert.Equal(Color.Red.ToArgb(), back.GetPixel(2, 1).ToArgb());

            string png = Path.Combine(mFolders.Cust, "img.png");
            FileIO.B64ImageToFile(png, MemoryIO.ImageToB64(img, ImageFormat.Png), ImageFormat.Png);
            Assert.Equal(Color.Red.ToArgb(), new Bitmap(png).GetPixel(2, 1).ToArgb());
            // ReadFileAsB64 returns the whole file as one base64 string followed by a line break.
            Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(png)) + Environment.NewLine, FileIO.ReadFileAsB64(png));
            // a file of more than one block still decodes as one
            byte[] big = new byte[5000];
            // A fixed seed makes the content the same on every run.
            new Random(1).NextBytes(big);
            Assert.Equal(big, Convert.FromBase64String(FileIO.ReadFileAsB64(Write("big", big))));
        }
    }
}
