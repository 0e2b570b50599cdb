/*
 * Keeps the figures (lines and points) that the user has picked in a VectorDraw document, and one
 * of them as the current figure on which most queries and edits act. When no figure is current,
 * the methods fall back to the first list entry, and an empty list resets the current figure to
 * null. Besides the figures, the class owns helper entities in the document that it knows only by
 * their handles: a rubber band, up to three infinity orientation lines, and an optional spur line.
 * Edits delete the orientation lines before they change geometry. m_vdDocument must be assigned
 * before figures are added or helpers are drawn, because every creation and deletion goes through
 * it.
 */
using System;
using System.Collections.Generic;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Geometry;
using System.Drawing;
using aldenor.GEO;
using aldenor.VDRAW;
using obmeno.PaL;
using obmeno.PaL.VDTools;

namespace talreLia
{
    public class CL_SelectedObjectCollection
    {
        #region Methoden

        /// <summary>
        /// Only the list is created here; the document stays null and the display parameters keep
        /// their defaults until the caller sets them.
        /// </summary>
        internal CL_SelectedObjectCollection()
        {
            m_liItems = new List<CL_SelectedFigure>();
        }

        // Liste löschen
        public void Clear()
        {
            // Each figure gets ClearSelectedFigure while it is still in the list, and it is
            // removed from the front afterwards; the current figure and all helper lines are
            // dropped once the list is empty.
            while (m_liItems.Count > 0)
            {
                m_liItems[0].ClearSelectedFigure();
                m_liItems.RemoveAt(0);
            }
            m_clAktSelectedFigure = null;
            DeleteRubberband();
            DeleteOrientationLine();
        }

        // Figur in die Liste einfügen
        public bool Add(vdHandle vdHndlSelectedFigure, double dPenWidth, Int32 nColorIndex, CL_aldenorPolyOffsetParameter clOffsetParameter)
        {
            // Selektierte Figur in die Liste einfügen
            CL_SelectedLine clNewFigure = CL_SelectedLine.Create(m_vdDocument, vdHndlSelectedFigure, m_clSelFigParameter, clOffsetParameter);
            // A figure that CL_SelectedLine.Create rejects is not added and the caller gets false;
            // an accepted line takes its display settings from m_clSelFigParameter.
            if (clNewFigure == null) return false;
            m_liItems.Add(clNewFigure);
            return true;
        }
    
        
        // Punkt in die Liste einfügen
        public bool Add(vdHandle vdHndlSelectedFigure, Point3D clPoint)
        {
            // Selektierte Punkt in die Liste einfügen
            CL_SelectedPoint clNewPoint = CL_SelectedPoint.Create(m_vdDocument, vdHndlSelectedFigure, clPoint);
            // The point overloads add whatever Create returns and always report true.
            m_liItems.Add(clNewPoint);
            return true;
        }

        // Punkt in die Liste einfügen
        public bool Add(vdHandle vdHndlSelectedFigure, Point3D clPoint, double dRadius, CL_aldenorPolyOffsetParameter clOffsetParameter)
        {
            // Selektierte Punkt in die Liste einfügen
            CL_SelectedPoint clNewPoint = CL_SelectedPoint.Create(m_vdDocument, vdHndlSelectedFigure, clPoint, dRadius, clOffsetParameter);
            m_liItems.Add(clNewPoint);
            return true;
        }
        
