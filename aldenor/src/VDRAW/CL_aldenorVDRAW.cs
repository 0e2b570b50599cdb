/*
 * Creates VectorDraw entities in a vdDocument and returns their handles: block inserts, with the
 * block loaded from file when the document does not hold it yet, and open or closed polylines
 * built from two points, up to four points or a run of an array. Each creator follows one order of
 * steps. It ensures the layer through AddNewLayer, attaches a new entity to the document and
 * applies its defaults, then sets geometry, layer, pen and flags. It optionally writes extended
 * data and finally passes the entity to AddToActiveLayoutEntities. Most polyline creators come in
 * pairs that differ only in taking a palette index or a System.Drawing.Color, and
 * BlockRefEditAttribute changes attribute text later on an insert found by a returned handle.
 */
using aldenor.GEO;
using System;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.ExtendedObjects;
using VectorDraw.Render;
using System.Drawing;

using System.IO;

namespace aldenor.VDRAW
{
    public partial class CL_aldenorVDRAW
    {
        
        // BLOCKS
        //************************************************************************************************************************
        //************************************************************************************************************************
        // --------------------------------------------
        // HANDLE (!!) Hinzufügen neuer Bloecke
        // --------------------------------------------
        // ohne Attribute
        public static vdHandle BlockInsert_HDL(vdDocument clVdDocument, string csBlockNameOrPath, Point3D clInsPnt, double dScale, double dRotation, String csLayer, CL_aldenorXData clXData)
        {
            // Runs before the insert is built so that the later Layers.FindName lookup can find
            // the layer.
            if (!String.IsNullOrEmpty(csLayer))
                AddNewLayer(csLayer, clVdDocument);

            // The block is looked up by its file name without folder or extension, so a full path
            // and a bare name resolve to the same block: a path ending in Pump with any extension
            // and the name Pump both give Pump. A bare name that contains a dot, such as A.B, is
            // cut to A.
            String sBlockName = System.IO.Path.GetFileNameWithoutExtension(csBlockNameOrPath);
            vdBlock clBlock = clVdDocument.Blocks.FindName(sBlockName);

            //Fügt bei Bedarf im Zeichnung an
            if (clBlock == null)
            {
                // The argument is treated as a file path only when the document lacks the block; a
                // missing file or a failed load returns null instead of a handle, and nothing is
                // added to the drawing.
                if (!File.Exists(csBlockNameOrPath))
                    return null;
                clBlock = clVdDocument.Blocks.AddFromFile(csBlockNameOrPath, false);
                if (clBlock == null)
                    return null;
            }
            
            //setzt die Insert-Eigenschaften
            vdInsert clInsert = new vdInsert();
            // The entity is attached to the document before setDocumentDefaults so that the
            // defaults are taken from this document.
            clInsert.SetUnRegisterDocument(clVdDocument);
            clInsert.setDocumentDefaults();
            // Binds the insert through a second lookup by sBlockName rather than through clBlock,
            // so a block loaded from file has to be registered under its file name for the insert
            // to get its block.
            clInsert.Block = clVdDocument.Blocks.FindName(sBlockName);
            clInsert.InsertionPoint = new gPoint(clInsPnt.X, clInsPnt.Y, clInsPnt.Z);
            clInsert.Rotation = dRotation;
            // One factor is applied to all three axes, so 2.0 doubles the block in every
            // direction.
            clInsert.Xscale = dScale;
            clInsert.Yscale = dScale;
            clInsert.Zscale = dScale;
            if (csLayer != null)
                clInsert.Layer = clVdDocument.Layers.FindName(csLayer);
            // Extended data is written before the insert reaches the layout; a null clXData leaves
            // the insert without it.
            if (clXData != null)
                clXData.Add_Standard(clInsert);
            
            // Adding to the active layout comes last, after every property above has been set.
            AddToActiveLayoutEntities(clVdDocument, clInsert);

            // This handle is what BlockRefEditAttribute takes to find the insert again.
            return clInsert.Handle;
        }

       


