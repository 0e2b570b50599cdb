/*
 * Appends time-stamped messages to a text log in a Temp folder, preferring the D drive when it
 * exists and otherwise using the C drive. The chosen drive is cached in UseThisDrive after the
 * first successful write, and a log larger than MAX_FILE_SIZE is renamed to a single backup before
 * writing.
 */
using System.Collections.Generic;
using System;
using System.IO;


namespace talreLia
{
    public class Cl_Trace
    {
        public static void Trace(String msg)
        {
            String Drive = null;

            List<string> drives = new List<string>(System.IO.Directory.GetLogicalDrives());

            // The drive is detected only until a write has succeeded; afterwards the cached drive
            // is reused.
            if(string.IsNullOrEmpty(UseThisDrive) == true)
            {
                if (drives.Contains(@"D:\"))
                    Drive = @"D:\";
                else
                    Drive = @"C:\";
            }
            else
                Drive = UseThisDrive;

            path = Drive + "Temp" + "\\" + FILENAME;
            

            if (!System.IO.Directory.Exists(Drive + "Temp"))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(Drive + "Temp");
                }
                catch
                {
                    // If the folder cannot be created on D, the C drive is used instead; there is
                    // no further fallback on C.
                    if (Drive == @"D:\")
                    {
                        if (!System.IO.Directory.Exists(@"C:\Temp"))
                            System.IO.Directory.CreateDirectory(@"C:\Temp");
                        path = @"C:\Temp" + "\\" + FILENAME;
                        Drive = @"C:\";
                    }

                }
            }
            if (System.IO.File.Exists(path))
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(path);
                if (fi.Length > MAX_FILE_SIZE)
                {
                    // BACKUP_FILENAME already contains the Temp folder, so the backup lies next to
                    // the log; an older backup is replaced, leaving at most one.
                    if(System.IO.File.Exists(Drive + Cl_Trace.BACKUP_FILENAME))
                        System.IO.File.Delete(Drive + Cl_Trace.BACKUP_FILENAME);
                    System.IO.File.Move(path, Drive + Cl_Trace.BACKUP_FILENAME);
                }
            }

            using (StreamWriter sw = new StreamWriter(path, true))
            {
                sw.Write(System.DateTime.Now + "\r\n"
                       + msg + "\r\n\r\n");
            }

            UseThisDrive = Drive;
        }
        
        public static String FILENAME = "Obmeno_Error.txt";
        static readonly String BACKUP_FILENAME = @"Temp\Obmeno_Error_Backup.txt";
        static String path = String.Empty;
        /// <summary>
        /// 1024 * 1024 bytes, which is 1 MiB.
        /// </summary>
        static readonly long MAX_FILE_SIZE = 1024 * 1024;

        private static String UseThisDrive = String.Empty;
    }

}
