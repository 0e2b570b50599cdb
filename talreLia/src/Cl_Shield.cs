/*
 * Places a machine shield in world coordinates from one GPS antenna position and three measured
 * angles: two tilts and one rotation. The shield and machine points are stored in local
 * coordinates in Dimensions. SetPosition rotates those points about the local base point, then
 * moves them so the rotated antenna point lands exactly on the GPS position; the World fields and
 * the reference and mid points are read from that result. SetPosition also keeps the radian angles
 * it used, and Simulation_GPS_DeltaPosition compares against them, so it needs SetPosition to have
 * run first.
 */
using System;
using aldenor;
using aldenor.GEO;
using VectorDraw.Geometry;
using aldenor.DGM;
using System.Xml.Serialization;

namespace talreLia
{
    /// <summary>
    /// SENSOREN DES SCHILDES BEHELFEN SICH ZUM AUSRICHTEN DES SCHILDES
    /// IST MIT Z-AXE4 NIVEAUSENSOR DER XYZ-BASisKOORDINATEN oder z-achsen KOORDINATEN AUS GPS-POSITION MÖGLICH.
    /// DIE POSITION SOWIE DIE RICHTUNG DES SCHILDES ERGEBEN SICH DANN IMMER NOCH 
    /// AUS DEN AUSLENKUNGEN DER DREI NIVEAUSENSOREN.
    /// 
    /// DIE AUSLENKUNGEN DER DREI NIVEAUSENSOREN WERDEN DIREKT IN ARBEITSBILDHÖHE UMGERECHNET.
    /// DIE NIVEAUSENSOREN SIND IN XYZ ZU KALIBRIEREN
    /// 
    /// WEITER KANN AUCH DER NEIGUNGSSENSOR DER TELESKOPSTANGE BZW DER DREHVERBINDUNG HERANGEZOGEN WERDEN.
    /// DIES SETZT ABER VORAUS, DASS DIE DREHVERBINDUNG EBEN AUSGERICHTET IST...
    /// </summary>
    public class Cl_Shield
    {
        /// <summary>
        /// Only GPS_Position reads or writes this field; SetPosition gets its GPS position as a
        /// parameter and leaves this field unchanged.
        /// </summary>
        internal Point3D m_clGPS_Position = null;
        /// <summary>
        /// After SetPosition this holds the local base point moved by the GPS offset; it is the one
        /// point that is not rotated, because it sits at the origin during rotation.
        /// </summary>
        internal Point3D m_cl_Shield_BasePoint = null;
        /// <summary>
        /// These World fields are overwritten on every SetPosition call; before the first call they
        /// are the freshly constructed points from the constructor.
        /// </summary>
        internal Point3D m_cl_Shield_WorldAntennaLeft = null;
        internal Point3D m_cl_Shield_WorldBottomLeft = null;
        internal Point3D m_cl_Shield_WorldBottomRight = null;
        internal Point3D m_cl_Caterpillar_WorldBasePoint = null;
        internal Point3D m_cl_CaterpillarTrack_WorldBasePoint = null;
        internal Point3D m_cl_Shield_WorldAntennaLeftBottom = null;
        /// <summary>
        /// Holds the local machine points that SetPosition reads: the base point, the left GPS
        /// antenna, the two bottom shield corners and the two further base points.
        /// </summary>
        internal Cl_ShieldDimensions m_clDimensions = null;
        /// <summary>
        /// Both containers turn a raw tilt into a corrected angle through NormalizedAngleRad before
        /// any rotation matrix is built; X feeds the Y-axis rotation and Y feeds the X-axis
        /// rotation.
        /// </summary>
        internal Cl_AngleCalibrationContainer m_clTiltCalibrationX = null;
        internal Cl_AngleCalibrationContainer m_clTiltCalibrationY = null;

