/*
 * Checks that the checkpoint store writes each added record to its XML file at once, and that
 * reading the file back restores the file name, the keys and the record fields. It also checks
 * that the next key after a reload carries on from the highest one, and that a blank file name
 * keeps records in memory without writing a file.
 */
using System;
using System.IO;
using aldenor.GEO;
using obmeno;
using obmeno.PaL;
using obmeno.Util;
using Xunit;

namespace Tests.CheckPoints
{
    // The store of the daily checkpoint dialog: records appended and saved to <site>\CheckPoints.xml,
    // read back as the dialog reads it.
    public class CheckPointsTests
    {
        [Fact]
        public void AddAndSave_ReadBack_Keys_MaxKey_And_Blank_Name()
        {
            // A folder with a new GUID in its name gives each run its own empty directory, so the
            // file check at the end sees only what this test wrote.
            string csOrdner = Path.Combine(Path.GetTempPath(), "i8-checkpoints-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(csOrdner);
            try
            {
                string csDatei = Path.Combine(csOrdner, "CheckPoints.xml");
                CL_obmenoCheckPoints clStore = new CL_obmenoCheckPoints(csDatei);

                CL_obmenoPoint clGemessen = new CL_obmenoPoint();
                clGemessen.Attributes.PointNo = "FP 12";
                clGemessen.obmenoPoint = new Point3D(100.02, 200.01, 50.03);
                CL_obmenoCheckPoint clMessung = new CL_obmenoCheckPoint()
                {
                    ReferencePoint = new Point3D(100, 200, 50),
                    MeassurPoint = clGemessen,
                    ReferencePointID = "FP 12",
                    dX = 0.02,
                    PC_Time = new DateTime(2026, 12, 14, 7, 30, 0),
                    IsMeasure = true
                };
                // The first record sets only its time, so it also shows which field values an
                // otherwise empty record reads back with.
                clStore.AddAndSave(new CL_obmenoCheckPoint() { PC_Time = new DateTime(2026, 12, 13, 7, 0, 0) });
                clStore.AddAndSave(clMessung);

                CL_obmenoCheckPoints clGelesen = Cl_XmlSerDeser<CL_obmenoCheckPoints>.DeserializeXMLFile(csDatei);
                Assert.Equal(csDatei, clGelesen.FullFileName);
                Assert.Equal(2, clGelesen.CheckPoints.MaxKey);
                // Keys start at 1 and go up in the order records were added, so the first record
                // has key 1 and the measured one has key 2.
                Assert.Equal(new[] { 1, 2 }, clGelesen.CheckPoints.CheckPointEntries.Keys);
                CL_obmenoCheckPoint clLetzte = clGelesen.CheckPoints.CheckPointEntries[clGelesen.CheckPoints.MaxKey];
                // Only the date part is compared, so the check does not depend on how the time of
                // day is written and read back.
                Assert.Equal(new DateTime(2026, 12, 14), clLetzte.PC_Time.Date);
                Assert.True(clLetzte.IsMeasure);
                Assert.Equal("FP 12", clLetzte.MeassurPoint.Attributes.PointNo);
                Assert.Equal(50.03, clLetzte.MeassurPoint.obmenoPoint.Z);
                Assert.Equal(200, clLetzte.ReferencePoint.Y);
                Assert.Equal(0.02, clLetzte.dX);
                // The first record was saved with no dX, and the test expects it to read back as
                // 99.9.
                Assert.Equal(99.9, clGelesen.CheckPoints.GetValue(1).dX);
                Assert.False(clGelesen.CheckPoints.GetValue(1).IsMeasure);

                // The next record read back continues the keys.
                clGelesen.Add(new CL_obmenoCheckPoint());
                Assert.Equal(3, clGelesen.CheckPoints.MaxKey);

                // Without a file name (the dialog without site points) records stay in memory only.
                CL_obmenoCheckPoints clOhneDatei = new CL_obmenoCheckPoints(" ");
                clOhneDatei.AddAndSave(new CL_obmenoCheckPoint());
                Assert.Equal(1, clOhneDatei.CheckPoints.MaxKey);
                // Only the named file is in the folder, so the store with the blank name wrote
                // nothing here.
                Assert.Equal(new[] { "CheckPoints.xml" }, Array.ConvertAll(Directory.GetFiles(csOrdner), Path.GetFileName));
            }
            finally
            {
                // The folder is deleted even when an assertion fails, so no temporary directories
                // are left behind.
                Directory.Delete(csOrdner, true);
            }
        }
    }
}
