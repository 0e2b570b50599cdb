/*
 * Turns local plane coordinates back into WGS84 degrees. Init copies the Helmert and projection
 * values of a transformation table into static fields, and must run before LocalToUtm or GetWgs84.
 * GetWgs84 inverts the 4-parameter Helmert, applies the projection scale and evaluates a
 * Gauss-Krüger series. GetWgs84KV instead uses Global.KV and the current
 * Global.TransformationTable directly.
 */
using System;

namespace MinoTra
{
    public class ReverseTransformation
    {
        // special variant of Helmert 4 parameter routine 
        internal static Global.p4 Params4H { get { return params4h; } set { params4h = value; } }
        static Global.p4 params4h = new Global.p4() { X0 = 0.0, Y0 = 0.0, A = 0.0, O = 0.0 };

        #region internal vars
        private static double m_A = 0.0;
        private static double m_O = 0.0;
        private static double m_X0 = 0.0;
        private static double m_Y0 = 0.0;
        private static double m_Massstab = 0.0;
        private static double m_vTrans = 0.0;
        private static int m_Zone;
        private static double m_GrosseHalbachse;
        private static double m_e2;
        #endregion

        public static bool MassstabAnpassen { get; set; }


        /// <summary>
        /// All state is static, so a later Init replaces the values for every caller.
        /// </summary>
        public static void Init(OBMENO_xml table)
        {
            m_X0 = table.Helmert_X0;
            m_Y0 = table.Helmert_Y0;
            m_A = table.Helmert_A;
            m_O = table.Helmert_O;
            m_Massstab = table.MassstabProjektion;
            m_vTrans = table.Vtranslation;
            m_Zone = table.Zone;
            m_GrosseHalbachse = table.SemiMajorAxis;
            m_e2 = table.SquFirstNumericExcentrity;
            params4h = new Global.p4() { X0 = m_X0, Y0 = m_Y0, A = m_A, O = m_O };
        }

        /// <summary>
        /// Inverts xn = X0 + A·E − O·N, yn = Y0 + O·E + A·N by dividing by d = A²+O². A and O must
        /// not both be zero, which the 0.0 defaults before Init would make. With the Nirwana
        /// identity (A=1, O=0, X0=Y0=0), E = xn and N = yn.
        /// </summary>
        public static Global.PointDoubleEN LocalToUtm(double xn, double yn)
        {

            double X0j = -m_Y0 * (m_O / (Math.Pow(m_A, 2) + Math.Pow(m_O, 2)))
                  - m_X0 * (m_A / (Math.Pow(m_A, 2) + Math.Pow(m_O, 2)));
            double Y0j = -m_Y0 * (m_A / (Math.Pow(m_A, 2) + Math.Pow(m_O, 2)))
                  + m_X0 * (m_O / (Math.Pow(m_A, 2) + Math.Pow(m_O, 2)));

            double E = X0j + m_A / (Math.Pow(m_A, 2) + Math.Pow(m_O, 2)) * xn
                  + m_O / (Math.Pow(m_A, 2) + Math.Pow(m_O, 2)) * yn;
            double N = Y0j - m_O / (Math.Pow(m_A, 2) + Math.Pow(m_O, 2)) * xn
                  + m_A / (Math.Pow(m_A, 2) + Math.Pow(m_O, 2)) * yn;
            return new Global.PointDoubleEN() { E = E, N = N };
        }

        public static Global.PointDoubleBL ENUTM2BL(double E, double N, int Zone, double a, double E_2)
        {
            // The central meridian in degrees is (Zone−30)·6−3, so zone 32 gives 9°. The 500000
            // false easting is removed, and the northing is used as the meridian arc without any
            // false northing.
            var l0 = (Zone - 30) * 6 - 3;
            var y = E - 500000;
            var x = N;

            double mh = 0.9996;
            double grad2Bog = 57.29577951308232;
            double N1 = a / Math.Sqrt(1 - E_2);
            double e1 = Math.Sqrt(E_2 / (1 - E_2));
            // E_2 is the squared eccentricity, so its root is passed. The footpoint latitude
            // returned is in radians.
            double Phi1 = GeographischeBreite(x, Math.Sqrt(E_2), a, mh);

            double t1 = Math.Tan(Phi1);
            double eta1 = Math.Sqrt(Math.Pow(e1, 2) * Math.Pow(Math.Cos(Phi1), 2));
            double eta10e4 = Math.Pow(eta1, 2);
            double N1h = N1 / Math.Sqrt(1 + Math.Pow(eta1, 2));

            double phi11 = -1 / (2 * Math.Pow(mh, 2) * Math.Pow(N1h, 2)) * t1 * (1 + Math.Pow(eta1, 2));
            double phi13 = 1 / (24 * Math.Pow(mh, 4) * Math.Pow(N1h, 4)) * t1 * (5 + 3 * Math.Pow(t1, 2) +
                           6 * Math.Pow(eta1, 2) * (1 - Math.Pow(t1, 2)));
            double phi15 = -1 / (720 * Math.Pow(mh, 6) * Math.Pow(N1h, 6)) * t1 * (61 + 90 * Math.Pow(t1, 2) + 45 * Math.Pow(t1, 4));

            double lambda11 = 1 / (mh * N1h * Math.Cos(Phi1));
            double lambda13 = -1 / (6 * Math.Pow(mh, 3) * Math.Pow(N1h, 3) * Math.Cos(Phi1)) * (1 + 2 * Math.Pow(t1, 2) + Math.Pow(eta1, 2));
            double lambda15 = 1 / (120 * Math.Pow(mh, 5) * Math.Pow(N1h, 5) * Math.Cos(Phi1)) * (5 + 28 * Math.Pow(t1, 2) + 24 * Math.Pow(t1, 4));

            // Series in the distance y from the central meridian, up to y^6 for latitude and y^5
            // for longitude; both results are converted to degrees.
            var bPhi = (Phi1 + phi11 * Math.Pow(y, 2) + phi13 * Math.Pow(y, 4) + phi15 * Math.Pow(y, 6)) * grad2Bog;
            var bLam = (l0 / grad2Bog + lambda11 * y + lambda13 * Math.Pow(y, 3) + lambda15 * Math.Pow(y, 5)) * grad2Bog;
            return new Global.PointDoubleBL() { B = bPhi, L = bLam };
        }

