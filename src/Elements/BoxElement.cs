using System.Drawing;

using RalvaNex.Interfaces.XPG;
using RalvaNex.Elements;
using RalvaNex.XPG;

namespace RalvaNex.Elements
{
	/// <summary>
	/// A box element, which is also a parent object to many other elements.
	/// </summary>
	public class BoxElement : BaseElement
	{
		//--------------------------------
		// Constructor and destructor

		/// <summary>
		/// Class constructor.
		/// </summary>
		public BoxElement()
		{
		}
		
		/// <summary>
		/// Prints the box element and all of it's subelements.
		/// </summary>
		/// <param name="page">The element printing this element.  See BaseElement.Print()</param>
		/// <param name="g">The graphics object to draw onto</param>
		public override void Print(IElement page, System.Drawing.Graphics g)
		{
			// A box has no drawing of its own; the base pass prints its background, children,
			// border and text.
			base.Print(page, g);
		}
	}
    
}
