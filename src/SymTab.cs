/*
 * A case-insensitive, scoped symbol table: keys are upper-cased on every access, and reads fall
 * back through a chain of parent tables that ends at one static global table. A table created with
 * a null parent links to the global one, so global values are visible from any table. Writes
 * through the indexer stay local, ChangeValue writes into an ancestor, and MoveSymtab re-parents
 * with a cycle check.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

using RalvaNex;
using RalvaNex.Exceptions;

using RalvaNex.Interfaces;
using RalvaNex.IO;

using RalvaNex.Logging;


namespace RalvaNex
{
	public sealed class SymTab : ISymTab
    {
        public static Assembly getAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }


        String mCreator = "???";
		String mName;
		Dictionary<string, Object> mSymbols;
		/// <summary>
		/// While CreateGlobal builds the global table, mGlobal is still null, so that table gets no
		/// parent; each CreateGlobal call also replaces REPORTC with an empty StringBuilder.
		/// </summary>
		static SymTab mGlobal = (SymTab)CreateGlobal();
		ISymTab mPrev;

		#region .ctor
		public SymTab(String n, ISymTab p)
		{
			mSymbols = new Dictionary<string, Object>();
			if (p == null && mGlobal != null)
			{
				mPrev = mGlobal;
			}
			else
			{
				mPrev = p;
			}
			mName = n;
		}

		#endregion

		public void Clear()
		{
			mSymbols.Clear();
		}

		public int Count
		{
			get { return mSymbols.Count; }
		}

		/// <summary>
		/// Lookups pass the upper-cased key up the chain, so t["custpath"] finds "CUSTPATH" in the
		/// global table; a key found in no table throws SymbolNotFoundException.
		/// </summary>
		public object this[String symN]
		{
			get
			{
				string sym = symN.ToUpper();
				if (mSymbols.ContainsKey(sym))
				{
					return mSymbols[sym];
				}
				else
				{
					if (mPrev != null)
					{
						return mPrev[sym];
					}
				}
				throw new SymbolNotFoundException(String.Format("unknown symbol: {0} \n{1}", sym, Environment.StackTrace));
			}
			set
			{
				lock (this)
				{
					string sym = symN.ToUpper();

					if (sym == "") { throw new Exception(String.Format("empty key value \n{0}", Environment.StackTrace)); }
					// Both branches store into this table only; a parent's entry with the same key
					// is shadowed, not changed.
					if (ContainsKey(sym))
					{
						mSymbols[sym] = value;
					}
					else
					{
						mSymbols.Add(sym, value);
					}
				}
			}
		}

		public bool ContainsKey(string symN)
		{
			string sym = symN.ToUpper();
			return Contains(sym, false);
		}

		/// <summary>
		/// Walks up from newPrev until it reaches the global table or a null or non-SymTab parent;
		/// meeting this table means the move would close a loop, so it throws. Passing this itself
		/// is ignored.
		/// </summary>
		public void MoveSymtab(ISymTab newPrev)
		{
			if (newPrev != this)
			{
				SymTab run = newPrev as SymTab;
				bool found = false;
				while (!found)
				{
					if (run == mGlobal || run == null)
					{
						found = true;
					}
					else if (run == this)
					{
						throw new Exceptions.CircleDetectionException("circle in " + mName);
					}
					else
					{
						run = run.mPrev as SymTab;
					}
				}
				mPrev = newPrev;
			}
		}

		public bool Contains(String symN, bool direct)
		{
			string sym = symN.ToUpper();
			if (mSymbols.ContainsKey(sym))
			{
				return true;
			}
			if (direct)
			{
				return false;
			}
			if (mPrev != null)
			{
				return mPrev.Contains(sym, direct);
			}
			return false;
		}

		public string Name
		{
			get { return mName; }
		}

		public string Creator
		{
			get { return mCreator; }
		}

		public ISymTab Prev
		{
			get { return mPrev; }
		}

		public Dictionary<String, Object> Symbols
		{
			get { return mSymbols; }
		}

		public void Remove(String symN)
		{
			string sym = symN.ToUpper();
			if (mSymbols.ContainsKey(sym))
			{
				mSymbols.Remove(sym);
			}
		}

		/// <summary>
		/// True when any table in the chain holds the key, even with a null value.
		/// </summary>
		public bool IsSet(String symN)
		{
			try
			{
				string sym = symN.ToUpper();
				object x = this[sym];
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Copies only this table's entries, skips keys starting with '$' and overwrites equal keys
		/// in r.
		/// </summary>
		public void TransferResults(ref Dictionary<string, object> r)
		{
			foreach (KeyValuePair<string, object> p in mSymbols)
			{
				if (p.Key[0] != '$')
				{
					r[p.Key] = p.Value;
				}
			}
		}

		/// <summary>
		/// Level 0 is this table, 1 its parent and 2 the grandparent; a chain shorter than level
		/// changes nothing, and a negative level searches by key instead. The key is stored whether
		/// or not it existed.
		/// </summary>
		public void ChangeValue(int level, string key, object val)
		{
			if (level < 0)
			{
				ChangeValue(key, val);
				return;
			}
			int l = 0;
			SymTab p = this;
			while (l != level)
			{
				l = l + 1;
				if (p.Prev == null)
				{
					return;
				}
				p = (SymTab)p.mPrev;
			}
			string sym = key.ToUpper();
			if (sym == "") { throw new Exception(String.Format("empty key value \n{0}", Environment.StackTrace)); }
			if (p.mSymbols.ContainsKey(sym))
			{
				p.mSymbols.Remove(sym);
			}
			p.mSymbols.Add(sym, val);
		}

		/// <summary>
		/// Overwrites the value in the nearest table already holding the key; when no table holds
		/// it, nothing is created.
		/// </summary>
		void ChangeValue(string key, object val)
		{
			SymTab p = this;
			string sym = key.ToUpper();
			while (true)
			{
				if (p.mSymbols.ContainsKey(sym))
				{
					break;
				}
				if (p.Prev == null)
				{
					return;
				}
				p = (SymTab)p.mPrev;
			}
			p[key] = val;
		}


		#region Debug and Logging

		public static ISymTab global
		{
			get { return mGlobal; }
		}

		public static ISymTab CreateGlobal()
		{
			if (mGlobal == null)
			{
				DateTime dt = DateTime.Now;
				mGlobal = new SymTab("Symtab $global -" + dt.ToShortTimeString(), null);
			}
			mGlobal["REPORTC"] = new StringBuilder();
			return mGlobal;
		}

		#region UnitTest Support
		public object WriteLine(String s)
		{
			return this[s];
		}
		#endregion


		public override String ToString()
		{
			int i = 0;
			SymTab run = this;
			StringBuilder sb = new StringBuilder(2048);
			sb.Append("-- this " + mName + " -------------\r\n");
			sb.AppendFormat("created at: {0}\r\n", mCreator);
			sb.AppendFormat("- - - - - - - - - - - - - - - - - - - - - - -\r\n");
			while (true)
			{
				List<string> l = new List<string>(run.mSymbols.Keys);
				l.Sort();
				foreach (String k in l)
				{
					sb.AppendFormat("{0,20} -> {1}\n", k, run[k]);
				}
				if (run.Prev == null)
				{
					break;
				}
				run = (SymTab)run.mPrev;
				i++;
				sb.Append("-- Prev " + i.ToString() + ": " + run.Name + " -------------\r\n");
				sb.AppendFormat("created at: {0}\r\n", run.Creator);
				sb.AppendFormat("- - - - - - - - - - - - - - - - - - - - - - -\r\n");
			}
			return sb.ToString();
		}

		#endregion string conversions
	}
}
