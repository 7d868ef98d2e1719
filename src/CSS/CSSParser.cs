using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using RalvaNex.CSS.Model;
using RalvaNex.Logging;

namespace RalvaNex.CSS {
/// <summary>
/// Fills a StyleSheet with one Selector per rule, in source order. A rule that can't be read is
/// logged and skipped, and the rules after it still load.
/// </summary>
public class CSSParser {
	/// <summary>
	/// A part holds at most a name or "*", then one class, then one id, in that order. So a part
	/// with a blank such as "a b" fails, and its whole rule is skipped.
	/// </summary>
	static readonly Regex tagRx = new Regex(@"^(?<name>\*|[A-Za-z_][\w-]*)?(\.(?<class>[\w-]+))?(#(?<id>[\w-]+))?$");
	static readonly Regex unitRx = new Regex(@"^([+-]?(\d+\.?\d*|\.\d+))(px|mm|cm|in|pt|pc|em|ex)$", RegexOptions.IgnoreCase);
	static readonly Regex percentRx = new Regex(@"^([+-]?(\d+\.?\d*|\.\d+))%$");
	static readonly Regex hexRx = new Regex(@"^#[0-9A-Fa-f]+$");
	static readonly Regex urlRx = new Regex(@"^url\(\s*['""]?(?<url>.*?)['""]?\s*\)$", RegexOptions.IgnoreCase);

	CSSScanner scanner;
	StyleSheet document;

	public CSSParser(CSSScanner s) {
		scanner = s;
	}

	public StyleSheet Document {
		get { return document; }
		set { document = value; }
	}

	public void Parse() {
		while (!scanner.AtEnd) {
			// The stop character is left for the Peek below and then consumed by Read.
			string selectors = scanner.ReadUntil("{};");
			// A ';' or '}' before any '{' means a rule with no block. Reading that one character
			// makes sure the loop moves on.
			if (scanner.Peek() != '{') {
				LoggingService.WarnFormatted("CSS: Regel ohne Block übersprungen: '{0}'", selectors.Trim());
				scanner.Read();
				continue;
			}
			scanner.Read();
			string body = scanner.ReadUntil("}");
			scanner.Read();
			try {
				document.Selectors.Add(ParseRule(selectors, body));
			} catch (FormatException e) {
				LoggingService.WarnFormatted("CSS: Regel '{0}' übersprungen: {1}", selectors.Trim(), e.Message);
			}
		}
	}

	Selector ParseRule(string selectors, string body) {
		Selector sel = new Selector();
		foreach (string part in selectors.Split(',')) {
			string tag = part.Trim();
			Match m = tagRx.Match(tag);
			// Every group of the pattern is optional, so an empty part from "a,,b" or a trailing
			// comma matches it and has to be refused here.
			if (!m.Success || tag.Length == 0) throw new FormatException("Selektor '" + tag + "'");
			sel.Tags.Add(new Tag(Group(m, "name"), Group(m, "class"), Group(m, "id")));
		}
		foreach (string decl in body.Split(';')) {
			if (decl.Trim().Length == 0) continue;
			int colon = decl.IndexOf(':');
			// A colon at index 0 and no colon at all (-1) both throw, which skips the rule.
			if (colon <= 0 || decl.Substring(0, colon).Trim().Length == 0) throw new FormatException("Deklaration '" + decl.Trim() + "'");
			Property prop = new Property();
			prop.Attribute = decl.Substring(0, colon).Trim();
			foreach (string v in SplitValues(decl.Substring(colon + 1))) {
				prop.Values.Add(ParseValue(v));
			}
			// A declaration such as "color:" or "color: !important" leaves no value and throws.
			if (prop.Values.Count == 0) throw new FormatException("Deklaration '" + decl.Trim() + "' ohne Wert");
			sel.Properties.Add(prop);
		}
		return sel;
	}

	static string Group(Match m, string name) {
		return m.Groups[name].Success ? m.Groups[name].Value : null;
	}

	/// <summary>Splits at blanks and commas outside quotes and parentheses.</summary>
	static List<string> SplitValues(string text) {
		List<string> ret = new List<string>();
		StringBuilder sb = new StringBuilder();
		char quote = '\0';
		int depth = 0;
		foreach (char c in text) {
			// Blanks and commas end a value only outside quotes and parentheses. For example, "1mm
			// 2cm" gives "1mm" and "2cm", "42, 7" gives "42" and "7", and "url(a b)" stays whole.
			if (quote == '\0' && depth == 0 && (char.IsWhiteSpace(c) || c == ',')) {
				if (sb.Length > 0) ret.Add(sb.ToString());
				sb.Length = 0;
				continue;
			}
			if (quote != '\0') { if (c == quote) quote = '\0'; }
			else if (c == '"' || c == '\'') quote = c;
			else if (c == '(') depth++;
			else if (c == ')' && depth > 0) depth--;
			sb.Append(c);
		}
		if (sb.Length > 0) ret.Add(sb.ToString());
		// "!important" is dropped and has no effect on the cascade.
		ret.RemoveAll(v => v.Equals("!important", StringComparison.OrdinalIgnoreCase));
		return ret;
	}

	static PropertyValue ParseValue(string v) {
		PropertyValue pv = new PropertyValue();
		pv.Type = VType.String;
		pv.Value = v;
		Match m;
		if ((m = unitRx.Match(v)).Success) {
			pv.Type = VType.Unit;
			// The Unit enum must have the upper-case name of each of the eight units. For example,
			// "12pt" gives Unit.PT and the value "12".
			pv.Unit = (Unit)Enum.Parse(typeof(Unit), m.Groups[3].Value.ToUpper());
			pv.Value = m.Groups[1].Value;
		} else if ((m = percentRx.Match(v)).Success) {
			pv.Type = VType.Percent;
			pv.Value = m.Groups[1].Value;
		} else if (hexRx.IsMatch(v)) {
			pv.Type = VType.Hex;
		} else if ((m = urlRx.Match(v)).Success) {
			pv.Type = VType.Url;
			pv.Value = m.Groups["url"].Value;
		} else if (v.Length > 1 && (v[0] == '"' || v[0] == '\'') && v[v.Length - 1] == v[0]) {
			pv.Value = v.Substring(1, v.Length - 2);
		}
		return pv;
	}
}
}