        /// <summary>
        /// gemessene werte in DEG, wenn UnitAnglePosition in der DGM DEG ist
        /// </summary>
        internal double m_dMeasured_X_Degree = 0;
        /// <summary>
        /// The radian values come from the SetPosition arguments through Angle2Rad, whichever unit
        /// was passed in.
        /// </summary>
        internal double m_dMeasured_X_Rad = 0;
        internal double m_dMeasured_Y_Degree = 0;
        internal double m_dMeasured_Y_Rad = 0;
        internal double m_dMeasured_Rotation_Degree = 0;
        internal double m_dMeasured_Rotation_Rad = 0;
        /// <summary>
        /// gemessene werte in rad. wert wird bei SetPosition als memory verwendet..
        /// </summary>
        internal double m_dMem_Measured_X_Rad = 0;
        /// <summary>
        /// Simulation_GPS_DeltaPosition uses these copies as the measured orientation, so they stay
        /// zero until SetPosition has run once.
        /// </summary>
        internal double m_dMem_Measured_Y_Rad = 0;
        internal double m_dMem_Measured_Rotation_Rad = 0;

        /// <summary>
        /// Right is the default, so ActualReferencePoint returns the bottom-right corner until this
        /// is changed.
        /// </summary>
        eEquipmentReference m_eShieldReference = eEquipmentReference.Right;
        eEquipmentReference m_eShieldAutoReference = eEquipmentReference.Right;

        /// <summary>
        /// Each point is created here because SetPosition writes into the existing objects with
        /// Set, Sub and Add instead of replacing them.
        /// </summary>
        public Cl_Shield()
        {
            m_clGPS_Position = new Point3D();
            m_cl_Shield_BasePoint = new Point3D();
            m_cl_Shield_WorldAntennaLeft = new Point3D();
            m_cl_Shield_WorldBottomLeft = new Point3D();
            m_cl_Shield_WorldBottomRight = new Point3D();
            m_cl_Caterpillar_WorldBasePoint = new Point3D();
            m_cl_CaterpillarTrack_WorldBasePoint = new Point3D();
            m_cl_Shield_WorldAntennaLeftBottom = new Point3D();

            m_dMeasured_X_Degree = 0;
            m_dMeasured_X_Rad = 0;

            m_dMeasured_Y_Degree = 0;
            m_dMeasured_Y_Rad = 0;

            m_clDimensions = new Cl_ShieldDimensions();
            m_clTiltCalibrationX = new Cl_AngleCalibrationContainer(true);
            m_clTiltCalibrationY = new Cl_AngleCalibrationContainer(true);
        }

        /// <summary>
        /// A replaced Dimensions object only affects the World points on the next SetPosition call.
        /// </summary>
        public Cl_ShieldDimensions Dimensions { get { return m_clDimensions; } set { m_clDimensions = value; } }

        /// <summary>
        /// The setter marks the assigned container as a tilt sensor, so the value must not be null
        /// because the setter dereferences it at once.
        /// </summary>
        public Cl_AngleCalibrationContainer TiltCalibrationX { 
            get { return m_clTiltCalibrationX; } 
            set 
            { 
                m_clTiltCalibrationX = value; 
                m_clTiltCalibrationX.IsTiltBucketSensor = true; 
            } 
        }
        public Cl_AngleCalibrationContainer TiltCalibrationY { 
            get { return m_clTiltCalibrationY; }
            set 
            { 
                m_clTiltCalibrationY = value; 
                m_clTiltCalibrationY.IsTiltBucketSensor = true; 
            } 
        }
        /// <summary>
        /// value in DEG
        /// </summary>
        public double Neigung_X { get { return m_dMeasured_X_Degree; } set { m_dMeasured_X_Degree = value; } }
        /// <summary>
        /// value in DEG
        /// </summary>
        public double Neigung_Y { get { return m_dMeasured_Y_Degree; } set { m_dMeasured_Y_Degree = value; } }
        /// <summary>
        /// value in DEG
        /// </summary>
        public double Richtung { get { return m_dMeasured_Rotation_Degree; } set { m_dMeasured_Rotation_Degree = value; } }

        /// <summary>
        /// simulierte oder wahre GPS Position ermitteln. Dient rein zu Testzwecken.
        /// </summary>
        [XmlIgnore]
        public Point3D GPS_Position { get { return m_clGPS_Position; } set { m_clGPS_Position = value; } }

        /// <summary>
        /// HÖHE DER GPS-ANTENNE IM REFRENZSYSTEM REFERENZPUNKT
        /// </summary>
        public double GPS_Height
        {
            // Works on the local dimension coordinates, not the World fields, so the result does
            // not depend on tilt; for example, an antenna at Z 2.5 and a bottom-left corner at Z
            // 0.3 give 2.2.
            get
            {
                return Math.Abs(m_clDimensions.m_cl_GPS_AntennaLeft.Z - m_clDimensions.m_cl_Shield_BottomLeft.Z);
            }
        }

