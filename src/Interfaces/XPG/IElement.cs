/*
 * Declares a printable layout element that forms a tree: each element has a Parent and a
 * SubElements list changed through Add, Remove and Clear, and Print draws it onto a Graphics given
 * a page element. Position, size, margins, border, colours, font, background image, text and its
 * alignment and orientation are settable properties, while Size is read-only. Copy, CopyAll and
 * Set take another element, some also an element ID or element list, and CountElements counts
 * elements, optionally over a given sequence.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RalvaNex.Interfaces.XPG
{
    public interface IElement
    {
        void Print(IElement page, Graphics g);
        Font Font { get; set; }
        IElement Parent { get; set; }
        float Top { get; set; }
        float Left { get; set; }
        float Width { get; set; }
        float Height { get; set; }
        bool FixedWidth { get; set; }
        bool FixedHeight { get; set; }
        float BorderSize { get; set; }
        DashStyle BorderStyle { get; set; }
        bool Border { get; set; }
        bool Landscape { get; set; }
        Color BorderColor { get; set; }
        Color BackColor { get; set; }
        Color ForeColor { get; set; }
        Image BackgroundImage { get; set; }
        SizeF Size { get; }
        List<IElement> SubElements { get; }
        bool Selected { get; set; }
        bool Hovering { get; set; }
        int OffsetX { get; set; }
        int OffsetY { get; set; }
        string Text { get; set; }
        string TextAlign { get; set; }
        string VerticalAlign { get; set; }
        string Orientation { get; set; }
        float MarginLeft { get; set; }
        float MarginRight { get; set; }
        float MarginTop { get; set; }
        float MarginBottom { get; set; }
        void Add(IElement ele);
        bool Remove(IElement ele);
        void Clear();
        void Copy(IElement ele, string elementID);
        void Copy(IElement ele);
        void CopyAll(IElement ele);
        void CopyAll(IElement ele, string elementID);
        void Set(IElement ele);
        void Set(IElement ele, List<IElement> eleList);
        int CountElements();
        int CountElements(IEnumerable<IElement> elements);
        IProps Props { get; set; }
    }
}