        // mit Attribute
        public static vdHandle BlockInsert_HDL(vdDocument clVdDocument, string csBlockNameOrPath, Point3D clInsPnt, double dScale, double dRotation, String csLayer, String csAttribut, CL_aldenorXData clXData)
        {

            // Same load-and-insert sequence as the overload without attribute text; only the
            // handling after the XData step differs.
            if (!String.IsNullOrEmpty(csLayer))
                AddNewLayer(csLayer, clVdDocument);

            String sBlockName = System.IO.Path.GetFileNameWithoutExtension(csBlockNameOrPath);
            vdBlock clBlock = clVdDocument.Blocks.FindName(sBlockName);

            //Fügt bei Bedarf im Zeichnung an
            if (clBlock == null)
            {
                if (!File.Exists(csBlockNameOrPath))
                    return null;
                clBlock = clVdDocument.Blocks.AddFromFile(csBlockNameOrPath, false);
                if (clBlock == null)
                    return null;
            }

            //setzt die Insert-Eigenschaften
            vdInsert clInsert = new vdInsert();
            clInsert.SetUnRegisterDocument(clVdDocument);
            clInsert.setDocumentDefaults();
            clInsert.Block = clVdDocument.Blocks.FindName(sBlockName);
            clInsert.InsertionPoint = new gPoint(clInsPnt.X, clInsPnt.Y, clInsPnt.Z);
            clInsert.Rotation = dRotation;
            clInsert.Xscale = dScale;
            clInsert.Yscale = dScale;
            clInsert.Zscale = dScale;
            if (csLayer != null)
                clInsert.Layer = clVdDocument.Layers.FindName(csLayer);
            if (clXData != null)
                clXData.Add_Standard(clInsert);

            //Gibt BLock ohne Attribute zurück wenn kein Attribut übergeben
            if (String.IsNullOrEmpty(csAttribut))
            {
                // With no attribute text, no attribute objects are created, and the insert is
                // added exactly as in the first overload.
                AddToActiveLayoutEntities(clVdDocument, clInsert);
            }
            else
            {// Das muss so gemacht werden, da es keinen anderen Weg gibt die einzelnen Attribute zu setzen
                //(.vdAttribs[i] or .vdAttributArr[n].ValueString) returns null
                clInsert.CreateDefaultAttributes();
                // CreateDefaultAttributes builds the attributes from the block definition; when
                // the block defines none, Count stays 0, the text is dropped without notice, and
                // the insert is still added.
                if (clInsert.Attributes.Count > 0)
                {
                    // Only the first attribute receives csAttribut; any further attributes keep
                    // their default values.
                    clInsert.Attributes[0].ValueString = csAttribut;
                }

                AddToActiveLayoutEntities(clVdDocument, clInsert);
            }

            return clInsert.Handle;
        }

        // ohne Attribute, getrennte Skalierung in X, Y und Z
        public static vdHandle BlockInsert_HDL(vdDocument clVdDocument, string csBlockNameOrPath, Point3D clInsPnt, double dScaleX, double dScaleY, double dScaleZ, double dRotation, String csLayer, CL_aldenorXData clXData)
        {
            if (!String.IsNullOrEmpty(csLayer))
                AddNewLayer(csLayer, clVdDocument);

            String sBlockName = System.IO.Path.GetFileNameWithoutExtension(csBlockNameOrPath);
            vdBlock clBlock = clVdDocument.Blocks.FindName(sBlockName);

            //Fügt bei Bedarf im Zeichnung an
            if (clBlock == null)
            {
                if (!File.Exists(csBlockNameOrPath))
                    return null;
                clBlock = clVdDocument.Blocks.AddFromFile(csBlockNameOrPath, false);
                if (clBlock == null)
                    return null;
            }

            //setzt die Insert-Eigenschaften
            vdInsert clInsert = new vdInsert();
            clInsert.SetUnRegisterDocument(clVdDocument);
            clInsert.setDocumentDefaults();
            clInsert.Block = clVdDocument.Blocks.FindName(sBlockName);
            clInsert.InsertionPoint = new gPoint(clInsPnt.X, clInsPnt.Y, clInsPnt.Z);
            clInsert.Rotation = dRotation;
            // Differs from the first overload only in scaling: each axis gets its own factor, so
            // dScaleX 2, dScaleY 1 and dScaleZ 1 stretch the block to twice its size along X only.
            clInsert.Xscale = dScaleX;
            clInsert.Yscale = dScaleY;
            clInsert.Zscale = dScaleZ;
            if (csLayer != null)
                clInsert.Layer = clVdDocument.Layers.FindName(csLayer);
            if (clXData != null)
                clXData.Add_Standard(clInsert);

            AddToActiveLayoutEntities(clVdDocument, clInsert);

            return clInsert.Handle;
        }


