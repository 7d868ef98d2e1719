/*
 * Declares a bool predicate over mandant, vorgclass, vorgsubclass and artnr strings.
 */
namespace RalvaNex.Interfaces
{
    public delegate bool CheckArticleExlcude(string mandant, string vorgclass, string vorgsubclass, string artnr);
}
