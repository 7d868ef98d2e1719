using System;
using System.ComponentModel;
using System.Drawing;
using BarcodeNETWorkShop.Core;
using RalvaNex.Interfaces.XPG;
using RalvaNex.Logging;
using BarcodeNETWorkShop;
using System.Windows.Forms;

namespace RalvaNex.Elements
{
    /// <summary>
    /// A barcode image, which the BarcodeNET control encodes and renders in certain formats.  This class can
    /// also print these images.
    /// </summary>
    public class BarcodeElement : BaseElement
    {
        //--------------------------------------------------------------
        // Attributes
        BarcodeNETWindows mBC;
        int mBarcodeSpec;
        int mBarcodeDpiX = 300;
        int mBarcodeDpiY = 300;
        int mBarcodeBarWidth = 1;
        double mBarcodeScale = 0.75;

        //--------------------------------------------------------------
        // Constructor and Destructor
        /// <summary>
        /// The class constructor.
        /// </summary>
        public BarcodeElement()
        {
			// Each element owns its own BarcodeNET control; every property below forwards to it,
			// so the control is the single store for barcode state.
			mBC = new BarcodeNETWindows();

            // Center the barcode horizontally and align it to the bottom of the element
			TextAlign = "center";
			// These go through the base setters, which lower-case the values that Print later
			// compares against "center" and "bottom".
			VerticalAlign = "bottom";

			// Damit wir keine 'Warning' haben.
            // Nach jedem Drucken wird eine MessageBox angezeigt.
            try
            {
				// Some environments throw when SilentMode is set; the catch then shrinks the
				// control and carries on instead of failing construction.
				mBC.SilentMode = true;
            }
            catch (Exception ex)
            {
                LoggingService.DebugFormatted("RalvaNexBarcodeElement fehlgeschlagen -->Plan B {0} : \r\n{1}", ex.Message
                    , ex.StackTrace);
                mBC.ClientSize = new Size(0, 0);
                mBC.Scale(1);
                LoggingService.DebugFormatted("RalvaNexBarcodeElement fehlgeschlagen -->nach Plan B {0} : \r\n{1}"
                    , ex.Message, ex.StackTrace);

            }
            // The license code and title are set on every instance before the barcode type, so
            // each new control is ready to render.
            mBC.BARCODENET_LICENSE_CODE = "<BARCODENET_LICENSE_CODE>";
            mBC.BARCODENET_LICENSE_TITLE = "<BARCODENET_LICENSE_TITLE>";
            mBC.BarcodeType = BARCODE_TYPE.QRCode; // QRCode
		}
        //--------------------------------------------------------------
        // Properties
        public override System.Drawing.Font Font
		{
			get
			{
				// Reads come from the control, so a font set directly on it is what this returns,
				// not the base field.
				return mBC.Font;
			}
			set 
			{
				mBC.Font = value;
				// The base field is also updated because BaseElement.Print reads it when it
				// measures and draws the text.
				base.Font = value;
			}
        }
        public override float Width 
		{
			get { return mWidth; }
			set 
			{
				mWidth = value;
				// Convert.ToInt32 rounds half to even, so a width of 10.5 gives the control 10 and
				// 11.5 gives 12.
				mBC.Width = Convert.ToInt32(this.mWidth);
			}
        }
        public override float Height 
		{
			get { return mHeight; }
			set 
			{
				mHeight = value;
				mBC.Height = Convert.ToInt32(this.mHeight);
			}
        }

        public override bool Border
		{
			get
			{
				// Border lives only on the control here, so BaseElement.Print draws its own frame
				// only when the control reports ShowBorder.
				return mBC.ShowBorder;
			}
			set
			{
				mBC.ShowBorder = value;
			}
        }
        public override System.Drawing.Color BackColor
		{
			get
			{
				return mBC.BackColor;
			}
			set
			{
				mBC.BackColor = value;
				base.BackColor = value;
			}
        }
        public override System.Drawing.Color ForeColor
		{
			get
			{
				// ForeColor maps onto the bar colour; the base field is kept in step for the text
				// drawn by BaseElement.Print.
				return mBC.BarcodeColor;
			}
			set
			{
				mBC.BarcodeColor = value;
				base.ForeColor = value;
			}
        }
        public override System.Drawing.Image BackgroundImage
		{
			get
			{
				return mBC.BackgroundImage;
			}
			set
			{
				mBC.BackgroundImage = value;
			}
		}

