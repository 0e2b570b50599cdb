/*
 * Front end of the library: it picks a transformation type, loads or creates its parameter file,
 * sets up the matching static solver, and routes each point conversion by Global.LocType. All
 * state lives in static members of Global and the solver classes, so every Transformation instance
 * shares it. Before calling WGS84ToLocal or LocalToWGS84, a caller loads a file through
 * Initialize(path) or the string constructor; the other Initialize overloads hand the creation of
 * a new file to LocFiles. AngleInAllFormats converts one angle between decimal, degree-minute and
 * degree-minute-second notation using a packed DDMM.mmm form.
 */
using System;
using System.IO;

namespace MinoTra
{
    /// <summary>
    /// Contract implemented by Transformation; it groups file setup, forward and reverse
    /// conversion, and angle helpers.
    /// </summary>
    interface ITransformation
    {
        /// <summary>
        /// Initialise the position solutions
        /// </summary>
        /// <param name="zone">UTM Zone</param>
        /// <param name="vTranslation">translate ist the reference surface parallel to the ellipsoid in meters</param>
        /// <param name="stdDev">standard deviation in meters</param>
        /// <param name="locPath">path to loc or xml file</param>
        /// <param name="format">decimal degrees, degrees minutes, degrees minutes seconds</param>
        /// <returns>true if successful</returns>
        bool InitializeH7(
            int zone,
            double vTranslation,
            double stdDev,
            sWGS84 point,
            sPlaneParameter planeParameter,
            ref string locPath,
            eAngleFormat format
            );

        bool InitializeH4(
            int zone,
            double vTranslation,
            double stdDev,
            sWGS84 point,
            sPlaneParameter planeParameter,
            ref string locPath,
            eAngleFormat format
            );

        bool Initialize(
            eLocType locType,
            int zone,
            double vTranslation,
            double stdDev,
            sWGS84 point,
            ref string locPath,
            eAngleFormat format
            );

        bool Initialize(
            string path
            );


       /// <summary>
        /// get the type of the transformation
       /// </summary>
       /// <returns>loc type</returns>
        eLocType GetLocType();
    



        /// <summary>
        /// transform WGS84 coordinates to local Cartesian coordintes
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>

        sLocal WGS84ToLocal(
            sWGS84 point,
            eAngleFormat format
            );

        /// <summary>
        /// transform local Cartesian coordinates to WGS 84 coordinates
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>

        sWGS84 LocalToWGS84(
            sLocal point
            );
            

        /*
         * ascessories 
         */


            /// <summary>
            /// store the ellipsoidal height because it is needed for the vTranslation
            /// </summary>
            /// <param name="height"></param>
        void InfoEllipsoidalHeight(
            double height
            );


        /// <summary>
        /// return the zone of a WGS84-point
        /// </summary>
        /// <param name="point"></param>
        /// <returns> zone </returns>
        int GetZone(
            sWGS84 point
            );


        PointDouble DegMin2Decimal(PointDouble point2d);

        void AngleInAllFormats(
            eAngleFormat source,
            ref sAngle angle
            );

    }

    /// <summary>
    /// class for handling a loc-file or a xml-file for a specific transformation
    /// </summary>
    public class Transformation : ITransformation
    {

        /// <summary>
        /// constructor of the class Transformation
        /// </summary>
        public Transformation()
        {
            // Resets the shared static state, so constructing any Transformation makes every
            // existing instance report none until one of them is initialised again.
            Global.KV = new KarneyVeness();
            Global.LocType = eLocType.none;
        }

        /// <summary>
        /// Passes locType, zone, vTranslation, stdDev, point, locPath and format on to Initialize;
        /// unlike the path constructor, it does not check the boolean result.
        /// </summary>
        public Transformation(
            eLocType locType, 
            int zone,
            bool respectScale, 
            double vTranslation, 
            double stdDev, 
            sWGS84 point, 
            sPlaneParameter planeParameter, 
            ref string locPath,
            eAngleFormat format) : this()
        {
            Initialize(locType, zone, vTranslation, stdDev, point, ref locPath, format);
        } 

        public Transformation(string path) : this()
        {
            // A false result becomes an exception after LocType is reset, so a failed load leaves
            // no type selected; a missing file has already thrown FileNotFoundException inside
            // Initialize.
            if (!Initialize(path))
            {
                Global.LocType = eLocType.none;
                throw new InvalidDataException("File " + path + " could not be loaded");
            }
        }

