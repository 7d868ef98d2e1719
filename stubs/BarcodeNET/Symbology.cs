// Stand-in for the BarcodeNET control: turns a barcode text into its modules. The symbologies
// that ZXing.Net writes are handed on to it; Code 11, Standard 2 of 5 and the 2- and 5-digit
// add-ons are encoded here from their published patterns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BarcodeNETWorkShop.Core;
using ZXing;
using ZXing.OneD;
using ZXing.QrCode.Internal;

namespace BarcodeNETWorkShop
{
    internal static class Symbology
    {
        /// <summary>Quiet zone of a 1D code, in modules, on each side.</summary>
        public const int QUIET_1D = 10;

        /// <summary>The control's escapes in a barcode text, such as (&amp;FN1).</summary>
        public static readonly Regex Escape = new Regex(@"\(&[A-Z0-9]{3}\)");

        /// <summary>The dark modules of a QR code, row by row.</summary>
        public static bool[,] EncodeQR(string text)
        {
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.CHARACTER_SET, "UTF-8" } };
            ByteMatrix m = Encoder.encode(text, ErrorCorrectionLevel.M, hints).Matrix;
            var ret = new bool[m.Width, m.Height];
            for (int y = 0; y < m.Height; y++)
                for (int x = 0; x < m.Width; x++)
                    ret[x, y] = m[x, y] == 1;
            return ret;
        }

        /// <summary>The modules of a 1D code from left to right; true is a bar.</summary>
        public static bool[] Encode1D(BARCODE_TYPE type, string text)
        {
            string name = type.ToString();
            int addOn = name.EndsWith("_S2") ? 2 : name.EndsWith("_S5") ? 5 : 0;
            if (type == BARCODE_TYPE.UPC_S2 || type == BARCODE_TYPE.UPC_S5)
                return AddOn(Digits(text));
            if (addOn > 0)
            {
                string digits = Digits(text);
                if (digits.Length <= addOn)
                    throw new ArgumentException("Zusatzcode ohne Hauptcode: " + text);
                bool[] main = Encode1D((BARCODE_TYPE)Enum.Parse(typeof(BARCODE_TYPE), name.Substring(0, name.Length - 3)),
                    digits.Substring(0, digits.Length - addOn));
                return main.Concat(new bool[9]).Concat(AddOn(digits.Substring(digits.Length - addOn))).ToArray();
            }
            switch (type)
            {
                case BARCODE_TYPE.EAN13: return new EAN13Writer().encode(Digits(text));
                case BARCODE_TYPE.ISBN:
                    string isbn = Digits(text);
                    if (isbn.Length <= 10)
                        isbn = "978" + isbn.Substring(0, Math.Min(9, isbn.Length));
                    return new EAN13Writer().encode(isbn);
                case BARCODE_TYPE.EAN8: return new EAN8Writer().encode(Digits(text));
                case BARCODE_TYPE.UPC_A: return new EAN13Writer().encode("0" + Digits(text));
                case BARCODE_TYPE.UPC_E0:
                case BARCODE_TYPE.UPC_E1:
                    string upce = Digits(text);
                    if (upce.Length == 6)
                        upce = (type == BARCODE_TYPE.UPC_E0 ? "0" : "1") + upce;
                    return new UPCEWriter().encode(upce);
                case BARCODE_TYPE.CODE39: return new Code39Writer().encode(text);
                case BARCODE_TYPE.CODE93: return new Code93Writer().encode(text);
                case BARCODE_TYPE.CODABAR: return new CodaBarWriter().encode(text);
                case BARCODE_TYPE.INT2OF5: return new ITFWriter().encode(text);
                case BARCODE_TYPE.CODE11: return Code11(text);
                case BARCODE_TYPE.STD2OF5: return Std2of5(Digits(text));
                default: return Code128(type, text);
            }
        }

        static bool[] Code128(BARCODE_TYPE type, string text)
        {
            string name = type.ToString();
            bool gs1 = name.StartsWith("EAN128");
            // The control's escapes: (&FN1) to (&FN4) are the function characters; the code set is
            // chosen by the type, so the switching escapes are dropped.
            string content = text.Replace("(&FN1)", "\u00f1").Replace("(&FN2)", "\u00f2")
                .Replace("(&FN3)", "\u00f3").Replace("(&FN4)", "\u00f4");
            content = Escape.Replace(content, "");
            if (gs1 && !content.StartsWith("\u00f1"))
                content = "\u00f1" + content;
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.FORCE_CODE_SET, name.Substring(name.Length - 1) } };
            return new Code128Writer().encode(content, hints);
        }

        static string Digits(string text)
        {
            return new string(text.Where(char.IsDigit).ToArray());
        }

        static void Append(List<bool> modules, string pattern)
        {
            foreach (char c in pattern)
                modules.Add(c == '1');
        }

        /// <summary>
        /// Appends elements that alternate bar and space, starting with a bar; 'N' is one module
        /// wide, 'W' is wideModules wide.
        /// </summary>
        static void AppendWidths(List<bool> modules, string widths, int wideModules, bool bar)
        {
            foreach (char c in widths)
            {
                for (int i = 0; i < (c == 'W' ? wideModules : 1); i++)
                    modules.Add(bar);
                bar = !bar;
            }
        }

        static readonly string[] Code11Widths = {
            "NNNNW", "WNNNW", "NWNNW", "WWNNN", "NNWNW", "WNWNN", "NWWNN", "NNNWW", "WNNWN", "WNNNN", "NNWNN" };

        /// <summary>Code 11 with its C check digit, and K too from ten characters on.</summary>
        static bool[] Code11(string text)
        {
            var values = text.Select(c => c == '-' ? 10 : c >= '0' && c <= '9' ? c - '0' : -1).ToList();
            if (values.Contains(-1))
                throw new ArgumentException("Code 11 kennt nur 0-9 und '-': " + text);
            int checks = values.Count >= 10 ? 2 : 1;
            for (int n = 0; n < checks; n++)
            {
                int sum = 0;
                int maxWeight = n == 0 ? 10 : 9;
                for (int i = 0; i < values.Count; i++)
                    sum += values[values.Count - 1 - i] * (i % maxWeight + 1);
                values.Add(sum % 11);
            }
            var modules = new List<bool>();
            AppendWidths(modules, "NNWWN", 2, true);
            foreach (int v in values)
            {
                modules.Add(false);
                AppendWidths(modules, Code11Widths[v], 2, true);
            }
            modules.Add(false);
            AppendWidths(modules, "NNWWN", 2, true);
            return modules.ToArray();
        }

        static readonly string[] TwoOf5Widths = {
            "NNWWN", "WNNNW", "NWNNW", "WWNNN", "NNWNW", "WNWNN", "NWWNN", "NNNWW", "WNNWN", "NWNWN" };

        /// <summary>Standard (industrial) 2 of 5: only the bars carry the digits, the spaces are narrow.</summary>
        static bool[] Std2of5(string digits)
        {
            var modules = new List<bool>();
            foreach (string bars in new[] { "WWN" }.Concat(digits.Select(c => TwoOf5Widths[c - '0'])).Concat(new[] { "WNW" }))
            {
                foreach (char b in bars)
                {
                    AppendWidths(modules, b.ToString(), 3, true);
                    modules.Add(false);
                }
            }
            modules.RemoveAt(modules.Count - 1);
            return modules.ToArray();
        }

        static readonly string[] LCodes = {
            "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };
        static readonly string[] GCodes = {
            "0100111", "0110011", "0011011", "0100001", "0011101", "0111001", "0000101", "0010001", "0001001", "0010111" };
        static readonly string[] Ean5Parity = {
            "GGLLL", "GLGLL", "GLLGL", "GLLLG", "LGGLL", "LLGGL", "LLLGG", "LGLGL", "LGLLG", "LLGLG" };

        /// <summary>The EAN/UPC 2- or 5-digit add-on.</summary>
        static bool[] AddOn(string digits)
        {
            string parity;
            if (digits.Length == 2)
                parity = new[] { "LL", "LG", "GL", "GG" }[int.Parse(digits) % 4];
            else if (digits.Length == 5)
                parity = Ean5Parity[(3 * (digits[0] + digits[2] + digits[4] - 3 * '0') + 9 * (digits[1] + digits[3] - 2 * '0')) % 10];
            else
                throw new ArgumentException("Zusatzcode braucht 2 oder 5 Ziffern: " + digits);
            var modules = new List<bool>();
            Append(modules, "1011");
            for (int i = 0; i < digits.Length; i++)
            {
                if (i > 0)
                    Append(modules, "01");
                Append(modules, (parity[i] == 'L' ? LCodes : GCodes)[digits[i] - '0']);
            }
            return modules.ToArray();
        }
    }
}