        // Nächstgelegene Figur bestimmen
        public bool CheckNearestSelectedFigure(Point3D clRefPointLeft, Point3D clRefPointRight, ref eEquipmentReference eAktReferencePointPosition, out Point3D clAktRefPoint)
        {
            clAktRefPoint = new Point3D();
            // Empty list: there is no current figure, the result is false, and
            // eAktReferencePointPosition is left as it came in.
            if (m_liItems.Count <= 0)
            {
                m_clAktSelectedFigure = null;
                return false;
            }
            // With exactly one figure it becomes the current figure and the method returns true.
            // The nearer of the left and right reference points is chosen for it.
            if (m_liItems.Count == 1)
            {
                m_clAktSelectedFigure = m_liItems[0];
                Point3D clLotPunkt = new Point3D();
                double dLeft = m_clAktSelectedFigure.DistanceToSelectedFigure(clRefPointLeft, ref clLotPunkt);
                double dRight = m_clAktSelectedFigure.DistanceToSelectedFigure(clRefPointRight, ref clLotPunkt);
                // A NaN distance on one side picks the other side; with both NaN, or with equal
                // distances, Left wins and the method still reports true.
                if (!Double.IsNaN(dRight) && (Double.IsNaN(dLeft) || dRight < dLeft))
                {
                    eAktReferencePointPosition = eEquipmentReference.Right;
                    clAktRefPoint.Set(clRefPointRight);
                }
                else
                {
                    eAktReferencePointPosition = eEquipmentReference.Left;
                    clAktRefPoint.Set(clRefPointLeft);
                }
                return true;
            }
            CL_SelectedFigure clSelectedFigure = null;
            // Starting from Double.MaxValue lets the first finite distance win.
            double dMinDistance = Double.MaxValue;
            double dAktDistance = 0.0;
            Point3D clTempLotPunkt = new Point3D();
            bool isXOn = false;
            // Alle Figuren überprüfen
            m_clAktSelectedFigure = null;
            // Each figure is tested with the left point first, then the right point, and only a
            // strictly smaller distance replaces the best so far, so ties go to the lower index
            // and to Left. Example: figure A gives left 3 and right 2, and figure B gives left 2.5
            // and right 4. A/Left takes 3, A/Right takes 2, and B/Left's 2.5 is not smaller, so A
            // with Right wins.
            for (int i = 0; i < m_liItems.Count; i++)
            {
                clSelectedFigure = m_liItems[i];
                dAktDistance = clSelectedFigure.DistanceToSelectedFigure(clRefPointLeft, ref clTempLotPunkt);
                // Prüfen ob die Distanz kleiner als bisher ist
                if (!Double.IsNaN(dAktDistance) && dAktDistance < dMinDistance)
                {
                    eAktReferencePointPosition = eEquipmentReference.Left;
                    dMinDistance = dAktDistance;
                    m_clAktSelectedFigure = clSelectedFigure;
                    isXOn = true;
                    clAktRefPoint.Set(clRefPointLeft);
                }
                dAktDistance = clSelectedFigure.DistanceToSelectedFigure(clRefPointRight, ref clTempLotPunkt);
                // Prüfen ob die Distanz kleiner als bisher ist
                if (!Double.IsNaN(dAktDistance) && dAktDistance < dMinDistance)
                {
                    eAktReferencePointPosition = eEquipmentReference.Right;
                    dMinDistance = dAktDistance;
                    m_clAktSelectedFigure = clSelectedFigure;
                    isXOn = true;
                    clAktRefPoint.Set(clRefPointRight);
                }
            }
            // False only when every distance was NaN; then the current figure is null and
            // clAktRefPoint stays the default point.
            return isXOn;
        }
    
        // Seite der ausgewählten Figur wechseln
        public virtual void ChangeSideOfSelectedFigure(CL_aldenorPolyOffsetParameter clOffsetParameter, bool bDGM_On)
        {
            if (m_liItems.Count <= 0)
                m_clAktSelectedFigure = null;
            else
            {
                if (m_clAktSelectedFigure == null)
                    m_clAktSelectedFigure = m_liItems[0];
                // The orientation lines are removed before the change because they were drawn
                // against the old offset geometry; DrawOrientationLine creates them again on its
                // next call.
                DeleteOrientationLine();
                m_clAktSelectedFigure.ChangeSideOfSelectedFigure(clOffsetParameter, bDGM_On);
            }
        }

