using System;
using RalvaNex.Logging;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Globalization;

using RalvaNex.Web;


namespace RalvaNex.IO
{
	/// <summary>
	/// Zusammenfassung für MemoryIO.
	/// </summary>
	public class MemoryIO
	{
		/// <summary>
		/// Index equals the character code, so this table must keep exactly 32 entries in order.
		/// </summary>
		private static readonly string[] LowNames = {
			"NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL",
			"BS", "HT", "LF", "VT", "FF", "CR", "SO", "SI",
			"DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB",
			"CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US"};

		/// <summary>
		/// DisplayString shows non-printable characters as <NAME> (CHAR)
		/// </summary>
		/// <param name="text">formated text</param>
		/// <returns>formated string</returns>
		/// 
		public static string DisplayString(string text)
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder();

			// Examine each character and construct a string with namesfor control chars.
			foreach (char c in text)
			{
				// Only codes 0 to 31 are renamed; DEL (127) and higher are appended as they are.
				if (c < 32)
				{
					s.AppendFormat("<{0}>", LowNames[c]);
				}
				else
				{
					s.Append(c);
				}
			}

			return s.ToString();
		}

		/// <summary>
		///  Falls Text Trennzeichen enthält wird es in Hochkommatas gesetzt
		///  delim Tabulator, Semikolon
		///  data Eingabestring
		/// </summary>
		public static string encodeCSV(string delim, string data)
		{
			string result = data;
			// The null guard comes after result was taken, so null input still returns null.
			if (data == null) { data = ""; }
			// delim is placed inside a character class unescaped; fields containing the delimiter,
			// comma, period, space or a quote get quoted.
			Regex rx = new Regex(string.Format("[{0},. \"]", delim));
			if (rx.Match(data).Success)
			{
				// Embedded quotes are doubled, the usual CSV escape.
				result = string.Format("\"{0}\"", data.Replace("\"", "\"\""));
			}
			return result;
		}

		/// <summary>
		/// Splits a input text into list of lines. Quoted line separators are
		/// ignored.
		/// 
		/// It is assume that WindowsLF (CR LF) is the default line ending char
		/// sequence. This default is preplaced by LF and CR if WindowsLF is
		/// not found.
		/// </summary>
		/// <param name="inputStr">Input text</param>
		/// <returns>Splitted list</returns>
		public static List<string> splitIntoLines(string inputStr)
		{
			// Passing '\0' selects line mode: only CR and LF split and quoted line breaks stay
			// within a line.
			return splitCSVLine(inputStr, '\0');
		}

		/// <summary>
		/// Splittet einen Eingabestring nach Trennzeichen auf. Es ist davon
		/// auszugehen, daß die Zeichenkette als CSV formatiert wurde. Wird keine
		/// entsprechende Zeichenkette gefunden, wird eine leere Menge zurückgegeben.
		/// </summary>
		/// <param name="line">Eingabestring</param>
		/// <returns>geteilter String</returns>
		public static List<string> splitCSVLineBySemicolon(string line)
		{
			return splitCSVLine(line, ';');
		}

		/// <summary>
		/// Splittet einen Eingabestring nach Komma auf. Es ist davon auszugehen, daß die
		/// Zeichenkette als CSV formatiert wurde. Wird keine entsprechende Zeichenkette
		/// gefunden, wird eine leere Menge zurückgegeben.
		/// </summary>
		/// <param name="line">Eingabestring</param>
		/// <returns>geteilter String</returns>
		public static List<string> splitCSVLineByComma(string line)
		{
			return splitCSVLine(line, ',');
		}

		/// <summary>
		/// Splittet einen Eingabestring nach Tab auf. Es ist davon auszugehen, daß die
		/// Zeichenkette als CSV formatiert wurde. Wird keine entsprechende Zeichenkette
		/// gefunden, wird eine leere Menge zurückgegeben.
		/// </summary>
		/// <param name="line">Eingabestring</param>
		/// <returns>geteilter String</returns>
		public static List<string> splitCSVLineByTab(string line)
		{
			return splitCSVLine(line, '\t');
		}

