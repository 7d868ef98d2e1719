using System;
using System.IO;
using System.Text;

namespace RalvaNex.CSS {
/// <summary>
/// Reads the style sheet as UTF-8 text and hands it out piece by piece to the CSSParser, passing
/// over comments.
/// </summary>
public class CSSScanner {
	string text;
	int pos;

	public CSSScanner(Stream s) {
		Buffer buf = new UTF8Buffer(new Buffer(s));
		StringBuilder sb = new StringBuilder();
		int ch;
		while ((ch = buf.Read()) != Buffer.EOF) {
			if (ch < 0xD800 || (ch > 0xDFFF && ch <= 0x10FFFF)) sb.Append(char.ConvertFromUtf32(ch));
		}
		text = sb.ToString();
	}

	public bool AtEnd {
		get { SkipBlanks(); return pos >= text.Length; }
	}

	public int Peek() {
		return pos < text.Length ? text[pos] : Buffer.EOF;
	}

	public int Read() {
		return pos < text.Length ? text[pos++] : Buffer.EOF;
	}

	/// <summary>Skips white space and comments.</summary>
	public void SkipBlanks() {
		while (pos < text.Length) {
			if (char.IsWhiteSpace(text[pos])) pos++;
			else if (IsCommentStart()) SkipComment();
			else break;
		}
	}

	/// <summary>
	/// The text up to the first of the stop characters, which is left unread; quoted strings,
	/// parentheses and comments are passed over, and comments are left out.
	/// </summary>
	public string ReadUntil(string stops) {
		StringBuilder sb = new StringBuilder();
		char quote = '\0';
		int depth = 0;
		while (pos < text.Length) {
			char c = text[pos];
			if (quote != '\0') {
				if (c == quote) quote = '\0';
			} else if (IsCommentStart()) {
				SkipComment();
				sb.Append(' ');
				continue;
			} else if (c == '"' || c == '\'') {
				quote = c;
			} else if (c == '(') {
				depth++;
			} else if (c == ')' && depth > 0) {
				depth--;
			} else if (depth == 0 && stops.IndexOf(c) >= 0) {
				break;
			}
			sb.Append(c);
			pos++;
		}
		return sb.ToString();
	}

	bool IsCommentStart() {
		return text[pos] == '/' && pos + 1 < text.Length && text[pos + 1] == '*';
	}

	void SkipComment() {
		int end = text.IndexOf("*/", pos + 2, StringComparison.Ordinal);
		pos = end < 0 ? text.Length : end + 2;
	}
}
}
