/*
 * Tests that drive the machine models (excavator, dozer, rover, barge) through DataChanged and
 * check the world points, heights and distances they derive, along with the angle calibrations and
 * the XML save/load round trip. Each test builds its own objects, sets geometry or calibration
 * first, then calls DataChanged or Calculate, and only then reads results. AssertPoint and Bagger
 * are shared helpers, so changing Bagger's numbers shifts the expected values in both the pose
 * test and the settings test. The settings test writes files under a GUID-named temp prefix and
 * deletes them in a finally block.
 */
using System;
using System.IO;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using aldenor.VDRAW;
using talreLia;
using VectorDraw.Professional.vdObjects;
using Xunit;

namespace Tests.talreLia
{
    // The machine poses from GNSS, heading and tilts, their heights to terrain and design, and the
    // calibrations they rest on.
    public class MachineTests
    {
        /// <summary>
        /// Checks each coordinate separately to 6 decimal places, with the expected value first as
        /// xUnit expects.
        /// </summary>
        internal static void AssertPoint(double dX, double dY, double dZ, Point3D clPkt)
        {
            Assert.Equal(dX, clPkt.X, 6);
            Assert.Equal(dY, clPkt.Y, 6);
            Assert.Equal(dZ, clPkt.Z, 6);
        }

        /// <summary>
        /// Excavator used by two tests: GPS antenna (0,1,3) from the base point, boom foot
        /// (1,0,1.5) from it, boom 5 m long, angles in degrees.
        /// </summary>
        internal static Cl_Loader Bagger()
        {
            Cl_Loader clBagger = new Cl_Loader();
            clBagger.UnitAngles = eAldenorUnitAngle.Degree;
            clBagger.DistBasePnt2GPS = new Point3D(0, 1, 3);
            clBagger.DistBasePnt2Ausleger = new Point3D(1, 0, 1.5);
            clBagger.Ausleger1.Dimensions.Length = 5;
            return clBagger;
        }

        [Fact]
        public void Excavator_PoseFromGnssHeadingAndTilts()
        {
            Cl_Loader clBagger = Bagger();
            // heading 90°: the machine's X axis points north (+Y)
            clBagger.DataChanged(new Point3D(1000, 2000, 100), 90, 0, 0, 30, 0);

            // Traced: at heading 90 the machine Y axis maps to world -X, so the antenna offset
            // (0,1,3) becomes (-1,0,3) and the base is 1000+1, 2000, 100-3.
            AssertPoint(1001, 2000, 97, clBagger.AktBasisPkt_Drehkreuz);
            AssertPoint(1000, 2000, 100, clBagger.AktGPS_Position);
            // Boom foot is base plus (0,1,1.5) after turning, i.e. (1001,2001,98.5); at 30° the 5
            // m boom adds 5·cos30 north and 5·sin30 = 2.5 up, giving Z 101.
            AssertPoint(1001, 2001 + 5 * Math.Cos(Math.PI / 6), 101, clBagger.Ausleger1.Position2);
            // shovel tips 1.2 ahead of the boom end, 1.1 to each side, 0.3 down
            AssertPoint(1002.1, 2002.2 + 5 * Math.Cos(Math.PI / 6), 100.7, clBagger.LadeLoeffel.LoeffelSpitzeRechts);
            // Facing north the right tip is east (+X) and the left tip west, 1.1 either side of
            // the boom end's X of 1001.
            AssertPoint(999.9, 2002.2 + 5 * Math.Cos(Math.PI / 6), 100.7, clBagger.LadeLoeffel.LoeffelSpitzeLinks);

            // a 10° forward tilt lifts the boom foot 1 m ahead of the base by sin(10°)
            clBagger.DataChanged(new Point3D(1000, 2000, 100), 0, 10, 0, 0, 0);
            // Kept from the first recompute; the assertion after the boom offset change reuses
            // this Z, so it relies on the base point not moving with that offset.
            Point3D clBasis = clBagger.AktBasisPkt_Drehkreuz;
            Assert.Equal(clBasis.Z + Math.Sin(Math.PI / 18) + 1.5 * Math.Cos(Math.PI / 18), clBagger.Ausleger1.Position1.Z, 6);

            // a 0.5 m boom offset upward lifts the boom foot with it
            clBagger.DistOffset2Ausleger = new Point3D(0, 0, 0.5);
            // DataChanged is called again so the pose is rebuilt with the new offset: 1.5 + 0.5 =
            // 2.0 m, scaled by cos10° under the tilt.
            clBagger.DataChanged(new Point3D(1000, 2000, 100), 0, 10, 0, 0, 0);
            Assert.Equal(clBasis.Z + Math.Sin(Math.PI / 18) + 2.0 * Math.Cos(Math.PI / 18), clBagger.Ausleger1.Position1.Z, 6);
        }

