/*
 * Declares a read-only image with Width, Height and an integer pixel at x, y.
 */
namespace RalvaNex.QR.Data
{
    public interface QRCodeImage
    {
        int Width { get; }
        int Height { get; }
        int getPixel(int x, int y);
    }
}