        /// <summary>
        /// e is the first eccentricity and e1e3 the second. Z1b = H/(mh·nBL) is a first latitude
        /// estimate in radians, and the sine terms correct it to the footpoint latitude.
        /// </summary>
        private static double GeographischeBreite(double H, double e, double a, double mh)
        {
            var N = a / Math.Sqrt(1 - Math.Pow(e, 2));
            var e1e3 = Math.Sqrt(Math.Pow(e, 2) / (1 - Math.Pow(e, 2)));
            var nBL = N * (1 - 3.0 / 4 * Math.Pow(e1e3, 2) + 45.0 / 64 * Math.Pow(e1e3, 4) - 175.0 / 256 * Math.Pow(e1e3, 6) + 11025.0 / 16384 * Math.Pow(e1e3, 8));
            var Z1b = H / (mh * nBL);
            var Z3b = 3.0 / 8 * Math.Pow(e1e3, 2) - 3.0 / 16 * Math.Pow(e1e3, 4) + 213.0 / 2048 * Math.Pow(e1e3, 6);
            var Z5b = 21.0 / 256 * Math.Pow(e1e3, 4) - 21.0 / 256 * Math.Pow(e1e3, 6);
            var Z7b = 151.0 / 6144 * Math.Pow(e1e3, 6);
            var B = Z1b + Z3b * Math.Sin(2 * Z1b) + Z5b * Math.Sin(4 * Z1b) + Z7b * Math.Sin(6 * Z1b);
            return B;
        }

        /// <summary>
        /// lokaler Pkt -> Verschwenkung -> UTM -> WGS84 
        /// </summary>
        /// <param name="x">Lokale Koordinate</param>
        /// <param name="y">Lokale Koordinate</param>
        public static Global.PointDoubleBL GetWgs84(double x, double y)
        {
            Global.PointDoubleEN utmBuf = LocalToUtm(x, y);
            // Both the easting (including its false easting) and the northing are multiplied by
            // the projection scale from the table.
            double utmOut1 = utmBuf.E * m_Massstab;
            double utmOut2 = utmBuf.N * m_Massstab;
            Global.PointDoubleBL wgs84Buf = ENUTM2BL(utmOut1, utmOut2, m_Zone, m_GrosseHalbachse,
                m_e2);
            return wgs84Buf;
        }

        /// <summary>
        /// x is the northing and y the easting. The hemisphere is always north, and the zone comes
        /// from Global.TransformationTable rather than from Init. The convergence and scale set
        /// here are not read by ToLatLon, which recomputes them.
        /// </summary>
        public static Global.PointDoubleBL GetWgs84KV(double x, double y)
        {
            Global.KV.UTM.Easting = y;
            Global.KV.UTM.Northing = x;
            Global.KV.UTM.Zone = Global.TransformationTable.Zone;
            Global.KV.UTM.Hemisphere = eHemisphere.north;
            Global.KV.UTM.Datum = eDatum.WGS84;
            Global.KV.UTM.Convergence = Global.TransformationTable.MeridianKonvergenz;
            Global.KV.UTM.Scale = Global.TransformationTable.MassstabProjektion;
            Global.KV.LATLON = Global.KV.UTM.ToLatLon();
            var buf = new Global.sLatLon()
            {
                Convergence = Global.KV.LATLON.Convergence,
                Latitude = Global.KV.LATLON.Latitude,
                Longitude = Global.KV.LATLON.Longitude,
                Scale = Global.KV.LATLON.Scale
            };
            var wgs84Buf = new Global.PointDoubleBL() { B = buf.Latitude, L = buf.Longitude };
            return wgs84Buf;

        }
    }
}
