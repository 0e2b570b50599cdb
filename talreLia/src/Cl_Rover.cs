/*
 * Keeps a rover's position in a VectorDraw drawing and redraws its symbol there. It also reports
 * the rover's height above a terrain model or a selected figure and steers the view around it.
 * DataChanged takes each GPS fix and derives a base point BasePntHoehe lower, which every height,
 * distance and view method then works from. Initialize_VD must supply the document and block name
 * before Draw is called. Draw re-inserts the block at the base point, sets the view and redraws.
 */
using System;
using System.Windows.Forms;
using aldenor.GEO;
using aldenor.DGM_VD;

using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.vdPrimaries;
using aldenor.VDRAW;
using VectorDraw.Professional.vdFigures;


namespace talreLia
{
    public class Cl_Rover : CL_BaseUnit
    {
        /// <summary>
        /// Vertical distance from the GPS point down to the base point; Insert_Rover also uses it
        /// as the block's Z scale.
        /// </summary>
        internal double m_dBasePntHoehe;
        /// <summary>
        /// Used as both the X and Y scale when the rover block is inserted.
        /// </summary>
        internal double m_dDiameter;

        internal aldenor.GEO.Point3D m_clAktBase_Position;
        internal aldenor.GEO.Point3D m_clAktGPS_Position;

        /// <summary>
        /// Handle of the block insert; the insert is removed right after exploding, so the handle
        /// only serves to find it during Insert_Rover.
        /// </summary>
        internal vdHandle m_vdHDL_Rover = null;

        /// <summary>
        /// Exploded figures of the rover block now in the layout; Update_Rover and DeleteMe erase
        /// them through this collection.
        /// </summary>
        internal vdEntities m_vdEnts_Rover = null;
        /// <summary>
        /// Passed to ClipView as the back and front clip distances in SetView.
        /// </summary>
        internal double m_dClipDistBack = 1.0;
        internal double m_dClipDistFront = 1.0;

        internal string m_csBlockRover = string.Empty;
        internal string m_csLayerRover = "OBMENO_Pilot_1";

        public Cl_Rover()
        {
            Initialize();
        }

        [System.Xml.Serialization.XmlIgnore]
        public aldenor.GEO.Point3D AktBasePosition
        {
            get { return m_clAktBase_Position; }
            // Writes into the existing point object instead of replacing the field, so the field
            // is never left null.
            set { m_clAktBase_Position.Set(value); }
        }
        [System.Xml.Serialization.XmlIgnore]
        public aldenor.GEO.Point3D AktGPS_Position
        {
            get { return m_clAktGPS_Position; }
            set { m_clAktGPS_Position.Set(value); }
        }
        public double BasePntHoehe
        {
            get { return m_dBasePntHoehe; }
            set { m_dBasePntHoehe = value; }
        }
        public double Diameter
        {
            get { return m_dDiameter; }
            set { m_dDiameter = value; }
        }

        public double ClipDistanceBack
        {
            get { return m_dClipDistBack; }
            set { m_dClipDistBack = value; }
        }

