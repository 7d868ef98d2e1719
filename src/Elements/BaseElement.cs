using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;

using RalvaNex.Interfaces.XPG;
using RalvaNex.Elements;
using RalvaNex.XPG;
using RalvaNex.Logging;

namespace RalvaNex.Elements
{
	/// <summary>
	/// This is the base class for all label print elements.  It is an abstract class, it cant be initialized.
	/// </summary>
	public abstract class BaseElement : ElementDim, RalvaNex.Interfaces.XPG.IElement
	{
		//-------------------------------------------------
		// Attributes
		/// <summary>Border thickness</summary>
		protected float mBorderSize;
		/// <summary>Does it have a border?</summary>
		protected bool mBorder;
		/// <summary>Border color</summary>
		protected Color mBorderColor;
		/// <summary>Background color</summary>
		protected Color mBColor;
		/// <summary>Foreground color</summary>
		protected Color mFColor;
		/// <summary>Background image</summary>
		protected System.Drawing.Image mBkgndImage;
		/// <summary>Contained sub elements</summary>
		protected List<IElement> mList;
		/// <summary>Font of this element</summary>
		protected System.Drawing.Font mFont;
		/// <summary>Border style</summary>
		protected DashStyle mBorderStyle;
		/// <summary>Element currently selected?</summary>
		protected bool mSelected;
		/// <summary>Mouse hovering over element?</summary>
		protected bool mHovering;
		/// <summary>x of the element's parent</summary>
		protected int mOffsetX;
		/// <summary>y coordinate of the element's parent</summary>
		protected int mOffsetY;
		/// <summary>Element's orientation (landscape = true)</summary>
		protected bool mLandscape;
		/// <summary>Can we change the size of this element?</summary>
		protected bool mFixedWidth;
		/// <summary>Can we change the size of this element?</summary>
		protected bool mFixedHeight;

		/// <summary>the left margin width</summary>
		protected float mMarginLeft;
		/// <summary>the top margin width</summary>
		protected float mMarginTop;
		/// <summary>the right margin width</summary>
		protected float mMarginRight;
		/// <summary>the bottom margin width</summary>
		protected float mMarginBottom;

		/// <summary>the parent of this element</summary>
		protected IElement mParent;
		/// <summary>the contents of this element</summary>
		protected string mText = "";
		/// <summary>the alignment of the text</summary>
		protected string mTextAlign = "left";  // Horizontal Align
		/// <summary>the vertical alignment of the text</summary>
		protected string mVerticalAlign = "top"; // Vertical Align

		/// <summary>identifiers of this element</summary>
		protected IProps mProps;
		/// <summary>the orientation of this element (horizontal/vertical</summary>
		protected string mOrientation;

		//-------------------------------------------------
		// Constructor and Destructor
		/// <summary>
		/// Class constructor.  Sets up the element with basic properties.
		/// </summary>
		public BaseElement()
		{
			// All geometry starts at zero, so an element stays invisible until it is placed and
			// sized.
			this.mTop				= 0.0f;
			this.mLeft				= 0.0f;
			this.mWidth				= 0.0f;
			this.mHeight			= 0.0f;
			this.mBorderSize		= 1.0f;
			this.mBorder			= false;
			this.mBorderColor		= Color.Black;
			this.mBColor			= Color.White;
			this.mFColor			= Color.Black;
			this.mBkgndImage		= null;
			this.mList				= new List<IElement>();
			this.mBorderStyle		= DashStyle.Solid;
			// Each element gets a font of its own that is not shared; Copy later makes two
			// elements share the source's font.
			this.mFont				= new System.Drawing.Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.mSelected			= false;
			this.mHovering			= false;
			this.mFixedWidth		= false;
			this.mFixedHeight		= false;
            this.mMarginLeft        = 0.0f;
            this.mMarginRight       = 0.0f;
            this.mMarginTop         = 0.0f;
            this.mMarginBottom      = 0.0f;
            // Props must exist before Name, ID, Class or Type are used, because they read and
            // write through it.
            this.mProps             = new Props();
		}