        /// <summary>
        /// XmlSerializer skips these computed World positions; Dimensions, both calibrations and
        /// the three angle properties stay serializable.
        /// </summary>
        [XmlIgnore]
        public Point3D ShieldPosition_WorldBottomLeft { get { return m_cl_Shield_WorldBottomLeft; } set { m_cl_Shield_WorldBottomLeft = value; } }
        [XmlIgnore]
        public Point3D ShieldPosition_WorldBottomRight { get { return m_cl_Shield_WorldBottomRight; } set { m_cl_Shield_WorldBottomRight = value; } }
        [XmlIgnore]
        public Point3D Caterpillar_WorldBasePoint { get { return m_cl_Caterpillar_WorldBasePoint; } set { m_cl_Caterpillar_WorldBasePoint = value; } }
        [XmlIgnore]
        public Point3D CaterpillarTrack_WorldBasePoint { get { return m_cl_CaterpillarTrack_WorldBasePoint; } set { m_cl_CaterpillarTrack_WorldBasePoint = value; } }

        /// <summary>
        /// WO BEFINDET SICH DER REFERENZPUNKT AM SCHILD - Links, Rechts Mitte ?
        /// </summary>
        [XmlIgnore]
        public eEquipmentReference ReferencePointPosition { get { return m_eShieldReference; } set { m_eShieldReference = value; } }
        [XmlIgnore]
        public eEquipmentReference AutoReferencePointPosition { get { return m_eShieldAutoReference; } set { m_eShieldAutoReference = value; } }

        /// <summary>
        /// Each read returns a new point, so changing the result never moves the stored corners.
        /// </summary>
        public Point3D ActualReferencePoint { 
            get 
            {
                Point3D clResult = new Point3D();
                // An enum value other than Left, Middle or Right falls through every case and
                // returns the plain newly constructed Point3D.
                switch (m_eShieldReference)
                {
                    case eEquipmentReference.Left:
                        clResult.Set(m_cl_Shield_WorldBottomLeft);
                        break;

                    case eEquipmentReference.Middle:
                        // The result is the MidPoint result itself, so this case gives the same
                        // value as ActualMidPoint.
                        clResult = m_cl_Shield_WorldBottomLeft.MidPoint(m_cl_Shield_WorldBottomRight);
                        break;

                    case eEquipmentReference.Right:
                        clResult.Set(m_cl_Shield_WorldBottomRight);
                        break;
                }
                return clResult;
            } 
        }
        