        public double ClipDistanceFront
        {
            get { return m_dClipDistFront; }
            set { m_dClipDistFront = value; }
        }
        //--- Methoden -------------------------------------------------------
        public override void Initialize()
        {
            m_clAktGPS_Position = new aldenor.GEO.Point3D();
            m_clAktBase_Position = new aldenor.GEO.Point3D();
            // Defaults assume metres.
            m_dBasePntHoehe = 1.8; //m
            m_dDiameter = 0.5; //m
        }
        public void DataChanged(aldenor.GEO.Point3D clNewPosition)
        {
            // While the inherited flag is set, new fixes are dropped and the position and drawing
            // stay unchanged.
            if (m_DoNotChangePoint) return;

            m_clAktGPS_Position.Set(clNewPosition);
            m_clAktBase_Position.Set(clNewPosition);
            // Example: a fix at Z 102.0 with BasePntHoehe 1.8 puts the base point at Z 100.2.
            m_clAktBase_Position.Z -= m_dBasePntHoehe;

            DrawRubberband(m_clAktBase_Position);
        }
        /// <summary>
        /// DeltaHeighe, abzgl. VerticalOffset (Stickrohr vs evtl. Schaufel, Zahn etc.)
        /// </summary>
        public double DeltaHeightToDGM(CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, double dVerticalOffset)
        {
            // NaN signals no result, as does a failed interpolation below.
            if (clAldenorDGM_VD_Akt == null) return double.NaN;
            aldenor.GEO.Point3D clPntAkt = new Point3D(m_clAktBase_Position);
            // A second copy is built so the interpolation can write into it while clPntAkt keeps
            // the base Z.
            aldenor.GEO.Point3D clPntNull = new Point3D(clPntAkt);

            // m_nIndTriang is passed by ref so the triangle found can be reused on the next call.
            if (!clAldenorDGM_VD_Akt.InterpolPktHoehe(clPntNull, ref m_nIndTriang)) return double.NaN;

            // Example: base Z 101.2, interpolated Z 100.0 and offset 0.3 give 1.5.
            double HoeheUeberDGM = clPntAkt.Z - clPntNull.Z + dVerticalOffset;

            return HoeheUeberDGM;
        }
        /// <summary>
        /// DeltaHeighe, abzgl. VerticalOffset (Stickrohr vs evtl. Schaufel, Zahn etc.)
        /// </summary>
        public double DeltaHeight(CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, double dVerticalOffset)
        {
            // A terrain model takes priority over selected figures; with neither available the
            // result is NaN.
            if (clAldenorDGM_VD_Akt != null) return DeltaHeightToDGM(clAldenorDGM_VD_Akt, dVerticalOffset);
            else if (m_liSelectedFigures.Count > 0) return DeltaHeightToSelectedFigure(dVerticalOffset);
            else return double.NaN;
        }

        public double DistanceToSelectedFigure(ref aldenor.GEO.Point3D clLotPunkt)
        {
            aldenor.GEO.Point3D clPos = new Point3D(m_clAktBase_Position);
            // The foot point found on the selected figures is returned through clLotPunkt.
            return m_liSelectedFigures.DistanceToSelectedFigure(clPos, ref clLotPunkt);
        }
        public double DistanceToSelectedFigure()
        {
            // The foot point goes into a local that is then discarded.
            aldenor.GEO.Point3D clLotPunkt = new Point3D();
            return DistanceToSelectedFigure(ref clLotPunkt);
        }
        /// <summary>
        /// Measures from the base point, which is the lower end of the pole.
        /// </summary>
        public double DeltaHeightToSelectedFigure(double dVerticalOffset)
        {
            // Z-Datum der Stickspitze:
            return DeltaHeightToSelectedFigure(m_clAktBase_Position, dVerticalOffset); // Base Position is on Crossing Line : 
        }

        public void Initialize_VD(vdDocument vdDoc, string csBlockRover)
        {
            // The selected-figure list gets the same document so its distance queries work in this
            // drawing.
            m_vdDocument = vdDoc;
            m_liSelectedFigures.m_vdDocument = vdDoc;
            m_csBlockRover = csBlockRover;
        }
        private void Insert_Rover() // Insert Block in VD
        {
             // Inserted at the base point with scales Diameter, Diameter, BasePntHoehe and zero
             // rotation, on the rover layer.
             m_vdHDL_Rover = aldenor.VDRAW.CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockRover, m_clAktBase_Position, 
                                                                        m_dDiameter, m_dDiameter, m_dBasePntHoehe, 0.0, m_csLayerRover, null);

             var vdInsRover = (vdInsert)(m_vdDocument.FindFromHandle(m_vdHDL_Rover,typeof(VectorDraw.Professional.vdFigures.vdInsert)));

             // Explode returns the block's figures as separate entities; the insert is still
             // needed until this point.
             m_vdEnts_Rover = vdInsRover.Explode();

             vdInsRover.Update();
             vdInsRover.Invalidate();
             // Only the exploded figures stay in the layout, so the rover is not drawn twice.
             m_vdDocument.ActiveLayOut.Entities.RemoveItem(vdInsRover);

             foreach (vdFigure _vdFig in m_vdEnts_Rover)
             {
                 aldenor.VDRAW.CL_aldenorVDRAW.AddToActiveLayoutEntities(m_vdDocument, _vdFig);
             }
        }

        public void Delete_Rover()
        {
            DeleteMe();
        }


        public override void DeleteMe()
        {
            // The null check covers a delete before any Draw.
            if(m_vdEnts_Rover!=null)
            {
                m_vdEnts_Rover.EraseAll();
                m_vdEnts_Rover.RemoveAll();
            }
 
            Delete_BlockEntity(m_csBlockRover);

            // Purges the erased entities from the document.
            if (m_vdDocument != null) m_vdDocument.ClearEraseItems();
        }