		//-------------------------------------------------
		// Public Methods

		/// <summary>
		/// The Printing Layout for this Label (Horizontal or Vertical)
		/// </summary>
		[Category("Printer"), Description("The Printing Layout for this Label (Horizontal or Vertical)")]
		public bool Landscape
		{
			get{ return mLandscape;}
			set
			{
				mLandscape = value;
				// Orientation flows down the tree on every set, so every descendant matches its
				// top element.
				foreach(IElement el in mList)
					el.Landscape = value;
			}
		}

		/// <summary>
		/// The ParentElement contains this element
		/// </summary>
		[Category("Relationships"), Description("The Parent element.")]
		public IElement Parent
		{
			get{ return mParent;}
			set
			{
				// Giving a non-null parent makes this element take on the parent's orientation,
				// which is then passed on to its children.
				mParent = value;
				if (mParent != null)
					Landscape = mParent.Landscape;
			}
		}

		/// <summary>
		/// the element's font style
		/// </summary>
		[Category("Formatting"), Description("The element's Font.")]
		public virtual Font Font
		{
			get{ return mFont;}
			set{ mFont = value;}
		}

		// Borders
		/// <summary>
		/// the element's border thickness
		/// </summary>
		[Category("Formatting"), Description("The thickness of the element's Border.")]
		public virtual float BorderSize
		{
			get{ return mBorderSize;}
			set{ mBorderSize = value;}
		}
		/// <summary>
		/// the element's border style
		/// </summary>
		[Category("Formatting"), Description("The style of the element's Border.")]
		public virtual DashStyle BorderStyle
		{
			get{ return mBorderStyle;}
			set{ mBorderStyle = value;}
		}
		/// <summary>
		/// whether the element has a border
		/// </summary>
		[Category("Formatting"), Description("Determines whether this element has a border or not.")]
		public virtual bool Border
		{
			get{ return mBorder;}
			set{ mBorder = value;}
		}
		/// <summary>
		/// the element's border color
		/// </summary>
		[Category("Formatting"), Description("Determines the color of this element.")]
		public virtual Color BorderColor
		{
			get{ return mBorderColor;}
			set{ mBorderColor = value;}
		}

		/// <summary>
		/// the element's background color
		/// </summary>
		[Category("Formatting"), 
		Description("Determines the Background color of this element."), 
		Browsable(false)]
		public virtual Color BackColor
		{
			get{ return mBColor;}
			set{ mBColor = value;}
		}

		/// <summary>
		/// the element's foreground color
		/// </summary>
		[Category("Formatting"), Description("Determines the Foreground color of this element.")]
		public virtual Color ForeColor
		{
			get{ return mFColor;}
			set{ mFColor = value;}
		}

		/// <summary>
		/// the element's background image
		/// </summary>
		[Category("Formatting"), 
		Description("Determines the Background image of this element."), 
		Browsable(false)]
		public virtual System.Drawing.Image BackgroundImage
		{
			get{ return mBkgndImage;}
			set{ mBkgndImage = value;}
		}

		/// <summary>
		/// the element's text or SQL query
		/// </summary>
		[Category("Data"), 
		Description("The element's content string, or database query statement.")]
		public virtual string Text
		{
			get{ return mText;}
			set{ mText = value;}
		}

		/// <summary>
		/// the element's alignment 
		/// </summary>
		[Category("Formatting"), Description("The element's text alignment.")]
		public virtual string TextAlign
		{
			get{ return mTextAlign;}
			// Values are stored in lower case because Print compares against "left", "right" and
			// "top" exactly; null throws here.
			set{ mTextAlign = value.ToLower();}
		}
		/// <summary>
		/// the element's vertical alignment
		/// </summary>
		[Category("Formatting"), Description("The element's vertical alignment")]
		public virtual string VerticalAlign
		{
			get{ return mVerticalAlign;}
			set{ mVerticalAlign = value.ToLower();}
		}
		