        /// <summary>
        ///     die kameralisten können in der Struktur "Cl_BasisVirtualCamera" verwendet werden und zeigen in die richtung des schildes
        /// </summary>
        /// <param name="clGPS_Position"></param>
        /// <param name="_dNeigungX">DEG or RAD</param>
        /// <param name="_dNeigungY">DEG or RAD</param>
        /// <param name="_dRotation">DEG or RAD</param>
        /// <param name="_eUnitAngle">DEG or RAD</param>
        internal void SetPosition(
            Point3D clGPS_Position,
            double _dNeigungX,
            double _dNeigungY,
            double _dRotation,
            eAldenorUnitAngle _eUnitAngle)
        {
            // The degree fields first take the raw inputs, which are correct only when the unit is
            // DEG; the branch below overwrites them for any other unit.
            m_dMeasured_X_Degree = _dNeigungX;
            m_dMeasured_Y_Degree = _dNeigungY;
            m_dMeasured_Rotation_Degree = _dRotation;

            m_dMeasured_X_Rad = aldenorGeo.Angle2Rad(_dNeigungX, _eUnitAngle);
            m_dMeasured_Y_Rad = aldenorGeo.Angle2Rad(_dNeigungY, _eUnitAngle);
            m_dMeasured_Rotation_Rad = aldenorGeo.Angle2Rad(_dRotation, _eUnitAngle);

            // These copies stay at these values until the next SetPosition call, which lets the
            // simulation compare new angles against this pose.
            m_dMem_Measured_X_Rad = m_dMeasured_X_Rad;
            m_dMem_Measured_Y_Rad = m_dMeasured_Y_Rad;
            m_dMem_Measured_Rotation_Rad = m_dMeasured_Rotation_Rad;

            // For example, RAD input 0.5 gives Rad2Angle(0.5) ≈ 28.65 degrees in each degree
            // field, so Neigung_X and the related properties always report degrees after this
            // call.
            if (_eUnitAngle != eAldenorUnitAngle.DEG)
            {
                m_dMeasured_X_Degree = aldenorGeo.Rad2Angle(m_dMeasured_X_Rad, eAldenorUnitAngle.DEG);
                m_dMeasured_Y_Degree = aldenorGeo.Rad2Angle(m_dMeasured_Y_Rad, eAldenorUnitAngle.DEG);
                m_dMeasured_Rotation_Degree = aldenorGeo.Rad2Angle(m_dMeasured_Rotation_Rad, eAldenorUnitAngle.DEG);
            }

            // Each call starts again from the local dimensions, so earlier SetPosition results
            // never build up.
            m_cl_Shield_BasePoint.Set(m_clDimensions.m_cl_BasePoint);
            m_cl_Shield_WorldAntennaLeft.Set(m_clDimensions.m_cl_GPS_AntennaLeft);
            m_cl_Shield_WorldBottomLeft.Set(m_clDimensions.m_cl_Shield_BottomLeft);
            m_cl_Shield_WorldBottomRight.Set(m_clDimensions.m_cl_Shield_BottomRight);
            m_cl_Caterpillar_WorldBasePoint.Set(m_clDimensions.m_cl_BasePoint_Caterpillar);
            m_cl_CaterpillarTrack_WorldBasePoint.Set(m_clDimensions.m_cl_BasePoint_CaterpillarTrack);
            m_cl_Shield_WorldAntennaLeftBottom.Set(m_clDimensions.m_cl_GPS_AntennaLeft);

            // Every point is shifted so the base point is the origin, so the rotation below turns
            // the machine about the base point. The same base point is added back after rotating.
            m_cl_Shield_BasePoint.Sub(m_clDimensions.m_cl_BasePoint);
            // The base point becomes the origin here, and the rotation blocks below leave it out.
            m_cl_Shield_WorldAntennaLeft.Sub(m_clDimensions.m_cl_BasePoint);
            m_cl_Shield_WorldBottomLeft.Sub(m_clDimensions.m_cl_BasePoint);
            m_cl_Shield_WorldBottomRight.Sub(m_clDimensions.m_cl_BasePoint);
            m_cl_Caterpillar_WorldBasePoint.Sub(m_clDimensions.m_cl_BasePoint);
            m_cl_CaterpillarTrack_WorldBasePoint.Sub(m_clDimensions.m_cl_BasePoint);
            // AntennaLeftBottom starts as the antenna offset from the base point; clearing its Z
            // below drops it to the base point's height before rotation.
            m_cl_Shield_WorldAntennaLeftBottom.Sub(m_clDimensions.m_cl_BasePoint);

            // antennen bottom berechnenn
            m_cl_Shield_WorldAntennaLeftBottom.Z = 0;

            // The matrix is built once and applied to every point, so all points share one
            // orientation; the order is Y tilt, then X tilt, then Z rotation, and changing that
            // order changes the result because rotations do not commute.
            Matrix clMat = new Matrix();
            // drehungen als matrix 
            clMat.RotateYMatrix(- m_clTiltCalibrationX.NormalizedAngleRad(m_dMeasured_X_Rad));
            clMat.RotateXMatrix(m_clTiltCalibrationY.NormalizedAngleRad(m_dMeasured_Y_Rad));
            clMat.RotateZMatrix(m_dMeasured_Rotation_Rad);

            // verdrehungen
            {
                // Each block copies a Point3D into a gPoint, transforms it with the shared matrix
                // and writes the result back into the same field.
                gPoint a = new gPoint(m_cl_Shield_WorldAntennaLeft.X, 
                                      m_cl_Shield_WorldAntennaLeft.Y, 
                                      m_cl_Shield_WorldAntennaLeft.Z);
                gPoint b = new gPoint();
                clMat.TransformPt(a, b);
                m_cl_Shield_WorldAntennaLeft.Set(b.x, b.y, b.z);
            }
            {
                gPoint a = new gPoint(m_cl_Shield_WorldBottomLeft.X, 
                                      m_cl_Shield_WorldBottomLeft.Y, 
                                      m_cl_Shield_WorldBottomLeft.Z);
                gPoint b = new gPoint();
                clMat.TransformPt(a, b);
                m_cl_Shield_WorldBottomLeft.Set(b.x, b.y, b.z);

            }
            {
                gPoint a = new gPoint(m_cl_Shield_WorldBottomRight.X, 
                                      m_cl_Shield_WorldBottomRight.Y, 
                                      m_cl_Shield_WorldBottomRight.Z);
                gPoint b = new gPoint();
                clMat.TransformPt(a, b);
                m_cl_Shield_WorldBottomRight.Set(b.x, b.y, b.z);
            }
            {
                gPoint a = new gPoint(m_cl_Caterpillar_WorldBasePoint.X, 
                                      m_cl_Caterpillar_WorldBasePoint.Y, 
                                      m_cl_Caterpillar_WorldBasePoint.Z);
                gPoint b = new gPoint();
                clMat.TransformPt(a, b);
                m_cl_Caterpillar_WorldBasePoint.Set(b.x, b.y, b.z);
            }
            {
                gPoint a = new gPoint(m_cl_CaterpillarTrack_WorldBasePoint.X, 
                                      m_cl_CaterpillarTrack_WorldBasePoint.Y, 
                                      m_cl_CaterpillarTrack_WorldBasePoint.Z);
                gPoint b = new gPoint();
                clMat.TransformPt(a, b);
                m_cl_CaterpillarTrack_WorldBasePoint.Set(b.x, b.y, b.z);
            }
            {
                gPoint a = new gPoint(m_cl_Shield_WorldAntennaLeftBottom.X,
                                      m_cl_Shield_WorldAntennaLeftBottom.Y,
                                      m_cl_Shield_WorldAntennaLeftBottom.Z);
                gPoint b = new gPoint();
                clMat.TransformPt(a, b);
                m_cl_Shield_WorldAntennaLeftBottom.Set(b.x, b.y, b.z);
            }

            // Adding the base point back cancels the earlier shift, so the rotation acts about the
            // base point and not about the local origin.
            m_cl_Shield_BasePoint.Add(m_clDimensions.m_cl_BasePoint);
            m_cl_Shield_WorldAntennaLeft.Add(m_clDimensions.m_cl_BasePoint);
            m_cl_Shield_WorldBottomLeft.Add(m_clDimensions.m_cl_BasePoint);
            m_cl_Shield_WorldBottomRight.Add(m_clDimensions.m_cl_BasePoint);
            m_cl_Caterpillar_WorldBasePoint.Add(m_clDimensions.m_cl_BasePoint);
            m_cl_CaterpillarTrack_WorldBasePoint.Add(m_clDimensions.m_cl_BasePoint);
            m_cl_Shield_WorldAntennaLeftBottom.Add(m_clDimensions.m_cl_BasePoint);

            // verschiebung des soll GPS Positionspunktes zum ermittelten GPS-Punkt
            Point3D clGpsDelta = new Point3D(clGPS_Position);
            // The delta is the GPS position minus the rotated antenna point in base coordinates;
            // adding it to every point moves the whole rigid shape until the antenna matches the
            // GPS fix.
            clGpsDelta.Sub(m_cl_Shield_WorldAntennaLeft);

            // Example with no tilt or rotation: base (0,0,0), antenna (1,0,2), GPS (10,20,5) give
            // a delta of (9,20,3), so a bottom-left corner at (0,-1,0) becomes (9,19,3).
            m_cl_Shield_BasePoint.Add(clGpsDelta);
            m_cl_Shield_WorldAntennaLeft.Add(clGpsDelta);
            m_cl_Shield_WorldBottomLeft.Add(clGpsDelta);
            m_cl_Shield_WorldBottomRight.Add(clGpsDelta);
            m_cl_Caterpillar_WorldBasePoint.Add(clGpsDelta);
            m_cl_CaterpillarTrack_WorldBasePoint.Add(clGpsDelta);
            m_cl_Shield_WorldAntennaLeftBottom.Add(clGpsDelta);
        }

