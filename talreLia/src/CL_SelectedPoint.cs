/*
 * Tracks one selected point in a VectorDraw document and measures against it. One Create overload
 * only records the point and the picked entity's handle; the other also draws a red marker sphere
 * and, when the vertical offset is nonzero, a second sphere raised by that offset.
 * ChangeOffsetOfSelectedFigure rebuilds the raised sphere for new offset parameters, and
 * DrawRubberband draws or moves a line from a reference point to the point, raised when that
 * sphere exists. ClearSelectedFigure removes the highlight and both spheres. Distances are
 * horizontal only, height differences use Z alone.
 */
using VectorDraw.Professional.vdObjects;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using System.Windows.Forms;

namespace talreLia {
  internal class CL_SelectedPoint : CL_SelectedFigure {
    /// <summary>
    /// The measuring methods return NaN while this is null.
    /// </summary>
    internal aldenor.GEO.Point3D m_clSelectedPoint = null;
    /// <summary>
    /// Handles of spheres this object creates itself, so ClearSelectedFigure deletes them rather
    /// than just unhighlighting.
    /// </summary>
    internal vdHandle m_vdHndlSelectedPointSphere = null;
    internal vdHandle m_vdHndlSelectedPointWithOffset = null;
    internal string m_csLayerOfPointWithOffset = "0";
    internal double m_dRadiusOfPointWithOffset = 0.1;

    internal CL_SelectedPoint() {
      m_eType = eSelectedFigure.Point;
    } // CTOR

    /// <summary>
    /// Each step is guarded by a null check, so a second call does nothing.
    /// </summary>
    internal override void ClearSelectedFigure() {
      if (m_vdHndlSelectedFigure != null) {
        aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntity(m_vdDocument, m_vdHndlSelectedFigure, false);
        m_vdHndlSelectedFigure = null;
        m_clSelectedPoint = null;
      }
      if (m_vdHndlSelectedPointSphere != null) {
        aldenor.VDRAW.CL_aldenorVDRAW.DeleteEntitiy(m_vdDocument, m_vdHndlSelectedPointSphere);
        m_vdHndlSelectedPointSphere = null;
      }
      if (m_vdHndlSelectedPointWithOffset != null) {
        aldenor.VDRAW.CL_aldenorVDRAW.DeleteEntitiy(m_vdDocument, m_vdHndlSelectedPointWithOffset);
        m_vdHndlSelectedPointWithOffset = null;
      }
      // Covers the case where the figure handle was already null but a point was still stored.
      if (m_clSelectedPoint != null)
        m_clSelectedPoint = null;
    } // void ClearSelectedFigure()

    /// <summary>
    /// Draws nothing and sets no offset parameters; DrawRubberband then stays red and unraised
    /// until ChangeOffsetOfSelectedFigure supplies them.
    /// </summary>
    internal static CL_SelectedPoint Create(vdDocument clVdDocument, vdHandle vdHndlSelectedFigure,
      aldenor.GEO.Point3D clPoint) {
        CL_SelectedPoint clSelectedPoint = new CL_SelectedPoint();
        clSelectedPoint.m_vdDocument = clVdDocument;
        clSelectedPoint.m_clSelectedPoint = new aldenor.GEO.Point3D(clPoint);
        clSelectedPoint.m_vdHndlSelectedFigure = vdHndlSelectedFigure;
      return clSelectedPoint;
    } // CL_SelectedPoint Create(vdDocument clVDDocument, aldenor.GEO.Point3D clPoint)

