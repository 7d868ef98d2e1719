namespace RalvaNex.QR.Geom
{
    /// <summary>
    /// A point of the QR debug canvas; no member of it is called.
    /// </summary>
    public class Point
    {
    }

    /// <summary>
    /// A line of the QR debug canvas; no member of it is called.
    /// </summary>
    public class Line
    {
    }
}