        [Fact]
        public void Dozer_BladeCornersAndHeights()
        {
            vdDocument clDoc = new vdDocument();
            Cl_Caterpillar clRaupe = new Cl_Caterpillar();
            // The dozer is bound to this document, in which the design lines below are also
            // created.
            clRaupe.Initialize_VD(clDoc, "", "", "", 3);
            clRaupe.OffsetParameter = new CL_aldenorPolyOffsetParameter();
            // heading 100 gon (90°)
            clRaupe.DataChanged(new Point3D(500, 600, 50), 100, 0, 0);

            // Facing north, the left corner is west of the right one; the corners span 2.5 m
            // (499.5 to 502), and Z is 50 - 1.8.
            AssertPoint(499.5, 600.3, 48.2, clRaupe.Shield.ShieldPosition_WorldBottomLeft);
            AssertPoint(502, 600.3, 48.2, clRaupe.Shield.ShieldPosition_WorldBottomRight);
            // the base point, 0.3 ahead, 0.75 right of and 1.8 below the antenna, turned with the machine
            AssertPoint(500.75, 600.3, 48.2, clRaupe.AktBasisPkt);
            // With the Middle reference, the height equals the base point's Z.
            Assert.Equal(48.2, clRaupe.ShieldHeightNN(eEquipmentReference.Middle), 6);

            CL_aldenorDGM_VDRAW clDgm = clRaupe.CreatePlane(new Point3D(500, 600, 0), 20, 47.7, new CL_aldenorDGM_App());
            // Plane at 47.7 under a blade at 48.2: the difference is blade minus terrain, +0.5.
            Assert.Equal(0.5, clRaupe.ShieldDeltaHeight(clDgm, eEquipmentReference.Middle, 0), 6);
            // Auto gives the same 0.5 here, where no design line has been selected yet.
            Assert.Equal(0.5, clRaupe.ShieldDeltaHeight(clDgm, eEquipmentReference.Auto, 0), 6);

            // a design line 2 m east of the blade, falling to the north
            vdHandle clLinie = CL_aldenorVDRAW.CreateLine(clDoc, new Point3D(502.75, 590, 49), new Point3D(502.75, 610, 48), "Plan", System.Drawing.Color.Blue, null);
            clRaupe.SetSelectedFigure(clLinie, 0.0, 1, new CL_aldenorPolyOffsetParameter());
            // With no terrain passed, the selected line is used: at Y 600.3 it has fallen 10.3/20
            // of 1 m from 49, i.e. 48.485, so the result is 48.2 - 48.485 = -0.285.
            Assert.Equal(48.2 - 48.485, clRaupe.ShieldDeltaHeight(null, eEquipmentReference.Middle, 0), 6);
            // signed by the heading (degrees): on the right facing north, on the left facing south
            Assert.Equal(2.0, clRaupe.DistanceToSelectedFigure(90, eEquipmentReference.Middle), 6);
            Assert.Equal(-2.0, clRaupe.DistanceToSelectedFigure(270, eEquipmentReference.Middle), 6);

            // Auto with one design line 2 m west of the left corner: the left corner becomes the reference
            clLinie = CL_aldenorVDRAW.CreateLine(clDoc, new Point3D(497.5, 590, 49), new Point3D(497.5, 610, 48), "Plan", System.Drawing.Color.Blue, null);
            // Replaces the east line with one at X 497.5, which lies west of the left corner at
            // 499.5.
            clRaupe.SetSelectedFigure(clLinie, 0.0, 1, new CL_aldenorPolyOffsetParameter());
            clRaupe.EquipmentReferencePointPosition = eEquipmentReference.Auto;
            // DataChanged is called again after switching to Auto so the automatic reference is
            // chosen against the new line.
            clRaupe.DataChanged(new Point3D(500, 600, 50), 100, 0, 0);
            Assert.Equal(eEquipmentReference.Left, clRaupe.EquipmentAutoReferencePointPosition);
            // The actual reference point then coincides with the bottom-left corner checked
            // earlier.
            AssertPoint(499.5, 600.3, 48.2, clRaupe.Shield.ActualReferencePoint);
        }