    /// <summary>
    /// With a point at Z 100 and m_dVertDist 1.5, a red sphere of radius dRadius is drawn at Z 100
    /// and a second one at Z 101.5 in the offset colour index.
    /// </summary>
    internal static CL_SelectedPoint Create(vdDocument clVdDocument, vdHandle vdHndlSelectedFigure,
      aldenor.GEO.Point3D clPoint, double dRadius, aldenor.VDRAW.CL_aldenorPolyOffsetParameter clOffsetParameter) {
      CL_SelectedPoint clSelectedPoint = new CL_SelectedPoint();
      clSelectedPoint.m_vdDocument = clVdDocument;
      clSelectedPoint.m_clOffsetParameter = clOffsetParameter.CloneWithoutPolyline();
      clSelectedPoint.m_clSelectedPoint = new aldenor.GEO.Point3D(clPoint);
      clSelectedPoint.m_vdHndlSelectedFigure = vdHndlSelectedFigure;
      clSelectedPoint.m_csLayerOfPointWithOffset = "OBMENO_Pilot_4Offset";
      // Kept so ChangeOffsetOfSelectedFigure can redraw the raised sphere at the same size.
      clSelectedPoint.m_dRadiusOfPointWithOffset = dRadius;
      clSelectedPoint.m_vdHndlSelectedPointSphere = aldenor.VDRAW.CL_aldenorVDRAW.CreateSphere(clSelectedPoint.m_vdDocument, clSelectedPoint.m_clSelectedPoint, dRadius, "OBMENO_Pilot_4",
        System.Drawing.Color.Red, null);
      if (clSelectedPoint.m_clOffsetParameter.m_dVertDist != 0) {
        aldenor.GEO.Point3D clPoint2 = new aldenor.GEO.Point3D(clSelectedPoint.m_clSelectedPoint);
        clPoint2.Z += clSelectedPoint.m_clOffsetParameter.m_dVertDist;
        clSelectedPoint.m_vdHndlSelectedPointWithOffset = aldenor.VDRAW.CL_aldenorVDRAW.CreateSphere(clSelectedPoint.m_vdDocument, clPoint2, dRadius, clSelectedPoint.m_csLayerOfPointWithOffset,
          clSelectedPoint.m_clOffsetParameter.m_nColorIndex, null);
      }
      return clSelectedPoint;
    } // CL_SelectedPoint Create(vdDocument clVDDocument, aldenor.GEO.Point3D clPoint, dRadius)

    internal override void ChangeOffsetOfSelectedFigure(aldenor.VDRAW.CL_aldenorPolyOffsetParameter clOffsetParameter, bool bDGM_On, eView eAktView) {
      // Stored even when nothing is selected, so a later rubberband uses the new colour and
      // offset.
      m_clOffsetParameter = clOffsetParameter.CloneWithoutPolyline();
      if (m_vdHndlSelectedFigure != null) {
        // The old raised sphere is removed first so at most one exists; with a zero offset none is
        // recreated.
        if (m_vdHndlSelectedPointWithOffset != null) {
          aldenor.VDRAW.CL_aldenorVDRAW.DeleteEntitiy(m_vdDocument, m_vdHndlSelectedPointWithOffset);
          m_vdHndlSelectedPointWithOffset = null;
        }
        if (clOffsetParameter.m_dVertDist != 0) {
          aldenor.GEO.Point3D clPoint2 = new aldenor.GEO.Point3D(m_clSelectedPoint.X, m_clSelectedPoint.Y, m_clSelectedPoint.Z + m_clOffsetParameter.m_dVertDist);
          m_vdHndlSelectedPointWithOffset = aldenor.VDRAW.CL_aldenorVDRAW.CreateSphere(m_vdDocument, clPoint2, m_dRadiusOfPointWithOffset, m_csLayerOfPointWithOffset,
            m_clOffsetParameter.m_nColorIndex, null);
          // The new sphere is visible only in crosswise or lengthwise views and hidden in any
          // other view.
          vdPolyface vdPolyface = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHndlSelectedPointWithOffset, typeof(vdPolyface));
          if (vdPolyface != null) {
            vdPolyface.visibility = (eAktView == eView.Crosswise || eAktView == eView.Lengthwise)
              ? vdFigure.VisibilityEnum.Visible : vdFigure.VisibilityEnum.Invisible;
          }
        }
      }
    } // void ChangeOffsetOfSelectedFigure(...)

