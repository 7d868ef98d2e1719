using System.Collections.Generic;
using RalvaNex.Exceptions;
using RalvaNex.Interfaces;
using Xunit;

namespace RalvaNex.Tests
{
    public class SymTabTests
    {
        [Fact]
        public void LookupIgnoresCaseAndWalksUpThePrevChain()
        {
            // A table made with a null predecessor is linked to SymTab.global.
            var parent = new SymTab("parent", null);
            var child = new SymTab("child", parent);
            parent["Layout"] = "a.xpg";
            child["copies"] = 2;
            Assert.Equal("a.xpg", child["LAYOUT"]);
            Assert.Equal(2, child["Copies"]);
            // With true, only this table is searched, not its predecessors.
            Assert.True(child.Contains("layout", false));
            Assert.False(child.Contains("layout", true));
            Assert.Same(SymTab.global, parent.Prev);
            // The indexer throws for an unknown key, while IsSet only returns false.
            Assert.Throws<SymbolNotFoundException>(() => child["nothing-here"]);
            Assert.False(child.IsSet("nothing-here"));
        }

        [Fact]
        public void ChangeValuePicksTheTableByLevel()
        {
            var parent = new SymTab("parent", null);
            var child = new SymTab("child", parent);
            // Level 1 is the parent table, and the key is added there even though it is new.
            child.ChangeValue(1, "Key", "up");
            Assert.Equal("up", parent["key"]);
            Assert.False(child.Contains("key", true));
            child.ChangeValue(0, "key", "here");
            Assert.Equal("here", child["key"]);
            Assert.Equal("up", parent["key"]);
            // a negative level changes the nearest table that holds the key, and adds nothing
            child.Remove("key");
            child.ChangeValue(-1, "key", "near");
            Assert.Equal("near", parent["key"]);
            child.ChangeValue(-1, "unknown", 1);
            Assert.False(child.IsSet("unknown"));
            // a level beyond the chain changes nothing
            child.ChangeValue(9, "far", 1);
            Assert.False(child.IsSet("far"));
        }

        [Fact]
        public void MoveSymtabRefusesACircle()
        {
            var a = new SymTab("a", null);
            var b = new SymTab("b", a);
            var c = new SymTab("c", null);
            b.MoveSymtab(c);
            Assert.Same(c, b.Prev);
            // Linking c below b would close the loop b, c, b.
            Assert.Throws<CircleDetectionException>(() => c.MoveSymtab(b));
            // the refused link is not kept
            Assert.Same(SymTab.global, c.Prev);
            // A lookup on c still ends instead of circling.
            Assert.False(c.IsSet("nothing-here"));
        }

        [Fact]
        public void TransferResultsLeavesOutDollarKeys()
        {
            var t = new SymTab("t", null);
            t["NVE"] = "1";
            t[SYM.NVEDETECTED] = true;
            var r = new Dictionary<string, object>();
            // Only "NVE" is copied, and the SYM.NVEDETECTED entry is left out.
            t.TransferResults(ref r);
            Assert.Equal(new[] { "NVE" }, r.Keys);
        }
    }
}
