/*
 * Builds VectorDraw entities (lines, point crosses, circles, spheres and boxes) from aldenor
 * Point3D coordinates, and draws one-off lines on a temporary screen selection. The Create methods
 * share one sequence: an optional AddNewLayer call, a new entity attached to the document and
 * given its defaults, then geometry, pen color and a layer looked up by name. After that come
 * optional extended data from CL_aldenorXData and AddToActiveLayoutEntities, and the entity's
 * handle is returned where the method has a return value. Overloads differ only in how the color
 * is given (palette index or System.Drawing.Color), in optional pen width, fill mode or Z
 * override, and in some that just forward with a width of 0.0. The GrDraw methods never add
 * entities to the layout; they work on a named selection that GrDraw_Line creates on demand.
 */
using System.Drawing;

// Imports

using VectorDraw.Professional;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Geometry;
using VectorDraw.Actions;
using VectorDraw.Render;
using VDrawBaseControl;

using aldenor.GEO;


namespace aldenor.VDRAW
{
    /// <summary>
    /// VectorDraw - Befehle zum Erzeugen von Objekten
    /// </summary>
    public partial class CL_aldenorVDRAW
{
	/// <summary>
	/// Appends a line to the temporary selection "CL_aldenorVDRAW_temp_screen" without clearing it
	/// and without drawing anything. It returns false if that selection does not exist yet, so
	/// GrDraw_Line must have run at least once on this document. A false result means nothing was
	/// added.
	/// </summary>
	public static bool GrDraw_AddLine (vdDocument clVdDocument, aldenor.GEO.Point3D P1, aldenor.GEO.Point3D P2, System.Drawing.Color clSysColor) 
{
  vdSelection pSel;
  vdLine pLine;
  //
  // Testen, ob temporäre Selektion existiert
  pSel = clVdDocument.Selections.FindName ("CL_aldenorVDRAW_temp_screen");
  // Unlike GrDraw_Line, this method never creates the selection, so a missing selection ends the
  // call here.
  if (pSel == null) return false;
  //
  // figur (vdLine) erstellen
  pLine = new vdLine (clVdDocument);
  if (pLine == null) return false;
  //
  // Liniendaten abfüllen
  pLine.StartPoint = new gPoint (P1.X, P1.Y, P1.Z);
  pLine.EndPoint   = new gPoint (P2.X, P2.Y, P2.Z);
  pLine.PenColor.SystemColor  = clSysColor;
  //
  // Zu Selektion hinzufügen
  pSel.AddItem (pLine, false);
  return true;
}

	/// <summary>
	/// Draws a single line on screen through the shared temporary selection, creating that
	/// selection on first use. The line goes only to DrawScreenTemporary and not to the layout
	/// entities.
	/// </summary>
	public static void GrDraw_Line (vdDocument clVdDocument, aldenor.GEO.Point3D P1, aldenor.GEO.Point3D P2, System.Drawing.Color clSysColor) 
{
  vdSelection pSel;
  vdLine pLine;
  //
  // Testen, ob temporäre Selektion existiert
  // und ggf. neu erstellen
  pSel = clVdDocument.Selections.FindName ("CL_aldenorVDRAW_temp_screen");
  if (pSel == null) 
  {
    // The same name is used by GrDraw_AddLine, so a selection created here lets that method add to
    // it later.
    pSel = new vdSelection ("CL_aldenorVDRAW_temp_screen");
    clVdDocument.Selections.AddItem (pSel);
  }
  // Clearing first leaves only the line built below in the selection, so each call replaces any
  // line previously collected there, including ones appended by GrDraw_AddLine.
  pSel.RemoveAll ();
  //
  // figur (vdLine) erstellen
  pLine = new vdLine (clVdDocument);
  //
  // Liniendaten abfüllen
  pLine.StartPoint = new gPoint (P1.X, P1.Y, P1.Z);
  pLine.EndPoint   = new gPoint (P2.X, P2.Y, P2.Z);
  pLine.PenColor.SystemColor  = clSysColor;
  //
  // Zu Selektion hinzufügen
  pSel.AddItem (pLine, false);
  //
  // Linie in die Selektion zeichnen
  clVdDocument.DrawScreenTemporary (pSel);
}

