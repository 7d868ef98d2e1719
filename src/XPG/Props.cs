/*
 * Two small value holders: Props keeps an element's ID, class, name and type, with the first three
 * defaulting to "*" and type to empty. AttrDef keeps an attribute value plus a flag that says
 * whether one was ever assigned.
 */
using System;

using RalvaNex.Interfaces.XPG;

namespace RalvaNex.XPG
{
	internal sealed class Props : IProps
	{
        #region IProps Members
        string id = "*";
		string clazz = "*";
		string name = "*";
		string type = "";

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string ID
        {
			get { return id; }
			set { id = value; }
		}

		public string Class
		{
			get { return clazz; }
			set { clazz = value; }
		}

		public string Type
		{
			get { return type; }
			set { type = value; }
		}
        #endregion

		public override string ToString()
        {
			return string.Format("Props: ID='{0}' Class='{1}' Name='{2}' Type='{3}'", id, clazz, name, type);
		}
	}

	internal sealed class AttrDef
	{
		bool mDef;
		string mVal;

		public AttrDef()
		{
			mDef = false;
			mVal = "";
		}

		public bool IsDef
		{
			get { return mDef; }
			set
			{
				lock (this)
				{
					mDef = value;
				}
			}
		}

		/// <summary>
		/// Assigning any value, even an empty string, marks the attribute defined; the nested lock
		/// is re-entrant on the same thread.
		/// </summary>
		public string Val
		{
			get { return mVal; }
			set
			{
				lock (this)
				{
					mVal = value;
					IsDef = true;
				}
			}
		}
	}
}