		/// <summary>
		/// the element's property class
		/// </summary>
		[Category("Class"), 
		Description("The element's ID, Class, Type and Name."), 
		Browsable(false)]
		public IProps Props
		{
			get{ return mProps;}
			set{ mProps = (IProps)value;}
		}

		/// <summary>
		/// the element's Name id
		/// </summary>
		[Category("Class"), 
		Description("The element's type description."),
		ReadOnly(true)]
		public virtual string Name
		{
			get{ return mProps.Name;}
			set{ mProps.Name = value;}
		}
		/// <summary>
		/// the element's ID
		/// </summary>
		[Category("Class"), 
		Description("The element's identifier."),
		ReadOnly(true)]
		public virtual string ID
		{
			get{ return mProps.ID;}
			set{ mProps.ID = value;}
		}
		/// <summary>
		/// the element's Class
		/// </summary>
		[Category("Class"), 
		Description("The element's class description."),
		ReadOnly(true)]
		public virtual string Class
		{
			get{ return mProps.Class;}
			set{ mProps.Class = value;}
		}
		/// <summary>
		/// the element's Type
		/// </summary>
		[Category("Element type"), 
		Description("The element type's variant."),
		ReadOnly(true)]
		public virtual string Type
		{
			get{ return mProps.Type;}
			set{ mProps.Type = value;}
		}

		/// <summary>
		/// a buffer distance in X coordinates between the element and my edge
		/// </summary>
		public virtual int OffsetX
		{
			get { return mOffsetX; }
			set { mOffsetX = value; }
		}
		/// <summary>
		/// a buffer distance in Y coordinates between the element and my edge
		/// </summary>
		public virtual int OffsetY
		{
			get { return mOffsetY; }
			set { mOffsetY = value; }
		}

		/// <summary>
		/// whether the element has been clicked with the mouse
		/// </summary>
		[Browsable(false)]
		public virtual bool Selected
		{
			get{ return mSelected;}
			set{ mSelected = value;}
		}
		/// <summary>
		/// whether the mouse is hovering over this element
		/// </summary>
		[Browsable(false)]
		public virtual bool Hovering
		{
			get{ return mHovering;}
			set{ mHovering = value;}
		}

		/// <summary>
		/// Holds the list of elements that are inside this element
		/// </summary>
		[Category("Relationships"), Description("The child elements, which are inside the element.")]
		public List<IElement> SubElements
		{
			// The live list is returned, so adding to it directly skips setting Parent, which Add
			// does.
			get{ return mList;}
		}

		/// <summary>
		/// the element's size (x,y)
		/// </summary>
		[Category("Dimensions"), 
		Description("The element's size (width,height)."),
		Browsable(false)]
		public SizeF Size
		{
			get{ return new SizeF(Width, Height); }
		}


		/// <summary>
		/// can we change the element's horizontal size
		/// </summary>
		[Category("Dimensions"), 
		Description("Determines whether this element's Width is fixed or not.")]
		public virtual bool FixedWidth
		{
			get { return mFixedWidth; }
			set { mFixedWidth = value; }
		}

		/// <summary>
		/// can we change the element's vertical size
		/// </summary>
		[Category("Dimensions"), 
		Description("Determines whether this element's Height is fixed or not.")]
		public virtual bool FixedHeight
		{
			get { return mFixedHeight; }
			set { mFixedHeight = value; }
		}


		/// <summary>
		/// the element's left margin
		/// </summary>
		[Category("Dimensions"), 
		Description("Determines the element's left margin distance.")]
		public virtual float MarginLeft
		{
			get { return mMarginLeft; }
			set { mMarginLeft = value; }
		}

		/// <summary>
		/// the element's right margin
		/// </summary>
		[Category("Dimensions"), 
		Description("Determines the element's right margin distance.")]
		public virtual float MarginRight
		{
			get { return mMarginRight; }
			set { mMarginRight = value; }
		}