	/// <summary>
	/// Palette-index variant; it converts nColor with ColorIndexToSysColor and then draws exactly
	/// as the Color overload does.
	/// </summary>
	public static void GrDraw_Line (vdDocument clVdDocument, aldenor.GEO.Point3D P1, aldenor.GEO.Point3D P2, int nColor) 
{
  System.Drawing.Color clSysColor;
  clSysColor = ColorIndexToSysColor (clVdDocument, nColor);
  GrDraw_Line (clVdDocument, P1, P2, clSysColor);
}

#region 2D-Objekte erzeugen (vdLine, vdPolyline, vdPolyface, vdCircle, vdArc etc.)

/// <summary>
/// Adds a line with a palette color index to the active layout and returns its handle. An empty or
/// null csLayer skips AddNewLayer, but the layer is still looked up by that name.
/// </summary>
public static vdHandle CreateLine (vdDocument clVdDocument, aldenor.GEO.Point3D Pkt1, aldenor.GEO.Point3D Pkt2, string csLayer, short sFarbe, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (!string.IsNullOrEmpty (csLayer)) AddNewLayer (csLayer, clVdDocument);

  vdLine pLine = new vdLine ();
  // The document is attached before setDocumentDefaults, so the defaults applied come from
  // clVdDocument.
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  // Linie
  pLine.StartPoint = new gPoint (Pkt1.X, Pkt1.Y, Pkt1.Z);
  pLine.EndPoint   = new gPoint (Pkt2.X, Pkt2.Y, Pkt2.Z);

  // ColorIndex takes a palette index, whereas the overloads taking a Color set SystemColor
  // instead.
  pLine.PenColor.ColorIndex = sFarbe;

  // The lookup runs after AddNewLayer has been called for a non-empty name.
  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  // Extended data is attached before the entity enters the layout, and the handle is read only
  // after this call.
  AddToActiveLayoutEntities (clVdDocument, pLine);

  return pLine.Handle;
}

/// <summary>
/// Same as the index overload except that the pen color is set from a System.Drawing.Color.
/// </summary>
public static vdHandle CreateLine (vdDocument clVdDocument, aldenor.GEO.Point3D Pkt1, aldenor.GEO.Point3D Pkt2, string csLayer, System.Drawing.Color clSysColor, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (!string.IsNullOrEmpty (csLayer)) AddNewLayer (csLayer, clVdDocument);

  vdLine pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  // Linie
  pLine.StartPoint = new gPoint (Pkt1.X, Pkt1.Y, Pkt1.Z);
  pLine.EndPoint   = new gPoint (Pkt2.X, Pkt2.Y, Pkt2.Z);

  // Farbe
  pLine.PenColor.SystemColor  = clSysColor;

  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  AddToActiveLayoutEntities (clVdDocument, pLine);

  return pLine.Handle;
}

/// <summary>
/// Keeps only X and Y from both points and places both ends at height dZ. For example, Pkt1
/// (0,0,5), Pkt2 (10,0,7) and dZ 2 give a line from (0,0,2) to (10,0,2).
/// </summary>
public static vdHandle CreateLine (vdDocument clVdDocument, aldenor.GEO.Point3D Pkt1, aldenor.GEO.Point3D Pkt2, double dZ, string csLayer, short sFarbe, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (!string.IsNullOrEmpty (csLayer)) AddNewLayer (csLayer, clVdDocument);

  vdLine pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  // Linie
  pLine.StartPoint = new gPoint (Pkt1.X, Pkt1.Y, dZ);
  pLine.EndPoint   = new gPoint (Pkt2.X, Pkt2.Y, dZ);

  pLine.PenColor.ColorIndex = sFarbe;

  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  AddToActiveLayoutEntities (clVdDocument, pLine);

  return pLine.Handle;
}

/// <summary>
/// Color variant of the dZ overload: both ends get height dZ, and the Z values of Pkt1 and Pkt2 are
/// ignored.
/// </summary>
public static vdHandle CreateLine (vdDocument clVdDocument, aldenor.GEO.Point3D Pkt1, aldenor.GEO.Point3D Pkt2, double dZ, string csLayer, System.Drawing.Color clSysColor, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (!string.IsNullOrEmpty (csLayer)) AddNewLayer (csLayer, clVdDocument);

  vdLine pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  // Linie
  pLine.StartPoint = new gPoint (Pkt1.X, Pkt1.Y, dZ);
  pLine.EndPoint   = new gPoint (Pkt2.X, Pkt2.Y, dZ);

  // Farbe
  pLine.PenColor.SystemColor  = clSysColor;

  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  AddToActiveLayoutEntities (clVdDocument, pLine);

  return pLine.Handle;
}

/// <summary>
/// Like the basic index overload, but it also sets PenWidth from dPenWidth.
/// </summary>
public static vdHandle CreateLine (vdDocument clVdDocument, aldenor.GEO.Point3D Pkt1, aldenor.GEO.Point3D Pkt2, string csLayer, short sFarbe, double dPenWidth, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (!string.IsNullOrEmpty (csLayer)) AddNewLayer (csLayer, clVdDocument);

  vdLine pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  // Linie
  pLine.StartPoint = new gPoint (Pkt1.X, Pkt1.Y, Pkt1.Z);
  pLine.EndPoint   = new gPoint (Pkt2.X, Pkt2.Y, Pkt2.Z);

  pLine.PenColor.ColorIndex = sFarbe;
  pLine.PenWidth = dPenWidth;

  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  AddToActiveLayoutEntities (clVdDocument, pLine);

  return pLine.Handle;
}

/// <summary>
/// Color variant with an explicit PenWidth.
/// </summary>
public static vdHandle CreateLine (vdDocument clVdDocument, aldenor.GEO.Point3D Pkt1, aldenor.GEO.Point3D Pkt2, string csLayer, System.Drawing.Color clSysColor, double dPenWidth, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (!string.IsNullOrEmpty (csLayer)) AddNewLayer (csLayer, clVdDocument);

  vdLine pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  // Linie
  pLine.StartPoint = new gPoint (Pkt1.X, Pkt1.Y, Pkt1.Z);
  pLine.EndPoint   = new gPoint (Pkt2.X, Pkt2.Y, Pkt2.Z);

  // Farbe
  pLine.PenColor.SystemColor  = clSysColor;
  pLine.PenWidth = dPenWidth;

  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  AddToActiveLayoutEntities (clVdDocument, pLine);

  return pLine.Handle;
}

/// <summary>
/// Adds a cross of two separate lines centered on Pkt at Pkt.Z, each 2 * dStep long. For Pkt
/// (10,20,0) and dStep 0.5, the legs run from (9.5,20) to (10.5,20) and from (10,19.5) to
/// (10,20.5). No handle is returned.
/// </summary>
public static void CreatePointCross (vdDocument clVdDocument, aldenor.GEO.Point3D Pkt, double dStep, string csLayer, short sFarbe, aldenor.VDRAW.CL_aldenorXData clXData)
{
  vdLine pLine;

  // Neuer Layer ?
  if (csLayer != null) AddNewLayer (csLayer, clVdDocument);

  // 1. Schenkel
  pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  pLine.StartPoint = new gPoint (Pkt.X - dStep, Pkt.Y, Pkt.Z);
  pLine.EndPoint = new gPoint   (Pkt.X + dStep, Pkt.Y, Pkt.Z);

  pLine.PenColor.ColorIndex = sFarbe;
  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  AddToActiveLayoutEntities (clVdDocument, pLine);

  // 2. Schenkel
  pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  pLine.StartPoint = new gPoint (Pkt.X, Pkt.Y - dStep, Pkt.Z);
  pLine.EndPoint = new gPoint   (Pkt.X, Pkt.Y + dStep, Pkt.Z);

  pLine.PenColor.ColorIndex = sFarbe;
  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  AddToActiveLayoutEntities (clVdDocument, pLine);
}

/// <summary>
/// Color variant of the cross; both legs get the same SystemColor.
/// </summary>
public static void CreatePointCross (vdDocument clVdDocument, aldenor.GEO.Point3D Pkt, double dStep, string csLayer, System.Drawing.Color clSysColor, aldenor.VDRAW.CL_aldenorXData clXData)
{
  vdLine pLine;

  // Neuer Layer ?
  if (csLayer != null) AddNewLayer (csLayer, clVdDocument);

  // 1. Schenkel
  pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  pLine.StartPoint = new gPoint (Pkt.X - dStep, Pkt.Y, Pkt.Z);
  pLine.EndPoint = new gPoint   (Pkt.X + dStep, Pkt.Y, Pkt.Z);

  // Farbe
  pLine.PenColor.SystemColor  = clSysColor;

  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  AddToActiveLayoutEntities (clVdDocument, pLine);

  // 2. Schenkel
  pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  pLine.StartPoint = new gPoint (Pkt.X, Pkt.Y - dStep, Pkt.Z);
  pLine.EndPoint = new gPoint   (Pkt.X, Pkt.Y + dStep, Pkt.Z);

  // Farbe
  pLine.PenColor.SystemColor  = clSysColor;

  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  AddToActiveLayoutEntities (clVdDocument, pLine);
}

/// <summary>
/// Builds the cross in untransformed coordinates around Pkt, then applies clTransformationMatrix to
/// each leg. A null matrix gives the same result as the overload without a matrix.
/// </summary>
public static void CreatePointCross (vdDocument clVdDocument, aldenor.GEO.Point3D Pkt, double dStep, string csLayer, System.Drawing.Color clSysColor, VectorDraw.Geometry.Matrix clTransformationMatrix, aldenor.VDRAW.CL_aldenorXData clXData)
{
  vdLine pLine;

  // Neuer Layer ?
  if (csLayer != null) AddNewLayer (csLayer, clVdDocument);

  // 1. Schenkel
  pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  pLine.StartPoint = new gPoint (Pkt.X - dStep, Pkt.Y, Pkt.Z);
  pLine.EndPoint = new gPoint   (Pkt.X + dStep, Pkt.Y, Pkt.Z);

  // Farbe
  pLine.PenColor.SystemColor  = clSysColor;

  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  // The transform runs after the extended data is attached and before the leg is added to the
  // layout, so the layout only ever holds the transformed geometry.
  if (clTransformationMatrix != null) pLine.Transformby (clTransformationMatrix);
  AddToActiveLayoutEntities (clVdDocument, pLine);

  // 2. Schenkel
  pLine = new vdLine ();
  pLine.SetUnRegisterDocument (clVdDocument);
  pLine.setDocumentDefaults ();

  pLine.StartPoint = new gPoint (Pkt.X, Pkt.Y - dStep, Pkt.Z);
  pLine.EndPoint = new gPoint   (Pkt.X, Pkt.Y + dStep, Pkt.Z);

  // Farbe
  pLine.PenColor.SystemColor  = clSysColor;

  pLine.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pLine);
  // The second leg gets the same matrix, so both legs stay crossed at the transformed center.
  if (clTransformationMatrix != null) pLine.Transformby (clTransformationMatrix);
  AddToActiveLayoutEntities (clVdDocument, pLine);
}

/// <summary>
/// Adds a circle with a palette color and a pen width (dBreite) and returns its handle.
/// </summary>
public static vdHandle CreateCircle (vdDocument clVdDocument, aldenor.GEO.Point3D clMidPkt, double dRadius, double dBreite, string csLayer, short sFarbe, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (!string.IsNullOrEmpty (csLayer)) AddNewLayer (csLayer, clVdDocument);

  vdCircle pCircle = new vdCircle ();
  pCircle.SetUnRegisterDocument (clVdDocument);
  pCircle.setDocumentDefaults ();

  // Kreis
  pCircle.Center = new gPoint (clMidPkt.X, clMidPkt.Y, clMidPkt.Z);
  pCircle.Radius = dRadius;
  pCircle.PenWidth = dBreite;
  pCircle.PenColor.ColorIndex = sFarbe;

  pCircle.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pCircle);
  AddToActiveLayoutEntities (clVdDocument, pCircle);

