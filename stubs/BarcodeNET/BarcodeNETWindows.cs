// Stand-in for the commercial BarcodeNET control (BarcodeNETWorkShop.BarcodeNETWindows), which no
// registry serves. A plain class, not a Windows Forms control, so that printing needs no display.
// The licence fields are kept as given: this stand-in checks nothing and grants nothing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using BarcodeNETWorkShop.Core;

namespace BarcodeNETWorkShop
{
    public class BarcodeNETWindows
    {
        public bool SilentMode { get; set; }
        public Size ClientSize { get; set; }
        public string BARCODENET_LICENSE_CODE { get; set; }
        public string BARCODENET_LICENSE_TITLE { get; set; }
        public BARCODE_TYPE BarcodeType { get; set; }
        public string BarcodeText { get; set; } = "";
        public string CustomText { get; set; } = "";
        public string TopText { get; set; } = "";
        public ROTATE_ANGLE RotateAngle { get; set; }
        public int ImageDpi { get; set; } = 300;
        public FILE_FORMAT FileFormat { get; set; }
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 8f);
        /// <summary>Width and Height are hundredths of an inch.</summary>
        public int Width { get; set; }
        public int Height { get; set; }
        public bool ShowBorder { get; set; }
        public Color BackColor { get; set; } = Color.White;
        public Color BarcodeColor { get; set; } = Color.Black;
        public Image BackgroundImage { get; set; }

        public void Scale(float factor)
        {
            ClientSize = new Size((int)(ClientSize.Width * factor), (int)(ClientSize.Height * factor));
        }

        /// <summary>
        /// Draws the code: TopText above, the bars or the QR symbol, and CustomText (else the code's
        /// own text) below, Width by Height hundredths of an inch at the given resolution.
        /// </summary>
        public Bitmap GetBarcodeBitmap(float dpiX, float dpiY)
        {
            bool turned = RotateAngle == ROTATE_ANGLE.ROTATE_90 || RotateAngle == ROTATE_ANGLE.ROTATE_270;
            int w = Math.Max(1, (int)Math.Round((turned ? Height : Width) * (turned ? dpiY : dpiX) / 100f));
            int h = Math.Max(1, (int)Math.Round((turned ? Width : Height) * (turned ? dpiX : dpiY) / 100f));
            var bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            bmp.SetResolution(turned ? dpiY : dpiX, turned ? dpiX : dpiY);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush fore = new SolidBrush(BarcodeColor))
            // the texts keep their size in points at the bitmap's resolution
            using (Font font = new Font(Font.FontFamily, Font.SizeInPoints * bmp.VerticalResolution / 72f, Font.Style, GraphicsUnit.Pixel))
            {
                g.Clear(BackColor);
                if (BackgroundImage != null)
                    g.DrawImage(BackgroundImage, 0, 0, w, h);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                var format = new StringFormat { Alignment = StringAlignment.Center };
                string below = string.IsNullOrEmpty(CustomText) ? Symbology.Escape.Replace(BarcodeText, "") : CustomText;
                float top = string.IsNullOrEmpty(TopText) ? 0 : g.MeasureString(TopText, font).Height;
                float bottom = string.IsNullOrEmpty(below) ? 0 : g.MeasureString(below, font).Height;
                if (top > 0)
                    g.DrawString(TopText, font, fore, new RectangleF(0, 0, w, top), format);
                if (bottom > 0)
                    g.DrawString(below, font, fore, new RectangleF(0, h - bottom, w, bottom), format);
                DrawCode(g, fore, new RectangleF(0, top, w, Math.Max(1, h - top - bottom)));
                if (ShowBorder)
                    using (var pen = new Pen(BarcodeColor, 1))
                        g.DrawRectangle(pen, 0, 0, w - 1, h - 1);
            }
            switch (RotateAngle)
            {
                case ROTATE_ANGLE.ROTATE_90: bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                case ROTATE_ANGLE.ROTATE_180: bmp.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                case ROTATE_ANGLE.ROTATE_270: bmp.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
            }
            return bmp;
        }

        void DrawCode(Graphics g, Brush fore, RectangleF area)
        {
            g.SmoothingMode = SmoothingMode.None;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            if (BarcodeType == BARCODE_TYPE.QRCode)
            {
                bool[,] m = Symbology.EncodeQR(BarcodeText);
                int n = m.GetLength(0);
                float size = Math.Min(area.Width, area.Height);
                // four modules of quiet zone on each side
                int module = Math.Max(1, (int)(size / (n + 8)));
                float x0 = area.X + (area.Width - module * n) / 2;
                float y0 = area.Y + (area.Height - module * n) / 2;
                for (int y = 0; y < n; y++)
                    for (int x = 0; x < n; x++)
                        if (m[x, y])
                            g.FillRectangle(fore, x0 + x * module, y0 + y * module, module, module);
                return;
            }
            bool[] bars = Symbology.Encode1D(BarcodeType, BarcodeText);
            int modW = Math.Max(1, (int)(area.Width / (bars.Length + 2 * Symbology.QUIET_1D)));
            float left = area.X + (int)((area.Width - modW * bars.Length) / 2);
            for (int i = 0; i < bars.Length; i++)
                if (bars[i])
                    g.FillRectangle(fore, left + i * modW, area.Y, modW, area.Height);
        }
    }
}