        [Fact]
        public void Rover_BasePointAndHeights()
        {
            Cl_Rover clRover = new Cl_Rover();
            // Rover takes only a position, without heading or tilts.
            clRover.DataChanged(new Point3D(10, 20, 105.3));
            CL_aldenorDGM_VDRAW clDgm = clRover.CreatePlane(new Point3D(10, 20, 0), 5, 103.2, new CL_aldenorDGM_App());

            // The antenna is 2.1 m above the plane at 103.2; with an offset argument of -0.1 the
            // result is 0.2.
            Assert.Equal(0.2, clRover.DeltaHeight(clDgm, -0.1), 6);
            // NaN is returned both without terrain and, below, when the rover at X 30 lies 20 m
            // from the plane's centre, beyond its size of 5.
            Assert.True(double.IsNaN(clRover.DeltaHeight(null, 0)));
            clRover.DataChanged(new Point3D(30, 20, 105.3));
            Assert.True(double.IsNaN(clRover.DeltaHeight(clDgm, 0)));
        }

        [Fact]
        public void Barge_PositionFromTransportOffset()
        {
            Cl_Pram clPrahm = new Cl_Pram();
            clPrahm.UnitAngles = eAldenorUnitAngle.Degree;
            clPrahm.TransportPosition = new Point3D(10, 2.5, 0);
            clPrahm.TransportDirection = 0;
            // Copied before the first update because, in the status the barge has at that point,
            // DataChanged leaves the position unchanged.
            Point3D clVorher = new Point3D(clPrahm.m_clActualPosition);
            clPrahm.DataChanged(new Point3D(100, 50, 5), 90);
            AssertPoint(clVorher.X, clVorher.Y, clVorher.Z, clPrahm.m_clActualPosition);

            clPrahm.Status = ePramStatus.Moving;
            clPrahm.DataChanged(new Point3D(100, 50, 5), 90);
            // Once Moving: at heading 90 the transport offset's 10 m along X lands as -10 in Y (50
            // → 40) and its 2.5 m along Y as +2.5 in X (100 → 102.5).
            AssertPoint(102.5, 40, 5, clPrahm.m_clActualPosition);
        }

