/*
 * Builds loc files: an XML transformation table is filled in the shared Global state and then
 * serialized to a path normalized by CheckPath. For Nirwana, CreateLoc resolves the point to
 * decimal degrees and a zone, rebuilds Global.TransformationTable, and projects the point to
 * obtain local scale and convergence. It then reloads ReverseTransformation from that table before
 * writing. TransDienst follows the same check-build-serialize order with its own table. Errors
 * come back as false plus a message rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Text.RegularExpressions;



namespace MinoTra
{
    /// <summary>
    /// Structures and methods for creating loc files of the supported transformations
    /// </summary>
    public static class LocFiles
    {
        /// <summary>
        /// Appends "." + suffix unless the path already ends with the suffix; for example,
        /// "D:\\jobs\\site" with "utm" becomes "D:\\jobs\\site.utm". An existing file at that path
        /// is deleted before anything is written. Only the path root (such as the drive) is checked
        /// for existence. On success locPath is replaced by the normalized path.
        /// </summary>
        public static bool CheckPath(ref string locPath, string suffix, out string msg)
        {
            msg = string.Empty;
            string storage = locPath.EndsWith(suffix) ? locPath : locPath + "." + suffix;
            if (File.Exists(storage)) File.Delete(storage);
            if (!Directory.Exists(Path.GetPathRoot(storage)))
            {
                msg = "storage directory " + Path.GetPathRoot(storage) + " does not exist";
                return false;
            }
            locPath = storage;
            return true;
        }


        /// <summary>
        /// The invariant culture makes numbers such as "12.5" parse with a dot whatever the machine
        /// locale.
        /// </summary>
        private static CultureInfo cultInfo = CultureInfo.InvariantCulture;

        public static class Nirwana
        {

            /// <summary>
            /// Create a loc file for Nirwana transformation, using transformation parameters from the config panel
            /// </summary>
            /// <param name="zone">The Gauss-Krueger zone of the loc file</param>
            /// <param name="respectScale">scale factor in points will be set to 1 or the scale is respected in the transformation</param>
            /// <param name="point">WGS84 location from which the projection translation zone is determined</param>
            /// <returns>true on success</returns>
            public static bool CreateLoc(eLocType locType, int zone, bool respectScale, double vTranslation, double stdDev, sWGS84 point, ref string locPath, eAngleFormat format, out string msg)
            {

                // Start values for scale and convergence; both are passed by ref to the projection
                // call, which can replace them.
                double psiC = 1;
                double thetac = 0.0;
                PointDouble projection;


                if (!CheckPath(ref locPath, "utm", out msg)) return false;

                var correctZone = zone;

                // X carries latitude and Y longitude, so the projection call below passes Y, X to
                // give longitude first.
                var pd = new PointDouble { X = point.Latitude, Y = point.Longitude };
                if (format == eAngleFormat.degreeMinutes)
                {
                    pd = Global.DegMin2Decimal(pd); //Grad,Minuten->Grad,Dezimal
                }
                // A zone of -1 means detect it from the point.
                if (zone == -1)
                {

                    correctZone = Global.GetZone(new sWGS84 { Latitude = pd.X, Longitude = pd.Y, Altitude = point.Altitude });
                }
                // Replaces Global.TransformationTable entirely. The zone and ellipsoid values read
                // below therefore come from this new table.
                CreateNirwanaStructure(locType, correctZone, vTranslation, stdDev);

                var gradToBog = 57.29577951308232;
                // Central meridian in degrees from the zone, then converted to radians; for
                // example, zone 32 gives (2)·6−3 = 9°.
                var lambda0 = (Global.TransformationTable.Zone - 30.0) * 6.0 - 3.0;
                lambda0 /= gradToBog;
                Utm.InitProjection(lambda0,
                                          Global.TransformationTable.SquFirstNumericExcentrity,
                                          Global.TransformationTable.SemiMajorAxis,
                                          Global.TransformationTable.ScaleMiddleMeridian);
                projection = Utm.lbh2utm2(correctZone, pd.Y, pd.X, ref psiC, true, ref thetac);
                // Only a local loc type keeps the computed scale and convergence. Otherwise the
                // table keeps 1.0 and 0.0.
                if (locType == eLocType.local)
                {
                    Global.TransformationTable.MassstabProjektion = psiC;
                    Global.TransformationTable.MeridianKonvergenz = thetac;
                }
                // the reverse transformation works from the new table without loading the file again
                ReverseTransformation.Init(Global.TransformationTable);
                // An existing file at locPath was already removed by CheckPath, so after a failed
                // write no file is left there.
                try
                {

                    // SerializeToXML passes its errors on, and they are reported here.
                    LocSerialize.SerializeToXML(Global.TransformationTable, locPath);
                }
                catch (Exception e)
                {
                    msg = e.Message;
                    return false;
                }

                return true;

            }



            /// <summary>
            /// Helmert values A=1, O=0, X0=Y0=0 and scale 1 make the plane transformation an
            /// identity. The remaining values are WGS84 a, e² and the UTM factor 0.9996.
            /// </summary>
            private static void CreateNirwanaStructure(eLocType locType, int zone, double vTranslation, double stdDev)
            {
                Global.TransformationTable = new OBMENO_xml();
                // Without a culture argument, the month abbreviation follows the current culture.
                Global.TransformationTable.DateTime = System.DateTime.Now.ToString("dd MMM yyyy HH:mm:ss");
                Global.TransformationTable.Helmert_X0 = 0.0;
                Global.TransformationTable.Helmert_Y0 = 0.0;
                Global.TransformationTable.Helmert_A = 1.0;
                Global.TransformationTable.Helmert_O = 0.0;
                Global.TransformationTable.Helmert_Massstab = 1.0;
                Global.TransformationTable.Vtranslation = vTranslation;
                Global.TransformationTable.StdAbweichung = stdDev;
                Global.TransformationTable.Rotation = 0.0;
                Global.TransformationTable.MassstabProjektion = 1.0;
                Global.TransformationTable.ScaleMiddleMeridian = 0.9996;
                Global.TransformationTable.SemiMajorAxis = 6378137.0;
                Global.TransformationTable.SquFirstNumericExcentrity = 0.0066943800229;
                Global.TransformationTable.Zone = zone;
                Global.TransformationTable.MeridianKonvergenz = 0.0;
                Global.TransformationTable.COG_X = 0.0;
                Global.TransformationTable.COG_Y = 0.0;
                Global.TransformationTable.E1 = 0.0;
                Global.TransformationTable.E2 = 0.0;
                if (locType == eLocType.utmWithZone) Global.TransformationTable.ShowZone = true;
                else Global.TransformationTable.ShowZone = false;
            }

        }

        public static class Helmert4
        {
            public static bool CreateLoc(int zone, bool respectScale, double vTranslation, sWGS84 point, sPlaneParameter planeParameter, ref string locPath)
            {
                return false;
            }
        }

        public static class Helmert7
        {
            public static bool SetParametersFromFile(string path)
            {
                StreamReader txtIn = new StreamReader(path);
                string texBuf;
                // Group x starts at the first number with a decimal point and runs to the end of
                // the line; "  -12.5" yields -12.5, while lines such as "12" are skipped.
                Regex regEx1 = new Regex(@"^[\s]*(?<x>[+-]*[\d]+\.[\d]+.*)");

                List<double> intBuf = new List<double>();
                while ((texBuf = txtIn.ReadLine()) != null)
                {
                    Match match = regEx1.Match(texBuf);
                    if (!match.Success)
                        continue;
                    intBuf.Add(double.Parse(match.Result("${x}"), cultInfo));
                }
                return true;
            }
            public static bool SetUndulationInfoFromFile(string path)
            {
                return true;
            }
            public static bool CreateLoc(int zone, bool respectScale, double vTranslation, sWGS84 point, sPlaneParameter planeParameter, ref string locPath)
            {
                return false;
            }
        }

        public static class TransDienst
        {
            /// <summary>
            /// Create a 'loc_trans' file for TransDienst transformation, using transformation parameters from the config panel
            /// </summary>
            /// <returns>true on success</returns>
            public static bool CreateLoc(double vTranslation, double stdDev, ref string locPath, out string msg)
            {

                // Same path rules as Nirwana, with the suffix "loc_trans".
                if (!CheckPath(ref locPath, "loc_trans", out msg)) return false;

                CreateTdStructure(vTranslation, stdDev);
                try
                {
                    LocSerializeTD.SerializeToXML(Global.TransformationTableTD, locPath);
                }
                catch (Exception e)
                {
                    msg = e.Message;
                    return false;
                }
                return true;
            }

            private static void CreateTdStructure(double vTranslation, double stdDev)
            {
                // A new TD table replaces any earlier one; only the date, vertical translation and
                // standard deviation are set.
                Global.TransformationTableTD = new OBMENO_TD_xml();
                Global.TransformationTableTD.DateTime = DateTime.Now.ToString("dd MMM yyyy HH:mm:ss");
                Global.TransformationTableTD.Vtranslation = vTranslation;
                Global.TransformationTableTD.StdAbweichung = stdDev;
            }
        }

    }
}
