/*
 * Exercises the static drawing helpers of CL_aldenorVDRAW against a vdDocument and inspects the
 * entities they create. Most helpers return a handle, which Find resolves back into the typed
 * figure in the same document, so geometry, layer, pen, fill and extended data can be checked.
 * Helpers that return no handle are checked through the active layout's entity list, by counting
 * it before the call or taking its last item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using aldenor.GEO;
using aldenor.VDRAW;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.ExtendedObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace Tests.aldenor
{
    // The drawing jobs of CL_aldenorVDRAW on a stand-in document.
    public class VdrawTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test starts with an empty
        /// document; GrDraw_TemporaryScreenLines relies on this when it expects zero entities.
        /// </summary>
        readonly vdDocument m_vdDoc = new vdDocument();

        /// <summary>
        /// Looks the handle up with the expected figure type and casts the result to it.
        /// </summary>
        T Find<T>(vdHandle clHandle) where T : vdFigure { return (T)m_vdDoc.FindFromHandle(clHandle, typeof(T)); }

        [Fact]
        public void BlockInsert_ByNameOrFile()
        {
            // An unknown name that names no existing file gives a null handle.
            Assert.Null(CL_aldenorVDRAW.BlockInsert_HDL(m_vdDoc, "missing/none.vdml", new Point3D(), 1.0, 0.0, "L", null));

            // A unique, empty temporary file; the inserted block is named after the file name
            // without its extension, and finally deletes the file.
            string csFile = Path.Combine(Path.GetTempPath(), "Bagger_" + Guid.NewGuid().ToString("N") + ".vdml");
            File.WriteAllText(csFile, "");
            try
            {
                // This overload takes separate x, y and z scales followed by the rotation.
                vdHandle clHandle = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDoc, csFile, new Point3D(1, 2, 3), 2.0, 3.0, 4.0, 0.5, "Machine", null);
                vdInsert clInsert = Find<vdInsert>(clHandle);
                Assert.Equal(Path.GetFileNameWithoutExtension(csFile), clInsert.Block.Name);
                Assert.Equal(new[] { 1.0, 2.0, 3.0, 2.0, 3.0, 4.0, 0.5 }, new[] { clInsert.InsertionPoint.x, clInsert.InsertionPoint.y, clInsert.InsertionPoint.z, clInsert.Xscale, clInsert.Yscale, clInsert.Zscale, clInsert.Rotation });
                Assert.Equal("Machine", clInsert.Layer.Name);
                // The insert lands in the active layout's entities.
                Assert.Contains(clInsert, m_vdDoc.ActiveLayOut.Entities);
            }
            finally { File.Delete(csFile); }

            // by name from the drawing, with the text of the first attribute
            vdBlock clBlock = new vdBlock(m_vdDoc, "Rover");
            // One attribute definition, so the text passed to the insert goes into the first
            // attribute.
            clBlock.Entities.AddItem(new vdAttribDef { TagString = "NR", ValueString = "?" });
            m_vdDoc.Blocks.AddItem(clBlock);
            vdInsert clRover = Find<vdInsert>(CL_aldenorVDRAW.BlockInsert_HDL(m_vdDoc, "Rover", new Point3D(), 1.5, 0.0, "L", "P17", null));
            Assert.Same(clBlock, clRover.Block);
            // The single scale of 1.5 also applies to z.
            Assert.Equal(1.5, clRover.Zscale);
            Assert.Equal("P17", clRover.Attributes[0].ValueString);
        }

        [Fact]
        public void Polyline2D_AutoClose_Fill_XData()
        {
            // Five points whose last point has the same x and y as the first, but a different z.
            Point3D[] aclPkt = { new Point3D(0, 0, 5), new Point3D(10, 0, 6), new Point3D(10, 10, 7), new Point3D(0, 10, 8), new Point3D(0, 0, 9) };
            CL_aldenorXData clXData = new CL_aldenorXData("OBMENO", "Rand", 7);
            vdPolyline clPoly = Find<vdPolyline>(CL_aldenorVDRAW.CreatePolyline2D(m_vdDoc, aclPkt, 0, 5, 2.0, VdConstSplineFlag.SFlagSTANDARD, 0.1, "L", (short)1, clXData));
            // The repeated end point is dropped and the polyline is flagged closed instead: five
            // points give four vertices.
            Assert.Equal(4, clPoly.VertexList.Count);
            Assert.Equal(VdConstPlineFlag.vdPLINE_CLOSED, clPoly.Flag);
            // The given elevation of 2.0 replaces the points' own heights 5 to 9.
            Assert.All(clPoly.VertexList, v => Assert.Equal(2.0, v.z));
            Assert.Equal(0.1, clPoly.PenWidth);
            // The XData name and number are joined as "Rand_7" under the application name.
            Assert.Equal("Rand_7", clPoly.XProperties.FindName("OBMENO").PropValue);

            // three points with equal ends: 2 vertices, open
            vdPolyline clOpen = Find<vdPolyline>(CL_aldenorVDRAW.CreatePolyline2D(m_vdDoc, new[] { aclPkt[0], aclPkt[1], aclPkt[4] }, 3, 0.0, 0.0, "L", (short)1, null));
            Assert.Equal(2, clOpen.VertexList.Count);
            Assert.Equal(VdConstPlineFlag.PlFlagOPEN, clOpen.Flag);

            // filled, transparent system colour; the XData of the identifier form
            vdPolyline clFilled = Find<vdPolyline>(CL_aldenorVDRAW.CreatePolyline2D(m_vdDoc, aclPkt, 0, 4, 0.0, VdConstSplineFlag.SFlagSTANDARD, true, VdConstFill.VdFillModeSolid, 0.0, "L", Color.FromArgb(100, Color.Green), null));
            Assert.Equal(VdConstFill.VdFillModeSolid, clFilled.HatchProperties.FillMode);
            // The fill takes its alpha of 100 from the colour passed in.
            Assert.Equal(100, clFilled.HatchProperties.FillColor.AlphaBlending);
            vdPolyline clKennung = Find<vdPolyline>(CL_aldenorVDRAW.CreatePolyline2D(m_vdDoc, aclPkt[0], aclPkt[1], 0.0, 0.0, "L", (short)3, 12, "APP", "Achse"));
            // The identifier form joins "Achse" and 12 as "Achse_12" under "APP".
            Assert.Equal("Achse_12", clKennung.XProperties.FindName("APP").PropValue);
        }

        [Fact]
        public void Polyline3D_FromPoints_PolyLine_Profile()
        {
            vdPolyline clPoly = Find<vdPolyline>(CL_aldenorVDRAW.CreatePolyline3D(m_vdDoc, new Point3D(0, 0, 1), new Point3D(1, 0, 2), new Point3D(1, 1, 3), true, "L3", 1, null));
            // The 3D form keeps each point's own height.
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, clPoly.VertexList.Select(v => v.z));
            Assert.Equal(VdConstPlineFlag.PlFlagCLOSE, clPoly.Flag);
            // The colour index 1 used here gives a red pen.
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), clPoly.PenColor.SystemColor.ToArgb());

            PolyLine3D clLine = new PolyLine3D { new Point3D(0, 0, 0), new Point3D(5, 0, 1) };
            vdPolyline clFilled = Find<vdPolyline>(CL_aldenorVDRAW.CreatePolyline3D(m_vdDoc, clLine, VdConstFill.VdFillModeSolid, 0.3, "L3", 5, null));
            Assert.Equal(0.3, clFilled.PenWidth);
            Assert.Equal(VdConstFill.VdFillModeSolid, clFilled.HatchProperties.FillMode);
            // Two points in the PolyLine3D give two vertices.
            Assert.Equal(2, Find<vdPolyline>(CL_aldenorVDRAW.CreatePolyline3D(m_vdDoc, clLine, "L3", 2)).VertexList.Count);

            // profile: the points without an interpolated height are left out
            CL_aldenorProfilePoly clProfil = new CL_aldenorProfilePoly(new PolyLine3D { new Point3D(0, 0, 0), new Point3D(1, 0, 0), new Point3D(2, 0, 0) });
            // The middle point carries the no-height marker.
            clProfil[0].m_dZinterpoliert = 10; clProfil[1].m_dZinterpoliert = 99999.999; clProfil[2].m_dZinterpoliert = 12;
            vdPolyline clSchnitt = Find<vdPolyline>(CL_aldenorVDRAW.CreatePolyline3D(m_vdDoc, clProfil, false, 99999.999, 0.2, "Cut", Color.Magenta, null));
            // That point is left out, leaving only the heights 10 and 12.
            Assert.Equal(new[] { 10.0, 12.0 }, clSchnitt.VertexList.Select(v => v.z));
            double dMin = 0, dMax = 0;
            clProfil.Extrema(ref dMin, ref dMax, 99999.999);
            // Extrema also skips the marker; counting it would give a maximum of 99999.999.
            Assert.Equal(new[] { 10.0, 12.0 }, new[] { dMin, dMax });
        }

        [Fact]
        public void Lines_Crosses_Circles_Spheres_Boxes()
        {
            vdLine clLine = Find<vdLine>(CL_aldenorVDRAW.CreateLine(m_vdDoc, new Point3D(10, 20, 5), new Point3D(30, 40, 7), 0.0, "L", (short)2, null));
            // Both ends are drawn at z = 0 even though the points have heights 5 and 7.
            Assert.Equal(new[] { 10.0, 20.0, 0.0, 30.0, 40.0, 0.0 }, new[] { clLine.StartPoint.x, clLine.StartPoint.y, clLine.StartPoint.z, clLine.EndPoint.x, clLine.EndPoint.y, clLine.EndPoint.z });

            // The cross returns no handle, so its lines are found as the entities added after this
            // count.
            int nBefore = m_vdDoc.ActiveLayOut.Entities.Count;
            CL_aldenorVDRAW.CreatePointCross(m_vdDoc, new Point3D(100, 200, 0), 0.5, "L", (short)1, null);
            List<vdLine> liArme = m_vdDoc.ActiveLayOut.Entities.Skip(nBefore).Cast<vdLine>().ToList();
            Assert.Equal(2, liArme.Count);
            // Each arm reaches 0.5 either side of (100, 200): the first along x, the second along
            // y.
            Assert.Equal(new[] { 99.5, 100.5, 199.5, 200.5 }, new[] { liArme[0].StartPoint.x, liArme[0].EndPoint.x, liArme[1].StartPoint.y, liArme[1].EndPoint.y });

            vdCircle clCircle = Find<vdCircle>(CL_aldenorVDRAW.CreateCircle(m_vdDoc, new Point3D(1, 1, 0), 2.0, "L", Color.FromArgb(128, 255, 0, 0), VdConstFill.VdFillModeSolid, null));
            Assert.Equal(128, clCircle.HatchProperties.FillColor.AlphaBlending);
            vdCircle clOpaque = Find<vdCircle>(CL_aldenorVDRAW.CreateCircle(m_vdDoc, new Point3D(1, 1, 0), 2.0, "L", Color.Red, VdConstFill.VdFillModeSolid, null));
            // An opaque colour gives a fill alpha of 255, while the colour above keeps its 128.
            Assert.Equal(255, clOpaque.HatchProperties.FillColor.AlphaBlending);

            vdPolyface clSphere = Find<vdPolyface>(CL_aldenorVDRAW.CreateSphere(m_vdDoc, new Point3D(5, 5, 5), 2.0, "S", 3, null));
            // Every vertex lies 2.0 from the centre.
            Assert.All(clSphere.VertexList, p => Assert.Equal(2.0, p.Distance3D(new gPoint(5, 5, 5)), 9));
            Assert.Equal("S", clSphere.Layer.Name);

            CL_aldenorVDRAW.CreateBox3D(m_vdDoc, new Point3D(0, 0, 0), 4, 2, 1, 0.0, "B", (short)1, null);
            // The box returns no handle, so it is read as the last entity added.
            vdPolyface clBox = (vdPolyface)m_vdDoc.ActiveLayOut.Entities[m_vdDoc.ActiveLayOut.Entities.Count - 1];
            Assert.Equal(8, clBox.VertexList.Count);
            // Eight corners for a 4 x 2 x 1 box at the origin, reaching x = 4.
            Assert.Equal(4.0, clBox.VertexList.Max(p => p.x));
        }

        [Fact]
        public void GrDraw_TemporaryScreenLines()
        {
            Point3D P1 = new Point3D(0, 0, 0), P2 = new Point3D(1, 1, 0);
            // Before any GrDraw_Line, AddLine reports false.
            Assert.False(CL_aldenorVDRAW.GrDraw_AddLine(m_vdDoc, P1, P2, Color.Red));
            CL_aldenorVDRAW.GrDraw_Line(m_vdDoc, P1, P2, 3);
            Assert.True(CL_aldenorVDRAW.GrDraw_AddLine(m_vdDoc, P2, P1, Color.Red));
            // Both temporary lines sit in this named selection.
            Assert.Equal(2, m_vdDoc.Selections.FindName("CL_aldenorVDRAW_temp_screen").Count);
            // The temporary lines are not added to the drawing's entities.
            Assert.Equal(0, m_vdDoc.ActiveLayOut.Entities.Count);
        }

        [Fact]
        public void DeleteAndHighlightByHandle()
        {
            vdHandle clHandle = CL_aldenorVDRAW.CreateLine(m_vdDoc, new Point3D(), new Point3D(1, 0, 0), "L", Color.Blue);
            CL_aldenorVDRAW.HighLightEntity(m_vdDoc, clHandle, true);
            Assert.True(Find<vdLine>(clHandle).HighLight);
            CL_aldenorVDRAW.DeleteEntitiy(m_vdDoc, clHandle);
            // The deleted line can still be found by its handle, but it is flagged Deleted.
            Assert.True(Find<vdLine>(clHandle).Deleted);
        }

        [Fact]
        public void Layer_Create_Exist_Freeze()
        {
            Assert.False(CL_aldenorVDRAW.LayerExist("OBMENO_Pilot", m_vdDoc));
            vdLayer clLayer = CL_aldenorVDRAW.GetOrCreateLayer(m_vdDoc, "OBMENO_Pilot");
            // A second call returns the same layer instead of creating another.
            Assert.Same(clLayer, CL_aldenorVDRAW.GetOrCreateLayer(m_vdDoc, "OBMENO_Pilot"));
            Assert.True(CL_aldenorVDRAW.LayerExist("OBMENO_Pilot", m_vdDoc));
            CL_aldenorVDRAW.LayerFreeze("OBMENO_Pilot", true, m_vdDoc);
            Assert.True(clLayer.Frozen);
            CL_aldenorVDRAW.LayerFreeze("OBMENO_Pilot", false, m_vdDoc);
            Assert.False(clLayer.Frozen);
        }
    }
}
