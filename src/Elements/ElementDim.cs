using System.ComponentModel;

namespace RalvaNex.Elements
{
	/// <summary>
	/// Die Klasse ElementDim.
	/// </summary>
	public class ElementDim
	{
		/// <summary>
		/// m_Top the element's Y coordinate
		/// </summary>
		protected float mTop;

		/// <summary>
		/// m_Width is the element's horizontal size.
		/// </summary>
		protected float mWidth;
		/// <summary>
		/// m_Height is the element's vertical size.
		/// </summary>
		protected float mHeight;
		/// <summary>
		/// m_Left is the element's Left side. (X)
		/// </summary>
		protected float mLeft;

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementDim"/> class.
		/// </summary>
		public ElementDim()
		{
		}

		/// <summary>
		/// The Y Coordinate of the Top-Left corner of the Element.
		/// </summary>
		[Category("Dimensions"), Description("The Y Coordinate of the Top-Left corner of the Element.")]
		public virtual float Top
		{
			get 
			{ 
				return mTop; 
			}
			set 
			{ 
				// Subclasses override the size setters to push the value into their own controls,
				// so set these through the properties and not the fields.
				mTop = value; 
			}
		}

		/// <summary>
		/// The X Coordinate of the Top-Left corner of the Element.
		/// </summary>
		[Category("Dimensions"), Description("The Y Coordinate of the Top-Left corner of the Element.")]
		public virtual float Left
		{
			get 
			{ 
				return mLeft; 
			}
			set 
			{ 
				mLeft = value; 
			}
		}

		/// <summary>
		/// The element's Width.
		/// </summary>
		[Category("Dimensions"), Description("The element's Width.")]
		public virtual float Width
		{
			get 
			{ 
				return mWidth; 
			}
			set 
			{ 
				// Widths are page units with no lower bound; zero means a sized element is drawn
				// at its natural size where a subclass checks for it.
				mWidth = value; 
			}
		}

		/// <summary>
		/// The element's Height.
		/// </summary>
		[Category("Dimensions"), Description("The element's Height.")]
		public virtual float Height
		{
			get 
			{ 
				return mHeight; 
			}
			set 
			{ 
				mHeight = value; 
			}
        }

        
    }
}
