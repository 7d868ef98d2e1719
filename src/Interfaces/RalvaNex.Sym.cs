/*
 * Declares two sealed classes that hold only public string constants. SYM is a long catalogue of
 * key names, grouped under short heading comments (paths, user data, printing, copying, scanner,
 * NVE, buffers, scheduler state, print queue, booking and start parameters). XRSN holds three
 * section-name markers. Neither class has mutable state or methods, so callers only read values
 * and no call order matters. Because each member is const, C# copies its value into every assembly
 * that reads it at compile time, so changing a value means rebuilding those assemblies too.
 */
using System;
using RalvaNex.IO;
using RalvaNex.Logging;
using RalvaNex.Exceptions;
using System.Collections.Generic;
using System.Collections;
using System.IO.Compression;

namespace RalvaNex.Interfaces
{
	/// <summary>
	/// basic symbols
	/// </summary>
	public sealed class SYM
	{
		/// <summary>
		/// Key values follow no single spelling scheme. This one is lowercase with hyphens while
		/// most below are uppercase, so a case-sensitive lookup must use the constant's exact text
		/// rather than its name.
		/// </summary>
		public const string DEBUGLOGLEVEL = "debug-log-level";

		public const string RAWVERSION = "RAWVERSION";
		public const string BUILDVERSION = "BUILDVERSION";
		public const string SHORTVERSION = "SHORTVERSION";
		public const string RoD = "RoD";
		public const string RaS = "RaS";
		public const string PRODUCT = "PRODUCT";
		public const string DOMAIN = "DOMAIN";
		public const string CPUID = "CPUID";
		/// <summary>
		/// Name and value differ in case here (HOSTNAME versus Hostname), so code that writes the
		/// literal string instead of using the constant must copy the value's spelling.
		/// </summary>
		public const string HOSTNAME = "Hostname";
		public const string BASEPATH = "BASEPATH";
		public const string EXE_PATH = "EXEPATH";
		public const string LICPATH = "LICPATH";
		public const string SYSLANG = "SYSLANG";
		public const string SYSPATH = "SYSPATH";
		public const string SRVPATH = "SRVPATH";
		public const string CUSTPATH = "CUSTPATH";
		public const string CUSTSHARE = "CUSTSHARE";
		public const string IMGEXPPATH = "IMGEXPPATH";
		public const string BACKPATH = "BACKPATH";
		public const string TMPPATH = "TMPPATH";
		public const string LOGPATH = "LOGPATH";
		public const string PLUGINPATH = "PLUGINPATH";
		public const string CUSTPLUGINPATH = "CUSTPLUGINPATH";

		public const string CACHEPATH = "CACHEPATH";
		public const string TOOLSPATH = "TOOLSPATH";
		public const string ARCHIVE = "ARCHIVE";
		/// <summary>
		/// The value is shortened to TMPLPATH and does not match the constant name. LANGUAGE below
		/// likewise maps to LANG, so trace a key by its value, not its name.
		/// </summary>
		public const string TEMPLATEPATH = "TMPLPATH";
		//******* User Variables
		public const string KRZL = "KRZL";
		public const string LANGUAGE = "LANG";
		public const string USERNAME = "USERNAME";
		public const string USERKRZL = "USERKRZL";
		public const string USERID = "USERID";

		//PRINT
		public const string PRINTSIGN = "PRINTSIGN";
		public const string LAYOUT = "LAYOUT";
		public const string SHEETS = "SHEETS";
		public const string HELPID = "HELP_REF_ID";
		public const string COPIES = "COPIES";

		// COPY
		public const string COMLAYOUT = "COMLAYOUT";
		public const string COMUSERLAYOUT = "COMUSERLAYOUT";
		public const string COMPRINTCNT = "COMPRINTCNT";
		public const string COMCOPYVORGANG = "COMCOPYVORGANG";
		public const string UPDADRESS = "UPDADRESS";