  return pCircle.Handle;
}

/// <summary>
/// Forwards with a pen width of 0.0.
/// </summary>
public static vdHandle CreateCircle (vdDocument clVdDocument, aldenor.GEO.Point3D clMidPkt, double dRadius, string csLayer, short sFarbe, aldenor.VDRAW.CL_aldenorXData clXData)
{ return CreateCircle (clVdDocument, clMidPkt, dRadius, 0.0, csLayer, sFarbe, clXData); }


/// <summary>
/// Color variant of the circle with explicit pen width.
/// </summary>
public static vdHandle CreateCircle (vdDocument clVdDocument, aldenor.GEO.Point3D clMidPkt, double dRadius, double dBreite, string csLayer, System.Drawing.Color clSysColor, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (!string.IsNullOrEmpty (csLayer)) AddNewLayer (csLayer, clVdDocument);

  vdCircle pCircle = new vdCircle ();

  pCircle.SetUnRegisterDocument (clVdDocument);
  pCircle.setDocumentDefaults ();

  // Kreis
  pCircle.Center = new gPoint (clMidPkt.X, clMidPkt.Y, clMidPkt.Z);
  pCircle.Radius = dRadius;
  pCircle.PenWidth = dBreite;
  pCircle.PenColor.SystemColor  = clSysColor;

  pCircle.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pCircle);
  AddToActiveLayoutEntities (clVdDocument, pCircle);

  return pCircle.Handle;
}

