/*
 * Sets up copies of the installer's source trees in a temporary directory, runs the tool with each
 * application name and checks which folders and files end up in the target tree. A missing target
 * directory counts as a first run: the whole x86 source tree is copied, and the per-application
 * steps are skipped. An existing target makes it a later run: only the named application's folder
 * and "current" are copied, or, for the navigator, symbol drawings are renamed. With no argument
 * the tool exits with 255 and creates nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    // Runs the built InitDirFilesAfterInstall.exe under mono in a fresh working directory, where the program's
    // "C:\..." paths are plain relative names, answers its closing ReadLine and checks the tree it left.
    public class InitDirFilesAfterInstallTests : IDisposable
    {
        const string Quelle86 = "C:\\Program Files (x86)\\OBMENO\\InstallDateien\\obmeno-pilot-data";
        const string Quelle = "C:\\Program Files\\OBMENO\\InstallDateien\\obmeno-pilot-data";
        const string SystemDrawings86 = "C:\\Program Files (x86)\\OBMENO\\OBMENO-Navi\\SystemDrawings";
        const string Ziel = "C:\\obmeno-pilot-data";

        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own empty working
        /// directory, and Dispose deletes it with everything in it.
        /// </summary>
        readonly string m_sDir = Path.Combine(Path.GetTempPath(), "initdir-" + Guid.NewGuid().ToString("N"));

        public InitDirFilesAfterInstallTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_sDir, true);
        }

        /// <summary>
        /// Puts every path under the working directory, so a constant such as Ziel, followed by the
        /// parts inside it, names a place inside the temporary tree.
        /// </summary>
        string P(params string[] teile)
        {
            return Path.Combine(m_sDir, Path.Combine(teile));
        }

        /// <summary>
        /// Creates the parent directories first, so any nested path can be written; the tests only
        /// check whether a file exists, so the content is one placeholder character.
        /// </summary>
        void Datei(params string[] teile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(P(teile)));
            File.WriteAllText(P(teile), "x");
        }

        /// <summary>
        /// Gives the source a root file, two application folders and a nested file under "current",
        /// so each test can tell which of these parts were copied.
        /// </summary>
        void Quellbaum(string sRoot)
        {
            Datei(sRoot, "root.txt");
            Datei(sRoot, "OBMENO-Navi", "navi.txt");
            Datei(sRoot, "OBMENO-Geo", "geo.txt");
            Datei(sRoot, "current", "sub", "cur.txt");
        }

        int Starte(params string[] args)
        {
            string sExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InitDirFilesAfterInstall.exe");
            // The program path is quoted because it may contain spaces; the arguments are joined
            // without quotes, so each one must be a single word such as an application name.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + sExe + "\" " + string.Join(" ", args))
            {
                WorkingDirectory = m_sDir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process p = Process.Start(info))
            {
                // Sends an empty line to the ReadLine the program waits on at the end, then closes
                // input so it cannot block waiting for more.
                p.StandardInput.WriteLine();
                p.StandardInput.Close();
                // Standard output is read to the end before waiting for the program to exit, so a
                // full output pipe cannot stall it; WaitForExit then allows up to 60 seconds.
                p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
                return p.ExitCode;
            }
        }

        [Fact]
        public void OhneArgument_Exit255()
        {
            Quellbaum(Quelle86);
            Assert.Equal(255, Starte());
            Assert.False(Directory.Exists(P(Ziel)));
        }

        [Theory]
        [InlineData("OBMENO-Navi")]
        [InlineData("OBMENO-Geo")]
        [InlineData("OBMENO-Pilot")]
        public void ErsterLauf_KopiertX86Baum(string sAnwendung)
        {
            Quellbaum(Quelle86);
            Datei(Quelle, "plain.txt");
            Datei(SystemDrawings86, "greenRing.vdcl");

            // All three application names copy the same x86 tree on a first run; only the Pilot
            // name also leaves an OBMENO-Pilot folder behind.
            Assert.Equal(0, Starte(sAnwendung));

            Assert.True(File.Exists(P(Ziel, "root.txt")));
            Assert.True(File.Exists(P(Ziel, "OBMENO-Navi", "navi.txt")));
            Assert.True(File.Exists(P(Ziel, "OBMENO-Geo", "geo.txt")));
            Assert.True(File.Exists(P(Ziel, "current", "sub", "cur.txt")));
            // The file that exists only in the non-x86 source is missing from the target, so the
            // x86 tree was the one copied.
            Assert.False(File.Exists(P(Ziel, "plain.txt")));
            Assert.Equal(sAnwendung == "OBMENO-Pilot", Directory.Exists(P(Ziel, "OBMENO-Pilot")));
            // the first run ends before the per-application steps
            Assert.True(File.Exists(P(SystemDrawings86, "greenRing.vdcl")));
        }

        [Fact]
        public void SpaetererLauf_Navi_KopiertOrdnerUndCurrent()
        {
            Quellbaum(Quelle);
            // The target exists but is empty, which makes this a later run that reads from the
            // non-x86 source.
            Directory.CreateDirectory(P(Ziel));

            Assert.Equal(0, Starte("OBMENO-Navi"));

            Assert.True(File.Exists(P(Ziel, "OBMENO-Navi", "navi.txt")));
            Assert.True(File.Exists(P(Ziel, "current", "sub", "cur.txt")));
            Assert.False(Directory.Exists(P(Ziel, "OBMENO-Geo")));
            Assert.False(File.Exists(P(Ziel, "root.txt")));
        }

        [Fact]
        public void SpaetererLauf_Navi_BenenntSymbolDateienUm()
        {
            Quellbaum(Quelle86);
            // Both navigator target folders already exist, and the test expects their files not to
            // be copied in again.
            Directory.CreateDirectory(P(Ziel, "OBMENO-Navi"));
            Directory.CreateDirectory(P(Ziel, "current"));
            Datei(SystemDrawings86, "greenRing.vdcl");
            Datei(SystemDrawings86, "gulli.vdcl");
            Datei(SystemDrawings86, "andere.vdcl");

            Assert.Equal(0, Starte("OBMENO-Navi"));

            string[] sDateien = Array.ConvertAll(Directory.GetFiles(P(SystemDrawings86)), f => Path.GetFileName(f));
            // An ordinal sort orders by character code, so "PS_…" (capital P) comes before
            // "andere" (lowercase a), which fixes the order of the expected array.
            Array.Sort(sDateien, StringComparer.Ordinal);
            // Only greenRing and gulli get the PS_ prefix; any other drawing keeps its name.
            Assert.Equal(new[] { "PS_greenRing.vdcl", "PS_gulli.vdcl", "andere.vdcl" }, sDateien);
            Assert.False(File.Exists(P(Ziel, "OBMENO-Navi", "navi.txt")));
            Assert.False(File.Exists(P(Ziel, "current", "sub", "cur.txt")));
        }

        [Fact]
        public void SpaetererLauf_Geo_KopiertOrdnerUndCurrent()
        {
            Quellbaum(Quelle);
            Directory.CreateDirectory(P(Ziel));

            Assert.Equal(0, Starte("OBMENO-Geo"));

            Assert.True(File.Exists(P(Ziel, "OBMENO-Geo", "geo.txt")));
            Assert.True(File.Exists(P(Ziel, "current", "sub", "cur.txt")));
            Assert.False(Directory.Exists(P(Ziel, "OBMENO-Navi")));
        }

        [Fact]
        public void SpaetererLauf_Pilot_LegtLeerenOrdnerAnUndKopiertCurrent()
        {
            Quellbaum(Quelle);
            Directory.CreateDirectory(P(Ziel));

            Assert.Equal(0, Starte("OBMENO-Pilot"));

            // The Pilot folder is created empty, since neither source tree has an OBMENO-Pilot
            // folder to copy.
            Assert.Empty(Directory.GetFileSystemEntries(P(Ziel, "OBMENO-Pilot")));
            Assert.True(File.Exists(P(Ziel, "current", "sub", "cur.txt")));
            Assert.False(Directory.Exists(P(Ziel, "OBMENO-Geo")));
        }
    }
}