        /// <summary>
        /// Sets the text of the attribute at the zero-based nIndex on an existing insert and
        /// reports whether it was set; index 0 is the attribute that the attribute-taking
        /// BlockInsert_HDL fills.
        /// </summary>
        public static bool BlockRefEditAttribute(vdDocument clVdDocument, vdHandle clHdlInsert, int nIndex, String csAttribut)
        {
            // The result stays false on every failure path: a null handle, no insert found, an
            // index out of range, or any exception, which the empty catch swallows.
            bool bResult = false;
            
            if (clHdlInsert == null) //Wenn Handle ungültig
                return bResult;

            try
            {
                // The handle is resolved with the expected type; an error in the lookup or the
                // cast is caught below and reported as false.
                vdInsert clInsert = (vdInsert)clVdDocument.FindFromHandle(clHdlInsert, typeof(vdInsert));
                if (clInsert == null) //Wenn Block nicht gefunden wird
                    return bResult;

                // Attributes are created on demand for inserts made without them, such as those
                // from the first BlockInsert_HDL overload, so their text can still be set when the
                // block defines attributes.
                if (clInsert.Attributes == null || clInsert.Attributes.Count == 0)
                    clInsert.CreateDefaultAttributes();

                //Wenn Index im Bereich der Attributes ist
                if (nIndex >= 0 && nIndex < clInsert.Attributes.Count)
                {
                    clInsert.Attributes[nIndex].ValueString = csAttribut;
                    // Update recomputes the insert with the new value and Invalidate then requests
                    // a redraw, because this insert already sits in the drawing.
                    clInsert.Update();
                    clInsert.Invalidate();
                    bResult = true;
                }

            }
            catch
            {
            }

            return bResult;
        }

        //--------------------------------------------
        // Hinzufügen neuer Polylines
        //--------------------------------------------
        //  Hinzufügen einer zweidimensionalen Polyline nach XDaten-Art der Kennung und Applikationsname
        // Punkte haben den gleichen Z-Wert
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, aldenor.GEO.Point3D Pkt1, aldenor.GEO.Point3D Pkt2, double dZ, Double dBreite, String csLayer, Int16 sFarbe, int nXDataKennung, String csApplicationName, String csBaseName)
        {
            if (csLayer != null)
                AddNewLayer(csLayer, clVdDocument);


            vdPolyline clPoly = new vdPolyline();
            clPoly.SetUnRegisterDocument(clVdDocument);
            clPoly.setDocumentDefaults();

            // Both vertices take X and Y from the points but Z from dZ, so the segment lies flat
            // at height dZ whatever Pkt1.Z and Pkt2.Z hold.
            clPoly.AppendVertex(new Vertex(Pkt1.X, Pkt1.Y, dZ));
            clPoly.AppendVertex(new Vertex(Pkt2.X, Pkt2.Y, dZ));

            if(csLayer != null)
            clPoly.Layer = clVdDocument.Layers.FindName(csLayer);            
            // ColorIndex selects a palette entry; the next overload takes a System.Drawing.Color
            // instead.
            clPoly.PenColor.ColorIndex = sFarbe;
            clPoly.Flag = VdConstPlineFlag.vdPLINE_OPEN;
            // XData is written only for a positive nXDataKennung; with zero or a negative value,
            // csApplicationName and csBaseName have no effect.
            if (nXDataKennung > 0)
                Add_XData_Standard(clPoly, csApplicationName, csBaseName, nXDataKennung);
            clPoly.PenWidth = dBreite;

            AddToActiveLayoutEntities(clVdDocument, clPoly);

            return clPoly.Handle;
        }

