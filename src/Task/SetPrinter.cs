/*
 * Base task that reads printer settings from an incoming symbol table and supplies layout XPG
 * text. runTask wraps the data in a new SymTab named "Printer", then copies PRTLAYOUT and PRINTTO
 * into mLayout and mPrinter. GetXPG loads the file named by mLayout through the server file
 * lookup, or builds an error page when the lookup returns an empty string. The article helpers and
 * Resolver are virtual and return fixed neutral values here. The static printer-name helpers all
 * return STANDARD.
 */
using System.Text;
using RalvaNex.Interfaces;
using RalvaNex.IO;

namespace RalvaNex.Task
{
  public class  SetPrinter : ITask
  {
    protected ISymTab  mSymTab    = null;
    protected string   mArtNr     = null;
    protected string   mEinh      = null;
    protected string   mLayout    = "";
    protected string   mPrinter   = "";

    protected double   mMge       = 1;
    protected int      mPrintCnt  = 1;
    public SetPrinter()
    {
    }

    #region ITask-Implementation
    public virtual string Name
    {
      get
      {
        return "SetPrinter";
      }
    }

    public ISymTab    SymTab
    {
      get
      {
        return mSymTab;
      }
    }
    
    public virtual object runTask(ISymTab data)
    {
      // Each call replaces mSymTab, and the SymTab property then returns this new table.
      mSymTab     = new RalvaNex.SymTab("Printer", data);
      
      // Any exception from the lookup or ToString is swallowed, so mLayout keeps its previous
      // value.
      try { mLayout  = SymTab["PRTLAYOUT"].ToString(); }
      catch { }

      try { mPrinter = SymTab["PRINTTO"].ToString(); }
      catch { }

      return true;
    }
    #endregion

    protected virtual string   GetArtikelAttr(string attr)
    {
      return "";
    }

    protected virtual double   ArtGewFak()
    {
      return 0;
    }

    protected virtual string   GetArtGew(int dp)
    {
      // Returns dp+1 zeros, e.g. dp=2 gives "000". A dp of -1 gives an empty string, while a dp
      // above 5 or below -1 throws.
      return "000000".Substring(0, dp+1);
    }

    protected virtual string   GetArtGewRaw(int dp)
    {
      // Formats zero with dp decimals, e.g. dp=2 builds "{0:F2}" and yields 0.00 in the current
      // culture.
      return string.Format("{0:F" + dp + "}", 0.0);
    }


    #region XPG-Handling
    protected string GetXPG()
    {
      string   l = FileIO.GetServerFile(mLayout);
      // An empty result from the server lookup means no layout file, and an error page naming
      // mLayout is returned instead.
      if(l == "")
      {
        StringBuilder    xpg = new StringBuilder();

        xpg.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
        xpg.AppendLine("<!-- DOCTYPE pncxpg SYSTEM \"../system/pub/dtd/pncxpg.dtd\" -->");
        xpg.AppendLine("<kbltxpg>");
        xpg.AppendLine("  <style href=\"/css/nve.css\" />");
        xpg.AppendLine("  <page id=\"pg\">");
        xpg.AppendLine("    <box class=\"vb\">");
        xpg.AppendLine("      <label class=\"fs20\">ERROR:</label>");
        xpg.AppendLine("      <label class=\"fs15\">Die Layout-Datei kann nicht geladen werden!</label>");
        xpg.AppendFormat("      <label class=\"fs15\">{0}</label>", mLayout);
        xpg.AppendLine("    </box>");
        xpg.AppendLine("  </page>");
        xpg.AppendLine("</kbltxpg>");

        return xpg.ToString();
      }
      return FileIO.ReadTextFile(l);
    }

    /// <summary>
    /// Returns the XPG text unchanged at this level.
    /// </summary>
    protected virtual string   Resolver(ref string xpg)
    {
      return xpg;
    }


    
    public int PrintCnt
    {
      get
      {
        return mPrintCnt;
      }
      set
      {
        mPrintCnt = value;
      }
    }

    public static string LayoutPrinter(RalvaNex.Interfaces.ISymTab s)
    {
      return StdPrinter(s);
    }
    
    public static string LabelPrinter(RalvaNex.Interfaces.ISymTab s)
    {
      return StdPrinter(s);
    }

    public static string NVEPrinter(RalvaNex.Interfaces.ISymTab s)
    {
      return StdPrinter(s);
    }

    public static string StdPrinter(RalvaNex.Interfaces.ISymTab s)
    {
      return "STANDARD";
    }
    #endregion
  }
}
