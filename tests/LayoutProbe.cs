using RalvaNex.Elements;

namespace RalvaNex.Tests
{
    /// <summary>
    /// Parses and lays out a layout as PRTManager does before it prints a page, joining the XML
    /// parser, the layout engine and the style sheet.
    /// </summary>
    public class LayoutProbe : PRTManager
    {
        public readonly PageElement Page;

        public LayoutProbe(PrinterList.PrinterData pd, string xpg) : base(null, pd)
        {
            parseXpg(xpg);
            Page = (PageElement)LE.BaseElement;
            LE.Layout();
        }
    }
}
