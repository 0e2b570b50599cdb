/*
 * Defines the equipment models behind a VectorDraw drawing, using aldenor geometry types for
 * points and matrices. Cl_EquipmentBase keeps four 3D points and a reference-point choice, and
 * derives from the right and left points (m_clPosition3 and m_clPosition4) a reference point,
 * their midpoint and the inclination between them. Cl_EquipmentBase_QuickHitch_TiltRotator adds
 * paired degree and radian angle fields, quick hitch and tiltrotator helpers, tilt sensor
 * calibration and empty virtual hooks that derived equipment overrides for updating and deleting
 * its drawing. Cl_FreeEquipmentDimensions is a separate settings object. Its setters keep the
 * tilting, quick hitch and tiltrotator flags consistent, and Clone and CopyTo duplicate it field
 * by field.
 */
using aldenor.GEO;
using aldenor.Matrix;
using System;
using System.Drawing;
using VectorDraw.Geometry;
using VectorDraw.Professional.ActionCollection;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using System.Xml.Serialization;

namespace talreLia
{
    // ****************************
    // BASE CLASS
    // ****************************
    public class Cl_EquipmentBase
    {
        // --------------------------------
        // internal fields
        // --------------------------------    
        internal eEquipmentType m_eEquipmentType;
        // Container, um die eigentliche Zeichnung der Ausrüstung zu enthalten
        internal VectorDraw.Professional.vdObjects.vdHandle m_vdHDL_Equipment0 = null;

        // Zeichnungsobjekte und Anzeigeparameter der Ausrüstung
        internal VectorDraw.Professional.vdCollections.vdEntities m_vdEnts_Equipment0 = null;
        /// <summary>
        /// A second entity collection next to m_vdEnts_Equipment0. Nothing in this class reads or
        /// writes either collection after initialising them to null.
        /// </summary>
        internal VectorDraw.Professional.vdCollections.vdEntities m_vdEnts_Equipment1 = null;
        // Zeichnung für temporäre Darstellung der Ausrüstung während der Berechnung
        internal VectorDraw.Professional.vdObjects.vdDocument m_vdDocument = null;
        /// <summary>
        /// Position1/Position2 and their _0 counterparts are only stored here. Every calculation in
        /// this class uses m_clPosition3 (right reference point) and m_clPosition4 (left reference
        /// point).
        /// </summary>
        internal aldenor.GEO.Point3D m_clPosition1;
        internal aldenor.GEO.Point3D m_clPosition2;
        internal aldenor.GEO.Point3D m_clPosition1_0;
        internal aldenor.GEO.Point3D m_clPosition2_0;
        internal aldenor.GEO.Point3D m_clPosition3;
        internal aldenor.GEO.Point3D m_clPosition4;
        /// <summary>
        /// Both reference selectors start at Right, so a new instance reports the right point until
        /// a caller chooses otherwise.
        /// </summary>
        private eEquipmentReference m_eEquipmentReference = eEquipmentReference.Right;
        private eEquipmentReference m_eEquipmentAutoReference = eEquipmentReference.Right;

        // ----------------------
        // Constructor
        // ----------------------
        public Cl_EquipmentBase()
            : base()
        {
            // Every point is allocated up front, so MidPoint, Distance3D and Set in the members
            // below never run on a null field of a freshly built object.
            m_eEquipmentType = eEquipmentType.Bucket;
            m_clPosition1 = new aldenor.GEO.Point3D();
            m_clPosition2 = new aldenor.GEO.Point3D();
            m_clPosition1_0 = new aldenor.GEO.Point3D();
            m_clPosition2_0 = new aldenor.GEO.Point3D();
            m_clPosition3 = new aldenor.GEO.Point3D();
            m_clPosition4 = new aldenor.GEO.Point3D();
        }
        // 
        // internal - public ------------
        // 
        public eEquipmentType EquipmentType
        {
            get
            {
                return m_eEquipmentType;
            }
            set
            {
                m_eEquipmentType = value;
            }
        }
        // *********************************************
        // Virtual properties
        // *********************************************
        public virtual bool IsTilting
        {
            // Base equipment is never tilting. Because ActualReferencePoint's default branch
            // checks this flag, a plain Cl_EquipmentBase in that branch always resolves to the
            // right point, whatever AutoReferencePointPosition holds.
            get
            {
                return false;
            }
        }

