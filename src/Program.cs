/*
 * Deletes each ".svn" or ".cvs" folder found under every argument path, or under the current
 * directory when no arguments are given. Matching folders are emptied bottom-up, then removed.
 */
using System;
using System.IO;

namespace SvnDirCleaner
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                WalkRecursive(Directory.GetCurrentDirectory());
                return;
            }

            foreach (string arg in args)
            {
                WalkRecursive(arg);
            }
        }

        private static void WalkRecursive(string dir)
        {
            // A matching folder is deleted rather than searched further, and a path ending in a
            // separator never matches.
            if (dir.EndsWith(Path.DirectorySeparatorChar + ".svn") || dir.EndsWith(Path.DirectorySeparatorChar + ".cvs"))
            {
                DeleteRecursive(dir);
                return;
            }

            foreach (string sub in Directory.GetDirectories(dir))
            {
                WalkRecursive(sub);
            }
        }

        private static void DeleteRecursive(string dir)
        {
            // Subfolders go first because the non-recursive Directory.Delete below fails on a
            // non-empty directory.
            foreach (string sub in Directory.GetDirectories(dir))
            {
                DeleteRecursive(sub);
            }

            foreach (string file in Directory.GetFiles(dir))
            {
                // File.Delete throws on read-only files, so that flag is cleared first.
                File.SetAttributes(file, File.GetAttributes(file) & (~FileAttributes.ReadOnly));
                File.Delete(file);
            }

            Directory.Delete(dir);
        }
    }
}
