using System.Collections;

namespace RalvaNex.CSS.Model
{
    /// <summary>
    /// One declaration: the property's name and its values, one PropertyValue each.
    /// </summary>
    public class Property
    {
        private string attribute;
        private ArrayList values = new ArrayList();

        public string Attribute
        {
            get { return this.attribute; }
            set { this.attribute = value; }
        }

        public ArrayList Values
        {
            get { return this.values; }
        }
    }
}