		/// <summary>
		/// the element's top margin
		/// </summary>
		[Category("Dimensions"), 
		Description("Determines the element's top margin distance.")]
		public virtual float MarginTop
		{
			get { return mMarginTop; }
			set { mMarginTop = value; }
		}

		/// <summary>
		/// the element's bottom margin
		/// </summary>
		[Category("Dimensions"), 
		Description("Determines the element's bottom margin distance.")]
		public virtual float MarginBottom
		{
			get { return mMarginBottom; }
			set { mMarginBottom = value; }
		}
		/// <summary>
		/// Get or set the element's orientation (Vertical/Horizontal)
		/// </summary>
		[Category("Class"), 
		Description("Determines the element's orientation (vertical or horizontal)")]
		[ReadOnly(true)]
		public virtual string Orientation
		{
			get{ return mOrientation;}
			set{ mOrientation = value;}
		}
		/// <summary>
		/// Prints the label's background and formatting
		/// </summary>
		/// <param name="page">the parent element that owns this element</param>
		/// <param name="g">the graphics object to draw on.  Handled by the PrintPage event.</param>
		public virtual void Print(IElement page, Graphics g)
		{
			PageElement pg = (PageElement)page;
			// The clip covers only the element's rectangle shifted by the page's print offset;
			// anything outside it is cut off.
			RectangleF r = new RectangleF(Left + pg.PrintOffsetX, Top + pg.PrintOffsetY, Width, Height);
			g.SetClip(r);

			// Print the element's background
			if (BackgroundImage != null)
				g.DrawImage(mBkgndImage, Left + pg.PrintOffsetX, Top + pg.PrintOffsetY);

			// print the element's subelements
			foreach(IElement el in mList)        
			{
				// A failing child is logged and skipped, so one bad element does not stop the rest
				// of the page from printing.
				try
				{
					el.Print( page, g);
				}
				catch(Exception ex)
				{
					LoggingService.DebugFormatted("BaseElement.Print: {0}", ex.Message);
					LoggingService.DebugFormatted("BaseElement.Print: {0}", ex.StackTrace);
				}
			}

			// Print the element's border
			if (Border)
			{
				// The pen is made again on every print and disposed after drawing.
				Pen bpen = new Pen(BorderColor, BorderSize);
				bpen.DashStyle = BorderStyle;
				g.DrawRectangle(bpen, Left + pg.PrintOffsetX, Top + pg.PrintOffsetY, Width, Height);
				bpen.Dispose();
			}

			// A null or empty text skips the text pass; the measuring below uses the raw field,
			// not the Text property.
			if(mText != null && mText != "")
			{
				// Align the text sub element
				PointF p = new PointF(0.0f, 0.0f);
				SizeF s = g.MeasureString(mText, Font);
				switch (mTextAlign)
				{
					case "left":
						// Two units of padding are added inside the border; for example, a border
						// of 1 puts the text 3 units in.
						p.X = BorderSize+2.0f;
						break;
					case "right":
						p.X = Width - s.Width - BorderSize-2.0f;
						break;
					default:
						// center
						p.X = ( Width - s.Width ) / 2;
						break;
				}
				switch (mVerticalAlign)
				{
					case "top":
						p.Y = BorderSize+2.0f;
						break;
					case "bottom":
						// Example: height 40, text 15, border 1 gives a top of 40 - 15 - 1 - 2 =
						// 22.
						p.Y = Height - s.Height - BorderSize-2.0f;
						break;
					default:
						// center
						p.Y = ( Height - s.Height ) / 2;
						break;
				}
				// Print the text sub element
				Brush b = new SolidBrush(ForeColor);
				// The Text property is drawn, not mText, so a subclass override of Text decides
				// what string is printed.
				g.DrawString(Text, Font, b, 
					this.Left + mOffsetX + pg.PrintOffsetX + p.X, 
					this.Top + mOffsetY + pg.PrintOffsetY + p.Y,
					System.Drawing.StringFormat.GenericDefault);
				b.Dispose();
			}

			// reset the clip area
			g.ResetClip();
		}