        private void Update_Rover()
        {
            // Old figures are erased before re-inserting; otherwise each Draw would leave another
            // copy behind.
            if (m_vdEnts_Rover != null)
            {
                m_vdEnts_Rover.EraseAll();
                m_vdEnts_Rover.RemoveAll();
            }

            Insert_Rover();
        }


        public void AutoZoomCenter()
        {
            // Re-centres only when the rover leaves an inner frame of the view.
            if (m_bAutoZoomCenter)
            {
                var OldRover = new VectorDraw.Geometry.gPoint(m_clAktBase_Position.X, m_clAktBase_Position.Y, m_clAktBase_Position.Z);
                // The rover is compared with ViewCenter in view coordinates.
                VectorDraw.Geometry.gPoint gPRover = m_vdDocument.ActiveLayOut.World2ViewMatrix.Transform(OldRover);

                double x = Math.Abs(m_vdDocument.ActiveLayOut.ViewCenter.x - gPRover.x);
                double y = Math.Abs(m_vdDocument.ActiveLayOut.ViewCenter.y - gPRover.y);

                double dViewSzHalf = m_vdDocument.ActiveLayOut.ViewSize * 0.5;
                double dViewSzHeight = dViewSzHalf;
                double dViewSzWidth = dViewSzHalf;

                // Example: ViewSize 100, display 800x400, m_dRangeAutoZoom 0.8 gives height limit
                // 40 and width limit 50*2-(50-40)=90.
                if (m_vdDocument.ActiveLayOut.DisplayWidth > m_vdDocument.ActiveLayOut.DisplayHeight)
                {
                    dViewSzHeight *= m_dRangeAutoZoom;
                    dViewSzWidth *= (double)m_vdDocument.ActiveLayOut.DisplayWidth / (double)m_vdDocument.ActiveLayOut.DisplayHeight;
                    dViewSzWidth -= ((dViewSzHalf - dViewSzHeight));
                }
                else
                {
                    dViewSzWidth *= m_dRangeAutoZoom;
                    dViewSzHeight *= (double)m_vdDocument.ActiveLayOut.DisplayHeight / (double)m_vdDocument.ActiveLayOut.DisplayWidth;
                    dViewSzHeight -= ((dViewSzHalf - dViewSzWidth));
                }

                // Exceeding either half-extent moves the view centre onto the rover.
                if ((x > dViewSzWidth) || (y > dViewSzHeight))
                {
                    m_vdDocument.ActiveLayOut.ViewCenter = gPRover;
                }
            }
        }