/// <summary>
/// Forwards with a pen width of 0.0.
/// </summary>
public static vdHandle CreateCircle (vdDocument clVdDocument, aldenor.GEO.Point3D clMidPkt, double dRadius, string csLayer, System.Drawing.Color clSysColor, aldenor.VDRAW.CL_aldenorXData clXData)
{ return CreateCircle (clVdDocument, clMidPkt, dRadius, 0.0, csLayer, clSysColor, clXData); }

/// <summary>
/// Filled circle with a palette color; the fill mode comes from vdFillMode, and the fill uses the
/// same index as the pen. Only a null csLayer skips AddNewLayer here.
/// </summary>
public static vdHandle CreateCircle (vdDocument clVdDocument, aldenor.GEO.Point3D clMidPkt, double dRadius, double dBreite, string csLayer, short sFarbe, VdConstFill vdFillMode, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (csLayer != null) AddNewLayer (csLayer, clVdDocument);

  vdCircle pCircle = new vdCircle ();
  pCircle.SetUnRegisterDocument (clVdDocument);
  pCircle.setDocumentDefaults ();

  // Kreis
  pCircle.Center = new gPoint (clMidPkt.X, clMidPkt.Y, clMidPkt.Z);
  pCircle.Radius = dRadius;
  pCircle.PenWidth = dBreite;
  pCircle.PenColor.ColorIndex = sFarbe;

  pCircle.Layer = clVdDocument.Layers.FindName (csLayer);

  // Hatch-Properties
  pCircle.HatchProperties = new vdHatchProperties ();
  pCircle.HatchProperties.FillMode = vdFillMode;
  pCircle.HatchProperties.FillColor.ColorIndex = sFarbe;

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pCircle);
  AddToActiveLayoutEntities (clVdDocument, pCircle);

  return pCircle.Handle;
}

