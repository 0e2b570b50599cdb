/*
 * Models a tracked loader as a chain of machine parts (crawler, upper carriage, boom, bucket),
 * turns sensor readings into world positions for each part, and draws the parts and marker spheres
 * in a VectorDraw document. Fixed geometry lives in machine raw coordinates as offset vectors from
 * the slewing base point. DataChanged is the per-measurement entry point. It builds a tilted plane
 * from the two upper-carriage tilts in Calculate_OberwagenEbene, maps the offsets through that
 * plane, rotates everything about Z by the heading, and then shifts the whole machine so the
 * computed GPS point lands on the measured GPS position. Draw then rebuilds the block inserts from
 * those positions each cycle, rotates them into place and sets the view. The constructor must have
 * run Initialize, and Initialize_VD must have attached a document before any drawing call.
 * Properties without XmlIgnore are persisted as settings through SerializeXML and DeserializeXML.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

using aldenor.GEO;
using aldenor.Matrix;
using aldenor.VDRAW;

namespace talreLia
{
    /// <summary>
    /// Diese Klasse implementiert einen Bagger
    /// </summary>
    public class Cl_Loader : CL_BaseMachine
    {
        #region Definitions

        // Achtung: diese Punkte liegen im Rohkooordinatensystem des Baggers!!!
        internal Point3D m_clBasePnt_Drehkreuz;                         // Basispunkt Drehkreuz
        /// <summary>
        /// Offset vector from the slewing base point to the GPS antenna, in machine raw
        /// coordinates. DataChanged and GpsPosition_Simulation map it through the tilt plane to
        /// place the antenna relative to the base point.
        /// </summary>
        internal Point3D m_clDistBasePnt2GPS;                           // Distanz Basispunkt zum GPS-Punkt
        /// <summary>
        /// Track width; Insert_Oberwagen and Insert_Oberwagen_2 pass it as a size argument when
        /// inserting the crawler, cab and upper-carriage blocks.
        /// </summary>
        internal double m_dWidth;                                           // Breite Raupe
        /// <summary>
        /// Height of the base point above ground; Insert_Oberwagen passes it as a size argument
        /// only for the crawler insert.
        /// </summary>
        internal double m_dBasePntHoehe;                                 // hoehe des Basispunktes ueber Boden

        // alle nicht m_bReferenceZero-abhaengigen Positionen und Richtungen 
        internal Point3D m_clAktGPS_Position;		                            // akt. position * m_bReferenceZero
        /// <summary>
        /// World position of the slewing base point, written by DataChanged: the plane origin is
        /// rotated by the heading and then shifted by the GPS correction. DataChanged assigns new
        /// objects to this field, so a reference read earlier no longer follows later updates.
        /// </summary>
        internal Point3D m_clAktBasePnt_Drehkreuz;                      // akt. position * m_bReferenceZero
        /// <summary>
        /// Boom root mapped through the tilt plane from m_clDistBasePnt2Ausleger alone, without the
        /// extra offset. It is neither rotated by the heading nor shifted afterwards, so it stays
        /// in tilted machine coordinates.
        /// </summary>
        internal Point3D m_clAktBasePnt_Ausleger0;                      // akt Position Ausleger0 * m_bReferenceZero
        /// <summary>
        /// Heading of the upper carriage in m_eUnitAngles units. DataChanged uses it to build the Z
        /// rotation matrix, and Draw and SetView use it to turn the inserts and the view.
        /// </summary>
        internal double m_dOberwagenRichtung;                           // Ausrichtung (Drehung) Bagger * m_bReferenceZero
        /// <summary>
        /// Calibrated longitudinal tilt. Calculate_OberwagenEbene overwrites it with the normalized
        /// sensor value on every call, so anything written through the property only lasts until
        /// the next update.
        /// </summary>
        internal double m_dOberwagenNeigung_X;                          // neigung bezüglich der x-achse * m_bReferenceZero
        /// <summary>
        /// Calibrated transverse tilt, also overwritten by Calculate_OberwagenEbene. DataChanged
        /// passes it to the boom and bucket as their side rotation, and Draw tilts the boom and
        /// bucket inserts about X by its negative.
        /// </summary>
        internal double m_dOberwagenNeigung_Y;                          // neigung bezüglich der y-achse * m_bReferenceZero
        /// <summary>
        /// Persisted offset from the base point to the boom root, in machine raw coordinates.
        /// </summary>
        internal Point3D m_clDistBasePnt2Ausleger;                      // Distanz Basispunkt zum Punkt 0 Ausleger
        /// <summary>
        /// Extra offset that DataChanged adds to m_clDistBasePnt2Ausleger only when it positions
        /// the boom; m_clAktBasePnt_Ausleger0 ignores it.
        /// </summary>
        internal Point3D m_clDistOffset2Ausleger;                      // Zusaetzliche Distanz Basispunkt zu m_clDistBasePnt2Ausleger
        /// <summary>
        /// Scratch vector recomputed in each DataChanged as the sum of the two boom offsets. For
        /// example, (1,0,2) plus (0.2,0,0) gives (1.2,0,2).
        /// </summary>
        internal Point3D m_clDistBasePnt2AuslegerAndOffset;             // Distanz Basispunkt zum Punkt 0 Ausleger incl Offset

        /// <summary>
        /// Turns the raw longitudinal tilt reading into a normalized angle through NormalizedAngle
        /// in Calculate_OberwagenEbene. Being public and serialized, it is restored with the
        /// settings.
        /// </summary>
        internal Cl_AngleCalibrationUpperCarriage m_clCalibrationOberwagenNeigung_X = new Cl_AngleCalibrationUpperCarriage();   // Calibrierung FA-PLL !!
        internal Cl_AngleCalibrationUpperCarriage m_clCalibrationOberwagenNeigung_Y = new Cl_AngleCalibrationUpperCarriage();   // Calibrierung FA-PLL !!
        /// <summary>
        /// Boom state. SetPosition in DataChanged fills m_clPosition1 and m_clPosition2, which are
        /// then rotated and shifted into world coordinates.
        /// </summary>
        internal Cl_Boom m_clAusleger1 = new Cl_Boom();                // Ausleger
        /// <summary>
        /// Bucket state. It is positioned from the boom in DataChanged, and its corner points and
        /// reference point feed the drawing, the view and the reference-point queries.
        /// </summary>
        internal CL_LoadingShovel m_clLadeLoeffel = new CL_LoadingShovel();        // Ladeloeffel

        // Berechnungsgroessen fuer Ebene und Oberwagen
        internal Ebene m_clOberwagenEbene = new Ebene();                // Ebene der Oberwagenposition
        /// <summary>
        /// Three working points handed to the plane calculation. Initialize sizes the list to three
        /// entries; Calculate_OberwagenEbene indexes 0 to 2 and would fail on a shorter list.
        /// </summary>
        internal List<Point3D> m_liZielPkt = new List<Point3D>();       // Liste der Berechnungspunkte
        /// <summary>
        /// Holds the three source/target point pairs. Set_3D fills the rotation angles
        /// m_dRotationsWinkel_X and m_dRotationsWinkel_Y, which Draw reads to tilt the
        /// upper-carriage inserts.
        /// </summary>
        internal aldenorTransformation m_clOberwagenTrans = new aldenorTransformation();
        /// <summary>
        /// After Initialize this refers to the last of the three point pairs it created; the pairs
        /// themselves are reached through m_clOberwagenTrans.m_liPoints.
        /// </summary>
        internal aldenorPointTransform m_clTransPoint = null;               // Punkttransformation zur Berechnung von Drehwinkel und Neigung
        internal bool m_bShowTransData = true;                          // true Anzeige Daten der Transformation in der Konsole
        /// <summary>
        /// Reused 3x3 Z rotation matrix. DataChanged clears and refills it on every call, so its
        /// content always belongs to the latest heading.
        /// </summary>
        internal CL_aldenorMatrix m_clZRotationMatrix = new CL_aldenorMatrix(3, 3);

        //Handles der Zeichnungsteile
        internal vdHandle m_vdHDL_Oberwagen1 = null;                    // Handle des Oberwagens
        internal vdHandle m_vdHDL_RaupeSolo1 = null;                    // Handle der Bagger-Raupe
        internal vdHandle m_vdHDL_KabineSolo1 = null;                   // Handle der Bagger-Kabine
        internal vdHandle m_vdHDL_OberwagenSolo1 = null;                // Handle des Bagger-Oberwagens
        internal vdHandle m_vdHDL_Ausleger1 = null;                     // Handle des Auslegers 1
        /// <summary>
        /// Scale and rotation matrix for boom 1; not written by any code in this class.
        /// </summary>
        internal Matrix m_vdMat_Ausleger1 = null;                       // Massstabs- u. Drehmatrix des Auslegers 1
        internal vdInsert m_vdInsert_Ausleger1 = null;                  // Insert des Auslegers 1
        internal vdHandle m_vdHDL_LadeLoeffel = null;                   // Handle des LadeLoeffels

        /// <summary>
        /// Inserts making up the upper carriage and crawler. Update_Oberwagen empties and refills
        /// this collection on every Draw, and Draw rotates the whole group.
        /// </summary>
        internal vdEntities m_vdEnts_Oberwagen1 = null;                 // alle Teile des Oberwagens
        /// <summary>
        /// Boom inserts, rebuilt in Update_Ausleger and rotated as a group in Draw.
        /// </summary>
        internal vdEntities m_vdEnts_Ausleger1 = null;                  // alle Teile des Auslegers
        /// <summary>
        /// Bucket inserts, rebuilt in Update_Ladeloeffel and rotated as a group in Draw.
        /// </summary>
        internal vdEntities m_vdEnts_LadeLoeffel = null;                // alle Teile des Ladeloeffels

        /// <summary>
        /// Where the bucket reference sphere was last drawn. DrawEquipmentReferencePoint moves the
        /// existing sphere by the difference to this point instead of creating a new one.
        /// </summary>
        internal Point3D m_clLastBucketRefPoint = null;
        /// <summary>
        /// Last drawn position of the base-point marker, used in the same delta-move way by
        /// DrawBasePointPosition.
        /// </summary>
        internal Point3D m_clLastBasePointPosition = null;
        /// <summary>
        /// Last drawn position of the GPS marker sphere, used by DrawGpsPointPosition to move the
        /// marker by a delta.
        /// </summary>
        internal Point3D m_clLastGpsPointPosition = null;
        /// <summary>
        /// Clip distance behind the bucket in the lengthwise view. SetView combines it with the
        /// bucket's distance from the base point.
        /// </summary>
        internal double m_dClipDistLoadingShovelBack = 1;
        /// <summary>
        /// Clip distance in front of the bucket in the lengthwise view, added to the bucket's
        /// distance from the base point in SetView.
        /// </summary>
        internal double m_dClipDistLoadingShovelFront = 1;
        /// <summary>
        /// Block file of the combined upper carriage. The insert code uses the separate solo
        /// blocks; this name is only used when DeleteMe removes block definitions.
        /// </summary>
        internal string m_csBlockOberwagen = string.Empty;              // FullPathFilename des Blocks des Oberwagens
        internal string m_csBlockRaupeSolo = string.Empty;              // FullPathFilename des Blocks der Raupe
        internal string m_csBlockKabineSolo = string.Empty;             // FullPathFilename des Blocks der Kabine
        internal string m_csBlockOberwagenSolo = string.Empty;          // FullPathFilename des Blocks des Oberwagensolo
        internal string m_csBlockAusleger1 = string.Empty;              // FullPathFilename des Blocks des Ausleger 1
        internal string m_csBlockLadeLoeffel = string.Empty;            // FullPathFilename des Blocks der Kippschaufel
        /// <summary>
        /// Rectangular bucket block used in the lengthwise view. Initialize_VD derives it from the
        /// bucket block name and falls back to that name when no such file exists.
        /// </summary>
        internal string m_csBlockLadeLoeffelRect = string.Empty;        // FullPathFilename des Blocks des Ladeloeffels in Rechteckform

        //Allgemeine Eigenschaften
        internal string m_csLayerLoader = "OBMENO_Pilot_1";     //Layername Bagger
        /// <summary>
        /// Layer of the bucket reference sphere created by DrawEquipmentReferencePoint.
        /// </summary>
        internal string m_csLayerLoadingShovel = "OBMENO_Pilot_2";         //Layername Schaufel
        internal string m_csLayerLoaderDGM = "OBMENO_Pilot_3";     //Layername Bagger Line
        /// <summary>
        /// When true, DataChanged writes the Z differences between the GPS point, the boom root and
        /// the base point to the log file after each update.
        /// </summary>
        internal bool m_bTraceOn = false;                   // Trace ein/aus

        // Nachfolgende Eigenschaften werden NICHT serialisiert
        internal bool m_bOberwagenneigungenNull = false;    //Ausgabe der Systemdaten mit Oberwagenneigungen auf Null setzen
        #endregion

        #region Konstruktor
        /// <summary>
        /// Constructor
        /// </summary>
        public Cl_Loader()
        {
            // Must run before any DataChanged or GpsPosition_Simulation call, because those index
            // the three transformation point pairs and target points created here. XmlSerializer
            // also goes through this constructor when loading.
            Initialize();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Pixelgröße bei PickBlocks
        /// </summary>
        [XmlIgnore]
        public int PickSize
        {
            // Reads straight from the document attached by Initialize_VD. The setter changes the
            // pick size for the whole document, not only for this machine.
            get { return m_vdDocument.GlobalRenderProperties.PickSize; }
            set { m_vdDocument.GlobalRenderProperties.PickSize = value; }
        }
        /// <summary>
        /// Hole oder setze den aktuellen Basispunkt des Bagger - entspricht dem Drehkreuz
        /// </summary>
        [XmlIgnore]
        public override Point3D AktBasisPkt
        {
            get { return m_clAktBasePnt_Drehkreuz; }
            // Writes through Set into the existing point object rather than replacing the field.
            // The getter returns the live object, so callers that modify it change the machine
            // state.
            set { m_clAktBasePnt_Drehkreuz.Set(value); }
        }
        /// <summary>
        /// Hole den aktuellen Basispunkt des Bagger - entspricht dem Drehkreuz
        /// </summary>
        [XmlIgnore]
        public Point3D AktBasisPkt_Drehkreuz
        {
            // Same live point as AktBasisPkt. DataChanged replaces the object, so references kept
            // across updates go stale.
            get { return m_clAktBasePnt_Drehkreuz; }
            set { m_clAktBasePnt_Drehkreuz.Set(value); }
        }
        /// <summary>
        /// Hole die GPS_Position	-
        /// </summary>
        [XmlIgnore]
        public Point3D GPS_Position
        {
            // Measured GPS position, an inherited field. DataChanged overwrites it with each new
            // measurement, and it is the target the computed antenna point is shifted onto.
            get { return m_clGPS_Position; }
            set { m_clGPS_Position.Set(value); }
        }
        /// <summary>
        /// Hole den aktuellen GPS_Position	-
        /// </summary>
        [XmlIgnore]
        public Point3D AktGPS_Position
        {
            // Computed antenna position. After DataChanged it matches the measured GPS position,
            // because the correction offset is built from exactly these two points.
            get { return m_clAktGPS_Position; }
            set { m_clAktGPS_Position.Set(value); }
        }
        /// <summary>
        /// Hole die DstanzBasispunkt2GPSPosition	- 3D Vektor
        /// </summary>
        public Point3D DistBasePnt2GPS
        {
            // Persisted geometry; it has no XmlIgnore, so SerializeXML writes it with the
            // settings.
            get { return m_clDistBasePnt2GPS; }
            set { m_clDistBasePnt2GPS.Set(value); }
        }
        /// <summary>
        /// Hole oder setze DistBasePnt2Ausleger - 3D Vektor
        /// </summary>
        public Point3D DistBasePnt2Ausleger
        {
            get { return m_clDistBasePnt2Ausleger; }
            // Persisted boom-root offset. Changing it only takes effect at the next DataChanged.
            set { m_clDistBasePnt2Ausleger.Set(value); }
        }
        /// <summary>
        /// Hole oder setze DistOffset2Ausleger - 3D Vektor
        /// </summary>
        public Point3D DistOffset2Ausleger
        {
            get { return m_clDistOffset2Ausleger; }
            // Persisted extra boom offset, used only for the boom's position and not for
            // m_clAktBasePnt_Ausleger0.
            set { m_clDistOffset2Ausleger.Set(value); }
        }
        /// <summary>
        /// Hohe des Basispunktes über Boden
        /// </summary>
        public double BasePntHoehe
        {
            get { return m_dBasePntHoehe; }
            // Persisted; read only when Insert_Oberwagen scales the crawler block.
            set { m_dBasePntHoehe = value; }
        }
        /// <summary>
        /// Breite Raupe
        /// </summary>
        public double Width { get { return m_dWidth; } set { m_dWidth = value; } }

        /// <summary>
        /// Hole oder setze Ausleger 1 - 2D Vektor
        /// </summary>
        public Cl_Boom Ausleger1 { get { return m_clAusleger1; } set { m_clAusleger1 = value; } }
        /// <summary>
        /// Hole oder setze den LadeLoeffel
        /// </summary>
        public CL_LoadingShovel LadeLoeffel { get { return m_clLadeLoeffel; } set { m_clLadeLoeffel = value; } }
        /// <summary>
        /// Hole die Calibarierung Fahrzeuglaengsrichtung	-
        /// </summary>
        public Cl_AngleCalibrationUpperCarriage CalibrationOberwagenNeigung_X
        {
            // Persisted calibration for the longitudinal tilt, applied on every
            // Calculate_OberwagenEbene call.
            get { return m_clCalibrationOberwagenNeigung_X; }
            set { m_clCalibrationOberwagenNeigung_X = value; }
        }
        /// <summary>
        /// Hole die Calibrierung Oberwagenneigung Y
        /// </summary>
        public Cl_AngleCalibrationUpperCarriage CalibrationOberwagenNeigung_Y
        {
            // Persisted calibration for the transverse tilt, applied on every
            // Calculate_OberwagenEbene call.
            get { return m_clCalibrationOberwagenNeigung_Y; }
            set { m_clCalibrationOberwagenNeigung_Y = value; }
        }
        /// <summary>
        /// true: Anzeige Daten der Transformation in der Konsole
        /// </summary>
        [XmlIgnore]
        public bool ShowTransData
        {
            // Runtime-only switch; not read by code in this class.
            get { return m_bShowTransData; }
            set { m_bShowTransData = value; }
        }
        /// <summary>
        /// Hole die Transformation Oberwagen
        /// </summary>
        [XmlIgnore]
        public aldenorTransformation OberwagenTrans
        {
            // Runtime state rebuilt by Calculate_OberwagenEbene. Replacing the object with one
            // that lacks the three point pairs would break that method.
            get { return m_clOberwagenTrans; }
            set { m_clOberwagenTrans = value; }
        }
        /// <summary>
        /// Hole die Ebene Oberwagen
        /// </summary>
        [XmlIgnore]
        public Ebene OberwagenEbene
        {
            // Tilted plane recomputed on every Calculate_OberwagenEbene call; DataChanged and
            // GpsPosition_Simulation map offsets through it with GetPoint.
            get { return m_clOberwagenEbene; }
            set { m_clOberwagenEbene = value; }
        }
        /// <summary>
        /// Hole oder setze Oberwagenrichtung	-
        /// </summary>
        [XmlIgnore]
        public double OberwagenRichtung
        {
            get { return m_dOberwagenRichtung; }
            // Setting this alone moves nothing; the heading is only applied in the next
            // DataChanged, Draw or SetView.
            set { m_dOberwagenRichtung = value; }
        }
        /// <summary>
        /// Hole die OberwagenNeigung_X
        /// </summary>
        [XmlIgnore]
        public double OberwagenNeigung_X
        {
            // Value in m_eUnitAngles units after calibration, overwritten by the next tilt
            // calculation.
            get { return m_dOberwagenNeigung_X; }
            set { m_dOberwagenNeigung_X = value; }
        }
        /// <summary>
        /// Hole OberwagenNeigung_Y
        /// </summary>
        [XmlIgnore]
        public double OberwagenNeigung_Y
        {
            // Transverse tilt after calibration. Draw uses it as the side tilt of the boom and
            // bucket.
            get { return m_dOberwagenNeigung_Y; }
            set { m_dOberwagenNeigung_Y = value; }
        }


        /// <summary>
        /// Keeps the machine's choice of bucket reference point and the bucket's own setting the
        /// same. A null bucket leaves only the machine field changed.
        /// </summary>
        [XmlIgnore]
        public eEquipmentReference BucketReferencePointPosition
        {
            get { return m_eEquipmentReference; }
            set
            {
                m_eEquipmentReference = value;
                if (LadeLoeffel != null) LadeLoeffel.ReferencePointPosition = value;
            }
        }
        /// <summary>Hole TrueFalse Referenzpunkt positioniert</summary>
        /// <returns></returns>
        public override bool ActualEquipmentReferencePointDefinied
        {
            get
            {
                // A NaN X coordinate marks a bucket reference point that has not been computed
                // yet; a missing bucket also counts as undefined.
                if (m_clLadeLoeffel != null) return !Double.IsNaN(m_clLadeLoeffel.ActualReferencePoint.X);
                return false;
            }
        }
        /// <summary>
        /// Hole den Referenzpunkt in Bagger-Rohkoordinaten
        /// </summary>
        public override Point3D ActualEquipmentReferencePoint
        {
            get
            {
                // Returns a new point built from the bucket's reference point, so a caller cannot
                // move the bucket's own point through the result.
                if (m_clLadeLoeffel != null) return new Point3D(m_clLadeLoeffel.ActualReferencePoint);
                return new Point3D();
            }
        }
        /// <summary>
        /// Hole oder setze Rueckwaerts Clipping des Bildfensters
        /// </summary>
        public double ClipDistanceLoadingShovelBack
        {
            get { return m_dClipDistLoadingShovelBack; }
            set
            {
                m_dClipDistLoadingShovelBack = value;
            }
        }
        /// <summary>
        /// Hole oder setze Vorwaerts Clipping des Bildfensters
        /// </summary>
        public double ClipDistanceLoadingShovelFront
        {
            get { return m_dClipDistLoadingShovelFront; }
            set
            {
                m_dClipDistLoadingShovelFront = value;
            }
        }
        /// <summary>
        /// Hole oder setze m_bTraceOn - ein/aus der Trace
        /// </summary>
        [XmlIgnore]
        public bool TraceOn { get { return m_bTraceOn; } set { m_bTraceOn = value; } }

        /// <summary>
        /// Hole Oder setze Oberwagenneigungen auf Null setzen
        /// </summary>
        [XmlIgnore]
        public bool OberwagenneigungenNull
        {
            get { return m_bOberwagenneigungenNull; }

            set { m_bOberwagenneigungenNull = value; }
        }

        /// <summary>Hole den Referenzpunkt in Bagger-Rohkoordinaten</summary>
        /// <param name="eReference">eEquipmentReference = gewünschter Referenzpunkt.</param>
        /// <returns></returns>
        public override Point3D EquipmentReferencePoint(eEquipmentReference eReference)
        {
            // Left maps to bucket corner m_clPosition4, Right to corner m_clPosition3, and Middle
            // to the bucket midpoint. Any other value, such as Auto, returns the freshly
            // constructed point unchanged.
            Point3D clPoint = new Point3D();
            switch (eReference)
            {
                case eEquipmentReference.Left: clPoint.Set(m_clLadeLoeffel.m_clPosition4); break;
                case eEquipmentReference.Middle: clPoint.Set(m_clLadeLoeffel.ActualMidPoint); break;
                case eEquipmentReference.Right: clPoint.Set(m_clLadeLoeffel.m_clPosition3); break;
            }
            return clPoint;
        }

        #endregion

        #region Funktionen, klassen lokal
        /// <summary>
        /// Init aller Parameter
        /// </summary>
        public void Initialize()
        {
            // Allgemein
            m_clGPS_Position = new Point3D();              // Referenzpunkt des Baggers, Drehkreuz
            // Every position gets a new object here, so references taken before a second
            // Initialize call no longer follow the machine.
            m_clBasePnt_Drehkreuz = new Point3D();
            m_clAktGPS_Position = new Point3D();
            m_clAktBasePnt_Drehkreuz = new Point3D();
            m_clAktBasePnt_Ausleger0 = new Point3D();
            m_dBasePntHoehe = 0;
            // Default track width of 2.5, used until settings are loaded or the property is set.
            m_dWidth = 2.5;

            // Winkel
            m_dOberwagenRichtung = 0;                   // Richtung	 * m_bReferenceZero
            m_dOberwagenNeigung_X = 0;                  // Neigung	 * m_bReferenceZero
            m_dOberwagenNeigung_Y = 0;                  // Neigung	 * m_bReferenceZero

            // Abstände nach KGDaten.INI
            m_clDistBasePnt2GPS = new Point3D();
            // Geometry offsets start at a fresh Point3D and are expected to be filled from
            // persisted settings.
            m_clDistBasePnt2Ausleger = new Point3D();
            m_clDistOffset2Ausleger = new Point3D();
            m_clDistBasePnt2AuslegerAndOffset = new Point3D();

            // Ausleger
            m_clAusleger1.m_clDimensions.m_dLength = 4.62;
            // Boom defaults: length 4.62 and zero angles. The last tilt starts equal to the
            // measured angle, so the first comparison sees no change.
            m_clAusleger1.m_dMeasuredAngleRad = aldenorGeo.Grad2Rad(0);
            m_clAusleger1.m_dNormalizedAngleRad = aldenorGeo.Grad2Rad(0);
            m_clAusleger1.m_dNeigungLastRad = m_clAusleger1.m_dMeasuredAngleRad;
            m_clAusleger1.m_dRotationLast = 0;
            // Both boom end points start fresh and are filled by SetPosition in DataChanged.
            m_clAusleger1.m_clPosition1 = new Point3D();   // this position is in Excavator Rough coordinates
            m_clAusleger1.m_clPosition2 = new Point3D();   // this position is in Excavator Rough coordinates

            // Ladeloeffel
            m_clLadeLoeffel.m_clDimensions.m_dBreite = 2.2;
            m_clLadeLoeffel.m_clDimensions.m_dLength_GI = 0.3;
            m_clLadeLoeffel.m_clDimensions.m_dLength_IJ = 1.2;

            // Berechnung Ortung
            for (int i = 0; i < 3; i++)
            {
                m_clTransPoint = new aldenorPointTransform();
                m_clTransPoint.m_csPntNoUrsprung = (i + 1).ToString();
                m_clTransPoint.m_csPntNoZiel = (i + 1).ToString();
                m_clOberwagenTrans.m_liPoints.Add(m_clTransPoint);
                m_liZielPkt.Add(new Point3D());
            }
        } // Ende Init

        /// <summary>
        /// Berechnung Neigungswinkel
        /// </summary>
        /// <param name="clFromPoint">Punkt 1</param>
        /// <param name="clToPoint">Punkt 2</param>
        /// <param name="bDoX">Prozedur entweder mit X- oder mit Y-Achse</param>
        /// <returns>Neigungswinkel</returns>
        public double Neigungswinkel(Point3D clFromPoint, Point3D clToPoint, bool bDoX)
        {
            // Slope angle between two points: the height difference over the horizontal difference
            // along X (bDoX) or Y. For example, from (0,0,0) to (10,0,1) with bDoX gives
            // Atan2(1,10) ≈ 0.0997 rad ≈ 5.71°, converted to m_eUnitAngles. With no horizontal
            // difference, Atan2 still returns ±90° instead of dividing by zero.
            double y = clToPoint.Z - clFromPoint.Z;
            double x = bDoX ? clToPoint.X - clFromPoint.X : clToPoint.Y - clFromPoint.Y;
            double dNeigungswinkel = Math.Atan2(y, x);			// Neigungswinkel

            dNeigungswinkel = aldenorGeo.Rad2Angle(dNeigungswinkel, m_eUnitAngles);

            return dNeigungswinkel;
        }

        /// <summary>
        /// Berechnung der Oberwagen-Ebene und der Transformationsparameter Berechnung der OberwagenNeigung
        /// Ebene muss immer berechnet werden, weil GPS-Position (Basispunkt) veraendert werden kann.
        /// und damit ist der Oberwagen um Drehkreuz zu drehen
        /// Internal, weil die Objekt-Eigenschaften m_dOberwagenNeigung_X und m_dOberwagenNeigung_Y hier 
        /// neu berechnet werden. Da die Eigenschaften XmlIgnore sind, koennen sie nion Nodes geesetzt werden
        /// und somit darf diese Funktion NICHT von aussen aufgerufen werden!!
        /// </summary>
        /// <param name="dNewNeigung_X">Neigung in Angle</param>
        /// <param name="dNewNeigung_Y">Neigung in Angle</param>
        internal void Calculate_OberwagenEbene(double dNewNeigung_X, double dNewNeigung_Y)
        {
            // Calibrates both raw tilts and stores them as object state. This is the only place
            // the tilt fields are derived from sensor input.
            m_dOberwagenNeigung_X = m_clCalibrationOberwagenNeigung_X.NormalizedAngle(dNewNeigung_X, m_eUnitAngles);
            m_dOberwagenNeigung_Y = m_clCalibrationOberwagenNeigung_Y.NormalizedAngle(dNewNeigung_Y, m_eUnitAngles);

            // Ausgangsebene ist die x-/y-Ebene und soll gedreht werden
            // Auswahl von drei Punkten. Align Punkte würde auch gehen !!!
            m_clOberwagenTrans.m_liPoints[0].m_clPntUrsprung.Set(0, 0, 0);
            m_clOberwagenTrans.m_liPoints[1].m_clPntUrsprung.Set(10, 0, 0);
            m_clOberwagenTrans.m_liPoints[2].m_clPntUrsprung.Set(0, 10, 0);

            double dRichtung = aldenorGeo.Angle2Rad(m_dOberwagenRichtung, m_eUnitAngles);
            double dSinRich = Math.Sin(dRichtung);
            double dCosRich = Math.Cos(dRichtung);

            // Neigung ist zunaechst aus Referenzebene globac to machine (bagger-gegen Y-Achse und Bagger-gegen X-Achse)
            // Das kann man sich direkt ueberlegen
            double dSinX = Math.Sin(aldenorGeo.Angle2Rad(m_dOberwagenNeigung_X, m_eUnitAngles));
            double dSinY = Math.Sin(aldenorGeo.Angle2Rad(m_dOberwagenNeigung_Y, m_eUnitAngles));
            double dCosX = Math.Cos(aldenorGeo.Angle2Rad(m_dOberwagenNeigung_X, m_eUnitAngles));
            double dCosY = Math.Cos(aldenorGeo.Angle2Rad(m_dOberwagenNeigung_Y, m_eUnitAngles));

            // Die Ebene stammt aus 3 Punkten in Maschinen rohkoordinaten;
            m_clOberwagenTrans.m_liPoints[0].m_clPntZiel.Set(m_clOberwagenTrans.m_liPoints[0].m_clPntUrsprung);
            // Tilts the X point about the Y axis while keeping its length of 10, and the Y point
            // likewise about the X axis. For a longitudinal tilt of 30° the X point becomes (8.66,
            // 0, 5); the origin stays fixed.
            m_clOberwagenTrans.m_liPoints[1].m_clPntZiel.Set(m_clOberwagenTrans.m_liPoints[1].m_clPntUrsprung.X * dCosX,
                    m_clOberwagenTrans.m_liPoints[1].m_clPntUrsprung.Y,
                    m_clOberwagenTrans.m_liPoints[1].m_clPntUrsprung.Z + (10 * dSinX));
            m_clOberwagenTrans.m_liPoints[2].m_clPntZiel.Set(m_clOberwagenTrans.m_liPoints[2].m_clPntUrsprung.X,
                    m_clOberwagenTrans.m_liPoints[2].m_clPntUrsprung.Y * dCosY,
                    m_clOberwagenTrans.m_liPoints[2].m_clPntUrsprung.Z + (10 * dSinY));

            // Copies the three tilted targets into the list form that Calculate_3Points takes.
            m_liZielPkt[0].Set(m_clOberwagenTrans.m_liPoints[0].m_clPntZiel);
            m_liZielPkt[1].Set(m_clOberwagenTrans.m_liPoints[1].m_clPntZiel);
            m_liZielPkt[2].Set(m_clOberwagenTrans.m_liPoints[2].m_clPntZiel);

            // Berechnungslauf Eben
            m_clOberwagenEbene.Calculate_3Points(m_liZielPkt);

            // Berechnungslauf Transformation
            m_clOberwagenTrans.Set_3D(m_clOberwagenEbene.m_clR0, 1, m_clOberwagenEbene.m_clU,
                                                    m_clOberwagenEbene.m_clV, m_clOberwagenEbene.m_clKrProd);
        }

        /// <summary>
        /// DataChanged, Daten neu setzen GPS-Position und Richtung Drehkreuz
        /// </summary>
        /// <param name="clNewPosition">Neue GPS-Position</param>
        /// <param name="dNewRichtung">Neue Drehung</param>
        /// <param name="dNewNeigung_X">Neigungen</param>
        /// <param name="dNewNeigung_Y">Neigungen</param>
        /// <param name="dNewNeigungAusleger1">Neue Neigung Ausleger-1</param>
        /// <param name="dNewNeigungXLoeffel">Neue Neigung Ladeloeffel</param>
        public void DataChanged(Point3D clNewPosition, double dNewRichtung,
                                                double dNewNeigung_X, double dNewNeigung_Y,
                                                double dNewNeigungAusleger1,
                                                double dNewNeigungXLoeffel)
        {
            // While m_DoNotChangePoint is set, the whole update is skipped, including the
            // rubber-band drawing at the end.
            if (m_DoNotChangePoint) return;		// true: no changes

            // Any exception in this block is swallowed. The rubber-band drawing below still runs
            // with whatever state the update reached.
            try
            {
                // Parameter setzen 
                m_clGPS_Position.Set(clNewPosition);        //GPS-Position
                // Stores the new heading first; the Z rotation below reads it back from the field.
                m_dOberwagenRichtung = dNewRichtung;		// Drehung Oberwagen
                // Neigungen Fahrzeug OBERWAGEN - 
                // dieses Daten kommen von den Achsen 1 und 2, gerechnet wird alles im Rohkoordinatensystem
                // Baggerachsen = Rohkoordinaten
                // Input Parameter - KEINE eigenen Eigenschaften, damit Calculate_OberwagenEbene nicht von aussen zugänglich ist!!!
                Calculate_OberwagenEbene(dNewNeigung_X, dNewNeigung_Y);

                // vom globalen Koordinatensystem aus gesehen
                m_clAktGPS_Position.Set(m_clOberwagenEbene.GetPoint(m_clDistBasePnt2GPS));

                // vom globalen Koordinatensystem aus gesehen
                double dRotation_Ausl1 = m_dOberwagenNeigung_Y;
                m_clDistBasePnt2AuslegerAndOffset.Set(m_clDistBasePnt2Ausleger);
                m_clDistBasePnt2AuslegerAndOffset.Add(m_clDistOffset2Ausleger);
                // Gets the mapped point of the plain boom offset and stores the returned object
                // directly. It is left out of the rotation and shift below.
                m_clAktBasePnt_Ausleger0 = m_clOberwagenEbene.GetPoint(m_clDistBasePnt2Ausleger);
                // The boom is placed from the base offset plus the extra offset. The bucket is
                // placed after it because SetPosition reads the boom's new state.
                m_clAusleger1.SetPosition(m_clOberwagenEbene.GetPoint(m_clDistBasePnt2AuslegerAndOffset),
                                                                                    dNewNeigungAusleger1, dRotation_Ausl1, m_eUnitAngles);
                m_clLadeLoeffel.SetPosition(m_clAusleger1, dRotation_Ausl1, dNewNeigungXLoeffel, m_eUnitAngles);

                // Drehung der Werte 
                double dAngle_Z_Rad = aldenorGeo.Angle2Rad(m_dOberwagenRichtung, m_eUnitAngles);

                double dSin = Math.Sin(dAngle_Z_Rad);
                double dCos = Math.Cos(dAngle_Z_Rad);

                m_clZRotationMatrix.Clear();
                m_clZRotationMatrix[0, 0] = dCos;
                m_clZRotationMatrix[0, 1] = dSin * -1;
                m_clZRotationMatrix[1, 0] = dSin;
                m_clZRotationMatrix[1, 1] = dCos;
                m_clZRotationMatrix[2, 2] = 1;

                // The plane origin (zero offset) is the tilted base point. It is rotated like
                // every other point so the machine keeps its shape.
                m_clAktBasePnt_Drehkreuz = m_clOberwagenEbene.GetPoint(new Point3D());
                m_clAktBasePnt_Drehkreuz = m_clZRotationMatrix.Multiply(m_clAktBasePnt_Drehkreuz);			// AktBasisPkt

                // The antenna, both boom ends and all four bucket corners go through the same
                // matrix, so distances between them do not change.
                m_clAktGPS_Position = m_clZRotationMatrix.Multiply(m_clAktGPS_Position);

                m_clAusleger1.m_clPosition1 = m_clZRotationMatrix.Multiply(m_clAusleger1.m_clPosition1);
                m_clAusleger1.m_clPosition2 = m_clZRotationMatrix.Multiply(m_clAusleger1.m_clPosition2);

                m_clLadeLoeffel.m_clPosition1 = m_clZRotationMatrix.Multiply(m_clLadeLoeffel.m_clPosition1);
                m_clLadeLoeffel.m_clPosition2 = m_clZRotationMatrix.Multiply(m_clLadeLoeffel.m_clPosition2);
                m_clLadeLoeffel.m_clPosition3 = m_clZRotationMatrix.Multiply(m_clLadeLoeffel.m_clPosition3);
                m_clLadeLoeffel.m_clPosition4 = m_clZRotationMatrix.Multiply(m_clLadeLoeffel.m_clPosition4);

                // GPS-Position - Referenzpunkt Bagger
                Point3D clOffset = new Point3D(m_clAktGPS_Position);
                clOffset.Multiply(-1);
                clOffset.Add(m_clGPS_Position);

                // Adding the same offset to every derived point translates the whole machine
                // rigidly, so the antenna lands exactly on the measured position.
                m_clAktBasePnt_Drehkreuz.Add(clOffset);
                m_clAktGPS_Position.Add(clOffset);

                m_clAusleger1.m_clPosition1.Add(clOffset);
                m_clAusleger1.m_clPosition2.Add(clOffset);

                m_clLadeLoeffel.m_clPosition1.Add(clOffset);
                m_clLadeLoeffel.m_clPosition2.Add(clOffset);
                m_clLadeLoeffel.m_clPosition3.Add(clOffset);
                m_clLadeLoeffel.m_clPosition4.Add(clOffset);

                // Zur Darstellung der AuslegerPosition 1 auf 0, also ohne Neigung Y
                double dDiffX = m_clAusleger1.m_clPosition2.X - m_clAusleger1.m_clPosition1.X;
                double dDiffY = m_clAusleger1.m_clPosition2.Y - m_clAusleger1.m_clPosition1.Y;
                double dDiffZ = m_clAusleger1.m_clPosition2.Z - m_clAusleger1.m_clPosition1.Z;
                Point3D clAusleger1Diff = new Point3D(dDiffX, dDiffY, dDiffZ);
                clAusleger1Diff.Rotation_Z_Axis(new Point3D(), aldenorGeo.Angle2Rad(-m_dOberwagenRichtung, m_eUnitAngles));
                clAusleger1Diff.Add(m_clAusleger1.m_clPosition1);

                m_clLadeLoeffel.m_clPosition1_0.Add(clAusleger1Diff);
                m_clLadeLoeffel.m_clPosition2_0.Add(clAusleger1Diff);

                // Differences in Z relative to the base point and to the antenna. They depend only
                // on tilts and offsets, not on the shift, so they stay stable from one measurement
                // to the next.
                if (m_bTraceOn)
                {
                    // Test
                    double dGPSPosition_Z_ReferenceZero = m_clAktGPS_Position.Z - m_clAktBasePnt_Drehkreuz.Z;
                    double dAusleger1_Z_ReferenceZero = m_clAusleger1.m_clPosition1.Z - m_clAktBasePnt_Drehkreuz.Z;
                    double dAusleger1_Z_GPSZero = m_clAktGPS_Position.Z - m_clAusleger1.m_clPosition1.Z;
                    string strTrace = string.Format("**** Delta: GPS-Base = {0:F4}, Ausleger Pos1-Base = {1:F4}, GPS-Ausleger Pos1 = {2:F4}",
                                        dGPSPosition_Z_ReferenceZero, dAusleger1_Z_ReferenceZero, dAusleger1_Z_GPSZero);
                    obmeno.Util.Logger.writeToLogFile(strTrace);
                }
            }
#pragma warning disable 168
            catch (Exception) { }
#pragma warning restore 168

            // In Auto mode, DrawRubberband picks between the left and right bucket tips and
            // returns its choice through ref. The choice is then pushed into the bucket so its
            // reference point follows it.
            if (m_eEquipmentReference == eEquipmentReference.Auto)
            {
                DrawRubberband(m_clLadeLoeffel.LoeffelSpitzeLinks, m_clLadeLoeffel.LoeffelSpitzeRechts, ref m_eEquipmentAutoReference);
                m_clLadeLoeffel.ReferencePointPosition = m_eEquipmentAutoReference;
            }
            else DrawRubberband(m_clLadeLoeffel.ActualReferencePoint);
        }

        /// <summary>
        /// Berechungl der GPSPosition nach simulated Data<para/>
        /// Berechnung auf der Raupe; der Oberwagen bewegt sich um das Drehkreuz
        /// </summary>
        /// <param name="dRotation">Drehrichtung (sinnvoller wäre eine Transformationsmatrix???)</param>
        /// <param name="dWklOberwagenLgsensor">π-Winkel längs</param>
        /// <param name="dWklOberwagenQuersensor">π-Winkel quer</param>
        /// <returns>Neuer GPS Punkt des simulierten Sensors</returns>
        public Point3D GpsPosition_Simulation(double dRotation, double dWklOberwagenLgsensor, double dWklOberwagenQuersensor)
        {
            // Simulates the antenna position for a given heading and tilts, starting from the raw
            // antenna offset. It uses its own rotation matrix, so the shared m_clZRotationMatrix
            // is not touched.
            Point3D clSimGps = new Point3D(m_clDistBasePnt2GPS);
            double dAngle_Z_Rad = aldenorGeo.Angle2Rad(dRotation, m_eUnitAngles);

            double dSin = Math.Sin(dAngle_Z_Rad);
            double dCos = Math.Cos(dAngle_Z_Rad);

            CL_aldenorMatrix clZRotationMatrix = new CL_aldenorMatrix(3, 3);
            clZRotationMatrix.Clear();
            clZRotationMatrix[0, 0] = dCos;
            clZRotationMatrix[0, 1] = dSin * -1;
            clZRotationMatrix[1, 0] = dSin;
            clZRotationMatrix[1, 1] = dCos;
            clZRotationMatrix[2, 2] = 1;

            // evtl. Anpassung nötig; abhängig von der Genauigkeit von dALDENOR, dALDENORSehne des Ebenen-Algorithmus
            // bei 0,1 Grad konnte ich keinen Unterschied zum originalen Sensoren erkennen
            Calculate_OberwagenEbene(dWklOberwagenLgsensor, dWklOberwagenQuersensor);
            // Maps the offset through the plane, rotates it by the simulated heading, and anchors
            // it at the current world base point from the last DataChanged. No GPS correction
            // shift is applied here.
            clSimGps.Set(m_clOberwagenEbene.GetPoint(clSimGps));
            clSimGps = clZRotationMatrix.Multiply(clSimGps);
            clSimGps.Add(m_clAktBasePnt_Drehkreuz);

            return clSimGps;
        }

        /// <summary>
        /// Erhoehe den Referenzpunktschalter  Links-Mitte-Rechts-Links, etc.
        /// </summary>
        /// <returns></returns>
        public override eEquipmentReference IncrementEquipmentReferencePoint()
        {
            // The base class advances the reference-point selection; the bucket is then given the
            // new value so both stay the same.
            base.IncrementEquipmentReferencePoint();
            if (m_clLadeLoeffel != null) m_clLadeLoeffel.ReferencePointPosition = m_eEquipmentReference;
            return m_eEquipmentReference;
        }

        #region Funktionen, VectorDraw
        /// <summary>
        /// VectorDraw initialisieren
        /// </summary>
        /// <param name="vdDoc"></param>
        /// <param name="csBlockOberwagen"></param>
        /// <param name="csBlockOberwagenSolo"></param>
        /// <param name="csBlockRaupe"></param>
        /// <param name="csBlockKabine"></param>
        /// <param name="csBlockAusleger1"></param>
        /// <param name="csBlockLadeLoeffel"></param>
        /// <param name="nPickSize"></param>
        public void Initialize_VD(vdDocument vdDoc,
                                    string csBlockOberwagen,
                                    string csBlockOberwagenSolo,
                                    string csBlockRaupe,
                                    string csBlockKabine,
                                    string csBlockAusleger1,
                                    string csBlockLadeLoeffel,
                                    int nPickSize)
        {
            // Attaches the document that every drawing method uses. This must come before Draw,
            // PickSize or any marker method.
            m_vdDocument = vdDoc;
            m_liSelectedFigures.m_vdDocument = vdDoc;

            m_csBlockOberwagen = csBlockOberwagen;
            m_csBlockOberwagenSolo = csBlockOberwagenSolo;
            m_csBlockRaupeSolo = csBlockRaupe;
            m_csBlockKabineSolo = csBlockKabine;
            m_csBlockAusleger1 = csBlockAusleger1;
            m_csBlockLadeLoeffel = csBlockLadeLoeffel;
            // Builds the rectangle block name by adding "_Rect" before the extension. For example,
            // blocks/Shovel.vdcl becomes blocks/Shovel_Rect.vdcl. A null bucket name makes
            // Path.Combine throw ArgumentNullException.
            m_csBlockLadeLoeffelRect = Path.Combine(Path.GetDirectoryName(m_csBlockLadeLoeffel), Path.GetFileNameWithoutExtension(m_csBlockLadeLoeffel)
                                                                        + "_Rect" + Path.GetExtension(m_csBlockLadeLoeffel));
            // Without a rectangular block file, the lengthwise view falls back to the normal
            // bucket block.
            if (!File.Exists(m_csBlockLadeLoeffelRect)) m_csBlockLadeLoeffelRect = m_csBlockLadeLoeffel;
            m_vdDocument.GlobalRenderProperties.PickSize = nPickSize;
        }

        /// <summary>
        /// Einfuegen des Oberwagens
        /// </summary>
        private void Insert_Oberwagen()
        {
            // The collection is created once and then reused; Update_Oberwagen empties it before
            // each refill.
            if (m_vdEnts_Oberwagen1 == null) m_vdEnts_Oberwagen1 = new vdEntities();
            vdInsert clVDInsert = null;
            try
            {
                // Inserts the crawler block at the world base point with 1, Width and
                // m_dBasePntHoehe as size arguments and zero rotation; Draw tilts and turns it
                // afterwards.
                m_vdHDL_RaupeSolo1 = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockRaupeSolo, m_clAktBasePnt_Drehkreuz,
                                                                    1, Width, m_dBasePntHoehe, 0, m_csLayerLoader, null);

                // Looks up the insert by handle to style it: black pen with alpha blending from
                // m_nTransparency.
                clVDInsert = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_RaupeSolo1, typeof(vdInsert));
                clVDInsert.PenColor.FromSystemColor(System.Drawing.Color.Black);
                clVDInsert.PenColor.AlphaBlending = (byte)m_nTransparency;
                clVDInsert.TransparencyMethod = vdFigure.TransparencyMethodEnum.PenAlphaBlending;
                m_vdEnts_Oberwagen1.AddItem(clVDInsert);
            }
#pragma warning disable 168
            catch (Exception ex)
#pragma warning restore 168
            {
                obmeno.Util.Logger.writeToLogFile("Exception caught: Insert_Oberwagen Raupe");
            }

            // Separate try blocks, so a failing crawler insert still lets the upper carriage be
            // inserted.
            try
            {
                m_vdHDL_OberwagenSolo1 = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockOberwagenSolo, m_clAktBasePnt_Drehkreuz,
                                                                    1, Width, 1, 0, m_csLayerLoader, null);

                clVDInsert = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_OberwagenSolo1, typeof(vdInsert));
                clVDInsert.PenColor.FromSystemColor(System.Drawing.Color.Black);
                clVDInsert.PenColor.AlphaBlending = (byte)m_nTransparency;
                clVDInsert.TransparencyMethod = vdFigure.TransparencyMethodEnum.PenAlphaBlending;
                m_vdEnts_Oberwagen1.AddItem(clVDInsert);
            }
#pragma warning disable 168
            catch (Exception eex)
#pragma warning restore 168
            {
                obmeno.Util.Logger.writeToLogFile("Exception caught: Insert_Oberwagen Oberwagen");
            }
        }

        /// <summary>
        /// Variant that inserts the crawler, cab and upper-carriage blocks through the overload
        /// with a single Width size argument. Each insert is updated and invalidated right away.
        /// </summary>
        private void Insert_Oberwagen_2()     //ohne XY skalierung; für Verarbeitungen unten
        {
            if (m_vdEnts_Oberwagen1 == null) m_vdEnts_Oberwagen1 = new vdEntities();
            vdInsert clVDInsert = null;
            try
            {
                m_vdHDL_RaupeSolo1 = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockRaupeSolo, m_clAktBasePnt_Drehkreuz,
                                                                    Width, 0, m_csLayerLoader, null);

                clVDInsert = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_RaupeSolo1, typeof(vdInsert));
                clVDInsert.PenColor.FromSystemColor(System.Drawing.Color.Black);
                clVDInsert.PenColor.AlphaBlending = (byte)m_nTransparency;
                clVDInsert.TransparencyMethod = vdFigure.TransparencyMethodEnum.PenAlphaBlending;
                clVDInsert.Update();
                clVDInsert.Invalidate();
                m_vdEnts_Oberwagen1.AddItem(clVDInsert);
            }
#pragma warning disable 168
            catch (Exception ex)
#pragma warning restore 168
            {
                obmeno.Util.Logger.writeToLogFile("Exception caught: Insert_Oberwagen Raupe");
            }

            try
            {
                m_vdHDL_KabineSolo1 = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockKabineSolo, m_clAktBasePnt_Drehkreuz,
                                                                    Width, 0, m_csLayerLoader, null);

                clVDInsert = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_KabineSolo1, typeof(vdInsert));
                clVDInsert.PenColor.FromSystemColor(System.Drawing.Color.Black);
                clVDInsert.PenColor.AlphaBlending = (byte)m_nTransparency;
                clVDInsert.TransparencyMethod = vdFigure.TransparencyMethodEnum.PenAlphaBlending;
                clVDInsert.Update();
                clVDInsert.Invalidate();
                m_vdEnts_Oberwagen1.AddItem(clVDInsert);
            }
#pragma warning disable 168
            catch (Exception eex)
#pragma warning restore 168
            {
                obmeno.Util.Logger.writeToLogFile("Exception caught: Insert_Oberwagen Kabine");
            }

            try
            {
                m_vdHDL_OberwagenSolo1 = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockOberwagenSolo, m_clAktBasePnt_Drehkreuz,
                                                                    Width, 0, m_csLayerLoader, null);
                clVDInsert = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_OberwagenSolo1, typeof(vdInsert));
                clVDInsert.PenColor.FromSystemColor(System.Drawing.Color.Black);
                clVDInsert.PenColor.AlphaBlending = (byte)m_nTransparency;
                clVDInsert.TransparencyMethod = vdFigure.TransparencyMethodEnum.PenAlphaBlending;
                clVDInsert.Update();
                clVDInsert.Invalidate();
                m_vdEnts_Oberwagen1.AddItem(clVDInsert);
            }
#pragma warning disable 168
            catch (Exception eex)
#pragma warning restore 168
            {
                obmeno.Util.Logger.writeToLogFile("Exception caught: Insert_Oberwagen Oberwagen");
            }
        }
        /// <summary>
        /// Update der Oberwagens
        /// </summary>
        private void Update_Oberwagen()
        {
            //ggf. Block eraseAll()
            if (m_vdEnts_Oberwagen1 != null)
            {
                // Marks the old inserts erased in the document and empties the collection, so the
                // next insert starts from unrotated blocks. The handles are cleared so stale ones
                // are not looked up.
                m_vdEnts_Oberwagen1.EraseAll();
                m_vdEnts_Oberwagen1.RemoveAll();
                m_vdHDL_RaupeSolo1 = null;
                m_vdHDL_KabineSolo1 = null;
                m_vdHDL_OberwagenSolo1 = null;
            }

            // The upper carriage and crawler are left out in the lengthwise view and whenever
            // DrawOberwagen is off; the collection then stays empty.
            if (DrawOberwagen &&
                m_eAktView != eView.Lengthwise)
            {
                Insert_Oberwagen();
            }
        }

        /// <summary>
        /// Einfuegen des Auslegers
        /// </summary>
        private void Insert_Ausleger()
        {
            try
            {
                // Boom block inserted at boom end 1 with the boom length, 0.4 and the boom length
                // as size arguments and zero rotation; Draw rotates it about end 1 afterwards.
                m_vdHDL_Ausleger1 = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockAusleger1, m_clAusleger1.m_clPosition1,
                                                                    m_clAusleger1.m_clDimensions.m_dLength, 0.4, m_clAusleger1.m_clDimensions.m_dLength, 0,
                                                                    m_csLayerLoader, null);

                vdInsert clVDInsert = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_Ausleger1, typeof(vdInsert));
                clVDInsert.PenColor.FromSystemColor(System.Drawing.Color.Black);
                clVDInsert.PenColor.AlphaBlending = (byte)m_nTransparency;
                clVDInsert.TransparencyMethod = vdFigure.TransparencyMethodEnum.PenAlphaBlending;
                clVDInsert.Update();
                clVDInsert.Invalidate();
                // Created lazily on the first successful insert, so Draw may receive a null
                // collection if every insert has failed.
                if (m_vdEnts_Ausleger1 == null) m_vdEnts_Ausleger1 = new vdEntities();
                m_vdEnts_Ausleger1.AddItem(clVDInsert);
            }
#pragma warning disable 168
            catch (Exception eex)
#pragma warning restore 168
            {
                obmeno.Util.Logger.writeToLogFile("Exception caught: Insert_Oberwagen Ausleger 1");
            }
        }

        /// <summary>
        /// Update des Auslegers
        /// </summary>
        private void Update_Ausleger()
        {
            if (m_vdEnts_Ausleger1 != null)
            {
                m_vdEnts_Ausleger1.EraseAll();
                m_vdEnts_Ausleger1.RemoveAll();
                m_vdHDL_Ausleger1 = null;
            }
            // The boom is not drawn in the lengthwise view.
            if (m_eAktView != eView.Lengthwise) Insert_Ausleger();
        }

        /// <summary>
        /// Einfuegen des Ladeloeffels
        /// </summary>
        private void Insert_Ladeloeffel()
        {
            string csBlockDefinition = m_csBlockLadeLoeffel;
            // The lengthwise view uses the rectangular bucket block; every other view uses the
            // normal one.
            if (m_eAktView == eView.Lengthwise) csBlockDefinition = m_csBlockLadeLoeffelRect;
            try
            {
                // The bucket is inserted at m_clPosition2_0 (the heading-free boom tip computed in
                // DataChanged) and sized by IJ length, width and height.
                m_vdHDL_LadeLoeffel = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, csBlockDefinition, m_clLadeLoeffel.m_clPosition2_0,
                                                                    m_clLadeLoeffel.m_clDimensions.Length_IJ, m_clLadeLoeffel.m_clDimensions.m_dBreite, m_clLadeLoeffel.m_clDimensions.m_dHöhe, 0,
                                                                    m_csLayerLoader, null);

                vdInsert clVDInsert = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_LadeLoeffel, typeof(vdInsert));
                clVDInsert.PenColor.FromSystemColor(System.Drawing.Color.Black);
                clVDInsert.PenColor.AlphaBlending = (byte)m_nTransparency;
                clVDInsert.TransparencyMethod = vdFigure.TransparencyMethodEnum.PenAlphaBlending;
                clVDInsert.Update();
                clVDInsert.Invalidate();
                if (m_vdEnts_LadeLoeffel == null) m_vdEnts_LadeLoeffel = new vdEntities();
                m_vdEnts_LadeLoeffel.AddItem(clVDInsert);
            }
#pragma warning disable 168
            catch (Exception eex)
#pragma warning restore 168
            {
                obmeno.Util.Logger.writeToLogFile("Exception caught: Insert_Oberwagen Löffel");
            }
        }

        /// <summary>
        /// Update des Ladeloeffels
        /// </summary>
        private void Update_Ladeloeffel()
        {
            if (m_vdEnts_LadeLoeffel != null)
            {
                m_vdEnts_LadeLoeffel.EraseAll();
                m_vdEnts_LadeLoeffel.RemoveAll();
                m_vdHDL_LadeLoeffel = null;
            }
            // Unlike the boom, the bucket is reinserted in every view.
            Insert_Ladeloeffel();
        }

        /// <summary>
        /// Zeichne/verschiebe LadeLoeffel-Referenzpunkt
        /// </summary>
        public override void DrawEquipmentReferencePoint()
        {
            // Does nothing while the reference point display is off or any coordinate is NaN.
            if (!m_bShowEquipmentReferencePoint) return;
            try
            {
                Point3D pkt = m_clLadeLoeffel.ActualReferencePoint;
                if ((double.IsNaN(pkt.X)) || (double.IsNaN(pkt.Y)) || (double.IsNaN(pkt.Z))) return;
                // On the first call it creates a red sphere and remembers its position. Later
                // calls move the existing sphere by the difference instead of recreating it. For
                // example, from (5,5,0) to (6,5,1) the offset is (1,0,1).
                if (m_vdHDL_EquipmentRefPoint == null)
                {
                    m_clLastBucketRefPoint = new Point3D(m_clLadeLoeffel.ActualReferencePoint);
                    m_vdHDL_EquipmentRefPoint = CL_aldenorVDRAW.CreateSphere(m_vdDocument, pkt, m_dRadiusEquipmentRefPoint,
                                                                                m_csLayerLoadingShovel, System.Drawing.Color.Red, null);
                }
                else
                {
                    gPoint cVector = new gPoint(pkt.X - m_clLastBucketRefPoint.X,
                                                pkt.Y - m_clLastBucketRefPoint.Y,
                                                pkt.Z - m_clLastBucketRefPoint.Z);
                    m_clLastBucketRefPoint.Set(m_clLadeLoeffel.ActualReferencePoint);
                    Matrix matrix = new Matrix();
                    matrix.IdentityMatrix();
                    matrix.Offset = cVector;
                    vdPolyface vdpa = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_EquipmentRefPoint, typeof(vdPolyface));
                    vdpa.Transformby(matrix);
                    vdpa.Update();
                    vdpa.Invalidate();
                }
            }
            catch (Exception) { }
        }

        // Falls Vectordraw Probleme mit dem Darstellen der Oberflaeche hat (Punkt um 0,0 zeihen, starker
        // Winkel bei Auslegern, etc.).
        public void DrawBucketReferencePoint_Circle()
        {
            // Draws the reference point as a circle of radius 0.5 with a fixed extrusion
            // direction. Unlike the sphere path, it sets the absolute center on each update.
            vdCircle vdC;
            Point3D pkt = m_clLadeLoeffel.ActualReferencePoint;
            gPoint cVector = new gPoint(pkt.X, pkt.Y, pkt.Z);

            vdLayer vdLOF = CL_aldenorVDRAW.GetOrCreateLayer(m_vdDocument, m_csLayerLoader);

            // Shares m_vdHDL_EquipmentRefPoint with the sphere path; the first call creates the
            // circle on the loader layer and stores its handle.
            if (m_vdHDL_EquipmentRefPoint == null)
            {
                vdC = new vdCircle();
                vdC.SetUnRegisterDocument(m_vdDocument);
                vdC.setDocumentDefaults();
                vdC.Layer = vdLOF;
                vdC.Center = new gPoint(cVector);

                vdC.Radius = 0.5;
                vdC.ExtrusionVector = new Vector(0.4826, 0.4735, 0.7368);
                vdC.PenColor.FromSystemColor(System.Drawing.Color.Red);

                CL_aldenorVDRAW.AddToActiveLayoutEntities(m_vdDocument, vdC);
                m_vdHDL_EquipmentRefPoint = vdC.Handle;
            }
            else
            {
                vdC = (vdCircle)m_vdDocument.FindFromHandle(m_vdHDL_EquipmentRefPoint, typeof(vdCircle));
                vdC.Center.SetValue(cVector.x, cVector.y, cVector.z);
                vdC.Update();
                vdC.Invalidate();
            }
        }

        /// <summary>Zeichne/verschiebe Moving Basis Station-Referenzpunkt</summary>
        public void DrawBasePointPosition()
        {
            //Die Moving Reference Station wird etwas nach oben verschoben.
            Point3D pkt = new Point3D(this.AktBasisPkt_Drehkreuz.X, this.AktBasisPkt_Drehkreuz.Y, this.AktBasisPkt_Drehkreuz.Z + 5);

            if (m_vdHDL_BasePointPosition == null)
            {
                m_clLastBasePointPosition = new Point3D(pkt.X, pkt.Y, pkt.Z + 5);
                m_vdHDL_BasePointPosition = CL_aldenorVDRAW.CreateSphere(m_vdDocument, m_clLastBasePointPosition, m_dRadiusEquipmentRefPoint,
                                                                                    m_csLayerLoader, System.Drawing.Color.Red, null);
            }
            else
            {
                // Moves the existing sphere by the difference between the new and the last
                // remembered position and stores the new one.
                gPoint cVector = new gPoint(pkt.X - m_clLastBasePointPosition.X,
                                            pkt.Y - m_clLastBasePointPosition.Y,
                                            pkt.Z - m_clLastBasePointPosition.Z);
                m_clLastBasePointPosition.Set(pkt);
                Matrix matrix = new Matrix();
                matrix.IdentityMatrix();
                matrix.Offset = cVector;
                vdPolyface vdpa = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_BasePointPosition, typeof(vdPolyface));
                vdpa.Transformby(matrix);
                vdpa.Update();
                vdpa.Invalidate();
            }

            // The GPS and boom point markers are only drawn together with the base-point marker,
            // and only while m_bDrawGpsPointPosition is set.
            if (m_bDrawGpsPointPosition)
            {
                DrawGpsPointPosition();
                DrawBoomPointsPosition();
            }
        }
        /// <summary>
        /// Besides the base-class markers, this also removes the two boom end markers.
        /// </summary>
        public override void DeleteBasePointPosition()
        {
            base.DeleteBasePointPosition();
            DeleteBoomPointsPosition();
        }

        private void DrawBoomPointsPosition()
        {
            //Ausleger 2-Punkt Darstellung in Orange
            Ausleger1.DrawPoint2Position(m_vdDocument, m_dRadiusEquipmentRefPoint, System.Drawing.Color.Orange);
            //Ausleger 1-Punkt Darstellung in Blau (rotiert mit Oberwagen)
            Ausleger1.DrawPoint1Position(m_vdDocument, m_dRadiusEquipmentRefPoint, System.Drawing.Color.Blue);

        }
        internal void DeleteBoomPointsPosition()
        {
            //Ausleger 1-Punkt löschen
            Ausleger1.DeletePoint1Position(m_vdDocument);
            //Ausleger 2-Punkt löschen
            Ausleger1.DeletePoint2Position(m_vdDocument);
        }

        /// <summary>Zeichne/verschiebe GpsPointPosition-Referenzpunkt neu</summary>
        private void DrawGpsPointPosition()
        {
            // The GPS marker is also raised 5 units; on later calls it is moved by a delta like
            // the other spheres.
            Point3D pkt = new Point3D(this.AktGPS_Position.X, this.AktGPS_Position.Y, this.AktGPS_Position.Z + 5);
            //Falls es nicht existiert wird eine Kugel erzeugt
            if (m_vdHDL_GpsPointPosition == null)
            {
                m_clLastGpsPointPosition = new Point3D(pkt);
                m_vdHDL_GpsPointPosition = CL_aldenorVDRAW.CreateSphere(m_vdDocument, m_clLastGpsPointPosition, m_dRadiusEquipmentRefPoint,
                                                                                    m_csLayerLoader, System.Drawing.Color.Blue, null);
            }
            else
            {
                gPoint cVector = new gPoint(pkt.X - m_clLastGpsPointPosition.X,
                                            pkt.Y - m_clLastGpsPointPosition.Y,
                                            pkt.Z - m_clLastGpsPointPosition.Z);
                m_clLastGpsPointPosition.Set(pkt);
                Matrix clMatrix = new Matrix();
                clMatrix.IdentityMatrix();
                clMatrix.Offset = cVector;
                vdPolyface vdPolyf = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_GpsPointPosition, typeof(vdPolyface));
                vdPolyf.Transformby(clMatrix);
                vdPolyf.Update();
                vdPolyf.Invalidate();
            }
        }

        /// <summary>
        /// Marks the sphere deleted and clears the handle, so the next DrawGpsPointPosition creates
        /// a new one.
        /// </summary>
        internal void DeleteGpsPointPosition()
        {
            if (this.m_vdHDL_GpsPointPosition != null)
            {
                vdPolyface vdPolyf = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_GpsPointPosition, typeof(vdPolyface));
                vdPolyf.Deleted = true;
                vdPolyf.Update();
                vdPolyf.Invalidate();
                m_vdHDL_GpsPointPosition = null;
            }
        }

        /// <summary>
        /// Schnitt mit kleiner Schnittstrecke senkrecht zur Maschinenachse erzeugen
        /// </summary>
        /// <param name="_dRotation">Drehwinkel</param>
        /// <param name="eAktView">Aktuelle Ansicht</param>
        public override void DrawSchnitt(double _dRotation, eView eAktView)
        {
            // The cross-section is drawn through the bucket reference point, with the right bucket
            // tip as the second point.
            DrawSchnitt(_dRotation, eAktView, LadeLoeffel.ActualReferencePoint, LadeLoeffel.LoeffelSpitzeRechts);
        }

        /// <summary>
        /// Einfuegen (zu Beginn, OnStartDisplayModel) und Update (waehrend der Adaptermessung) der Grafiken
        /// </summary>
        /// <param name="bRegenView">true: alles zeichnen</param>
        /// <param name="eAktView">Aktuelle Ansicht</param>
        /// <param name="dRichtung">Richtung des Baggers (fuer den Punktschwerpunkt)</param>
        /// <param name="_bDrawSchnitt"></param>
        public override void Draw(bool bRegenView, eView eAktView, double dRichtung, bool _bDrawSchnitt)
        {
            // Rebuilds every insert unrotated and then applies the rotations fresh, so they never
            // build up from one call to the next. The order is: plane tilts about the base point,
            // boom and bucket angles about their root points, then the heading about Z.
            double dValue = 0;          //Rotationswert

            m_eAktView = eAktView;

            // The cross-section is only considered when the caller asks for it and the DGM is
            // switched on.
            bool bDrawSchnitt = _bDrawSchnitt && m_bDGM_On;

            //Oberwagen neigung X-Richtung erzeugen
            Update_Oberwagen();
            // The plane's X angle is folded so values between 90 and 270 move to the opposite
            // side, then negated. For example, 170 becomes −10 and then 10, while 350 stays 350
            // and becomes −350.
            dValue = m_clOberwagenTrans.m_dRotationsWinkel_X;
            if (dValue > 90 && dValue < 270) dValue = dValue - 180;
            dValue = -dValue;
            RotateElements_X(dValue, m_clAktBasePnt_Drehkreuz, m_vdEnts_Oberwagen1);

            //Oberwagen neigung Y-Richtung erzeugen
            dValue = -m_clOberwagenTrans.m_dRotationsWinkel_Y;
            if (dValue > 90 && dValue < 270) dValue = dValue - 180;
            RotateElements_Y(dValue, m_clAktBasePnt_Drehkreuz, m_vdEnts_Oberwagen1);     // AktBasisPkt

            // Ausleger-Updaten
            Update_Ausleger();
            // The boom insert is turned about its end 1 by the boom's normalized angle, which is
            // also stored as the last rotation. It is then tilted sideways by minus the transverse
            // tilt.
            m_clAusleger1.m_dRotationLast = m_clAusleger1.NormalizedAngle(m_eUnitAngles);
            RotateElements_Y(m_clAusleger1.m_dRotationLast, m_clAusleger1.m_clPosition1, m_vdEnts_Ausleger1);
            RotateElements_X(-m_dOberwagenNeigung_Y, m_clAusleger1.m_clPosition1, m_vdEnts_Ausleger1);
            Point3D pt = m_clAusleger1.m_clPosition2;

            // Löffel-Updaten
            Update_Ladeloeffel();
            // The bucket insert is turned about its heading-free root m_clPosition1_0 by its own
            // normalized angle, then tilted by minus the transverse tilt.
            RotateElements_Y(m_clLadeLoeffel.m_dRotation_NormNull_Degree, m_clLadeLoeffel.m_clPosition1_0, m_vdEnts_LadeLoeffel);
            RotateElements_X(-m_dOberwagenNeigung_Y, m_clLadeLoeffel.m_clPosition1_0, m_vdEnts_LadeLoeffel);

            // Last, the heading turns the carriage about the base point, while the boom and bucket
            // are both turned about boom end 1. That keeps the bucket attached to the boom.
            RotateElements_Z(m_dOberwagenRichtung, m_clAktBasePnt_Drehkreuz, m_vdEnts_Oberwagen1);
            RotateElements_Z(m_dOberwagenRichtung, m_clAusleger1.m_clPosition1, m_vdEnts_Ausleger1);
            RotateElements_Z(m_dOberwagenRichtung, m_clAusleger1.m_clPosition1, m_vdEnts_LadeLoeffel);

            DrawEquipmentReferencePoint();
            if (m_bShowBasePointPosition) DrawBasePointPosition();
            // The orientation line through the bucket reference point is only drawn in the
            // lengthwise and crosswise views; SetView removes it elsewhere.
            if (eAktView == eView.Lengthwise || eAktView == eView.Crosswise) m_liSelectedFigures.DrawOrientationLine(m_clLadeLoeffel.ActualReferencePoint,
                                                                                                                    dRichtung, m_eUnitAngles, m_eAktView, m_csLayerLoader);
            // The cut is redrawn only when the heading changed since the last cut and a DGM is
            // loaded, which avoids recomputing it on every measurement.
            if (bDrawSchnitt && (m_dMemLastRichtung != dRichtung) && (m_clAldenorDGM_VD_Akt != null))
            {
                m_dMemLastRichtung = dRichtung;
                DrawSchnitt(dRichtung, eAktView);
            }
            this.SetView(dRichtung, eAktView);
            // Erased items are cleared on every draw, while the document garbage collector runs
            // only every m_nLimit_ClearDocument·10 draws. With a limit of 5 that is every 50th
            // draw; a limit of 0 makes the modulo throw DivideByZeroException.
            m_nCount_ClearDocument++;
            m_vdDocument.ClearEraseItems();
            if (m_nCount_ClearDocument % (m_nLimit_ClearDocument * 10) == 0)
            {
                m_vdDocument.GarbageCollector();
                m_vdDocument.GarbageCollector();
                m_nCount_ClearDocument = 0;
            }
            m_vdDocument.Redraw(true);
        }

        /// <summary>
        /// Loeschen von Block und Entities
        /// </summary>
        public override void DeleteMe()
        {
            // Removes all three insert groups, then the block definition of every block file this
            // machine uses, then the marker spheres.
            if (m_vdEnts_Oberwagen1 != null)
            {
                m_vdEnts_Oberwagen1.EraseAll();
                m_vdEnts_Oberwagen1.RemoveAll();
            }
            if (m_vdEnts_Ausleger1 != null)
            {
                m_vdEnts_Ausleger1.EraseAll();
                m_vdEnts_Ausleger1.RemoveAll();
            }
            if (m_vdEnts_LadeLoeffel != null)
            {
                m_vdEnts_LadeLoeffel.EraseAll();
                m_vdEnts_LadeLoeffel.RemoveAll();
            }
            Delete_BlockEntity(m_csBlockOberwagen);
            Delete_BlockEntity(m_csBlockRaupeSolo);
            Delete_BlockEntity(m_csBlockKabineSolo);
            Delete_BlockEntity(m_csBlockOberwagenSolo);
            Delete_BlockEntity(m_csBlockAusleger1);
            Delete_BlockEntity(m_csBlockLadeLoeffel);
            Delete_BlockEntity(m_csBlockLadeLoeffelRect);
            DeleteEquipmentReferencePoint();
            DeleteBasePointPosition();
            if (m_vdDocument != null) m_vdDocument.ClearEraseItems();
        }

        /// <summary>
        /// Ein-/Ausblenden OffsetLinie und Schnitt, PolyCutDgm1 und PolyCutDgm1WithOffset
        /// </summary>
        /// <param name="eNewView">Neue Ansicht</param>
        public override void SetVisibilityOfDgmCutSpur(eView eNewView, vdViewport clViewPort)
        {
            // Only works in multi-view mode with a viewport. The cut layer is unfrozen for
            // crosswise, lengthwise and 3D views when the DGM is on. The offset cut also needs a
            // nonzero vertical offset.
            if (!m_clViewStatus.MultiViewIsOn ||
                        clViewPort == null) return;
            bool bDrawCutDgm1 = m_bDGM_On & (eNewView == eView.Crosswise || eNewView == eView.Lengthwise || (eNewView == eView.Start_3D));
            bool bDrawCutDgm1WithOffset = (bDrawCutDgm1 & !(m_clOffsetParameter.m_dVertDist == 0));
            // Lengthwise views use the lengthwise layers; every other view uses the crosswise
            // layers.
            string strLayer = (eNewView == eView.Lengthwise) ? m_csLayerOfCut_LW_DGM1 : m_csLayerOfCut_CW_DGM1;
            string strLayerOffset = (eNewView == eView.Lengthwise) ? m_csLayerOfCutOffset_LW_DGM1 : m_csLayerOfCutOffset_CW_DGM1;

            m_clViewStatus.UpdateFrozenLayerList(clViewPort, strLayer, bDrawCutDgm1);
            m_clViewStatus.UpdateFrozenLayerList(clViewPort, strLayerOffset, bDrawCutDgm1WithOffset);
        }

        /// <summary>
        /// Ein-/Ausblenden OffsetLinie und Schnitt, PolyCutDgm1 und PolyCutDgm1WithOffset
        /// </summary>
        /// <param name="eNewView">Neue Ansicht</param>
        public override void SetVisibilityOfDgmCutSpur(eView eNewView)
        {
            // In multi-view mode it first switches all cut layers on, then freezes or thaws them
            // per viewport according to each viewport's own view.
            if (m_clViewStatus.MultiViewIsOn)
            {
                SetVisibilityOfDgmCutSpurOn();
                vdLayoutSplit clLayout = m_clViewStatus.GetMultiViewLayout(m_vdDocument);
                for (int i = 0; i < m_clViewStatus.CountViews; i++)
                {
                    CL_ViewStatusItem clItem = m_clViewStatus.m_liViewStatus[i];
                    vdViewport clViewPort = (vdViewport)clLayout.Entities[clItem.m_nViewPortID];
                    SetVisibilityOfDgmCutSpur(clItem.m_eAktView, clViewPort);
                }
            }
            else
            {
                bool bDrawCutDgm1 = m_bDGM_On & (eNewView == eView.Crosswise || eNewView == eView.Lengthwise || (eNewView == eView.Start_3D));
                bool bDrawCutDgm1WithOffset = (bDrawCutDgm1 & !(m_clOffsetParameter.m_dVertDist == 0));

                // In a single view, only the cut figures for the current direction can be visible;
                // the other direction's figures are always hidden.
                if (eNewView == eView.Lengthwise)
                {
                    CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1_LW, bDrawCutDgm1);
                    CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1WithOffset_LW, bDrawCutDgm1WithOffset);

                    CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1_CW, false);
                    CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1WithOffset_CW, false);
                }
                else
                {
                    CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1_CW, bDrawCutDgm1);
                    CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1WithOffset_CW, bDrawCutDgm1WithOffset);

                    CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1_LW, false);
                    CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1WithOffset_LW, false);
                }
            }
        }

        /// <summary>
        /// Setzt die Sichtbarkeit der Selected-Figur und Offset-Figur in Abhaengigkeit der aktuellen Ansicht
        /// </summary>
        public override void SetVisibilityOfSelectedFigure(eView eNewView)
        {
            // The base class sets the selected-figure visibility, then the cut visibility is
            // adjusted for the same view.
            base.SetVisibilityOfSelectedFigure(eNewView);
            SetVisibilityOfDgmCutSpur(eNewView);
        }

        /// <summary>
        /// Aktuelle Ansicht aufgrund Rotation und gewünschter Ansicht setzen
        /// </summary>
        /// <param name="dParRotation">aldenorGeo.Angle2Rad(m_dOberwagenRichtung, m_eUnitAngles), in rad</param>
        /// <param name="eAktView">Aktuelle Ansicht</param>
        public override void SetView(double dParRotation, eView eAktView)
        {
            gPoint pt01 = new gPoint();
            gPoint pt02 = new gPoint();
            gPoint pt03 = new gPoint();
            double dBlickrichtung = 0;

            // The orientation line only belongs to the lengthwise and crosswise views, so it is
            // removed in all others.
            if (eAktView != eView.Crosswise && eAktView != eView.Lengthwise) m_liSelectedFigures.DeleteOrientationLine();

            // Rendermode verstellt (z.B. wurde beim in-einfuegen in der Map der Iso-Parameters geändert)
            if (!(m_vdDocument.RenderMode == m_eRenderMode)) m_vdDocument.RenderMode = m_eRenderMode;

            //Ansicht 3D
            if (eAktView == eView.Start_3D)
            {
                // The 3D view is left alone here; ZoomCenter3D handles it.
                ;
            }
            else
            {
                if (eAktView == eView.Top)
                {
                    ClipViewOff(-1);

                    // Recenters on the bucket reference point only when it drifts beyond a
                    // threshold from the view center. For example, with ViewSize 100, a 1600x900
                    // display and range 0.8: dValue 50, dThreshold_X 40, dThreshold_Y = 50·1.778 −
                    // 10 ≈ 78.9.
                    if (m_bAutoZoomCenter)
                    {
                        double dDiffX = Math.Abs(m_vdDocument.ActiveLayOut.ViewCenter.x - m_clLadeLoeffel.ActualReferencePoint.X);
                        double dDiffY = Math.Abs(m_vdDocument.ActiveLayOut.ViewCenter.y - m_clLadeLoeffel.ActualReferencePoint.Y);

                        double dValue = m_vdDocument.ActiveLayOut.ViewSize * 0.5;
                        double dThreshold_X = dValue;
                        double dThreshold_Y = dValue;
                        if (m_vdDocument.ActiveLayOut.DisplayWidth > m_vdDocument.ActiveLayOut.DisplayHeight)
                        {
                            dThreshold_X *= m_dRangeAutoZoom;
                            dThreshold_Y *= (((double)m_vdDocument.ActiveLayOut.DisplayWidth / (double)m_vdDocument.ActiveLayOut.DisplayHeight));
                            dThreshold_Y -= (dValue - dThreshold_X);
                        }
                        else
                        {
                            dThreshold_Y *= m_dRangeAutoZoom;
                            dThreshold_X *= (((double)m_vdDocument.ActiveLayOut.DisplayHeight / (double)m_vdDocument.ActiveLayOut.DisplayWidth));
                            dThreshold_X -= (dValue - dThreshold_Y);
                        }
                        if ((dDiffX > dThreshold_Y) || (dDiffY > dThreshold_X))
                        {
                            // The new center takes the bucket X and Y but keeps the current view
                            // Z.
                            gPoint pt = new gPoint(m_clLadeLoeffel.ActualReferencePoint.X, m_clLadeLoeffel.ActualReferencePoint.Y,
                                                     m_vdDocument.ActiveLayOut.ViewCenter.z);
                            m_vdDocument.ActiveLayOut.ViewCenter = pt;
                        }
                    }
                    // Clears the view matrix offset so the top view is not shifted by a previous
                    // view setting.
                    m_vdDocument.ActiveLayOut.World2ViewMatrix.Offset.SetValue(0.0, 0.0, 0.0);
                    m_vdDocument.Redraw(true);
                }
                else if (eAktView == eView.Top_Forward)
                {
                    ClipViewOff(-1);

                    // Turns the view axes with the heading, which this branch treats as degrees,
                    // so the machine always points up on screen.
                    Point3D Pkt = new Point3D(this.AktBasisPkt_Drehkreuz);
                    Vector xhDir = new Vector(aldenorGeo.Grad2Rad(90.0 - dParRotation));
                    Vector yhDir = new Vector(aldenorGeo.Grad2Rad(180.0 - dParRotation));

                    m_vdDocument.ActiveLayOut.World2ViewMatrix.Xdir = xhDir;
                    m_vdDocument.ActiveLayOut.World2ViewMatrix.Ydir = yhDir;

                    gPoint center = m_vdDocument.ViewCenter;
                    double dViewSize = m_vdDocument.ViewSize;
                    // Moves the center forward from the base point by half the view size plus the
                    // internal offset minus the user offset. The direction is converted from
                    // degrees to gon as required: 90° − rotation, so 0 gives 100 gon.
                    Pkt.AddOffset2D_RiWklGon((90.0 - dParRotation) / 180.0 * 200.0, dViewSize * 0.5 + m_dInternalTopForwardOffsetY - m_dTopForwardOffsetY);
                    gPoint s = new gPoint(Pkt.X, Pkt.Y, Pkt.Z);

                    gPoint pt = m_vdDocument.ActiveLayOut.World2ViewMatrix.Transform(s);

                    if (m_bAutoZoomCenter)
                    {
                        gPoint ptOld = new gPoint(m_clLadeLoeffel.ActualReferencePoint.X, m_clLadeLoeffel.ActualReferencePoint.Y,
                                                    m_clLadeLoeffel.ActualReferencePoint.Z);
                        // Distance in view Y between the intended center and the bucket. Beyond
                        // the threshold, the internal offset moves 2 units per draw toward the
                        // bucket and the center is recomputed, so the view follows gradually.
                        gPoint ptOldTransformed = m_vdDocument.ActiveLayOut.World2ViewMatrix.Transform(ptOld);
                        dViewSize = pt.y - ptOldTransformed.y;
                        double dValue = m_vdDocument.ActiveLayOut.ViewSize * 0.5;
                        double dThreshold_X = dValue;
                        double dThreshold_Y = dValue;
                        if (m_vdDocument.ActiveLayOut.DisplayWidth > m_vdDocument.ActiveLayOut.DisplayHeight)
                        {
                            dThreshold_X *= m_dRangeAutoZoom;
                            dThreshold_Y *= (((double)m_vdDocument.ActiveLayOut.DisplayWidth / (double)m_vdDocument.ActiveLayOut.DisplayHeight));
                            dThreshold_Y -= (dValue - dThreshold_X);
                        }
                        else
                        {
                            dThreshold_Y *= m_dRangeAutoZoom;
                            dThreshold_X *= (((double)m_vdDocument.ActiveLayOut.DisplayHeight / (double)m_vdDocument.ActiveLayOut.DisplayWidth));
                            dThreshold_X -= (dValue - dThreshold_Y);
                        }
                        if (Math.Abs(dViewSize) > dThreshold_X)
                        {
                            m_dInternalTopForwardOffsetY -= (2 * Math.Sign(dViewSize));
                            Pkt.Set(this.AktBasisPkt_Drehkreuz);
                            dViewSize = m_vdDocument.ViewSize;
                            Pkt.AddOffset2D_RiWklGon((90.0 - dParRotation) / 180.0 * 200.0, dViewSize * 0.5 + m_dInternalTopForwardOffsetY - m_dTopForwardOffsetY);
                            s = new gPoint(Pkt.X, Pkt.Y, Pkt.Z);
                            pt = m_vdDocument.ActiveLayOut.World2ViewMatrix.Transform(s);
                        }
                    }

                    m_vdDocument.ViewCenter = pt;
                    m_vdDocument.Redraw(true);
                }
                else
                {
                    // Crosswise and lengthwise views: the view direction follows the heading,
                    // turned back 90° for lengthwise. The view matrix is built at the base point
                    // with X along that direction and Z up.
                    dBlickrichtung = aldenorGeo.Angle2Rad(dParRotation, UnitAngles);

                    if (eAktView == eView.Lengthwise)
                        dBlickrichtung -= Math.PI / 2;

                    Point3D Pkt1 = new Point3D(this.AktBasisPkt_Drehkreuz);

                    pt01.SetValue(Pkt1.X, Pkt1.Y, Pkt1.Z);
                    pt02.SetValue(Pkt1.X + 10 * Math.Cos(dBlickrichtung), Pkt1.Y + 10 * Math.Sin(dBlickrichtung), Pkt1.Z);
                    pt03.SetValue(Pkt1.X, Pkt1.Y, Pkt1.Z + 10);

                    m_vdDocument.World2ViewMatrix.SetFrom(pt01, new Vector(pt01, pt02), new Vector(pt01, pt03));

                    // The direction is recomputed for clipping: crosswise turns it 90° forward and
                    // wraps it back into 0..2π.
                    dBlickrichtung = aldenorGeo.Angle2Rad(dParRotation, UnitAngles);

                    if (eAktView == eView.Crosswise)
                    {
                        dBlickrichtung += Math.PI / 2;
                        if (dBlickrichtung > 2 * Math.PI) dBlickrichtung -= 2 * Math.PI;
                    }

                    if (eAktView == eView.Lengthwise)
                    {
                        // Rotates the bucket midpoint about the base point by minus the direction,
                        // so its X difference becomes its distance along the view. The clip planes
                        // are then set that far ahead plus the front distance and behind minus the
                        // back distance.
                        Point3D pkt = new Point3D(m_clLadeLoeffel.ActualMidPoint);
                        aldenorGeo.Rotate(pkt, Pkt1, -dBlickrichtung);
                        double dDist = pkt.X - Pkt1.X;
                        ClipView(Pkt1, dBlickrichtung, dDist + m_dClipDistLoadingShovelFront, -(dDist - m_dClipDistLoadingShovelBack), -1);
                    }
                    else
                        ClipView(AktBasisPkt_Drehkreuz, dBlickrichtung, m_dClipDistLeft, m_dClipDistRight, -1);

                    m_vdDocument.Redraw(true);
                }
            }

        }

        /// <summary>
        /// Wechselt von j bedem view (oder view ohne richtung) zum anderen view 
        /// Die Änderung der Parameter isometric, projection und rendering mode werden gespeichert
        /// </summary>
        /// <param name="_eNewView">neues view</param>
        /// <param name="nCurrentViewPortID">View des Viewports</param>
        /// <param name="dRotation">in rad</param>
        /// <param name="clOldView">alter View Style</param>
        /// <param name="bDGM_On">DGM</param>
        /// <returns>vorheriger view</returns>
        public override eView ChangeToView(eView _eNewView, int nCurrentViewPortID, double dRotation, CL_VdView clOldView, bool bDGM_On)
        {
            // Entering Top_Forward resets the internal forward offset, so auto-follow starts from
            // the user offset. The cut is redrawn for the new view each time.
            eView eResult = ChangeToView(_eNewView, nCurrentViewPortID, AktBasisPkt_Drehkreuz, dRotation, clOldView, bDGM_On);
            if (_eNewView == eView.Top_Forward)
                m_dInternalTopForwardOffsetY = 0;

            DrawSchnitt(dRotation, _eNewView);
            return eResult;
        }
        /// <summary>
        /// Zoom auf Maschine im dreidimensionalen View
        /// </summary>
        /// <param name="eNewView"></param>
        public override void ZoomCenter3D(eView eNewView)
        {
            // Zooming only applies to the 3D view; other views return without changing anything.
            if (!(eNewView == eView.Start_3D))
            {
                //Nur im 3D-View
                return;
            }
            else
            {
                ZoomCenter3D(eNewView, AktBasisPkt_Drehkreuz);
            }
        }
        /// <summary>
        /// Einfuegen Punkt auf Loeffelposition
        /// </summary>
        /// <param name="csFilename">Filename des Punktes</param>
        /// <param name="dScale">Scalierung X, Y und Z</param>
        /// <param name="csLayer">Filename des Layers</param>
        /// <returns>eingefügter Punkt</returns>
        public Point3D InsertPoint(string csFilename, double dScale, string csLayer)
        {
            // Inserts the point at the bucket's live reference point.
            return InsertPoint(csFilename, m_clLadeLoeffel.ActualReferencePoint, dScale, csLayer);
        }
        /// <summary>
        /// Einfuegen Punkt auf akt. Grundlinie und direkt in die projizierte Solllinienposition (zeichne Schnitt neu)
        /// </summary>
        /// <returns></returns>
        public override Point3D AddPointToLine()
        {
            // Adds the bucket reference point to the current line.
            return AddPointToLine(m_clLadeLoeffel.ActualReferencePoint);
        }
        /// <summary>
        /// Serialisiert die Einstellungen
        /// </summary>
        /// <param name="strFileName"></param>
        public bool SerializeXML(string strFileName)
        {
            // Serialisierung durchfuehren
            bool bResult = false;
            // A null or empty file name returns false without touching the disk.
            if (String.IsNullOrEmpty(strFileName)) return bResult;

            TextWriter clWriter = null;
            try
            {
                // StreamWriter overwrites an existing file. XmlSerializer writes the public
                // read/write properties that have no XmlIgnore, so runtime state such as positions
                // and handles is not saved.
                clWriter = new StreamWriter(strFileName);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Cl_Loader));
                xmlSerializer.Serialize(clWriter, this);
                bResult = true;
            }
            catch (Exception ex)
            {
                string strTrace = ex.Message;
                if (ex.InnerException != null)
                {
                    strTrace += "\n" + ex.InnerException.Message;
                }
                obmeno.Util.Logger.writeToLogFile("Exception in Cl_Bagger.SerializeXML : " + strTrace);
            }
            finally
            {
                if (clWriter != null)
                    clWriter.Close();
            }
            return bResult;
        }

        /// <summary>
        /// Laedt Excavator-Daten aus einer Datei
        /// </summary>
        /// <param name="strFileName">kompletter Pfad und Dateiname</param>
        /// <returns>Geladene Daten oder null</returns>
        public static Cl_Loader DeserializeXML(string strFileName)
        {
            // Returns null for an empty name, a missing file (FileMode.Open throws, so the outer
            // handler runs) or content that does not deserialize.
            Cl_Loader xmlItem = null;
            if (String.IsNullOrEmpty(strFileName))
            {
                xmlItem = null;
                return xmlItem;
            }

            try
            {
                XmlSerializer xmlSerial = new XmlSerializer(typeof(Cl_Loader));
                FileStream fileStream = new FileStream(strFileName, FileMode.Open);
                try
                {
                    // XmlSerializer builds the object through the parameterless constructor, so
                    // Initialize has run. The loaded machine still has no document until
                    // Initialize_VD is called.
                    xmlItem = (Cl_Loader)xmlSerial.Deserialize(fileStream);
                    fileStream.Close();
                    // Runs the boom angle calibration's Calculate on the loaded values before the
                    // object is handed out.
                    xmlItem.Ausleger1.m_clWklCalibration.Calculate();
                    return xmlItem;
                }
                catch (Exception ex)
                {
                    Cl_Trace.Trace("Inner Exception in Cl_Bagger-Deserialisierung \r\n" + ex.Message);
                    // Logs the whole chain of inner exceptions, since XmlSerializer usually wraps
                    // the real cause.
                    for (Exception innerEx = ex.InnerException; innerEx != null; innerEx = innerEx.InnerException)
                        obmeno.Util.Logger.writeToLogFile(innerEx.Message);
                    if (fileStream != null) fileStream.Close();
                    xmlItem = null;
                    return xmlItem;
                }
            }
            catch (Exception ex)
            {
                obmeno.Util.Logger.writeToLogFile("Outer Exception in Cl_Bagger-Deserialisierung \r\n" + ex.Message);
                for (Exception innerEx = ex.InnerException; innerEx != null; innerEx = innerEx.InnerException)
                    obmeno.Util.Logger.writeToLogFile(innerEx.Message);
                xmlItem = null;
                return xmlItem;
            }
        }

        #endregion

        #endregion
    }
}
