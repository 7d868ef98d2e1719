namespace RalvaNex.Elements
{
	using System;
	using System.Drawing;
	using RalvaNex.Logging;

	using RalvaNex.Interfaces.XPG;

	/// <summary>
	/// Summary description for PageElement.
	/// </summary>
    public class PageElement : BaseElement
	{
		/// <summary>
		/// Both page offsets are added to Left and Top of each element drawn on this page, so they
		/// shift the whole page on the printer surface.
		/// </summary>
		protected float mPrintOffsetX;		//印刷オフセットX
		protected float mPrintOffsetY;		//印刷オフセットY
		protected int mLanguage;			//言語

		//印刷オフセットX
		public float PrintOffsetX
		{
			set { mPrintOffsetX = value; }
			get { return mPrintOffsetX; }
		}
		//印刷オフセットY
		public float PrintOffsetY
		{
			set { mPrintOffsetY = value; }
			get { return mPrintOffsetY; }
		}
		//言語
		public int Language
		{
			set { mLanguage = value; }
			get { return mLanguage; }
		}

		public PageElement()
		{
		}
	}

	/// <summary>
	/// TextboxElement の概要の説明
	/// </summary>
	public class TextboxElement : BaseElement
	{
		public TextboxElement()
		{
		}
	}

	/// <summary>
	/// Draws a single line inside its own box, clipped to that box.
	/// </summary>
	public class VerticRow : BaseElement
	{
		public VerticRow()
		{
		}

		public override void Print(IElement page, Graphics g)
		{
			PageElement objPage = (PageElement) page;

			RectangleF r = new RectangleF(Left + objPage.PrintOffsetX,Top + objPage.PrintOffsetY,Width,Height);	//枠を作る
			g.SetClip(r); //枠正工房してを設定する
			Pen myPen = new Pen(BorderColor, BorderSize);
			myPen.DashStyle = BorderStyle;
			
			g.DrawLine(myPen,
				Left + objPage.PrintOffsetX + mOffsetX, Top + objPage.PrintOffsetY + mOffsetY,
				Left + objPage.PrintOffsetX + mOffsetX, Top + objPage.PrintOffsetY + Height + mOffsetY );
			myPen.Dispose();
			
			// Removes the clip so the next element is not limited to this box.
			g.ResetClip();//前に設定された枠のみ影響します。
			
		}

	}

	/// <summary>
	/// 画像エレメント
	/// </summary>
	public class ImageElement : BaseElement
	{
		Image mImage;
		string mImagePath;

		public ImageElement()
		{
		}

		[System.ComponentModel.Editor(typeof(System.Windows.Forms.Design.FileNameEditor),
			typeof(System.Drawing.Design.UITypeEditor))]
		public string ImagePath
		{
			set
			{
				if (value != null)
				{
					// The file is loaded as soon as the path is set, so a bad path throws here
					// rather than at print time. Setting null keeps the loaded image and only
					// clears the path.
					// Read as bytes first, so that backslash paths work under Mono too.
					mImage = System.Drawing.Image.FromStream( new System.IO.MemoryStream( System.IO.File.ReadAllBytes( value ) ) );
				}
				mImagePath = value;
			}
			get { return mImagePath; }
		}

		// Browsable(false) means DropDown doesn't show in VS.net Properties window
		[System.ComponentModel.Browsable(false)]	
		public Image Image
		{
			set { mImage = value; }
			get { return mImage; }
		}

		public override void Print(IElement page, Graphics g)
		{
			// Any failure is only logged at debug level, so this element is skipped and the rest
			// of the page still prints.
			try
			{
				PageElement objPage = (PageElement) page;

				RectangleF r = new RectangleF(Left + objPage.PrintOffsetX,
					Top + objPage.PrintOffsetY,
					Width,
					Height);	//枠を作る
				g.SetClip(r); //枠正工房してを設定する
       
				if (Image != null)
				{
					// If Width or Height is zero, the picture is drawn at its own size instead of
					// being stretched to the box.
					if (Width != 0 && Height != 0)
					{
						g.DrawImage(
							Image,
							Left + objPage.PrintOffsetX + mOffsetX,
							Top + objPage.PrintOffsetY + mOffsetY,
							Width,
							Height);
					}
					else
					{
						g.DrawImage( Image,
							Left + objPage.PrintOffsetX + mOffsetX,
							Top + objPage.PrintOffsetY + mOffsetY);
					}
				}

				// Whatever the base draws comes after the picture, so it lands on top of it and
				// inside the same clip.
				base.Print(page, g);
       
				g.ResetClip();//前に設定された枠のみ影響します。
			}
			catch (Exception e)
			{
				g.ResetClip();
				LoggingService.DebugFormatted( "ImageElement.Print: {0}", e.Message);
				LoggingService.DebugFormatted( "ImageElement.Print: {0}", e.StackTrace);
			}
		}
	}
}
namespace RalvaNex.Elements
{
	using System;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Text;
	using Microsoft.Win32;
	using System.ComponentModel;
	using System.Security.Permissions;

