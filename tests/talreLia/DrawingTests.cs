/*
 * Drives the machine classes (excavator from MachineTests.Bagger, dozer, rover, barge, free
 * equipment) to draw into a fresh vdDocument, then reads the figures back by layer and type to
 * check counts, positions, scales and views. Each machine is given its document and block paths
 * first, through Initialize_VD or by setting its fields, and is then positioned with DataChanged
 * or SetPosition before it is drawn. The block files are empty .vdml files in a temporary
 * directory unique to the test instance, created in the constructor and removed in Dispose.
 * Figuren and Polylinie skip deleted figures, so the delete calls are checked by the figures
 * disappearing from these results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using aldenor.VDRAW;
using talreLia;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace Tests.talreLia
{
    // The machines drawn into a stand-in document: blocks, layers OBMENO_Pilot_…, cuts through the
    // terrain, design lines with offset, views of a split layout and digitised lines.
    public class DrawingTests : IDisposable
    {
        /// <summary>
        /// A Guid in the name keeps the block directories of separate test instances apart.
        /// </summary>
        private readonly string m_csBloecke = Path.Combine(Path.GetTempPath(), "talreLia_" + Guid.NewGuid().ToString("N"));

        public DrawingTests()
        {
            Directory.CreateDirectory(m_csBloecke);
        }

        public void Dispose()
        {
            // Recursive, so the block files written by Block go with it.
            Directory.Delete(m_csBloecke, true);
        }

        /// <summary>Path of an (empty) block file; the stand-in names the block after it.</summary>
        private string Block(string csName)
        {
            // Writing the same name twice only overwrites the file; the path goes to
            // Initialize_VD, which names the block after the file.
            string csPfad = Path.Combine(m_csBloecke, csName + ".vdml");
            File.WriteAllText(csPfad, "");
            return csPfad;
        }

        /// <summary>"layer type" -> count of the figures that are not deleted</summary>
        internal static Dictionary<string, int> Figuren(vdDocument clDoc)
        {
            // Keys join layer name and figure type, e.g. "OBMENO_Pilot_1 vdInsert"; when every
            // figure is deleted the result is empty, which Assert.Empty relies on.
            return clDoc.ActiveLayOut.Entities.Cast<vdFigure>().Where(clFig => !clFig.Deleted)
                        .GroupBy(clFig => clFig.Layer.Name + " " + clFig.GetType().Name)
                        .ToDictionary(clGruppe => clGruppe.Key, clGruppe => clGruppe.Count());
        }

        private static List<gPoint> Polylinie(vdDocument clDoc, string csLayer)
        {
            // Single fails if the layer holds no undeleted polyline or more than one, so a redraw
            // that adds a polyline instead of replacing it is caught as well.
            vdPolyline clPoly = clDoc.ActiveLayOut.Entities.Cast<vdFigure>().OfType<vdPolyline>().Single(clFig => !clFig.Deleted && clFig.Layer.Name == csLayer);
            return clPoly.VertexList.Cast<gPoint>().ToList();
        }

        [Fact]
        public void Excavator_Drawn_AndDeleted()
        {
            vdDocument clDoc = new vdDocument();
            Cl_Loader clBagger = MachineTests.Bagger();
            clBagger.OffsetParameter = new CL_aldenorPolyOffsetParameter();
            // The last argument 5 turns up as the boom insert's Xscale below.
            clBagger.Initialize_VD(clDoc, Block("Oberwagen"), Block("OberwagenSolo"), Block("Raupe"), Block("Kabine"), Block("Ausleger"), Block("Loeffel"), 5);
            clBagger.DataChanged(new Point3D(1000, 2000, 100), 30, 0, 0, 20, 10);
            clBagger.Draw(true, eView.Start_3D, 30, false);

            Dictionary<string, int> dictFiguren = Figuren(clDoc);
            Assert.Equal(4, dictFiguren["OBMENO_Pilot_1 vdInsert"]);           // track, body, boom, shovel
            Assert.Equal(1, dictFiguren["OBMENO_Pilot_2 vdPolyface"]);         // shovel reference point
            Assert.Equal(5, clDoc.ActiveLayOut.Entities.Cast<vdFigure>().OfType<vdInsert>().Single(clIns => clIns.Block.Name == "Ausleger").Xscale);
            // the shovel block is turned as the shovel is computed: it stands at the point GI below the pivot
            vdInsert clLoeffel = clDoc.ActiveLayOut.Entities.Cast<vdFigure>().OfType<vdInsert>().Single(clIns => clIns.Block.Name == "Loeffel");
            MachineTests.AssertPoint(clLoeffel.InsertionPoint.x, clLoeffel.InsertionPoint.y, clLoeffel.InsertionPoint.z, clBagger.LadeLoeffel.m_clPosition2);

            // the reference point as a circle instead of the sphere: DeleteMe removes it as well
            clBagger.ShowEquipmentReferencePoint = false;
            clBagger.DrawBucketReferencePoint_Circle();
            Assert.Equal(1, Figuren(clDoc)["OBMENO_Pilot_1 vdCircle"]);
            // DeleteMe removes the figures and also the blocks, as the next check shows.
            clBagger.DeleteMe();
            Assert.Empty(Figuren(clDoc));
            Assert.Empty(clDoc.Blocks.Cast<vdBlock>().Where(clBlock => !clBlock.Deleted));
        }

        [Fact]
        public void Dozer_Rover_Barge_Drawn_AndDeleted()
        {
            vdDocument clDoc = new vdDocument();
            Cl_Caterpillar clRaupe = new Cl_Caterpillar();
            clRaupe.OffsetParameter = new CL_aldenorPolyOffsetParameter();
            // Blocks for carriage, track and blade give the three inserts on OBMENO_Pilot_2.
            clRaupe.Initialize_VD(clDoc, Block("Raupe"), Block("Kette"), Block("Schild"), 3);
            clRaupe.DataChanged(new Point3D(500, 600, 50), 100, 0, 0);
            clRaupe.Draw(true, eView.Start_3D, 100, false);
            Assert.Equal(3, Figuren(clDoc)["OBMENO_Pilot_2 vdInsert"]);         // carriage, track, blade
            clRaupe.DeleteMe();
            Assert.False(Figuren(clDoc).ContainsKey("OBMENO_Pilot_2 vdInsert"));

            // the rover block is exploded into its figures
            clDoc = new vdDocument();
            // The document already holds a block named Rover containing a line from z 0 to 1, and
            // this is the block the rover draws.
            vdBlock clRoverBlock = new vdBlock(clDoc, "Rover");
            clDoc.Blocks.AddItem(clRoverBlock);
            clRoverBlock.Entities.AddItem(new vdLine(clDoc, new gPoint(0, 0, 0), new gPoint(0, 0, 1)));
            Cl_Rover clRover = new Cl_Rover();
            clRover.OffsetParameter = new CL_aldenorPolyOffsetParameter();
            clRover.Initialize_VD(clDoc, Block("Rover"));
            clRover.DataChanged(new Point3D(10, 20, 105.3));
            clRover.Draw(true, eView.Top, 0, false);
            vdLine clStab = clDoc.ActiveLayOut.Entities.Cast<vdFigure>().OfType<vdLine>().Single(clFig => !clFig.Deleted);
            // The drawn line runs from 1.8 below the given height 105.3 up to it.
            Assert.Equal(103.5, clStab.StartPoint.z, 9);
            Assert.Equal(105.3, clStab.EndPoint.z, 9);
            clRover.Delete_Rover();
            // Drawn again after Delete_Rover, nothing reappears.
            clRover.Draw(false, eView.Top, 0, false);
            Assert.Empty(Figuren(clDoc));

            clDoc = new vdDocument();
            Cl_Prahm_Zeichnen(clDoc);
        }

        private void Cl_Prahm_Zeichnen(vdDocument clDoc)
        {
            Cl_Pram clPrahm = new Cl_Pram();
            clPrahm.Initialize_VD(clDoc, Block("Prahm"));
            // In degrees, the heading 90 becomes the insert rotation π/2.
            clPrahm.UnitAngles = eAldenorUnitAngle.Degree;
            clPrahm.Status = ePramStatus.Moving;
            clPrahm.DataChanged(new Point3D(100, 50, 5), 90);
            clPrahm.Draw(eView.Top);
            vdInsert clInsert = clDoc.ActiveLayOut.Entities.Cast<vdFigure>().OfType<vdInsert>().Single(clFig => !clFig.Deleted);
            Assert.Equal("Prahm", clInsert.Block.Name);
            Assert.Equal(Math.PI / 2, clInsert.Rotation, 9);
            // The lengthwise view draws no barge, and the top view draws it again before the
            // delete.
            clPrahm.Draw(eView.Lengthwise);
            Assert.Empty(Figuren(clDoc));
            clPrahm.Draw(eView.Top);
            clPrahm.Delete_Pram();
            Assert.Empty(Figuren(clDoc));
            // Delete_Pram also removes the block Prahm from the document.
            Assert.Null(clDoc.Blocks.FindName("Prahm"));
        }

        [Fact]
        public void FreeEquipment_HitchAndTiltRotator_Drawn_AndDeleted()
        {
            vdDocument clDoc = new vdDocument();
            Cl_FreeEquipment clEquipment = new Cl_FreeEquipment();
            // Here the document and the block paths are set as fields, with no Initialize_VD call.
            clEquipment.m_vdDocument = clDoc;
            clEquipment.m_csBlockEquipment = Block("Wuerfel");
            clEquipment.m_csBlockEquipmentWechsler = Block("Schnellwechsler");
            clEquipment.m_csBlockTiltRotator1 = Block("Rotator");
            clEquipment.m_csBlockTiltRotator2 = Block("Tilt");
            // With the tilt rotator on, rotator and tilt blocks are drawn between quick hitch and
            // equipment.
            clEquipment.Dimensions.WithTiltrotator = true;
            // Point chain downwards: GS is 0.4 below G, GRP is 0.3 below GS and GTR is 0.5 below
            // GS.
            clEquipment.m_clQuickHitch.Dimensions = new Cl_QuickHitchDimensions { Offset_G_GS = new Point3D(0, 0, -0.4) };
            clEquipment.m_clTiltRotator.Dimensions = new Cl_TiltRotatorDimensions { Offset_GS_RotationPoint = new Point3D(0, 0, -0.3), Offset_GS_GTR = new Point3D(0, 0, -0.5) };

            Cl_Boom clStiel = new Cl_Boom();
            clStiel.SetPosition(new Point3D(), 0, 0, eAldenorUnitAngle.Degree);
            clEquipment.SetPosition(clStiel, 0, 0, 90, 0, 0, eAldenorUnitAngle.Degree);
            // Colour yellow with alpha 128, which the quick hitch insert carries as AlphaBlending.
            clEquipment.Update(System.Drawing.Color.Yellow, 128, eView.Top, new CL_ViewStatus());

            List<vdInsert> liInserts = clDoc.ActiveLayOut.Entities.Cast<vdFigure>().OfType<vdInsert>().Where(clFig => !clFig.Deleted).ToList();
            Assert.Equal(new[] { "Schnellwechsler", "Rotator", "Tilt", "Wuerfel" }, liInserts.Select(clIns => clIns.Block.Name));
            vdInsert clRotator = liInserts[1], clTilt = liInserts[2];
            // the rotator reaches from GRP (0.3 below GS) up to GS, the tilt part from GTR up to GRP
            Assert.Equal(-0.7, clRotator.InsertionPoint.z, 9);
            Assert.Equal(0.3, clRotator.Zscale, 9);
            Assert.Equal(-0.9, clTilt.InsertionPoint.z, 9);
            Assert.Equal(0.2, clTilt.Zscale, 9);
            Assert.Equal(128, liInserts[0].PenColor.AlphaBlending);

            clEquipment.Delete_Me();
            Assert.Empty(Figuren(clDoc));
        }

        [Fact]
        public void TerrainCut_AlongTheMachine()
        {
            vdDocument clDoc = new vdDocument();
            Cl_Loader clBagger = MachineTests.Bagger();
            // A vertical offset of -0.5 puts the offset cut half a metre below the terrain cut.
            clBagger.OffsetParameter = new CL_aldenorPolyOffsetParameter { m_dVertDist = -0.5 };
            // Empty paths for every block except the shovel.
            clBagger.Initialize_VD(clDoc, "", "", "", "", "", Block("Loeffel"), 5);

            // a ridge along x = 1000, falling 0.1 to each side
            CL_aldenorDGM_VDRAW clDgm = new CL_aldenorDGM_VDRAW(new CL_aldenorDGM_App(), clDoc);
            int nIndex = -1;
            // A 3 by 3 grid with z = 100 - 0.1·|x - 1000|, e.g. 98 at x = 980 and 100 on the
            // ridge.
            foreach (double dX in new[] { 980.0, 1000.0, 1020.0 })
                foreach (double dY in new[] { 1980.0, 2000.0, 2020.0 })
                    clDgm.Punkte.AddNewPunkt(new Point3D(dX, dY, 100 - Math.Abs(dX - 1000) * 0.1), "", ref nIndex);
            Assert.True(clDgm.DoTriangulation(false));
            clBagger.AktuellesDGM = clDgm;
            clBagger.UseDGMsubset = true;
            clBagger.SetFlag_DrawSpurInterpoliert(true);

            // The machine stands at x = 990 on the falling side, and the crosswise cut crosses the
            // ridge at x = 1000.
            clBagger.DataChanged(new Point3D(990, 2000, 100), 0, 0, 0, 0, 0);
            clBagger.DrawSchnitt(0, eView.Crosswise);

            List<gPoint> liSchnitt = Polylinie(clDoc, "OBMENO_Pilot_3A_CW");
            Assert.Contains(liSchnitt, clPkt => Math.Abs(clPkt.x - 1000) < 1e-9 && Math.Abs(clPkt.z - 100) < 1e-9);
            // Every vertex lies on one of the two planes, so the cut follows the triangulated
            // terrain exactly.
            Assert.All(liSchnitt, clPkt => Assert.Equal(100 - Math.Abs(clPkt.x - 1000) * 0.1, clPkt.z, 9));
            List<gPoint> liOffset = Polylinie(clDoc, "OBMENO_Pilot_3AO_CW");
            // Vertex by vertex, the offset polyline is the cut lowered by 0.5, with the same count
            // and order.
            Assert.Equal(liSchnitt.Select(clPkt => clPkt.z - 0.5), liOffset.Select(clPkt => clPkt.z));

            // The prefix OBMENO_Pilot_3A covers the cut layer and the offset layer
            // OBMENO_Pilot_3AO.
            clBagger.ClearSchnitt();
            Assert.Empty(Figuren(clDoc).Keys.Where(csKey => csKey.StartsWith("OBMENO_Pilot_3A")));
        }

        [Fact]
        public void SelectedLine_WithOffset_HeightDistanceAndOrientation()
        {
            vdDocument clDoc = new vdDocument();
            Cl_Rover clRover = new Cl_Rover();
            clRover.OffsetParameter = new CL_aldenorPolyOffsetParameter();
            clRover.Initialize_VD(clDoc, Block("Rover"));
            // The base point used below is (5, 3, 100), 1.8 below this height.
            clRover.DataChanged(new Point3D(5, 3, 101.8));

            // design line along +X at Y = 0, rising from 98 to 99; offset 1 m to its right, 0.5 m up
            vdHandle clLinie = CL_aldenorVDRAW.CreateLine(clDoc, new Point3D(0, 0, 98), new Point3D(10, 0, 99), "Plan", System.Drawing.Color.Blue, null);
            CL_aldenorPolyOffsetParameter clOffset = new CL_aldenorPolyOffsetParameter { m_dHorizDist = 1.0, m_dVertDist = 0.5, m_nColorIndex = 3 };
            clRover.SetSelectedFigure(clLinie, 0.0, 1, clOffset);

            List<gPoint> liOffset = Polylinie(clDoc, "OBMENO_Pilot_4Offset");
            // To the right of a line along +X is -Y, so the offset line lies at y = -1 and is
            // raised by 0.5 to 98.5 ... 99.5.
            Assert.Equal(new[] { -1.0, -1.0 }, liOffset.Select(clPkt => Math.Round(clPkt.y, 9)));
            Assert.Equal(new[] { 98.5, 99.5 }, liOffset.Select(clPkt => Math.Round(clPkt.z, 9)));
            // The selected line itself is drawn once on OBMENO_Pilot_4, beside the offset on
            // OBMENO_Pilot_4Offset.
            Assert.Single(Figuren(clDoc), csKey => csKey.Key == "OBMENO_Pilot_4 vdPolyline");

            // the base point (5, 3, 100) lies 4 m from the offset line, 1 m above it
            Assert.Equal(4.0, clRover.DistanceToSelectedFigure(), 9);
            Assert.Equal(1.0, clRover.DeltaHeight(null, 0), 9);

            // switching side moves the offset line to the left, 2 m from the base point (with the terrain model on,
            // without the vertical offset); a second switch brings it back
            clRover.ChangeSideOfSelectedFigure(clOffset);
            Assert.Equal(new[] { 1.0, 1.0 }, Polylinie(clDoc, "OBMENO_Pilot_4Offset").Select(clPkt => Math.Round(clPkt.y, 9)));
            Assert.Equal(2.0, clRover.DistanceToSelectedFigure(), 9);
            // At x = 5 the line itself is 98.5 high, so 100 - 98.5 = 1.5; the distance from y = 3
            // to y = 1 is 2.
            Assert.Equal(1.5, clRover.DeltaHeight(null, 0), 9);
            clRover.ChangeSideOfSelectedFigure(clOffset);
            Assert.Equal(new[] { -1.0, -1.0 }, Polylinie(clDoc, "OBMENO_Pilot_4Offset").Select(clPkt => Math.Round(clPkt.y, 9)));
            Assert.Equal(4.0, clRover.DistanceToSelectedFigure(), 9);

            // a vertical offset alone is not drawn with the terrain model on: after a switch the queries use the line itself
            clRover.SetSelectedFigure(clLinie, 0.0, 1, new CL_aldenorPolyOffsetParameter { m_dVertDist = 0.5 });
            // Before the switch the offset is still used: 100 - (98.5 + 0.5) = 1.
            Assert.Equal(1.0, clRover.DeltaHeight(null, 0), 9);
            clRover.ChangeSideOfSelectedFigure(new CL_aldenorPolyOffsetParameter { m_dVertDist = 0.5 });
            Assert.Equal(1.5, clRover.DeltaHeight(null, 0), 9);
        }

        [Fact]
        public void Views_InASplitLayout()
        {
            vdDocument clDoc = new vdDocument();
            // A split layout with two viewports and viewport 1 active, so the views are set per
            // viewport.
            vdLayoutSplit clSplit = new vdLayoutSplit();
            clSplit.Entities.AddItem(new vdViewport());
            clSplit.Entities.AddItem(new vdViewport());
            clDoc.LayOuts.AddItem(clSplit);
            clDoc.ActiveLayOut = clSplit;
            clSplit.ActiveViewPortId = 1;

            Cl_Loader clBagger = MachineTests.Bagger();
            clBagger.OffsetParameter = new CL_aldenorPolyOffsetParameter();
            clBagger.Initialize_VD(clDoc, "", "", "", "", "", Block("Loeffel"), 5);
            clBagger.ViewStatus.MultiViewIsOn = true;
            clBagger.ViewStatus.SplitStyle = vdLayoutSplit.SplitStyleEnum.TwoVertical;
            Assert.Equal(2, clBagger.ViewStatus.CountViews);

            // ChangeToView returns the view it switched to; only the lengthwise view is then on.
            Assert.Equal(eView.Lengthwise, clBagger.ChangeToView(eView.Lengthwise, 1, 0, null, true));
            Assert.True(clBagger.ViewStatus.ViewIsOn(eView.Lengthwise));
            Assert.False(clBagger.ViewStatus.ViewIsOn(eView.Crosswise));
            // the lengthwise view hides the machine in its own viewport only
            Assert.Contains("OBMENO_Pilot_1", ((vdViewport)clSplit.Entities[1]).FrozenLayerList);
            Assert.Empty(((vdViewport)clSplit.Entities[0]).FrozenLayerList);
            clBagger.SetFlag_DrawSpurInterpoliert(false);
            Assert.True(clBagger.DebugDrawSpurInterpoliert);
        }

        [Fact]
        public void DigitisingALine_AtTheMachinePoint()
        {
            vdDocument clDoc = new vdDocument();
            Cl_Rover clRover = new Cl_Rover();
            clRover.Initialize_VD(clDoc, Block("Rover"));
            clRover.DataChanged(new Point3D(10, 20, 105.3));
            // Starts a digitised line on layer OBMENO_Pilot_Line at the current point (10, 20);
            // each AddPointToLine after a DataChanged adds the new machine point.
            clRover.StartLine(0.1, 3, "OBMENO_Pilot_Line", true);
            clRover.DataChanged(new Point3D(14, 20, 105.3));
            clRover.AddPointToLine();
            clRover.DataChanged(new Point3D(14, 23, 105.3));
            clRover.AddPointToLine();
            clRover.CloseLine();

            // Start point and two added points give three vertices, and CloseLine adds none.
            Assert.Equal(3, Polylinie(clDoc, "OBMENO_Pilot_Line").Count);
            PolyLine3D_X clLinie = clRover.EndLine();
            Assert.Equal(3, clLinie.Count);
            Assert.True(clLinie.Closed);
            Assert.Equal("OBMENO_Pilot_Line", clLinie.Layer);
            // The last point (14, 23) is stored at 103.5, which is 1.8 below the reported 105.3,
            // as with the rover line earlier.
            MachineTests.AssertPoint(14, 23, 103.5, clLinie[2]);
        }
    }
}