        /// <summary>
        /// simulation der GPS-Bewegungen, wenn die sensor-werte für richtung und neigung geändert werden
        /// das ergebnis wird mit gemessene GPS-Position verglichen: um abweichungen zu damit zu erfassen.
        /// </summary>
        /// <param name="_dNeigungX"></param>
        /// <param name="_dNeigungY"></param>
        /// <param name="_dRotation"></param>
        /// <param name="_eUnitAngle"></param>
        /// <returns></returns>
        public Point3D Simulation_GPS_DeltaPosition(double _dNeigungX, double _dNeigungY, double _dRotation, eAldenorUnitAngle _eUnitAngle)
        {
            // The simulated angles go through the same conversion and calibration as in
            // SetPosition, so both rotations are comparable.
            double dNeigungX = aldenorGeo.Angle2Rad(_dNeigungX, _eUnitAngle);
            double dNeigungY = aldenorGeo.Angle2Rad(_dNeigungY, _eUnitAngle);
            double dRotation = aldenorGeo.Angle2Rad(_dRotation, _eUnitAngle);

            // Both copies start as the antenna offset from the base point; no translation is added
            // because the same translation would cancel in the final difference.
            Point3D clGpsAtMeasured = new Point3D(m_clDimensions.m_cl_GPS_AntennaLeft);
            Point3D clGpsAtSimulatedRotation = new Point3D(m_clDimensions.m_cl_GPS_AntennaLeft);

            clGpsAtMeasured.Sub(m_clDimensions.m_cl_BasePoint);
            clGpsAtSimulatedRotation.Sub(m_clDimensions.m_cl_BasePoint);

            Matrix clMatMeasured = new Matrix();
            Matrix clMatSimulatedRotation = new Matrix();

            // The measured matrix uses the stored copies from the last SetPosition call and not
            // the current degree properties.
            clMatMeasured.RotateYMatrix(- m_clTiltCalibrationX.NormalizedAngleRad(m_dMem_Measured_X_Rad));
            clMatMeasured.RotateXMatrix(m_clTiltCalibrationY.NormalizedAngleRad(m_dMem_Measured_Y_Rad));
            clMatMeasured.RotateZMatrix(m_dMem_Measured_Rotation_Rad);

            clMatSimulatedRotation.RotateYMatrix( - m_clTiltCalibrationX.NormalizedAngleRad(dNeigungX));
            clMatSimulatedRotation.RotateXMatrix(m_clTiltCalibrationY.NormalizedAngleRad(dNeigungY));
            clMatSimulatedRotation.RotateZMatrix(dRotation);

            {
                gPoint a = new gPoint(clGpsAtMeasured.X,
                                      clGpsAtMeasured.Y,
                                      clGpsAtMeasured.Z);
                gPoint b = new gPoint();
                clMatMeasured.TransformPt(a, b);
                clGpsAtMeasured.Set(b.x, b.y, b.z);
            }

            {
                gPoint a = new gPoint(clGpsAtSimulatedRotation.X,
                                      clGpsAtSimulatedRotation.Y,
                                      clGpsAtSimulatedRotation.Z);
                gPoint b = new gPoint();
                clMatSimulatedRotation.TransformPt(a, b);
                clGpsAtSimulatedRotation.Set(b.x, b.y, b.z);

            }

            // The result is how far the antenna would move if the angles changed from the stored
            // ones to the simulated ones; passing the same angles as the last SetPosition call
            // gives a zero vector.
            clGpsAtSimulatedRotation.Sub(clGpsAtMeasured);

            return clGpsAtSimulatedRotation;
        }







        /// <summary>
        ///  bodenpositionen, rechts, links, mitte
        ///     [SCHILD-BREITE]
        /// 
        ///                     MID
        ///   POINT-HIERSIDE---------POINT-TORSIDE
        /// </summary>
        public Point3D ActualMidPoint 
        { 
            get 
            {
                // Always the midpoint of the two bottom corners, whatever ReferencePointPosition
                // is set to; for example, corners (0,0,0) and (4,2,0) give (2,1,0).
                Point3D clResult = m_cl_Shield_WorldBottomLeft.MidPoint(m_cl_Shield_WorldBottomRight);
                return clResult; 
            } 
        }
    }
}