		/// <summary>
		/// Wraps the element's text so that it fits into the element's width.
		/// </summary>
		/// <param name="textSize">the size of the entire string</param>
		/// <param name="g">the graphics object for rendering</param>
		/// <returns>the formatted text for rendering to the specified container</returns>
		public string wordWrapText(SizeF textSize, System.Drawing.Graphics g)
		{
			// This changes the element's own Text by putting line breaks at character positions,
			// not word boundaries.
			if (textSize.Width > Width)
			{
				for(int i =0; i <= Text.Length; i++)
				{
					// The string is measured one character longer each pass; the first prefix
					// wider than the element, cut one char earlier, becomes the line.
					SizeF size = g.MeasureString(Text.Substring(0,i), Font);    
					if(size.Width > Width)
					{
						// The line ends before the character that overflows, but keeps at least one.
						i = Math.Max(i - 1, 1);
						string tempString1 = Text.Substring(0,i);
						string tempString2 = Text.Substring(i,Text.Length-i);
						if (g.MeasureString(tempString2, Font).Width > Width)
							tempString2 = wordWrapText(g.MeasureString(tempString2, Font), g, tempString2); 
						Text = tempString1 + Environment.NewLine + tempString2;
						break;
					}
				}
			}
			return Text;
		}

		/// <summary>
		/// Wraps the specified text so that it fits into the element's width.
		/// </summary>
		/// <param name="textSize">the size of the specified text</param>
		/// <param name="g">the graphics object to use for rendering</param>
		/// <param name="textString">the text we want to format</param>
		/// <returns>the formatted text</returns>
		public string wordWrapText(SizeF textSize, System.Drawing.Graphics g, string textString)
		{
			// If the text fits, or the width allows no character at all, the string is returned
			// unchanged.
			if (textSize.Width > Width)
			{
				for(int i =0; i <= textString.Length; i++)
				{
					SizeF size = g.MeasureString(textString.Substring(0,i), Font);    
					if(size.Width > Width)
					{
						// The line ends before the character that overflows, but keeps at least one.
						i = Math.Max(i - 1, 1);
						string tempString1 = textString.Substring(0,i);
						string tempString2 = textString.Substring(i,textString.Length-i);
						if (g.MeasureString(tempString2, Font).Width > Width)
							tempString2 = wordWrapText(g.MeasureString(tempString2, Font), g, tempString2); 
						textString = tempString1 + Environment.NewLine + tempString2;
						break;
					}
				}
			}
			return textString;
		}
		/// <summary>
		/// Adds a sub element and makes this element its parent.
		/// </summary>
		/// <param name="ele">the element to add</param>
		public void Add(IElement ele)
		{
			mList.Add(ele);
			// The parent is set after the list add, so the child takes on this element's
			// orientation as soon as it is added.
			ele.Parent = this;
		}

		/// <summary>
		/// Removes a sub element and clears its parent.
		/// </summary>
		/// <param name="ele">the element to remove</param>
		/// <returns>true if the element was removed</returns>
		public bool Remove(IElement ele)
		{
			// The parent is cleared even when the element was not in the list.
			ele.Parent = null;
			return mList.Remove(ele);
		}

