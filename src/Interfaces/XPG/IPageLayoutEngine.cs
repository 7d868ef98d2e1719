/*
 * Declares a layout engine that creates elements from IProps through its Create methods, exposes
 * PushParent, PopParent and Parent, registers elements for GetElementById through Add2IdList, and
 * lays out from BaseElement.
 */
namespace RalvaNex.Interfaces.XPG
{
    public interface IPageLayoutEngine
    {
        IElement BaseElement { get; set; }
        ISymTab PageSymTab { get; }
        void Clear();
        IElement Parent { get; }
        void PushParent(IElement c);
        IElement PopParent();
        void ClearSelectorCache();
        IElement GetElementById(string id);
        void Layout();
        IElement CreatePage(IProps p);
        IElement CreateBox(IProps p);
        IElement CreateBarcode(IProps p);
        IElement CreateQRcode(IProps p);
        IElement CreateHR(IProps p);
        IElement CreateVR(IProps p);
        IElement CreateLabel(IProps p);
        IElement CreateTextbox(IProps p);
        IElement CreateImage(IProps p);
        IElement Add2IdList(IProps p, IElement c);
    }
}
