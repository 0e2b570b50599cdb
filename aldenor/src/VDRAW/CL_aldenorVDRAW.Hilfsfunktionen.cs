/*
 * Static helpers for a VectorDraw document: they create, find and freeze layers, add figures to
 * the active layout, attach XData, delete or highlight figures by handle, read points back from
 * lines and polylines, and convert between gPoint and Point3D. The CreatePolyline3D forms with
 * full parameters differ only in how they collect points, closure, fill and width, and all of them
 * pass through NewPolyline3D. NewPolyline3D builds the figure with CreatePolyline2D and then looks
 * it up again by the returned handle to set line type and line type scale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using aldenor.GEO;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace aldenor.VDRAW
{
    // Hilfsfunktionen, volle Formen von CreatePolyline3D und die Ueberladungen, die die Aufrufer zusaetzlich brauchen
    public partial class CL_aldenorVDRAW
    {
        // Groesste Laenge eines Namens und zugleich der Alphawert einer deckenden Farbe: nur davon abweichende
        // Alphawerte werden als Transparenz uebernommen
        public const int m_nMaxLengthName = 255;

        //--------------------------------------------
        // Layer
        //--------------------------------------------
        // Legt den Layer an, wenn es ihn noch nicht gibt; ein leerer Name legt nichts an
        public static void AddNewLayer(String csLayer, vdDocument clVdDocument)
        {
            // Calling this again with the same name does nothing, so callers can ensure a layer
            // exists without checking first.
            if (String.IsNullOrEmpty(csLayer) || clVdDocument.Layers.FindName(csLayer) != null)
                return;

            // The new layer takes the document defaults before it joins the layer collection.
            vdLayer clLayer = new vdLayer(clVdDocument, csLayer);
            clLayer.setDocumentDefaults();
            clVdDocument.Layers.AddItem(clLayer);
        }

        /// <summary>
        /// For an empty name nothing is created, so only a layer that already exists under that
        /// name can be returned.
        /// </summary>
        public static vdLayer GetOrCreateLayer(vdDocument clVdDocument, String csLayer)
        {
            AddNewLayer(csLayer, clVdDocument);
            return clVdDocument.Layers.FindName(csLayer);
        }

        public static bool LayerExist(String csLayer, vdDocument clVdDocument)
        {
            return clVdDocument.Layers.FindName(csLayer) != null;
        }

        // Friert den Layer ein (bFreeze true) oder taut ihn auf; ein unbekannter Layer bleibt ohne Wirkung
        public static void LayerFreeze(String csLayer, bool bFreeze, vdDocument clVdDocument)
        {
            vdLayer clLayer = clVdDocument.Layers.FindName(csLayer);
            if (clLayer != null)
                clLayer.Frozen = bFreeze;
        }

        //--------------------------------------------
        // Figuren
        //--------------------------------------------
        // Fuegt die Figur in die Figuren des aktiven Layouts ein; erst dann hat sie ihr Handle
        public static void AddToActiveLayoutEntities(vdDocument clVdDocument, vdFigure clFigure)
        {
            clVdDocument.ActiveLayOut.Entities.AddItem(clFigure);
        }

        // XDaten nach Kennung: unter dem Applikationsnamen stehen Basisname und Kennung
        public static void Add_XData_Standard(vdFigure clFigure, String csApplicationName, String csBaseName, int nXDataKennung)
        {
            // The value is the base name, an underscore and the number; for example, base name
            // "Base" with Kennung 7 gives "Base_7".
            clFigure.XProperties.Add(csApplicationName).PropValue = csBaseName + "_" + nXDataKennung.ToString();
        }

        // Farbe der Palette des Dokuments
        public static Color ColorIndexToSysColor(vdDocument clVdDocument, int nColorIndex)
        {
            return clVdDocument.Palette[nColorIndex].SystemColor;
        }

        // Markiert die Figur als geloescht; ein unbekanntes Handle bleibt ohne Wirkung
        public static void DeleteEntitiy(vdDocument clVdDocument, vdHandle clHandle)
        {
            // The handle may belong to an object that is not a vdFigure; the as-cast then yields
            // null and the method returns without change.
            vdFigure clFigure = clVdDocument.FindFromHandle(clHandle, typeof(vdFigure)) as vdFigure;
            if (clFigure == null)
                return;

            // The figure stays in the collection with Deleted set, and Invalidate makes the view
            // redraw its area.
            clFigure.Deleted = true;
            clFigure.Invalidate();
        }

        /// <summary>
        /// Forwards unchanged to DeleteEntitiy, so both names behave the same.
        /// </summary>
        public static void DeleteEntity(vdDocument clVdDocument, vdHandle clHandle)
        {
            DeleteEntitiy(clVdDocument, clHandle);
        }

        public static void HighLightEntity(vdDocument clVdDocument, vdHandle clHandle, bool bHighLight)
        {
            // An unknown handle or one that is not a figure leaves everything unchanged.
            vdFigure clFigure = clVdDocument.FindFromHandle(clHandle, typeof(vdFigure)) as vdFigure;
            if (clFigure == null)
                return;

            clFigure.HighLight = bHighLight;
            clFigure.Invalidate();
        }

        // Zeichenreihenfolge der zuletzt eingefuegten Figur: bToBack zuerst (hinter allen anderen), sonst zuletzt
        public static void ChangeDrawOrderOfLastEntity(vdDocument clVdDocument, bool bToBack)
        {
            VectorDraw.Professional.vdCollections.vdEntities clEntities = clVdDocument.ActiveLayOut.Entities;
            // With no entities there is no last one to move, so the call does nothing.
            if (clEntities.Count > 0)
                clEntities.ChangeOrder(clEntities[clEntities.Count - 1], bToBack);
        }

        // Linie und Polylinie sind 3D-Linienobjekte
        public static bool Is3DLineObject(vdFigure clFigure)
        {
            return clFigure is vdLine || clFigure is vdPolyline;
        }

        // Stuetzpunkte einer Linie oder Polylinie, mit bMitHoehe mit ihren Hoehen, sonst mit Z = 0; null fuer andere Figuren
        public static PolyLine3D GetPolyVekFromEntity(vdFigure clFigure, bool bMitHoehe)
        {
            List<gPoint> liPunkte = new List<gPoint>();
            PolyLine3D clPolyLine = new PolyLine3D();

            // A line gives exactly its start and end point, and the result stays open because
            // Closed keeps its default.
            if (clFigure is vdLine)
            {
                liPunkte.Add(((vdLine)clFigure).StartPoint);
                liPunkte.Add(((vdLine)clFigure).EndPoint);
            }
            else if (clFigure is vdPolyline)
            {
                liPunkte.AddRange(((vdPolyline)clFigure).VertexList);
                // Closed is set only when Flag equals vdPLINE_CLOSED.
                clPolyLine.Closed = ((vdPolyline)clFigure).Flag == VdConstPlineFlag.vdPLINE_CLOSED;
            }
            else
                return null;

            // Each vertex becomes a new Point3D, so later changes to the result do not touch the
            // figure.
            foreach (gPoint clPunkt in liPunkte)
                clPolyLine.Add(new Point3D(clPunkt.x, clPunkt.y, bMitHoehe ? clPunkt.z : 0.0));

            return clPolyLine;
        }

        public static Point3D New_Point3D(gPoint clPunkt)
        {
            return new Point3D(clPunkt.x, clPunkt.y, clPunkt.z);
        }

        public static gPoint New_gPoint(Point3D clPunkt)
        {
            return new gPoint(clPunkt.X, clPunkt.Y, clPunkt.Z);
        }

        //--------------------------------------------
        // Ueberladungen ohne XDaten
        //--------------------------------------------
        public static vdHandle BlockInsert_HDL(vdDocument clVdDocument, string csBlockNameOrPath, Point3D clInsPnt, double dScale, double dRotation, String csLayer)
        {
            // The cast to CL_aldenorXData picks the overload with XData and passes no XData.
            return BlockInsert_HDL(clVdDocument, csBlockNameOrPath, clInsPnt, dScale, dRotation, csLayer, (CL_aldenorXData)null);
        }

        public static vdHandle CreateLine(vdDocument clVdDocument, Point3D Pkt1, Point3D Pkt2, string csLayer, Color clSysColor)
        {
            return CreateLine(clVdDocument, Pkt1, Pkt2, csLayer, clSysColor, (CL_aldenorXData)null);
        }

        public static vdHandle CreateSphere(vdDocument clVdDocument, Point3D clMidPkt, double dRadius, string csLayer, Color clSysColor)
        {
            // Passes null for the XData.
            return CreateSphere(clVdDocument, clMidPkt, dRadius, csLayer, clSysColor, null);
        }

        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, PolyLine3D clPolyLine, String csLayer, Int32 sFarbe)
        {
            // Same overload with an integer colour and no XData.
            return CreatePolyline3D(clVdDocument, clPolyLine, csLayer, sFarbe, (CL_aldenorXData)null);
        }

        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, CL_aldenorProfilePoly clPolyLine, Boolean bOrgData, double dNotInterpoliert, double dBreite, String csLayer, Color clSysColor, CL_aldenorXData clXData)
        {
            // Goes to the profile form with width and no-value marker, using no line type and a
            // line type scale of 1.0.
            return CreatePolyline3D(clVdDocument, clPolyLine, bOrgData, dNotInterpoliert, dBreite, csLayer, clSysColor, null, 1.0, clXData);
        }

        //--------------------------------------------
        // CreatePolyline3D: volle Formen, jeder Punkt mit seiner eigenen Hoehe
        //--------------------------------------------
        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, Point3D Pkt1, Point3D Pkt2, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            // Two points give a single open segment with no fill and width 0.
            return NewPolyline3D(clVdDocument, new[] { Pkt1, Pkt2 }, false, VdConstFill.VdFillModeNone, 0.0, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, Point3D Pkt1, Point3D Pkt2, Point3D Pkt3, Boolean bClosed, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            return NewPolyline3D(clVdDocument, new[] { Pkt1, Pkt2, Pkt3 }, bClosed, VdConstFill.VdFillModeNone, 0.0, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, Point3D Pkt1, Point3D Pkt2, Point3D Pkt3, Point3D Pkt4, Boolean bClosed, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            return NewPolyline3D(clVdDocument, new[] { Pkt1, Pkt2, Pkt3, Pkt4 }, bClosed, VdConstFill.VdFillModeNone, 0.0, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        // die ersten nCount Punkte des Feldes
        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, Point3D[] Pkt, int nCount, Boolean bClosed, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            // The array is copied into a list and cut to its first nCount points; with five points
            // and nCount 3, points 0 to 2 are drawn. An nCount larger than the array makes
            // GetRange throw.
            return NewPolyline3D(clVdDocument, new List<Point3D>(Pkt).GetRange(0, nCount), bClosed, VdConstFill.VdFillModeNone, 0.0, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        // offen oder geschlossen wie die Polylinie
        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, PolyLine3D clPolyLine, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            // The Closed flag of the polyline decides whether the figure is closed.
            return NewPolyline3D(clVdDocument, clPolyLine, clPolyLine.Closed, VdConstFill.VdFillModeNone, 0.0, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, PolyLine3D clPolyLine, double dBreite, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            // Same as the form above, but with a width.
            return NewPolyline3D(clVdDocument, clPolyLine, clPolyLine.Closed, VdConstFill.VdFillModeNone, dBreite, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, PolyLine3D clPolyLine, VdConstFill vdFillMode, double dBreite, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            // Also passes the fill mode through, so a closed polyline can be drawn filled.
            return NewPolyline3D(clVdDocument, clPolyLine, clPolyLine.Closed, vdFillMode, dBreite, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, PolyLineAttr clPolyLine, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            // Drawn exactly like a plain PolyLine3D; the attributes of PolyLineAttr are not used.
            return NewPolyline3D(clVdDocument, clPolyLine, clPolyLine.Closed, VdConstFill.VdFillModeNone, 0.0, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        // Profil: bOrgData nur die Originalpunkte mit ihrer Hoehe, sonst alle Punkte mit der interpolierten Hoehe
        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, CL_aldenorProfilePoly clPolyLine, Boolean bOrgData, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            // With no marker passed, the test against null in ProfilPunkte is always true, so no
            // point is dropped. Profile lines are always drawn open.
            return NewPolyline3D(clVdDocument, ProfilPunkte(clPolyLine, bOrgData, null), false, VdConstFill.VdFillModeNone, 0.0, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        // wie oben; Punkte, deren interpolierte Hoehe dNotInterpoliert ist (keine Hoehe), fallen weg
        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, CL_aldenorProfilePoly clPolyLine, Boolean bOrgData, double dNotInterpoliert, double dBreite, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            // The no-value marker only matters when bOrgData is false.
            return NewPolyline3D(clVdDocument, ProfilPunkte(clPolyLine, bOrgData, dNotInterpoliert), false, VdConstFill.VdFillModeNone, dBreite, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        public static vdHandle CreatePolyline3D(vdDocument clVdDocument, List<Point3D> clPunkte, Boolean bClose, double dBreite, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            // Closure comes from bClose, since a plain list has no Closed flag.
            return NewPolyline3D(clVdDocument, clPunkte, bClose, VdConstFill.VdFillModeNone, dBreite, csLayer, clSysColor, csLineType, dLineTypeScale, clXData);
        }

        /// <summary>
        /// Builds the point list of a profile; in original mode the marker is ignored.
        /// </summary>
        private static List<Point3D> ProfilPunkte(CL_aldenorProfilePoly clPolyLine, bool bOrgData, double? dNotInterpoliert)
        {
            List<Point3D> liPunkte = new List<Point3D>();
            foreach (CL_aldenorProfilePoint clPkt in clPolyLine)
            {
                if (bOrgData)
                {
                    // The profile point itself is added, not a copy, with its own Z; for example
                    // (10, 20, 5) with interpolated height 7.5 stays (10, 20, 5).
                    if (clPkt.m_bOrgPkt)
                        liPunkte.Add(clPkt);
                }
                else if (clPkt.m_dZinterpoliert != dNotInterpoliert)
                    liPunkte.Add(new Point3D(clPkt.X, clPkt.Y, clPkt.m_dZinterpoliert));
            }
            return liPunkte;
        }

        // die Polylinie der Liste (jeder Punkt mit seiner Hoehe), dazu der Linientyp
        private static vdHandle NewPolyline3D(vdDocument clVdDocument, IEnumerable<Point3D> Pkt, Boolean bClosed, VdConstFill vdFillMode, double dBreite, String csLayer, Color clSysColor, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
        {
            // The enumerable is read once into a list so that CreatePolyline2D gets the whole
            // range from index 0 with its count.
            List<Point3D> liPkt = new List<Point3D>(Pkt);
            vdHandle clHandle = CreatePolyline2D(clVdDocument, liPkt, 0, liPkt.Count, 0.0, VdConstSplineFlag.SFlagSTANDARD, bClosed, vdFillMode, dBreite, csLayer, clSysColor, clXData);

            // The line type can only be set on the finished figure, so it is fetched again by its
            // handle.
            vdPolyline vdPline = (vdPolyline)clVdDocument.FindFromHandle(clHandle, typeof(vdPolyline));
            // A null or empty line type keeps the line type the polyline was created with.
            if (!String.IsNullOrEmpty(csLineType))
                vdPline.LineType = clVdDocument.LineTypes.FindName(csLineType);
            // The scale is set in every case, even when no line type was given.
            vdPline.LineTypeScale = dLineTypeScale;

            return clHandle;
        }
    }
}
