/*
 * Holds a paper size as a name, width and height, all set once by the constructor.
 */
namespace RalvaNex.Elements
{
	using System.Drawing.Printing;
	using Microsoft.Win32;
	using System.Security.Permissions;

	using RalvaNex.Interfaces.XPG;
	using RalvaNex.Logging;

	/// <summary>
	/// Summary description for PaperDim.
	/// </summary>
	public class PaperDim
	{
		private string mName;
		private float mWidth;
		private float mHeight;

		/// <summary>
		/// Stores the values as given, with no check for a null name or for zero or negative sizes.
		/// </summary>
		public PaperDim(string n, float w, float h)
		{
			mName = n;
			mWidth = w;
			mHeight = h;
		}
	}
}