		/// <summary>
		/// Splittet einen Eingabestring anhand delim auf. Ist delim \0 dann wird nach
		/// Zeilenende gesplittet, aber der Zeilenende-Text an die Ausgabe angehängt.
		/// Es ist davon auszugehen, daß die Zeichenkette als CSV formatiert wurde.
		/// Wird keine entsprechende Zeichenkette gefunden, wird eine leere Menge
		/// zurückgegeben.
		/// </summary>
		/// <param name="line">Eingabestring</param>
		/// <param name="delim">Trennzeichen</param>
		/// <returns>geteilter String</returns>
		public static List<string> splitCSVLine(string line, char delim)
		{
			List<string> retList = new List<string>();
			StringBuilder oneSplit = new StringBuilder();
			bool inString = false; // Text in Hochkommatas
			bool nextLine = false; // ..\r\n als Zeilenende deklarieren
			int curPos = 0;

			// line must not be null; foreach throws on null.
			foreach (char c in line)
			{
				// Delimiter, CR and LF all end a field only outside quotes; inside quotes they are
				// kept as text.
				if (delim != '\0' && c == delim) // entweder delim oder ..\r\n
				{
					if (inString) { oneSplit.Append(c); }
					else if (!nextLine) { nextLine = true; }
				}
				else if (c == '\r')
				{
					if (inString) { oneSplit.Append(c); }
					else
					{
						try
						{
							// A CR followed by LF does not split here, so the LF ends the line
							// instead and CR LF yields one break, not two. A CR as the last
							// character reads past the end and the catch treats that as a break.
							if (line[curPos + 1] != '\n') { nextLine = true; }
						}
						catch { nextLine = true; }
					}
				}
				else if (c == '\n')
				{
					if (inString) { oneSplit.Append(c); }
					else if (!nextLine) { nextLine = true; }
				}
				else if (c == '"')
				{
					// In line mode the quotes are kept so each line can later be split again as
					// CSV; in field mode they are dropped.
					if (delim == '\0') // Zeilenende erkennen muss STR Block auch behandeln
					{
						oneSplit.Append(c);
					}
					// A doubled quote inside a quoted field stands for one quote.
					else if (!inString && curPos > 0 && line[curPos - 1] == '"')
					{
						oneSplit.Append(c);
					}
					inString = !inString;
				}
				else
				{
					oneSplit.Append(c);
				}

				curPos++;

				// The last field is flushed when the final character is read. A trailing line
				// break adds no empty line, and an empty input yields an empty list.
				if (nextLine || curPos == line.Length)
				{
					retList.Add(oneSplit.ToString());
					oneSplit.Clear();
					nextLine = false;
				}
			}
			// A delimiter as the last character ends an empty last field.
			if (delim != '\0' && line.Length > 0 && line[line.Length - 1] == delim && !inString)
			{
				retList.Add("");
			}
			return retList;
		}

		/// <summary>
		/// Copy one stream into another
		/// </summary>
		public static void CopyStream(Stream input, Stream output)
		{
			byte[] buffer = new byte[32768];
			while (true)
			{
				int read = input.Read(buffer, 0, buffer.Length);
				if (read <= 0)
					return;
				output.Write(buffer, 0, read);
			}
		}

		/// <summary>
		/// Compress the bytes using GZ Stream
		/// </summary>
		/// <param name="toCompress"></param>
		/// <returns></returns>
		public static byte[] xxCompress(byte[] toCompress)
		{
			MemoryStream memStream = new MemoryStream();
			var gZipStream = new GZipStream(memStream, CompressionMode.Compress);
			gZipStream.Write(toCompress, 0, toCompress.Length);
			// Closing the GZip stream writes the gzip trailer; reading memStream before Close
			// gives truncated data.
			gZipStream.Close();
			memStream.Position = 0;
			return memStream.ToArray();

		}

		public static byte[] Compress(byte[] bytes)
		{
			using (var memoryStream = new MemoryStream())
			{
				// leaveOpen is true so disposing the GZip stream flushes the trailer but keeps
				// memoryStream readable.
				using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
				{
					gZipStream.Write(bytes, 0, bytes.Length);
				}
				// Rewind so ToByteArray reads from the start instead of the end of the written
				// data.
				memoryStream.Position = 0;
				return ToByteArray(memoryStream);
			}
		}

