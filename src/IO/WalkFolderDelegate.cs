/*
 * Declares a bool callback taking a path, a file and a filter.
 */
namespace RalvaNex.IO
{
    public delegate bool WalkFolderDelegate(string path, string file, string filter);
}