        public virtual bool WithQuickHitch
        {
            // Base answer is false, as are the other capability flags here, so only subclasses
            // that override these properties report a quick hitch or tiltrotator.
            get
            {
                return false;
            }
        }
        public virtual bool WithTiltrotator
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The position properties are excluded from XmlSerializer output. After deserialisation
        /// they hold only what the constructor allocated until the points are set again.
        /// </summary>
        [XmlIgnore]
        public aldenor.GEO.Point3D Position1
        {
            get
            {
                return m_clPosition1;
            }
            set
            {
                m_clPosition1 = value;
            }
        }
        [XmlIgnore]
        public aldenor.GEO.Point3D Position2
        {
            get
            {
                return m_clPosition2;
            }
            set
            {
                m_clPosition2 = value;
            }
        }

        [XmlIgnore]
        public aldenor.GEO.Point3D ReferencepointRight
        {
            get
            {
                return m_clPosition3;
            }
            set
            {
                m_clPosition3 = value;
            }
        }
        [XmlIgnore]
        public aldenor.GEO.Point3D ReferencepointLeft
        {
            get
            {
                return m_clPosition4;
            }
            set
            {
                m_clPosition4 = value;
            }
        }

        /// <summary>
        /// Selects the branch ActualReferencePoint takes. The auto value below is read only in that
        /// property's default branch, and only when IsTilting is true.
        /// </summary>
        [XmlIgnore]
        public eEquipmentReference ReferencePointPosition
        {
            get
            {
                return m_eEquipmentReference;
            }
            set
            {
                m_eEquipmentReference = value;
            }
        }

        [XmlIgnore]
        public eEquipmentReference AutoReferencePointPosition
        {
            get
            {
                return m_eEquipmentAutoReference;
            }
            set
            {
                m_eEquipmentAutoReference = value;
            }
        }

        // --------------------------------------
        // Current Referencepoint
        // --------------------------------------
        public aldenor.GEO.Point3D ActualReferencePoint
        {
            get
            {
                aldenor.GEO.Point3D clReferencePoint = new aldenor.GEO.Point3D();
                // Right maps to m_clPosition3 and Left to m_clPosition4. Auto on tilting equipment
                // follows AutoReferencePointPosition; any other value falls back to the right point.
                // A fresh Point3D is returned each call, so callers get their own instance instead
                // of the stored field.
                switch (m_eEquipmentReference)
                {
                    case eEquipmentReference.Left:
                        clReferencePoint.Set(m_clPosition4);
                        break;
                    case eEquipmentReference.Middle:
                        // The Middle case replaces the freshly allocated point with the result of
                        // MidPoint instead of copying into it.
                        clReferencePoint = m_clPosition3.MidPoint(m_clPosition4);
                        break;
                    case eEquipmentReference.Right:
                        clReferencePoint.Set(m_clPosition3);
                        break;
                    default:
                        if (IsTilting && m_eEquipmentAutoReference == eEquipmentReference.Left)
                            clReferencePoint.Set(m_clPosition4);
                        else if (IsTilting && m_eEquipmentAutoReference == eEquipmentReference.Middle)
                            clReferencePoint = m_clPosition3.MidPoint(m_clPosition4);
                        else
                            clReferencePoint.Set(m_clPosition3);
                        break;
                }
                return clReferencePoint;
            }
        }
        // --------------------------------------
        // Current Midpoint
        // --------------------------------------
        public aldenor.GEO.Point3D ActualMidPoint
        {
            get
            {
                // Always the midpoint of the right and left points, independent of
                // ReferencePointPosition. It equals ActualReferencePoint only when Middle is
                // selected.
                aldenor.GEO.Point3D clMidPoint = m_clPosition3.MidPoint(m_clPosition4);
                return clMidPoint;
            }
        }
        // -------------------------
        // Current Inclination
        // -------------------------
        public double ActualInclination(aldenor.GEO.eAldenorUnitAngle eUnitAngle)
        {
            // Inclination is the angle whose sine is the height difference over the 3D distance.
            // Example: right point at z = 1, left at z = 0, distance 2 gives asin(0.5), about
            // 0.5236 rad (30 degrees).
            double dDistance = m_clPosition4.Distance3D(m_clPosition3);
            // Coincident points would give 0/0 and a NaN from Math.Asin, so a zero distance
            // reports a level position instead.
            if (dDistance == 0.0)
            {
                return 0.0;
            }
            // Positive when the right point is higher than the left. Since the height difference
            // never exceeds the 3D distance, the radian result stays within -π/2 to π/2.
            double dZOffset = m_clPosition3.Z - m_clPosition4.Z;
            double dAngleRad = Math.Asin(dZOffset / dDistance);
            if (eUnitAngle == eAldenorUnitAngle.Radiant)
            {
                return dAngleRad;
            }
            // Units other than radians are converted by aldenorGeo.Rad2Angle.
            return aldenorGeo.Rad2Angle(dAngleRad, eUnitAngle);
        }
        // -----------------------------------------
        // Internal Functions
        // -----------------------------------------
        internal double CheckAngleDegree(double dAngleToCheck)
        { 
            	// Normalises an angle in degrees into the range [0, 360) by whole turns. Example:
            	// 725 becomes 365, then 5; -30 becomes 330. Values already in range return
            	// unchanged.
            	double dRetAngle = dAngleToCheck;
                while (dRetAngle >= 360.0)
                {
                    dRetAngle = dRetAngle - 360.0;
                }
                while (dRetAngle < 0.0)
                {
                    dRetAngle = dRetAngle + 360.0;
                }
                return dRetAngle;
        }        
        // -----------------------------------------
        // Rotation 2P Achse
        // -----------------------------------------
        internal void Rotation_2P_Achse(aldenor.GEO.Point3D clPoint, aldenor.GEO.Point3D clStartPunkt, aldenor.GEO.Point3D clEndPunkt, double dRotation_Rad)
        {

            // ----------------------------------------------------
            // Winkel um die der Drehpunkt im folgenden 
            // gedreht wird, um in eine waagerechte Lage zu kommen
            // ----------------------------------------------------
            double dAngle = dRotation_Rad;

            // -----------------------------------------------------------
            // Matrix, um den Drehpunkt in eine waagerechte Lage zu drehen
            // -----------------------------------------------------------
            CL_aldenorMatrix clMat1 = CL_aldenorMatrix.RotationLine_3D(clStartPunkt, clEndPunkt, dAngle);
            // -------------------------------
            // Gedrehter Punkt
            // -------------------------------
            aldenor.GEO.Point3D clPoint_Ret = clMat1.Multiply(clPoint);

            // The rotated result is written back into clPoint, so the caller's point object is
            // changed in place and nothing is returned. The axis runs through clStartPunkt and
            // clEndPunkt.
            clPoint.Set(clPoint_Ret);
        }
    }   // end of Class Cl_EquipmentBase