        /// <summary>
        /// Initialise the position solutions
        /// </summary>
        /// <param name="locType"> transformation type</param>
        /// <param name="zone">UTM Zone</param>
        /// <param name="vTranslation">translate ist the reference surface parallel to the ellipsoid in meters</param>
        /// <param name="stdDev">standard deviation in meters</param>
        /// <param name="locPath">path to loc or xml file</param>
        /// <param name="format">decimal degrees, degrees minutes, degrees minutes seconds</param>
        /// <returns></returns>
        public bool Initialize(
            eLocType locType, 
            int zone, 
            double vTranslation, 
            double stdDev, 
            sWGS84 point, 
            ref string locPath,
            eAngleFormat format)
        {

            string info = string.Empty;
            // Set before the file is created, so LocType holds the requested type even when
            // CreateLoc returns false.
            Global.LocType = locType;
            
            switch (locType)
            {
                case eLocType.local:
                    // local and the two UTM types share LocFiles.Nirwana.CreateLoc and differ only
                    // in the third argument, which is true here and false for UTM; locPath is
                    // passed by ref, so the callee can replace the caller's path.
                    return LocFiles.Nirwana.CreateLoc(
                        locType,
                        zone, 
                        true, 
                        vTranslation, 
                        stdDev, 
                        point, 
                        ref locPath, 
                        format, 
                        out info);

                case eLocType.utmWithZone:
                case eLocType.utmWithoutZone:
                    return LocFiles.Nirwana.CreateLoc(locType,
                        zone,
                        false,
                        vTranslation,
                        stdDev,
                        point,
                        ref locPath,
                        format,
                        out info);

                case eLocType.transGK:
                    // transGK goes to LocFiles.TransDienst with only the height offset, the
                    // deviation and the path.
                    return LocFiles.TransDienst.CreateLoc(
                        vTranslation,
                        stdDev,
                        ref locPath,
                        out info);

                case eLocType.none:
                    return false;

                default:
                    return false;
            }
        }

        public bool InitializeH4(
            int zone,
            double vTranslation,
            double stdDev,
            sWGS84 point,
            sPlaneParameter planeParameter,
            ref string locPath,
            eAngleFormat format)
        {

            string info = string.Empty;

            // Goes straight to LocFiles.Helmert4.CreateLoc with the second argument fixed to true;
            // locPath is passed on by ref, so the callee can change the caller's path.
            return LocFiles.Helmert4.CreateLoc(
                zone,
                true,
                vTranslation,
                point,
                planeParameter,
                ref locPath);
            
        }

        public bool InitializeH7(
            int zone,
            double vTranslation,
            double stdDev,
            sWGS84 point,
            sPlaneParameter planeParameter,
            ref string locPath,
            eAngleFormat format)
        {

            string info = string.Empty;

            // Same pattern as InitializeH4, but the parameters go to LocFiles.Helmert7.
            return LocFiles.Helmert7.CreateLoc(
                zone,
                true,
                vTranslation,
                point,
                planeParameter,
                ref locPath);

        }

