/*
 * Runs a System.Drawing print job whose pages arrive as markup strings from an IPrintDataProvider.
 * Each page is parsed with its styles, laid out and drawn. The drawing goes onto the printer's
 * graphics or, in print-to-file mode, onto a shared bitmap saved as one PNG per sheet. Setters
 * configure paper, orientation, sheets per page and gap, InitPrint wires the PrintDocument events
 * and Print starts the job. QueryPageSettings computes the slot rectangle and offsets once, then
 * PrintPage fills one, two or four slots per sheet through _doPrint.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using RalvaNex.CSS;
using RalvaNex.CSS.Model;

using RalvaNex.Interfaces;
using RalvaNex.Interfaces.Pattern.Print;
using RalvaNex.Interfaces.XPG;

using RalvaNex.IO;
using RalvaNex.Layout;
using RalvaNex.XPG;

using RalvaNex.Logging;


namespace RalvaNex
{
	#region PRTManager
	/// <summary>
	/// Lays out XPG pages and prints them.
	/// </summary>
	public class PRTManager
	{
		IPageLayoutEngine mEngine;
		StyleSheet mCSS;
		ISymTab mSymbols;
		XmlParser mParser;
		Elements.PageElement mPage;
		bool mLandscapeFlag;
		PaperSize mPaperSize;
		PrintDocument mDoc;
		IPrintDataProvider mPDP;
		float mSheetGap;
		IPrinterData mPD;
		/// <summary>
		/// In file mode each whole sheet is drawn here through mG, cleared to white before every
		/// sheet and saved at the end of PrintPage.
		/// </summary>
		Bitmap mBmp;
		Graphics mG;
		/// <summary>
		/// One drawing origin per slot, in the order PrintPage fills them; it holds 1, 2 or 4
		/// entries according to SheetPerPage at the first page query.
		/// </summary>
		List<PrintOffset> mOffsets;
		string mJobName = "LBLTPRT";

		string mPrinterName = "";

		public float SheetGap
		{
			get { return mSheetGap; }
			set { mSheetGap = value; }
		}

		/// <summary>
		/// Sheet gap scaled by 100/25.400051 into the units of the print rectangle it is subtracted
		/// from; for example a SheetGap of 10 gives about 39.37.
		/// </summary>
		float Gap
		{
			get { return mSheetGap * 100f / 25.400051f; }
		}

		int mSheetPerPage = 1;
		public string PrinterName
		{
			get { return mPrinterName; }
			set { mPrinterName = value; }
		}

		public bool PrintToFile
		{
			get { return mPD.PrintToFile; }
		}

		public bool Landscape
		{
			get { return mLandscapeFlag; }
			set { mLandscapeFlag = value; }
		}

		public PaperSize PaperSize
		{
			get { return mPaperSize; }
			set { mPaperSize = value; }
		}

		public string JobName
		{
			get { return mJobName; }
			set { mJobName = value; }
		}

		public int SheetPerPage
		{
			get { return mSheetPerPage; }
			set { mSheetPerPage = value; }
		}

		/// <summary>
		/// Size of one slot, taken from the printable area and shrunk for two- or four-up printing;
		/// the slot's position is carried by mOffsets.
		/// </summary>
		Elements.ElementDim mPrintRect = new Elements.ElementDim();
		float mDX = 2, mDY = 2;

		protected IPageLayoutEngine LE
		{
			get { return mEngine; }
		}
		/// <summary>
		/// True until the first page query and never reset, so a later job on the same manager
		/// reuses the first job's geometry and offsets.
		/// </summary>
		bool mInit = true;
		int mPageCounter;

		/// <summary>
		/// Paper size defaults to 827 by 1169, the same values the size setters fall back to on bad
		/// input.
		/// </summary>
		public PRTManager(IPrintDataProvider pdp, IPrinterData pd)
		{
			mPD = pd;
			mPDP = pdp;
			mJobName = "";
			mPD.PaperSizeW = 827;
			mPD.PaperSizeH = 1169;
			mOffsets = new List<PrintOffset>();
		}

        /// <summary>
        /// Leaves the provider and printer data null, so every Set* method below does nothing.
        /// </summary>
        public PRTManager()
        {
			mJobName = "";
			mOffsets = new List<PrintOffset>();
		}

		public void AddStyle(string css)
		{
			parseCss(css);
		}

		/// <summary>
		/// Resolves href against the CUSTPATH global symbol, then against SYSPATH if no file exists
		/// there.
		/// </summary>
		public void AddStyleRef(string href)
		{
			string css = GetServerXpgCss(href);
			AddStyle(css);
		}

		public void SetPaperName(string val)
		{
			if (mPD != null)
			{
				mPD.Name = val;
			}
		}

		/// <summary>
		/// Non-numeric or out-of-range input is logged and replaced by 827; height falls back to
		/// 1169 the same way.
		/// </summary>
		public void SetSizeW(string val)
		{
			if (mPD != null)
			{
				try
				{
					mPD.PaperSizeW = Convert.ToInt32(val);
				}
				catch (Exception es)
				{
					LoggingService.ErrorFormatted("Paper-Raw: {0}", es.Message);
					mPD.PaperSizeW = 827;
				}
			}
		}

		public void SetSizeH(string val)
		{
			if (mPD != null)
			{
				try
				{
					mPD.PaperSizeH = Convert.ToInt32(val);
				}
				catch (Exception es)
				{
					LoggingService.ErrorFormatted("Paper-Raw: {0}", es.Message);
					mPD.PaperSizeH = 1169;
				}
			}
		}

		public void SetPaperSheets(string val)
		{
			if (mPD != null)
			{
				try
				{
					mSheetPerPage = Convert.ToInt32(val);
				}
				catch (Exception es)
				{
					LoggingService.ErrorFormatted("Paper-Sheets: {0}", es.Message);
					mSheetPerPage = 1;
				}
			}
		}

		/// <summary>
		/// Only the exact lowercase "landscape" selects landscape; any other text, including
		/// "Landscape", selects portrait.
		/// </summary>
		public void SetPaperOrient(string val)
		{
			if (mPD != null)
			{
				if (val == "landscape")
				{
					mLandscapeFlag = true;
				}
				else
				{
					mLandscapeFlag = false;
				}
			}
		}

		public void SetPaperGap(string val)
		{
			if (mPD != null)
			{
				try
				{
					mSheetGap = (float)Convert.ToDouble(val);
				}
				catch (Exception es)
				{
					LoggingService.ErrorFormatted("Paper-Gap: {0}", es.Message);
					mSheetGap = 10;
				}
			}
		}


		public void SetPrinter(string val)
		{
			if (mPD != null)
			{
				mPrinterName = val;
			}
		}


		/// <summary>
		/// Example: href "css/print.css" becomes CUSTPATH + "css\print.css"; the SYSPATH path gets
		/// no existence check.
		/// </summary>
		string GetServerXpgCss(string href)
		{
			string filePath = (string)SymTab.global["CUSTPATH"] + href;
			filePath = filePath.Replace("/", "\\");
			FileInfo xpgFI = new FileInfo(filePath);
			if (!xpgFI.Exists)
			{
				filePath = (string)SymTab.global["SYSPATH"] + href;
				filePath = filePath.Replace("/", "\\");
			}
			return FileIO.ReadTextFile(filePath);
		}

		public void ClearSelectorCache()
		{
			mCSS.ClearSelectorCache();
		}

		/// <summary>
		/// Works on the style sheet from the latest parseXpg; the selector cache is emptied first
		/// so earlier cached matches do not hide new rules. Errors are only logged.
		/// </summary>
		public void parseCss(string css)
		{
			try
			{
				mCSS.ClearSelectorCache();
				CSSScanner scanner = new CSSScanner(new MemoryStream(Encoding.UTF8.GetBytes(css)));
				CSSParser parser = new CSSParser(scanner);
				parser.Document = mCSS;
				parser.Parse();
			}
			catch (Exception es)
			{
				LoggingService.Debug("parseCss: " + es.Message);
				LoggingService.DebugFormatted6("StackTrace: {0}", es.StackTrace);
			}
		}


		/// <summary>
		/// The argument is scanned as markup text, not opened as a file; each call replaces the
		/// symbol table, style sheet and engine of the previous page.
		/// </summary>
		public void parseXpg(string xpg)
		{
			xpg = xpg + "\n";
			LoggingService.Debug6("start parseXPG");
			mSymbols = new SymTab("PRTManager", null);
			mCSS = new StyleSheet();
			mEngine = new PageLayoutEngine(mSymbols, mCSS);
			mCSS.ClearSelectorCache();
			try
			{
				XmlScanner scanner = new XmlScanner(new MemoryStream(Encoding.UTF8.GetBytes(xpg)));
				mParser = new XmlParser(scanner);
				// After parsing, the engine's base element must be a PageElement, otherwise the
				// cast throws and is rethrown like a parse error.
				mParser.M = this;
				mParser.LE = LE;
				mParser.Parse();
				mParser = null;
				mPage = (Elements.PageElement)LE.BaseElement;
				LoggingService.Debug6("end parseXPG");
			}
			catch (Exception es)
			{
				LoggingService.Debug("parseXpg: " + es.Message);
				LoggingService.DebugFormatted6("StackTrace: {0}", es.StackTrace);
				// A page that does not parse stops the job, rather than the previous page being
				// printed in its place.
				throw;
			}
		}



		/// <summary>
		/// A true result from the provider cancels the job; the counter restarts for file names.
		/// </summary>
		void BeginPrint(object sender, PrintEventArgs e)
		{
			LoggingService.Debug6("BeginPrint...");
			e.Cancel = mPDP.BeginPrint();
			mPageCounter = 0;
		}

		void EndPrint(object sender, PrintEventArgs e)
		{
			LoggingService.Debug6("EndPrint...");
			e.Cancel = mPDP.EndPrint();
			if (PrintToFile)
			{
				e.Cancel = true;
			}
			LoggingService.Debug6("FinishPrint...");
		}


		/// <summary>
		/// Raised before each sheet; the paper size is reapplied every time, while the geometry
		/// below is computed only on the first call.
		/// </summary>
		void QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
			e.PageSettings.PaperSize = mPaperSize;
			if (mInit)
			{
				mInit = false;
				// adjust for landscape //
				if (e.PageSettings.Landscape)
				{
					if (e.PageSettings.PrintableArea.Height < e.PageSettings.Bounds.Width)
					{
						mPrintRect.Left = 0;
						mPrintRect.Width = e.PageSettings.PrintableArea.Height;
					}
					else
					{
						mDX = (e.PageSettings.PrintableArea.Height - e.PageSettings.Bounds.Width) / 2;
						mPrintRect.Left = 0;
						mPrintRect.Width = e.PageSettings.Bounds.Width;
					}
					if (e.PageSettings.PrintableArea.Width < e.PageSettings.Bounds.Height)
					{
						mPrintRect.Top = 0;
						mPrintRect.Height = e.PageSettings.PrintableArea.Width;
					}
					else
					{
						mDY = (e.PageSettings.PrintableArea.Width - e.PageSettings.Bounds.Height) / 2;
						mPrintRect.Top = 0;
						mPrintRect.Height = e.PageSettings.Bounds.Height;
					}
				}
				else
				{
					// Each dimension takes the smaller of printable area and bounds: a printable
					// width of 800 against bounds 827 gives 800, while 827 against 827 takes the
					// bounds.
					if (e.PageSettings.PrintableArea.Width < e.PageSettings.Bounds.Width)
					{
						mPrintRect.Left = 0;
						mPrintRect.Width = e.PageSettings.PrintableArea.Width;
					}
					else
					{
						mDX = (e.PageSettings.PrintableArea.Width - e.PageSettings.Bounds.Width) / 2;
						mPrintRect.Left = 0;
						mPrintRect.Width = e.PageSettings.Bounds.Width;
					}
					if (e.PageSettings.PrintableArea.Height < e.PageSettings.Bounds.Height)
					{
						mPrintRect.Top = 0;
						mPrintRect.Height = e.PageSettings.PrintableArea.Height;
					}
					else
					{
						mDY = (e.PageSettings.PrintableArea.Height - e.PageSettings.Bounds.Height) / 2;
						mPrintRect.Top = 0;
						mPrintRect.Height = e.PageSettings.Bounds.Height;
					}
				}

				// The bitmap is made before the rectangle is split, so it covers the whole sheet;
				// any previous bitmap and graphics are disposed first.
				if (PrintToFile)
				{
					if (mBmp != null)
					{
						mBmp.Dispose();
						mG.Dispose();
					}
					mBmp = new Bitmap((int)mPrintRect.Width, (int)mPrintRect.Height);
					mG = Graphics.FromImage(mBmp);
					mG.Clear(Color.White);
				}
				float height = mPrintRect.Height;
				float width = mPrintRect.Width;
				float gap = Gap;
				mOffsets = new List<PrintOffset>();
				// Example: an 800 by 1100 rectangle with gap 39.37, two-up and portrait gives a
				// width of 400 and slots 380.3 wide, at offsets (0,0) and (419.7,0).
				switch (SheetPerPage)
				{
					case 2:
						if (mLandscapeFlag)
						{
							height = height / 2;
							mPrintRect.Height = height - gap / 2;
							mPrintRect.Width = width;
							mOffsets.Add(new PrintOffset(0, 0));
							mOffsets.Add(new PrintOffset(0, height + gap / 2));
						}
						else
						{
							width = width / 2;
							mPrintRect.Height = height;
							mPrintRect.Width = width - gap / 2;
							Landscape = true;
							mOffsets.Add(new PrintOffset(0, 0));
							mOffsets.Add(new PrintOffset(width + gap / 2, 0));
						}
						break;
					case 4:
						height = height / 2;
						width = width / 2;
						mPrintRect.Height = height - gap / 2;
						mPrintRect.Width = width - gap / 2;
						mOffsets.Add(new PrintOffset(0, 0));
						mOffsets.Add(new PrintOffset(width + gap / 2, 0));
						mOffsets.Add(new PrintOffset(0, height + gap / 2));
						mOffsets.Add(new PrintOffset(width + gap / 2, height + gap / 2));
						break;
					default:
						mOffsets.Add(new PrintOffset(0, 0));
						break;
				}
			}
			else
			{
				if (PrintToFile)
				{
					mG.Clear(Color.White);
				}
			}
		}

		/// <summary>
		/// Draws the first slot unconditionally, so the provider must have a page whenever this
		/// runs, and fills further slots only while HasMorePages holds. SheetPerPage must not
		/// change after the first page query, because mOffsets is indexed by it.
		/// </summary>
		void PrintPage(object sender, PrintPageEventArgs e)
		{
			mPageCounter++;
			bool landscape = e.PageSettings.Landscape;
			if (SheetPerPage == 2)
			{
				e.PageSettings.Landscape = !Landscape;
			}
			else
			{
				e.PageSettings.Landscape = Landscape;
			}
			_doPrint(e.Graphics, mOffsets[0].X, mOffsets[0].Y);
			if (SheetPerPage == 2 && mPDP.HasMorePages)
			{
				_doPrint(e.Graphics, mOffsets[1].X, mOffsets[1].Y);
			}
			else if (SheetPerPage == 4 && mPDP.HasMorePages)
			{
				_doPrint(e.Graphics, mOffsets[1].X, mOffsets[1].Y);
				if (mPDP.HasMorePages)
				{
					_doPrint(e.Graphics, mOffsets[2].X, mOffsets[2].Y);
				}
				if (mPDP.HasMorePages)
				{
					_doPrint(e.Graphics, mOffsets[3].X, mOffsets[3].Y);
				}
			}
			e.HasMorePages = mPDP.HasMorePages;
			// Example: job name "J" on the third sheet writes J_3.png under CUSTPATH, creating the
			// subfolder if needed.
			if (PrintToFile)
			{
				DirectoryInfo dInfo = new DirectoryInfo(SymTab.global["CUSTPATH"].ToString());
				string subPath = @"pub\\Print";
				dInfo.CreateSubdirectory(subPath);
				FileIO.WriteImageFile(string.Format(@"{0}\\{1}\\{2}_{3}.png", SymTab.global["CUSTPATH"], subPath, mJobName, mPageCounter), mBmp, ImageFormat.Png);
			}
			e.PageSettings.Landscape = landscape;
		}

		/// <summary>
		/// Parses the provider's next page, gives it the slot size and offset, then lays it out and
		/// paints it; in file mode g is ignored.
		/// </summary>
		void _doPrint(Graphics g, float dx, float dy)
		{
			string filePath = mPDP.NextPage();
			parseXpg(filePath);
			mPage.Left = mPrintRect.Left;
			mPage.Top = mPrintRect.Top;
			mPage.Width = mPrintRect.Width;
			mPage.Height = mPrintRect.Height;
			mPage.PrintOffsetX = dx;
			mPage.PrintOffsetY = dy;
			LoggingService.DebugFormatted6("LE.Layout() start");
			LE.Layout();
			LoggingService.DebugFormatted6("LE.Layout() end");
			LoggingService.DebugFormatted6("page.Print start");
			if (!PrintToFile)
			{
				mPage.Print(mPage, g);
			}
			else
			{
				mPage.Print(mPage, mG);
			}
			LoggingService.DebugFormatted6("page.Print end");
		}

		/// <summary>
		/// Creates the document on first use; InitPrint sets copies to 1, so a value set before an
		/// explicit InitPrint call is lost.
		/// </summary>
		public short Copies
		{
			get
			{
				if (mDoc == null)
				{
					InitPrint();
				}
				return mDoc.PrinterSettings.Copies;
			}
			set
			{
				if (mDoc == null)
				{
					InitPrint();
				}
				mDoc.PrinterSettings.Copies = value;
			}
		}

		/// <summary>
		/// For two-up the sheet orientation is the inverse of Landscape: a portrait setting gives a
		/// landscape sheet whose width QueryPageSettings splits into two slots.
		/// </summary>
		public void InitPrint()
		{
			mDoc = new PrintDocument();
			mDoc.BeginPrint += new PrintEventHandler(BeginPrint);
			mDoc.EndPrint += new PrintEventHandler(EndPrint);
			mDoc.QueryPageSettings += new QueryPageSettingsEventHandler(QueryPageSettings);
			mDoc.PrintPage += new PrintPageEventHandler(PrintPage);
			mDoc.DocumentName = JobName;
			mDoc.PrinterSettings.PrinterName = PrinterName;
			mDoc.DefaultPageSettings.PaperSize = mPaperSize;
			if (SheetPerPage == 2)
			{
				mDoc.DefaultPageSettings.Landscape = !mLandscapeFlag;
			}
			else
			{
				mDoc.DefaultPageSettings.Landscape = mLandscapeFlag;
			}
			//** see https://www.4guysfromrolla.com/articles/102307-1.aspx for the ram issue. control-panel-printer with multiple pages does NOT work **//
			mDoc.PrintController = new StandardPrintController();
			mDoc.PrinterSettings.Copies = 1;
		}


		/// <summary>
		/// PrintDocument.Print raises the events synchronously, so parse errors from _doPrint
		/// surface here; they are logged and rethrown.
		/// </summary>
		public void Print()
		{
			if (mDoc == null)
			{
				InitPrint();
			}
			if (mDoc != null)
			{
				try
				{
					mDoc.PrinterSettings.PrinterName = mPrinterName;
					mDoc.Print(); // Print //
				}
				catch (Exception es)
				{
					LoggingService.ErrorFormatted("PRTManager.Print(): {0}", es.Message);
					LoggingService.DebugFormatted6("StackTrace: {0}", es.StackTrace);
					throw es;
				}
			}
		}

		#region  Graphics quality level
		/// <summary>
		/// Set the painting values of the graphics object to deliver the required quality.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="quality">The quality of the displayed text and graphics.</param>
		/// <exception cref="System.ArgumentNullException">unless g is supplied.</exception>
		public void SetQuality(Graphics g, PaintingQuality quality)
		{
			// g must be supplied //
			if (g == null)
			{
				throw new ArgumentNullException("g");
			}
			// set the graphics values based on the required quality //
			if (quality == PaintingQuality.High)
			{
				g.CompositingQuality = CompositingQuality.AssumeLinear;
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.PixelOffsetMode = PixelOffsetMode.Half;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			}
			else if (quality == PaintingQuality.Medium)
			{
				g.CompositingQuality = CompositingQuality.HighQuality;
				g.InterpolationMode = InterpolationMode.Bilinear;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				g.SmoothingMode = SmoothingMode.HighQuality;
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			}
			else
			{
				g.CompositingQuality = CompositingQuality.Default;
				g.InterpolationMode = InterpolationMode.Default;
				g.PixelOffsetMode = PixelOffsetMode.Default;
				g.SmoothingMode = SmoothingMode.Default;
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
			}
		}
		#endregion
	}
	#endregion
}
