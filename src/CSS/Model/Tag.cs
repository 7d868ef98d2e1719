namespace RalvaNex.CSS.Model
{
    /// <summary>
    /// One simple selector: a type name, a class and an id, each of them optional. An absent name
    /// or class reads "*", as the StyleSheet's matching expects.
    /// </summary>
    public class Tag
    {
        private string name;
        private string clazz;
        private string id;

        public Tag(string name, string clazz, string id)
        {
            this.name = name;
            this.clazz = clazz;
            this.id = id;
        }

        public string Name
        {
            get { return this.name ?? "*"; }
        }

        public string Class
        {
            get { return this.clazz ?? "*"; }
        }

        public string Id
        {
            get { return this.id; }
        }

        public bool HasName
        {
            get { return this.name != null; }
        }

        public bool HasClass
        {
            get { return this.clazz != null; }
        }

        public bool IsIDSelector
        {
            get { return this.id != null; }
        }
    }
}