		// BARCODE Scanner
		public const string TASK = "TASK";
		public const string READER = "READER";
		/// <summary>
		/// Mand
		/// </summary>
		public const string MAND = "MANDNAME";
		public const string MANDID = "MANDID";
		public const string MANDSCHEMA = "MANDSCHEMA";
		public const string MANDCFG = "MANDCFG";
		public const string VORGANG = "VORGANG";
		public const string VORGANGINFO = "VORGANGINFO";
		public const string ARTIKEL = "ARTIKEL";
		public const string SLARTIKEL = "SLARTIKEL";
		public const string STOCK = "STOCK";
		public const string STOCKINV = "STOCKINV";
		public const string STOCKLIST = "STOCKLIST";
		public const string OILIST = "OILIST";
		public const string ORDERINCOME = "ORDERINCOME";


		public const string STOCKPOS = "STOCKPOS";
		public const string STOCKPOSLIST = "STOCKPOSLIST";
		public const string VORGPOS = "VORGPOS";

		public const string PKID = "PKID"; // PackIndex
		public const string PKGUID = "PKGUID"; // Packing Guid
		public const string PRODGUID = "PRODGUID"; //  Produktnummer
		public const string WEGUID = "WEGUID"; //  Prüfnummer

		//PACKLIST
		public const string PKLTYPES = "PKLTYPES";
		public const string PKLORDERBY = "PKLORDERBY";
		public const string VA_FILTER = "VA_FILTER"; // Index
		public const string PKLRETOURE = "PKLRETOURE";
		public const string PKLRETOURE_CNT = "PKLRETOURE_CNT";

		// VORGANG ARTIKEL SLARTIKEL
		public const string REFID = "REFID";
		public const string ARTNR = "ARTNR";
		public const string SLARTNR = "SLARTNR";
		public const string SLQNTY = "SLQNTY";
		public const string ASLID = "ASLID";
		public const string KUNDNR = "KUNDNR";
		public const string ZEILENNR = "ZEILENNR";
		public const string KEYNAME = "KEYNAME";
		public const string KEYVAL = "KEYVAL";

		public const string BSTNR = "BSTNR";

		public const string PREIS = "PREIS";
		public const string PREISMGE = "PREISMGE";
		public const string LIEFZT = "LIEFZT";
		public const string AUFTRNR = "AUFTRNR";
		public const string AUFTRNRKZ = "AUFTRNRKZ";

		public const string ARTDESCR = "ARTDESCR";
		public const string ARTDESCRCSS = "ARTDESCRCSS";
		public const string KUBEZ = "KUBEZ";

		// Stack QUANTITIES
		public const string QNTY = "QNTY";
		public const string MAXQNTY = "MAXQNTY";
		public const string QNTYUNIT = "QNTYUNIT";
		public const string QNTYFAC = "QNTYFAC";
		/// <summary>
		/// REPORT maps to the text REPORTC, not REPORT.
		/// </summary>
		public const string REPORT = "REPORTC"; //Fenster geöffnet; 
		public const string KBLTQNTY = "KBLTQNTY";
		public const string PRODQNTY = "PRODQNTY";
		public const string PROD_MAIN_POS = "PROD_MAIN_POS";

		public const string STOCKQNTY = "STOCKQNTY";
		public const string POS = "POS";
		public const string MINDBMGE = "MINDBMGE";
		public const string BASKETQNTY = "BASKETQNTY";
		public const string ADRNRINFO = "ADRNRINFO";
		public const string NOBASKET = "NOBASKET";
		public const string LIEFNR = "LIEFNR";
		public const string LIEFNRINFO = "LIEFNRINFO";
		public const string LOT = "LOT";
		public const string LOTTO = "LOTTO";
		public const string GS1 = "GS1";

		// PRTQUEUE
		public const string PRTLAYOUT = "PRTLAYOUT";
		public const string PRTLAYOUTHO = "PRTLAYOUTHO";
		public const string PRTLAYOUTHE = "PRTLAYOUTHE";
		public const string PRTLAYOUTART = "PRTLAYOUTART";

		public const string PRINTTYPE = "PRINTTYPE";
		public const string ARTLABELCNT = "ARTLABELCNT";
		public const string NOPRINTART = "NOPRINTART";
		public const string PRINTTO = "PRINTTO";

