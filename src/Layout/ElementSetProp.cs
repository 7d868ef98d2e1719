/*
 * Maps CSS property names to handlers that write one parsed property value onto a layout element.
 * The constructor fills a name-to-handler table, and GetRenderer looks a name up and falls back to
 * a no-op handler, so callers can always invoke the result. Each handler reads the first
 * PropertyValue of the list and sets it, mostly through reflection by property name, on the
 * element. Most handlers catch their exceptions and either ignore or log them, leaving the element
 * unchanged. Lengths go through GetRelValue, which resolves percentages against the element or its
 * parent, and image paths go through GetServerImage, which uses two base paths from the symbol
 * table.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text;
using System.Globalization;
using RalvaNex.Interfaces;
using RalvaNex.Interfaces.XPG;
using RalvaNex.Elements;
using RalvaNex.CSS.Model;

using BarcodeNETWorkShop.Core;

using RalvaNex.Logging;

namespace RalvaNex.Layout
{
	/// <summary>
	/// Eine Klasse, die die CSS bestehend aus Key-Value-Paaren expandiert.
	/// </summary>
	internal class ElementSetProp
	{
		/// <summary>
		/// Keys are CSS property names, compared by exact string equality, so "Width" does not
		/// match "width".
		/// </summary>
		Hashtable mRegistry;
		/// <summary>
		/// Shared no-op handler, returned for unknown names and registered for "#id".
		/// </summary>
		RenderDelegate dummyRenderer;
		/// <summary>
		/// Symbol table that supplies the CUSTPATH and SYSPATH base paths read by GetServerImage.
		/// </summary>
		ISymTab mDlgSymTab;
		IPageLayoutEngine mLE;

		/// <summary>
		/// Hashtable.Add throws on a duplicate key, so each property name may be registered only
		/// once here.
		/// </summary>
		public ElementSetProp(ISymTab symbols, IPageLayoutEngine le)
		{
			mLE = le;
			dummyRenderer = new RenderDelegate(dummy);
			mDlgSymTab = symbols;
			mRegistry = new Hashtable();
			mRegistry.Add( "width", 	            new RenderDelegate(SetWidth) );
			mRegistry.Add( "height",                new RenderDelegate(SetHeight) );
			mRegistry.Add( "top", 	                new RenderDelegate(SetTop) );
			mRegistry.Add( "left",                  new RenderDelegate(SetLeft) );
			mRegistry.Add( "align",	                new RenderDelegate(SetAlign) );
			mRegistry.Add( "offset-x",              new RenderDelegate(SetOffsetX) );
			mRegistry.Add( "offset-y",              new RenderDelegate(SetOffsetY) );
			mRegistry.Add( "label",                 new RenderDelegate(SetLabel) );
			mRegistry.Add( "background-color",	    new RenderDelegate(SetBkgndColor) );
			mRegistry.Add( "background-image",	    new RenderDelegate(SetBkgndImage) );
			mRegistry.Add( "background-position",   new RenderDelegate(SetBkgndPos) );
			mRegistry.Add( "image",                 new RenderDelegate(SetImage) );
			mRegistry.Add( "image-position",        new RenderDelegate(SetImagePos) );
			mRegistry.Add( "image-vertical-position", new RenderDelegate(SetImageVPos) );
			mRegistry.Add( "color",				    new RenderDelegate(SetFontColor) );
			mRegistry.Add( "font-dyn-size",		    new RenderDelegate(SetDynFont) );
			mRegistry.Add( "font-orientation",	    new RenderDelegate(SetFontOrient) );
			mRegistry.Add( "font-rotation",	        new RenderDelegate(SetFontRotation) );
			mRegistry.Add( "font-family",		    new RenderDelegate(SetFontFamily) );
			mRegistry.Add( "font-size",			    new RenderDelegate(SetFontSize) );
			mRegistry.Add( "font-style",		    new RenderDelegate(SetFontStyle) );
			mRegistry.Add( "font-weight",		    new RenderDelegate(SetFontWeight) );
			mRegistry.Add( "barcode-type",		    new RenderDelegate(SetBarcodeType) );
			mRegistry.Add( "barcode",			    new RenderDelegate(SetBarcode) );
			mRegistry.Add( "barcode-dpi",		    new RenderDelegate(SetBarcodeDpi) );
			mRegistry.Add( "barcode-dpi-x",		    new RenderDelegate(SetBarcodeDpiX) );
			mRegistry.Add( "barcode-dpi-y",		    new RenderDelegate(SetBarcodeDpiY) );
			mRegistry.Add( "barcode-spec",		    new RenderDelegate(SetBarcodeSpec) );
			mRegistry.Add( "barcode-scale",		    new RenderDelegate(SetBarcodeScale) );
			mRegistry.Add( "barcode-bar-width", 	new RenderDelegate(SetBarcodeBarWidth) );
			mRegistry.Add( "qrcode", 	            new RenderDelegate(SetQRcode) );
			mRegistry.Add( "encoding",              new RenderDelegate(SetEncoding) );
			mRegistry.Add( "version", 	            new RenderDelegate(SetVersion) );
			mRegistry.Add( "scale", 	            new RenderDelegate(SetScale) );
			mRegistry.Add( "correctionlevel", 	    new RenderDelegate(SetCorrectionLevel) );
			mRegistry.Add( "text-align",		    new RenderDelegate(SetTextAlign) );
			mRegistry.Add( "vertical-align",	    new RenderDelegate(SetVerticalAlign) );
			mRegistry.Add( "value",		            new RenderDelegate(SetValue) );
			mRegistry.Add( "border",		        new RenderDelegate(SetBorder) );
			mRegistry.Add( "border-size",		    new RenderDelegate(SetBorderSize) );
			mRegistry.Add( "border-style",		    new RenderDelegate(SetBorderStyle) );
			// "#id" is registered with the no-op handler, so an id entry in a rule is accepted and
			// has no effect.
			mRegistry.Add( "#id",  					dummyRenderer );
		}

		/// <summary>
		/// Never returns null; an unregistered name such as "margin" gets the no-op handler.
		/// </summary>
		public RenderDelegate GetRenderer(string propName)
		{
			if (mRegistry.Contains(propName))
				return (RenderDelegate)mRegistry[propName];
			return dummyRenderer;
		}
		
		void dummy(Hashtable css, IElement o, ArrayList prop)
		{
		}
			
		string GetServerImage(string href)
		{
			if (href.ToLower().StartsWith("file://"))
			{
				href = href.Substring(7);
			}
			string s = (string)mDlgSymTab["CUSTPATH"] + href;
			s = s.Replace("/", "\\");
			if (!new FileInfo(s).Exists)
			{
				s = (string)mDlgSymTab["SYSPATH"] + href;
				s = s.Replace("/", "\\");
				if (!new FileInfo(s).Exists)
					s = "";
			}
			return s;
		}

		/// <summary>
		/// Loads the image only for Url-typed values. The Length check rejects the "" that
		/// GetServerImage returns when no file exists.
		/// </summary>
		void SetImage(Hashtable css, IElement o, ArrayList prop)
		{
			try
			{
				PropertyValue p = (PropertyValue)prop[0];
				if (p.Type == VType.Url)
				{
					string s = GetServerImage(p.Value);
					if (s.Length > 1)
					{
						// The exact-type comparison means ImagePath is recorded only for
						// ImageElement itself, not for subclasses.
						if (o.GetType() == typeof(ImageElement))
						{
							((ImageElement)o).ImagePath = s;
						}
						// Reading the bytes into a MemoryStream means the file is not held open by
						// the Image. The stream stays referenced by the Image, which GDI+ needs
						// for the image's lifetime.
						Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(s)));
						PropertyInfo fi = o.GetType().GetProperty("Image");
						if (null != fi)
						{
							fi.SetValue(o, img, null);
						}
						else
						{
							// No Image property exists to take ownership of the bitmap, so it is
							// released here.
							img.Dispose();
							LoggingService.Debug("Image-Prop nex.");
						}
					}
				}
			}
			catch (Exception ex)
			{
				LoggingService.ErrorFormatted("SetImage: ", ex.Message);
			}
		}
		
		void SetImagePos(Hashtable css, IElement o, ArrayList prop)
		{
			SetStrProp( o, prop, "ImageAlign" );
		}

		/// <summary>
		/// Unlike SetImage, this method does not check the value type. A missing file makes
		/// ReadAllBytes throw on "", and that exception is logged. If the element has no
		/// BackgroundImage property, the method falls back to SetImage, which loads the file again
		/// and sets Image instead.
		/// </summary>
		void SetBkgndImage(Hashtable css, IElement o, ArrayList prop)
		{
			try
			{
				PropertyValue p = (PropertyValue)prop[0];
				Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(GetServerImage(p.Value))));

				PropertyInfo fi = o.GetType().GetProperty("BackgroundImage");
				if (null == fi)
					SetImage(css, o, prop);
				else
					fi.SetValue(o, img, null);
			}
			catch (Exception ex)
			{
				LoggingService.ErrorFormatted("SetBkgndImage: ", ex.Message);
			}
		}

		/// <summary>
		/// Both background-position and image-position write the raw string into the same
		/// ImageAlign property.
		/// </summary>
		void SetBkgndPos(Hashtable css, IElement o, ArrayList prop)
		{
			SetStrProp( o, prop, "ImageAlign" );
		}

		void SetTextAlign(Hashtable css, IElement o, ArrayList prop)
		{
			SetStrProp( o, prop, "TextAlign" );
		}

		void SetVerticalAlign(Hashtable css, IElement o, ArrayList prop)
		{
			SetStrProp( o, prop, "VerticalAlign" );
		}

		void SetImageVPos(Hashtable css, IElement o, ArrayList prop)
		{
			SetStrProp( o, prop, "ImageVAlign" );
		}


		/// <summary>
		/// Returns the numeric value of the first entry, or 0.0 when the list is empty or any step
		/// throws. A percentage is scaled against a reference chosen by propName. Margins use the
		/// element's own size, width and height use the parent's size, and font-size uses the font
		/// of the object passed in. Example: width 50% with a parent width of 400 gives 50 * 400 /
		/// 100 = 200. Any other name, such as "top" or "border-size", leaves the reference at 0, so
		/// its percentages become 0.
		/// </summary>
		double GetRelValue(object o, ArrayList prop, string propName)
		{
			try
			{
				if (prop.Count > 0)
				{
					PropertyValue p = (PropertyValue)prop[0];
					if (p.Type == VType.Percent)
					{
						double val = 0.0;
						IElement el    = (IElement) o;
						IElement parent= el.Parent;
						switch (propName)
						{
							case "margin-left":
							case "margin-right":
								val = el.Width; break;
							case "margin-top":
							case "margin-bottom":
								val = el.Height; break;
							case "width":
								val = parent.Width; break;
							case "height":
								val = parent.Height; break;
							case "font-size":
								val = el.Font.Size; break;
						}
						return Convert.ToDouble(p.Value) * val / 100;
					}
					else
					 return Convert.ToDouble(p.Value, CultureInfo.InvariantCulture);
				}
			}
			catch (Exception ex)
			{
			}
			return 0.0;
		}

		/// <summary>
		/// PropertyInfo.SetValue does not convert numeric types, so the target property must be
		/// int. A missing property gives a null PropertyInfo, and the resulting exception is only
		/// logged at debug level.
		/// </summary>
		void SetIntVal(object o, int intVal, string propName)
		{
			try
			{
				o.GetType().GetProperty(propName).SetValue(o, intVal, null);
			}
			catch (Exception ex)
			{
				LoggingService.Debug("propName (" + propName+ ") " +ex.Message);
			}			
		}

		/// <summary>
		/// Boxes a float, so the target property must be declared float.
		/// </summary>
		void SetFloatVal(object o, float floatVal, string propName)
		{
			try
			{
				o.GetType().GetProperty(propName).SetValue(o, floatVal, null);
			}
			catch (Exception ex)
			{
				LoggingService.Debug("propName (" + propName+ ") " +ex.Message);
			}			
		}

		/// <summary>
		/// Convert.ToInt32 on a string rejects fractions such as "12.5". The FormatException is
		/// swallowed and the property keeps its old value.
		/// </summary>
		void SetIntProp(object o, ArrayList prop, string propName)
		{
			if (prop.Count > 0)
			{
				PropertyValue p = (PropertyValue)prop[0];	
				try
				{
					PropertyInfo pi = o.GetType().GetProperty(propName);			
					int ival = Convert.ToInt32(p.Value);
					pi.SetValue(o, ival, null);
				}
				catch (Exception ex)
				{
				}
			}
		}

		void SetFloatProp(object o, ArrayList prop, string propName)
		{
			if (prop.Count > 0)
			{
				PropertyValue p = (PropertyValue)prop[0];	
				try
				{
					PropertyInfo pi = o.GetType().GetProperty(propName);			
					float f = (float) Convert.ToDouble(p.Value, CultureInfo.InvariantCulture);
					pi.SetValue(o, f, null);
				}
				catch (Exception ex)
				{
				}
			}
		}

		/// <summary>
		/// Convert.ToBoolean accepts only "true" or "false" (in any case). Values such as "1" or
		/// "yes" throw, and the exception is swallowed.
		/// </summary>
		void SetBoolProp(object o, ArrayList prop, string propName)
		{
			if (prop.Count > 0)
			{
				PropertyValue p = (PropertyValue)prop[0];
				
				try
				{
					PropertyInfo pi = o.GetType().GetProperty(propName);
					bool b = Convert.ToBoolean(p.Value);
					pi.SetValue(o, b, null);
				}
				catch (Exception ex)
				{
				}
			}
		}

		/// <summary>
		/// Writes the raw string without conversion, so the target property must be of type string.
		/// </summary>
		void SetStrProp(object o, ArrayList prop, string propName)
		{
			if (prop.Count > 0)
			{
				PropertyValue p = (PropertyValue)prop[0];
				try
				{
					o.GetType().GetProperty(propName).SetValue(o, p.Value, null);
				}
				catch (Exception ex)
				{}
			}			
		}

		/// <summary>
		/// An empty value list is logged as an error instead of being ignored silently, unlike the
		/// other Set*Prop helpers.
		/// </summary>
		void SetColorProp(object o, ArrayList prop, string propName )
		{
			if (prop.Count > 0)
			{
				PropertyValue p = (PropertyValue)prop[0];				
				try
				{
					o.GetType().GetProperty(propName).SetValue(o, p.ToColor(), null);
				}
				catch (Exception ex)
				{
				}
			}
			else
				LoggingService.Error("SetColorProp  BUG: kein Color-Wert");
		}

		/// <summary>
		/// GetRelValue has no reference size for "border-size", so a percentage border size
		/// resolves to 0.
		/// </summary>
		void SetBorderSize(Hashtable css, IElement o, ArrayList prop)
		{
			float ival = (float)GetRelValue(o, prop, "border-size");
			SetFloatVal(o, ival, "BorderSize");
		}

		/// <summary>
		/// Case-insensitive mapping to DashStyle; any unrecognized name falls back to Solid. An
		/// empty list throws inside the try, and nothing is set.
		/// </summary>
		void SetBorderStyle(Hashtable css, IElement o, ArrayList prop)
		{
			try
			{
				string s = ((PropertyValue)prop[0]).Value;
				
				PropertyInfo pi = o.GetType().GetProperty("BorderStyle");			
				object o1 = DashStyle.Solid;
				switch (s.ToLower())
				{
					case "solid":		o1 = DashStyle.Solid; break;
					case "custom":		o1 = DashStyle.Custom; break;
					case "dash":		o1 = DashStyle.Dash; break;
					case "dashdot":		o1 = DashStyle.DashDot; break;
					case "dashdotdot":	o1 = DashStyle.DashDotDot; break;
					case "dot":			o1 = DashStyle.Dot; break;
					default:			o1 = DashStyle.Solid; break;
				}
				pi.SetValue(o, o1, null);
			}
			catch
			{}
		}
		
		void SetBorder(Hashtable css, IElement o, ArrayList prop)
		{
			SetBoolProp( o, prop, "Border" );
		}

		/// <summary>
		/// A percentage width is taken from the parent's width; a missing parent makes GetRelValue
		/// return 0.
		/// </summary>
		void SetWidth(Hashtable css, IElement o, ArrayList prop)
		{
			float ival = (float)GetRelValue(o, prop, "width");
			SetFloatVal(o, ival, "Width");
		}
		
		void SetHeight(Hashtable css, IElement o, ArrayList prop)
		{
			float ival = (float)GetRelValue(o, prop, "height");
			SetFloatVal(o, ival, "Height");
		}

		/// <summary>
		/// Percentages for top and left resolve to 0, because GetRelValue has no reference size for
		/// those names.
		/// </summary>
		void SetTop(Hashtable css, IElement o, ArrayList prop)
		{
			float ival = (float)GetRelValue(o, prop, "top");
			SetFloatVal(o, ival, "Top");
		}

		void SetLeft(Hashtable css, IElement o, ArrayList prop)
		{
			float ival = (float)GetRelValue(o, prop, "left");
			SetFloatVal(o, ival, "Left");
		}
		
		void SetAlign(Hashtable css, object o, ArrayList prop)
		{
		}

		/// <summary>
		/// The value is parsed as an integer through SetIntProp.
		/// </summary>
		void SetValue(Hashtable css, object o, ArrayList prop)
		{
			SetIntProp(o, prop, "Value" );
		}

		void SetLabel(Hashtable css, object o, ArrayList prop)
		{
			SetStrProp(o, prop, "Text" );
		}

		/// <summary>
		/// The QR-code handlers test for a substring of the full type name, so any type whose
		/// namespace-qualified name contains "QRcodeElement" qualifies.
		/// </summary>
		void SetEncoding(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("QRcodeElement") )
				SetStrProp(o, prop, "Encoding" );
		}

		void SetVersion(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("QRcodeElement") )
				SetIntProp(o, prop, "Version" );
		}

		void SetScale(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("QRcodeElement") )
				SetIntProp(o, prop, "Scale" );
		}

		void SetCorrectionLevel(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("QRcodeElement") )
				SetStrProp(o, prop, "CorrectionLevel" );
		}
		
		void SetQRcode(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("QRcodeElement") )
				SetStrProp(o, prop, "QRcode" );
		}
		
		/// <summary>
		/// Rewrites readable control tokens into the parenthesized escape forms before storing the
		/// text in Barcode. For example, "A:FNC1:01" becomes "A(&amp;FN1)01".
		/// </summary>
		void SetBarcode(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("BarcodeElement") )
			{
				PropertyValue p = (PropertyValue)prop[0];

				try
				{
					PropertyInfo pi = o.GetType().GetProperty("Barcode");
				
					string barcode= p.Value;
					barcode= barcode.Replace(":FNC1:", "(&FN1)");
					barcode= barcode.Replace(":FNC2:", "(&FN2)");
					barcode= barcode.Replace(":FNC3:", "(&FN3)");
					barcode= barcode.Replace(":FNC4:", "(&FN4)");
					barcode= barcode.Replace(":CODEA:", "(&COA)");
					barcode= barcode.Replace(":CODEB:", "(&COB)");
					barcode= barcode.Replace(":CODEC:", "(&COC)");
					barcode= barcode.Replace(":STARTA:", "(&STA)");
					barcode= barcode.Replace(":STARTB:", "(&STB)");
					barcode= barcode.Replace(":STARTC:", "(&STC)");
					barcode= barcode.Replace(":SHIFT:", "(&SHT)");

					pi.SetValue(o, barcode, null);
				}
				catch (Exception ex)
				{}
			}
		}

		void SetBarcodeDpi(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("BarcodeElement") )
				SetIntProp(o, prop, "BarcodeDpi" );
		}

		void SetBarcodeDpiX(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("BarcodeElement") )
				SetIntProp(o, prop, "BarcodeDpiX" );
		}

		void SetBarcodeDpiY(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("BarcodeElement") )
				SetIntProp(o, prop, "BarcodeDpiY" );
		}

		void SetBarcodeSpec(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("BarcodeElement") )
				SetIntProp(o, prop, "BarcodeSpec" );
		}

		/// <summary>
		/// Barcode scale is the one barcode setting parsed as a float with the invariant culture;
		/// the other numeric barcode settings go through SetIntProp.
		/// </summary>
		void SetBarcodeScale(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("BarcodeElement") )
				SetFloatProp(o, prop, "BarcodeScale" );
		}
		
		void SetBarcodeBarWidth(Hashtable css, object o, ArrayList prop)
		{
			if ( o.GetType().ToString().Contains("BarcodeElement") )
				SetIntProp(o, prop, "BarcodeBarWidth" );
		}

		void SetBkgndColor(Hashtable css, object o, ArrayList prop)
		{
			SetColorProp(o, prop, "BackColor" );
		}

		void SetFontColor(Hashtable css, object o, ArrayList prop)
		{
			SetColorProp(o, prop, "ForeColor" );
		}

		void SetOffsetX(Hashtable css, object o, ArrayList prop)
		{
			SetIntProp(o, prop, "OffsetX" );
		}

		void SetOffsetY(Hashtable css, object o, ArrayList prop)
		{
			SetIntProp(o, prop, "OffsetY" );
		}

		void SetFontOrient(Hashtable css, object o, ArrayList prop)
		{
		}

		/// <summary>
		/// Applies only to types whose name contains "Barcode". The angle must be an integer: 90,
		/// 180 and 270 map to rotations, and anything else, such as 45 or -90, becomes ROTATE_0.
		/// </summary>
		void SetFontRotation(Hashtable css, object o, ArrayList prop)
		{
			if (prop.Count > 0)
			{
				try
				{
					if ( o.GetType().ToString().Contains("Barcode") )
					{
						int ival = Convert.ToInt32(((PropertyValue)prop[0]).Value);
						PropertyInfo pi = o.GetType().GetProperty("Rotation");					
						object o1;
						switch (ival)
						{
							case  90:	o1 = ROTATE_ANGLE.ROTATE_90; break;
							case  180:	o1 = ROTATE_ANGLE.ROTATE_180; break;
							case  270:	o1 = ROTATE_ANGLE.ROTATE_270; break;
							default :	o1 = ROTATE_ANGLE.ROTATE_0; break;
						}		
						pi.SetValue(o, o1, null);
					}
				}
				catch (Exception ex)
				{
				}
			}
		}

		/// <summary>
		/// Names are matched case-sensitively, and any unmatched name, including "ean13", falls
		/// back to EAN128B.
		/// </summary>
		void SetBarcodeType(Hashtable css, object o, ArrayList prop)
		{
			if (prop.Count > 0)
			{
				try
				{
					string s = ((PropertyValue)prop[0]).Value;
					PropertyInfo pi = o.GetType().GetProperty("BarcodeType");			
					object o1 = 0;
					switch (s)
					{
						case "EAN13":		o1 = BARCODE_TYPE.EAN13; break;
						case "EAN13_S2":	o1 = BARCODE_TYPE.EAN13_S2; break;
						case "EAN13_S5":	o1 = BARCODE_TYPE.EAN13_S5; break;
						case "CODE39":		o1 = BARCODE_TYPE.CODE39; break;
						case "CODE93":		o1 = BARCODE_TYPE.CODE93; break;
						case "UPC_A":		o1 = BARCODE_TYPE.UPC_A; break;
						case "UPC_A_S2":	o1 = BARCODE_TYPE.UPC_A_S2; break;
						case "UPC_A_S5":	o1 = BARCODE_TYPE.UPC_A_S5; break;
						case "EAN8":		o1 = BARCODE_TYPE.EAN8; break;
						case "EAN8_S2":		o1 = BARCODE_TYPE.EAN8_S2; break;
						case "EAN8_S5":		o1 = BARCODE_TYPE.EAN8_S5; break;
						case "UPC_E0":		o1 = BARCODE_TYPE.UPC_E0; break;
						case "UPC_E0_S2":	o1 = BARCODE_TYPE.UPC_E0_S2; break;
						case "UPC_E0_S5":	o1 = BARCODE_TYPE.UPC_E0_S5; break;
						case "UPC_E1":		o1 = BARCODE_TYPE.UPC_E1; break;
						case "UPC_E1_S2":	o1 = BARCODE_TYPE.UPC_E1_S2; break;
						case "UPC_E1_S5":	o1 = BARCODE_TYPE.UPC_E1_S5; break;
						case "UPC_S2":		o1 = BARCODE_TYPE.UPC_S2; break;
						case "UPC_S5":		o1 = BARCODE_TYPE.UPC_S5; break;
						case "CODABAR":		o1 = BARCODE_TYPE.CODABAR; break;
						case "STD2OF5":		o1 = BARCODE_TYPE.STD2OF5; break;
						case "INT2OF5":		o1 = BARCODE_TYPE.INT2OF5; break;
						case "CODE11":		o1 = BARCODE_TYPE.CODE11; break;	
						case "CODE128A":	o1 = BARCODE_TYPE.CODE128A; break;
						case "CODE128B":	o1 = BARCODE_TYPE.CODE128B; break;
						case "CODE128C":	o1 = BARCODE_TYPE.CODE128C; break;
						case "ISBN":		o1 = BARCODE_TYPE.ISBN; break;
						case "EAN128A":		o1 = BARCODE_TYPE.EAN128A; break;
						case "EAN128B":		o1 = BARCODE_TYPE.EAN128B; break;
						case "EAN128C":		o1 = BARCODE_TYPE.EAN128C; break;
						default:			o1 = BARCODE_TYPE.EAN128B; break;
					}		
					pi.SetValue(o, o1, null);
				}
				catch (Exception ex)
				{
				}
			}
		}

		void SetDynFont(Hashtable css, object o, ArrayList prop)
		{
		}

		void SetFontFamily(Hashtable css, object o, ArrayList prop)
		{
			if (prop.Count > 0)
			{
				try
				{
					PropertyInfo pi = o.GetType().GetProperty("Font");			
					Font font = (Font) pi.GetValue(o, null);			
					pi.SetValue(o, font, null);
				}
				catch (Exception ex)
				{}
			}
		}

		/// <summary>
		/// GetRelValue is given the parent, so a percentage is relative to the parent's font size.
		/// For example, 150% with a parent font of 10 gives 15. The family and style are kept. If
		/// the percentage cannot be resolved, the size becomes 0, and the Font constructor's
		/// ArgumentException is logged.
		/// </summary>
		void SetFontSize(Hashtable css, object o, ArrayList prop)
		{
			if (prop.Count > 0)
			{
				try
				{
					IElement el		= (IElement) o;
					IElement parent	= el.Parent;
					Font font		= el.Font;
					float f = (float)GetRelValue(parent, prop, "font-size");
					el.Font = new Font(font.FontFamily, f, font.Style);
				}
				catch (Exception ex)
				{LoggingService.Error(ex.Message);}
			}
		}
		
		/// <summary>
		/// new Font(font, style) replaces the whole style, so "italic" drops any bold and "normal"
		/// clears both. Any other value reassigns the current font unchanged.
		/// </summary>
		void SetFontStyle(Hashtable css, object o, ArrayList prop)
		{
			if (prop.Count > 0)
			{
				try
				{
					IElement el		= (IElement) o;
					Font font		= el.Font;
					Font nf			= font;
					string s = ((PropertyValue)prop[0]).Value;
					switch (s)
					{
						case "normal":
							nf = new Font(font, FontStyle.Regular); break;
						case "italic":
							nf = new Font(font, FontStyle.Italic); break;
					}
					el.Font = nf;
				}
				catch (Exception ex)
				{}
			}
		}
		
		/// <summary>
		/// As in SetFontStyle, "bold" replaces the whole style and so drops any italic. Values
		/// other than "normal" and "bold" leave the font as it is.
		/// </summary>
		void SetFontWeight(Hashtable css, object o, ArrayList prop)
		{
			if (prop.Count > 0)
			{
				try
				{
					IElement el		= (IElement) o;
					Font font		= el.Font;
					Font nf			= font;
					string s = ((PropertyValue)prop[0]).Value;
					switch (s)
					{
						case "normal":
							nf = new Font(font, FontStyle.Regular); break;
						case "bold":
							nf = new Font(font, FontStyle.Bold); break;
					}
					el.Font = nf;
				}
				catch (Exception ex)
				{}
			}
		}
	}
}
