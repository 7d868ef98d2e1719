/*
 * Prints one XPG layout string through a PRTManager, with this class serving as that manager's
 * page source. run calls print, which creates printer data, applies job defaults from the global
 * symbol table, lets parseXpg apply the layout, then sets paper size and copies and prints.
 * HasMorePages and NextPage hand back the same XPG string until mPrintCnt reaches zero, so the
 * count passed to the constructor sets how many pages are produced. Exceptions inside print are
 * logged and not rethrown.
 */
using System;
using RalvaNex.Interfaces;
using RalvaNex.Interfaces.Pattern.Print;
using RalvaNex.Logging;
using RalvaNex.IO;

namespace RalvaNex.Task
{
  public class PrintXpg : IPrintDataProvider
  {
    string mXPG = null;
    PRTManager mPM = null;
    string mUserKrzl = null;
    /// <summary>
    /// Pages still to be handed out; NextPage decrements it and HasMorePages tests it.
    /// </summary>
    int mPrintCnt = 1;

    public PrintXpg(string x, int c, string krzl) 
    {
      mXPG = x;
      mPrintCnt = c;
      mUserKrzl = krzl;
    }

    public void run()
    {
      print();
    }


    void print()
    {
      try
      {
        mPM = null;

        try
        {
          LoggingService.DebugFormatted6("load PrinterData");
      
          PrinterList.PrinterData pd = new PrinterList.PrinterData();
          LoggingService.DebugFormatted6("end PrinterData");

          mPM = new PRTManager(this, pd);
          mPM.Landscape = false;
          mPM.SheetPerPage = 1;
          // The start settings are the job's defaults; the layout's kbltprop overrides them.
          string[] keys = { SYM.SP_PRINTER, SYM.SPP_NAME, SYM.SPP_SHEETS, SYM.SPP_ORIENT, SYM.SPP_GAP };
          // Setter i must match key i in keys, so both arrays have to keep the same order and
          // length.
          Action<string>[] setters = { mPM.SetPrinter, mPM.SetPaperName, mPM.SetPaperSheets, mPM.SetPaperOrient, mPM.SetPaperGap };
          for (int i = 0; i < keys.Length; i++)
          {
            // Keys absent from the global table leave the PRTManager's own defaults in place.
            if (SymTab.global.ContainsKey(keys[i]))
            {
              setters[i](SymTab.global[keys[i]].ToString());
            }
          }

          mPM.parseXpg(mXPG);

          short copies = 1;
          // A COPIES value that Convert.ToInt16 cannot turn into a short throws, which the catch
          // below logs, and nothing is printed.
          if (SymTab.global.ContainsKey("COPIES"))
          {
            copies = Convert.ToInt16(SymTab.global["COPIES"]);
          }
          
          LoggingService.DebugFormatted4("PaperSize.Name       : {0}", pd.Name);
          LoggingService.DebugFormatted4("PaperSize.PaperSizeW : {0}", pd.PaperSizeW);
          LoggingService.DebugFormatted4("PaperSize.PaperSizeH : {0}", pd.PaperSizeH);
          LoggingService.DebugFormatted4("PaperSize.Orientation: {0}", (mPM.Landscape ? "landscape" : "portrait"));
          LoggingService.DebugFormatted4("PaperSize.Copies     : {0}", copies);
          // Built from pd's name and size as read after parseXpg has run.
          mPM.PaperSize = new System.Drawing.Printing.PaperSize(pd.Name, pd.PaperSizeW, pd.PaperSizeH);

          mPM.InitPrint();
          
          mPM.Copies = copies;
          mPM.Print();
        }
        catch (Exception ex)
        {
          LoggingService.ErrorFormatted("ARTPrintHelper:{0}", ex.Message);
          LoggingService.DebugFormatted6("StackTrace:{0}", ex.StackTrace);
        }

      }
      catch
      {
      }
    }

    #region IPrintDataProvider Members

    public bool HasMorePages
    {
      get 
      {
        // With a count of 2 this is true twice: NextPage lowers it to 1, then 0, then it turns
        // false. A count of 0 or less yields no pages.
        return mPrintCnt > 0; 
      }
    }
    
    public  bool   BeginPrint()
    {
      return false;
    }
    
    public  string NextPage()
    {
      mPrintCnt--;
      return (mXPG);
    }
    
    public  bool   EndPrint()
    {
      return false;
    }

    #endregion
  }




}