        public bool Initialize(
            string path)
        {
            // path points to a loc-file
            if (!File.Exists(path))
            {
                // Thrown before the try block, so a missing file surfaces as an exception, while
                // every later failure returns false.
                throw new FileNotFoundException("File " + path + " not found");
            }

            eLocType locType = eLocType.none;
            try
            {
                // The type comes from the extension and, for .loc and .utm, from the root element.
                // It is stored in Global.LocType before Global.Deserialize runs and stays set if
                // that call returns false.
                locType = XmlIo.DetermineLocType(path);
                Global.LocType = locType;
                bool b = Global.Deserialize(path);

                // Deserialisation must succeed before any table values are read below.
                if (!b)
                    return false;
              
                switch (locType)
                {

                    case eLocType.utmWithZone:
                    case eLocType.utmWithoutZone:
                    case eLocType.local:
                    case eLocType.helmert4:

                        // Central meridian from the zone: (Zone - 30) * 6 - 3 degrees, so zone 32
                        // gives 9 and zone 33 gives 15; the value is then converted to radians for
                        // Utm.InitProjection.
                        Double RHO = 180.0 / Math.PI;
                        double L0 = (Global.TransformationTable.Zone - 30d) * 6 - 3;
                        L0 /= RHO;
                        Utm.InitProjection(
                            L0,
                            Global.TransformationTable.SquFirstNumericExcentrity,
                            Global.TransformationTable.SemiMajorAxis,
                            Global.TransformationTable.ScaleMiddleMeridian
                            );

                        // The reverse solver is set up from the same table; LocalToWGS84 relies on
                        // it for every type except transGK, helmert7 and none.
                        ReverseTransformation.Init(Global.TransformationTable);
                        break;

                    case eLocType.helmert7:

                        // helmert7 reads its own table, TransformationTable7H, and skips the UTM
                        // projection setup used by the other types.
                        Helmert7.InitHelmert7P(
                            Global.TransformationTable7H.Helmert_dX,
                            Global.TransformationTable7H.Helmert_dY,
                            Global.TransformationTable7H.Helmert_dZ,
                            Global.TransformationTable7H.Helmert_RotX,
                            Global.TransformationTable7H.Helmert_RotY,
                            Global.TransformationTable7H.Helmert_RotZ,
                            Global.TransformationTable7H.Helmert_ScaleFactor);

                        GridAll.Init();
                        
                        break;
                }

                // helmert4 gets both setups: the UTM projection in the switch above and the four
                // Helmert values here.
                if (locType == eLocType.helmert4)
                    Helmert4.Init(
                        Global.TransformationTable.Helmert_X0,
                        Global.TransformationTable.Helmert_Y0,
                        Global.TransformationTable.Helmert_A,
                        Global.TransformationTable.Helmert_O);

            }
            catch
                (Exception)
            { return false; }

            return true;
        }

        /// <summary>
        /// get the type of the transformation
        /// </summary>
        /// <returns></returns>
        public eLocType GetLocType()
        {

            return Global.LocType;

        }



        /// <summary>
        /// transform WGS84 coordinates to local Cartesian coordintes
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public sLocal WGS84ToLocal(sWGS84 point, eAngleFormat format)
        {
            // This zero point is returned for none or for any type without a case.
            sLocal l = new sLocal { X = 0, Y = 0, Z = 0 };

            switch (Global.LocType)
            {
                case eLocType.transGK:
                    l = Transdienst.ConvertToLocal(point, format);
                    break;

                case eLocType.helmert4:
                    l = Helmert4.ConvertToLocal(point, format);
                    break;

                case eLocType.utmWithZone:
                case eLocType.utmWithoutZone:
                case eLocType.local:
                    // Utm.ConvertToLocal handles all three of these types and adds the zone offset
                    // only for utmWithZone.
                    l = Utm.ConvertToLocal(point, format);
                    break;

                case eLocType.helmert7:
                    l = Helmert7.ConvertToLocal(point, format);
                    break;
            }

            return l;
        }

        /// <summary>
        /// transform local Cartesian coordinates to WGS 84 coordinates
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public sWGS84 LocalToWGS84(sLocal point)
        {
            sWGS84 wgsPoint = new sWGS84 { Latitude = 0, Longitude = 0, Altitude = 0 };

            switch (Global.LocType)
            {
                case eLocType.transGK:
                    wgsPoint = Transdienst.ConvertToWGS84(point);
                    break;

                case eLocType.helmert7:
                    break;

                case eLocType.none:
                    break;

                case eLocType.utmWithZone:
                    // local values minus 1000000 * zone needed
                    sLocal localWithoutZone = new sLocal
                    { X = point.X - Global.TransformationTable.Zone * 1.0E6, Y = point.Y, Z = point.Z };

                    // For zone 32, local X 32500123 becomes 500123 here, which is the value
                    // ReverseTransformation expects; B is returned as latitude and L as longitude.
                    Global.PointDoubleBL pWgs84 = ReverseTransformation.GetWgs84(localWithoutZone.X, localWithoutZone.Y);
                    
                    wgsPoint = new sWGS84
                    {
                        Latitude = pWgs84.B,
                        Longitude = pWgs84.L,
                        Altitude = localWithoutZone.Z + Global.TransformationTable.Vtranslation
                    };

                    break;

                // Covers utmWithoutZone, local and helmert4: the reverse projection takes X and Y
                // unchanged, and Vtranslation is added to the height whatever Z is.
                default:

                    Global.PointDoubleBL p = ReverseTransformation.GetWgs84(point.X, point.Y);
                    wgsPoint = new sWGS84
                    {
                        Latitude = p.B,
                        Longitude = p.L,
                        Altitude = point.Z + Global.TransformationTable.Vtranslation
                    };

                    
                    break;
            }

            return wgsPoint;
        }

