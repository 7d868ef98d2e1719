/*
 * Parses a style sheet through the same scanner and parser steps the manager uses and checks the
 * property tables that calcProps builds for an id, a class and a tag. Each fact parses the text
 * afresh. First and AssertValue unwrap the ArrayList of PropertyValue stored under each property
 * name and compare its type and text.
 */
using System.Collections;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Text;
using RalvaNex.CSS;
using RalvaNex.CSS.Model;
using Xunit;

namespace RalvaNex.Tests
{
    public class CssTests
    {
        /// <summary>
        /// One sheet mixes tag, class, tag-with-class, id and grouped selectors, a comment holding
        /// braces and a rule without colon or semicolon, so every test can use it.
        /// </summary>
        const string Css = @"
label { font-size: 12pt; color: red; }
.big { font-size: 20pt; }
label.big { width: 50%; }
#head { border-size: 2px; background-color: #1a2b3c; }
/* a comment { with: braces; } */
box, hr { margin: 1mm 2cm 3in 4pc; image: url(""img/logo.png""); title: ""Größe""; }
.bad { color red }
.after { height: 5em; value: 42, 7; font-family: Arial; }";

        /// <summary>The path PRTManager.parseCss takes: the UTF-8 text through scanner and parser.</summary>
        static StyleSheet Parse(string css)
        {
            var sheet = new StyleSheet();
            sheet.ClearSelectorCache();
            // The scanner reads a stream, so the text goes in as UTF-8 bytes; that is how "Größe"
            // reaches the parser intact.
            var parser = new CSSParser(new CSSScanner(new MemoryStream(Encoding.UTF8.GetBytes(css))));
            // Parse fills the sheet given as Document, which is why it is set first.
            parser.Document = sheet;
            parser.Parse();
            return sheet;
        }

        static PropertyValue First(Hashtable css, string prop)
        {
            // A missing property leaves css[prop] null, so indexing it fails with a null
            // reference.
            return (PropertyValue)((ArrayList)css[prop])[0];
        }

        static void AssertValue(PropertyValue pv, VType type, string value)
        {
            Assert.Equal(type, pv.Type);
            Assert.Equal(value, pv.Value);
        }

        [Fact]
        public void CascadeRunsFromTagOverClassAndClassNameToId()
        {
            // The arguments are id, class and tag: "head" matches #head without its '#', "big"
            // matches .big and label.big, and "label" matches label.
            Hashtable css = Parse(Css).calcProps("head", "big", "label");

            // .big comes after label, so its font-size wins; the colour only the tag sets stays
            Assert.Equal(Unit.PT, First(css, "font-size").Unit);
            AssertValue(First(css, "font-size"), VType.Unit, "20");
            AssertValue(First(css, "color"), VType.String, "red");
            AssertValue(First(css, "width"), VType.Percent, "50");
            AssertValue(First(css, "border-size"), VType.Unit, "2");
            AssertValue(First(css, "background-color"), VType.Hex, "#1a2b3c");

            // "#1" and "*" match no id or class rule here, so only the plain label rule applies.
            Hashtable plain = Parse(Css).calcProps("#1", "*", "label");
            AssertValue(First(plain, "font-size"), VType.Unit, "12");
            Assert.False(plain.ContainsKey("width"));
            Assert.False(plain.ContainsKey("border-size"));
        }

        [Fact]
        public void GroupedSelectorsAndEveryValueKind()
        {
            StyleSheet sheet = Parse(Css);
            foreach (string name in new[] { "box", "hr" })
            {
                ArrayList margin = (ArrayList)sheet.calcProps("#" + name, "*", name)["margin"];
                // "1mm 2cm 3in 4pc" becomes four values whose numbers and units keep their order.
                Assert.Equal(new[] { Unit.MM, Unit.CM, Unit.IN, Unit.PC }, new[] { 0, 1, 2, 3 }.Select(i => ((PropertyValue)margin[i]).Unit).ToArray());
                Assert.Equal("1 2 3 4", string.Join(" ", margin.Cast<PropertyValue>().Select(v => v.Value)));
            }
            Hashtable box = sheet.calcProps("#box", "*", "box");
            // url() yields type Url with the wrapper and the quotes removed.
            AssertValue(First(box, "image"), VType.Url, "img/logo.png");
            AssertValue(First(box, "title"), VType.String, "Größe");

            Hashtable after = sheet.calcProps("#a", "after", "label");
            Assert.Equal(Unit.EM, First(after, "height").Unit);
            // "42, 7" gives two values, and a number with no unit comes back as type String, not
            // Unit.
            ArrayList values = (ArrayList)after["value"];
            AssertValue((PropertyValue)values[0], VType.String, "42");
            AssertValue((PropertyValue)values[1], VType.String, "7");
            AssertValue(First(after, "font-family"), VType.String, "Arial");
        }

        [Fact]
        public void BrokenRuleIsSkippedAndTheRulesAfterItLoad()
        {
            StyleSheet sheet = Parse(Css);
            // Six selectors remain: neither the braces inside the comment nor the .bad rule adds
            // one.
            Assert.Equal(6, sheet.Selectors.Count);
            Assert.DoesNotContain(sheet.Selectors, s => s.Tags.Cast<Tag>().Any(t => t.Class == "bad"));
            // The .after rule still applies, so parsing resumes after the broken rule.
            Assert.True(sheet.calcProps("#a", "after", "box").ContainsKey("height"));

            // Each input holds two rules, one with an empty value or a descendant selector, and
            // yields exactly one selector.
            Assert.Single(Parse("p { color: } q { color: blue; }").Selectors);
            Assert.Single(Parse("a b { color: red; } q { color: blue; }").Selectors);
        }

        [Fact]
        public void ColourNamesAndHexColours()
        {
            Hashtable css = Parse(Css).calcProps("head", "big", "label");
            Assert.True(First(css, "color").IsColor);
            Assert.Equal(Color.Red.ToArgb(), First(css, "color").ToColor().ToArgb());
            Assert.True(First(css, "background-color").IsColor);
            // #1a2b3c splits into 0x1a, 0x2b and 0x3c, that is 26, 43 and 60.
            Assert.Equal(Color.FromArgb(26, 43, 60), First(css, "background-color").ToColor());
            Assert.False(KnownColors.Instance.IsKnownColor("nocolour"));
            // Unknown names are reported false by IsKnownColor, and getFromName throws
            // ArgumentException for them.
            Assert.Throws<System.ArgumentException>(() => KnownColors.Instance.getFromName("nocolour"));
        }
    }
}
