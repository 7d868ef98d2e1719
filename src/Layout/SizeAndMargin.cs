/*
 * Turns the margin entries of a style table into offsets and the inner size left after margins.
 * The shorthand margin fills top, right, bottom and left from its first one to four values, and
 * then each margin-top, margin-right, margin-bottom or margin-left entry overrides its own side.
 * Only the left (DX) and top (DY) offsets are exposed, together with the reduced Size.
 */
namespace RalvaNex.Layout
{
    using System.Collections;
    using System.Drawing;
    using System.Globalization;

    using RalvaNex.CSS.Model;
    using RalvaNex.XPG;

    public class SizeAndMargin
    {
        private SizeF mSize;

        private float mDx;

        private float mDy;

        private float mDr;

        private float mDb;

        public SizeAndMargin(Hashtable css, SizeF size)
        {
            mDx = 0;
            mDy = 0;
            mDr = 0;
            mDb = 0;

            this.mSize = size;

            if (css.Contains("margin"))
            {
                var vals = (ArrayList)css["margin"];
                int c = vals.Count;

                // Sides with no value stay 0 rather than copying another side: margin 10 sets only
                // the top.
                if (c > 0)
                {
                    mDy = this.GetRelIntProp((PropertyValue)vals[0], size.Height);
                }

                if (c > 1)
                {
                    mDr = this.GetRelIntProp((PropertyValue)vals[1], size.Width);
                }

                if (c > 2)
                {
                    mDb = this.GetRelIntProp((PropertyValue)vals[2], size.Height);
                }

                if (c > 3)
                {
                    mDx = this.GetRelIntProp((PropertyValue)vals[3], size.Width);
                }
            }

            if (css.Contains("margin-top"))
            {
                var vals = (ArrayList)css["margin-top"];
                if (vals.Count > 0)
                {
                    mDy = this.GetRelIntProp((PropertyValue)vals[0], size.Height);
                }
            }

            if (css.Contains("margin-right"))
            {
                var vals = (ArrayList)css["margin-right"];
                if (vals.Count > 0)
                {
                    mDr = this.GetRelIntProp((PropertyValue)vals[0], size.Width);
                }
            }

            if (css.Contains("margin-bottom"))
            {
                var vals = (ArrayList)css["margin-bottom"];
                if (vals.Count > 0)
                {
                    mDb = GetRelIntProp((PropertyValue)vals[0], size.Height);
                }
            }

            if (css.Contains("margin-left"))
            {
                var vals = (ArrayList)css["margin-left"];
                if (vals.Count > 0)
                {
                    mDx = GetRelIntProp((PropertyValue)vals[0], size.Width);
                }
            }

            // Example: size 200 by 100 with margin 10 20 10 5 gives height 100 - 10 - 10 = 80 and
            // width 200 - 5 - 20 = 175.
            mSize.Height = size.Height - mDy - mDb;
            mSize.Width = size.Width - mDx - mDr;
        }

        public SizeF Size
        {
            get
            {
                return mSize;
            }
        }

        public float DX
        {
            get
            {
                return mDx;
            }
        }

        public float DY
        {
            get
            {
                return mDy;
            }
        }

        public override string ToString()
        {
            return mSize.ToString() + " dx:" + mDx + " dy:" + mDy;
        }

        // @return an integer properties value.
        private float GetRelIntProp(PropertyValue val, float baseV)
        {
            // Percent values are taken of the height for top and bottom and of the width for left
            // and right, then rounded: 15 percent of 210 is 31.5, which Math.Round takes to the
            // even 32. Other values are parsed with the invariant culture and not rounded.
            if (val.Type == VType.Percent)
            {
                return (float)System.Math.Round(System.Convert.ToDouble(val.Value) * baseV / 100);
            }
            else
            {
                return (float)System.Convert.ToDouble(val.Value, CultureInfo.InvariantCulture);
            }
        }
    }
}
