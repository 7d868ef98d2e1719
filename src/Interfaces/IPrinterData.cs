/*
 * Declares a printer's settings as plain read-write properties: Name and SysName, flags such as
 * Active, PrintToFile, IsDirty, DefPrinter and Landscape, TimeoutMinutes, a float Gap,
 * XpgPerSheet, paper size as raw, width, height and name values, and a Comment.
 */
namespace RalvaNex.Interfaces
{
    public interface IPrinterData
    {
        #region plain properties
        string Name { get; set; }
        string SysName { get; set; }
        bool Active { get; set; }
        int TimeoutMinutes { get; set; }
        bool PrintToFile { get; set; }
        bool IsDirty { get; set; }
        bool DefPrinter { get; set; }
        bool Landscape { get; set; }
        float Gap { get; set; }
        int XpgPerSheet { get; set; }
        int PaperSizeRaw { get; set; }
        int PaperSizeW { get; set; }
        int PaperSizeH { get; set; }
        string PaperSizeN { get; set; }
        string Comment { get; set; }
        #endregion
    }
}
