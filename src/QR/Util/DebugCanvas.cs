/*
 * Declares a debug surface that prints text and draws points, crosses, lines and polygons in an
 * integer colour, and a boolean matrix.
 */
using System;
using RalvaNex.QR.Geom;
using RalvaNex.QR.Util;

namespace RalvaNex.QR.Util
{
    public interface DebugCanvas
    {
        void println(String str);
        void drawPoint(Point point, int color);
        void drawCross(Point point, int color);
        void drawPoints(Point[] points, int color);
        void drawLine(Line line, int color);
        void drawLines(Line[] lines, int color);
        void drawPolygon(Point[] points, int color);
        void drawMatrix(bool[][] matrix);
    }
}
