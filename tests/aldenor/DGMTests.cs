/*
 * Builds terrain models from point lists and checks their interpolated heights against a known
 * plane. Gitter lays a 5 x 5 grid on Ebene and triangulates it; three tests share it, so any point
 * inside can be compared with the plane's exact height. Further tests cover triangulation refusing
 * degenerate input, cutting a sub-net out of the model, and extending a profile line across it
 * before interpolating heights.
 */
using System;
using System.Linq;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using Xunit;

namespace Tests.aldenor
{
    // The terrain model's rules: triangulation, height interpolation, sub-net and profile cuts.
    public class DGMTests
    {
        // z = 0.05 x - 0.02 y + 100 on a 5 x 5 grid (10 m spacing) at UTM-sized coordinates
        private static double Ebene(double dX, double dY)
        {
            // Worked values: at (500040, 5400000) the height is 0.05·40 + 100 = 102, the largest
            // on the grid; at (500000, 5400040) it is 100 − 0.8 = 99.2.
            return 0.05 * (dX - 500000) - 0.02 * (dY - 5400000) + 100;
        }

        private static CL_aldenorDGM Gitter()
        {
            CL_aldenorDGM clDgm = new CL_aldenorDGM(new CL_aldenorDGM_App());
            // Starts at −1 and is updated by ref on each AddNewPunkt; after the 25 points it is
            // 24.
            int nIndex = -1;
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 5; j++)
                    clDgm.Punkte.AddNewPunkt(new Point3D(500000 + 10 * i, 5400000 + 10 * j, Ebene(500000 + 10 * i, 5400000 + 10 * j)), i + "/" + j, ref nIndex);
            Assert.Equal(24, nIndex);
            // Every test that uses the grid depends on this triangulation succeeding.
            Assert.True(clDgm.DoTriangulation(false));
            return clDgm;
        }

        [Fact]
        public void Triangulation_And_HeightInterpolation()
        {
            CL_aldenorDGM clDgm = Gitter();
            // R is the x extent and H the y extent: 0 to 40 m from the grid origin in each
            // direction.
            Assert.Equal(new[] { 500000.0, 500040.0, 5400000.0, 5400040.0 }, new[] { clDgm.R_min, clDgm.R_max, clDgm.H_min, clDgm.H_max });
            // The highest point is the east end of the southern row: 102.
            Assert.Equal(Ebene(500040, 5400000), clDgm.Punkte.m_dZ_max, 9);

            int nDreieck = -1;
            // The fixed seed 7 makes the 50 random points the same on every run; nDreieck is
            // carried from one call to the next by ref.
            Random clZufall = new Random(7);
            for (int k = 0; k < 50; k++)
            {
                Point3D clPkt = new Point3D(500000 + 40 * clZufall.NextDouble(), 5400000 + 40 * clZufall.NextDouble(), 0);
                Assert.True(clDgm.InterpolPktHoehe(clPkt, ref nDreieck));
                Assert.Equal(Ebene(clPkt.X, clPkt.Y), clPkt.Z, 6);
                Assert.True(nDreieck >= 0);
            }
            // corners and edges belong to the model, outside does not
            Point3D clEcke = new Point3D(500040, 5400040, 0);
            Assert.True(clDgm.InterpolPktHoehe(clEcke, ref nDreieck));
            Assert.Equal(Ebene(500040, 5400040), clEcke.Z, 6);
            // A point only 0.01 m beyond the east edge is rejected, and nDreieck is set back to
            // −1.
            Assert.False(clDgm.InterpolPktHoehe(new Point3D(500040.01, 5400020, 0), ref nDreieck));
            Assert.Equal(-1, nDreieck);
            Assert.False(clDgm.IsDynDGM);
            Point3D clDyn = new Point3D(500015, 5400015, 0);
            // Even though the model is not dynamic, DynDGM_InterpolPktHoehe still returns the
            // plane's height.
            Assert.True(clDgm.DynDGM_InterpolPktHoehe(clDyn));
            Assert.Equal(Ebene(500015, 5400015), clDyn.Z, 6);
        }