		//blnr
		public const string NKR = "NKR";
		public const string EOV = "EOV";

		// NVE
		public const string NVE = "NVE";
		public const string NVE2 = "NVE2";
		/// <summary>
		/// The value uses a hyphen (NVE-BK) where the constant name has none.
		/// </summary>
		public const string NVEBK = "NVE-BK";
		/// <summary>
		/// These two values, and NVEPOSLIST below, begin with a dollar sign, which sets them apart
		/// from the plain uppercase keys around them.
		/// </summary>
		public const string NVEDETECTED = "$NVE-DETECTED";
		public const string NVESCANNED = "$NVE-SCANNED";

		//from NVE
		public const string NVEFLGIN = "NVEFLGIN";
		/// <summary>
		/// The value drops the ID part of the name: NVEUSERIDIN is stored as NVEUSERIN, and
		/// NVEUSERIDOUT below as NVEUSEROUT in the same way.
		/// </summary>
		public const string NVEUSERIDIN = "NVEUSERIN";
		public const string NVEDOCIN = "NVEDOCIN";
		public const string NVEPROCIN = "NVEPROCIN";
		public const string NVETSIN = "NVETSIN";

		//to NVE
		public const string NVEFLGOUT = "NVEFLGOUT";
		public const string NVEUSERIDOUT = "NVEUSEROUT";
		public const string NVEDOCOUT = "NVEDOCOUT";
		public const string NVEPROCOUT = "NVEPROCOUT";
		public const string NVETSOUT = "NVETSOUT";

		public const string NVEPOSLIST = "$NVE-POSLIST";

		public const string NVELABELS = "NVE-LABELS";
		// NVE overview
		public const string NVEQNTY = "NVEQNTY";
		public const string NVENUM = "NVENUM";
		public const string LAGEN = "LAGEN";
		public const string NVECODE = "NVECODE";
		public const string NVECODEDESCR = "NVECODEDESCR";
		public const string NONVEART = "NONVEART";
		public const string NOWEART = "NOWEART";
		public const string ORDERQNTY = "ORDERQNTY";

		public const string LAGNR = "LAGNR";
		/// <summary>
		/// LAGNR, LAGNRTO, LAGPOS and LAGPOSTO form pairs named by a TO suffix, as do MODIFYDATE
		/// and MODIFYDATETO further down.
		/// </summary>
		public const string LAGNRK = "LAGNRK";
		public const string LAGNRTO = "LAGNRTO";
		public const string LAGPOS = "LAGPOS";
		public const string LAGPOSTO = "LAGPOSTO";
		public const string SN = "SN";

		/// <summary>
		/// InfoNextArticle and INFONEXTARTICLE further down are distinct keys that differ only in
		/// letter case. Any store or comparison that ignores case would treat them as one key.
		/// </summary>
		public const string InfoNextArticle = "InfoNextArticle";

		// Buffer
		public const string UNIT = "UNIT";
		public const string EPREIS = "EPREIS";
		public const string EPREISMGE = "EPREISMGE";
		public const string EPREISFAK = "EPREISFAK";
		public const string WAEHR = "WAEHR";
		public const string ADRNR = "ADRNR";
		/// <summary>
		/// ADR_LI_NA2 maps to LI_NA2, without the ADR_ prefix of its name.
		/// </summary>
		public const string ADR_LI_NA2 = "LI_NA2";
		public const string LIADRNR = "LIADRNR";
		public const string LIANSNR = "LIANSNR";
		public const string PSNUM = "PSNUM";
		public const string FEHLERCODE = "FEHLERCODE";
		public const string LTNR = "LTNR";
		public const string VNUM = "VNUM";
		public const string PRJNR = "PRJNR";


		public const string VUKLASS = "VUKLASS";
		public const string VKLASS = "VKLASS";
		public const string VTYPE = "VTYPE";
		public const string VENDOR = "VENDOR";
		public const string OIID = "OIID";
		public const string OPENQNTY = "OPENQNTY";
		public const string INFONEXTARTICLE = "INFONEXTARTICLE";
		public const string ERRORDLG = "ERRORDLG";

