/*
 * Command-line entry point that sets logging from the debug-log-level app setting. It then logs
 * the installed printers, prints a layout given as the only argument, or parses options into the
 * global symbol table and prints if parsing succeeded. parseCmdLine and PrintLabel share state
 * only through SymTab.global, so options must be parsed before PrintLabel reads them.
 */
using System;
using System.Linq;
using log4net.Core;
using RalvaNex;
using RalvaNex.Logging;
using System.Configuration;

namespace MelvoVan
{
    class Program
    {

        /// <summary>
        /// One argument means either the literal "printer-list" or a bare layout path. Zero or
        /// several arguments go through option parsing, and nothing is printed after a syntax
        /// error.
        /// </summary>
        public static void Main(string[] args)
        {
            // The overall level is fixed at Debug; debug-log-level sets a separate numeric level,
            // 6 when the setting is missing or empty. A non-numeric value throws here, outside the
            // try block, before any argument is looked at.
            LoggingService.SetLogLevel(Level.Debug);
            var logLevelS = ConfigurationManager.AppSettings.Get("debug-log-level");
            if (logLevelS != null && logLevelS.Length > 0)
            {
                LoggingService.DebugLogLevel = Convert.ToInt32(logLevelS);
            }
            else
            {
                LoggingService.DebugLogLevel = 6;
            }
            LoggingService.Info("MelvoVan.exe v1.5");
            try
            {
                // Exceptions from listing or printing are logged with message and stack trace, and
                // the exit code signals the failure.
                if (args.Length == 1 && args[0] == "printer-list")
                {
                    PrinterList.I._PrinterList();
                }
                else if (args.Length == 1)
                {
                    // Any single argument other than printer-list, even one starting with a dash
                    // such as -l, is stored as the layout path without option parsing.
                    SymTab.global["LAYOUT"] = args[0];
                    MelvoVan.I.PrintLabel();
                }
                else
                {
                    // With no arguments parseCmdLine returns true, so PrintLabel still runs and
                    // reads whatever LAYOUT the table already holds.
                    if (Program.parseCmdLine(args))
                        MelvoVan.I.PrintLabel();
                }
            }
            catch (Exception ex)
            {
                LoggingService.ErrorFormatted("MelvoVan.Main: {0}", ex.Message);
                LoggingService.ErrorFormatted("MelvoVan.Main: {0}", ex.StackTrace);
                Environment.ExitCode = 1;
            }

            // Logged after success and after a caught failure alike.
            if (LoggingService.IsInfoEnabled)
            {
                LoggingService.Info("  ...end");
            }
        }

        /// <summary>
        /// Logs usage text only; it is called by the -k, -l, -copies, -sheets and unknown-option
        /// branches, but not by -c or -s.
        /// </summary>
        private static void printSyntax()
        {
            LoggingService.Info("SYNTAX:");
            LoggingService.Info("MelvoVan.exe  -s <sheets> -l <layout-Datei>");
            LoggingService.Info(" oder");
            LoggingService.Info("MelvoVan.exe printer-list  um eine Druckerliste auszugeben.");
        }

        /// <summary>
        /// Returns false on a syntax error, but parsing continues with the next argument; a value
        /// that throws ends it. Values are written straight into the global symbol table.
        /// </summary>
        public static bool parseCmdLine(string[] argv)
        {
            bool ret = true;
            try
            {
                // Arguments that do not start with a dash and are not taken as an option's value
                // are skipped silently, so in foo -l a.xpg the word foo has no effect.
                for (int ii = 0; ii < argv.Count(); ii++)
                {
                    if (argv[ii].StartsWith("-"))
                    {
                        // Option names match case-insensitively, so -L and --LAYOUT work like -l.
                        switch (argv[ii].ToLower())
                        {
                            case "-custom":
                            case "--custom":
                            case "-c":
                                // An option given as the last argument makes argv[ii + 1] throw.
                                // The catch below logs it, ends parsing and returns false.
                                if (argv[ii + 1].StartsWith("-"))
                                {
                                    // ii is not advanced here, so the dash-prefixed argument is
                                    // parsed as an option on the next pass; a negative number such
                                    // as -2 can therefore never be an option value.
                                    LoggingService.Error("Syntaxfehler " + argv[ii]);
                                    ret = false;
                                    break;
                                }

                                // Advancing ii makes the loop skip the consumed value instead of
                                // inspecting it as a possible option.
                                ii++;
                                SymTab.global["CUSTPATH"] = argv[ii];
                                break;

                            // -s sets the system path; the sheet count is only reachable through
                            // -sheets, which has no short or double-dash form.
                            case "-system":
                            case "--system":
                            case "-s":
                                if (argv[ii + 1].StartsWith("-"))
                                {
                                    LoggingService.Error("Syntaxfehler " + argv[ii]);
                                    ret = false;
                                    break;
                                }

                                ii++;
                                SymTab.global["SYSPATH"] = argv[ii];
                                break;

                            case "-krzl":
                            case "--krzl":
                            case "-k":
                                if (argv[ii + 1].StartsWith("-"))
                                {
                                    LoggingService.Error("Syntaxfehler " + argv[ii]);
                                    printSyntax();
                                    ret = false;
                                    break;
                                }

                                ii++;
                                SymTab.global["PRINTSIGN"] = argv[ii];
                                break;

                            case "-layout":
                            case "--layout":
                            case "-l":
                                if (argv[ii + 1].StartsWith("-"))
                                {
                                    LoggingService.Error("Syntaxfehler " + argv[ii]);
                                    printSyntax();
                                    ret = false;
                                    break;
                                }

                                ii++;
                                SymTab.global["LAYOUT"] = argv[ii];
                                break;

                            case "-copies":
                            case "--copies":
                                if (argv[ii + 1].StartsWith("-"))
                                {
                                    LoggingService.Error("Syntaxfehler " + argv[ii]);
                                    printSyntax();
                                    ret = false;
                                    break;
                                }

                                ii++;
                                // -copies 3 stores the int 3, while text such as abc throws
                                // FormatException into the catch below.
                                SymTab.global["COPIES"] = Convert.ToInt32(argv[ii]);
                                break;

                            case "-sheets":
                                if (argv[ii + 1].StartsWith("-"))
                                {
                                    LoggingService.Error("Syntaxfehler " + argv[ii]);
                                    printSyntax();
                                    ret = false;
                                    break;
                                }

                                ii++;
                                // Stored as an int because PrintLabel unboxes SHEETS with an int
                                // cast, so -sheets 2 yields two sheets.
                                SymTab.global["SHEETS"] = Convert.ToInt32(argv[ii]);
                                break;
                            // Any other dash-prefixed argument, including a lone dash, is a syntax
                            // error. No value is consumed, so in -x val the word val is then
                            // skipped as a plain argument.
                            default:
                                LoggingService.Error("Syntaxfehler " + argv[ii]);
                                printSyntax();
                                ret = false;
                                break;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace; values written before the
                // exception stay in the global table.
                LoggingService.ErrorFormatted("parseCmdLine: {0}", ex.Message);
                ret = false;
            }

            return ret;
        }
    }
}