/// <summary>
/// Forwards the fill mode with a pen width of 0.0.
/// </summary>
public static vdHandle CreateCircle (vdDocument clVdDocument, aldenor.GEO.Point3D clMidPkt, double dRadius, string csLayer, short sFarbe, VdConstFill vdFillMode, aldenor.VDRAW.CL_aldenorXData clXData)
{ return CreateCircle (clVdDocument, clMidPkt, dRadius, 0.0, csLayer, sFarbe, vdFillMode, clXData); }


/// <summary>
/// Filled circle whose pen and fill share clSysColor. The color's alpha value can additionally set
/// fill transparency.
/// </summary>
public static vdHandle CreateCircle (vdDocument clVdDocument, aldenor.GEO.Point3D clMidPkt, double dRadius, double dBreite, string csLayer, System.Drawing.Color clSysColor, VdConstFill vdFillMode, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (csLayer != null) AddNewLayer (csLayer, clVdDocument);

  vdCircle pCircle = new vdCircle ();
  pCircle.SetUnRegisterDocument (clVdDocument);
  pCircle.setDocumentDefaults ();

  // Kreis
  pCircle.Center = new gPoint (clMidPkt.X, clMidPkt.Y, clMidPkt.Z);
  pCircle.Radius = dRadius;
  pCircle.PenWidth = dBreite;
  pCircle.PenColor.SystemColor  = clSysColor;
  pCircle.Layer = clVdDocument.Layers.FindName (csLayer);

  // Hatch-Properties
  pCircle.HatchProperties = new vdHatchProperties ();
  pCircle.HatchProperties.FillMode = vdFillMode;
  pCircle.HatchProperties.FillColor.SystemColor = clSysColor;
  // Alphablending einstellen, wenn Transparenzdaten vorhanden sind
  if ( clSysColor.A != CL_aldenorVDRAW.m_nMaxLengthName) pCircle.HatchProperties.FillColor.AlphaBlending = clSysColor.A;

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pCircle);
  AddToActiveLayoutEntities (clVdDocument, pCircle);

  return pCircle.Handle;
}