        public override void SetView(double dParRotation, eView eAktView)
        {
            VectorDraw.Geometry.gPoint gP1 = new VectorDraw.Geometry.gPoint();
            VectorDraw.Geometry.gPoint gP2 = new VectorDraw.Geometry.gPoint();
            VectorDraw.Geometry.gPoint gP3 = new VectorDraw.Geometry.gPoint();

            double dRad = 0.0;

            // The Start_3D view is left unchanged.
            if ((int)eAktView == (int)eView.Start_3D) return;

            // The top view only auto-centres and redraws; the view direction is not touched.
            if ((int)eAktView == (int)eView.Top)
            {
                dRad = aldenor.GEO.aldenorGeo.Angle2Rad(dParRotation, UnitAngles);

                AutoZoomCenter();

                m_vdDocument.Redraw(true);

                return;
            }

            // Rotates the view with dParRotation in degrees, then shifts the centre half a view
            // size ahead of the base point.
            if (eAktView == eView.Top_Forward)
            {
                Point3D clLocTop = new Point3D(m_clAktBase_Position);

                VectorDraw.Geometry.Vector vecXdir = new VectorDraw.Geometry.Vector(aldenor.GEO.aldenorGeo.Grad2Rad(90.0 - dParRotation));

                VectorDraw.Geometry.Vector vecYdir = new VectorDraw.Geometry.Vector(aldenor.GEO.aldenorGeo.Grad2Rad(180.0 - dParRotation));

                m_vdDocument.ActiveLayOut.World2ViewMatrix.Xdir = vecXdir;
                m_vdDocument.ActiveLayOut.World2ViewMatrix.Ydir = vecYdir;

                VectorDraw.Geometry.gPoint gViewCenter = m_vdDocument.ViewCenter;

                double dViewSZ = m_vdDocument.ViewSize;

                // The degree direction 90-dParRotation is turned into gon (*200/180) for
                // AddOffset2D_RiWklGon; rotation 0 gives 100 gon.
                clLocTop.AddOffset2D_RiWklGon((90.0 - dParRotation) / 180.0 * 200.0, dViewSZ * 0.5);

                VectorDraw.Geometry.gPoint gTempNeuerPkt = new VectorDraw.Geometry.gPoint(clLocTop.X, clLocTop.Y, clLocTop.Z);

                VectorDraw.Geometry.gPoint gp2 = m_vdDocument.ActiveLayOut.World2ViewMatrix.Transform(gTempNeuerPkt);

                m_vdDocument.ViewCenter = gp2;
                m_vdDocument.Redraw(true);
                return;
            }

            dRad = aldenor.GEO.aldenorGeo.Angle2Rad(dParRotation, UnitAngles);

            // Lengthwise turns the view's X axis 90 degrees clockwise from the travel direction.
            if ((int)eAktView == (int)eView.Lengthwise) dRad -= 0.5 * Math.PI;

            gP1.SetValue(m_clAktBase_Position.X, m_clAktBase_Position.Y, m_clAktBase_Position.Z);
            gP2.SetValue(m_clAktBase_Position.X + 10.0 * Math.Cos(dRad), m_clAktBase_Position.Y + 10.0 * Math.Sin(dRad), m_clAktBase_Position.Z);
            // gP2 lies 10 units along the direction and gP3 10 units straight up, giving the
            // view's X and Y axes.
            gP3.SetValue(m_clAktBase_Position.X, m_clAktBase_Position.Y, m_clAktBase_Position.Z + 10.0);

            // The view is built from the base point with those two axes.
            m_vdDocument.World2ViewMatrix.SetFrom(gP1, new VectorDraw.Geometry.Vector(gP1, gP2), new VectorDraw.Geometry.Vector(gP1, gP3));

            // Recomputed so the Lengthwise turn above does not carry into the clip direction.
            dRad = aldenor.GEO.aldenorGeo.Angle2Rad(dParRotation, UnitAngles);

            // Crosswise clips along the direction turned 90 degrees, through the base point, with
            // the front and back distances.
            if ((int)eAktView == (int)eView.Crosswise)
            {
                dRad += 0.5 * Math.PI;
            }

            //Clip:
            ClipView(m_clAktBase_Position, dRad, m_dClipDistFront, m_dClipDistBack, -1);
            m_vdDocument.Redraw(true);
        }


        public override void Draw(bool bRegenView, eView eAktView, double dRichtung, bool _bDrawSchnitt)
        {
            // Stored before SetView so inherited code sees the active view.
            m_eAktView = eAktView;
            // Re-inserting first makes SetView and the redraw show the rover at its current base
            // point.
            Update_Rover();
            SetView(dRichtung, eAktView);
            // With bRegenView set, VISW also runs on the drawing.
            if (bRegenView) { m_vdDocument.CommandAction.View3D("VISW"); }
            m_nCount_ClearDocument++;

            m_vdDocument.ClearEraseItems();
            // Every 1000th Draw runs the garbage collector twice and restarts the count.
            if (m_nCount_ClearDocument % 1000 == 0)
            {
                m_vdDocument.GarbageCollector();
                m_vdDocument.GarbageCollector();
                m_nCount_ClearDocument = 0;
            }


            m_vdDocument.Redraw(true);
        }

        /// <summary>
        /// returns new View
        /// </summary>
        public eView ChangeToView(eView eNewView, int nCurrentViewPortID, double dRotation, CL_VdView clOldView, bool bDGM_On)
        {
            // Forwards to the inherited overload with the current base point.
            return ChangeToView(eNewView, nCurrentViewPortID, m_clAktBase_Position, dRotation, clOldView, bDGM_On);
        }

        public Point3D InsertPoint(string csFilename, double dScale, string csLayer)
        {
            // Inserts at the current base point.
            return InsertPoint(csFilename, m_clAktBase_Position, dScale, csLayer);
        }


        public override Point3D AddPointToLine()
        {
            // Adds the current base point to the line.
            return AddPointToLine(m_clAktBase_Position);
        }
    }
}