        [Fact]
        public void AngleCalibrations_Boom_UpperCarriage_SlewingBoom()
        {
            // boom: heights of a 5 m boom whose sensor reads 2° too much, 1.5 m above the pivot
            Cl_Boom clAusleger = new Cl_Boom();
            // Heights are generated exactly from the stated model, so a fit can recover the 2°
            // bias with zero residuals.
            foreach (double dWinkel in new[] { -20.0, 0.0, 15.0, 40.0 })
                clAusleger.AddItem_AngleCalibration(dWinkel, 5 * Math.Sin((dWinkel - 2) * Math.PI / 180) + 1.5, eAldenorUnitAngle.Degree);
            // Before Calculate no correction is applied and the raw angle comes back.
            Assert.Equal(30.0, clAusleger.NormalizedAngle(30, eAldenorUnitAngle.Degree), 9);
            clAusleger.WinkelCalibration.Calculate();
            // After Calculate, 30 - 2 = 28; the next line checks that every item's residual height
            // is zero.
            Assert.Equal(28.0, clAusleger.NormalizedAngle(30, eAldenorUnitAngle.Degree), 9);
            Assert.All(clAusleger.WinkelCalibration.Items, clItem => Assert.Equal(0.0, clItem.DeltaHeight, 9));
            clAusleger.Clear_AngleCalibration();
            // Clearing the items returns the raw angle again.
            Assert.Equal(30.0, clAusleger.NormalizedAngle(30, eAldenorUnitAngle.Degree), 9);

            // upper carriage: 2° and 4° give a correction of 3° (a reading set not to be used does not count); 350° is
            // unwrapped to -10°, in every unit
            Cl_AngleCalibrationUpperCarriage clOberwagen = new Cl_AngleCalibrationUpperCarriage();
            clOberwagen.Add_Position0(2, eAldenorUnitAngle.Deg);
            clOberwagen.Add_Position0(20, eAldenorUnitAngle.Deg);
            // The 20° reading is turned off, so only 2° at position 0 and 4° at position 180 are
            // averaged: (2 + 4) / 2 = 3.
            clOberwagen.AnglesPosition0[1].Use = false;
            clOberwagen.Add_Position180(4, eAldenorUnitAngle.Deg);
            clOberwagen.Calculate();
            Assert.Equal(3.0, clOberwagen.CorrectionDegree, 9);
            // 350 is unwrapped to -10, then the 3° correction gives -13.
            Assert.Equal(-13.0, clOberwagen.NormalizedAngle(350, eAldenorUnitAngle.Deg), 9);
            // Same check in gon and radians: input and result are scaled by the unit, so the
            // correction is unit-independent.
            Assert.Equal(-13.0 * 400 / 360, clOberwagen.NormalizedAngle(350 * 400.0 / 360, eAldenorUnitAngle.Gon), 9);
            Assert.Equal(-13.0 * Math.PI / 180, clOberwagen.NormalizedAngle(350 * Math.PI / 180, eAldenorUnitAngle.Rad), 9);

            // slewing boom: the third reading is the zero, 10° -> 40° turns clockwise
            Cl_AngleCalibration_Schwenkausleger clSchwenk = new Cl_AngleCalibration_Schwenkausleger();
            foreach (double dWinkel in new[] { 10.0, 25.0, 40.0 })
                clSchwenk.MeasuredAngles.Add(new Cl_MeasuredAngle { AngleDegree = dWinkel });
            clSchwenk.Calculate();
            Assert.True(clSchwenk.Clockwise);
            // Zero at 40 and clockwise: a reading of 45 yields -5, the sign reversed from 45 - 40.
            Assert.Equal(-5.0, clSchwenk.NormalizedAngle(45, eAldenorUnitAngle.Deg), 9);

            // across 0/360: 350° -> 20° turns the same way as 10° -> 40°
            clSchwenk = new Cl_AngleCalibration_Schwenkausleger();
            // The readings cross 0/360, so this only passes if the 350 → 5 step counts as a turn
            // in the same direction as 5 → 20.
            foreach (double dWinkel in new[] { 350.0, 5.0, 20.0 })
                clSchwenk.MeasuredAngles.Add(new Cl_MeasuredAngle { AngleDegree = dWinkel });
            clSchwenk.Calculate();
            Assert.True(clSchwenk.Clockwise);
        }