	using RalvaNex.Interfaces.XPG;

	using RalvaNex.Logging;

	public class LabelElement : BaseElement
	{
		public LabelElement()
		{
		}

		public override void Print(IElement page, Graphics g)
		{
			base.Print(page, g);
		}
	}

    /// <summary>
    /// QRコードエレメント
    /// </summary>
    public class QRcodeElement : BaseElement
    {
        //初期値
        protected string mEncoding = "Byte"; //エンコードモード　(Byte, AlphaNumeric, Numeric)
        protected int mScale = 4; //スケール (DefScale:4, >=1)
        protected int mVersion = 7; //構造用記号　(DefVersion:7, 1~40)
        protected string mErrorCorrect = "M"; //誤り訂正レベル 
        protected string mQRcode = "-MM-";    //初期値

        [System.ComponentModel.Category("QRcode"),
			System.ComponentModel.Description("The QR code's text.")]
        public string QRcode
        {
            set { mQRcode = value; }
            get { return mQRcode; }
        }

        //エンコードモード
        public string Encoding
        {
            set
            {
                // Any other value, null included, falls back to Byte.
                if (value == "B" || value == "b" || value == "Byte" || value == "byte" || value == "BYTE")
                    mEncoding = "Byte";
                else if (value == "A" || value == "a" || value == "AlphaNumeric" || value == "alphanumeric")
                    mEncoding = "AlphaNumeric";
                else if (value == "N" || value == "n" || value == "Numeric" || value == "numeric" || value == "NUMERIC")
                    mEncoding = "Numeric";
                else
                    mEncoding = "Byte";
            }
            get { return mEncoding; }
        }

        //スケール
        public int Scale
        {
            set { mScale = value; }
            get { return mScale; }
        }

        //構造用記号
        public int Version
        {
            set {
            	// Values outside 1 to 40 fall back to 7.
            	mVersion = 7;
            	if(value > 0 && value < 41)	{
					mVersion = value;
				}
            }
            get { return mVersion; }
        }

        //誤り訂正レベル
        public string CorrectionLevel
        {
            set
            {
                // Null or any letter other than L, M, Q or H falls back to M.
                if (value != null & (value == "L" || value == "M" || value == "Q" || value == "H")) {
                    mErrorCorrect = value;
                } else {
                    mErrorCorrect = "M";
				}
            }
            get { return mErrorCorrect; }
        }