    /// <summary>
    /// Positive when the current point is above the selection; e.g. Z 102 against 100 with offset
    /// 0.5 gives 2.5.
    /// </summary>
    internal override double DeltaHeightToSelectedFigure(aldenor.GEO.Point3D clAktPoint, double dVerticalOffset) {
      if (m_clSelectedPoint != null) {
        return clAktPoint.Z - m_clSelectedPoint.Z + dVerticalOffset;
      }
      return double.NaN;
    } // double DeltaHeightToSelectedFigure(aldenor.GEO.Point3D clAktPoint, double dVerticalOffset)

    /// <summary>
    /// Only the horizontal distance is returned; clLotPunkt is left unchanged.
    /// </summary>
    internal override double DistanceToSelectedFigure(aldenor.GEO.Point3D clRefPunkt, ref aldenor.GEO.Point3D clLotPunkt) {
      if (m_clSelectedPoint != null) {
        return clRefPunkt.Distance2D(m_clSelectedPoint);
      }
      return double.NaN;
    } // double DistanceToSelectedFigure(aldenor.GEO.Point3D clRefPunkt, ref aldenor.GEO.Point3D clLotPunkt)

    /// <summary>
    /// The rotation plays no part, so the result matches the overload without it.
    /// </summary>
    internal override double DistanceToSelectedFigure(double dRotation, aldenor.GEO.Point3D clRefPunkt, ref aldenor.GEO.Point3D clLotPunkt) {
      if (m_clSelectedPoint != null) {
        return clRefPunkt.Distance2D(m_clSelectedPoint);
      }
      return double.NaN;
    } // double DistanceToSelectedFigure(double dRotation, aldenor.GEO.Point3D clRefPunkt, ref aldenor.GEO.Point3D lotPunkt)


    /// <summary>
    /// The line ends at Z plus m_dVertDist only when a raised sphere exists; the colour switches
    /// from red to the offset colour whenever the offset is nonzero. An existing line is moved in
    /// place, otherwise a new one is created and its handle returned through the ref parameter.
    /// </summary>
    internal override void DrawRubberband(aldenor.GEO.Point3D clRefPoint, ref vdHandle vdHndlRubberband) {
      System.Drawing.Color clColor = System.Drawing.Color.Red;
      if (m_clSelectedPoint != null) {
        aldenor.GEO.Point3D geoPoint = new aldenor.GEO.Point3D(m_clSelectedPoint);
        if (m_vdHndlSelectedPointWithOffset != null)
          geoPoint.Z += m_clOffsetParameter.m_dVertDist;
        if (m_clOffsetParameter != null && m_clOffsetParameter.m_dVertDist != 0)
          clColor = aldenor.VDRAW.CL_aldenorVDRAW.ColorIndexToSysColor(m_vdDocument, m_clOffsetParameter.m_nColorIndex);
        // If the handle no longer resolves to a line, nothing is moved but the view is still
        // redrawn.
        if (vdHndlRubberband != null) {
          vdLine vdLine = (vdLine)m_vdDocument.FindFromHandle(vdHndlRubberband, typeof(vdLine));
          if ( vdLine != null) {
            vdLine.StartPoint.SetValue(clRefPoint.X, clRefPoint.Y, clRefPoint.Z);
            vdLine.EndPoint.SetValue(geoPoint.X, geoPoint.Y, geoPoint.Z);
            vdLine.PenColor.SystemColor = clColor;
            vdLine.Update();
            vdLine.Invalidate();
          }
        } else
          vdHndlRubberband = aldenor.VDRAW.CL_aldenorVDRAW.CreateLine(m_vdDocument, clRefPoint, geoPoint, m_csLayerOfRubberband, clColor, null);
        m_vdDocument.Redraw(false);
      }
    } // void DrawRubberband(aldenor.GEO.Point3D clRefPoint, ref vdHandle vdHndlRubberband)
  } // class CL_SelectedPoint
} // namespace
