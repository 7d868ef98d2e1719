// Stand-in for the BarcodeNET control's enums (BarcodeNETWorkShop.Core): the commercial control is
// not served by any registry, so only the members that RalvaNex names are declared here.
namespace BarcodeNETWorkShop.Core
{
    public enum BARCODE_TYPE
    {
        QRCode,
        EAN13, EAN13_S2, EAN13_S5,
        EAN8, EAN8_S2, EAN8_S5,
        UPC_A, UPC_A_S2, UPC_A_S5,
        UPC_E0, UPC_E0_S2, UPC_E0_S5,
        UPC_E1, UPC_E1_S2, UPC_E1_S5,
        UPC_S2, UPC_S5,
        ISBN,
        CODE39, CODE93, CODE11,
        CODABAR, STD2OF5, INT2OF5,
        CODE128A, CODE128B, CODE128C,
        EAN128A, EAN128B, EAN128C
    }

    public enum ROTATE_ANGLE
    {
        ROTATE_0,
        ROTATE_90,
        ROTATE_180,
        ROTATE_270
    }

    public enum FILE_FORMAT
    {
        PNG
    }
}