		/// <summary>
		/// UnCompress the compressed bytes
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		public static byte[] Decompress(byte[] bytes)
		{
			using (var memoryStream = new MemoryStream())
			{
				memoryStream.Write(bytes, 0, bytes.Length);
				using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress, true))
				{
					// Rewind after Write, otherwise decompression starts at the end and yields
					// nothing.
					memoryStream.Position = 0;
					return ToByteArray(gZipStream);
				}

			}
		}

		/// <summary>
		/// Convert string into stream using the given encoding.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static Stream ToStream(string data, Encoding enc)
		{
			return new MemoryStream(enc.GetBytes(data.ToCharArray()));
		}

		/// <summary>
		/// Convert memory stream into byte array
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static byte[] ToByteArray(Stream stream)
		{
			List<byte> byteCode = new List<byte>();
			try
			{
				// Datenpuffer von 128KB verwenden
				var buffer = new byte[32768 * 4];
				int readBytes = 0;

				// solange die Funktion Bytes ausliest 
				// (readBytes ist dann > 0)
				while ((readBytes = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					for (int n = 0; n < readBytes; n++)
						byteCode.Add(buffer[n]);
				}
			}
			catch (System.Exception ex)
			{
				LoggingService.ErrorFormatted("ToByteArray: {0}", ex.Message);
				LoggingService.DebugFormatted6("StackTrace: {0}", ex.StackTrace);
				// Any read failure returns null, not a partial array, so callers must check for
				// null.
				return null;
			}

			return byteCode.ToArray();
		}
		/// <summary>
		/// ToInt: konvertiert in einen Integerwert
		/// </summary>
		/// <param name="v">eine Zeichenkette in Integer konvertiert werden soll</param>
		public static int ToInt(string v)
		{
			try
			{
				// Invalid, empty, null or overflowing text all return 0, indistinguishable from a
				// real zero.
				return Int32.Parse(v);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// ToBool: konvertiert eine Zeichenkette auf ein Wahrheitswert
		/// </summary>
		/// <param name="v">eine Zeichenkette, die in einen Wahrheitswert konvertiert werden soll</param>
		public static bool ToBool(string v)
		{
			// 1, Y, YES, TRUE
			switch (v.ToUpper())
			{
				case "1":
				case "Y":
				case "YES":
				case "TRUE":
					return true;
			}
			return false;
		}

		/// <summary>
		/// ToDouble: konvertiert eine Zeichenkette in eine Real-Größe
		/// </summary>
		/// <param name="v">Zeichenkette, die konvertiert werden soll</param>
		public static double ToDouble(string v)
		{
			// Festlegen des Dezimalpunktes vom System abhängig machen
			if (System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator == "." && v != null && v.IndexOf(',') > -1)
			{
				v = v.Replace(",", ".");
			}

			try
			{
				// Null or empty returns 0 without logging; only parse failures are logged.
				if (v == null || v == "") return 0;

				return Double.Parse(v, CultureInfo.InvariantCulture);
			}
			catch (System.Exception ex)
			{
				LoggingService.ErrorFormatted("ToDouble('{0}'): {1}", v, ex.Message);
				LoggingService.DebugFormatted6("StackTrace: {0}", ex.StackTrace);
				return 0.0;
			}
		}

		/// <summary>
		/// Convert string into decimal
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		public static decimal ToDecimal(string v)
		{
			// Festlegen des Dezimalpunktes vom System abhängig machen
			if (System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator == "." && v != null && v.IndexOf(',') > -1)
			{
				v = v.Replace(",", ".");
			}

			try
			{
				if (v == null || v == "") return 0;

				return decimal.Parse(v, CultureInfo.InvariantCulture);
			}
			catch (System.Exception ex)
			{
				LoggingService.ErrorFormatted("ToDecimal('{0}'): {1}", v, ex.Message);
				LoggingService.DebugFormatted6("StackTrace: {0}", ex.StackTrace);
				return 0.0M;
			}
		}

		/// <summary>
		/// GenNVE: Genereiren einer NVE
		/// </summary>
		/// <param name="iln">IlnNr</param>
		/// <param name="nks">Integerwert</param>
		public static string GenNVE(string iln, long nks)
		{
			return GenNVE(iln, nks.ToString());
		}

		/// <summary>
		/// GenNVE: Genereiren einer NVE
		/// </summary>
		/// <param name="iln">IlnNr</param>
		/// <param name="nks">Integerwert</param>
		public static string GenNVE(string iln, int nks)
		{
			return GenNVE(iln, nks.ToString());
		}

		/// <summary>
		/// GenNVE: Genereiren einer NVE
		/// </summary>
		/// <param name="iln">IlnNr</param>
		/// <param name="nks">Integerwert</param>
		public static string GenNVE(string iln, string nks)
		{
			string nve;
			string zeroStr = "0000000000000000";
			string tmpStr = iln;
			// iln must not be null; Length throws before any padding.
			if (iln.Length < 7)
			{
				// Left-pads with zeros to seven digits; Substring starts at 1 so the fifteen
				// remaining zeros always cover the shortfall. Example: iln "123" becomes
				// "0000123".
				tmpStr = zeroStr.Substring(1, 7 - iln.Length) + iln;
			}
			else if (iln.Length > 7)
			{
				// A longer iln keeps only its first seven characters; trailing digits are dropped,
				// not the leading ones.
				tmpStr = iln.Substring(0, 7);
			}
			// Nks von 8 auf 9 Stellen erweitert
			string tmpStr2 = nks;
			if (nks.Length < 9)
			{
				// Pads nks to nine digits. Example: nks "42" becomes "000000042". A negative long
				// or int gives a '-' here, which Int32.Parse below rejects with an exception.
				tmpStr2 = zeroStr.Substring(1, 9 - nks.Length) + nks;
			}
			else if (nks.Length > 9)
			{
				tmpStr2 = nks.Substring(0, 9);
			}

         // The serial is always 18 digits: a leading 3, seven digits from iln, nine from nks, then
         // one check digit. Example: iln "4012345", nks "1" gives "3401234500000000" + "1" padded,
         // 17 digits before the check.
         nve = string.Format("3{0}{1}", tmpStr, tmpStr2);

			int q = 0;
			// Weights alternate 3,1,3,1 from the first digit. Example: digits 3,0,0,... with only
			// the first nonzero give q = 9, so the check digit is 1.
			for (int i = 0; i < 17; i++)
			{
				// Throws FormatException if iln or nks holds a non-digit; there is no catch here.
				int n = Int32.Parse(String.Format("{0}", nve[i]));
				if (i % 2 == 0)
				{
					q = q + n * 3;
				}
				else
				{
					q = q + n;
				}
			}
			q = q % 10;

			// The check digit is the distance up to the next multiple of ten, so a sum ending in 0
			// yields 0 rather than 10.
			int cs = (q == 0) ? 0 : 10 - q;

			return string.Format("{0}{1}", nve, cs);
		}


		public static string StrTobase64(string buffer)
		{
			// buffer must not be null; encoding is UTF-8 to match Base64ToStr.
			return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(buffer));
		}

		public static string Base64ToStr(string B64)
		{
			try
			{
				var b64bytes = Convert.FromBase64String(B64);
				return UTF8Encoding.UTF8.GetString(b64bytes);
			}
			catch { return B64; }
		}

		/// <summary>
		/// ImageToB64: konvertiert ein Image in einen Base64-String
		/// </summary>
		/// <param name="image">ein Bild, das konvertiert werden soll</param>
		/// <returns>einen B64</returns>
		public static string ImageToB64(Image image, System.Drawing.Imaging.ImageFormat format)
		{
			using (MemoryStream m = new MemoryStream())
			{
				image.Save(m, format);
				return Convert.ToBase64String(m.ToArray());
			}
		}

		public static Image B64ToImage(string base64String)
		{
			byte[] imageBytes = Convert.FromBase64String(base64String);
			// The stream is left open since Image.FromStream needs it for the image's lifetime.
			MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);

			// Convert byte[] to Image
			ms.Write(imageBytes, 0, imageBytes.Length);
			return Image.FromStream(ms, true);
		}

		public static string GetArtikelAttr(Interfaces.ISymTab s, string attr)
		{
			string value = "";
			string attrName = attr.ToUpper();
			try
			{
				// The prefix check runs on the upper-cased name, so "art.x" is matched too.
				if (attrName.StartsWith("ART."))
				{
					attrName = attrName.Substring(4);
				}

			}
			catch (System.Exception ex)
			{
				LoggingService.ErrorFormatted("PNCPRT.GetArtikelAttr('{0}') : {1}", attr, ex.Message);
				LoggingService.DebugFormatted6("StackTrace: {0}", ex.StackTrace);
			}

			return value;
		}



		public static string GetStockAttr(Interfaces.ISymTab s, string attr)
		{
			string value = "";
			string attrName = attr.ToUpper();
			try
			{
				if (attrName.StartsWith("WHS."))
				{
					attrName = attrName.Substring(4);
				}

			}
			catch (System.Exception ex)
			{
				LoggingService.ErrorFormatted("PNCPRT.GetStockAttr('{0}') : {1}", attr, ex.Message);
				LoggingService.DebugFormatted6("StackTrace: {0}", ex.StackTrace);
			}

			return value;
		}

		public static bool ArtResolver(Interfaces.ISymTab sym, ref string text)
		{
			return ArtResolver(sym, ref text, false);
		}

		public static bool ArtResolver(Interfaces.ISymTab sym, ref string text, bool HtmlEncode)
		{
			bool retVal = false;

			Regex regX = new Regex(@"[$]ART[{]([^}]*)[}]");
			Match m = regX.Match(text);
			if (m.Success)
			{
				retVal = true;
				StringBuilder res = new StringBuilder(2048);
				int idx = 0;
				for (; m.Success; m = m.NextMatch())
				{
					res.Append(text.Substring(idx, m.Index - idx));

					// Strips the five-character "$ART{" and the closing brace, leaving the text
					// between them.
					string sym2 = m.Value.Substring(5, m.Length - 6);
					string val = "";
					try
					{
						val = GetArtikelAttr(sym, "ART." + sym2);

						if (HtmlEncode)
						{
							// Muss erst encoded werden
							val = HtmlEncoder.Purge(val);
						}

						res.Append(val);
					}
					catch
					{
						// A failing lookup leaves #name# in the output so the gap stays visible on
						// the label.
						res.Append("#");
						res.Append(sym2);
						res.Append("#");
					}

					// idx moves past the placeholder so the next loop copies only text between
					// matches.
					idx = m.Index + m.Length;
				}// m=m.NextMatch()
				// Appends the text after the last placeholder; without it the tail would be lost.
				res.Append(text.Substring(idx));
				text = res.ToString();
			} // if (m.Success)
			// True means at least one placeholder was found, not that every value resolved.
			return retVal;
		}


		public static bool WhsResolver(Interfaces.ISymTab sym, ref string text)
		{
			return WhsResolver(sym, ref text, false);
		}

		public static bool WhsResolver(Interfaces.ISymTab sym, ref string text, bool HtmlEncode)
		{
			bool retVal = false;

			Regex regX = new Regex(@"[$]WHS[{]([^}]*)[}]");
			Match m = regX.Match(text);
			if (m.Success)
			{
				retVal = true;
				StringBuilder res = new StringBuilder(2048);
				int idx = 0;
				for (; m.Success; m = m.NextMatch())
				{
					res.Append(text.Substring(idx, m.Index - idx));

					// Same five-character prefix length as "$WHS{".
					string sym2 = m.Value.Substring(5, m.Length - 6);
					string val = "";
					try
					{
						val = GetStockAttr(sym, "WHS." + sym2);

						if (HtmlEncode)
						{
							// Muss erst encoded werden
							val = HtmlEncoder.Purge(val);
						}

						res.Append(val);
					}
					catch
					{
						res.Append("#");
						res.Append(sym2);
						res.Append("#");
					}

					idx = m.Index + m.Length;
				}// m=m.NextMatch()
				res.Append(text.Substring(idx));
				text = res.ToString();
			} // if (m.Success)
			return retVal;
		}

		public static bool ServiceStop = true;

		// global lock handler
		static object locker = new object();

		/// <summary>
		/// Keys compare case-sensitively with the default comparer.
		/// </summary>
		static Dictionary<string, string> DefSymbols = new Dictionary<string, string>();

	} // class MemoryIO
}
