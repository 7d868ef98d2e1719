/*
 * Declares a callback taking a css Hashtable, an IElement and an ArrayList.
 */
using System.Collections;

namespace RalvaNex.Interfaces.XPG
{
    public delegate void RenderDelegate(Hashtable css, IElement c, ArrayList v);
}
