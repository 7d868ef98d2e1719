/*
 * Static file helpers: whole-file byte reads, text reads that pick a decoding from the leading
 * bytes, fixed-encoding reads, create and append writers, base64 export, XML entity escaping,
 * key-based relative paths, temporary names and image round trips. All the text readers go through
 * ReadBinaryFile, which yields a one-byte array for a missing file, so the sniffing readers take
 * their too-short branch and return an empty string. Server file lookups join the CUSTPATH and
 * then the SYSPATH entry of SymTab.global with a sub path, and the customer path wins when both
 * exist. WriteTextFile and Append2TextFile use UTF-8, whose BOM the sniffing readers strip again.
 */
namespace RalvaNex.IO
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;

    using RalvaNex.Logging;

    public class FileIO
    {
        /// <summary>
        /// Raised on every CreateTmpFile call and mixed into the Random seed, so calls within the
        /// same clock tick still start from different seeds.
        /// </summary>
        private static int salt = 1;

        /// <summary>
        /// Chooses a decoding from the first bytes. EF BB BF gives UTF-8 without those three bytes;
        /// FF FE followed by 0x3C gives UTF-16 little-endian; FE FF gives UTF-16 big-endian;
        /// anything else is decoded whole as code page 1252.
        /// </summary>
        public static string ReadTextFile(string path)
        {
            int l;

            byte[] ba = ReadBinaryFile(path);
            l = ba.Length;

            // Three bytes or fewer count as empty. A file holding just abc returns an empty
            // string, and so does a missing file, whose one-byte array from ReadBinaryFile also
            // lands here.
            if (l > 3)
            {
                if ((ba[0] == 0xEF) && (ba[1] == 0xBB) && (ba[2] == 0xBF))
                {
                    return Encoding.UTF8.GetString(ba, 3, l - 3); // skip utf-8 preamble
                }
                else if ((ba[0] == 0xFF) && (ba[1] == 0xFE) && (ba[2] == 0x3C))
                {
                    // Only a file whose first character after FF FE is '<' takes this branch;
                    // other FF FE files reach the code page 1252 fallback. Skipping two bytes
                    // keeps the '<' in the text.
                    return Encoding.Unicode.GetString(ba, 2, l - 2);
                }
                else if ((ba[1] == 0xFF) && (ba[0] == 0xFE))
                {
                    return Encoding.BigEndianUnicode.GetString(ba, 2, l - 2);
                }
                else
                {
                    return Encoding.GetEncoding(1252).GetString(ba);
                }
            }
            else
            {
                LoggingService.InfoFormatted("ReadTextFile: {0} ist leer", path);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same sniffing as ReadTextFile, except that FF FE alone selects UTF-16 little-endian.
        /// Files of five or more bytes are also checked for a UTF-32 BOM and the UTF-7 signature
        /// before falling back to code page 1252.
        /// </summary>
        public static string ReadTextFileContents(string path)
        {
            int l;

            byte[] ba = ReadBinaryFile(path);
            l = ba.Length;

            if (l > 3)
            {
                if ((ba[0] == 0xEF) && (ba[1] == 0xBB) && (ba[2] == 0xBF))
                {
                    return Encoding.UTF8.GetString(ba, 3, l - 3); // skip utf-8 preamble
                }
                else if ((ba[0] == 0xFF) && (ba[1] == 0xFE))
                {
                    return Encoding.Unicode.GetString(ba, 2, l - 2); // skip unicode ( UTF16 LE ) preamble
                }
                else if ((ba[1] == 0xFF) && (ba[0] == 0xFE))
                {
                    return Encoding.BigEndianUnicode.GetString(ba, 2, l - 2); // skip unicode ( UTF16 BE ) preamble
                }
                else
                {
                    if (l > 4)
                    {
                        if (((ba[0] == 0x00) && (ba[1] == 0x00) && (ba[2] == 0xfe) && (ba[3] == 0xff))
                            || ((ba[0] == 0xff) && (ba[1] == 0xfe) && (ba[2] == 0x00) && (ba[3] == 0x00)))
                        {
                            // 00 00 FE FF selects a big-endian UTF32Encoding, and the other
                            // pattern uses the little-endian Encoding.UTF32. Four bytes are
                            // skipped either way.
                            return (ba[0] == 0x00 ? new UTF32Encoding(true, true) : Encoding.UTF32).GetString(ba, 4, l - 4); // skip unicode ( UTF32 ) preamble
                        }
                    }

                    // The UTF-7 signature is 2B 2F 76 followed by one of 38, 39, 2B or 2F. The
                    // whole array, signature included, is passed to the decoder.
                    if ((l > 4) && (ba[0] == 0x2b) && (ba[1] == 0x2f) && (ba[2] == 0x76))
                    {
                        if ((ba[3] == 0x38) || (ba[3] == 0x39) || (ba[3] == 0x2b) || (ba[3] == 0x2f))
                        {
                            return Encoding.UTF7.GetString(ba); // skip unicode8 ( UTF7 ) preamble
                        }
                    }

                    return Encoding.GetEncoding(1252).GetString(ba);
                }
            }
            else
            {
                LoggingService.InfoFormatted("ReadTextFileContents: {0} ist leer", path);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same sniffing as ReadTextFile, but bytes without a recognised BOM are decoded with the
        /// caller's encoding instead of code page 1252.
        /// </summary>
        public static string ReadTextFileEnc(string path, Encoding enc)
        {
            int l;

            byte[] ba = ReadBinaryFile(path);
            l = ba.Length;

            if (l > 3)
            {
                if ((ba[0] == 0xEF) && (ba[1] == 0xBB) && (ba[2] == 0xBF))
                {
                    return Encoding.UTF8.GetString(ba, 3, l - 3); // skip utf-8 preamble
                }
                else if ((ba[0] == 0xFF) && (ba[1] == 0xFE) && (ba[2] == 0x3C))
                {
                    return Encoding.Unicode.GetString(ba, 2, l - 2); // skip unicode ( UTF16 LE ) preamble
                }
                else if ((ba[1] == 0xFF) && (ba[0] == 0xFE))
                {
                    return Encoding.BigEndianUnicode.GetString(ba, 2, l - 2); // skip unicode ( UTF16 BE ) preamble
                }
                else
                {
                    return enc.GetString(ba);
                }
            }
            else
            {
                LoggingService.InfoFormatted("ReadTextFileEnc: {0} ist leer", path);
                return string.Empty;
            }
        }

        /// <summary>
        /// Combines the narrower UTF-16 little-endian test of ReadTextFile, which needs 0x3C as the
        /// third byte, with the UTF-32 and UTF-7 checks of ReadTextFileContents. Bytes without a
        /// recognised BOM fall back to the caller's encoding.
        /// </summary>
        public static string ReadTextFileContentsEnc(string path, Encoding enc)
        {
            int l;

            byte[] ba = ReadBinaryFile(path);
            l = ba.Length;

            if (l > 3)
            {
                if ((ba[0] == 0xEF) && (ba[1] == 0xBB) && (ba[2] == 0xBF))
                {
                    return Encoding.UTF8.GetString(ba, 3, l - 3); // skip utf-8 preamble
                }
                else if ((ba[0] == 0xFF) && (ba[1] == 0xFE) && (ba[2] == 0x3C))
                {
                    return Encoding.Unicode.GetString(ba, 2, l - 2); // skip unicode ( UTF16 LE ) preamble
                }
                else if ((ba[1] == 0xFF) && (ba[0] == 0xFE))
                {
                    return Encoding.BigEndianUnicode.GetString(ba, 2, l - 2); // skip unicode ( UTF16 BE ) preamble
                }
                else
                {
                    if (l > 4)
                    {
                        if (((ba[0] == 0x00) && (ba[1] == 0x00) && (ba[2] == 0xfe) && (ba[3] == 0xff))
                            || ((ba[0] == 0xff) && (ba[1] == 0xfe) && (ba[2] == 0x00) && (ba[3] == 0x00)))
                        {
                            return (ba[0] == 0x00 ? new UTF32Encoding(true, true) : Encoding.UTF32).GetString(ba, 4, l - 4); // skip unicode ( UTF32 ) preamble
                        }
                    }

                    if ((l > 4) && (ba[0] == 0x2b) && (ba[1] == 0x2f) && (ba[2] == 0x76))
                    {
                        if ((ba[3] == 0x38) || (ba[3] == 0x39) || (ba[3] == 0x2b) || (ba[3] == 0x2f))
                        {
                            return Encoding.UTF7.GetString(ba); // skip unicode8 ( UTF7 ) preamble
                        }
                    }

                    return enc.GetString(ba);
                }
            }
            else
            {
                LoggingService.InfoFormatted("ReadTextFileContentsEnc: {0} ist leer", path);
                return string.Empty;
            }
        }

        /// <summary>
        /// The fixed-encoding readers here decode every byte with no length check and no BOM
        /// handling, so any BOM is decoded along with the text rather than skipped. A missing file
        /// gives the one-byte array, which the ASCII, UTF-7 and UTF-8 readers turn into a single
        /// space.
        /// </summary>
        public static string ReadAsciiFile(string path)
        {
            byte[] ba = ReadBinaryFile(path);

            return Encoding.ASCII.GetString(ba);
        }

        public static string readUTF7File(string path)
        {
            byte[] ba = ReadBinaryFile(path);

            return Encoding.UTF7.GetString(ba);
        }

        public static string ReadUTF8File(string path)
        {
            byte[] ba = ReadBinaryFile(path);

            return Encoding.UTF8.GetString(ba);
        }

        public static string ReadUTF16File(string path)
        {
            byte[] ba = ReadBinaryFile(path);

            return Encoding.Unicode.GetString(ba);
        }

        public static string ReadUTF32File(string path)
        {
            byte[] ba = ReadBinaryFile(path);

            return Encoding.UTF32.GetString(ba);
        }

        /// <summary>
        /// Reads the whole file opened read-only with FileShare.ReadWrite, so a file another
        /// process holds open for writing can still be read. A missing file returns the array
        /// initialised below, one byte holding 32, a space; an existing empty file returns a
        /// zero-length array.
        /// </summary>
        public static byte[] ReadBinaryFile(string path)
        {
            var ba = new byte[] { 32 };
            var fi = new FileInfo(path);
            if (fi.Exists)
            {
                using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Set up stream to read the text
                    using (var br = new BinaryReader(fs))
                    {
                        ba = new byte[fs.Length];

                        // Read the entire text file
                        br.Read(ba, 0, (int)(fs.Length));
                        br.Close();
                    }

                    fs.Close();
                }
            }

            return ba;
        }

        /// <summary>
        /// Tries CUSTPATH followed by subpath, then SYSPATH followed by subpath, and returns the
        /// first path that exists or an empty string. The parts are joined with no separator, so
        /// the configured paths must end in one: CUSTPATH cust/ with subpath a.xml gives
        /// cust/a.xml. Any exception during the lookup also gives an empty string.
        /// </summary>
        public static string GetServerFile(string subpath)
        {
            string path = string.Empty;

            // Get custfile from CUSTPATH, if it does not exist get syspath from SYSPATH
            try
            {
                path = string.Format("{0}{1}", SymTab.global["CUSTPATH"], subpath);
                var fi = new FileInfo(path);
                if (!fi.Exists)
                {
                    path = string.Format("{0}{1}", SymTab.global["SYSPATH"], subpath);
                    fi = new FileInfo(path);
                    if (!fi.Exists)
                    {
                        path = string.Empty;
                    }
                }
            }
            catch
            {
                return string.Empty;
            }

            return path;
        }

        ///<summary>
        /// Checks whether a file exists in custsys or sys
        ///</summary>
        ///<param name="subpath">The systemwide sub path, one of the paths mentioned in config file
        /// (sys is not allowed as subpath)</param>
        ///<return>true if the file does exist</return>
        public static bool ServerFileExists(string subpath)
        {
            // Same two-step lookup as GetServerFile, reduced to a flag; an exception during the
            // lookup leaves it false.
            bool ok = false;

            try
            {
                var fi = new FileInfo(string.Format("{0}{1}", SymTab.global["CUSTPATH"], subpath));
                if (!fi.Exists)
                {
                    fi = new FileInfo(string.Format("{0}{1}", SymTab.global["SYSPATH"], subpath));
                    ok = fi.Exists;
                }
                else
                {
                    ok = true;
                }
            }
            catch
            {
            }

            return ok;
        }

        public static void WriteTextFileEnc(string path, string data, Encoding enc)
        {
            // FileMode.Create truncates an existing file. Closing the writer also closes the
            // stream, and the finally closes the stream as well when Write throws before that.
            var fs = File.Open(path, FileMode.Create);

            try
            {
                var sw = new StreamWriter(fs, enc);

                sw.Write(data);
                sw.Close();
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        public static void WriteTextFile(string path, string data)
        {
            var fs = File.Open(path, FileMode.Create);

            try
            {
                // Encoding.UTF8 makes the writer emit the EF BB BF preamble first, which
                // ReadTextFile and its siblings strip when reading back.
                var sw = new StreamWriter(fs, Encoding.UTF8);

                sw.Write(data);
                sw.Close();
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        public static void WriteImageFile(string path, Image img, ImageFormat fmt)
        {
            var fs = File.Open(path, FileMode.Create);

            try
            {
                // The finally closes the stream even when Save throws.
                img.Save(fs, fmt);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        public static void Append2TextFileEnc(string path, string data, Encoding enc)
        {
            // FileMode.Append creates the file when it is missing and positions at its end.
            // StreamWriter writes an encoding preamble only at stream position 0, so a new or
            // empty file gets one and a non-empty file does not.
            var fs = File.Open(path, FileMode.Append);

            try
            {
                var sw = new StreamWriter(fs, enc);

                sw.Write(data);
                sw.Close();
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        public static void Append2TextFile(string path, string data)
        {
            var fs = File.Open(path, FileMode.Append);

            try
            {
                // UTF-8 here too, so a BOM appears only when the file was new or empty.
                var sw = new StreamWriter(fs, Encoding.UTF8);

                sw.Write(data);
                sw.Close();
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        public static void WriteASCIITextFile(string path, string data)
        {
            // convert unicode utf8 to 8 bit ascii
            var utf8 = new System.Text.UTF8Encoding();
            // The text is first turned into UTF-8 bytes and then re-read byte by byte. Every
            // character below 0x80 is therefore one byte, and everything else starts with a lead
            // byte of C0 or above.
            var ba = utf8.GetBytes(data);
            var fs = File.Open(path, FileMode.Create);

            try
            {
                // The writer encodes to code page 1252, so the characters written below become
                // single bytes where that code page has them.
                var sw = new StreamWriter(fs, Encoding.GetEncoding(1252));

                try
                {
                    int l = ba.Length;
                    for (int i = 0; i < l; i++)
                    {
                        byte b = ba[i];
                        // Two-byte UTF-8 sequences beginning with C3 are mapped to code page 1252;
                        // other multi-byte characters are written whole and encoded by the writer.
                        if (b == 0xC3)
                        {
                            i++;
                            b = ba[i];
                            // Worked case: ä is C3 A4, and A4 plus 0x40 is E4, its byte in code
                            // page 1252. Each listed case gives the same value as the default b +
                            // 0x40.
                            switch (b)
                            {
                                case 0x84:
                                    b = 0xC4; // AE
                                    break; // AE
                                case 0xA4:
                                    b = 0xE4; // ae
                                    break; // ae
                                case 0x96:
                                    b = 0xD6; // OE
                                    break; // OE
                                case 0xB6:
                                    b = 0xF6; // oe
                                    break; // oe
                                case 0x9C:
                                    b = 0xDC; // UE
                                    break; // UE
                                case 0xBC:
                                    b = 0xFC; // ue
                                    break; // ue
                                case 0x9F:
                                    b = 0xDF; // ss
                                    break; // ss
                                // Any other character led by C3 is U+00C0 and up, the same byte in 1252.
                                default:
                                    b = (byte)(b + 0x40);
                                    break;
                            }
                        }
                        else if (b >= 0xC0)
                        {
                            // The lead byte gives the sequence length: F0 and up means four bytes,
                            // E0 and up three, otherwise two. The euro sign is E2 82 AC, so n is 3
                            // and the decoded character is written for the 1252 writer to encode.
                            int n = b >= 0xF0 ? 4 : b >= 0xE0 ? 3 : 2;
                            sw.Write(utf8.GetString(ba, i, n));
                            // Adding n - 1 here and 1 in the loop header moves i to the next
                            // character's lead byte.
                            i += n - 1;
                            continue;
                        }

                        // A char built from the byte has the same code point for ASCII and, after
                        // the C3 mapping, for U+00C0 to U+00FF, which code page 1252 stores as
                        // that same byte.
                        sw.Write((char)b);
                    }
                }
                finally
                {
                    sw.Close();
                }
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        ///<summary>
        /// Reads file and returns content as base64 encoded string
        ///</summary>
        public static string ReadFileAsB64(string file)
        {
            // A missing file returns an empty string. An existing empty file returns a single line
            // break, since its one block encodes to an empty string.
            var fileInfo = new FileInfo(file);
            // The input is cut into 4095-byte blocks, each encoded and ended by a line break; 4095
            // divides by three, so only the last block can carry padding.
            int maxBytes = 4095;

            if (fileInfo.Exists)
            {
                // Twice the length is ample room, since base64 output is four characters per three
                // input bytes plus line breaks.
                var sb = new StringBuilder((int)fileInfo.Length * 2);

                using (FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (var br = new BinaryReader(fs))
                    {
                        long bytesToRead = fileInfo.Length;

                        if (bytesToRead <= maxBytes)
                        {
                            byte[] bins = br.ReadBytes((int)bytesToRead);

                            sb.Append(Convert.ToBase64String(bins));
                            sb.AppendLine();
                        }
                        else
                        {
                            // Full blocks give lines of 5460 characters. A 10000-byte file reads
                            // 4095 bytes twice, leaving 5905 and then 1810, and those last 1810
                            // bytes form a third, shorter line.
                            while (bytesToRead > maxBytes)
                            {
                                byte[] bins = br.ReadBytes(maxBytes);

                                sb.Append(Convert.ToBase64String(bins));
                                sb.AppendLine();
                                bytesToRead -= maxBytes;
                            }

                            if (bytesToRead > 0)
                            {
                                byte[] bins = br.ReadBytes((int)bytesToRead);

                                sb.Append(Convert.ToBase64String(bins));
                                sb.AppendLine();
                            }
                        }
                    }
                }

                return sb.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        // replace entity entries with xml encoded strings
        public static string XmlEncode(string input)
        {
            return XmlEncode(input, true);
        }

        public static string XmlEncode(string input, bool uml)
        {
            // The ampersand is replaced first; otherwise the & of each entity added below would be
            // escaped again, turning < into &amp;lt; instead of &lt;.
            input = input.Replace("&", "&amp;");
            input = input.Replace("'", "&apos;");
            input = input.Replace("<", "&lt;");
            input = input.Replace(">", "&gt;");
            input = input.Replace("\"", "&quot;");

            if (uml)
            {
                // With uml set, the seven characters below become numeric references holding their
                // decimal code points, so they appear in the output as pure ASCII.
                input = input.Replace("Ä", "&#196;");
                input = input.Replace("Ö", "&#214;");
                input = input.Replace("Ü", "&#220;");
                input = input.Replace("ä", "&#228;");
                input = input.Replace("ö", "&#246;");
                input = input.Replace("ü", "&#252;");
                input = input.Replace("ß", "&#223;");
            }

            return input;
        }

        // replace previously encoded entries
        public static string XmlDecode(string input)
        {
            return XmlDecode(input, true);
        }

        public static string XmlDecode(string input, bool uml)
        {
            // "&amp;" is decoded last, so that "&amp;lt;" gives "&lt;" and a decode undoes one
            // encode.
            input = input.Replace("&apos;", "'");
            input = input.Replace("&lt;", "<");
            input = input.Replace("&gt;", ">");
            input = input.Replace("&quot;", "\"");

            // Only the seven numeric references produced by XmlEncode are turned back; any other
            // numeric reference, such as &#233;, stays as written.
            if (uml)
            {
                input = input.Replace("&#196;", "Ä");
                input = input.Replace("&#214;", "Ö");
                input = input.Replace("&#220;", "Ü");
                input = input.Replace("&#228;", "ä");
                input = input.Replace("&#246;", "ö");
                input = input.Replace("&#252;", "ü");
                input = input.Replace("&#223;", "ß");
            }

            input = input.Replace("&amp;", "&");
            return input;
        }

        #region custpath specific methodes

        ///<summary>
        /// returns the first four alphanumeric characters of the key as sub path
        ///</summary>
        public static string getImgSubPath(string keyval)
        {
            // Everything outside A-Z, a-z, 0-9 and underscore is removed, and more than four
            // characters must remain. For example, ab-12:cd becomes ab12cd and then ab12, while
            // abcd or ab-1 give an empty string.
            string subPath = Regex.Replace(keyval, "[^A-Za-z0-9_]", string.Empty);

            if (subPath.Length > 4)
            {
                try
                {
                    subPath = subPath.Substring(0, 4);
                }
                catch
                {
                    subPath = string.Empty;
                }
            }
            else
            {
                subPath = string.Empty;
            }

            return subPath;
        }

        ///<summary>
        /// path is the absolute path ( custpath/tableid/primkey.xml )
        ///</summary>
        public static string getRelPath(string tablename, string keyval, string sub, string mand)
        {
            string relPath;

            // The characters *, \, /, : and ? become underscores, and a key that is exactly . or
            // .. becomes a single underscore. Example: mand 01, table art, sub ab12 and key x/y
            // give 01\art\ab12\x_y.
            string keyval2 = Regex.Replace(keyval, "[*\\\\/:?]|^\\.\\.?$", "_");

            // A sub path is used only when it is not _no_ and has more than three characters;
            // shorter values such as ab1 are dropped from the path.
            if (sub != "_no_" && sub.Length > 3)
            {
                relPath = string.Format("{0}\\{1}\\{2}\\{3}", mand, tablename, sub, keyval2);
            }
            else
            {
                relPath = string.Format("{0}\\{1}\\{2}", mand, tablename, keyval2);
            }

            return relPath;
        }

        ///<summary>
        /// path is the primkey.ext file name and an optional sub path ( custpath/tableid/sub/primkey.xml )
        ///</summary>
        public static string getDBRelPath(string keyval, string sub)
        {
            // Same key cleaning as getRelPath except that ? is kept, and the same rule decides
            // when sub is prepended.
            string keyval2 = Regex.Replace(keyval, "[*\\\\/:]|^\\.\\.?$", "_");

            if (sub != "_no_" && sub.Length > 3)
            {
                return string.Format("{0}\\{1}", sub, keyval2);
            }
            else
            {
                return keyval2;
            }
        }
        #endregion

        public static string CreateTmpFile(string path)
        {
            // The Random below is seeded from the clock ticks plus 113 times salt, taken modulo
            // int.MaxValue so the seed fits an int.
            var di = new DirectoryInfo(path);

            // create name for tmp
            var r = new Random(unchecked((int)((DateTime.Now.Ticks + (113 * salt++)) % int.MaxValue)));

            // try until we got a free name
            string tName = "tmp1234.tmp";

            // The loop draws random numbers until path\TmpN.tmp names no existing file. Only the
            // name is returned; the file itself is not created.
            var loop = true;
            while (loop)
            {
                tName = string.Format("{0}\\Tmp{1}.tmp", path, r.Next());
                var f = new FileInfo(tName);
                if (!f.Exists)
                {
                    loop = false;
                    break;
                }
            }

            return tName;
        }

        public static void WriteImageToFileB64(string path, Image img, ImageFormat fmt)
        {
            // The base64 text is saved with WriteTextFile, so as UTF-8 with a BOM, which
            // B64FileToImage reads back through ReadTextFile with the BOM stripped.
            WriteTextFile(path, MemoryIO.ImageToB64(img, fmt));
        }

        public static Image B64FileToImage(string path)
        {
            return MemoryIO.B64ToImage(FileIO.ReadTextFile(path));
        }

        public static void B64ImageToFile(string path, string image_b64, ImageFormat fmt)
        {
            // The decoded image is disposed once it has been written.
            using (Image img = MemoryIO.B64ToImage(image_b64))
            {
                FileIO.WriteImageFile(path, img, fmt);
            }
        }

        public static bool IsFileBeingUsed(string path)
        {
            try
            {
                // File.Open with only a mode asks for read-write access and no sharing, so any
                // failure counts as in use, including a missing file, a read-only file or a denied
                // path.
                using (File.Open(path, FileMode.Open))
                {
                }
            }
            catch
            {
                return true;
            }

            return false;
        }

        public static void ClearFile(string path)
        {
            // Writing an empty string leaves a zero-length file, creating it when absent.
            File.WriteAllText(path, string.Empty);
        }
    }
}
