using System;
using System.Text;
using System.Xml;

using RalvaNex.Interfaces.XPG;
using RalvaNex.Logging;

namespace RalvaNex.XPG
{
	/// <summary>
	/// Walks an XPG layout: kbltprop goes to the PRTManager's setters, style to its style sheet,
	/// and every element tag to the layout engine, which builds the element tree under the page.
	/// </summary>
	public class XmlParser
	{
		XmlScanner mScanner;
		PRTManager mM;
		IPageLayoutEngine mLE;
		int mInternalId;

		public XmlParser(XmlScanner scanner)
		{
			mScanner = scanner;
		}

		public PRTManager M
		{
			get { return mM; }
			set { mM = value; }
		}

		public IPageLayoutEngine LE
		{
			get { return mLE; }
			set { mLE = value; }
		}

		public void Parse()
		{
			mInternalId = 0;
			ParseNode(mScanner.Root);
		}

		void ParseNode(XmlElement node)
		{
			switch (node.Name)
			{
				case "kbltprop":
					ParseKbltProp(node);
					return;
				case "style":
					if (node.HasAttribute("href"))
					{
						M.AddStyleRef(node.GetAttribute("href"));
					}
					else
					{
						M.AddStyle(node.InnerText);
					}
					return;
			}

			IElement ele = CreateElement(node);
			if (ele != null)
			{
				string text = OwnText(node);
				if (text.Length > 0)
				{
					ele.Text = text;
				}
				LE.PushParent(ele);
			}
			else if (node != mScanner.Root)
			{
				LoggingService.DebugFormatted6("XPG: unbekanntes Element '{0}'", node.Name);
			}
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child is XmlElement)
				{
					ParseNode((XmlElement)child);
				}
			}
			if (ele != null)
			{
				LE.PopParent();
			}
		}

		IElement CreateElement(XmlElement node)
		{
			Props p = new Props();
			p.Name = node.Name;
			// The style sheet caches computed styles by id, and the layout writes positions into
			// them, so every element without an id gets an internal one of its own.
			p.ID = node.HasAttribute("id") ? node.GetAttribute("id") : "#" + (++mInternalId);
			if (node.HasAttribute("class"))
			{
				p.Class = node.GetAttribute("class");
			}
			if (node.HasAttribute("type"))
			{
				p.Type = node.GetAttribute("type");
			}
			switch (node.Name)
			{
				case "page": return LE.CreatePage(p);
				case "box": return LE.CreateBox(p);
				case "label": return LE.CreateLabel(p);
				case "textbox": return LE.CreateTextbox(p);
				case "hr": return LE.CreateHR(p);
				case "vr": return LE.CreateVR(p);
				case "barcode": return LE.CreateBarcode(p);
				case "qrcode": return LE.CreateQRcode(p);
				case "image": return LE.CreateImage(p);
			}
			return null;
		}

		void ParseKbltProp(XmlElement node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				string val = child.InnerText.Trim();
				switch (child.Name)
				{
					case "printer": M.SetPrinter(val); break;
					case "paper-name": M.SetPaperName(val); break;
					case "paper-width": M.SetSizeW(val); break;
					case "paper-height": M.SetSizeH(val); break;
					case "paper-sheets": M.SetPaperSheets(val); break;
					case "paper-orient": M.SetPaperOrient(val); break;
					case "paper-gap": M.SetPaperGap(val); break;
				}
			}
		}

		static string OwnText(XmlElement node)
		{
			StringBuilder sb = new StringBuilder();
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child is XmlText || child is XmlCDataSection)
				{
					sb.Append(child.Value);
				}
			}
			return sb.ToString().Trim();
		}
	}
}
