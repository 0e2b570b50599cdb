using System;
using System.Collections.Generic;
using System.IO;

namespace Util
{
    public static class DirectoryUtil
    {
        /// <summary>
        /// Copies files of sourceDirName into destDirName, and when copySubDirs is true walks every
        /// subfolder recursively. Existing target files are overwritten; target files with no
        /// source match are kept.
        /// </summary>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                Console.WriteLine("Verzeichnis " + sourceDirName + " nicht vorhanden oder nicht lesbar!\r\n");
                // A missing source only prints a message and returns, so callers see no exception
                // and the target may stay absent or partial.
                return;
            }

            // Get the subdirectories for the specified directory.
            DirectoryInfo[] dirs = dir.GetDirectories();

            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // Overwrite is true, so a second run replaces files already copied.
                file.CopyTo(temppath, true);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    // Each level creates its own target folder before copying into it.
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }
    }
}