    //***********************************
    // Base class Bucket, Quickhitch, Tiltrotator
    //***********************************
    public class Cl_EquipmentBase_QuickHitch_TiltRotator : Cl_EquipmentBase
    {
        // --------------------------------
        // internal fields
        // --------------------------------
        internal double m_dTiltRotation_Degree;
        /// <summary>
        /// Angles are kept as degree/radian pairs. No shown code keeps a pair in step, so any
        /// writer of one member of a pair must update the other.
        /// </summary>
        internal double m_dTiltRotation_Rad;
        internal double m_dEquipmentMeasured_X_Degree;
        internal double m_dEquipmentMeasured_X_Rad;
        internal double m_dEquipmentMeasured_Y_Degree;
        internal double m_dEquipmentMeasured_Y_Rad;
        internal double m_dNeigung_Y_NormNull_Degree;
        internal double m_dNeigung_Y_NormNull_Rad;
        internal double m_dNormalizedRotationPos1_Rad;
        internal double m_dNormalizedRotationPos1_Degree;
        internal double m_dRotationNeigungLast_Degree;
        internal double m_dNormalizedRotationPos1_RadLast;
        internal double m_dNormalizedRotationPos1_DegreeLast;
        /// <summary>
        /// Colour, transparency, view and view status match the parameters of Update. The base
        /// Update is empty and stores none of them.
        /// </summary>
        internal System.Drawing.Color m_clEquipmentCurrentColor;
        internal int m_nTransparency;
        internal eView m_eAktView;
        internal CL_ViewStatus m_clViewStatus;

        // Hilfsklassen
        internal Cl_QuickHitch m_clQuickHitch = new Cl_QuickHitch();
        /// <summary>
        /// Both helpers are created with the object, so derived classes can use them without a null
        /// check.
        /// </summary>
        internal Cl_TiltRotator m_clTiltRotator = new Cl_TiltRotator();
        /// <summary>
        /// Starts true. The flag is exposed through TiltNormalizeNull.
        /// </summary>
        internal bool m_bTiltNormalizeNull = true;

        // Kalibrierdaten der Neigungs-Sensoren
        internal Cl_AngleCalibrationContainer m_clTiltCalibration = null;

        // *************************************
        // Tiltrotator Blockverweise 
        // *************************************
        internal string m_csBlockTiltRotator1 = string.Empty;
        internal string m_csBlockTiltRotator2 = string.Empty;

        /// <summary>
        /// Default layer name, used as given.
        /// </summary>
        internal string m_csLayerExcavator = "OBMENO_Pilot_1";