        public Image QRcodeImage
        {
            get
            {
                RalvaNex.QR.QRCodeEncoder qrCodeEncoder = new RalvaNex.QR.QRCodeEncoder();

                // The fallback text is stored back into mQRcode, so it stays after this getter
                // runs.
                if (mQRcode.Trim() == string.Empty)
                    mQRcode = "http://www.qrdefault.example";

                if (mEncoding == "Byte") qrCodeEncoder.QRCodeEncodeMode = RalvaNex.QR.QRCodeEncoder.ENCODE_MODE.BYTE;
                else if (mEncoding == "AlphaNumeric") qrCodeEncoder.QRCodeEncodeMode = RalvaNex.QR.QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC;
                else if (mEncoding == "Numeric") qrCodeEncoder.QRCodeEncodeMode = RalvaNex.QR.QRCodeEncoder.ENCODE_MODE.NUMERIC;
                else qrCodeEncoder.QRCodeEncodeMode = RalvaNex.QR.QRCodeEncoder.ENCODE_MODE.BYTE;

                qrCodeEncoder.QRCodeScale = mScale;
                qrCodeEncoder.QRCodeVersion = mVersion;
                
                if (mErrorCorrect == "L") qrCodeEncoder.QRCodeErrorCorrect = RalvaNex.QR.QRCodeEncoder.ERROR_CORRECTION.L;
                else if (mErrorCorrect == "M") qrCodeEncoder.QRCodeErrorCorrect = RalvaNex.QR.QRCodeEncoder.ERROR_CORRECTION.M;
                else if (mErrorCorrect == "Q") qrCodeEncoder.QRCodeErrorCorrect = RalvaNex.QR.QRCodeEncoder.ERROR_CORRECTION.Q;
                else if (mErrorCorrect == "H") qrCodeEncoder.QRCodeErrorCorrect = RalvaNex.QR.QRCodeEncoder.ERROR_CORRECTION.H;

                return qrCodeEncoder.Encode(mQRcode); //返回图片
            }
        }


        //この関数なかったら、プリンタ設定の画面エラー。。。原因不明
        public override string Text
        {
            get { return ""; }
            set { mQRcode = value; }
        }


        public override void Print(IElement page, Graphics g)
        {
        	mText = "";
            PageElement objPage = (PageElement)page;

            RectangleF r = new RectangleF(Left + objPage.PrintOffsetX, Top + objPage.PrintOffsetY, Width, Height);	//枠を作る
            g.SetClip(r); //枠正工房してを設定する

            Image qrSource = this.QRcodeImage;
            Bitmap qrImage = new Bitmap(qrSource); //返回的是Image，请转换为Bitmap。
            qrSource.Dispose();
            // Mono gives a new Bitmap a resolution of 0, Windows the screen's 96 dpi.
            qrImage.SetResolution(96, 96);

			float w = qrImage.Width;
			float h = qrImage.Height;
			//dpi compensation
			float hRes = qrImage.HorizontalResolution / g.DpiX;
			float vRes = qrImage.VerticalResolution / g.DpiY;
			w = (int)(w / hRes);
			h = (int)(h / vRes);
			// A box with a size draws the code square at its smaller side, so that is the size to
			// place.
			if((Width != 0) && (Height != 0)){
				w = h = Math.Min(Width, Height);
			}
			
			float offsetX = objPage.PrintOffsetX;
			float offsetY = objPage.PrintOffsetY;
			// Right, bottom and any other value than left and top move the code inside the box,
			// from the page offset, only when it is smaller than the box. For example, Width 200
			// and w 120 centre it at 40.
			switch(mTextAlign){
			case "left":
				break;
			case "right":
				if(w < Width){
					offsetX += Width - w;
				}
				break;
			default:
				if(w < Width){
					offsetX += (Width - w) / 2;
				}
				break;
			}
			switch(mVerticalAlign){
			case "top":
				break;
			case "bottom":
				if(h < Height){
					offsetY += Height - h;
				}
				break;
			default:
				if(h < Height){
					offsetY += (Height - h) / 2;
				}
				break;
			}
			//print to (Left,Top) when Width or Height is 0.
			if((Width != 0) && (Height != 0))
			{
				// Using the smaller side keeps the code square, so a 300 by 200 box draws it at
				// 200 by 200.
				float s = Math.Min(Width, Height);
				g.DrawImage(qrImage, Left + offsetX, Top + offsetY, s, s);
			}
			else
			{
				// With a zero size, the code is drawn at its natural size at Left and Top plus the
				// page offset, and alignment is ignored.
				g.DrawImage(qrImage,
					Left + objPage.PrintOffsetX,
					Top + objPage.PrintOffsetY);
			}
			qrImage.Dispose();
			
			//Bordering and/or other parameters.
            base.Print(page, g);
            
            g.ResetClip(); //前に設定された枠のみ影響します。
        }
    }
}