        // Seite der ausgewählten Figur wechseln
        // mit Index
        // (nIndex = Index der zu ändernden Figur)
        public virtual void ChangeSideOfSelectedFigure(int nIndex, CL_aldenorPolyOffsetParameter clOffsetParameter, bool bDGM_On)
        {
            // An out-of-range index is ignored silently; this overload acts on the given figure
            // and leaves the current figure unchanged.
            if (nIndex < 0 || nIndex >= m_liItems.Count) return;
            DeleteOrientationLine();
            m_liItems[nIndex].ChangeSideOfSelectedFigure(clOffsetParameter, bDGM_On);
        }

        // Offset der ausgewählten Figur ändern
        public void ChangeOffsetOfSelectedFigure(CL_aldenorPolyOffsetParameter clOffsetParameter, bool bDGM_On, eView eAktView)
        {
            if (m_liItems.Count <= 0)
                m_clAktSelectedFigure = null;
            else
            {
                if (m_clAktSelectedFigure == null)
                    m_clAktSelectedFigure = m_liItems[0];
                DeleteOrientationLine();
                m_clAktSelectedFigure.ChangeOffsetOfSelectedFigure(clOffsetParameter, bDGM_On, eAktView);
            }
        }

        // Offset der ausgewählten Figur ändern
        // (nIndex = Index der zu ändernden Figur)
        public void ChangeOffsetOfSelectedFigure(int nIndex, CL_aldenorPolyOffsetParameter clOffsetParameter, bool bDGM_On, eView eAktView)
        {
            if (nIndex < 0 || nIndex >= m_liItems.Count) return;
            // As in the side-change overload, an index outside 0 to Count-1 does nothing.
            DeleteOrientationLine();
            m_liItems[nIndex].ChangeOffsetOfSelectedFigure(clOffsetParameter, bDGM_On, eAktView);
        }

        // Offset aller gewählten Figuren ändern
        public void ChangeOffsetOfAllSelectedFigures(CL_aldenorPolyOffsetParameter clOffsetParameter, bool bDGM_On, eView eAktView)
        {
            DeleteOrientationLine();
            // The same offset parameter is applied to every figure; the current figure is not
            // changed.
            for (int i = 0; i < m_liItems.Count; i++)
            {
                m_liItems[i].ChangeOffsetOfSelectedFigure(clOffsetParameter, bDGM_On, eAktView);
            }
        }

        // Höhendifferenz zur ausgewählten Linie
        // Orientierung der Höhe kann über dVerticalOffset festgelegt werden
        public double DeltaHeightToSelectedFigure(Point3D clAktPoint, double dVerticalOffset)
        {
            // NaN signals that no figure is selected; callers must test it with Double.IsNaN,
            // since NaN compares unequal to everything.
            if (m_liItems.Count <= 0)
            {
                m_clAktSelectedFigure = null;
                return Double.NaN;
            }

            if (m_clAktSelectedFigure == null)
                m_clAktSelectedFigure = m_liItems[0];
            return m_clAktSelectedFigure.DeltaHeightToSelectedFigure(clAktPoint, dVerticalOffset);
        }

        // Entfernung zur ausgewählten Figur
        public double DistanceToSelectedFigure(Point3D clRefPunkt, ref Point3D clLotPunkt)
        {
            // As with the height difference, an empty list yields NaN and clLotPunkt is left
            // untouched.
            if (m_liItems.Count <= 0)
            {
                m_clAktSelectedFigure = null;
                return Double.NaN;
            }

            if (m_clAktSelectedFigure == null)
                m_clAktSelectedFigure = m_liItems[0];
            return m_clAktSelectedFigure.DistanceToSelectedFigure(clRefPunkt, ref clLotPunkt);
        }