/// <summary>
/// Forwards the fill mode with a pen width of 0.0.
/// </summary>
public static vdHandle CreateCircle (vdDocument clVdDocument, aldenor.GEO.Point3D clMidPkt, double dRadius, string csLayer, System.Drawing.Color clSysColor, VdConstFill vdFillMode, aldenor.VDRAW.CL_aldenorXData clXData)
{ return CreateCircle (clVdDocument, clMidPkt, dRadius, 0.0, csLayer, clSysColor, vdFillMode, clXData); }


/// <summary>
/// Adds a polyface sphere around clMidPkt with radius dRadius and returns its handle. Only a null
/// csLayer skips AddNewLayer.
/// </summary>
public static vdHandle CreateSphere (vdDocument clVdDocument, aldenor.GEO.Point3D clMidPkt, double dRadius, string csLayer, System.Drawing.Color clSysColor, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (csLayer != null) AddNewLayer (csLayer, clVdDocument);

  vdPolyface pVdPolyface = new vdPolyface ();
  // Unlike the other Create methods, the geometry is generated here, before the document is
  // attached and the defaults are applied.
  pVdPolyface.CreateSphere (new gPoint (clMidPkt.X, clMidPkt.Y, clMidPkt.Z), dRadius, 10, 10);
  pVdPolyface.SetUnRegisterDocument (clVdDocument);
  pVdPolyface.setDocumentDefaults ();

  // The pen color is set with FromSystemColor rather than by assigning SystemColor.
  pVdPolyface.PenColor.FromSystemColor (clSysColor);
  pVdPolyface.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pVdPolyface);
  AddToActiveLayoutEntities (clVdDocument, pVdPolyface);

  return pVdPolyface.Handle;
}

/// <summary>
/// Palette-index variant: it converts nColorIndex with ColorIndexToSysColor and forwards to the
/// Color overload.
/// </summary>
public static vdHandle CreateSphere (vdDocument clVdDocument, aldenor.GEO.Point3D clMidPkt, double dRadius, string csLayer, int nColorIndex, aldenor.VDRAW.CL_aldenorXData clXData)
{
  System.Drawing.Color clSysColor;

  // System-Color
  clSysColor = ColorIndexToSysColor (clVdDocument, nColorIndex);

  return CreateSphere (clVdDocument, clMidPkt, dRadius, csLayer, clSysColor, clXData);
}


/// <summary>
/// Adds a polyface box built by CreateBox from a reference point, length, width, height and
/// dRotation, all passed unchanged. No handle is returned, so callers cannot refer to the box
/// afterwards through this method.
/// </summary>
public static void CreateBox3D (vdDocument clVdDocument, aldenor.GEO.Point3D clRefPkt, double dLength, double dWidth, double dHeight, double dRotation, string csLayer, short sFarbe, aldenor.VDRAW.CL_aldenorXData clXData)
{
  // Neuer Layer ?
  if (csLayer != null) AddNewLayer (csLayer, clVdDocument);

  vdPolyface pVdPolyface = new vdPolyface ();
  pVdPolyface.SetUnRegisterDocument (clVdDocument);
  pVdPolyface.setDocumentDefaults ();

  // The box geometry is created after the document defaults are applied, which is the reverse of
  // the order used in CreateSphere.
  pVdPolyface.CreateBox (new gPoint (clRefPkt.X, clRefPkt.Y, clRefPkt.Z), dLength, dWidth, dHeight, dRotation);

  // The box uses a palette index for its pen color; this method has no Color variant.
  pVdPolyface.PenColor.ColorIndex = sFarbe;
  pVdPolyface.Layer = clVdDocument.Layers.FindName (csLayer);

  // ggf. XDaten anfügen
  if (clXData != null) clXData.Add_Standard (pVdPolyface);
  AddToActiveLayoutEntities (clVdDocument, pVdPolyface);
}



#endregion

}
}
