/*
 * Holds a mutable X/Y pair of floats used as a print offset; the parameterless constructor starts
 * at 0,0, the other takes both values, and neither constructor nor the setters check ranges.
 */
namespace RalvaNex
{
    /**
*   Druckverschiebung um diesen Wert
*/

    public class PrintOffset
    {

        private float mX;

        private float mY;

        public PrintOffset()
        {
            this.mX = 0;

            this.mY = 0;

        }

        public PrintOffset(float x, float y)
        {
            this.mX = x;

            this.mY = y;

        }

        public float X
        {
            get
            {
                return mX;
            }
            set
            {
                this.mX = value;
            }
        }

        public float Y
        {
            get
            {
                return mY;
            }
            set
            {
                this.mY = value;
            }
        }

    }

}
