using System.IO;
using System.Xml;

namespace RalvaNex.XPG
{
	/// <summary>
	/// Reads an XPG layout from a stream into an XML document for the XmlParser.
	/// </summary>
	public class XmlScanner
	{
		XmlDocument mDoc;

		public XmlScanner(Stream s)
		{
			mDoc = new XmlDocument();
			mDoc.PreserveWhitespace = false;
			mDoc.Load(s);
		}

		public XmlElement Root
		{
			get { return mDoc.DocumentElement; }
		}
	}
}
