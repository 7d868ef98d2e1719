/*
 * Lazily creates one instance that fills a global symbol table with version, host, path and paper
 * settings from the running assembly and the application config, then prints one label layout.
 * PrintLabel runs Init when mInitialized is false and resolves the layout file named by LAYOUT. It
 * reloads the installed-printer list unless the layout turns that off, then hands the file text,
 * sheet count and print sign to PrintXpg. PrintLabel reads LAYOUT, SHEETS, PRINTSIGN and SYSPATH
 * from SymTab.global, falling back to one sheet and the sign MM.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using RalvaNex;
using RalvaNex.IO;
using RalvaNex.Interfaces;
using RalvaNex.Logging;
using RalvaNex.Task;

namespace MelvoVan
{
    class MelvoVan
    {

        private static MelvoVan gInstance;
        /// <summary>
        /// Table returned by SymTab.CreateGlobal in Init; every setting Init computes is written
        /// here.
        /// </summary>
        private ISymTab mGlobal;
        /// <summary>
        /// PrintLabel checks this flag to decide whether Init must run first.
        /// </summary>
        private bool mInitialized;

        public static MelvoVan I
        {
            get
            {
                if (gInstance == null)
                {
                    gInstance = new MelvoVan();

                }
                return gInstance;
            }
        }

        private MelvoVan()
        {
            mInitialized = false;
        }

        ~MelvoVan()
        {

        }

        /// <summary>
        /// Writes every key unconditionally except CUSTPATH and SYSPATH, so running it again resets
        /// all other keys to config or default values.
        /// </summary>
        private void Init()
        {
            mGlobal = SymTab.CreateGlobal();
            var hostAssem = System.Reflection.Assembly.GetExecutingAssembly();
            var vers = hostAssem.GetName().Version;
            var AvBasePath = Path.GetDirectoryName(hostAssem.Location);
            mGlobal["SYSLANG"] = "de";
            mGlobal["BUILDVERSION"] = string.Format("{0}.{1} Build {2}", vers.Major, vers.Minor, vers.Build);
            mGlobal["RAWVERSION"] = hostAssem.GetName().Version.ToString();
            mGlobal["DOMAIN"] = Environment.MachineName;
            mGlobal["EXEPATH"] = AvBasePath;

            // Strips the build output folder from the exe directory. If "Release" is found past
            // index 1 (case-sensitive), the last 12 characters are dropped, otherwise the last 4.
            // For example C:\app\bin\Release loses \bin\Release and C:\app\bin loses \bin, both
            // giving C:\app. Remove throws if the directory is shorter than the count.
            if (AvBasePath.LastIndexOf("Release") > 1)
            {
                AvBasePath = AvBasePath.Remove(AvBasePath.Length - 12);
            }
            else
            {
                AvBasePath = AvBasePath.Remove(AvBasePath.Length - 4);
            }

            mGlobal["BASEPATH"] = AvBasePath;
            // A base-path setting longer than one character replaces the derived BASEPATH. It is
            // applied before CUSTPATH and SYSPATH get their defaults, so those default folders are
            // built from it.
            var cmdBasePath = System.Configuration.ConfigurationManager.AppSettings.Get("base-path");
            if (cmdBasePath != null && cmdBasePath.Length > 1)
            {
                mGlobal["BASEPATH"] = cmdBasePath;
            }
            // Paths given on the command line (-c, -s) are kept.
            if (!mGlobal.ContainsKey("CUSTPATH")) mGlobal["CUSTPATH"] = mGlobal["BASEPATH"] + @"\prtcust";
            if (!mGlobal.ContainsKey("SYSPATH")) mGlobal["SYSPATH"] = mGlobal["BASEPATH"] + @"\prtsys";
            // NTDOM, Hostname, DOMAIN and USERNAME all come from the machine name; no user account
            // is read.
            mGlobal["NTDOM"] = Environment.MachineName;
            mGlobal["Hostname"] = Environment.MachineName;
            mGlobal["USERNAME"] = "System:" + Environment.MachineName;
            mGlobal["USERKRZL"] = "EVTERIA";
            mGlobal["PRODUCT"] = "Kobalt-C PrintSpooler";

            LoggingService.InfoFormatted("Hostname: {0}", mGlobal["Hostname"]);
            LoggingService.InfoFormatted("Version : {0}", mGlobal["BUILDVERSION"]);
            LoggingService.InfoFormatted("Host    : {0}", mGlobal["DOMAIN"]);
            LoggingService.InfoFormatted("Base    : {0}", mGlobal["BASEPATH"]);
            // Each printer or paper setting is taken from the config only when it has more than
            // one character, otherwise a default is stored. paper-sheets and paper-gap only need
            // one character, so a one-digit value such as 3 is kept.
            var pwName = System.Configuration.ConfigurationManager.AppSettings.Get("printer");
            if (pwName != null && pwName.Length > 1)
            {
                mGlobal["printer"] = pwName;
            }
            else
            {
                mGlobal["printer"] = "not defined!";
            }

            pwName = System.Configuration.ConfigurationManager.AppSettings.Get("paper-name");
            if (pwName != null && pwName.Length > 1)
            {
                mGlobal["paper-name"] = pwName;
            }
            else
            {
                mGlobal["paper-name"] = "A4";
            }

            pwName = System.Configuration.ConfigurationManager.AppSettings.Get("paper-sheets");
            if (pwName != null && pwName.Length > 0)
            {
                // Convert.ToInt32 throws FormatException on non-numeric text, and Init has no
                // catch, so the exception passes through PrintLabel to its caller.
                mGlobal["paper-sheets"] = Convert.ToInt32(pwName);
            }
            else
            {
                mGlobal["paper-sheets"] = 1;
            }

            pwName = System.Configuration.ConfigurationManager.AppSettings.Get("paper-orient");
            if (pwName != null && pwName.Length > 1)
            {
                mGlobal["paper-orient"] = pwName;
            }
            else
            {
                mGlobal["paper-orient"] = "portait";
            }

            pwName = System.Configuration.ConfigurationManager.AppSettings.Get("paper-gap");
            if (pwName != null && pwName.Length > 0)
            {
                // The configured gap is stored as the raw string, while the default is the integer
                // 10, so readers of paper-gap may see either type.
                mGlobal["paper-gap"] = pwName;
            }
            else
            {
                mGlobal["paper-gap"] = 10;
            }
        }

        /// <summary>
        /// Parses the layout as XML and returns the boolean text of kbltxpg/kbltprop/printer-load,
        /// so the printer list is reloaded unless the layout says false. A missing node, an
        /// unreadable file, malformed XML or text other than true or false all leave the result
        /// true. Convert.ToBoolean ignores case and surrounding white space.
        /// </summary>
        private bool CheckLoadPrinterList(FileInfo fi)
        {
            bool ret = true;
            try
            {
                var doc = new XmlDocument();
                doc.Load(fi.FullName);
                var node = doc.SelectSingleNode("kbltxpg/kbltprop/printer-load");
                if (node != null)
                {
                    LoggingService.InfoFormatted("kbltxpg/kbltprop/printer-load: {0}", node.InnerText);
                    ret = Convert.ToBoolean(node.InnerText);
                }
                else
                {
                    LoggingService.Debug6("Node 'kbltxpg/kbltprop/printer-load' not found");
                }
            }
            catch (Exception)
            {
                // ignore
            }

            return ret;
        }

        public void PrintLabel()
        {
            if (!mInitialized)
            {
                Init();
            }

            // SHEETS is unboxed with an int cast, which matches the int that parseCmdLine stores;
            // a value of another type would throw InvalidCastException.
            int sheets = 1;
            if (SymTab.global.ContainsKey("SHEETS"))
            {
                sheets = (int)SymTab.global["SHEETS"];
            }

            string prSign = "MM";
            if (SymTab.global.ContainsKey("PRINTSIGN"))
            {
                prSign = (string)SymTab.global["PRINTSIGN"];
            }

            string kbltxpg = (string)SymTab.global["LAYOUT"];
            // Slashes become backslashes, and a layout that does not exist as given is looked up
            // under SYSPATH, so labels/a.xpg becomes SYSPATH\labels\a.xpg.
            kbltxpg = kbltxpg.Replace(@"/", @"\");
            FileInfo fi = new FileInfo(kbltxpg);
            if (!fi.Exists)
            {
                kbltxpg = (string)SymTab.global["SYSPATH"] + @"\" + kbltxpg;
                kbltxpg = kbltxpg.Replace(@"/", @"\");
                fi = new FileInfo(kbltxpg);
            }

            // The printer-load flag is read from the resolved path before the text is loaded, and
            // a file that cannot be parsed still triggers the reload.
            if (CheckLoadPrinterList(fi))
            {
                PrinterList.I.Load();
            }
            LoggingService.DebugFormatted6("load Layout-File '{0}'", kbltxpg);
            string jobData = FileIO.ReadTextFileEnc(kbltxpg, Encoding.UTF8);
            LoggingService.DebugFormatted6("end Layout-File '{0}'", kbltxpg);
            // Content of one character or less is handled like a missing layout: it is only
            // logged, nothing is printed and no exception is raised here.
            if (jobData.Length > 1)
            {
                PrintXpg printXpg = new PrintXpg(jobData, sheets, prSign);
                printXpg.run();
                return;
            }

            LoggingService.InfoFormatted("Layout-File nicht gefunden oder leer.");
        }
    }
}