        // Entfernung zur ausgewählten Figur mit Rotation
        public double DistanceToSelectedFigure(double dRotation, Point3D clRefPunkt, ref Point3D clLotPunkt)
        {
            if (m_liItems.Count <= 0)
            {
                m_clAktSelectedFigure = null;
                return Double.NaN;
            }

            if (m_clAktSelectedFigure == null)
                m_clAktSelectedFigure = m_liItems[0];
            return m_clAktSelectedFigure.DistanceToSelectedFigure(dRotation, clRefPunkt, ref clLotPunkt);
        }

        // Gummiband löschen
        public vdHandle DeleteRubberband()
        {
            // The entity is removed and the view redrawn only when a rubber band exists; the
            // returned handle is null in both cases, so callers can store the result directly.
            if (m_vdHndlRubberband != null)
            {
                CL_aldenorVDRAW.DeleteEntitiy(m_vdDocument, m_vdHndlRubberband);
                m_vdHndlRubberband = null;
                m_vdDocument.Redraw(true);
            }
            return m_vdHndlRubberband;
        }

        // Gummiband
        public vdHandle DrawRubberband(Point3D clRefPoint, bool bShowRubberband)
        {
            // Hiding the rubber band deletes it and returns null.
            if (!bShowRubberband)
                return DeleteRubberband();
            
            // With nothing selected, an existing rubber band is kept as it is and its handle is
            // returned.
            if (m_liItems.Count <= 0)
            {
                m_clAktSelectedFigure = null;
                return m_vdHndlRubberband;
            }
            
            if (m_clAktSelectedFigure == null)
                m_clAktSelectedFigure = m_liItems[0];
            // The field is passed by reference so that the figure can write the rubber band handle
            // back into this collection.
            m_clAktSelectedFigure.DrawRubberband(clRefPoint, ref m_vdHndlRubberband);
            return m_vdHndlRubberband;
        }

        // Gummiband
        public vdHandle DrawRubberband(Point3D clRefPointLeft, Point3D clRefPointRight, bool bShowRubberband, ref eEquipmentReference eAktReferencePointPosition)
        {
            if (!bShowRubberband)
                return DeleteRubberband();

            // Nächst gelegene Figur bestimmen
            Point3D clAktRefPoint;
            // The nearest figure and side become current first; if no figure has a valid distance,
            // the previous rubber band stays unchanged.
            if (CheckNearestSelectedFigure(clRefPointLeft, clRefPointRight, ref eAktReferencePointPosition, out clAktRefPoint))
                // Gummiband zeichnen
                m_clAktSelectedFigure.DrawRubberband(clAktRefPoint, ref m_vdHndlRubberband);
            return m_vdHndlRubberband;
        }

