using System;
using System.Collections.Generic;
using System.IO;
using Util;

namespace InitDirFilesAfterInstall
{
    class Program
    {
        /// <summary>
        /// The first argument selects the application; values other than the three names handled
        /// below skip all copying and only wait for Enter.
        /// </summary>
        static void Main(string[] args)
        {
            /*
              Anwendung: InitDirFilesAfterInstall.exe OBMENO-Pilot Starter hat die Moeglichkeiten
                   OBMENO-Geo, OBMENO-Pilot und OBMENO-Navi anzugeben
              Regel: Der Installationsordner des Starters ist wie folgt festzulegen :
             
                  Wenn C:\Program Files (x86)\OBMENO\InstallDateien\obmeno-pilot-data vorhanden ist,
                  dann ist --> dieses das Quellverzeichnis
                  ansonsten ist  
                  C:\Program Files\OBMENO\InstallDateien\obmeno-pilot-data das Quellverzeichnis
                  
                  Das Zielverzeichnis lautet immer C:\obmeno-pilot-data
             
               Diese Anwendung soll von Starter CustomActions VOR dem Applikationsstart
               aufgerufen werden.
               Ablauf:
                 Wenn das Zielverzeichnis nicht vorhanden ist dann
                     Kopiere Quellverzeichis in Zielverzeichnis
                     fertig
                     Ende dieser Anwendung
                 Ansonsten
                   Wenn uebergebene Anwendung = OBMENO-Navi dann kopiere
                     Hilfsdateien aus C:\Program Files (x86)\OBMENO\OBMENO-Navi\SystemDrawings
                     nach C:\obmeno-pilot-data\OBMENO-Navi\SystemDrawings
 
           */

            string sSourceRootData = string.Empty;
            // Holds the SystemDrawings path matching the chosen install location; only the Navi
            // branch reads it.
            string sSourceApp = string.Empty;

            // The x86 source is tried first; when it is absent the plain Program Files paths are
            // used even if they do not exist either.
            string absoluteStarterSourceRootData86 =
                "C:\\Program Files (x86)\\OBMENO\\InstallDateien\\obmeno-pilot-data";
            string absoluteStarterSourceSDPath86 =
                "C:\\Program Files (x86)\\OBMENO\\OBMENO-Navi\\SystemDrawings";

            string absoluteStarterSourceRootData = "C:\\Program Files\\OBMENO\\InstallDateien\\obmeno-pilot-data";
            string absoluteStarterSourceSDPath = "C:\\Program Files\\OBMENO\\OBMENO-Navi\\SystemDrawings";

            // The target is always this fixed folder, regardless of which source was chosen.
            string absoluteStarterTargetPath = "C:\\obmeno-pilot-data";
            
            // wenn Anwendung nicht angegeben ist --> Ausgang
            if (args.Length == 0) Environment.Exit(-1);

            // Frage: existiert das Quellverzeichnis?
            if (Directory.Exists(absoluteStarterSourceRootData86))
            {
                // Root data and the SystemDrawings folder are switched together, so both always
                // come from the same install location.
                sSourceRootData = absoluteStarterSourceRootData86;
                sSourceApp = absoluteStarterSourceSDPath86;
            }
            else
            {
                sSourceRootData = absoluteStarterSourceRootData;
                sSourceApp = absoluteStarterSourceSDPath;
            }

            // welche Anwendung ist angegeben
            if (args[0] == "OBMENO-Navi")
            {
                // existiert das Zielplatzverzeichnis?
                if (!Directory.Exists(absoluteStarterTargetPath))
                {
                    // kopiere Installationsdatenbaum in das Zielverzeichnis
                    DirectoryUtil.DirectoryCopy(sSourceRootData, absoluteStarterTargetPath, true);
                    // A first run ends here after the full tree copy, so the per-application
                    // checks below only matter on later runs.
                    Console.ReadLine();
                    Environment.Exit(0);
                }

                // existiert das Applikationsverzeichnis  obmeno-pilot-data\OBMENO-Navi
                if (!Directory.Exists(Path.Combine(absoluteStarterTargetPath, "OBMENO-Navi")))
                {
                    // kopiere Quell Applikationsverzeichnis nach Zielverzeichnis
                    DirectoryUtil.DirectoryCopy(
                        Path.Combine(sSourceRootData, "OBMENO-Navi"),
                        Path.Combine(absoluteStarterTargetPath, "OBMENO-Navi"),
                        true);
                }
                else
                {
                    // existieren die Dateien aus SystemDrawings wie:
                    //    greenRing.vdcl, orangeRing.vdcl, und PS_greenRing.vdcl, ...
                    if (!File.Exists(Path.Combine(sSourceApp, "PS_greenRing.vdcl")) &&
                         File.Exists(Path.Combine(sSourceApp, "greenRing.vdcl")))
                    {
                        // The rename runs only while PS_greenRing.vdcl is absent and
                        // greenRing.vdcl is present, so once greenRing.vdcl has been renamed the
                        // list is not processed again.
                        List<string> sFiles = new List<string>();
                        sFiles.Add("magentaKreisKreuz100_0.3.vdcl");
                        sFiles.Add("greenKreisKreuz100_0.3.vdcl");
                        sFiles.Add("blueKreisKreuz100_0.3.vdcl");
                        sFiles.Add("greenRing.vdcl");
                        sFiles.Add("orangeRing.vdcl");
                        sFiles.Add("magentaRing.vdcl");
                        sFiles.Add("gulli.vdcl");
                        sFiles.Add("Festpunkt.vdcl");
                        sFiles.Add("Absteckpunkt.vdcl");
                        // Renames happen in the installed SystemDrawings folder, not in the copied
                        // data folder.
                        foreach (string file in sFiles)
                        {
                            try
                            {
                                // File.Move fails if the source is missing or the PS_ name already
                                // exists; each file is tried separately and a failure leaves the
                                // rest going.
                                File.Move(Path.Combine(sSourceApp, file), Path.Combine(sSourceApp, "PS_" + file));
                            }
                            catch
                            {
                                // ist ok
                            }
                        }
                    }
                }
                // Navimodul benötigt sSourceRootData\current
                if (!Directory.Exists(Path.Combine(absoluteStarterTargetPath, "current")))
                {
                    // kopiere Quell current nach Zielverzeichnis
                    DirectoryUtil.DirectoryCopy(
                        Path.Combine(sSourceRootData, "current"),
                        Path.Combine(absoluteStarterTargetPath, "current"),
                        true);
                }

            } // welche Anwendung ist angegeben
            else if (args[0] == "OBMENO-Geo")
            {
                // existiert das Zielplatzverzeichnis?
                if (!Directory.Exists(absoluteStarterTargetPath))
                {
                    // kopiere Installationsdatenbaum in das Zielverzeichnis
                    DirectoryUtil.DirectoryCopy(sSourceRootData, absoluteStarterTargetPath, true);
                    // As for Navi, a first run stops after the full tree copy without the
                    // application folder checks.
                    Console.ReadLine();
                    Environment.Exit(0);
                }

                // existiert das Applikationsverzeichnis \OBMENO-Geo
                if (!Directory.Exists(Path.Combine(absoluteStarterTargetPath, "OBMENO-Geo")))
                {
                    // kopiere Quell Applikationsverzeichnis nach Zielverzeichnis
                    DirectoryUtil.DirectoryCopy(
                        Path.Combine(sSourceRootData, "OBMENO-Geo"),
                        Path.Combine(absoluteStarterTargetPath, "OBMENO-Geo"),
                        true);
                }
                // Navimodul benötigt sSourceRootData\current
                if (!Directory.Exists(Path.Combine(absoluteStarterTargetPath, "current")))
                {
                    // kopiere Quell current nach Zielverzeichnis
                    DirectoryUtil.DirectoryCopy(
                        Path.Combine(sSourceRootData, "current"),
                        Path.Combine(absoluteStarterTargetPath, "current"),
                        true);
                }


            }// welche Anwendung ist angegeben
            else if (args[0] == "OBMENO-Pilot")
            {
                // existiert das Zielplatzverzeichnis?
                if (!Directory.Exists(absoluteStarterTargetPath))
                {
                    // kopiere Installationsdatenbaum in das Zielverzeichnis
                    DirectoryUtil.DirectoryCopy(sSourceRootData, absoluteStarterTargetPath, true);

                    // C:\obmeno-pilot-data\obmeno-pilot muss beim 1. Mal im Repository angelegt werden, damit der 
                    // StartenMeldungsmanager funktionieren kann
                    Directory.CreateDirectory(Path.Combine(absoluteStarterTargetPath, "OBMENO-Pilot"));

                    // The OBMENO-Pilot folder is created before exit, because this branch ends
                    // here and the later check would not run on this start.
                    Console.ReadLine();
                    Environment.Exit(0);
                }

                // existiert das Applikationsverzeichnis \obmeno-pilot
                if (!Directory.Exists(Path.Combine(absoluteStarterTargetPath, "OBMENO-Pilot")))
                {
                    // For Pilot only an empty folder is created; nothing is copied from the source
                    // tree for it.
                    Directory.CreateDirectory(Path.Combine(absoluteStarterTargetPath, "OBMENO-Pilot"));
                }

                // Navimodul benötigt sSourceRootData\current
                if (!Directory.Exists(Path.Combine(absoluteStarterTargetPath, "current")))
                {
                    // kopiere Quell current nach Zielverzeichnis
                    DirectoryUtil.DirectoryCopy(
                        Path.Combine(sSourceRootData, "current"),
                        Path.Combine(absoluteStarterTargetPath, "current"),
                        true);
                }

            }
            // Konsole offen lassen
            Console.ReadLine();
            // Erfolgreich beendet
            Environment.Exit(0);
        }
    }
}