		public Image BarcodeImage
		{
			get
			{
				// Each read renders a new bitmap at the current DPI.
				return mBC.GetBarcodeBitmap(mBarcodeDpiX, mBarcodeDpiY);
			}
		}

		
		
		
		            /// <summary>
        /// Prints this image barcode.
        /// </summary>
        /// <param name="page">The page that owns this element</param>
        /// <param name="g">The graphics object to draw onto</param>
		public override void Print(IElement page, Graphics g)
        {
            // Print needs a PageElement for the print offsets; any other page type throws
            // InvalidCastException here.
            PageElement pg = (PageElement)page;

            RectangleF r = new RectangleF(this.Left + pg.PrintOffsetX, this.Top + pg.PrintOffsetY, this.Width, this.Height);
            g.SetClip(r);

            mBC.FileFormat = FILE_FORMAT.PNG;

            // An empty barcode is filled with sample data so the element prints something; this
            // changes the element's own Text, Title and Barcode.
            if (Barcode == "")
            {
                // The barcode is not defined yet
                // sample data
                mBC.BarcodeType = BARCODE_TYPE.QRCode;
                Text = "Belrarex-C ERP-DataServer";
                Title = "Belrarex-C ERP-DataServer";
                Barcode = "Belrarex-C ERP-DataServer";
            }

            // Spec 1 blanks the control's caption with a single space; any other value clears the
            // base text so BaseElement.Print draws no caption, and puts it back afterwards.
            string text = mText;
            if (this.mBarcodeSpec == 1)
            {
                mBC.CustomText = " ";
            }
            else
            {
                mText = "";
            }
            Bitmap pic = mBC.GetBarcodeBitmap(mBarcodeDpiX, mBarcodeDpiY);

            // scale bitmaps (show a percentage of resolution) (dont want to show full 300%
            int w = pic.Width;
            int h = pic.Height;

            // mit den dpi habe ich auch probleme
            float dpiX = pic.HorizontalResolution/g.DpiX;
            // Bitmap resolution over device resolution scales the pixel size; for example, 600 px
            // at 300 dpi on a 100 dpi device gives a ratio of 3 and a width of 200.
            float dpiY = pic.VerticalResolution/g.DpiY;
            w = (int)(w/dpiX);
            h = (int)(h/dpiY);

            float left = pg.PrintOffsetX;
            float top = pg.PrintOffsetY;
            switch (this.mTextAlign)
            {
                case "left":
                    break;
                case "right":
                    // Offsets are only moved when the image is narrower than the element; a wider
                    // image keeps the left offset and is clipped.
                    if (w<this.Width) left = this.Width - w;
                    break;
                default:
                    // Example: width 300, image 200 gives a left of 50. The page offset is dropped
                    // in this branch and the right one, unlike the left one.
                    if (w < this.Width) left = (this.Width - w) / 2;
                    break;
            }
            switch (this.mVerticalAlign)
            {
                case "top":
                    break;
                case "bottom":
                    // Bottom alignment is the constructor default, so by default the image sits
                    // against the element's lower edge.
                    if( h<this.Height) top = this.Height - h;  
                    break;
                default:
                    if (h < this.Height) top = (this.Height - h) / 2;
                    break;
            }


            // mit den dpi habe ich auch probleme
            if (this.Width != 0 && this.Height != 0)
            {
                // With a non-zero size the bitmap is stretched over the full element at the page
                // offset, so it fills the box and the alignment offsets have nothing to move.
                g.DrawImage(pic, this.Left + pg.PrintOffsetX, this.Top + pg.PrintOffsetY, this.Width, this.Height);
            }
            else
            {
                // With a zero width or height the bitmap is drawn at its own resolution-based size
                // at the element's corner.
                g.DrawImage(pic, this.Left + pg.PrintOffsetX, this.Top + pg.PrintOffsetY);
            }
            pic.Dispose();

            // The base pass runs after the image so that borders, children and text are drawn on
            // top of it.
            base.Print(page, g);
            mText = text;

            // reset the clip area  
            g.ResetClip();
        }

        // properties that direct their calls to the BarcodeNET control's barcode type.
		[Category("Barcode"), Description("The barcode's encoding.")]
		public BARCODE_TYPE BarcodeType
		{
			get
			{
				return mBC.BarcodeType;
			}
			set
			{
				mBC.BarcodeType = value;
			}
		}

		[Category("Barcode"), Description("The barcode's text.")]
		public string Barcode
		{
			get
			{
				return mBC.BarcodeText;
			}
			// The text is kept as given, lower-case letters included.
			set { mBC.BarcodeText = value; }
        }

        // properties that direct their calls to the BarcodeNET control.
        [Browsable(false)]
        public override string Text
		{
			get
			{
				return base.Text;
			}
			set 
			{
				// The caption goes to the control and the base field alike; Print later blanks one
				// of the two depending on BarcodeSpec.
				mBC.CustomText = value;
				base.Text = value;
			}
        }

        public string Title
		{
			get
			{
				return mBC.TopText;
			}
			set { mBC.TopText = value; }
        }

        public ROTATE_ANGLE Rotation
		{
			get
			{
				return mBC.RotateAngle;
			}
			set { mBC.RotateAngle = value; }
        }

        public int BarcodeSpec
		{
			get { return mBarcodeSpec; }
			// Print only checks for the value 1; every other value acts the same.
			set { mBarcodeSpec = value; }
		}

		public int BarcodeBarWidth
		{
			get { return mBarcodeBarWidth; }
			// BarcodeBarWidth and BarcodeScale are only stored here; nothing in this class passes
			// them to the control.
			set { mBarcodeBarWidth = value; }
		}

		public double BarcodeScale
		{
			get { return mBarcodeScale; }
			set { mBarcodeScale = value; }
		}

		public int BarcodeDpiX
		{
			get { return mBarcodeDpiX; }
			set
			{
				// The control has one ImageDpi, so the last DPI setter called wins, while X and Y
				// are kept apart for GetBarcodeBitmap.
				mBC.ImageDpi = value;
				mBarcodeDpiX = value;
			}
		}

		/// <summary>
		/// BarcodeDpi is another name for BarcodeDpiX; it reads and writes the same field.
		/// </summary>
		public int BarcodeDpi
		{
			get { return mBarcodeDpiX; }
			set
			{
				mBC.ImageDpi = value;
				mBarcodeDpiX = value;
			}
		}

		public int BarcodeDpiY
		{
			get { return mBarcodeDpiY; }
			set
			{
				mBC.ImageDpi = value;
				mBarcodeDpiY = value;
			}
		}

    }
}
