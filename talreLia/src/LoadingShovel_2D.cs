/*
 * Places the two bucket tips of a loading shovel from the boom end point, the bucket dimensions
 * and the measured tilt angles, and manages a 3D line picked in a VectorDraw drawing as a
 * reference for distance and height readings. CL_LoadingShovel.SetPosition takes the boom end from
 * Cl_Boom.Position2 and builds the tips with Cl_LoadingShovelDimensions. It then rotates them
 * about that point, and ActualReferencePoint picks the left tip, the right tip or their midpoint.
 * CL_SelectedLine.Create draws a highlighted copy of the picked line and, when an offset is set,
 * an offset copy. Its measuring and rubber band methods then work on the offset copy if one
 * exists, else on the copy of the picked line, and ClearSelectedFigure deletes the entities it
 * drew.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using aldenor.GEO;
using aldenor.VDRAW;
using aldenor.DGM;

using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.Constants;

using obmeno.PaL.VDTools;

namespace talreLia {
    /// <summary>
    /// Loeffel-Abmessungen
    /// </summary>
    public class Cl_LoadingShovelDimensions {
        /// <summary>
        /// Bucket geometry in drawing units: width across the bucket (the two tips lie half of it
        /// to either side in Y), height, and the G-I, I-J and G-J leg lengths. SetPosition uses GI
        /// as the drop below the hinge and IJ as the forward reach.
        /// </summary>
        internal double m_dBreite;
        internal double m_dHöhe;
        internal double m_dLength_GI;
        internal double m_dLength_IJ;
        internal double m_dLength_GJ;

        /// <summary>
        /// The offset is kept in degrees and radians. Only the RotationOffsetDegree setter keeps
        /// the radian copy in step; assigning the internal degree field directly leaves the radian
        /// value stale.
        /// </summary>
        internal double m_dRotationOffsetDegree;
        internal double m_dRotationOffsetRad;
        internal int m_nVersion = 0;

        public Cl_LoadingShovelDimensions() {
            m_dBreite = 1.00;
            m_dHöhe = 1.00;
            m_dLength_GI = 0.00;
            m_dLength_GJ = 0.00;
            m_dLength_IJ = 0.00;
            m_dRotationOffsetDegree = 0.00;
            m_dRotationOffsetRad = 0.00;
        }

        public double Width {
            get { return m_dBreite; }
            set { m_dBreite = value; }
        }

        public double Height {
            get { return m_dHöhe; }
            set { m_dHöhe = value; }
        }

        /// <summary>
        /// Setting this recomputes the radian field, so the pair stays consistent after XML loading
        /// or user input.
        /// </summary>
        public double RotationOffsetDegree {
            get {
                return m_dRotationOffsetDegree;
            }
            set {
                m_dRotationOffsetDegree = value;
                m_dRotationOffsetRad = aldenorGeo.Angle2Rad(m_dRotationOffsetDegree, eAldenorUnitAngle.Grad);
            }
        }

        public double Length_GI { get { return m_dLength_GI; } set { m_dLength_GI = value; } }
        public double Length_IJ { get { return m_dLength_IJ; } set { m_dLength_IJ = value; } }
        /// <summary>
        /// Excluded from XML, so after deserialization this length keeps the constructor value 0.
        /// </summary>
        [XmlIgnore()]
        public double Length_GJ { get { return m_dLength_GJ; } set { m_dLength_GJ = value; } }

        /// <summary>
        /// Builds a fresh instance and fills it through CopyTo, so the clone shares no reference
        /// with the source.
        /// </summary>
        public Cl_LoadingShovelDimensions Clone() {
            Cl_LoadingShovelDimensions clCloneItem = new Cl_LoadingShovelDimensions();
            this.CopyTo(clCloneItem);

            return clCloneItem;
        }


        /// <summary>
        /// Copies the raw fields, including both angle forms and the version, without going through
        /// the property setters.
        /// </summary>
        public void CopyTo(Cl_LoadingShovelDimensions clTargetDim) {

            clTargetDim.m_nVersion = m_nVersion;
            clTargetDim.m_dBreite = m_dBreite;
            clTargetDim.m_dHöhe = m_dHöhe;
            clTargetDim.m_dLength_GI = m_dLength_GI;
            clTargetDim.m_dLength_GJ = m_dLength_GJ;
            clTargetDim.m_dLength_IJ = m_dLength_IJ;
            clTargetDim.m_dRotationOffsetDegree = m_dRotationOffsetDegree;
            clTargetDim.m_dRotationOffsetRad = m_dRotationOffsetRad;

        }
    }

    /// <summary>
    /// Holds the bucket's computed positions. Position1 is the hinge at the boom end, Position2
    /// lies GI below it, and Position3/Position4 are the right/left tips. The _0 points are the
    /// same first two points in a frame with the hinge at the origin.
    /// </summary>
    public class CL_LoadingShovel {
        internal Point3D m_clPosition1;
        internal Point3D m_clPosition1_0;
        internal Point3D m_clPosition2;
        internal Point3D m_clPosition2_0;
        internal Point3D m_clPosition3;
        internal Point3D m_clPosition4;

        /// <summary>
        /// Measured bucket tilt as last passed to SetPosition, stored in both units.
        /// </summary>
        internal double m_dRotationMeasured_Degree;
        internal double m_dRotationMeasured_Rad;

        /// <summary>
        /// Measured tilt minus the dimension's rotation offset; this is the angle actually applied
        /// to the tips.
        /// </summary>
        internal double m_dRotation_NormNull_Degree;
        internal double m_dRotation_NormNull_Rad;

        internal Cl_LoadingShovelDimensions m_clDimensions = null;

        /// <summary>
        /// Which tip serves as the reference point. Both default to the right tip.
        /// </summary>
        eEquipmentReference m_eBucketReference = eEquipmentReference.Right;
        eEquipmentReference m_eBucketAutoReference = eEquipmentReference.Right;


        public CL_LoadingShovel() {
            m_dRotationMeasured_Degree = 0.00;
            m_dRotationMeasured_Rad = 0.00;

            m_clDimensions = new Cl_LoadingShovelDimensions();

            m_clPosition1 = new Point3D();
            m_clPosition1_0 = new Point3D();
            m_clPosition2 = new Point3D();
            m_clPosition2_0 = new Point3D();
            m_clPosition3 = new Point3D();
            m_clPosition4 = new Point3D();
        }

        public Cl_LoadingShovelDimensions Dimensions {
            get { return m_clDimensions; }
            set { m_clDimensions = value; }
        }

        [XmlIgnore()]
        public Point3D Position1 {
            get { return m_clPosition1; }
            set { m_clPosition1 = value; }
        }

        [XmlIgnore()]
        public Point3D Position2 {
            get { return m_clPosition2; }
            set { m_clPosition2 = value; }
        }

        [XmlIgnore()]
        public Point3D LoeffelSpitzeRechts {
            get { return m_clPosition3; }
            set { m_clPosition3 = value; }
        }

        [XmlIgnore()]
        public eEquipmentReference ReferencePointPosition {
            get { return m_eBucketReference; }
            set { m_eBucketReference = value; }
        }

        [XmlIgnore()]
        public eEquipmentReference AutoReferencePointPosition {
            get { return m_eBucketAutoReference; }
            set { m_eBucketAutoReference = value; }
        }

        /// <summary>
        /// Returns a new Point3D each time. Left and Right copy the tip via Set, and Middle takes
        /// the tips' midpoint. An unlisted enum value falls back to the right tip.
        /// </summary>
        public Point3D ActualReferencePoint {
            get {
                Point3D ptReferencePoint = new Point3D();
                switch (m_eBucketReference) {
                    case eEquipmentReference.Left:
                        ptReferencePoint.Set(m_clPosition4);
                        break;
                    case eEquipmentReference.Middle:
                        ptReferencePoint = m_clPosition3.MidPoint(m_clPosition4);
                        break;
                    case eEquipmentReference.Right:
                        ptReferencePoint.Set(m_clPosition3);
                        break;
                    default:
                        ptReferencePoint.Set(m_clPosition3);
                        break;
                }
                return ptReferencePoint;
            }
        }

        /// <summary>
        /// Midpoint of the two tips, independent of ReferencePointPosition.
        /// </summary>
        public Point3D ActualMidPoint {
            get {
                Point3D ptMidPoint = m_clPosition3.MidPoint(m_clPosition4);
                return ptMidPoint;
            }
        }


        [XmlIgnore()]
        public Point3D LoeffelSpitzeLinks {
            get { return m_clPosition4; }
            set { m_clPosition4 = value; }
        }

        [XmlIgnore()]
        public double LoeffelMeasuredAngleRad {
            get { return m_dRotationMeasured_Rad; }
        }


        /// <summary>
        /// Recomputes all positions from scratch in a fixed order: place in the boom frame, rotate
        /// about Y by the corrected tilt, then rotate about X by the upper carriage tilt. The order
        /// matters because the two rotations do not commute.
        /// </summary>
        internal void SetPosition(Cl_Boom clAusleger, double dOberwagenNeigung_Y, double _dLoeffelNeigungX, eAldenorUnitAngle _eUnitAngle) {
            // The raw input is stored as degrees first and converted back from radians only when
            // the input unit is not degrees, so the degree field always ends up in degrees.
            m_dRotationMeasured_Degree = _dLoeffelNeigungX;
            m_dRotationMeasured_Rad = aldenorGeo.Angle2Rad(_dLoeffelNeigungX, _eUnitAngle);
            if (_eUnitAngle != eAldenorUnitAngle.Grad) {
                m_dRotationMeasured_Degree = aldenorGeo.Rad2Angle(m_dRotationMeasured_Rad, eAldenorUnitAngle.Grad);
            }

            // Any exception, for example a null boom, is swallowed, which can leave the positions
            // partly updated from this call.
            try {
                this.m_clPosition1.Set(clAusleger.Position2);

                this.m_clPosition1_0.Set(0.00, 0.00, 0.00);


                this.m_clPosition2.Set(clAusleger.Position2);
                // The local frame puts the hinge at the origin, so the second point is just the GI
                // drop.
                this.m_clPosition2_0.Set(0.00, 0.00, 0 - m_clDimensions.m_dLength_GI);
                this.m_clPosition2.Z = this.m_clPosition2.Z - m_clDimensions.m_dLength_GI;

                // Tips sit IJ forward in X, half the width to either side in Y, and GI below the
                // hinge. Example: hinge (10,0,5), IJ 1.5, width 1, GI 2 gives right tip
                // (11.5,-0.5,3) and left tip (11.5,0.5,3).
                this.m_clPosition3.Set(clAusleger.Position2.X + m_clDimensions.Length_IJ, clAusleger.Position2.Y - m_clDimensions.m_dBreite * 0.5, clAusleger.Position2.Z - m_clDimensions.m_dLength_GI);
                this.m_clPosition4.Set(clAusleger.Position2.X + m_clDimensions.Length_IJ, clAusleger.Position2.Y + m_clDimensions.m_dBreite * 0.5, clAusleger.Position2.Z - m_clDimensions.m_dLength_GI);


                // Example: measured 30°, offset 10° gives a 20° rotation about the hinge.
                this.m_dRotation_NormNull_Degree = this.m_dRotationMeasured_Degree - this.Dimensions.m_dRotationOffsetDegree;
                this.m_dRotation_NormNull_Rad = aldenorGeo.Angle2Rad(this.m_dRotation_NormNull_Degree, eAldenorUnitAngle.Grad);

                double dRotation = this.m_dRotation_NormNull_Rad;
                // All three points rotate about the hinge, so Position1 itself never moves.
                this.m_clPosition2.Rotation_Y_Axis(this.m_clPosition1, dRotation);
                this.m_clPosition3.Rotation_Y_Axis(this.m_clPosition1, dRotation);
                this.m_clPosition4.Rotation_Y_Axis(this.m_clPosition1, dRotation);


                // The X-axis rotation is skipped at exactly zero tilt. The tilt is converted with
                // the same unit as the bucket angle.
                if (dOberwagenNeigung_Y != 0.00) {
                    double dGelenkWinkelRad = aldenorGeo.Angle2Rad(dOberwagenNeigung_Y, _eUnitAngle);

                    this.m_clPosition2.Rotation_X_Axis(this.m_clPosition1, dGelenkWinkelRad);
                    this.m_clPosition3.Rotation_X_Axis(this.m_clPosition1, dGelenkWinkelRad);
                    this.m_clPosition4.Rotation_X_Axis(this.m_clPosition1, dGelenkWinkelRad);
                }
            }
            catch {
            }
        }

    }


    /// <summary>
    /// Parameter fuer ausgewaehlte 3D-Linie
    /// </summary>
    public class CL_SelectedFigureParameter {
        public String m_csLayer;
        public Int32 m_nColorIndex;
        public double m_dPenWidth;
        public String m_csLineStyle;
        public double m_dLineScale;
        public Boolean m_bAutoHighlight;

        /// <summary>
        /// Defaults for drawing the highlighted copy: layer, colour index 4, zero pen width, solid
        /// line, scale 1, no auto highlight.
        /// </summary>
        public CL_SelectedFigureParameter() {
            m_csLayer = "OBMENO_Pilot_4";
            m_nColorIndex = 4;
            m_dPenWidth = 0.00;
            m_csLineStyle = "SOLID";
            m_dLineScale = 1.00;
            m_bAutoHighlight = false;
        }

        /// <summary>
        /// Strings are immutable, so copying the references gives an independent clone.
        /// </summary>
        public CL_SelectedFigureParameter Clone() {
            CL_SelectedFigureParameter clClone = new CL_SelectedFigureParameter();
            clClone.m_csLayer = m_csLayer;
            clClone.m_nColorIndex = m_nColorIndex;
            clClone.m_dPenWidth = m_dPenWidth;
            clClone.m_csLineStyle = m_csLineStyle;
            clClone.m_dLineScale = m_dLineScale;
            clClone.m_bAutoHighlight = m_bAutoHighlight;

            return clClone;
        }

        public void CopyTo(CL_SelectedFigureParameter clTargetItem) {
            clTargetItem.m_csLayer = m_csLayer;
            clTargetItem.m_nColorIndex = m_nColorIndex;
            clTargetItem.m_dPenWidth = m_dPenWidth;
            clTargetItem.m_csLineStyle = m_csLineStyle;
            clTargetItem.m_dLineScale = m_dLineScale;
            clTargetItem.m_bAutoHighlight = m_bAutoHighlight;
        }
    }


    /// <summary>
    /// ausgewaehlte 3D-Figur
    /// </summary>
    internal abstract class CL_SelectedFigure {
        /// <summary>
        /// Base for a picked figure. It holds the document plus handles of two entities it draws
        /// itself: the copy of the picked figure and an optional offset copy. The offset parameter
        /// is its own copy, filled from callers by CopyTo_ExecptPolyline.
        /// </summary>
        internal eSelectedFigure m_eType;
        internal VectorDraw.Professional.vdObjects.vdDocument m_vdDocument = null;
        internal vdHandle m_vdHndlSelectedFigure = null;
        internal vdHandle m_vdHndlOffsetFigure = null;
        internal CL_aldenorPolyOffsetParameter m_clOffsetParameter = null;
        /// <summary>
        /// Layer for the rubber band line created by DrawRubberband.
        /// </summary>
        internal String m_csLayerOfRubberband = "OBMENO_Pilot_RubberBand";

        internal CL_SelectedFigure() {
            m_eType = eSelectedFigure.Unknown;
        }

        /// <summary>
        /// Deletes only the entities this object created; the figure originally picked in the
        /// drawing is not touched. The handles are nulled so a second call does nothing.
        /// </summary>
        internal virtual void ClearSelectedFigure() {
            if (m_vdHndlSelectedFigure != null) {
                aldenor.VDRAW.CL_aldenorVDRAW.DeleteEntitiy(m_vdDocument, m_vdHndlSelectedFigure);
                m_vdHndlSelectedFigure = null;
            }

            if (m_vdHndlOffsetFigure != null) {
                aldenor.VDRAW.CL_aldenorVDRAW.DeleteEntitiy(m_vdDocument, m_vdHndlOffsetFigure);
                m_vdHndlOffsetFigure = null;
            }
        }

        /// <summary>
        /// The base does nothing; CL_SelectedLine redraws the offset copy on the other side.
        /// </summary>
        internal virtual void ChangeSideOfSelectedFigure(CL_aldenorPolyOffsetParameter clOffsetParameter, Boolean bDGM_On) {

        }

        /// <summary>
        /// The base only takes over the new offset values, keeping its own polyline reference.
        /// </summary>
        internal virtual void ChangeOffsetOfSelectedFigure(CL_aldenorPolyOffsetParameter clOffsetParameter, Boolean bDGM_On, eView eAktView) {
            clOffsetParameter.CopyTo_ExecptPolyline(m_clOffsetParameter);
        }


        internal abstract Double DeltaHeightToSelectedFigure(Point3D clAktPoint, double dVerticalOffset);
        internal abstract double DistanceToSelectedFigure(Point3D clRefPunkt, ref Point3D clLotPunkt);
        internal abstract double DistanceToSelectedFigure(double dRotation, Point3D clRefPunkt, ref Point3D clLotPunkt);


        /// <summary>
        /// Null handle is a no-op. Otherwise the entity is deleted, the caller's handle cleared
        /// through ref, and the view redrawn.
        /// </summary>
        public void DeleteRubberband(ref vdHandle vdHndlRubberband) {
            if (vdHndlRubberband != null) {
                aldenor.VDRAW.CL_aldenorVDRAW.DeleteEntitiy(m_vdDocument, vdHndlRubberband);
                vdHndlRubberband = null;
                m_vdDocument.Redraw(true);
            }
        }

        internal abstract void DrawRubberband(Point3D clRefPoint, ref vdHandle vdHndlRubberband);


        /// <summary>
        /// A null handle or a handle that does not resolve to a vdFigure leaves the drawing
        /// unchanged.
        /// </summary>
        internal static void SetVisibilityOfFigure(VectorDraw.Professional.vdObjects.vdDocument clVdDocument, vdHandle clVdHndl, Boolean bVisible) {
            if (clVdHndl == null) return;

            vdFigure vdFig = (vdFigure)clVdDocument.FindFromHandle(clVdHndl, typeof(vdFigure));
            if (vdFig != null) {
                vdFig.visibility = bVisible ? vdFigure.VisibilityEnum.visVisible : vdFigure.VisibilityEnum.visInVisible;
            }
        }
    }


    /// <summary>
    /// ausgewaehlte Linie
    /// </summary>
    internal class CL_SelectedLine : CL_SelectedFigure {

        /// <summary>
        /// The picked line's vertices, and the vertices of the offset copy when one was drawn.
        /// Measurements prefer the offset polyline whenever it is non-null.
        /// </summary>
        internal PolyLine3D m_clSelectedPolyLine = null;
        internal PolyLine3D m_clSelectedPolyLineWithOffset = null;


        internal CL_SelectedLine() {
            m_eType = eSelectedFigure.Line;
        }


        /// <summary>
        /// Also clears the polyline stored in the offset parameter. This needs m_clOffsetParameter
        /// to be set, which Create does.
        /// </summary>
        internal override void ClearSelectedFigure() {
            base.ClearSelectedFigure();

            this.m_clSelectedPolyLine = null;

            this.m_clOffsetParameter.m_clPoly = null;
            this.m_clSelectedPolyLineWithOffset = null;
        }


        /// <summary>
        /// Returns null if the handle does not resolve to a 3D line object. The original figure is
        /// unhighlighted before that check, so the check does not undo it.
        /// </summary>
        internal static CL_SelectedLine Create(VectorDraw.Professional.vdObjects.vdDocument clVdDocument, vdHandle vdHndlSelectedFigure, CL_SelectedFigureParameter clSelFigParameter,
                                                  CL_aldenorPolyOffsetParameter clOffsetParameter) {
            vdFigure vdSelectedFig = (vdFigure)clVdDocument.FindFromHandle(vdHndlSelectedFigure, typeof(vdFigure));
            if (vdSelectedFig != null) {
                vdSelectedFig.HighLight = false;
            }

            if (CL_aldenorVDRAW.Is3DLineObject(vdSelectedFig) == false)
                return null;

            // The offset parameter is cloned so later changes by the caller do not reach this
            // selection until copied in explicitly.
            CL_SelectedLine clNew = new CL_SelectedLine() {
                m_vdDocument = clVdDocument,
                m_clOffsetParameter = clOffsetParameter.Clone()
            };


            clNew.m_clSelectedPolyLine = null;
            clNew.m_clSelectedPolyLine = CL_aldenorVDRAW.GetPolyVekFromEntity(vdSelectedFig, true);
            // The offset parameter carries the polyline that the offset functions work on.
            clNew.m_clOffsetParameter.m_clPoly = clNew.m_clSelectedPolyLine;

            // The picked line is redrawn as a new entity on the selection layer with the
            // configured pen; this copy is what ClearSelectedFigure deletes.
            clNew.m_vdHndlSelectedFigure = CL_obmenoVDRAW.CopyPoly3D(clNew.m_vdDocument, clNew.m_clSelectedPolyLine, clSelFigParameter.m_csLayer,
                                                                                    clSelFigParameter.m_dPenWidth, clSelFigParameter.m_csLineStyle, clSelFigParameter.m_dLineScale,
                                                                                    clSelFigParameter.m_nColorIndex);

            if (clNew.m_vdHndlSelectedFigure != null)
                aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntity(clVdDocument, clNew.m_vdHndlSelectedFigure, clSelFigParameter.m_bAutoHighlight);

            // An offset copy is created only when a horizontal or vertical distance is non-zero.
            // With both zero, measurements use the picked line itself.
            if (clNew.m_clOffsetParameter.m_dHorizDist != 0.00 || clNew.m_clOffsetParameter.m_dVertDist != 0.00) {
                clNew.m_vdHndlOffsetFigure = CL_obmenoVDRAW.CreatePoly3DOffset(clNew.m_vdDocument, clNew.m_clOffsetParameter, ref clNew.m_clSelectedPolyLineWithOffset);
            }



            return clNew;
        }


        /// <summary>
        /// Takes over the new side, then rebuilds the offset copy. With DGM on only the horizontal
        /// distance is used: the vertical distance is set to 0 for the call and restored
        /// afterwards, so the stored parameter keeps its value.
        /// </summary>
        internal override void ChangeSideOfSelectedFigure(CL_aldenorPolyOffsetParameter clOffsetParameter, Boolean bDGM_On) {
            clOffsetParameter.CopyTo_ExecptPolyline(m_clOffsetParameter);
            // When no offset copy is shown there is nothing to flip; this exit skips the copy back
            // to the caller's parameter.
            if (m_vdHndlOffsetFigure == null)
                return;

            aldenor.VDRAW.CL_aldenorVDRAW.DeleteEntitiy(m_vdDocument, m_vdHndlOffsetFigure);
            m_vdHndlOffsetFigure = null;
            m_clSelectedPolyLineWithOffset = null;

            // Once deleted, the offset copy is not rebuilt without a polyline to offset from.
            if ((m_clOffsetParameter == null) || (m_clOffsetParameter.m_clPoly == null))
                return;

            if (bDGM_On == true) {
                if (m_clOffsetParameter.m_dHorizDist != 0.00) {
                    Double dVertAkt = m_clOffsetParameter.m_dVertDist;
                    m_clOffsetParameter.m_dVertDist = 0.00;
                    m_vdHndlOffsetFigure = CL_obmenoVDRAW.ChangeSidePoly3DOffset(m_vdDocument, m_clOffsetParameter, ref m_clSelectedPolyLineWithOffset);
                    m_clOffsetParameter.m_dVertDist = dVertAkt;

                }
            } else {
                if (m_clOffsetParameter.m_dHorizDist != 0.00 || m_clOffsetParameter.m_dVertDist != 0.00)
                    m_vdHndlOffsetFigure = CL_obmenoVDRAW.ChangeSidePoly3DOffset(m_vdDocument, m_clOffsetParameter, ref m_clSelectedPolyLineWithOffset);
            }
            // the caller's parameter takes the new side, so that it is copied back on the next switch
            m_clOffsetParameter.CopyTo_ExecptPolyline(clOffsetParameter);
        }


        /// <summary>
        /// Same rebuild as the side change but creates a fresh offset. With
        /// bOnlyHorizontalDisplacement the vertical distance is zeroed only for the call, and
        /// nothing is drawn when the horizontal distance is 0.
        /// </summary>
        internal override void ChangeOffsetOfSelectedFigure(CL_aldenorPolyOffsetParameter clOffsetParameter, Boolean bOnlyHorizontalDisplacement, eView eAktView) {
            clOffsetParameter.CopyTo_ExecptPolyline(m_clOffsetParameter);

            if (m_vdHndlOffsetFigure != null) {
                aldenor.VDRAW.CL_aldenorVDRAW.DeleteEntitiy(m_vdDocument, m_vdHndlOffsetFigure);
                m_vdHndlOffsetFigure = null;
                m_clSelectedPolyLineWithOffset = null;
            }
            if (m_clOffsetParameter.m_clPoly == null)
                return;

            // Example: horizontal 0, vertical 0.5 with the flag set draws no offset copy, so
            // measurements fall back to the picked line.
            if (bOnlyHorizontalDisplacement == true) {
                if (m_clOffsetParameter.m_dHorizDist != 0.00) {
                    Double dVertAkt = m_clOffsetParameter.m_dVertDist;
                    m_clOffsetParameter.m_dVertDist = 0.00;
                    m_vdHndlOffsetFigure = CL_obmenoVDRAW.CreatePoly3DOffset(m_vdDocument, m_clOffsetParameter, ref m_clSelectedPolyLineWithOffset);
                    m_clOffsetParameter.m_dVertDist = dVertAkt;
                }
            } else {
                if (m_clOffsetParameter.m_dHorizDist != 0.00 || m_clOffsetParameter.m_dVertDist != 0.00)
                    m_vdHndlOffsetFigure = CL_obmenoVDRAW.CreatePoly3DOffset(m_vdDocument, m_clOffsetParameter, ref m_clSelectedPolyLineWithOffset);
            }
        }



        /// <summary>
        /// NaN when no line is selected or no foot point is found in plan; callers must check for
        /// NaN.
        /// </summary>
        internal override Double DeltaHeightToSelectedFigure(Point3D clAktPoint, double dVerticalOffset) {
            if (m_clSelectedPolyLine == null)
                return double.NaN;

            PolyLine3D clSelPolyLine = m_clSelectedPolyLine;
            if (m_clSelectedPolyLineWithOffset != null)
                clSelPolyLine = m_clSelectedPolyLineWithOffset;

            Point3D ptVek = new Point3D(clAktPoint);
            Point3D ptLot = CL_BaseUnit.LotPunkt2D_EX(ptVek, clSelPolyLine);

            if (ptLot == null)
                return double.NaN;

            // Positive means the point lies above the line at its plan foot point. Example: point
            // Z 105.3, foot Z 104.8 gives 0.5.
            Double dHoeheZuSelektierterLinie = clAktPoint.Z - ptLot.Z;

            return dHoeheZuSelektierterLinie;
        }


        /// <summary>
        /// Unsigned plan distance from the reference point to its foot point on the active
        /// polyline. The foot point is returned through clLotPunkt, which is null together with a
        /// NaN result.
        /// </summary>
        internal override double DistanceToSelectedFigure(Point3D clRefPunkt, ref Point3D clLotPunkt) {
            if (m_clSelectedPolyLine == null)
                return double.NaN;

            PolyLine3D clSelPolyLine = m_clSelectedPolyLine;
            if (m_clSelectedPolyLineWithOffset != null)
                clSelPolyLine = m_clSelectedPolyLineWithOffset;

            clLotPunkt = CL_BaseUnit.LotPunkt2D_EX(clRefPunkt, clSelPolyLine);
            if (clLotPunkt == null)
                return double.NaN;

            double dDistance = clRefPunkt.Distance2D(clLotPunkt);
            return dDistance;
        }

        /// <summary>
        /// Same plan distance, but signed by comparing the travel heading dRotation (degrees) with
        /// the bearing from the reference point to its foot point.
        /// </summary>
        internal override double DistanceToSelectedFigure(double dRotation, Point3D clRefPunkt, ref Point3D clLotPunkt) {
            if (m_clSelectedPolyLine == null)
                return double.NaN;

            PolyLine3D clSelPolyLine = m_clSelectedPolyLine;
            if (m_clSelectedPolyLineWithOffset != null)
                clSelPolyLine = m_clSelectedPolyLineWithOffset;

            clLotPunkt = CL_BaseUnit.LotPunkt2D_EX(clRefPunkt, clSelPolyLine);
            if (clLotPunkt == null)
                return double.NaN;

            double dDistance = clRefPunkt.Distance2D(clLotPunkt);

            // Degrees to gon: 360° is 400 gon, so 90° becomes 100.
            double drichtungswinkel_gon_AktFahrt = dRotation / 360 * 400;
            // Together with the loops, this maps g to 100 - g modulo 400. Example: 0° gives 500,
            // normalized to 100; 90° gives 100 gon, then 400, normalized to 0.
            drichtungswinkel_gon_AktFahrt = 400 - (drichtungswinkel_gon_AktFahrt - 100);

            // Each loop steps by a full circle until the value lies in [0, 400).
            while (drichtungswinkel_gon_AktFahrt >= 400)
                drichtungswinkel_gon_AktFahrt = drichtungswinkel_gon_AktFahrt - 400.00;

            while (drichtungswinkel_gon_AktFahrt < 0)
                drichtungswinkel_gon_AktFahrt = drichtungswinkel_gon_AktFahrt + 400.00;

            // Both angles are in gon here; the distance takes the sign of the difference returned
            // by DiffRichtungswinkel.
            double drichtungswinkel_gon_RefPunktZumLot = aldenorGeo.Richtungswinkel(clRefPunkt, clLotPunkt);
            double ddrichtungswinkelDiff = aldenorGeo.DiffRichtungswinkel(drichtungswinkel_gon_AktFahrt, drichtungswinkel_gon_RefPunktZumLot);

            if (ddrichtungswinkelDiff < 0)
                dDistance = -dDistance;

            return dDistance;
        }


        /// <summary>
        /// Draws or moves a line from the reference point to its foot point on the active polyline.
        /// Nothing happens at all when no line is selected, and the existing rubber band is left as
        /// it is.
        /// </summary>
        internal override void DrawRubberband(Point3D clRefPoint, ref vdHandle vdHndlRubberband) {
            System.Drawing.Color clrSel = System.Drawing.Color.Red;
            if (m_clSelectedPolyLine != null) {
                PolyLine3D clSelPolyLine = m_clSelectedPolyLine;
                // Red for the picked line; with an offset copy the colour follows the offset
                // parameter's colour index.
                if (m_clSelectedPolyLineWithOffset != null) {
                    clSelPolyLine = m_clSelectedPolyLineWithOffset;
                    clrSel = CL_aldenorVDRAW.ColorIndexToSysColor(m_vdDocument, m_clOffsetParameter.m_nColorIndex);
                }

                Point3D ptVek = new Point3D(clRefPoint);
                Point3D ptLot = CL_BaseUnit.LotPunkt2D_EX(ptVek, clSelPolyLine);

                if (ptLot != null) {
                    // An existing rubber band is moved in place rather than recreated. If the
                    // handle no longer resolves to a vdLine, nothing is updated and the handle is
                    // kept.
                    if (vdHndlRubberband != null) {
                        vdLine rubberLine = (vdLine)m_vdDocument.FindFromHandle(vdHndlRubberband, typeof(vdLine));
                        if (rubberLine != null) {
                            rubberLine.StartPoint.SetValue(clRefPoint.X, clRefPoint.Y, clRefPoint.Z);
                            rubberLine.EndPoint.SetValue(ptLot.X, ptLot.Y, ptLot.Z);
                            rubberLine.PenColor.SystemColor = clrSel;
                            rubberLine.Update();
                            rubberLine.Invalidate();
                        }
                    } else
                        vdHndlRubberband = CL_aldenorVDRAW.CreateLine(m_vdDocument, ptVek, ptLot, m_csLayerOfRubberband, clrSel, null);
                    // Redraws after either an update or a creation.
                    m_vdDocument.Redraw(false);
                } else {
                    // Without a foot point the rubber band is removed and the caller's handle
                    // cleared.
                    DeleteRubberband(ref vdHndlRubberband);
                }
            }

        }

    }
}