		/// <summary>
		/// Copy an existing element into a new one.
		/// </summary>
		/// <param name="ele">the element to copy</param>
		public void Copy(IElement ele)
		{
			BackColor			= ele.BackColor;
			BorderColor			= ele.BorderColor;
			ForeColor			= ele.ForeColor;
			BackgroundImage		= ele.BackgroundImage;
			Border				= ele.Border;
			BorderSize			= ele.BorderSize;
			BorderStyle			= ele.BorderStyle;
			// The font, image and Props values are shared by reference, not cloned.
			Font				= ele.Font;
			Hovering			= ele.Hovering;
			Selected			= ele.Selected;
			FixedWidth			= ele.FixedWidth;
			FixedHeight			= ele.FixedHeight;
			// Orientation is copied before size and text so that it also reaches this element's
			// existing children.
			Landscape			= ele.Landscape;
			Left				= ele.Left;
			Top					= ele.Top;
			Width				= ele.Width;
			Height				= ele.Height;
			OffsetX				= ele.OffsetX;
			OffsetY				= ele.OffsetY;
			Text				= ele.Text;
			TextAlign			= ele.TextAlign;
			VerticalAlign		= ele.VerticalAlign;
			Props.ID			= ele.Props.ID;
			Props.Name			= ele.Props.Name;
			Props.Type			= ele.Props.Type;
			Props.Class			= ele.Props.Class;

			Type thisType = this.GetType();
			Type sourceType = ele.GetType();
			// Barcode and image details are only copied when both elements are of exactly that
			// type; subclasses are left out.
			if(thisType == typeof(BarcodeElement) && sourceType == typeof(BarcodeElement))
			{
				((BarcodeElement)this).Barcode = ((BarcodeElement)ele).Barcode;
				((BarcodeElement)this).BarcodeType = ((BarcodeElement)ele).BarcodeType;
				((BarcodeElement)this).BarcodeDpi = ((BarcodeElement)ele).BarcodeDpi;
				((BarcodeElement)this).BarcodeDpiX = ((BarcodeElement)ele).BarcodeDpiX;
				((BarcodeElement)this).BarcodeDpiY = ((BarcodeElement)ele).BarcodeDpiY;
				((BarcodeElement)this).BarcodeSpec = ((BarcodeElement)ele).BarcodeSpec;
			}
			if(thisType == typeof(ImageElement) && sourceType == typeof(ImageElement))
			{
				((ImageElement)this).Image = ((ImageElement)ele).Image;
				((ImageElement)this).ImagePath = ((ImageElement)ele).ImagePath;
			}

			// A source with no parent leaves this element's parent as it was.
			if(ele.Parent != null)
				Parent = ele.Parent;
		}

		/// <summary>
		/// Copy an existing IElement, includeing it's parent and all subelements.
		/// </summary>
		/// <param name="ele">the IElement we are copying</param>
		public void CopyAll(IElement ele)
		{
			BackColor			= ele.BackColor;
			BorderColor			= ele.BorderColor;
			ForeColor			= ele.ForeColor;
			BackgroundImage		= ele.BackgroundImage;
			Border				= ele.Border;
			BorderSize			= ele.BorderSize;
			BorderStyle			= ele.BorderStyle;
			Font				= ele.Font;
			Hovering			= ele.Hovering;
			Selected			= ele.Selected;
			FixedWidth			= ele.FixedWidth;
			FixedHeight			= ele.FixedHeight;
			Landscape			= ele.Landscape;
			Left				= ele.Left;
			Top					= ele.Top;
			Width				= ele.Width;
			Height				= ele.Height;
			OffsetX				= ele.OffsetX;
			OffsetY				= ele.OffsetY;
			Text				= ele.Text;
			TextAlign			= ele.TextAlign;
			VerticalAlign		= ele.VerticalAlign;
			Props.ID			= ele.Props.ID;
			Props.Name			= ele.Props.Name;
			Props.Type			= ele.Props.Type;
			Props.Class			= ele.Props.Class;

			Type thisType = this.GetType();
			Type sourceType = ele.GetType();
			if(thisType == typeof(BarcodeElement) && sourceType == typeof(BarcodeElement))
			{
				((BarcodeElement)this).Barcode = ((BarcodeElement)ele).Barcode;
				((BarcodeElement)this).BarcodeType = ((BarcodeElement)ele).BarcodeType;
				((BarcodeElement)this).BarcodeDpi = ((BarcodeElement)ele).BarcodeDpi;
				((BarcodeElement)this).BarcodeDpiX = ((BarcodeElement)ele).BarcodeDpiX;
				((BarcodeElement)this).BarcodeDpiY = ((BarcodeElement)ele).BarcodeDpiY;
				((BarcodeElement)this).BarcodeSpec = ((BarcodeElement)ele).BarcodeSpec;
			}
			if(thisType == typeof(ImageElement) && sourceType == typeof(ImageElement))
			{
				((ImageElement)this).Image = ((ImageElement)ele).Image;
				((ImageElement)this).ImagePath = ((ImageElement)ele).ImagePath;
			}

			// Each child is copied with its own children and gets this element as its parent; the
			// cast throws for a child that is not a BaseElement.
			foreach(BaseElement el in ele.SubElements)
			{
				BaseElement copy = (BaseElement)Activator.CreateInstance(el.GetType());
				copy.CopyAll(el);
				copy.Parent = this;
				SubElements.Add(copy);
			}

			if(ele.Parent != null)
				Parent = ele.Parent;
		}
		/// <summary>
		/// Copy an existing IElement
		/// </summary>
		/// <param name="ele">the IElement to copy</param>
		/// <param name="elID">the new elements ID</param>
		public void CopyAll(IElement ele, string elID)
		{
			CopyAll(ele);
			Props.ID = elID;
		}

