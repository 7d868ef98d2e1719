/*
 * Keeps an in-memory table of logical printers keyed by name, each a PrinterData record for one
 * system printer with one paper size plus layout settings. Load rebuilds the table from the
 * printers installed on the machine, one entry per printer and paper size, while _PrinterList only
 * logs the same data and leaves the table alone. Every PrinterData setter locks its record and
 * marks it dirty; adding or removing entries marks the list dirty, and only Clear resets the list
 * flag. A single instance is reached through I.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using RalvaNex.Logging;
using RalvaNex.Interfaces;

namespace RalvaNex
{
    public class PrinterList : IPrinterList
    {
        /// <summary>
        /// Settings record whose setters each lock the record and then set IsDirty, while getters
        /// read without locking. The IsDirty setter locks again inside those setters, which works
        /// because C# monitors are re-entrant for the thread that holds them.
        /// </summary>
        public class PrinterData : IPrinterData
        {
            private string mName;
            private string mSysName;
            private bool mDirty;
            private bool mActive;
            private bool mDefPrinter;
            /// <summary>
            /// Load fills these from System.Drawing.Printing.PaperSize: the RawKind, and width and
            /// height in hundredths of an inch.
            /// </summary>
            private int mPaperSizeRaw;
            private int mPaperSizeW;
            private int mPaperSizeH;
            private string mPaperSizeN;
            private string mComment;
            private int mXpgPerSheet;
            private bool mLandscape;
            private float mGap;
            private bool mPrintToFile;
            private int mTimeoutMinutes;

            public PrinterData( )
            {
            }

            public string Name
            {
                get
                {
                    return mName;
                }
                set
                {
                    lock (this)
                    {
                        mName = value;
                        IsDirty = true;
                    }
                }
            }

            public string SysName
            {
                get
                {
                    return mSysName;
                }
                set
                {
                    lock (this)
                    {
                        mSysName = value;
                        IsDirty = true;
                    }
                }
            }
            public bool Active
            {
                get
                {
                    return mActive;
                }
                set
                {
                    lock (this)
                    {
                        mActive = value;
                        IsDirty = true;
                    }
                }
            }

            public int TimeoutMinutes
            {
                get
                {
                    return mTimeoutMinutes;
                }
                set
                {
                    lock (this)
                    {
                        mTimeoutMinutes = value;
                        IsDirty = true;
                    }
                }
            }

            public bool PrintToFile
            {
                get
                {
                    return mPrintToFile;
                }
                set
                {
                    lock (this)
                    {
                        mPrintToFile = value;
                        IsDirty = true;
                    }
                }
            }

            /// <summary>
            /// Unlike the other setters this one only stores the flag, so writing false clears it
            /// until the next property change sets it again.
            /// </summary>
            public bool IsDirty
            {
                get
                {
                    return mDirty;
                }
                set
                {
                    lock (this)
                    {
                        mDirty = value;
                    }
                }
            }

            public bool DefPrinter
            {
                get
                {
                    return mDefPrinter;
                }
                set
                {
                    lock (this)
                    {
                        mDefPrinter = value;
                        IsDirty = true;
                    }
                }
            }

            public bool Landscape
            {

                get
                {
                    return mLandscape;
                }
                set
                {
                    lock (this)
                    {
                        mLandscape = value;
                        IsDirty = true;
                    }
                }
            }

            public float Gap
            {

                get
                {
                    return mGap;
                }
                set
                {
                    lock (this)
                    {
                        mGap = value;
                        IsDirty = true;
                    }
                }
            }

            public int XpgPerSheet
            {
                get
                {
                    return mXpgPerSheet;
                }
                set
                {
                    lock (this)
                    {
                        mXpgPerSheet = value;
                        IsDirty = true;
                    }
                }
            }


            public int PaperSizeRaw
            {
                get
                {
                    return mPaperSizeRaw;
                }
                set
                {
                    lock (this)
                    {
                        mPaperSizeRaw = value;
                        IsDirty = true;
                    }
                }
            }

            public int PaperSizeW
            {
                get
                {
                    return mPaperSizeW;
                }
                set
                {
                    lock (this)
                    {
                        mPaperSizeW = value;
                        IsDirty = true;
                    }
                }
            }

            public int PaperSizeH
            {
                get
                {
                    return mPaperSizeH;
                }
                set
                {
                    lock (this)
                    {
                        mPaperSizeH = value;
                        IsDirty = true;
                    }
                }
            }

            public string PaperSizeN
            {
                get
                {
                    return mPaperSizeN;
                }
                set
                {
                    lock (this)
                    {
                        mPaperSizeN = value;
                        IsDirty = true;
                    }
                }
            }

            public string Comment
            {
                get
                {
                    return mComment;
                }
                set
                {
                    lock (this)
                    {
                        mComment = value;
                        IsDirty = true;
                    }
                }
            }
        } // of class PrinterData

        /// <summary>
        /// Keyed by the logical name: Load uses SysName(RawKind), CreatePrinterData uses the name
        /// the caller passes.
        /// </summary>
        private Dictionary<string, PrinterData> mPrinter;
        /// <summary>
        /// Set by the constructor, Remove and CreatePrinterData, cleared only by Clear; Load leaves
        /// it as it is.
        /// </summary>
        private bool mDirty;

        private static PrinterList gInstance;
        /// <summary>
        /// Lazily created without locking, like the MelvoVan singleton.
        /// </summary>
        public static PrinterList I
        {
            get
            {
                if (gInstance == null)
                {
                    gInstance = new PrinterList();
                }
                return gInstance;
            }
        }


        /// <summary>
        /// The list starts dirty even though its table is empty.
        /// </summary>
        private PrinterList()
        {
            mPrinter = new Dictionary<string, PrinterData>();

            IsDirty = true;
        }

        /// <summary>
        /// Plain dictionary lookup, so an unknown name throws KeyNotFoundException rather than
        /// returning null.
        /// </summary>
        public IPrinterData this[string prtName]
        {
            get
            {
                return mPrinter[prtName];
            }
        }

        /// <summary>
        /// Unknown names are ignored and leave the dirty flag unchanged.
        /// </summary>
        public void Remove(string prtName)
        {
            if (mPrinter.ContainsKey(prtName))
            {
                mPrinter.Remove(prtName);
                IsDirty = true;
            }
        }

        /// <summary>
        /// Returns whichever key the dictionary enumerates first, or an empty string when the table
        /// is empty. Dictionary enumeration order is not specified, so this need not be the first
        /// entry added.
        /// </summary>
        public string GetFirstPrinterName()
        {
            foreach (var pn in mPrinter.Keys)
            {
                return pn;
            }
            return "";
        }
        /// <summary>
        /// Returns a new list of the keys, so callers can change it without touching the table.
        /// </summary>
        public List<string> GetPrinterNames()
        {
            return new List<string>(mPrinter.Keys);
        }

        /// <summary>
        /// Names must be unique and an existing one throws ArgumentException. The record is stored
        /// under prtName and then gets the same Name, so key and Name start out equal, and the Name
        /// setter already marks the record dirty.
        /// </summary>
        public IPrinterData CreatePrinterData(string prtName)
        {
            if (mPrinter.ContainsKey(prtName))
            {
                throw new ArgumentException("Drucker '" + prtName + "' ist schon vorhanden");
            }

            var ret = new PrinterData();
            mPrinter[prtName] = ret;
            ret.Name = prtName;

            IsDirty = true;
            return ret;
        }

        private bool IsDirty
        {
            get
            {
                return mDirty;
            }

            set
            {
                lock (this)
                {
                    mDirty = value;
                }
            }
        }

        public int Count
        {
            get
            {
                return mPrinter.Count;
            }

        }

        /// <summary>
        /// Empties the table and also clears the list's dirty flag, both under the lock.
        /// </summary>
        public void Clear()
        {
            lock (this)
            {
                mPrinter.Clear();
                mDirty = false;
            }
        }

        /**
         *   kompl. Liste der Drucker.
         */
        public void _PrinterList()
        {
            string printerName;
            PrintDocument doc = new PrintDocument();
            printerName = doc.PrinterSettings.PrinterName;
            // Writes each installed printer and all its paper sizes to the info log without
            // reading or changing the table. Height and width are in hundredths of an inch, so A4
            // shows as 1169 by 827.
            foreach (string lk in PrinterSettings.InstalledPrinters)
            {

                LoggingService.Info("===================================================");
                LoggingService.InfoFormatted("Drucker : '{0}'", lk);
                LoggingService.Info("---------------------------------------------------");
                // A separate PrintDocument per printer, because PaperSizes reflects whatever
                // PrinterName is set on that settings object.
                PrintDocument doc2 = new PrintDocument();
                doc2.PrinterSettings.PrinterName = lk;
                foreach (PaperSize pz in doc2.PrinterSettings.PaperSizes)
                {
                    LoggingService.InfoFormatted("Papier-Typ  : '{0}'", pz.Kind);

                    LoggingService.InfoFormatted("Papier-Name : '{0}'", pz.PaperName);
                    LoggingService.InfoFormatted("Papier-Raw  : '{0}'", pz.RawKind);
                    LoggingService.InfoFormatted("Papier-H    : '{0}'", pz.Height);
                    LoggingService.InfoFormatted("Papier-W    : '{0}'", pz.Width);
                    LoggingService.Info("");
                }
            }
        }

        public void Load(PrinterData pd)
        {
            try
            {
                string paperSize = string.Format("{0}({1})", pd.SysName, pd.PaperSizeRaw);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds the table from scratch: each paper size of each installed printer becomes one
        /// entry named printer(RawKind), so printer P1 with raw kind 9 becomes P1(9).
        /// </summary>
        public void Load()
        {
            // The dictionary is cleared directly, so entries added through CreatePrinterData are
            // lost and the list's dirty flag keeps its value.
            mPrinter.Clear();
            string printerName;
            PrintDocument doc = new PrintDocument();
            printerName = doc.PrinterSettings.PrinterName;
            foreach (string lk in PrinterSettings.InstalledPrinters)
            {
                LoggingService.DebugFormatted7("Drucker : {0}", lk);
                PrintDocument doc2 = new PrintDocument();
                doc2.PrinterSettings.PrinterName = lk;
                foreach (PaperSize pz in doc2.PrinterSettings.PaperSizes)
                {

                    // Only the system name and paper data come from the driver; every other field
                    // gets a fixed value. Each setter marks the record dirty, so every loaded
                    // entry starts dirty.
                    PrinterData pd = new PrinterData();
                    pd.Name = string.Format("{0}({1})", lk, pz.RawKind);
                    pd.Active = true;
                    pd.DefPrinter = false;
                    pd.SysName = lk;
                    pd.PaperSizeRaw = pz.RawKind;
                    pd.PaperSizeH = pz.Height;
                    pd.PaperSizeW = pz.Width;
                    pd.PaperSizeN = pz.PaperName;
                    pd.Comment = "";
                    pd.XpgPerSheet = 1;
                    pd.Landscape = false;
                    pd.Gap = 10;
                    pd.PrintToFile = false;
                    pd.TimeoutMinutes = 5000;

                    LoggingService.DebugFormatted7("Logisch : {0} - {1}", pd.Name, pz.PaperName);

                    // Indexer assignment instead of Add: if one printer reports two paper sizes
                    // with the same RawKind, only the later one is kept and nothing throws.
                    mPrinter[pd.Name] = pd;
                }
            }
        }

        public void Save()
        {

        }

        /// <summary>
        /// Copies the paper size whose RawKind matches onto pd, using the printer's first paper
        /// size as a fallback. With sizes A4(9) and Letter(1) and rawKind 1, the first pass stores
        /// A4 because PaperSizeN is still empty, and the second matches, stores Letter and stops.
        /// With rawKind 70, A4 stays. With no paper sizes PaperSizeN stays empty and height and
        /// width keep their old values.
        /// </summary>
        private void getPaperSizeDims(string sysname, int rawKind, IPrinterData pd)
        {
            pd.PaperSizeN = "";
            PrintDocument doc2 = new PrintDocument();
            doc2.PrinterSettings.PrinterName = sysname;
            foreach (PaperSize pz in doc2.PrinterSettings.PaperSizes)
            {
                if (pz.RawKind == rawKind)
                {
                    pd.PaperSizeH = pz.Height;
                    pd.PaperSizeW = pz.Width;
                    pd.PaperSizeN = pz.PaperName;
                    break;
                }
                if (pd.PaperSizeN == "")
                {
                    pd.PaperSizeH = pz.Height;
                    pd.PaperSizeW = pz.Width;
                    pd.PaperSizeN = pz.PaperName;
                }
            }
        }

    }
}
