using System;
using System.Drawing;

namespace RalvaNex.CSS.Model
{
    /// <summary>
    /// Colour names such as "red", looked up among System.Drawing's known colours.
    /// </summary>
    public class KnownColors
    {
        private static readonly KnownColors instance = new KnownColors();

        public static KnownColors Instance
        {
            get { return instance; }
        }

        public bool IsKnownColor(string name)
        {
            return Color.FromName(name).IsKnownColor;
        }

        /// <summary>
        /// Throws ArgumentException for a name that is no known colour.
        /// </summary>
        public Color getFromName(string name)
        {
            Color c = Color.FromName(name);
            if (!c.IsKnownColor)
            {
                throw new ArgumentException("unbekannte Farbe: " + name);
            }
            return c;
        }
    }
}
