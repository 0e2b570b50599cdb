/*
 * Checks that a 3-D similarity transformation estimated from four exact point pairs recovers the
 * known scale, rotation and shift. Exact pairs must leave no residuals, and the forward and
 * reverse transforms must agree. An empty pair list must be rejected. A second test checks that
 * trace text is appended to the error log file.
 */
using System;
using System.IO;
using aldenor.GEO;
using talreLia;
using Xunit;

namespace Tests.talreLia
{
    // The 3-D similarity transformation from point pairs, and the error log.
    public class TransformationTests
    {
        [Fact]
        public void Transformation3D_FromPointPairs()
        {
            // targets: the sources turned 90° about Z, scaled 2 and shifted (100, 200, 5)
            aldenorTransformation clTrans = new aldenorTransformation();
            Point3D[] clQuellen = { new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(0, 10, 0), new Point3D(3, 4, 5) };
            for (int i = 0; i < clQuellen.Length; i++)
            {
                aldenorPointTransform clPaar = new aldenorPointTransform { PntNoUrsprung = (i + 1).ToString(), PntNoZiel = (i + 1).ToString() };
                clPaar.PntUrsprung.Set(clQuellen[i]);
                // A 90° turn about Z maps (x, y) to (−y, x), which is then doubled and shifted;
                // for example (10, 0, 0) becomes (100, 220, 5).
                clPaar.PntZiel.Set(100 - 2 * clQuellen[i].Y, 200 + 2 * clQuellen[i].X, 5 + 2 * clQuellen[i].Z);
                clTrans.Points.Add(clPaar);
            }

            Assert.Equal(aldenorTransResult.OK, clTrans.EstimateParameter(aldenorTransDimension.Trans_3D, true));
            Assert.Equal(2.0, clTrans.Saklierungsfaktor, 9);
            // A quarter turn is 100 gon.
            Assert.Equal(100.0, clTrans.RotationsWinkel_Z, 6);     // gon
            Assert.Equal(new[] { 100.0, 200.0, 5.0 }, Array.ConvertAll(clTrans.TranslationsVektor, d => Math.Round(d, 9)));
            Assert.True(clTrans.MaxLageGenauigkeit < 1e-9);
            // Exact data leaves every pair with a zero correction vector.
            Assert.All(clTrans.Points, clPaar => Assert.True(clPaar.Verbesserung.Distance3D(new Point3D()) < 1e-9));

            Point3D clZiel = new Point3D();
            // (1, 1, 1) maps to (100 − 2, 200 + 2, 5 + 2) = (98, 202, 7), and TransformR must map
            // it back.
            clTrans.Transform(new Point3D(1, 1, 1), clZiel);
            MachineTests.AssertPoint(98, 202, 7, clZiel);
            Point3D clZurueck = new Point3D();
            clTrans.TransformR(clZiel, clZurueck);
            MachineTests.AssertPoint(1, 1, 1, clZurueck);

            // A transformation with no pairs must report that there are not enough points.
            Assert.Equal(aldenorTransResult.ERR_3D_NotEnoughPoints, new aldenorTransformation().EstimateParameter(aldenorTransDimension.Trans_3D, false));
        }

        [Fact]
        public void ErrorLog_AppendsToTheTempFile()
        {
            // drive letters are plain characters here: the file name is relative to the working directory
            string csDatei = Path.Combine(Environment.CurrentDirectory, @"C:\Temp\" + Cl_Trace.FILENAME);
            // A GUID makes the text unique, so an entry from an earlier run in the appended file
            // cannot satisfy the check.
            string csText = "talreLia " + Guid.NewGuid();
            Cl_Trace.Trace(csText);
            // Each entry must be followed by a blank line, that is, two CRLF pairs.
            Assert.Contains(csText + "\r\n\r\n", File.ReadAllText(csDatei));
        }
    }
}