        /// <summary>
        /// Store the Vtanslation-relevant value ellipsoidal heigth
        /// This value could impact the transformations in E system
        /// </summary>
        /// <param name="height"></param>
        public void InfoEllipsoidalHeight(double height)
        {
            // Stored globally. When a nonzero vertical offset is set, Transdienst.ConvertToLocal
            // uses it in place of the point's own altitude, so it must be reported before that
            // conversion.
            Global.EllHeight = height;
        }

        /// <summary>
        /// return the zone of a WGS84-point
        /// </summary>
        /// <param name="point"></param>
        /// <returns> zone </returns>
        public int GetZone(sWGS84 point)
        {
            // Delegates to the static KarneyVeness.GetZoneKV with latitude first, then longitude;
            // no loaded table is needed.
            return KarneyVeness.GetZoneKV(
                point.Latitude,
                point.Longitude
                );
        }

        public PointDouble DegMin2Decimal(PointDouble point2d)
        {
            return Global.DegMin2Decimal(point2d);
        }


        /// <summary>
        /// Packs decimal degrees into DDMM.mmm form: 48.5125 gives 48 * 100 + 0.5125 * 60 =
        /// 4830.75. Applied a second time, it turns the fraction of the minutes into seconds in the
        /// same way.
        /// </summary>
        private double Dec2Deg(double angle)
        {
            double deg = Math.Floor(angle);
            return 100 * deg + (angle - deg) * 60.0;
        }

        /// <summary>
        /// Inverse of Dec2Deg: 4830.75 splits into 48 degrees and 30.75 minutes, giving 48 + 30.75
        /// / 60 = 48.5125.
        /// </summary>
        private double Deg2Dec(double angle)
        {
            double deg = Math.Floor(angle / 100);
            return deg + (angle - 100 * deg) / 60;
        }

        /// <summary>
        /// Fills in the two other notations of angle from the one named by source; the struct is
        /// passed by ref, so the caller's copy is updated in place.
        /// </summary>
        public void AngleInAllFormats(
            eAngleFormat source,
            ref sAngle angle)
        {

            switch (source)
            {
                case eAngleFormat.decimalDegree:

                    // Worked for 48.5125: degOneDec is 4830.75, giving degree 48 and minutes
                    // 30.75. Packing again gives 483045, whose last four digits, 3045, give 30
                    // minutes and 45 seconds.
                    double degOneDec = Dec2Deg(angle.DecimalDegree);
                    angle.DegreeMinutes.degree = (int)Math.Floor(degOneDec / 100);
                    angle.DegreeMinutesSeconds.degree = angle.DegreeMinutes.degree;
                    angle.DegreeMinutes.minutes = degOneDec - angle.DegreeMinutes.degree * 100;
                    double degSec = Dec2Deg(degOneDec);
                    angle.DegreeMinutesSeconds.minutes = (int)Math.Floor((degSec % 10000) / 100);
                    angle.DegreeMinutesSeconds.seconds = degSec % 100;

                    break;

                case eAngleFormat.degreeMinutes:

                    // For 48 degrees 30.75 minutes: 4830.75 unpacks to 48.5125, and packing 30.75
                    // alone gives 3045, which is 30 minutes 45 seconds.
                    double dec = Deg2Dec(angle.DegreeMinutes.degree * 100 + angle.DegreeMinutes.minutes);
                    angle.DecimalDegree = dec;
                    angle.DegreeMinutesSeconds.degree = angle.DegreeMinutes.degree;
                    double secMin = Dec2Deg(angle.DegreeMinutes.minutes);
                    angle.DegreeMinutesSeconds.minutes = (int)Math.Floor(secMin / 100);
                    angle.DegreeMinutesSeconds.seconds = secMin % 100;

                    break;

                case eAngleFormat.degreeMinutesSeconds:

                    // Minutes and seconds are packed and unpacked to fractional minutes, so 30 and
                    // 45 give 30.75; the degreeMinutes case then fills in the decimal value and
                    // rewrites the seconds fields.
                    double min = Deg2Dec(angle.DegreeMinutesSeconds.minutes * 100 + angle.DegreeMinutesSeconds.seconds);
                    angle.DegreeMinutes.degree = angle.DegreeMinutesSeconds.degree;
                    angle.DegreeMinutes.minutes = min;
                    AngleInAllFormats(eAngleFormat.degreeMinutes, ref angle);
                    
                    break;

            }
        }


    } 
 }
