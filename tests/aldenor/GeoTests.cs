/*
 * Checks unit conversions, XML round trips, point rotations, perpendicular feet and the matrix
 * routines against values worked out by hand. Each test builds its own points and matrices.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using aldenor.GEO;
using aldenor.Matrix;
using Xunit;

namespace Tests.aldenor
{
    // The geometry, matrix and language rules that the drawing and the machine models rest on.
    public class GeoTests
    {
        [Fact]
        public void UnitConversions_And_Aliases()
        {
            // 100 gon, 90 degrees and π/2 rad are the same angle.
            Assert.Equal(Math.PI / 2, aldenorGeo.Angle2Rad(100, eAldenorUnitAngle.Gon), 12);
            Assert.Equal(Math.PI / 2, aldenorGeo.Angle2Rad(90, eAldenorUnitAngle.DEG), 12);
            Assert.Equal(1.5, aldenorGeo.Angle2Rad(1.5, eAldenorUnitAngle.Radiant));
            Assert.Equal(200.0, aldenorGeo.Rad2Angle(Math.PI, eAldenorUnitAngle.AldenorAngleGon), 12);
            Assert.Equal(100.0, aldenorGeo.Grad2Gon(90), 12);
            // −π/18 is −10 degrees, brought into the range from 0 to 360 as 350.
            Assert.Equal(350.0, aldenorGeo.Rad2AngleRoundedGeZero(-Math.PI / 18, eAldenorUnitAngle.Deg, 8));
        }

        [Fact]
        public void Point3D_And_Unit_XmlRoundTrip()
        {
            StringWriter clText = new StringWriter();
            new XmlSerializer(typeof(Point3D[])).Serialize(clText, new[] { new Point3D(1.5, -2, 3) });
            Point3D clPkt = ((Point3D[])new XmlSerializer(typeof(Point3D[])).Deserialize(new StringReader(clText.ToString())))[0];
            Assert.Equal(new[] { 1.5, -2.0, 3.0 }, clPkt.Copy());

            clText = new StringWriter();
            new XmlSerializer(typeof(eAldenorUnitAngle)).Serialize(clText, eAldenorUnitAngle.geu_rad);
            // geu_rad and Rad compare equal, so the round trip returns Rad.
            Assert.Equal(eAldenorUnitAngle.Rad, new XmlSerializer(typeof(eAldenorUnitAngle)).Deserialize(new StringReader(clText.ToString())));
        }

        [Fact]
        public void Rotations_And_Directions()
        {
            Point3D clPkt = new Point3D(2, 1, 0);
            // Rotating about (1, 1) by π/2: the offset (1, 0) turns into (0, 1), which gives (1,
            // 2).
            clPkt.Rotation_Z_Axis(new Point3D(1, 1, 0), Math.PI / 2);
            Assert.Equal(new[] { 1.0, 2.0, 0.0 }, new[] { Math.Round(clPkt.X, 12), Math.Round(clPkt.Y, 12), clPkt.Z });
            clPkt = new Point3D(0, 1, 0);
            clPkt.Rotation_X_Axis(new Point3D(), Math.PI / 2);
            Assert.Equal(1.0, clPkt.Z, 12);

            // The direction angle is 100 gon for a target due east along +x.
            Assert.Equal(100.0, aldenorGeo.Richtungswinkel(new Point3D(), new Point3D(1, 0, 0)), 12);
            // 10 − 390 = −380, brought into range as −20.
            Assert.Equal(-20.0, aldenorGeo.DiffRichtungswinkel(10, 390), 9);
            clPkt = new Point3D();
            // A bearing of 100 gon over 2 m moves the point 2 m along x.
            clPkt.AddOffset2D_RiWklGon(100, 2);
            Assert.Equal(2.0, clPkt.X, 12);
        }

        [Fact]
        public void PerpendicularFoot()
        {
            Point3D clFuss = aldenorGeo.LotPntLine2D(new Point3D(2.5, 3, 0), new Point3D(0, 0, 100), new Point3D(10, 0, 102), true);
            // The foot lies a quarter of the way along the line, so its height is 100 + 0.25·2 =
            // 100.5.
            Assert.Equal(new[] { 2.5, 0.0, 100.5 }, new[] { clFuss.X, clFuss.Y, clFuss.Z });
            // With true, a foot before the start point at x = −1 gives null.
            Assert.Null(aldenorGeo.LotPntLine2D(new Point3D(-1, 3, 0), new Point3D(0, 0, 0), new Point3D(10, 0, 0), true));
            // With false, the foot on the extended line is returned.
            Assert.Equal(-1.0, aldenorGeo.LotPntLine(new Point3D(-1, 3, 3), new Point3D(0, 0, 0), new Point3D(10, 0, 0), false).X);
        }

        [Fact]
        public void Matrix_Svd_And_RotationLine()
        {
            // A is a rotation of 90 degrees about Z: U * V^T gives A back, singular values 1
            CL_aldenorMatrix clA = new CL_aldenorMatrix(3, 3);
            clA[0, 1] = -1; clA[1, 0] = 1; clA[2, 2] = 1;
            // U starts as a copy of A; V and the three singular values are filled by the call.
            CL_aldenorMatrix clU = clA.Copy(), clV = new CL_aldenorMatrix(3, 3);
            double[] dW = new double[3];
            CL_aldenorMatrix.Singulaerwertzerlegung(clA, clU, dW, clV);
            Assert.All(dW, w => Assert.Equal(1.0, w, 12));
            CL_aldenorMatrix clR = clU.Multiply(clV.Transpose());
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Assert.Equal(clA[i, j], clR[i, j], 12);
            // A 2-vector does not fit a 3 x 3 matrix, so the product is null.
            Assert.Null(clA.Multiply(new double[2]));

            // quarter turn about the vertical axis through (1,1,0)
            Point3D clPkt = CL_aldenorMatrix.RotationLine_3D(new Point3D(1, 1, 0), new Point3D(1, 1, 5), Math.PI / 2).Multiply(new Point3D(2, 1, 3));
            // The same quarter turn as in Rotations_And_Directions, (2, 1) → (1, 2), with the z of
            // 3 unchanged along the vertical axis.
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, new[] { Math.Round(clPkt.X, 12), Math.Round(clPkt.Y, 12), Math.Round(clPkt.Z, 12) });
        }
    }
}
