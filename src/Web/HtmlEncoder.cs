namespace RalvaNex.Web
{
    /// <summary>
    /// HTML encoding of values that are put into a layout.
    /// </summary>
    public class HtmlEncoder
    {
        public static string Purge(string val)
        {
            return System.Net.WebUtility.HtmlEncode(val);
        }
    }
}