		public const string MODIFYDATE = "MODIFYDATE";
		public const string MODIFYDATETO = "MODIFYDATETO";


		/// <summary>
		/// The list constants are shortened in their values: IMGLINKLIST holds IMGLINKS and
		/// ATTRIBLIST holds ATTRLIST.
		/// </summary>
		public const string IMGLINKLIST = "IMGLINKS";
		public const string ATTRIBLIST = "ATTRLIST";

		public const string CSVFILE = "CSVFILE";

		/// <summary>
		/// This value is lowercase with an underscore, unlike its uppercase neighbours.
		/// </summary>
		public const string LISTHANDLER = "list_handler";
		public const string LASTSCHEDRUN = "LASTSCHEDRUN";
		public const string JOBDATA = "JOBDATA";

		/// <summary>
		/// The AIS block and the AVX block below carry the same eight suffixes (MODE, LastRun,
		/// LastRestart, RestartCnt, LastFinish, LastState, LastResult, LastKey) and differ only in
		/// their prefix. After the prefix, every value but MODE is mixed case.
		/// </summary>
		public const string AIS_MODE = "AIS-MODE"; // 	Modus, also we consider three states "STOP", "RUN", "RESTART"
		public const string AIS_LRUN = "AIS-LastRun";
		public const string AIS_LRESTART = "AIS-LastRestart";
		public const string AIS_RCNT = "AIS-RestartCnt";
		public const string AIS_LFINI = "AIS-LastFinish";
		public const string AIS_LSTATE = "AIS-LastState";
		public const string AIS_LRES = "AIS-LastResult";
		public const string AIS_LKEY = "AIS-LastKey";
		public const string AVX_MODE = "AVX-MODE"; // 	Modus, also we consider three states "STOP", "RUN", "RESTART"
		public const string AVX_LRUN = "AVX-LastRun";
		public const string AVX_LRESTART = "AVX-LastRestart";
		public const string AVX_RCNT = "AVX-RestartCnt";
		public const string AVX_LFINI = "AVX-LastFinish";
		public const string AVX_LSTATE = "AVX-LastState";
		public const string AVX_LRES = "AVX-LastResult";
		public const string AVX_LKEY = "AVX-LastKey";

		// PQID: optional name of start interval
		public const string PQID = "PQID"; // * 

		// PQJOB: Name des PQ in Vorgangantifolge 
		public const string PQJOB = "PQJob"; // * => "OUTMSG"
		/// <summary>
		/// The print-queue values are mixed case (PQData, PQData2, PQTime, PQWorker), unlike the
		/// uppercase names of their constants.
		/// </summary>
		public const string PQDATA = "PQData";
		public const string PQDATA2 = "PQData2";
		public const string PQTIME = "PQTime";
		public const string PQWORKER = "PQWorker";

		// BUCH
		public const string BUCHDAT = "BUCHDAT";
		public const string KOSTSTNR = "KOSTSTNR";
		public const string LIEFERANT = "LIEFERANT";
		public const string STOCKCOMMENT = "STOCKCOMMENT";

		// Startparameter XSRV
		public const string SP_PRINTER = "printer";
		/// <summary>
		/// The paper start parameters share the paper- prefix and, like printer above, are
		/// lowercase with hyphens.
		/// </summary>
		public const string SPP_NAME = "paper-name";
		public const string SPP_SHEETS = "paper-sheets";
		public const string SPP_ORIENT = "paper-orient";
		public const string SPP_GAP = "paper-gap";
	}

	/// <summary>
	/// XUL resource section names
	/// </summary>
	public sealed class XRSN
	{
		/// <summary>
		/// Each section name is framed by hyphens and starts with -XUL-, so the three values differ
		/// only in their middle part: CMD, DATA or XUL.
		/// </summary>
		public const string CMD = "-XUL-CMD-";
		public const string DATA = "-XUL-DATA-";
		public const string XUL = "-XUL-XUL-";
	}
}