        [Fact]
        public void Triangulation_NeedsThreePointsNotOnALine()
        {
            CL_aldenorDGM clDgm = new CL_aldenorDGM(new CL_aldenorDGM_App());
            int nIndex = -1;
            clDgm.Punkte.AddNewPunkt(new Point3D(0, 0, 1), "1", ref nIndex);
            clDgm.Punkte.AddNewPunkt(new Point3D(5, 5, 1), "2", ref nIndex);
            // Two points cannot form a triangle.
            Assert.False(clDgm.DoTriangulation(false));
            clDgm.Punkte.AddNewPunkt(new Point3D(10, 10, 1), "3", ref nIndex);
            clDgm.Punkte.AddNewPunkt(new Point3D(10, 10, 7), "3a", ref nIndex);
            // Three points on the line y = x, plus a second height at (10, 10), are still refused.
            Assert.False(clDgm.DoTriangulation(false));
            clDgm.Punkte.AddNewPunkt(new Point3D(10, 0, 3), "4", ref nIndex);
            // The point at (10, 0) lies off the line, so triangulation now succeeds.
            Assert.True(clDgm.DoTriangulation(false));
            int nDreieck = -1;
            Point3D clPkt = new Point3D(7.5, 2.5, 0);
            Assert.True(clDgm.InterpolPktHoehe(clPkt, ref nDreieck));
            // 2.0 = 1 + 0.2·7.5 − 0.2·2.5, the plane through height 1 at (0, 0), height 3 at (10,
            // 0) and height 1 on y = x, so the height 7 at (10, 10) plays no part here.
            Assert.Equal(2.0, clPkt.Z, 9);
        }

        [Fact]
        public void SubNet_KeepsTheSurfaceInItsWindow()
        {
            CL_aldenorDGM clDgm = Gitter();
            CL_aldenorDGM_VDRAW clVd = new CL_aldenorDGM_VDRAW(new CL_aldenorDGM_App(), new VectorDraw.Professional.vdObjects.vdDocument());
            int nIndex = -1;
            foreach (Point3D clPkt in new[] { new Point3D(0, 0, 0), new Point3D(100, 0, 0), new Point3D(0, 100, 0) })
                clVd.Punkte.AddNewPunkt(clPkt, "", ref nIndex);
            clVd.DoTriangulation(false);
            // On the VDRAW model, the sub-net keeps the derived type.
            Assert.IsType<CL_aldenorDGM_VDRAW>(clVd.CreateSubNet(new Point3D(-5, -5, 0), new Point3D(5, 5, 0)));

            CL_aldenorDGM clTeil = clDgm.CreateSubNet(new Point3D(500002, 5400002, 0), new Point3D(500012, 5400012, 0));
            // With a 10 m grid, a window from 2 to 12 m reaches no further than the grid line at
            // 20 m.
            Assert.True(clTeil.R_max <= 500020 && clTeil.H_max <= 5400020);
            int nDreieck = -1;
            Point3D clInnen = new Point3D(500007, 5400009, 0);
            Assert.True(clTeil.InterpolPktHoehe(clInnen, ref nDreieck));
            Assert.Equal(Ebene(500007, 5400009), clInnen.Z, 6);
            // A point near the far corner of the full model lies outside the sub-net.
            Assert.False(clTeil.InterpolPktHoehe(new Point3D(500035, 5400035, 0), ref nDreieck));
            // A window that misses the model entirely yields null.
            Assert.Null(clDgm.CreateSubNet(new Point3D(600000, 5400000, 0), new Point3D(600010, 5400010, 0)));
        }

        [Fact]
        public void ProfileCut_GetsTheEdgePointsAndTheirHeights()
        {
            CL_aldenorDGM clDgm = Gitter();
            // Marks a point that has no height yet, as passed to SchnittspurInterpolieren.
            const double dKeineHoehe = 99999.999;
            // The trace runs at y = 15 m from x = −5 to 25 m, so it starts 5 m west of the model.
            PolyLine3D clSpur = new PolyLine3D { new Point3D(499995, 5400015, 0), new Point3D(500025, 5400015, 0) };
            CL_aldenorProfilePoly clProfil = new CL_aldenorProfilePoly(clSpur);
            foreach (CL_aldenorProfilePoint clPkt in clProfil)
            {
                clPkt.m_bOrgPkt = true;
                clPkt.m_dZinterpoliert = dKeineHoehe;
            }
            clDgm.SchnittspurErweitern(clProfil, true);
            // the cut enters the model at x = 500000 and crosses an edge at least at every grid line
            Assert.True(clProfil.Count > 5);
            // The inserted points keep the order of the trace.
            Assert.Equal(clProfil.Select(clPkt => clPkt.X).OrderBy(d => d), clProfil.Select(clPkt => clPkt.X));
            // Still exactly the two original ends; every other point was inserted.
            Assert.Equal(2, clProfil.Count(clPkt => clPkt.m_bOrgPkt));
            Assert.All(clProfil.Where(clPkt => !clPkt.m_bOrgPkt), clPkt => Assert.Equal(Ebene(clPkt.X, clPkt.Y), clPkt.m_dZinterpoliert, 6));

            clDgm.SchnittspurInterpolieren(clProfil, dKeineHoehe);
            Assert.Equal(dKeineHoehe, clProfil[0].m_dZinterpoliert);
            // The start at x = −5 m lies outside the model and keeps the marker; every other
            // point, including the end at 25 m, gets the plane's height.
            Assert.All(clProfil.Skip(1), clPkt => Assert.Equal(Ebene(clPkt.X, clPkt.Y), clPkt.m_dZinterpoliert, 6));
        }
    }
}
