/*
 * Declares a collection of IPrinterData looked up by printer name, with creation, removal, Clear,
 * Count, name listing, and Load and Save.
 */
using System.Collections.Generic;

namespace RalvaNex.Interfaces
{
    public interface IPrinterList
    {
        #region list management
        void Remove(string prtName);
        string GetFirstPrinterName();
        List<string> GetPrinterNames();
        IPrinterData CreatePrinterData(string prtName);
        IPrinterData this[string prtName] { get; }
        void Clear();
        void Load();
        void Save();
        int Count { get; }
        #endregion
    }
}