		/// <summary>
		/// Copy an existing element into a new one.
		/// </summary>
		/// <param name="ele">The element to copy</param>
		/// <param name="elID">The new element ID</param>
		public void Copy(IElement ele, string elID)
		{
			Copy(ele);
			Props.ID = elID;
		}

		/// <summary>
		/// Attempts to Set a subElement in a List.
		/// </summary>
		/// <param name="iele">The IElement to set.</param>
		public void Set(IElement iele)
		{
			// When the IDs match here, the whole element is overwritten and the subtree is not
			// searched.
			if(Props.ID == iele.Props.ID)
			{
				Copy(iele);
			}
			else
			{
				if(SubElements.Count > 0)
					Set(iele, SubElements);
			}
		}

		/// <summary>
		/// Attempts to Set a subElement in a List.
		/// </summary>
		/// <param name="iele">The IElement to set.</param>
		/// <param name="ieleList">The IElement list.</param>
		public void Set(IElement iele, List<IElement> ieleList)
		{
			foreach(IElement item in ieleList)
			{
				if(iele.Props.ID == item.Props.ID)
				{
					// Every matching ID in the tree is updated, not just the first, and a matching
					// node's children are not searched.
					item.Copy(iele);
				}
				else
				{
					if(item.SubElements.Count > 0)
						Set(iele, item.SubElements);
				}
			}
		}

		
		/// <summary>
		/// Clear removes all sub elements from the list.
		/// </summary>
		public void Clear()
		{
			mList.Clear();
		}

		/// <summary>
		/// Gets a count of all of the elements contained within this element.
		/// </summary>
		/// <returns>An integer representation of the total number of elements.</returns>
		public int CountElements()
		{
			int count = 0;
			foreach(IElement item in SubElements)
			{
				// The count covers all descendants, not the element itself.
				count ++;
				if(item.SubElements.Count > 0)
				{
					count += CountElements(item.SubElements);
				}
			}
			return count;
		}

		/// <summary>
		/// Gets a count of all of the elements contained within this element.
		/// </summary>
		/// <param name="elements">An enumerable of IElement.</param>
		/// <returns>An integer representation of the total number of elements.</returns>
		public int CountElements(IEnumerable<IElement> elements)
		{
			int count = 0;

			foreach(IElement item in elements)
			{
				count ++;
				if(item.SubElements.Count > 0)
				{
					count += CountElements(item.SubElements);
				}
			}
			return count;
		}

		/// <summary>
		/// Outputs a string containing the element's properties and its position and size.
		/// </summary>
		/// <returns>A string list of the objects properties and their values.</returns>
		public override string ToString()
		{
			StringBuilder StrBuilder = new StringBuilder();
			StrBuilder.AppendLine(Props.ToString());
			// The output is one line from Props, then the position and size with a "\n" line
			// ending.
			StrBuilder.AppendFormat("x:{0},y:{1},w:{2},h:{3}\n", Left, Top, Width, Height );
			return StrBuilder.ToString();
		}
	}
}
