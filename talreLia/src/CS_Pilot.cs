/*
 * Cl_Pram keeps the size, pose and VectorDraw references of one object drawn as a block insert.
 * Cl_Boom computes the end points of a boom segment from a start point, two input angles and a
 * calibration table, and uses the law of cosines to derive bucket geometry. For Cl_Pram,
 * Initialize_VD stores the document and block name, and Status must leave Undefinied before
 * anything is drawn. DataChanged then moves the origin while the status is Moving, and Draw erases
 * and reinserts the block. For Cl_Boom, SetPosition fills Position1 and Position2, which
 * DrawPoint1Position and DrawPoint2Position show as spheres that are created once and then moved
 * by offsets.
 */
using System;
using System.IO;
using System.Windows.Forms;
using aldenor.GEO;
using aldenor.VDRAW;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace talreLia
{
    /// <summary>
    /// Insert_Pram reads m_vdDocument directly, so Initialize_VD has to run before the first Draw
    /// that passes the status check.
    /// </summary>
    public class Cl_Pram
    {
        /// <summary>
        /// Unit of m_dDirection, m_dTransportDirection and the heading passed to DataChanged; it is
        /// used when converting to radians.
        /// </summary>
        internal aldenor.GEO.eAldenorUnitAngle m_eUnitAngles = aldenor.GEO.eAldenorUnitAngle.Degree;

        /// <summary>
        /// Length, width and depth are passed with the position and radian direction to
        /// BlockInsert_HDL on every insert.
        /// </summary>
        internal double m_dLength = 30.0;
        internal double m_dWidth = 10.0;
        internal double m_dDepth = 2.0;

        /// <summary>
        /// Offset of the transport reference point from the object origin, in the object's own
        /// frame; DataChanged rotates it by the current direction and subtracts it from the
        /// incoming position.
        /// </summary>
        internal aldenor.GEO.Point3D m_clTransportPosition = new aldenor.GEO.Point3D(10.0, 2.5, 0.0);
        /// <summary>
        /// Heading of the transport reference; DataChanged subtracts it from each new heading to
        /// get the object's direction.
        /// </summary>
        internal double m_dTransportDirection = 0.0;

        /// <summary>
        /// Undefinied makes Draw and Insert_Pram return early, and only Moving lets DataChanged
        /// change the pose.
        /// </summary>
        internal ePramStatus m_ePramStatus = ePramStatus.Undefinied;

        /// <summary>
        /// The direction in m_eUnitAngles and in radians; DataChanged always writes both together,
        /// and the radian value drives the insert rotation.
        /// </summary>
        internal double m_dDirection = 0.0;
        internal double m_dDirectionRad = 0.0;
        /// <summary>
        /// Origin at which the block is inserted; DataChanged recomputes it from the transport
        /// position.
        /// </summary>
        internal aldenor.GEO.Point3D m_clActualPosition = new aldenor.GEO.Point3D(10.0, 5.0, 0.0);

        /// <summary>
        /// May hold a full path; Delete_BlockEntity strips the folder and extension before looking
        /// up the block.
        /// </summary>
        internal string m_csBlockPram = string.Empty;

        internal VectorDraw.Professional.vdObjects.vdDocument m_vdDocument = null;
        internal string m_csLayerPram = "OBMENO_Pilot_1";
        /// <summary>
        /// Handle of the most recent insert; each Insert_Pram overwrites it.
        /// </summary>
        internal VectorDraw.Professional.vdObjects.vdHandle m_vdHDL_Pram = null;
        /// <summary>
        /// Created lazily in Insert_Pram; Update_Pram and Delete_Pram erase and empty it so that
        /// stale inserts do not pile up.
        /// </summary>
        internal VectorDraw.Professional.vdCollections.vdEntities m_vdEnts_Pram = null;
        /// <summary>
        /// Expected to lie in 0..255, because Insert_Pram casts it to byte for the pen alpha.
        /// </summary>
        internal int m_nTransparency = 255;

        /// <summary>
        /// Last view passed to Draw; in Lengthwise view Update_Pram clears the object without
        /// reinserting it.
        /// </summary>
        internal eView m_eAktView = eView.Start_3D;


        public Cl_Pram()
        {
        }
        /// <summary>
        /// Value fields are assigned directly, and both points are written with Set into the
        /// clone's own new Point3D objects rather than sharing references. The document, handle and
        /// entity collection are reference assignments, so the clone and the original work on the
        /// same drawn figures.
        /// </summary>
        public Cl_Pram Clone()
        {
            Cl_Pram clP = new Cl_Pram();

            clP.m_eUnitAngles = m_eUnitAngles;

            clP.m_dLength = m_dLength;
            clP.m_dWidth = m_dWidth;
            clP.m_dDepth = m_dDepth;

            clP.m_clTransportPosition.Set(m_clTransportPosition);
            clP.m_dTransportDirection = m_dTransportDirection;

            clP.m_ePramStatus = m_ePramStatus;

            clP.m_dDirection = m_dDirection;
            clP.m_dDirectionRad = m_dDirectionRad;
            clP.m_clActualPosition.Set(m_clActualPosition);

            clP.m_csBlockPram = m_csBlockPram;

            clP.m_vdDocument = m_vdDocument;
            clP.m_csLayerPram = m_csLayerPram;
            clP.m_vdHDL_Pram = m_vdHDL_Pram;
            clP.m_vdEnts_Pram = m_vdEnts_Pram;
            clP.m_nTransparency = m_nTransparency;

            clP.m_eAktView = m_eAktView;

            return clP;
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
        public double Depth
        {
            get
            {
                return m_dDepth;
            }
            set
            {
                m_dDepth = value;
            }
        }

        public aldenor.GEO.eAldenorUnitAngle UnitAngles
        {
            get
            {
                return m_eUnitAngles;
            }
            set
            {
                m_eUnitAngles = value;
            }
        }
        public aldenor.GEO.Point3D TransportPosition
        {
            get
            {
                return m_clTransportPosition;
            }
            set
            {
                m_clTransportPosition = value;
            }
        }
        public double TransportDirection
        {
            get
            {
                return m_dTransportDirection;
            }
            set
            {
                m_dTransportDirection = value;
            }
        }
        /// <summary>
        /// Switching from any other status to Undefinied first removes the drawn object and its
        /// block definition. Setting Undefinied again does nothing extra. Other changes only store
        /// the value, and nothing is drawn until Draw is called.
        /// </summary>
        public ePramStatus Status
        {
            get
            {
                return m_ePramStatus;
            }
            set
            {
                if (value == ePramStatus.Undefinied && m_ePramStatus != ePramStatus.Undefinied)
                    Delete_Pram();

                m_ePramStatus = value;
            }
        }

        /// <summary>
        /// Left out of XML serialization, so an instance created by the serializer keeps the
        /// constructor default of 255.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Transparency
        {
            get
            {
                return m_nTransparency;
            }
            set
            {
                m_nTransparency = value;
            }
        }

        #region Initilaize, Delete, Insert, Update
        /// <summary>
        /// Initialize System.Pram in vdraw:
        ///     vdDoc = VD-Dokument
        ///     csBlockPrahm = Block des Prahms
        /// </summary>
        public void Initialize_VD(VectorDraw.Professional.vdObjects.vdDocument vdDoc, string csBlockPrahm)
        {
            // Only stores the references; drawing waits for Draw.
            m_vdDocument = vdDoc;
            m_csBlockPram = csBlockPrahm;
        }

        /// <summary>
        /// Delete the named block in the document.
        /// </summary>
        /// <param name="csBlockNameOrPath">Name of the block without extension.</param>
        internal void Delete_BlockEntity(string csBlockNameOrPath)
        {
            // Check if the string is empty.
            if (String.IsNullOrEmpty(csBlockNameOrPath))
                return;

            // Get the file name without path and extension.
            string csBlockName = Path.GetFileNameWithoutExtension(csBlockNameOrPath);

            // Look for the existing block in the Blocks collection.
            vdBlock vdBlockDef = m_vdDocument.Blocks.FindName(csBlockName);

            // If the block exist...
            if (vdBlockDef != null)
            {
                // ...delete it...
                vdBlockDef.Deleted = true;
                // The block is only flagged as deleted here; Delete_Pram then calls
                // ClearEraseItems to purge the flagged items.
                vdBlockDef.Update();
            }

        }
        /// <summary>
        /// Pram löschen
        /// </summary>
        public void Delete_Pram()
        {

            // Figures are erased from the drawing first, then dropped from the collection, so the
            // collection is empty for the next insert.
            if (m_vdEnts_Pram != null)
            {
                // PramKoerper-GraphT löschen
                m_vdEnts_Pram.EraseAll();
                m_vdEnts_Pram.RemoveAll();
            }

            // Delete the block definition
            Delete_BlockEntity(m_csBlockPram);

            // Purges items that were flagged as erased, including the block definition flagged
            // above.
            if (m_vdDocument != null)
                m_vdDocument.ClearEraseItems();
        }
        /// <summary>
        /// Pram einfügen
        /// </summary>
        private void Insert_Pram()
        {
            // Insert_Pram is reached only through Update_Pram, which already returns on
            // Undefinied; this check repeats that guard.
            if (m_ePramStatus == ePramStatus.Undefinied)
                return;

            // Block und Eintrag erstellen 
            m_vdHDL_Pram = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockPram, m_clActualPosition, m_dLength, m_dWidth, m_dDepth, m_dDirectionRad, m_csLayerPram, null);

            // Objektpunkte erstellen ...
            if (m_vdEnts_Pram == null) m_vdEnts_Pram = new vdEntities();

            // The insert is looked up by the handle BlockInsert_HDL returned and cast to vdInsert
            // to style it.
            vdInsert vdBlock_Pram = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_Pram, typeof(vdInsert));
            // A black pen with its alpha taken from m_nTransparency; ApplyOpacity makes the figure
            // use that alpha as opacity.
            vdBlock_Pram.PenColor.FromSystemColor(System.Drawing.Color.Black);
            vdBlock_Pram.PenColor.AlphaBlending = (byte)m_nTransparency;
            vdBlock_Pram.TransparencyMethod = vdFigure.TransparencyMethodEnum.ApplyOpacity;
            // Update recalculates the figure, and Invalidate requests a redraw.
            vdBlock_Pram.Update();
            vdBlock_Pram.Invalidate();

            // Pram
            m_vdEnts_Pram.AddItem(vdBlock_Pram);
        }
        /// <summary>
        /// Pram upddaten. Löschen - Einfügen
        /// </summary>
        private void Update_Pram()
        {
            // The erase runs before the status check, so a Draw in any status except Undefinied
            // first removes the previous insert and leaves at most one insert in the collection.
            if (m_vdEnts_Pram != null)
            {
                // PramKoerper-GraphT löschen
                m_vdEnts_Pram.EraseAll();
                m_vdEnts_Pram.RemoveAll();
            }

            // The erase above has already run, so Undefinied returns with an empty collection.
            if (m_ePramStatus == ePramStatus.Undefinied)
                return;

            if (m_eAktView != eView.Lengthwise)
            {
                // Pram : PramCalibration
                Insert_Pram();
            }
        }
        /// <summary>
        /// Aufruf Data changed. Berechnung der neuen Position und Richtung des Prahms.
        /// </summary>
        public void DataChanged(aldenor.GEO.Point3D clNewPosition, double dNewRichtung)
        {
            // Pose updates are ignored unless the status is Moving; the new values are used only
            // at the next Draw.
            if (m_ePramStatus != ePramStatus.Moving)
                return;

            // Any exception is swallowed, so fields assigned before the failing step keep their
            // new values.
            try
            {
                // Example with degrees: a new heading of 30 and a transport direction of 0 give a
                // direction of 30.
                m_dDirection = dNewRichtung - m_dTransportDirection;
                m_dDirectionRad = aldenorGeo.Angle2Rad(m_dDirection, m_eUnitAngles);
                double dSinus = Math.Sin(m_dDirectionRad);
                double dCosinus = Math.Cos(m_dDirectionRad);

                // Standard 2D rotation of the transport offset. Example: offset (10, 2.5) at 90
                // degrees gives sin 1 and cos 0, so dX = -2.5 and dY = 10.
                double dX = m_clTransportPosition.X * dCosinus - m_clTransportPosition.Y * dSinus;
                double dY = m_clTransportPosition.X * dSinus + m_clTransportPosition.Y * dCosinus;

                // Origin = new position minus the rotated offset. With the example above and a new
                // position (100, 50, 0), the origin becomes (102.5, 40, 0). The Z offset is
                // subtracted without rotation.
                m_clActualPosition.X = clNewPosition.X - dX;
                m_clActualPosition.Y = clNewPosition.Y - dY;
                m_clActualPosition.Z = clNewPosition.Z - m_clTransportPosition.Z;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Aufbau der Zeichnung.
        /// </summary>
        public void Draw(eView eAktView)
        {
            // In Undefinied status even the view is not stored, so a later Draw must pass it
            // again.
            if (m_ePramStatus == ePramStatus.Undefinied)
                return;

            m_eAktView = eAktView;
            Update_Pram();
        }
        #endregion
    }
    /// <summary>
    /// Segment lengths and the angle Beta3 of one boom; BucketCalibration reads the lengths and
    /// writes the angle in degrees. The default length of 1 gives SetPosition a unit-length
    /// segment.
    /// </summary>
    public class Cl_BoomDimensions
    {
        internal double m_dLength;
        internal double m_dLength_DG;
        internal double m_dLength_DF;
        internal double m_dLength_FH;
        internal double m_dWinkel_BGD_Beta3_Degree;


        public Cl_BoomDimensions()
        {
            m_dLength = 1.0;
            m_dLength_DG = 0.0;
            m_dLength_DF = 0.0;
            m_dLength_FH = 0.0;
            m_dWinkel_BGD_Beta3_Degree = 0.0;
        }

        public double Length
        {
            get
            {
                return m_dLength;
            }
            set { m_dLength = value; }
        }
        public double Length_DG
        {
            get
            {
                return m_dLength_DG;
            }
            set { m_dLength_DG = value; }
        }
        public double Length_DF
        {
            get
            {
                return m_dLength_DF;
            }
            set { m_dLength_DF = value; }
        }
        public double Length_FH
        {
            get
            {
                return m_dLength_FH;
            }
            set { m_dLength_FH = value; }
        }
        public double Angle_BGD_Beta3
        {
            get
            {
                return m_dWinkel_BGD_Beta3_Degree;
            }
            set { m_dWinkel_BGD_Beta3_Degree = value; }
        }

        /// <summary>
        /// Overwrites all five fields of an existing target, which must not be null.
        /// </summary>
        public void CopyTo(Cl_BoomDimensions clTargetDim)
        {
            clTargetDim.m_dLength = m_dLength;
            clTargetDim.m_dLength_DG = m_dLength_DG;
            clTargetDim.m_dLength_DF = m_dLength_DF;
            clTargetDim.m_dLength_FH = m_dLength_FH;
            clTargetDim.m_dWinkel_BGD_Beta3_Degree = m_dWinkel_BGD_Beta3_Degree;
        }
    }
    /// <summary>
    /// Only m_clWklCalibration takes part in SetPosition and the NormalizedAngle methods;
    /// m_clWklCalibration2 is only filled and cleared here.
    /// </summary>
    public class Cl_Boom
    {
        internal bool m_bIsStick;
        internal bool m_bBucketSensorRight;

        internal Cl_BoomDimensions m_clDimensions;

        /// <summary>
        /// Raw X angle in radians as last given to SetPosition; m_dNormalizedAngleRad is the same
        /// angle after calibration.
        /// </summary>
        internal double m_dMeasuredAngleRad;
        internal double m_dNormalizedAngleRad;
        internal double m_dNeigungLastRad;
        internal double m_dRotationLast;

        /// <summary>
        /// Position1 is the start point and Position2 the computed end point; SetPosition
        /// overwrites both in place.
        /// </summary>
        internal Point3D m_clPosition1;
        internal Point3D m_clPosition2;

        internal Cl_AngleCalibrationContainer m_clWklCalibration = new Cl_AngleCalibrationContainer();
        internal Cl_AngleCalibrationContainer m_clWklCalibration2 = new Cl_AngleCalibrationContainer();

        /// <summary>
        /// Handles of the spheres and the positions they were last drawn at; the stored position
        /// gives the offset used to move a sphere instead of recreating it.
        /// </summary>
        internal vdHandle m_vdHDL_PointPosition1 = null;
        internal Point3D m_clLastPointPosition1 = null;
        internal vdHandle m_vdHDL_PointPosition2 = null;
        internal Point3D m_clLastPointPosition2 = null;

        public Cl_Boom()
        {
            m_bIsStick = false;
            m_bBucketSensorRight = true;
            m_clDimensions = new Cl_BoomDimensions();

            // Bewegungssensoren
            m_dMeasuredAngleRad = 0.0;
            m_dNormalizedAngleRad = 0.0;
            m_dNeigungLastRad = 0.0;
            m_dRotationLast = 0.0;
            m_clPosition1 = new Point3D();
            m_clPosition2 = new Point3D();
        }


        public bool IsStick
        {
            get
            {
                return m_bIsStick;
            }
            set => m_bIsStick = value;
        }
        public bool BucketSensorRight
        {
            get
            {
                return m_bBucketSensorRight;
            }
            set => m_bBucketSensorRight = value;
        }
        public Cl_BoomDimensions Dimensions
        {
            get
            {
                return m_clDimensions;
            }
            set => m_clDimensions = value;
        }
        public Cl_AngleCalibrationContainer WinkelCalibration
        {
            get
            {
                return m_clWklCalibration;
            }
            set => m_clWklCalibration = value;
        }
        public Cl_AngleCalibrationContainer WinkelCalibration2
        {
            get
            {
                return m_clWklCalibration2;
            }
            set => m_clWklCalibration2 = value;
        }

        [System.Xml.Serialization.XmlIgnore]
        public Point3D Position1
        {
            get
            {
                return m_clPosition1;
            }
            set => m_clPosition1 = value;
        }
        [System.Xml.Serialization.XmlIgnore]
        public Point3D Position2
        {
            get
            {
                return m_clPosition2;
            }
            set => m_clPosition2 = value;
        }
        [System.Xml.Serialization.XmlIgnore]
        public double MeasuredAngleRad
        {
            get
            {
                return m_dMeasuredAngleRad;
            }
            set => m_dMeasuredAngleRad = value;
        }

        /// <summary>
        /// Converts the stored calibrated angle from the last SetPosition; nothing is recomputed.
        /// </summary>
        public double NormalizedAngle(eAldenorUnitAngle eUnitAngle)
        {
            return aldenorGeo.Rad2Angle(m_dNormalizedAngleRad, eUnitAngle);
        }
        /// <summary>
        /// Passes the angle to the calibration table without touching the stored angles.
        /// </summary>
        public double NormalizedAngle(double dMeasuredAngle, eAldenorUnitAngle eUnitAngle)
        {
            return m_clWklCalibration.NormalizedAngle(dMeasuredAngle, eUnitAngle);
        }
        public double NormalizedAngleRad(double dMeasuredAngle, eAldenorUnitAngle eUnitAngle)
        {
            return m_clWklCalibration.NormalizedAngleRad(dMeasuredAngle, eUnitAngle);
        }
        public double MeasuredAngle(eAldenorUnitAngle eUnitAngle)
        {
            return aldenorGeo.Rad2Angle(m_dMeasuredAngleRad, eUnitAngle);
        }
        public double NeigungLast(eAldenorUnitAngle eUnitAngle)
        {
            return aldenorGeo.Rad2Angle(m_dNeigungLastRad, eUnitAngle);
        }

        /// <summary>
        /// Position2 starts at the start point. In the vertical plane it moves by Length·cos(a) in
        /// X and h = Length·sin(a) in Z, where a is the calibrated angle. The second angle b then
        /// tilts h about the X axis.
        /// </summary>
        internal void SetPosition(Point3D clStartPosition, double dNeigungX, double dNeigungY, eAldenorUnitAngle eUnitAngle)
        {
            m_clPosition1.Set(clStartPosition);
            m_clPosition2.Set(m_clPosition1);

            m_dMeasuredAngleRad = aldenorGeo.Angle2Rad(dNeigungX, eUnitAngle);
            double dNeigungY_Rad = aldenorGeo.Angle2Rad(dNeigungY, eUnitAngle);

            // The calibration returns its angle in eUnitAngle, so it is converted with the same
            // unit.
            m_dNormalizedAngleRad = aldenorGeo.Angle2Rad(WinkelCalibration.NormalizedAngle(dNeigungX, dNeigungY, eUnitAngle), eUnitAngle);

            m_clPosition2.X = m_clPosition2.X + m_clDimensions.m_dLength * Math.Cos(m_dNormalizedAngleRad);
            double dDeltaY = m_clDimensions.m_dLength * Math.Sin(m_dNormalizedAngleRad);
            m_clPosition2.Z = m_clPosition2.Z + dDeltaY;

            // 2·cos(b/2)·sin(b/2) equals sin(b), and 2·sin²(b/2) equals 1 − cos(b). The end point
            // therefore moves by −h·sin(b) in Y and ends at height h·cos(b). Example: Length 1, a
            // = 90° and b = 90° give h = 1, Y = −1 and Z back at the start height.
            double dDeltaYY = dDeltaY * 2.0 * Math.Cos(dNeigungY_Rad * 0.5) * Math.Sin(dNeigungY_Rad * 0.5);
            dDeltaY = dDeltaY * 2.0 * Math.Sin(dNeigungY_Rad * 0.5) * Math.Sin(dNeigungY_Rad * 0.5);
            m_clPosition2.Y = m_clPosition2.Y - dDeltaYY;
            m_clPosition2.Z = m_clPosition2.Z - dDeltaY;
        }

        #region AngleCalibration
        /// <summary>
        /// Neues Element in Kalibrierungstabelle einfügen
        /// </summary>
        /// <param name="dWinkel">Gemessener Sensorwinkel</param>
        /// <param name="dHoehe">Abgleichende Höhendifferenz</param>
        public void AddItem_AngleCalibration(double dWinkel, double dHoehe, eAldenorUnitAngle eUnitAngle)
        {
            // New entries go into the first table, the one SetPosition uses.
            m_clWklCalibration.Add(new Cl_AngleCalibration(dWinkel, dHoehe, eUnitAngle));
        }
        /// <summary>
        /// Neues Element in Kalibrierungstabelle einfügen
        /// </summary>
        /// <param name="dWinkel">Gemessener Sensorwinkel</param>
        /// <param name="dHoehe">Abgleichende Höhendifferenz</param>
        internal void AddItem_AngleCalibration2(double dWinkel, double dHoehe, eAldenorUnitAngle eUnitAngle)
        {
            m_clWklCalibration2.Add(new Cl_AngleCalibration(dWinkel, dHoehe, eUnitAngle));
        }
        public void Clear_AngleCalibration()
        {
            m_clWklCalibration.Clear();
        }
        public void Clear_AngleCalibration2()
        {
            m_clWklCalibration2.Clear();
        }
        #endregion

        /// <summary>
        /// CosinusSatz1 berechnen anhand der drei Seitenlängen
        /// </summary>
        /// <param name="dA"></param>
        /// <param name="dB"></param>
        /// <param name="dC"></param>
        /// <returns></returns>
        public static double CosinusSatz1(double dA, double dB, double dC)
        {
            // Law of cosines; the result is the angle opposite side dC, in radians. Example: 3, 4,
            // 5 give (9 + 16 − 25) / 24 = 0, so the angle is π/2. Rounding overshoots up to 1.01
            // are clamped to 1, which gives angle 0. Larger values throw, values below −1 are not
            // checked, and Math.Acos returns NaN for them.
            double dResult = (dA * dA + dB * dB - dC * dC) / (2.0 * dA * dB);
            if (dResult > 1.0)
            {
                if (dResult < 1.01)
                    dResult = 1.0;
                else
                    throw new Exception("Undefinied CosinusSatz");
            }

            dResult = Math.Acos(dResult);

            return dResult;
        }
        /// <summary>
        /// CosinusSatz2 berechnen => Dritte Seite anhand zweier Seiten und dem Teilwinkel
        /// </summary>
        /// <param name="dA"></param>
        /// <param name="dB"></param>
        /// <param name="dAlphaRad"></param>
        /// <returns></returns>
        public static double CosinusSatz2(double dA, double dB, double dAlphaRad)
        {
            // Third side from two sides and the enclosed angle. Example: 3, 4 and π/2 give 5.
            double dResult = Math.Sqrt(dA * dA + dB * dB - 2.0 * dA * dB * Math.Cos(dAlphaRad));
            return dResult;
        }
        /// <summary>
        /// Sinus Satz berechnen
        /// </summary>
        /// <param name="dGammaRad"></param>
        /// <param name="dA"></param>
        /// <param name="dC"></param>
        /// <param name="dB"></param>
        /// <returns></returns>
        public static double SinusSatz(double dGammaRad, double dA, double dC, double dB)
        {
            // Note the argument order (gamma, a, c, b). The sine rule gives the angle α opposite
            // dA, but Asin only returns angles up to π/2, so the obtuse case has to be resolved
            // below.
            double dSinTeil = Math.Sin(dGammaRad);
            double dRes = dSinTeil * dA / dC;
            double dResult = Math.Asin(dRes);

            // With β = π − γ − α, the ratios b/sin β and c/sin γ must agree for the acute α. If
            // they differ by more than 10^(k−5), where k is log10(c/sin γ) truncated toward zero,
            // the obtuse π − α is returned. Example: γ = π/2, a = 3, c = 5, b = 4 give α ≈ 0.6435
            // and both ratios equal 5, so α is kept.
            double dResult2 = Math.PI - dGammaRad - dResult;
            double dSinTeil2 = Math.Sin(dResult2);
            double dRes2 = dB / dSinTeil2;
            double dRes3 = dC / dSinTeil;
            double dDelta = Math.Abs(dRes2 - dRes3);
            double dLogDelta = Math.Log10(dRes3);
            int nLogDelta = (int)dLogDelta;
            double dPow = Math.Pow(10, nLogDelta - 5);

            if (dDelta > dPow)
                dResult = Math.PI - dResult;

            return dResult;
        }

        /// <summary>
        /// Kalibrierung des Baggerlöffels
        /// </summary>
        /// <param name="clBucket"></param>
        public void BucketCalibration(Cl_Bucket clBucket)
        {
            // nLoc records which CosinusSatz1 call was reached and is shown in the error message.
            int nLoc = 0;

            try
            {
                // Marks the bucket data as calibrated without a quick hitch.
                clBucket.m_clDimensions.m_nVersion = 1;

                // Winkel Delta berechnen
                double dTeilerresult = clBucket.m_clDimensions.Length_GI / clBucket.m_clDimensions.Length_GJ;
                double dWinkel_GvertJ_Degree = aldenorGeo.Rad2Angle(Math.Acos(dTeilerresult), eAldenorUnitAngle.Degree);

                // Längen berechnen
                double dA = clBucket.m_clDimensions.Length_GJ;
                double dB = clBucket.m_clDimensions.Length_GI;
                clBucket.m_clDimensions.Length_IJ = Math.Sqrt(dA * dA - dB * dB);
                clBucket.m_clDimensions.Distance_GG2 = (clBucket.m_clDimensions.Length_IJ - clBucket.m_clDimensions.Length_KJ);

                dA = clBucket.m_clDimensions.Length_KJ;
                clBucket.m_clDimensions.Length_G2J = Math.Sqrt(dA * dA + dB * dB);


                // Winkel berechnen
                double dWinkel_HGJ_Delta_Degree = 180 - dWinkel_GvertJ_Degree;
                clBucket.m_clDimensions.m_dWinkel_HGJ_Delta_Degree = dWinkel_HGJ_Delta_Degree;

                clBucket.m_clDimensions.m_dWinkel_GvertJ_Degree = 90 - dWinkel_GvertJ_Degree;
                clBucket.m_clDimensions.m_dWinkel_GvertJ_Rad = aldenorGeo.Angle2Rad(clBucket.m_clDimensions.m_dWinkel_GvertJ_Degree, eAldenorUnitAngle.Degree);

                // Beta3 of this boom is 360° minus three parts: the angle between the boom length
                // and GJ (opposite BJ), Delta, and the two angles at G on either side of GF
                // (opposite DF and FH).
                if (clBucket.m_clDimensions.m_bDistinctSensorX == false)
                {
                    //Winkel BGD-Beta3 = 360-(Winkel AED-Beta1 + Winkel DG2F-Beta2 + Winkel HGJ-Delta)
                    //Strecke GF = Winkel: DG - FH - GH
                    //Winkel:  FH - GH - GF
                    //Winkel:  DF - DG - GF
                    //Winkel:  DG - GF - DF
                    //Winkel:  FH - GH - GF
                    //Winkel BGD Beta3 = Sinussatz Strecke: DG, Winkel BDG - BGD
                    double dLength_GF_GK = clBucket.m_clDimensions.m_dLength_GF;

                    nLoc = 1;

                    // Angle between GH and FH opposite GF, then the angle between DF and DG
                    // opposite GF; nLoc is set before each call so a failure names the step.
                    double dHkaGH_GFGK = CosinusSatz1(clBucket.m_clDimensions.m_dLength_GH, m_clDimensions.m_dLength_FH, dLength_GF_GK);
                    nLoc = 2;
                    double dHkaDF_DGGF = CosinusSatz1(m_clDimensions.m_dLength_DF, m_clDimensions.m_dLength_DG, dLength_GF_GK);

                    nLoc = 3;
                    // Angle between DG and GF opposite DF, plus the angle between GH and GF
                    // opposite FH, together make the part of Beta3 around G.
                    double dHkaDG_GFDF = aldenorGeo.Rad2Angle(CosinusSatz1(m_clDimensions.Length_DG, dLength_GF_GK, m_clDimensions.Length_DF), eAldenorUnitAngle.Degree);
                    nLoc = 4;
                    double dHkaFH_HGGF = aldenorGeo.Rad2Angle(CosinusSatz1(clBucket.m_clDimensions.m_dLength_GH, dLength_GF_GK, m_clDimensions.Length_FH), eAldenorUnitAngle.Degree);
                    double dHka_DGGF_FHHG = dHkaDG_GFDF + dHkaFH_HGGF;

                    //Winkel:  DG - GF - DF
                    //Winkel:  FH - GH - GF
                    //Winkel BGD-Beta3 = 360-(Winkel AED-Beta1 + Winkel DG2F-Beta2 + Winkel HGJ-Delta)
                    nLoc = 5;
                    double dHkaAB_BGGD = aldenorGeo.Rad2Angle(CosinusSatz1(m_clDimensions.m_dLength, clBucket.m_clDimensions.m_dLength_GJ, clBucket.m_clDimensions.m_dLength_BJ), eAldenorUnitAngle.Degree);
                    double dHka_GFGK_GHFH = aldenorGeo.Rad2Angle(dHkaGH_GFGK, eAldenorUnitAngle.Degree);
                    double dHka_FFGK_DFFD = aldenorGeo.Rad2Angle(dHkaDF_DGGF, eAldenorUnitAngle.Degree);
                    m_clDimensions.m_dWinkel_BGD_Beta3_Degree = 360 - (dHkaAB_BGGD + dWinkel_HGJ_Delta_Degree + dHka_DGGF_FHHG);

                    // Gegenkathete zu MeasurX
                    double dGammaRad = Math.Asin(m_clDimensions.m_dLength_DG / m_clDimensions.m_dLength * Math.Sin(aldenorGeo.Angle2Rad(m_clDimensions.m_dWinkel_BGD_Beta3_Degree, eAldenorUnitAngle.Degree)));
                    double dGammaAngle = aldenorGeo.Rad2Angle(dGammaRad, eAldenorUnitAngle.Degree);
                    double dHka_BGDMessX_ = 180 - (m_clDimensions.m_dWinkel_BGD_Beta3_Degree + dGammaAngle);
                }

            }
            catch
            {
                // Any exception, including one from CosinusSatz1, ends here. Values written to the
                // bucket and to Beta3 before the failure stay as they are.
                MessageBox.Show(String.Format("Error #{0} Cosinussatz: Please check bucket data!", nLoc));
                return;
            }

        }

        /// <summary>
        /// Kalibrierung des Baggerlöffels mit QuickHitch und Tiltrotator
        /// </summary>
        /// <param name="clBucket"></param>
        /// <param name="clQuickHitchDimensions"></param>
        /// <param name="clTiltRotatorDimensions"></param>
        public void BucketCalibration(Cl_Bucket clBucket, Cl_QuickHitchDimensions clQuickHitchDimensions, Cl_TiltRotatorDimensions clTiltRotatorDimensions)
        {
            int nLoc = 0;

            try
            {
                // Both flags are cleared first, so every early return leaves them false.
                clBucket.m_clDimensions.m_bWithQuickHitch = false;
                clBucket.m_clDimensions.m_bWithTiltrotator = false;

                // Without a quick hitch, the method falls back to the simpler calibration, or
                // refuses a tilt rotator on its own.
                if (Cl_QuickHitchDimensions.IsNullOrEmpty(clQuickHitchDimensions))
                {
                    if (Cl_TiltRotatorDimensions.IsNullOrEmpty(clTiltRotatorDimensions))
                    {
                        BucketCalibration(clBucket);
                        return;
                    }
                    else
                    {
                        MessageBox.Show(String.Format("Error Tiltrotator without QuickHitch: Please check bucket data!", nLoc));
                        return;
                    }
                }

                // Version 2 means calibrated with a quick hitch; the tilt rotator is stored or
                // cleared to match the input.
                clBucket.m_clDimensions.m_nVersion = 2;
                clBucket.m_clDimensions.m_bWithQuickHitch = true;
                clBucket.m_clDimensions.m_clQuickHitchDimensions.Set(clQuickHitchDimensions);
                if (Cl_TiltRotatorDimensions.IsNullOrEmpty(clTiltRotatorDimensions) == true)
                {
                    clBucket.m_clDimensions.m_bWithTiltrotator = false;
                    clBucket.m_clDimensions.m_clTiltRotatorDimensions.Clear();
                }
                else
                {
                    clBucket.m_clDimensions.m_bWithTiltrotator = true;
                    clBucket.m_clDimensions.m_clTiltRotatorDimensions.Set(clTiltRotatorDimensions);
                }

                // Winkel Delta berechnen
                double dTeilerresult = clBucket.m_clDimensions.Length_GI / clBucket.m_clDimensions.Length_GJ;
                double dWinkel_GvertJ_Degree = aldenorGeo.Rad2Angle(Math.Acos(dTeilerresult), eAldenorUnitAngle.Degree);

                // Längen berechnen
                double dA = clBucket.m_clDimensions.Length_GJ;
                double dB = clBucket.m_clDimensions.Length_GI;
                clBucket.m_clDimensions.Length_IJ = Math.Sqrt(dA * dA - dB * dB);
                clBucket.m_clDimensions.Distance_GG2 = (clBucket.m_clDimensions.Length_IJ - clBucket.m_clDimensions.Length_KJ);

                dA = clBucket.m_clDimensions.Length_KJ;
                clBucket.m_clDimensions.Length_G2J = Math.Sqrt(dA * dA + dB * dB);

                // Winkel berechnen
                clBucket.m_clDimensions.m_dWinkel_HGJ_Delta_Degree = 180 - dWinkel_GvertJ_Degree;

                clBucket.m_clDimensions.m_dWinkel_GvertJ_Degree = 90 - dWinkel_GvertJ_Degree;
                clBucket.m_clDimensions.m_dWinkel_GvertJ_Rad = aldenorGeo.Angle2Rad(clBucket.m_clDimensions.m_dWinkel_GvertJ_Degree, eAldenorUnitAngle.Degree);

                // QuickHitch
                clBucket.m_clQuickHitch.Dimensions.Set(clQuickHitchDimensions);

                // TiltRotator 
                clBucket.m_clTiltRotator.Dimensions.Set(clTiltRotatorDimensions);
            }
            catch
            {
                MessageBox.Show(String.Format("Error Bucket-Calibration (Version 1): Please check bucket data!", nLoc));
                return;
            }
        }



        #region DrawBothPosition
        /// <summary>
        /// Darstellung der Stick-Sensor Position in VectorDraw
        /// </summary>
        internal void DrawPoint1Position(vdDocument clVdDocument, double dRadius, System.Drawing.Color clColor)
        {
            Point3D clNew = new Point3D(m_clPosition1.X, m_clPosition1.Y, m_clPosition1.Z);

            // The first call creates a sphere on layer "Pilot_Debug" at the position. Later calls
            // move that sphere by the difference from the last drawn position. Example: last (0,
            // 0, 0) and new (1, 2, 0) give an offset of (1, 2, 0). Radius and colour only apply
            // when the sphere is created.
            if (m_vdHDL_PointPosition1 == null)
            {
                m_clLastPointPosition1 = new Point3D(clNew.X, clNew.Y, clNew.Z);
                m_vdHDL_PointPosition1 = CL_aldenorVDRAW.CreateSphere(clVdDocument, clNew, dRadius, "Pilot_Debug", clColor, null);
            }
            else
            {
                gPoint clDelta = new gPoint(clNew.X - m_clLastPointPosition1.X, clNew.Y - m_clLastPointPosition1.Y, clNew.Z - m_clLastPointPosition1.Z);
                // The stored position is updated before the move, so the next call measures its
                // offset from this position.
                m_clLastPointPosition1.Set(clNew);

                Matrix clOffsetMatrix = new Matrix();

                // Versetzen des Objektes
                clOffsetMatrix.IdentityMatrix();
                clOffsetMatrix.Offset = clDelta;

                vdPolyface vdBase = (vdPolyface)clVdDocument.FindFromHandle(m_vdHDL_PointPosition1, typeof(vdPolyface));
                vdBase.Transformby(clOffsetMatrix);
                vdBase.Update();
                vdBase.Invalidate();
            }
        }
        /// <summary>
        /// Löschen der Bucket-Sensor Position in VectorDraw
        /// </summary>
        internal void DeletePoint1Position(vdDocument clVdDocument)
        {
            // Resetting the handle makes the next DrawPoint1Position create a fresh sphere, which
            // also resets the stored position.
            if (m_vdHDL_PointPosition1 != null)
            {
                vdPolyface vdBase = (vdPolyface)clVdDocument.FindFromHandle(m_vdHDL_PointPosition1, typeof(vdPolyface)); ;
                vdBase.Deleted = true;
                vdBase.Update();
                vdBase.Invalidate();

                m_vdHDL_PointPosition1 = null;
            }
        }

        /// <summary>
        /// Darstellung der Stick-Sensor Position in VectorDraw
        /// </summary>
        internal void DrawPoint2Position(vdDocument clVdDocument, double dRadius, System.Drawing.Color clColor)
        {
            Point3D clNew = new Point3D(m_clPosition2.X, m_clPosition2.Y, m_clPosition2.Z);

            // Same create-or-move scheme as DrawPoint1Position, applied to the end point
            // Position2.
            if (m_vdHDL_PointPosition2 == null)
            {
                m_clLastPointPosition2 = new Point3D(clNew.X, clNew.Y, clNew.Z);
                m_vdHDL_PointPosition2 = CL_aldenorVDRAW.CreateSphere(clVdDocument, clNew, dRadius, "Pilot_Debug", clColor, null);
            }
            else
            {
                gPoint clDelta = new gPoint(clNew.X - m_clLastPointPosition2.X, clNew.Y - m_clLastPointPosition2.Y, clNew.Z - m_clLastPointPosition2.Z);
                m_clLastPointPosition2.Set(clNew);

                Matrix clOffsetMatrix = new Matrix();

                // Versetzen des Objektes
                clOffsetMatrix.IdentityMatrix();
                clOffsetMatrix.Offset = clDelta;

                vdPolyface vdBase = (vdPolyface)clVdDocument.FindFromHandle(m_vdHDL_PointPosition2, typeof(vdPolyface));
                vdBase.Transformby(clOffsetMatrix);
                vdBase.Update();
                vdBase.Invalidate();
            }
        }
        /// <summary>
        /// Löschen der Bucket-Sensor Position in VectorDraw
        /// </summary>
        internal void DeletePoint2Position(vdDocument clVdDocument)
        {
            // Resetting the handle makes the next DrawPoint2Position create a new sphere.
            if (m_vdHDL_PointPosition2 != null)
            {
                vdPolyface vdBase = (vdPolyface)clVdDocument.FindFromHandle(m_vdHDL_PointPosition2, typeof(vdPolyface)); ;
                vdBase.Deleted = true;
                vdBase.Update();
                vdBase.Invalidate();

                m_vdHDL_PointPosition2 = null;
            }
        }
        #endregion
    }
}
