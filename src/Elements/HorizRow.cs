using System.Drawing;
using RalvaNex.Interfaces.XPG;
using RalvaNex.XPG;

namespace RalvaNex.Elements
{
	/// <summary>
	/// A horizontal line element drawn across the element's width.
	/// </summary>
	public class HorizRow : BaseElement
	{
        //--------------------------------
		// Constructor and destructor
		
		/// <summary>
		/// Class constructor.
		/// </summary>
		public HorizRow()
		{
		}
        //--------------------------------
		// Public Methods
		
		/// <summary>
		/// Prints the horizontal row.
		/// </summary>
		/// <param name="page">The element printing this element.  see BaseElement.Print()</param>
		/// <param name="g">The graphics object to draw onto.</param>
        public override void Print(IElement page, System.Drawing.Graphics g)
        {
            PageElement pg = (PageElement)page;
            // The clip is the element's full rectangle, so a zero Height clips the line away; give
            // the row at least the pen's width in height.
            RectangleF r = new RectangleF(this.Left + pg.PrintOffsetX, this.Top + pg.PrintOffsetY, this.Width, this.Height);
            g.SetClip(r);

            // The line uses the border pen whether Border is set or not; BorderSize sets its
            // thickness.
            Pen bpen = new Pen(BorderColor, BorderSize);
            bpen.DashStyle = BorderStyle;
            // The line runs along the top edge, shifted by OffsetX and OffsetY, and reaches past
            // the clip by OffsetX on the right.
            g.DrawLine(bpen, this.Left + pg.PrintOffsetX + this.mOffsetX, Top + pg.PrintOffsetY + this.mOffsetY, this.Left + pg.PrintOffsetX + this.Width + this.mOffsetX, Top + pg.PrintOffsetY + this.mOffsetY);
            bpen.Dispose();

            // reset the clip area
            g.ResetClip();
        }
	}
    
}
