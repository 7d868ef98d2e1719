using System;
using RalvaNex.Logging;
using RalvaNex.IO;
using RalvaNex.Exceptions;
using System.Drawing;
using System.Drawing.Imaging;

namespace RalvaNex.Interfaces.XPG
{
	/// <summary>
	/// PCP constants
	/// </summary>
	public sealed class PCP
	{
		// size
		/// <summary>
		/// Breite
		/// </summary>
		public const string WIDTH = "width";
		/// <summary>
		/// Höhe
		/// </summary>
		public const string HEIGHT = "height";

		/// <summary>
		/// Zeilenabstand
		/// </summary>
		public const string TOP = "top";
		/// <summary>
		/// Spaltenabstand
		/// </summary>
		public const string LEFT = "left";
		/// <summary>
		/// Zeilenabstand
		/// </summary>
		public const string BOTTOM = "bottom";
		/// <summary>
		/// Spaltenabstand
		/// </summary>
		public const string RIGHT = "right";

		/// <summary>
		/// horizontaler versatz
		/// </summary>
		public const string OFFSET_X = "offset-x";
		/// <summary>
		/// vertikaler versatz
		/// </summary>
		public const string OFFSET_Y = "offset-y";

		/// <summary>
		/// Rand
		/// </summary>
		public const string BORDER = "border";
		/// <summary>
		/// Randgröße
		/// </summary>
		public const string BORDERSIZE = "border-size";
		/// <summary>
		/// Randstil
		/// </summary>
		public const string BORDERSTYLE = "border-style";

		/// <summary>
		/// Hintergrundfarbe
		/// </summary>
		public const string BKGNDCOLOR = "background-color";
		/// <summary>
		/// Hintergrundbild
		/// </summary>
		public const string BKGNDIMAGE = "background-image";
		/// <summary>
		/// Hintergrundschicht
		/// </summary>
		public const string BKGNDLAYOUT = "background-layout";
		/// <summary>
		/// Hintergrundposition
		/// </summary>
		public const string BKGNDPOS = "background-position";
		/// <summary>
		/// Hintergrundschicht
		/// </summary>
		public const string BKGND = "background";

		/// <summary>
		/// Bild
		/// </summary>
		public const string IMAGE = "image";
		/// <summary>
		/// Bildposition
		/// </summary>
		public const string IMAGEPOS = "image-position";
		/// <summary>
		/// Bildposition
		/// </summary>
		public const string IMAGEVPOS = "image-vertical-position";
		/// <summary>
		/// Bild-Text-Beziehung
		/// </summary>
		public const string IMAGERELATION = "image-text-relation";
		/// <summary>
		/// Orientierung
		/// </summary>
		public const string ORIENT = "orientation";
		/// <summary>
		/// Ausrichtung
		/// </summary>
		public const string ALIGN = "align";
		/// <summary>
		/// Ausrichtung horizontal
		/// </summary>
		public const string TEXTALIGN = "text-align";
		/// <summary>
		/// Ausrichtung
		/// </summary>
		public const string VERTICALALIGN = "vertical-align";

		/// <summary>
		/// Fonteigenschaften
		/// </summary>
		public const string FONT = "font";				// font descriptor

		/// <summary>
		/// Font für Text
		/// </summary>
		public const string FONTFAMILY = "font-family";	// font family
		/// <summary>
		/// Font Size für Text
		/// </summary>
		public const string FONTSIZE = "font-size";		// font size
		/// <summary>
		/// Fontgewicht für Text
		/// </summary>
		public const string FONTWEIGHT = "font-weight";	// font weight	
		/// <summary>
		/// Fontstyle für Text
		/// </summary>
		public const string FONTSTYLE = "font-style";		// font style
		/// <summary>
		/// Fontfarbe für Text
		/// </summary>
		public const string FONTCOLOR = "color";
		/// <summary>
		/// Dynamischer Fontgröße für Text
		/// </summary>
		public const string FONTDYN = "font-dyn-size";

		/// <summary>
		/// Margin
		/// </summary>
		public const string MARGIN = "margin";
		/// <summary>
		/// MarginTop
		/// </summary>
		public const string MARGINTOP = "margin-top";
		/// <summary>
		/// MarginRight
		/// </summary>
		public const string MARGINRIGHT = "margin-right";
		/// <summary>
		/// MarginBottom
		/// </summary>
		public const string MARGINBOTTOM = "margin-bottom";
		/// <summary>
		/// MarginLeft
		/// </summary>
		public const string MARGINLEFT = "margin-left";

		/// <summary>
		/// Both font-orientation and font-rotation exist as separate keys.
		/// </summary>
		public const string FONTORIENT = "font-orientation";
		public const string FONTROTATION = "font-rotation";

		/// <summary>
		/// Label
		/// </summary>
		public const string LABEL = "label";
		/// <summary>
		/// Wert
		/// </summary>
		public const string VALUE = "value";
		/// <summary>
		/// Title
		/// </summary>
		public const string TITLE = "title";