        [Fact]
        public void BucketCalibration_And_BucketPosition()
        {
            Cl_Bucket clLoeffel = new Cl_Bucket();
            clLoeffel.Dimensions.Length_GI = 0.3;
            clLoeffel.Dimensions.Length_GJ = 0.5;
            clLoeffel.Dimensions.DistinctSensorX = true;
            Cl_Boom clStiel = new Cl_Boom();
            clStiel.BucketCalibration(clLoeffel);
            // Right triangle with legs GI and IJ: √(0.5² - 0.3²) = 0.4.
            Assert.Equal(0.4, clLoeffel.Dimensions.Length_IJ, 9);
            // 126.8698976° is 180° minus atan(0.4/0.3) = 53.1301024°.
            Assert.Equal(126.8698976, clLoeffel.Dimensions.m_dWinkel_HGJ_Delta_Degree, 6);

            // internal: the stick end G carries the bucket; level, its tips lie GI behind and IJ below G
            clStiel.Dimensions.Length = 5;
            // A 5 m stick from the origin at angle 0 puts its end G at (5,0,0).
            clStiel.SetPosition(new Point3D(0, 0, 0), 0, 0, eAldenorUnitAngle.Degree);
            clLoeffel.SetPosition(clStiel, 0, 0, 0, 0, 0, eAldenorUnitAngle.Degree);
            double dHalbeBreite = clLoeffel.Dimensions.Width * 0.5;
            // Tips at 5 - 0.3 = 4.7 and 0.4 below G; the right tip is on -Y, the left on +Y.
            AssertPoint(4.7, -dHalbeBreite, -0.4, clLoeffel.LoeffelSpitzeRechts);
            AssertPoint(4.7, dHalbeBreite, -0.4, clLoeffel.LoeffelSpitzeLinks);
            // With every angle zero, the bucket's inclination is 0.
            Assert.Equal(0.0, clLoeffel.ActualInclination(eAldenorUnitAngle.Degree), 9);
        }

        [Fact]
        public void Settings_SaveAndLoad_DozerAndExcavator()
        {
            // A GUID makes the prefix unique, so parallel runs do not share files and the cleanup
            // removes only this test's files.
            string csPfad = Path.Combine(Path.GetTempPath(), "talreLia_" + Guid.NewGuid().ToString("N"));
            try
            {
                Cl_Caterpillar clRaupe = new Cl_Caterpillar();
                clRaupe.ClipDistanceShieldFront = 7.5;
                Assert.True(clRaupe.SerializeXML(csPfad + "_raupe.xml"));
                Assert.Equal(7.5, Cl_Caterpillar.DeserializeXML(csPfad + "_raupe.xml").ClipDistanceShieldFront);

                Cl_Loader clBagger = Bagger();
                clBagger.CalibrationOberwagenNeigung_X.Add_Position0(2, eAldenorUnitAngle.Deg);
                clBagger.Ausleger1.AddItem_AngleCalibration(15, 1.2, eAldenorUnitAngle.Degree);
                Assert.True(clBagger.SerializeXML(csPfad + "_bagger.xml"));
                // Reloading checks that dimensions, offsets and both kinds of calibration items
                // survive the round trip.
                Cl_Loader clGeladen = Cl_Loader.DeserializeXML(csPfad + "_bagger.xml");
                Assert.NotNull(clGeladen);
                Assert.Equal(5.0, clGeladen.Ausleger1.Dimensions.Length);
                AssertPoint(0, 1, 3, clGeladen.DistBasePnt2GPS);
                Assert.Equal(2.0, clGeladen.CalibrationOberwagenNeigung_X.AnglesPosition0[0].AngleDegree);
                Assert.Equal(15.0, clGeladen.Ausleger1.WinkelCalibration.Items[0].AngleDegree, 9);
                // A file that was never written loads as null instead of throwing.
                Assert.Null(Cl_Loader.DeserializeXML(csPfad + "_fehlt.xml"));
            }
            finally
            {
                // Deletes every file with the prefix, whether or not the asserts above passed.
                foreach (string csDatei in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(csPfad) + "*"))
                    File.Delete(csDatei);
            }
        }
    }
}