        //*********************************************
        // Constructor
        //*********************************************
        public Cl_EquipmentBase_QuickHitch_TiltRotator()
            : base()
        {
            this.m_dEquipmentMeasured_Y_Degree = 0.0;
            this.m_dEquipmentMeasured_Y_Rad = 0.0;
            this.m_dEquipmentMeasured_X_Degree = 0.0;
            this.m_dEquipmentMeasured_X_Rad = 0.0;
            this.m_dNeigung_Y_NormNull_Degree = 0.0;
            this.m_dNeigung_Y_NormNull_Rad = 0.0;
            this.m_dNormalizedRotationPos1_Rad = 0.0;
            this.m_dNormalizedRotationPos1_Degree = 0.0;
            this.m_dRotationNeigungLast_Degree = 0.0;
            this.m_dTiltRotation_Degree = 0.0;
            this.m_dTiltRotation_Rad = 0.0;
            // The calibration container is created eagerly with constructor argument true. The
            // TiltCalibration setter also forces IsTiltBucketSensor on any replacement container.
            this.m_clTiltCalibration = new Cl_AngleCalibrationContainer(true);
        }
        // -----------------------------------------
        // Public properties
        // -----------------------------------------
        public Cl_AngleCalibrationContainer TiltCalibration
        {
            get
            {
                return m_clTiltCalibration;
            }
            set
            {
                m_clTiltCalibration = value;
                // The flag is set on the new container after the field is assigned. A null value
                // therefore leaves the field null and throws at this line.
                m_clTiltCalibration.IsTiltBucketSensor = true;
            }
        }
        public bool TiltNormalizeNull
        {
            get
            {
                return m_bTiltNormalizeNull;
            }
            set
            {
                m_bTiltNormalizeNull = value;
            }
        }
        // -----------------------------------------
        // Virtual Function Update
        // -----------------------------------------
        internal virtual void Update(System.Drawing.Color clBucketCurrentColor, int nTransparency, eView eAktView, CL_ViewStatus clViewStatus)
        {

        }
        /// <summary>
        /// Base implementation does nothing. Derived equipment that creates drawing entities
        /// overrides these hooks to remove them.
        /// </summary>
        internal virtual void Delete_DrawingItems()
        {

        }
        internal virtual void Delete_Me()
        {

        }

    }    // end of Cl_EquipmentBase_QuickHitch_TiltRotator

    //*********************************
    // FreeEquipmentDimensions
    //*********************************
    public class Cl_FreeEquipmentDimensions
    {
        // --------------------------------
        // internal fields
        // --------------------------------
        internal eEquipmentType m_eEquipmentType;

        internal bool m_bIsTilting;
        internal bool m_bDistinctSensorX;
        internal bool m_bWithQuickHitch;
        internal bool m_bWithTiltrotator;
        internal double m_dWidth;
        internal double m_dLength;
        internal double m_dHight;
        internal double m_dDist_GG2;
        internal aldenor.GEO.Point3D m_clDrawingOffset;
        internal double m_dInclinationOffset_Degree;
        internal double m_dInclinationOffset_Rad;
        internal int m_nVersion = 0;

        public Cl_FreeEquipmentDimensions()
            : base()
        {
            // Defaults: a Cube, 1 x 1 x 1, quick hitch and distinct X sensor on, no tilting and no
            // tiltrotator.
            m_eEquipmentType = eEquipmentType.Cube;

            m_bIsTilting = false;
            m_bWithQuickHitch = true;
            m_bWithTiltrotator = false;
            m_bDistinctSensorX = true;

            m_dWidth = 1.0;
            m_dLength = 1.0;
            m_dHight = 1.0;
            m_dDist_GG2 = 0.0;
            m_clDrawingOffset = new aldenor.GEO.Point3D();
            m_dInclinationOffset_Degree = 0.0;
            m_dInclinationOffset_Rad = 0.0;
        }
        public eEquipmentType EquipmentType
        {
            get
            {
                return m_eEquipmentType;
            }
            set
            {
                m_eEquipmentType = value;
            }
        }