        // Erstellt offene 2D Polylines
        // gesamte Linie hat den gleichen Z-Wert
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, aldenor.GEO.Point3D Pkt1, aldenor.GEO.Point3D Pkt2, double dZ, Double dBreite,  String csLayer, System.Drawing.Color clSysColor, int nXDataKennung, String csApplicationName, String csBaseName)            
        {
            // Same steps as the previous overload, except that the pen color is set through
            // SystemColor.
            if (csLayer != null)
                AddNewLayer(csLayer, clVdDocument);

            vdPolyline clPoly = new vdPolyline();
            clPoly.SetUnRegisterDocument(clVdDocument);
            clPoly.setDocumentDefaults();

            clPoly.AppendVertex(new Vertex(Pkt1.X, Pkt1.Y, dZ));
            clPoly.AppendVertex(new Vertex(Pkt2.X, Pkt2.Y, dZ));

            if (csLayer != null)
                clPoly.Layer = clVdDocument.Layers.FindName(csLayer);
            clPoly.PenColor.SystemColor = clSysColor;
            clPoly.Flag = VdConstPlineFlag.vdPLINE_OPEN;
            if (nXDataKennung > 0)
                Add_XData_Standard(clPoly, csApplicationName, csBaseName, nXDataKennung);

            clPoly.PenWidth = dBreite;
            AddToActiveLayoutEntities(clVdDocument, clPoly);

            return clPoly.Handle;
        }

        // Erstellt geschlossene oder offene 2D Polylines
        // Punkte haben den gleichen Z-Wert
        // mit Z-Wert
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, bool bClosed, double dBreite, String csLayer, short sFarbe, int nXDataKennung, String csApplicationName, String csBaseName)
        {
            if (csLayer != null)
                AddNewLayer(csLayer, clVdDocument);

            vdPolyline clPoly = new vdPolyline();
            clPoly.SetUnRegisterDocument(clVdDocument);
            clPoly.setDocumentDefaults();

            // Reads nCount points starting at Pkt[nStart]: nStart 2 and nCount 3 use Pkt[2],
            // Pkt[3] and Pkt[4]. nStart + nCount must not exceed the array length, or an
            // IndexOutOfRangeException is thrown, and an nCount of 0 or less adds no vertices.
            for (int i = 0; i < nCount; i++)
                clPoly.AppendVertex(new Vertex(Pkt[i + nStart].X, Pkt[i + nStart].Y, dZ));

            if (csLayer != null)
                clPoly.Layer = clVdDocument.Layers.FindName(csLayer);            
            clPoly.PenWidth = dBreite;
            // ePoly2dType is passed straight to SPlineFlag; open or closed is controlled
            // separately through Flag.
            clPoly.SPlineFlag = ePoly2dType;
            clPoly.PenColor.ColorIndex = sFarbe;
            // bClosed only sets the closed flag and appends no extra vertex, so callers pass the
            // ring without repeating its start point, which is what the auto-closing overloads
            // prepare.
            clPoly.Flag = bClosed ? VdConstPlineFlag.vdPLINE_CLOSED : VdConstPlineFlag.vdPLINE_OPEN;
            if (nXDataKennung > 0)
                Add_XData_Standard(clPoly, csApplicationName, csBaseName, nXDataKennung);

            AddToActiveLayoutEntities(clVdDocument, clPoly);

            return clPoly.Handle;
        }

        // Erstellt geschlossene oder offene 2D Polylines
        // Punkte haben den gleichen Z-Wert
        // mit Z-Wert
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, bool bClosed, double dBreite, String csLayer, System.Drawing.Color clSysColor, int nXDataKennung, String csApplicationName, String csBaseName)
        {
            // Counterpart of the overload above, taking a System.Drawing.Color pen instead of a
            // palette index.
            if (csLayer != null)
                AddNewLayer(csLayer, clVdDocument);

            vdPolyline clPoly = new vdPolyline();
            clPoly.SetUnRegisterDocument(clVdDocument);
            clPoly.setDocumentDefaults();

            for (int i = 0; i < nCount; i++)
                clPoly.AppendVertex(new Vertex(Pkt[i + nStart].X, Pkt[i + nStart].Y, dZ));
            
            if (csLayer != null)
                clPoly.Layer = clVdDocument.Layers.FindName(csLayer);
            clPoly.PenWidth = dBreite;
            clPoly.SPlineFlag = ePoly2dType;
            clPoly.PenColor.SystemColor = clSysColor;
            clPoly.Flag = bClosed ? VdConstPlineFlag.vdPLINE_CLOSED : VdConstPlineFlag.vdPLINE_OPEN;
            if (nXDataKennung > 0)
                Add_XData_Standard(clPoly, csApplicationName, csBaseName, nXDataKennung);
            
            AddToActiveLayoutEntities(clVdDocument, clPoly);

            return clPoly.Handle;
        }


        // Erstellt geschlossene oder offene 2D Polylines
        // Punkte haben den gleichen Z-Wert
        // wird automatisch geschlossen bei Gleichheit von Start- und Endpunkt
        // mit Z-Wert
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, double dBreite, String csLayer, short sFarbe, int nXDataKennung, String csApplicationName, String csBaseName)
        {
            //gehe bei Bedarf nur bis Pkt[n-1]
            int nCount2 = nCount;
            // nCount2 is the number of points passed on; it drops by one when the run ends on its
            // own starting point.
            bool bClosed = false;

            // Compares the first and last point of the run. When they match, the repeated last
            // point is dropped: nCount 5 passes 4 points and closes the shape, while nCount 3
            // passes 2 points and stays open, since fewer than 3 points form no ring. nCount must
            // be at least 1, because this index is read before any check.
            if (Pkt[nStart].IDENT_2D(Pkt[nStart + nCount - 1]))
            {
                nCount2--;
                if (nCount2 >= 3)
                    bClosed = true;
            }

            // Delegates to the explicit-closed overload, which sets layer, color, spline type and
            // XData.
            vdHandle cl_Hd = CreatePolyline2D(clVdDocument, Pkt, nStart, nCount2, dZ, ePoly2dType, bClosed, dBreite, csLayer, sFarbe, nXDataKennung, csApplicationName, csBaseName);

            return cl_Hd;
        }

        // Erstellt geschlossene oder offene 2D Polylines
        // Punkte haben den gleichen Z-Wert
        // wird automatisch geschlossen bei Gleichheit von Start- und Endpunkt
        // mit Z-Wert
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, double dBreite, String csLayer, System.Drawing.Color clSysColor, int nXDataKennung, String csApplicationName, String csBaseName)
        {
            //gehe bei Bedarf nur bis Pkt[n-1]
            int nCount2 = nCount;
            bool bClosed = false;

            // Same trimming rule as the palette-index version: a repeated end point is dropped,
            // and the shape is closed once at least 3 points remain.
            if (Pkt[nStart].IDENT_2D(Pkt[nStart + nCount - 1]))
            {
                nCount2--;
                if (nCount2 >= 3)
                    bClosed = true;
            }

            vdHandle cl_Hd = CreatePolyline2D(clVdDocument, Pkt, nStart, nCount2, dZ, ePoly2dType, bClosed, dBreite, csLayer, clSysColor, nXDataKennung, csApplicationName, csBaseName);
            return cl_Hd;
        }

        // ab dem ersten Punkt des Arrays
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] Pkt, int nCount, double dZ, VdConstSplineFlag ePoly2dType, double dBreite, String csLayer, short sFarbe, int nXDataKennung, String csApplicationName, String csBaseName)
        {
            // Starts at Pkt[0]; the end-point check and the trimming happen in the called
            // overload.
            vdHandle cl_Hd = CreatePolyline2D(clVdDocument, Pkt, 0, nCount, dZ, ePoly2dType, dBreite, csLayer, sFarbe, nXDataKennung, csApplicationName, csBaseName);
            return cl_Hd;
        }

        // ab dem ersten Punkt des Arrays
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] Pkt, int nCount, double dZ, VdConstSplineFlag ePoly2dType, double dBreite, String csLayer, System.Drawing.Color clSysColor, int nXDataKennung, String csApplicationName, String csBaseName)
        {
            // System.Drawing.Color counterpart of the overload above, also starting at Pkt[0].
            vdHandle cl_Hd = CreatePolyline2D(clVdDocument, Pkt, 0, nCount, dZ, ePoly2dType, dBreite, csLayer, clSysColor, nXDataKennung, csApplicationName, csBaseName);
            return cl_Hd;
        }
        

        
        
        
        //--------------------------------------------
        // Hinzufügen neuer Polylines
        //--------------------------------------------
        //  Hinzufügen einer zweidimensionalen Polyline mit XDaten
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D Pkt1, Point3D Pkt2, double dZ, double dBreite, String csLayer, Int16 sFarbe, CL_aldenorXData clXData)
        {
            // XData here comes from a CL_aldenorXData object through Add_Standard instead of
            // separate identifier and application values.
            if (csLayer != null)
                AddNewLayer(csLayer, clVdDocument);

            vdPolyline clPoly = new vdPolyline();
            clPoly.SetUnRegisterDocument(clVdDocument);
            clPoly.setDocumentDefaults();

            // The vertices keep each point's own Z, so the two ends may lie at different heights
            // and dZ does not shape the geometry.
            clPoly.AppendVertex(new Vertex(Pkt1.X, Pkt1.Y, Pkt1.Z));
            clPoly.AppendVertex(new Vertex(Pkt2.X, Pkt2.Y, Pkt2.Z));


            if (csLayer != null)
                clPoly.Layer = clVdDocument.Layers.FindName(csLayer);
            
            clPoly.PenColor.ColorIndex = sFarbe;
            clPoly.Flag = VdConstPlineFlag.vdPLINE_OPEN;
            clPoly.PenWidth = dBreite;

            if(clXData != null)
                clXData.Add_Standard(clPoly);

            AddToActiveLayoutEntities(clVdDocument, clPoly);

            return clPoly.Handle;
        }

        /// <summary>
        /// Same as the previous overload with a System.Drawing.Color pen; the vertices again take Z
        /// from the points, and XData comes from clXData.
        /// </summary>
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D Pkt1, Point3D Pkt2, double dZ, double dBreite, String csLayer, System.Drawing.Color clSysColor, CL_aldenorXData clXData)
        {
            if (csLayer != null)
                AddNewLayer(csLayer, clVdDocument);

            vdPolyline clPoly = new vdPolyline();
            clPoly.SetUnRegisterDocument(clVdDocument);
            clPoly.setDocumentDefaults();

            clPoly.AppendVertex(new Vertex(Pkt1.X, Pkt1.Y, Pkt1.Z));
            clPoly.AppendVertex(new Vertex(Pkt2.X, Pkt2.Y, Pkt2.Z));

            if (csLayer != null)
                clPoly.Layer = clVdDocument.Layers.FindName(csLayer);            
            clPoly.PenColor.SystemColor = clSysColor;
            clPoly.Flag = VdConstPlineFlag.vdPLINE_OPEN;
            clPoly.PenWidth = dBreite;
            
            if (clXData != null)
                clXData.Add_Standard(clPoly);

            AddToActiveLayoutEntities(clVdDocument, clPoly);

            return clPoly.Handle;
        }

        //--------------------------------------------
        // Hinzufügen neuer Polylines
        //--------------------------------------------
        // Hinzufügen einer Polyline aus bis zu vier Punkten mit XDaten
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D Pkt1, Point3D Pkt2, Point3D Pkt3, Point3D Pkt4, double dZ, int nCount, bool bClosed, double dBreite, String csLayer, short sFarbe, CL_aldenorXData clXData)
        {
            if (csLayer != null)
                AddNewLayer(csLayer, clVdDocument);

            vdPolyline clPoly = new vdPolyline();
            clPoly.SetUnRegisterDocument(clVdDocument);
            clPoly.setDocumentDefaults();

            // These vertices also use each point's own Z rather than dZ.
            clPoly.AppendVertex(new Vertex(Pkt1.X, Pkt1.Y, Pkt1.Z));
            clPoly.AppendVertex(new Vertex(Pkt2.X, Pkt2.Y, Pkt2.Z));
            // nCount selects how many of the four points are used: 3 adds Pkt3, and any value
            // above 3 adds Pkt4 as well, so at most four vertices result. Values below 3 still
            // give the two vertices Pkt1 and Pkt2.
            if (nCount >= 3)
            {
                clPoly.AppendVertex(new Vertex(Pkt3.X, Pkt3.Y, Pkt3.Z));

                if(nCount > 3)
                    clPoly.AppendVertex(new Vertex(Pkt4.X, Pkt4.Y, Pkt4.Z));
            }

            // A count of exactly 2 always gives an open polyline whatever bClosed says; any other
            // count, including 3 and 4, follows bClosed.
            clPoly.Flag = nCount == 2 ? VdConstPlineFlag.vdPLINE_OPEN : bClosed ? VdConstPlineFlag.vdPLINE_CLOSED : VdConstPlineFlag.vdPLINE_OPEN;

            if (csLayer != null)
                clPoly.Layer = clVdDocument.Layers.FindName(csLayer);            
            clPoly.PenColor.ColorIndex = sFarbe;
            clPoly.PenWidth = dBreite;

            if (clXData != null)
                clXData.Add_Standard(clPoly);
           
            AddToActiveLayoutEntities(clVdDocument, clPoly);

            return clPoly.Handle;
        }

        // Erstellt geschlossene oder offene 2D Polylines
        // Punkte haben den gleichen Z-Wert
        // mit Z-Wert
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, bool bClosed, double dBreite, String csLayer, short sFarbe, CL_aldenorXData clXData)
        {
            // Takes the point run like the identifier-based overload but writes XData through
            // clXData, skipping that step when it is null.
            if (csLayer != null)
                AddNewLayer(csLayer, clVdDocument);

            vdPolyline clPoly = new vdPolyline();
            clPoly.SetUnRegisterDocument(clVdDocument);
            clPoly.setDocumentDefaults();

            for (int i = 0; i < nCount; i++)
                clPoly.AppendVertex(new Vertex(Pkt[i + nStart].X, Pkt[i + nStart].Y, dZ));

            if (!String.IsNullOrEmpty(csLayer))
                clPoly.Layer = clVdDocument.Layers.FindName(csLayer);
            
            clPoly.PenWidth = dBreite;
            clPoly.SPlineFlag = ePoly2dType;
            clPoly.PenColor.ColorIndex = sFarbe;
            clPoly.Flag = bClosed ? VdConstPlineFlag.vdPLINE_CLOSED : VdConstPlineFlag.vdPLINE_OPEN;
            if (clXData != null)
                clXData.Add_Standard(clPoly);

            AddToActiveLayoutEntities(clVdDocument, clPoly);

            return clPoly.Handle;
        }

        // Erstellt geschlossene oder offene 2D Polylines
        // Punkte haben den gleichen Z-Wert
        // mit Z-Wert
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, bool bClosed, double dBreite, String csLayer, System.Drawing.Color clSysColor, CL_aldenorXData clXData)
        {
            // System.Drawing.Color counterpart of the overload above.
            if (csLayer != null)
                AddNewLayer(csLayer, clVdDocument);

            vdPolyline clPoly = new vdPolyline();
            clPoly.SetUnRegisterDocument(clVdDocument);
            clPoly.setDocumentDefaults();

            for (int i = 0; i < nCount; i++)
                clPoly.AppendVertex(new Vertex(Pkt[i + nStart].X, Pkt[i + nStart].Y, dZ));
            
            if (!String.IsNullOrEmpty(csLayer))
                clPoly.Layer = clVdDocument.Layers.FindName(csLayer);

            clPoly.PenWidth = dBreite;
            clPoly.SPlineFlag = ePoly2dType;
            clPoly.PenColor.SystemColor = clSysColor;
            clPoly.Flag = bClosed ? VdConstPlineFlag.vdPLINE_CLOSED : VdConstPlineFlag.vdPLINE_OPEN;
            if (clXData != null)
                clXData.Add_Standard(clPoly);

            AddToActiveLayoutEntities(clVdDocument, clPoly);

            return clPoly.Handle;
        }


        // Erstellt geschlossene oder offene 2D Polylines mit Füllung
        // Punkte haben den gleichen Z-Wert
        // mit Z-Wert
        public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, bool bClosed, VdConstFill vdFillMode, double dBreite, String csLayer, short sFarbe, CL_aldenorXData clXData)
        {
            if (csLayer != null)
                AddNewLayer(csLayer, clVdDocument);

            vdPolyline clPoly = new vdPolyline();
            clPoly.SetUnRegisterDocument(clVdDocument);
            clPoly.setDocumentDefaults();

            for (int i = 0; i < nCount; i++)
                clPoly.AppendVertex(new Vertex(Pkt[i + nStart].X, Pkt[i + nStart].Y, dZ));

            if (!String.IsNullOrEmpty(csLayer))
                clPoly.Layer = clVdDocument.Layers.FindName(csLayer);            
            clPoly.PenWidth = dBreite;
            clPoly.SPlineFlag = ePoly2dType;
            clPoly.PenColor.ColorIndex = sFarbe;
            clPoly.Flag = bClosed ? VdConstPlineFlag.vdPLINE_CLOSED : VdConstPlineFlag.vdPLINE_OPEN;

            // A new hatch property set carries the fill: vdFillMode selects the fill style, and
            // the fill uses the same palette index as the pen, so outline and fill share one
            // color.
            vdHatchProperties hd = new vdHatchProperties();
            hd.FillMode = vdFillMode;
            hd.FillColor.ColorIndex = sFarbe;
            clPoly.HatchProperties = hd;

            if (clXData != null)
                clXData.Add_Standard(clPoly);

            AddToActiveLayoutEntities(clVdDocument, clPoly);

            return clPoly.Handle;
        }

    }
}