        // Sichtbarkeit des aktuell ausgewählten Objekts setzen
        public void SetVisibilityOfSelectedFigure(eView eNewView, bool bDGM_On)
        {
            if (m_clAktSelectedFigure == null) return;

            // The offset figure shows when DGM is off or when its horizontal distance is nonzero,
            // in any view. A point's sphere shows only in Crosswise and Lengthwise. A point's
            // offset marker shows only with DGM off, in Crosswise, Lengthwise or Start_3D.
            // Example: DGM on with horizontal distance 0 hides the offset figure and the marker,
            // while a Crosswise view still shows the sphere.
            bool isPolyLineOn = eNewView == eView.Crosswise || eNewView == eView.Lengthwise;
            bool isMarkingOn = eNewView == eView.Crosswise || eNewView == eView.Lengthwise || eNewView == eView.Start_3D;
            // DGM verwenden und Offset gleich 0 => Linie wird nicht dargestellt, sondern nur Marke verschoben
            bool isPolyLineOnDGM = !bDGM_On || (bDGM_On && m_clAktSelectedFigure.m_clOffsetParameter.m_dHorizDist != 0.0);

            bool isMarkingOnDGM = !bDGM_On && isMarkingOn;

            CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_clAktSelectedFigure.m_vdHndlOffsetFigure, isPolyLineOnDGM);
            // Only point figures carry the sphere and marker handles, so the downcast is guarded
            // by m_eType.
            if (m_clAktSelectedFigure.m_eType == eSelectedFigure.Point)
            {
                CL_SelectedPoint clSelectedFigure = (CL_SelectedPoint) m_clAktSelectedFigure;
                CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, clSelectedFigure.m_vdHndlSelectedPointSphere, isPolyLineOn);
                CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, clSelectedFigure.m_vdHndlSelectedPointWithOffset, isMarkingOnDGM);
            }
        }

        // Sichtbarkeit des aktuell ausgewählten Objekts setzen
        public void SetVisibilityOfSelectedFigureOn()
        {
            if (m_clAktSelectedFigure == null) return;

            // Unlike the overload above, this shows every part regardless of view and DGM.
            CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_clAktSelectedFigure.m_vdHndlOffsetFigure, true);
            if (m_clAktSelectedFigure.m_eType == eSelectedFigure.Point)
            {
                CL_SelectedPoint clSelectedFigure = (CL_SelectedPoint) m_clAktSelectedFigure;
                CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, clSelectedFigure.m_vdHndlSelectedPointSphere, true);
                CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, clSelectedFigure.m_vdHndlSelectedPointWithOffset, true);
            }
        }

        // Richtungslinie löschen
        internal void DeleteOrientationLine(ref vdHandle vdHDL_OrientationLine)
        {
            // Statische Linie löschen
            if (vdHDL_OrientationLine != null)
            {
                // The handle is taken to refer to a vdInfinityLine. The entity is flagged Deleted,
                // updated and invalidated, and the handle is cleared so that the next draw creates
                // a fresh entity.
                vdInfinityLine vdOrientationLine = (vdInfinityLine)m_vdDocument.FindFromHandle(vdHDL_OrientationLine, typeof(vdInfinityLine));
                vdOrientationLine.Deleted = true;
                vdOrientationLine.Update();
                vdOrientationLine.Invalidate();
                vdHDL_OrientationLine = null;
            }
            // Linie am Balken löschen
            if (m_vdHDL_OrientationLineSpur != null)
            {
                // The spur line is deleted on every call, whichever orientation line was passed
                // in.
                vdLine vdOrientationLine = (vdLine)m_vdDocument.FindFromHandle(m_vdHDL_OrientationLineSpur, typeof(vdLine));
                vdOrientationLine.Deleted = true;
                vdOrientationLine.Update();
                vdOrientationLine.Invalidate();
                m_vdHDL_OrientationLineSpur = null;
            }
        }

        // Richtungslinien löschen
        internal void DeleteOrientationLine()
        {
            // The spur line is deleted only through the overload above, so it stays in the
            // document when all three handles are null.
            if (m_vdHDL_OrientationLine != null)
                DeleteOrientationLine(ref m_vdHDL_OrientationLine);
            if (m_vdHDL_OrientationLine2 != null)
                DeleteOrientationLine(ref m_vdHDL_OrientationLine2);
            if (m_vdHDL_OrientationLine3 != null)
                DeleteOrientationLine(ref m_vdHDL_OrientationLine3);
        }
        
        // Richtungslinie zur ausgewählten Polylinie zeichnen
        internal void DrawOrientationLine(PolyLine3D clSelectedPolyLine, Point3D clEquipmentReferencePoint, double dRichtung, eAldenorUnitAngle eUnitAngles, 
                                          eView eAktView, string csLayer, ref vdHandle vdHDL_OrientationLine, Color clColor, bool bDrawHorizontalLine)
        {
            // A null polyline means the tool position lies outside; only the given line and the
            // spur line are removed.
            if (clSelectedPolyLine == null) // Werkzeugposition ist außerhalb
            {
                DeleteOrientationLine(ref vdHDL_OrientationLine);
                return;
            }

            Point3D clLinePoint1 = new Point3D(clEquipmentReferencePoint);
            Point3D clLinePoint2 = new Point3D(clEquipmentReferencePoint);
            Point3D clSchnittPunkt = new Point3D();
            // In the Lengthwise view the search line runs perpendicular to the direction (angle
            // plus 90 degrees), otherwise along it. In both cases its end points lie 500 units to
            // either side of the reference point.
            double dAngle = aldenorGeo.Angle2Rad(dRichtung, eUnitAngles);
            // Sicht von oben ist gewählt
            if (eAktView == eView.Lengthwise)
            {
                // Berechnung der Endpunkte der Geraden
                clLinePoint1.AddOffset2D(dAngle + Math.PI / 2, 500.0);
                clLinePoint2.AddOffset2D(dAngle + Math.PI / 2 + Math.PI, 500.0);
            }
            else
            {
                // Berechnung der Endpunkte der Geraden
                clLinePoint1.AddOffset2D(dAngle, 500.0);
                clLinePoint2.AddOffset2D(dAngle + Math.PI, 500.0);
            }
            vdInfinityLine clOrientationLine;
            gPoint gPkt11;
            gPoint gPkt21;
            VectorDraw.Geometry.Vector vctOrientationLine;

            vdLayer clLayer;
            
            // Linie am Balken
            if (m_bDrawOrientationLineSpur)
            {
                // The spur line always runs along the unrotated direction through the reference
                // point, 500 units each way. Once it exists it is moved in place rather than
                // created again.
                Point3D clPoint3 = new Point3D(clEquipmentReferencePoint);
                Point3D clPoint4 = new Point3D(clEquipmentReferencePoint);
                clPoint3.AddOffset2D(dAngle, 500.0);
                clPoint4.AddOffset2D(dAngle + Math.PI, 500.0);

                // Anfangs- und Endpunkt setzen
                if (m_vdHDL_OrientationLineSpur != null)
                {
                    vdLine vdOrientationLine = (vdLine)m_vdDocument.FindFromHandle(m_vdHDL_OrientationLineSpur, typeof(vdLine));
                    vdOrientationLine.StartPoint.SetValue(clPoint3.X, clPoint3.Y, clPoint3.Z);
                    vdOrientationLine.EndPoint.SetValue(clPoint4.X, clPoint4.Y, clPoint4.Z);
                    vdOrientationLine.Update();
                    vdOrientationLine.Invalidate();
                }
                else
                {
                    // New spur lines are magenta and carry no extra data.
                    m_vdHDL_OrientationLineSpur = CL_aldenorVDRAW.CreateLine(m_vdDocument, clPoint3, clPoint4, clPoint3.Z, csLayer, Color.Magenta, (CL_aldenorXData)null);
                }
            }
            // Statische Linie nur zeichnen wenn Schnittpunk besteht, ansonsten wird sie gelöscht
            if (!CL_obmenoVDRAW.Schnittpunkt(clLinePoint1, clLinePoint2, clEquipmentReferencePoint, clSelectedPolyLine, ref clSchnittPunkt))
            {
                // Without an intersection, every orientation line and the spur line are removed,
                // not only the one passed in. In the two-polyline case, a miss on the second
                // polyline therefore also removes the line just drawn for the first.
                DeleteOrientationLine();
                return;
            }
            else // Linie am Werkzeug
            {
                clOrientationLine = null;
                // The marker is a vertical infinity line through the intersection: the direction
                // vector runs from the point to the same point raised by 5 in Z, so only its Z
                // component is nonzero.
                gPkt11 = new gPoint(clSchnittPunkt.X, clSchnittPunkt.Y, clSchnittPunkt.Z);
                gPkt21 = new gPoint(clSchnittPunkt.X, clSchnittPunkt.Y, clSchnittPunkt.Z + 5);
                vctOrientationLine = new VectorDraw.Geometry.Vector(gPkt11, gPkt21);
                clLayer = CL_aldenorVDRAW.GetOrCreateLayer(m_vdDocument, csLayer);
                // Linienobjekt erzeugen, Eigenschaften definieren und Objekt der Datenbank hinzufügen
                if (vdHDL_OrientationLine == null)
                {
                    // On first use the entity is built with the given color and pen width 0.05 on
                    // the layer csLayer, added to the active layout, and its handle is returned
                    // through the ref parameter; later calls only move the base point and
                    // direction.
                    clOrientationLine = new vdInfinityLine(gPkt11, vctOrientationLine);
                    clOrientationLine.SetUnRegisterDocument(m_vdDocument);
                    clOrientationLine.setDocumentDefaults(); // Default-Werte der Entity setzen
                    clOrientationLine.PenColor.FromSystemColor(clColor);
                    clOrientationLine.PenWidth = 0.05;
                    clOrientationLine.Layer = clLayer;
                    CL_aldenorVDRAW.AddToActiveLayoutEntities(m_vdDocument, clOrientationLine); // Das Linienobjekt zeichnen
                    vdHDL_OrientationLine = clOrientationLine.Handle;
                }
                else
                {
                    clOrientationLine = (vdInfinityLine)m_vdDocument.FindFromHandle(vdHDL_OrientationLine, typeof(vdInfinityLine));

                    clOrientationLine.BasePoint.CopyFrom(gPkt11);
                    clOrientationLine.Direction.CopyFrom(vctOrientationLine);

                    clOrientationLine.Update();
                    clOrientationLine.Invalidate();
                }
            }
            // Horizontale Linie am Werkzeug nur bei Sicht von oben
            if (eAktView == eView.Lengthwise && bDrawHorizontalLine)
            {
                // The horizontal line always uses m_vdHDL_OrientationLine3, whichever handle was
                // passed in. It sits at the intersection and points perpendicular to the direction
                // (angle plus 90 degrees).
                double dAngle2 = aldenorGeo.Angle2Rad(dRichtung, eUnitAngles) + Math.PI / 2;
                gPkt11 = new gPoint(clSchnittPunkt.X, clSchnittPunkt.Y, clSchnittPunkt.Z);
                gPkt21 = new gPoint(clSchnittPunkt.X, clSchnittPunkt.Y, clSchnittPunkt.Z);
                vctOrientationLine = new VectorDraw.Geometry.Vector(dAngle2);
                gPkt21.SetOffsetFrom(gPkt11, vctOrientationLine, 10);
                clLayer = CL_aldenorVDRAW.GetOrCreateLayer(m_vdDocument, csLayer);
                // Linienobjekt erzeugen, Eigenschaften definieren und Objekt der Datenbank hinzufügen
                if (m_vdHDL_OrientationLine3 == null)
                {
                    clOrientationLine = new vdInfinityLine(gPkt11, vctOrientationLine);
                    clOrientationLine.SetUnRegisterDocument(m_vdDocument);
                    clOrientationLine.setDocumentDefaults(); // Default-Werte der Entity setzen
                    clOrientationLine.PenColor.FromSystemColor(clColor);
                    clOrientationLine.PenWidth = 0.05;
                    clOrientationLine.Layer = clLayer;
                    CL_aldenorVDRAW.AddToActiveLayoutEntities(m_vdDocument, clOrientationLine); // Das Linienobjekt zeichnen
                    m_vdHDL_OrientationLine3 = clOrientationLine.Handle;
                }
                else
                {
                    clOrientationLine = (vdInfinityLine)m_vdDocument.FindFromHandle(m_vdHDL_OrientationLine3, typeof(vdInfinityLine));

                    clOrientationLine.BasePoint.CopyFrom(gPkt11);
                    clOrientationLine.Direction.CopyFrom(vctOrientationLine);

                    clOrientationLine.Update();
                    clOrientationLine.Invalidate();
                }
            }
        }

        // Richtungslinie(n) zeichnen: Auswahl der anzuzeigenden Polylinie(n)
        internal void DrawOrientationLine(Point3D clEquipmentReferencePoint, double dRichtung, eAldenorUnitAngle eUnitAngles, eView eAktView, string csLayer)
        {
            // Only a selected line figure gets orientation lines; for points, or with no
            // selection, existing lines stay as they are.
            if (m_clAktSelectedFigure == null) return; // keine Selektion
            if (m_clAktSelectedFigure.m_eType != eSelectedFigure.Line) return; // Nur 3D-Linie
            CL_SelectedLine clSelectedLine = (CL_SelectedLine) m_clAktSelectedFigure;

            // With an offset polyline, a blue line in m_vdHDL_OrientationLine marks it together
            // with the horizontal line, and a red line in m_vdHDL_OrientationLine2 marks the base
            // polyline. Without one, the red line on the base polyline uses
            // m_vdHDL_OrientationLine and draws the horizontal line.
            if (clSelectedLine.m_clSelectedPolyLineWithOffset != null)
            {
                DrawOrientationLine(clSelectedLine.m_clSelectedPolyLineWithOffset, clEquipmentReferencePoint, dRichtung, eUnitAngles, eAktView, csLayer, ref m_vdHDL_OrientationLine, Color.Blue, true);
                DrawOrientationLine(clSelectedLine.m_clSelectedPolyLine, clEquipmentReferencePoint, dRichtung, eUnitAngles, eAktView, csLayer, ref m_vdHDL_OrientationLine2, Color.Red, false);
            }
            else DrawOrientationLine(clSelectedLine.m_clSelectedPolyLine, clEquipmentReferencePoint, dRichtung, eUnitAngles, eAktView, csLayer, ref m_vdHDL_OrientationLine, Color.Red, true);

        }
        #endregion

        #region private Datenelemente

        /// <summary>
        /// Holds lines and points in insertion order; the index overloads refer to this order.
        /// </summary>
        internal List<CL_SelectedFigure> m_liItems;

        #endregion

        #region private read-only Eigenschaften

        /// <summary>
        /// Returns the list itself, not a copy, so changes made through it affect this collection
        /// directly.
        /// </summary>
        internal List<CL_SelectedFigure> Items {
            get { return m_liItems; }
        }

        internal int Count {
            get { return m_liItems.Count; }
        }

        public CL_SelectedFigureParameter SelFigParameter
        {
            get {
                return m_clSelFigParameter;
            }
            // The assigned object itself is modified: its layer is overwritten with a fixed name,
            // so figures added later use that layer.
            set
            {
                m_clSelFigParameter = value;
                m_clSelFigParameter.m_csLayer = "OBMENO_Pilot_4";
            }
        }
        #endregion

        #region Datenelemente

        // Dokument in dem ein Objekt ausgewählt sein kann
        internal vdDocument m_vdDocument = null;

        // Aktuell ausgewählte Figur
        internal CL_SelectedFigure m_clAktSelectedFigure = null;

        // Gummibandlinie
        internal vdHandle m_vdHndlRubberband = null;

        // Handle der InfinityLine
        internal vdHandle m_vdHDL_OrientationLine = null;
        /// <summary>
        /// Second orientation line, used only for the base polyline when an offset polyline exists.
        /// </summary>
        internal vdHandle m_vdHDL_OrientationLine2 = null;
        internal vdHandle m_vdHDL_OrientationLine3 = null; // horizontale Linie am Werkzeug

        // Balkenorientierungslinie
        internal bool m_bDrawOrientationLineSpur = false;
        // Handle der Linie
        internal vdHandle m_vdHDL_OrientationLineSpur = null;
        
        // Anzuzeigende Farben
        internal CL_SelectedFigureParameter m_clSelFigParameter = new CL_SelectedFigureParameter();
        #endregion
    }
}