        public bool IsTilting
        {
            get
            {
                return m_bIsTilting;
            }
            set
            {
                // A tiltrotator excludes a tilting bucket. With WithTiltrotator already true,
                // setting IsTilting = true still leaves it false.
                m_bIsTilting = value;
                // ------------------------------------------------------
                // Wenn TiltRotator verbaut ist, nicht TiltBucket
                // ------------------------------------------------------
                if (m_bWithTiltrotator)
                    m_bIsTilting = false;
            }
        }
        public bool WithQuickHitch
        {
            get
            {
                return m_bWithQuickHitch;
            }
            set
            {
                m_bWithQuickHitch = true;
                DistinctSensorX = true;
            }
        }
        public bool WithTiltrotator
        {
            get
            {
                return m_bWithTiltrotator;
            }
            set
            {
                m_bWithTiltrotator = value;
                // -----------------------------------------
                // Wenn eine Tiltrotator vorhanden ist,
                // muss auch ein Quickhitch angebaut sein!
                // -----------------------------------------
                if (m_bWithTiltrotator)
                {
                    // Enabling a tiltrotator also forces quick hitch and the distinct X sensor on
                    // and tilting off. Turning the tiltrotator off later restores none of these,
                    // so the final flags depend on the order of the setter calls.
                    DistinctSensorX = true;
                    m_bWithQuickHitch = true;
                    m_bIsTilting = false;
                }
            }
        }

        public bool DistinctSensorX
        {
            get
            {
                return m_bDistinctSensorX;
            }
            set
            {
                m_bDistinctSensorX = true;
            }
        }

        public double Width
        {
            get
            {
                return m_dWidth;
            }
            set
            {
                m_dWidth = value;
            }
        }
        public double Length
        {
            get
            {
                return m_dLength;
            }
            set
            {
                m_dLength = value;
            }
        }
        public double Hight
        {
            get
            {
                return m_dHight;
            }
            set
            {
                m_dHight = value;
            }
        }
        /// <summary>
        /// Excluded from XmlSerializer output, so the value is lost on an XML round trip. Clone and
        /// CopyTo still carry it.
        /// </summary>
        [XmlIgnore]
        public double Distance_GG2
        {
            get
            {
                return m_dDist_GG2;
            }
            set
            {
                m_dDist_GG2 = value;
            }
        }

        public aldenor.GEO.Point3D DrawingOffset
        {
            get
            {
                return m_clDrawingOffset;
            }
            set
            {
                // The setter copies into the existing instance through Set instead of replacing
                // the reference. The getter returns that stored instance, so a caller that changes
                // it changes this object.
                m_clDrawingOffset.Set(value);
            }
        }
        public double InclinationOffset
        {
            get
            {
                return m_dInclinationOffset_Degree;
            }
            set
            {
                m_dInclinationOffset_Degree = value;
                // The radian twin is recomputed on every assignment. Because only the degree value
                // is a public read/write property, an XmlSerializer round trip restores both
                // values through this setter.
                m_dInclinationOffset_Rad = aldenor.GEO.aldenorGeo.Angle2Rad(m_dInclinationOffset_Degree, aldenor.GEO.eAldenorUnitAngle.Degree);
            }
        }

        // -------------------------
        // Clone
        // -------------------------
        public Cl_FreeEquipmentDimensions Clone()
        {
            // The new instance starts from constructor defaults, and CopyTo then overwrites every
            // field the constructor sets, plus m_nVersion.
            Cl_FreeEquipmentDimensions clReturn = new Cl_FreeEquipmentDimensions();
            CopyTo(clReturn);
            return clReturn;
        }
        // -----------------------------
        // CopyTo
        // -----------------------------
        public void CopyTo(Cl_FreeEquipmentDimensions clTargetDim)
        {
            // Fields are copied directly, bypassing the property setters, so the flag rules are
            // not re-applied. The target receives exactly the source's flags and both angle values
            // unchanged.
            clTargetDim.m_nVersion = m_nVersion;
            clTargetDim.m_eEquipmentType = m_eEquipmentType;

            clTargetDim.m_bIsTilting = m_bIsTilting;
            clTargetDim.m_bWithQuickHitch = m_bWithQuickHitch;
            clTargetDim.m_bWithTiltrotator = m_bWithTiltrotator;
            clTargetDim.m_bDistinctSensorX = m_bDistinctSensorX;

            clTargetDim.m_dWidth = m_dWidth;
            clTargetDim.m_dLength = m_dLength;
            clTargetDim.m_dHight = m_dHight;
            clTargetDim.m_dDist_GG2 = m_dDist_GG2;
            // The target keeps its own DrawingOffset object, updated through Set, rather than
            // sharing the source's reference.
            clTargetDim.m_clDrawingOffset.Set(m_clDrawingOffset);
            clTargetDim.m_dInclinationOffset_Degree = m_dInclinationOffset_Degree;
            clTargetDim.m_dInclinationOffset_Rad = m_dInclinationOffset_Rad;
        }
    }  // end of Cl_FreeEquipmentDimensions
}
