using System.Collections;
using System.Windows.Forms;


namespace RalvaNex
{
	/// <summary>
	/// Summary description for Viewer.
	/// </summary>
	public class Viewer
	{
		/// <summary>
		/// The table passed in is not used.
		/// </summary>
		public Viewer(Hashtable pHT)
		{
		}
	}
}
