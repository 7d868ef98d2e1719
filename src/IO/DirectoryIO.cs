/*
 * Walks a directory tree depth-first and hands every file to a caller-supplied delegate, passing
 * the folder's full path, the file name and the filter. The walk stops as soon as the delegate
 * returns true. The two public entry points reset the shared stop flag and start the private
 * recursive walker: one lists all files, the other passes a search pattern to GetFiles. Errors
 * inside a folder are logged rather than thrown.
 */
namespace RalvaNex.IO
{
    using System;
    using System.IO;

    using RalvaNex.Logging;

    public class DirectoryIO
    {
        /// <summary>
        /// Shared by every recursion level of the current walk. It is set when the delegate returns
        /// true and checked before each subfolder and before a folder's files, so one instance runs
        /// one walk at a time.
        /// </summary>
        private bool exitFlag;

        public void walkFolders(string Directory, WalkFolderDelegate func)
        {
            this.exitFlag = false;
            this.walkFolders(new DirectoryInfo(Directory), null, func);
        }

        public void walkFoldersFilter(string Directory, string filter, WalkFolderDelegate func)
        {
            this.exitFlag = false;
            this.walkFolders(new DirectoryInfo(Directory), filter, func);
        }

        private void walkFolders(DirectoryInfo di, string filter, WalkFolderDelegate func)
        {
            string dirName = "?";
            string fileName = "?";

            try
            {
                // Subfolders are walked before this folder's own files, so the deepest files reach
                // the delegate first.
                foreach (DirectoryInfo subDi in di.GetDirectories())
                {
                    // exitFlag is reset when a walk starts, so a stop ends only that walk.
                    if (this.exitFlag)
                    {
                        break;
                    }

                    this.walkFolders(subDi, filter, func);
                }

                // files of this directory
                if (!this.exitFlag)
                {
                    FileInfo[] files;

                    if (filter == null)
                    {
                        files = di.GetFiles();
                    }
                    else
                    {
                        files = di.GetFiles(filter);
                    }

                    foreach (FileInfo fi in files)
                    {
                        dirName = di.FullName;
                        fileName = fi.Name;
                        if (func(di.FullName, fi.Name, filter))
                        {
                            this.exitFlag = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error abandons the rest of this folder only; sibling folders higher up
                // continue. dirName and fileName keep "?" until a file has been reached.
                LoggingService.ErrorFormatted("walkFolders: {0}", ex.Message);
                LoggingService.ErrorFormatted("File:'{0}/{1}'", dirName, fileName);
                LoggingService.DebugFormatted6("StackTrace: {0}", ex.StackTrace);
            }
        }
    }
}