		/// <summary>
		/// Typ des Barcodes
		/// </summary>
		public const string BCTYPE = "barcode-type";
		/// <summary>
		/// Der Barcode-Text
		/// </summary>
		public const string BARCODE = "barcode";
		/// <summary>
		/// dpi des Barcodes
		/// </summary>
		public const string BCDPI = "barcode-dpi";
		/// <summary>
		/// dpix des Barcodes
		/// </summary>
		public const string BCDPIX = "barcode-dpi-x";
		/// <summary>
		/// dpiy des Barcodes
		/// </summary>
		public const string BCDPIY = "barcode-dpi-y";
		/// <summary>
		/// Parameter für spezielle Barcodes
		/// </summary>
		public const string BCSPEC = "barcode-spec";
		/// <summary>
		/// Skalierungsfaktor
		/// </summary>
		public const string BCSCALE = "barcode-scale";
		/// <summary>
		/// Balkenbreite
		/// </summary>
		public const string BCWIDTH = "barcode-bar-width";
		/// <summary>
		/// QR-Code-Text
		/// </summary>
		public const string QRCODE = "qrcode";
		/// <summary>
		/// Encoding
		/// </summary>
		public const string ENCODING="encoding";
		/// <summary>
		/// Version
		/// </summary>
		public const string VERSION="version";
		/// <summary>
		/// Scala
		/// </summary>
		public const string SCALE="scale";
		/// <summary>		
		/// Correction level 
		/// </summary>
		public const string CORRLEVEL = "correctionlevel";

		/// <summary>
		/// Visibility
		/// </summary>
		public const string VISIBLE = "visibility";
		/// <summary>
		/// Reference
		/// </summary>
		public const string HREF = "href";
		/// <summary>
		/// Internal reference beginns with '#'
		/// </summary>
		public const string INTERNAL = "#id";
	}	// PCP

	/// <summary>
	/// PCP Wertkonstanten
	/// </summary>
	public sealed class PVC
	{
		/// <summary>
		/// wahr
		/// </summary>
		public const string TRUE = "true";
		/// <summary>
		/// falsch
		/// </summary>
		public const string FALSE = "false";
		/// <summary>
		/// unbestimmt
		/// </summary>
		public const string INDETERMINATE = "indeterminate";
		/// <summary>
		/// senkrecht
		/// </summary>
		public const string VERT = "vertical";
		/// <summary>
		/// waagrecht
		/// </summary>
		public const string HORIZ = "horizontal";
		/// <summary>
		/// ARC
		/// </summary>
		public const string ARC = "arc";
		/// <summary>
		/// Rotationsrichtung für Text
		/// </summary>
		public const string ROTATION = "rotation";
		/// <summary>
		/// Recycle
		/// </summary>
		public const string CYCLE = "cycle";

		// order
		/// <summary>
		/// oben
		/// </summary>
		public const string TOP = "top";
		/// <summary>
		/// links
		/// </summary>
		public const string LEFT = "left";
		/// <summary>
		/// rechts
		/// </summary>
		public const string RIGHT = "right";
		/// <summary>
		/// unten
		/// </summary>
		public const string BOTTOM = "bottom";
		/// <summary>
		/// mitte
		/// </summary>
		public const string CENTER = "center";
		/// <summary>
		/// Justifizieren
		/// </summary>
		public const string JUSTIFY = "justify";
		/// <summary>
		/// keine
		/// </summary>
		public const string NONE = "none";
		/// <summary>
		/// mittig
		/// </summary>
		public const string MIDDLE = "middle";
		/// <summary>
		/// verstecken
		/// </summary>
		public const string HIDDEN = "hidden";
		/// <summary>
		/// sichtbar
		/// </summary>
		public const string VISIBLE = "visible";
		/// <summary>
		/// normal
		/// </summary>
		public const string NORMAL = "normal";
		/// <summary>
		/// fett
		/// </summary>
		public const string BOLD = "bold";
		/// <summary>
		/// italic
		/// </summary>
		public const string ITALIC = "italic";

		/// <summary>
		/// Fontsize: xx-small
		/// </summary>
		public const string XXSMALL = "xx-small";
		/// <summary>
		/// Fontsize: x-small
		/// </summary>
		public const string XSMALL = "x-small";
		/// <summary>
		/// Fontsize: small
		/// </summary>
		public const string SMALL = "small";
		/// <summary>
		/// Fontsize: medium
		/// </summary>
		public const string MEDIUM = "medium";
		/// <summary>
		/// Fontsize: large
		/// </summary>
		public const string LARGE = "large";
		/// <summary>
		/// Fontsize: x-large
		/// </summary>
		public const string XLARGE = "x-large";
		/// <summary>
		/// Fontsize: xx-large
		/// </summary>
		public const string XXLARGE = "xx-large";
		/// <summary>
		/// Fontsize: larger
		/// </summary>
		public const string LARGER = "larger";
		/// <summary>
		/// Fontsize: smaller
		/// </summary>
		public const string SMALLER = "smaller";
	}	// PVC

}
