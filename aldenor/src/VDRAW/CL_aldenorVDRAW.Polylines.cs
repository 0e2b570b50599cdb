/*
 * Builds VectorDraw polyline entities in a vdDocument from point arrays, point lists or a
 * double[,] table, and returns the new entity's handle, or true for the double[,] versions. Most
 * 2D overloads only fill in defaults and delegate to a few full implementations. Each full
 * implementation creates the layer when one is named and attaches a new vdPolyline to the
 * document. It then copies the vertices and sets pen width, spline type, colour, the closed flag,
 * hatch fill and X-data, and finally adds the entity to the active layout. One array overload
 * turns a repeated end point into a closed polyline. Each 3D overload is a single delegating call:
 * it converts a colour index through ColorIndexToSysColor, or supplies a null line type with scale
 * 1.0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
using System.Drawing;


namespace aldenor.VDRAW
{
	public partial class CL_aldenorVDRAW
	{
		/// <summary>
		/// Full array implementation for a System.Drawing.Color. It copies Pkt[nStart] through
		/// Pkt[nStart + nCount - 1], taking X and Y from each point but giving every vertex dZ as
		/// its height, so the result is flat. For example, nStart 2 and nCount 3 read Pkt[2],
		/// Pkt[3] and Pkt[4], all at Z = dZ. An index past the array end throws before anything is
		/// added to the document.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, GEO.Point3D[] Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, Boolean bClosed, VdConstFill vdFillMode, double dBreite, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			// Any non-null name reaches AddNewLayer, even an empty one. The layer assignment
			// further down skips empty names, so an empty name leaves the layer that
			// setDocumentDefaults applied.
			if(csLayer != null) AddNewLayer(csLayer, clVdDocument);

			// Objekt erstellen
			vdPolyline vdPline = new vdPolyline();

			// Attach the document first, because setDocumentDefaults takes no document argument.
			// Every property set below overrides those defaults.
			vdPline.SetUnRegisterDocument(clVdDocument);
			vdPline.setDocumentDefaults();

			// Koordinaten
			for(int i = 0; i < nCount; ++i)
				vdPline.AppendVertex(new Vertex(Pkt[i + nStart].X, Pkt[i + nStart].Y, dZ));

			// Layer
			if(!String.IsNullOrEmpty(csLayer))
				vdPline.Layer = clVdDocument.Layers.FindName(csLayer);

			// Linienbreite
			vdPline.PenWidth = dBreite;

			// Polyline Interpolation
			vdPline.SPlineFlag = ePoly2dType;

			// Farbe
			vdPline.PenColor.SystemColor = clSysColor;

			// Polylinie offen oder geschlossen
			vdPline.Flag = bClosed ? VdConstPlineFlag.PlFlagCLOSE : VdConstPlineFlag.PlFlagOPEN;

			// Schraffurart
			vdPline.HatchProperties = new vdHatchProperties();
			// A new hatch object is created on every call. The fill colour set next reuses
			// clSysColor, so outline and fill always share one colour.
			vdPline.HatchProperties.FillMode = vdFillMode;

			// Farbe
			vdPline.HatchProperties.FillColor.SystemColor = clSysColor;
			
			// Transparenz
			if(clSysColor.A != m_nMaxLengthName) vdPline.HatchProperties.FillColor.AlphaBlending = clSysColor.A;

			// X-Data
			if(clXData != null) clXData.Add_Standard(vdPline);

			// Einf¸gen
			AddToActiveLayoutEntities(clVdDocument, vdPline);

			return vdPline.Handle;
		}

		/// <summary>
		/// Array overload with a colour index. It compares the first and last point of the range
		/// with IDENT_2D. On a match, the last point is dropped and the polyline is closed, but
		/// only if at least 3 vertices remain. For example, 5 points where Pkt[4] matches Pkt[0]
		/// give 4 closed vertices. 3 points with a matching end give 2 vertices left open, and the
		/// duplicate is still dropped. With nStart 0, nCount must be at least 1, or Pkt[-1] throws.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, GEO.Point3D[] Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, double dBreite, String csLayer, Int16 sFarbe, CL_aldenorXData clXData)
		{
			// This count is the one forwarded, and it drops by one when the end repeats the start.
			int nCountPoints = nCount;
			// The polyline stays open unless the end-point test below decides otherwise.
			Boolean bClose = false;

			// Endpunkt = Startpunkt 
			if(Pkt[nStart].IDENT_2D(Pkt[nStart + nCount - 1]))
			{
				// Letzten Punkt nicht ausgeben
				// Polyline automatisch schlieﬂen
				--nCountPoints;

				// Check ob noch gen¸gend Punkte um die Polyline zu schlieﬂen
				if(nCountPoints >= 3) bClose = true;
			}

			// Polyline erstellen
			vdHandle clHandle =	CreatePolyline2D(clVdDocument, Pkt, nStart, nCountPoints, dZ, ePoly2dType, bClose, dBreite, csLayer,  sFarbe, clXData);

			// The call above forwards the shortened count and the closing decision to the overload
			// that takes a closed flag and a colour index.
			return clHandle;
		}

		/// <summary>
		/// Starts at index 0, so the closing rule compares Pkt[0] with Pkt[nCount - 1].
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, GEO.Point3D[] Pkt, int nCount, double dZ, VdConstSplineFlag ePoly2dType, double dBreite, String csLayer, Int16 sFarbe, CL_aldenorXData clXData)
		{
			vdHandle clHandle = CreatePolyline2D(clVdDocument, Pkt, 0, nCount, dZ, ePoly2dType, dBreite, csLayer,  sFarbe, clXData);

			return clHandle;
		}

		/// <summary>
		/// Supplies SFlagSTANDARD as the spline flag. It goes through the start-index overload, so
		/// the repeated-end closing rule still applies.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, GEO.Point3D[] Pkt, int nCount, double dZ, double dBreite, String csLayer, Int16 sFarbe, CL_aldenorXData clXData)
		{
			vdHandle clHandle = CreatePolyline2D(clVdDocument, Pkt, 0, nCount, dZ, VdConstSplineFlag.SFlagSTANDARD, dBreite, csLayer,  sFarbe, clXData);

			return clHandle;
		}

		/// <summary>
		/// List implementation for a colour index. Unlike the array version, each vertex keeps the
		/// Z of its own point and dZ is never read. A point (1, 2, 7) becomes vertex (1, 2, 7)
		/// whatever dZ is. The Int16 index is written to ColorIndex on both pen and fill, and alpha
		/// blending is left untouched.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, System.Collections.Generic.List<GEO.Point3D> Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, Boolean bClosed, VdConstFill vdFillMode, double dBreite, String csLayer, Int16 sFarbe, CL_aldenorXData clXData)
		{
			// Here both layer creation and the FindName lookup below test only for null. An empty
			// name is therefore still looked up and assigned, whereas the array version skips that
			// lookup.
			if(csLayer != null) AddNewLayer(csLayer, clVdDocument);

			// Objekt erstellen
			vdPolyline vdPline = new vdPolyline();

			// Same order as the array version: attach the document, apply the defaults, then
			// override them.
			vdPline.SetUnRegisterDocument(clVdDocument);
			vdPline.setDocumentDefaults();

			// Koordinaten
			for(int i = 0; i < nCount; ++i)
				vdPline.AppendVertex(new Vertex(Pkt[i + nStart].X, Pkt[i + nStart].Y, Pkt[i + nStart].Z));

			// Layer
			if(csLayer != null)
				vdPline.Layer = clVdDocument.Layers.FindName(csLayer);

			// Linienbreite
			vdPline.PenWidth = dBreite;

			// Polyline Interpolation
			vdPline.SPlineFlag = ePoly2dType;

			// Farbe
			vdPline.PenColor.ColorIndex = sFarbe;

			// Polylinie offen oder geschlossen
			vdPline.Flag = bClosed ? VdConstPlineFlag.PlFlagCLOSE : VdConstPlineFlag.PlFlagOPEN;

			// Schraffurart
			vdPline.HatchProperties = new vdHatchProperties();
			// The hatch object is always created. The defaulting overloads pass VdFillModeNone, so
			// their polylines carry hatch properties that show no fill. The fill colour index
			// copies the pen colour index.
			vdPline.HatchProperties.FillMode = vdFillMode;

			// Farbe
			vdPline.HatchProperties.FillColor.ColorIndex = sFarbe;

			// X-Data
			if(clXData != null) clXData.Add_Standard(vdPline);

			// Einf¸gen
			AddToActiveLayoutEntities(clVdDocument, vdPline);

			return vdPline.Handle;
		}

		/// <summary>
		/// List implementation for a System.Drawing.Color. Pen and fill use SystemColor, and the
		/// fill's AlphaBlending is set from the colour's alpha under the condition below. As in the
		/// colour-index list version, Z comes from each point and dZ is unused.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, System.Collections.Generic.List<GEO.Point3D> Pkt, int nStart, int nCount, double dZ, VdConstSplineFlag ePoly2dType, Boolean bClosed, VdConstFill vdFillMode, double dBreite, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			// Only a null name skips layer creation and lookup; an empty name goes through both.
			if(csLayer != null) AddNewLayer(csLayer, clVdDocument);

			// Objekt erstellen
			vdPolyline vdPline = new vdPolyline();

			// Attach the document before the defaults are applied; the calls below override them.
			vdPline.SetUnRegisterDocument(clVdDocument);
			vdPline.setDocumentDefaults();

			// Koordinaten
			for(int i = 0; i < nCount; ++i)
				vdPline.AppendVertex(new Vertex(Pkt[i + nStart].X, Pkt[i + nStart].Y, Pkt[i + nStart].Z));

			// Layer
			if(csLayer != null)
				vdPline.Layer = clVdDocument.Layers.FindName(csLayer);

			// Linienbreite
			vdPline.PenWidth = dBreite;

			// Polyline Interpolation
			vdPline.SPlineFlag = ePoly2dType;

			// Farbe
			vdPline.PenColor.SystemColor = clSysColor;

			// Polylinie offen oder geschlossen
			vdPline.Flag = bClosed ? VdConstPlineFlag.PlFlagCLOSE : VdConstPlineFlag.PlFlagOPEN;

			// Schraffurart
			vdPline.HatchProperties = new vdHatchProperties();
			// Fill mode comes from the caller, while the fill colour is clSysColor, the same as
			// the pen.
			vdPline.HatchProperties.FillMode = vdFillMode;

			// Farbe
			vdPline.HatchProperties.FillColor.SystemColor = clSysColor;
			
			// Transparenz
			if(clSysColor.A != m_nMaxLengthName) vdPline.HatchProperties.FillColor.AlphaBlending = clSysColor.A;

			// X-Data
			if(clXData != null) clXData.Add_Standard(vdPline);

			// Einf¸gen
			AddToActiveLayoutEntities(clVdDocument, vdPline);

			return vdPline.Handle;
		}

		/// <summary>
		/// Uses the whole list, from index 0 with count Pkt.Count. An empty list still produces a
		/// polyline with no vertices, because the copy loop simply does not run.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, System.Collections.Generic.List<GEO.Point3D> Pkt, double dZ, VdConstSplineFlag ePoly2dType, Boolean bClosed, VdConstFill vdFillMode, double dBreite, String csLayer, Int16 sFarbe, CL_aldenorXData clXData)
		{
			// dZ is forwarded, but the list implementation ignores it in favour of each point's
			// own Z.
			vdHandle clHandle = CreatePolyline2D(clVdDocument, Pkt, 0, Pkt.Count, dZ, ePoly2dType, bClosed, vdFillMode, dBreite, csLayer,  sFarbe, clXData);

			return clHandle;
		}


		/// <summary>
		/// Colour equivalent of the whole-list overload; an empty list likewise yields an entity
		/// with no vertices.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, System.Collections.Generic.List<GEO.Point3D> Pkt, double dZ, VdConstSplineFlag ePoly2dType, Boolean bClosed, VdConstFill vdFillMode, double dBreite, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			vdHandle clHandle = CreatePolyline2D(clVdDocument, Pkt, 0, Pkt.Count, dZ, ePoly2dType, bClosed, vdFillMode, dBreite, csLayer, clSysColor, clXData);

			return clHandle;
		}

		/// <summary>
		/// Forces an open polyline with no fill and keeps the caller's spline flag.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, System.Collections.Generic.List<GEO.Point3D> Pkt, double dZ, VdConstSplineFlag ePoly2dType, double dBreite, String csLayer, Int16 sFarbe, CL_aldenorXData clXData)
		{
			vdHandle clHandle = CreatePolyline2D(clVdDocument, Pkt, 0, Pkt.Count, dZ, ePoly2dType, false, VdConstFill.VdFillModeNone, dBreite, csLayer,  sFarbe, clXData);

			return clHandle;
		}

		/// <summary>
		/// Open and unfilled, with the caller's spline flag and a System.Drawing.Color.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, System.Collections.Generic.List<GEO.Point3D> Pkt, double dZ, VdConstSplineFlag ePoly2dType, double dBreite, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			vdHandle clHandle = CreatePolyline2D(clVdDocument, Pkt, 0, Pkt.Count, dZ, ePoly2dType, false, VdConstFill.VdFillModeNone, dBreite, csLayer, clSysColor, clXData);

			return clHandle;
		}

		/// <summary>
		/// Most reduced colour-index form: standard spline flag, open, no fill, whole list.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, System.Collections.Generic.List<GEO.Point3D> Pkt, double dZ, double dBreite, String csLayer, Int16 sFarbe, CL_aldenorXData clXData)
		{
			vdHandle clHandle = CreatePolyline2D(clVdDocument, Pkt, 0, Pkt.Count, dZ, VdConstSplineFlag.SFlagSTANDARD, false, VdConstFill.VdFillModeNone, dBreite, csLayer, sFarbe, clXData);

			return clHandle;
		}

		/// <summary>
		/// Most reduced Color form, with the same defaults as the colour-index version above.
		/// </summary>
		public static vdHandle CreatePolyline2D(vdDocument clVdDocument, System.Collections.Generic.List<GEO.Point3D> Pkt, double dZ, double dBreite, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			vdHandle clHandle = CreatePolyline2D(clVdDocument, Pkt, 0, Pkt.Count, dZ, VdConstSplineFlag.SFlagSTANDARD, false, VdConstFill.VdFillModeNone, dBreite, csLayer, clSysColor, clXData);

			return clHandle;
		}

		/// <summary>
		/// Table implementation. Row i supplies x = [i, 0], y = [i, 1] and z = [i, 2], so the table
		/// needs at least 3 columns and nCount rows, and dZ is not read. No hatch properties are
		/// set. The result is always true: bad input surfaces as an IndexOutOfRangeException rather
		/// than false, and no handle is returned.
		/// </summary>
		public static Boolean CreatePolyline2D(vdDocument clVdDocument, double[,] dVertexList, Int32 nCount, double dZ, VdConstSplineFlag ePoly2dType, Boolean bClosed, double dBreite, String csLayer, Int16 sFarbe, CL_aldenorXData clXData)
		{
			// den Layer eventuell erstellen
			if(!String.IsNullOrEmpty(csLayer)) AddNewLayer(csLayer, clVdDocument);

			// Objekt erstellen
			vdPolyline vdPline = new vdPolyline();

			// Attach the document, then apply defaults, as in the other implementations.
			vdPline.SetUnRegisterDocument(clVdDocument);
			vdPline.setDocumentDefaults();

			// Koordinaten
			for(int i = 0; i < nCount; ++i)
				vdPline.AppendVertex(new Vertex(dVertexList[i, 0], dVertexList[i, 1], dVertexList[i, 2]));

			// Layer
			if(!String.IsNullOrEmpty(csLayer))
				vdPline.Layer = clVdDocument.Layers.FindName(csLayer);

			// Linienbreite
			vdPline.PenWidth = dBreite;

			// Polyline Interpolation
			vdPline.SPlineFlag = ePoly2dType;

			// Farbe
			vdPline.PenColor.ColorIndex = sFarbe;

			// Polylinie offen oder geschlossen
			vdPline.Flag = bClosed ? VdConstPlineFlag.PlFlagCLOSE : VdConstPlineFlag.PlFlagOPEN;

			// X-Data
			if(clXData != null) clXData.Add_Standard(vdPline);

			// Einfuegen
			AddToActiveLayoutEntities(clVdDocument, vdPline);

			return true;
		}

		/// <summary>
		/// Filled table implementation. Vertex and layer handling match the version above, but
		/// there is no closed parameter: the polyline is always closed so the fill has a closed
		/// boundary.
		/// </summary>
		public static Boolean CreatePolyline2D(vdDocument clVdDocument, double[,] dVertexList, Int32 nCount, double dZ, VdConstSplineFlag ePoly2dType, VdConstFill vdFillMode, double dBreite, String csLayer, Int16 sFarbe, CL_aldenorXData clXData)
		{
			// den Layer eventuell erstellen
			if(!String.IsNullOrEmpty(csLayer)) AddNewLayer(csLayer, clVdDocument);

			// Objekt erstellen
			vdPolyline vdPline = new vdPolyline();

			vdPline.SetUnRegisterDocument(clVdDocument);
			vdPline.setDocumentDefaults();

			// Koordinaten
			for(int i = 0; i < nCount; ++i)
				vdPline.AppendVertex(new Vertex(dVertexList[i, 0], dVertexList[i, 1], dVertexList[i, 2]));

			// Layer
			if(!String.IsNullOrEmpty(csLayer))
				vdPline.Layer = clVdDocument.Layers.FindName(csLayer);

			// Linienbreite
			vdPline.PenWidth = dBreite;

			// Polyline Interpolation
			vdPline.SPlineFlag = ePoly2dType;

			// Farbe
			vdPline.PenColor.ColorIndex = sFarbe;

			// Polylinie geschlossen damit F¸llung
			vdPline.Flag = VdConstPlineFlag.PlFlagCLOSE;

			// Schraffurart
			vdPline.HatchProperties = new vdHatchProperties();
			// Fill mode comes from the caller, and the fill colour index copies the pen colour
			// index.
			vdPline.HatchProperties.FillMode = vdFillMode;

			// Farbe
			vdPline.HatchProperties.FillColor.ColorIndex = sFarbe;

			// X-Data
			if(clXData != null) clXData.Add_Standard(vdPline);

			// Einfuegen
			AddToActiveLayoutEntities(clVdDocument, vdPline);

			return true;
		}

		/// <summary>
		/// Colour-index 3D overloads start here. Each converts the Int32 index with
		/// ColorIndexToSysColor for the given document and delegates to the matching Color
		/// overload, with a null line type and line-type scale 1.0.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D Pkt1, GEO.Point3D Pkt2, String csLayer, Int32 sFarbe, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt1, Pkt2, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), null, 1.0, clXData);
		}

		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D Pkt1, GEO.Point3D Pkt2, GEO.Point3D Pkt3, Boolean bClosed, String csLayer, Int32 sFarbe, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt1, Pkt2, Pkt3, bClosed, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), null, 1.0, clXData);
		}

		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D Pkt1, GEO.Point3D Pkt2, GEO.Point3D Pkt3, GEO.Point3D Pkt4, Boolean bClosed, String csLayer, Int32 sFarbe, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt1, Pkt2, Pkt3, Pkt4, bClosed, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), null, 1.0, clXData);
		}

		/// <summary>
		/// nCount and bClose are passed through unchanged. Only the colour is converted, once per
		/// call, before delegating.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D[] Pkt, int nCount, Boolean bClose, String csLayer, Int32 sFarbe, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt, nCount, bClose, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), null, 1.0, clXData);
		}

		/// <summary>
		/// PolyLine3D source, delegating to the corresponding Color overload.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLine3D clPolyLine, String csLayer, Int32 sFarbe, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), null, 1.0, clXData);
		}

		/// <summary>
		/// Adds a width, which is passed through unchanged.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLine3D clPolyLine, double dBreite, String csLayer, Int32 sFarbe, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, dBreite, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), null, 1.0, clXData);
		}

		/// <summary>
		/// Adds a fill mode and width, both passed through unchanged.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLine3D clPolyLine, VdConstFill vdFillMode, double dBreite, String csLayer, Int32 sFarbe, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, vdFillMode, dBreite, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), null, 1.0, clXData);
		}

		/// <summary>
		/// PolyLineAttr source, converted and delegated in the same way.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLineAttr clPolyLine, String csLayer, Int32 sFarbe, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), null, 1.0, clXData);
		}

		/// <summary>
		/// Profile source; bOrgData is passed through unchanged.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.CL_aldenorProfilePoly clPolyLine, Boolean bOrgData, String csLayer, Int32 sFarbe, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, bOrgData, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), null, 1.0, clXData);
		}

		/// <summary>
		/// Passes 0.0 as an additional argument after dNotInterpoliert, which the target overload
		/// takes alongside it.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.CL_aldenorProfilePoly clPolyLine, Boolean bOrgData, double dNotInterpoliert, String csLayer, Int32 sFarbe, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, bOrgData, dNotInterpoliert, 0.0, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), null, 1.0, clXData);
		}

		/// <summary>
		/// Colour-index overloads that also carry a line type. The caller's line type and scale go
		/// through unchanged, and only the colour is converted.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D Pkt1, GEO.Point3D Pkt2, String csLayer, Int32 sFarbe, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt1, Pkt2, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), csLineType, dLineTypeScale, clXData);
		}

		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D Pkt1, GEO.Point3D Pkt2, GEO.Point3D Pkt3, Boolean bClosed, String csLayer, Int32 sFarbe, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt1, Pkt2, Pkt3, bClosed, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), csLineType, dLineTypeScale, clXData);
		}

		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D Pkt1, GEO.Point3D Pkt2, GEO.Point3D Pkt3, GEO.Point3D Pkt4, Boolean bClosed, String csLayer, Int32 sFarbe, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt1, Pkt2, Pkt3, Pkt4, bClosed, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), csLineType, dLineTypeScale, clXData);
		}

		/// <summary>
		/// Array version with a line type: converts the colour and passes the line type and scale
		/// through.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D[] Pkt, int nCount, Boolean bClose, String csLayer, Int32 sFarbe, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt, nCount, bClose, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), csLineType, dLineTypeScale, clXData);
		}

		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLine3D clPolyLine, String csLayer, Int32 sFarbe, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), csLineType, dLineTypeScale, clXData);
		}

		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLine3D clPolyLine, double dBreite, String csLayer, Int32 sFarbe, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, dBreite, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), csLineType, dLineTypeScale, clXData);
		}

		/// <summary>
		/// Fill mode, width, line type and scale all pass through, and only the colour is
		/// converted.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLine3D clPolyLine, VdConstFill vdFillMode, double dBreite, String csLayer, Int32 sFarbe, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, vdFillMode, dBreite, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), csLineType, dLineTypeScale, clXData);
		}

		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLineAttr clPolyLine, String csLayer, Int32 sFarbe, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), csLineType, dLineTypeScale, clXData);
		}

		/// <summary>
		/// Profile source with a line type; bOrgData is passed through unchanged.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.CL_aldenorProfilePoly clPolyLine, Boolean bOrgData, String csLayer, Int32 sFarbe, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, bOrgData, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), csLineType, dLineTypeScale, clXData);
		}

		/// <summary>
		/// Like the profile overload without a line type, it supplies 0.0 after dNotInterpoliert.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.CL_aldenorProfilePoly clPolyLine, Boolean bOrgData, double dNotInterpoliert, String csLayer, Int32 sFarbe, String csLineType, double dLineTypeScale, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, bOrgData, dNotInterpoliert, 0.0, csLayer, ColorIndexToSysColor(clVdDocument, sFarbe), csLineType, dLineTypeScale, clXData);
		}

		/// <summary>
		/// Color overloads without a line type. They fill in a null line type and scale 1.0, and so
		/// reach the same full overloads as the colour-index versions without a line type.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D Pkt1, GEO.Point3D Pkt2, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt1, Pkt2, csLayer, clSysColor, null, 1.0, clXData);
		}

		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D Pkt1, GEO.Point3D Pkt2, GEO.Point3D Pkt3, Boolean bClosed, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt1, Pkt2, Pkt3, bClosed, csLayer, clSysColor, null, 1.0, clXData);
		}

		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D Pkt1, GEO.Point3D Pkt2, GEO.Point3D Pkt3, GEO.Point3D Pkt4, Boolean bClosed, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt1, Pkt2, Pkt3, Pkt4, bClosed, csLayer, clSysColor, null, 1.0, clXData);
		}

		/// <summary>
		/// Array source with a System.Drawing.Color: nCount and the closed flag pass through as
		/// given.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.Point3D[] Pkt, int nCount, Boolean bClosed, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, Pkt, nCount, bClosed, csLayer, clSysColor, null, 1.0, clXData);
		}

		/// <summary>
		/// The only 3D overload that takes a List. The closed flag and width pass through as given.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, System.Collections.Generic.List<GEO.Point3D> clPunkte, Boolean _bClose, double dBreite, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPunkte, _bClose, dBreite, csLayer, clSysColor, null, 1.0, clXData);
		}

		/// <summary>
		/// PolyLine3D source with a System.Drawing.Color, needing no conversion.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLine3D clPolyLine, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, csLayer, clSysColor, null, 1.0, clXData);
		}

		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLine3D clPolyLine, double dBreite, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, dBreite, csLayer, clSysColor, null, 1.0, clXData);
		}

		/// <summary>
		/// Fill mode and width pass through; a null line type and scale 1.0 are added.
		/// </summary>
		public static vdHandle CreatePolyline3D(vdDocument clVdDocument, GEO.PolyLine3D clPolyLine, VdConstFill vdFillMode, double dBreite, String csLayer, Color clSysColor, CL_aldenorXData clXData)
		{
			return CreatePolyline3D(clVdDocument, clPolyLine, vdFillMode, dBreite, csLayer, clSysColor, null, 1.0, clXData);
		}
	}
}
