/*
 * Converts between geographic latitude/longitude and UTM on the WGS84 ellipsoid with sixth-order
 * series in the third flattening n, and also returns grid convergence and point scale.
 * LatLon.ToUtm maps latitude to conformal latitude, applies the α series and adds the false
 * offsets. Utm.ToLatLon removes the offsets, applies the β series and recovers latitude by Newton
 * iteration. Both read the static constants and coefficient tables at the end of the class.
 * GetZoneKV picks the zone, including the Norway and Svalbard exceptions.
 */
using System;

namespace MinoTra {

    public class KarneyVeness {
        /// <summary>
        /// Grid position with its convergence (degrees) and scale. The constructor takes
        /// convergence before scale, which is the reverse of the property order.
        /// </summary>
        public class Utm {
            public int Zone { get; set; }
            public eHemisphere Hemisphere { get; set; }
            public double Easting { get; set; }
            public double Northing { get; set; }
            public eDatum Datum { get; set; }
            public double Scale { get; set; }
            public double Convergence { get; set; }
            public Utm(int zone, eHemisphere hemisphere, double easting, double northing, eDatum datum, double convergence, double scale) {
                Zone = zone;
                Hemisphere = hemisphere;
                Easting = easting;
                Northing = northing;
                Datum = datum;
                Scale = scale;
                Convergence = convergence;
            }
            /// <summary>
            /// Hemisphere decides whether the false northing is removed. Zone only sets the central
            /// meridian added near the end, so zone 0 would give -183°. The stored Convergence and
            /// Scale are not read here; both are recomputed.
            /// </summary>
            internal LatLon ToLatLon() {

                int Zone = this.Zone;
                eHemisphere Hemisphere = this.Hemisphere;
                double Easting = this.Easting;
                double Northing = this.Northing;


                if (double.IsNaN(Easting)) throw new Exception("Easting is not a number!");
                if (double.IsNaN(Northing)) throw new Exception("Northing is not a number!");

                // Removes the 500000 m false easting. In the south it also removes the 10000000 m
                // false northing, which mirrors ToUtm adding it only to negative northings.
                Easting -= falseEasting;
                Northing = (Hemisphere == eHemisphere.south) ? Northing - falseNorthing : Northing;

                // Here xi holds the scaled easting and eta the scaled northing. For example, a
                // northing of 5,000,000 m gives eta ≈ 5e6/(0.9996·6367449) ≈ 0.7856.
                double xi = Easting / (k0 * A);
                double eta = Northing / (k0 * A);

                double etaP = eta;
                for (int j = 1; j <= 6; j++) etaP -= β[j] * Math.Sin(2 * j * eta) * Math.Cosh(2 * j * xi);
                double xiP = xi;
                for (int j = 1; j <= 6; j++) xiP -= β[j] * Math.Cos(2 * j * eta) * Math.Sinh(2 * j * xi);

                double sinHxi = Math.Sinh(xiP);

                // _H/_D is the tangent of the conformal latitude. atan2(sinh xiP, cos etaP) is the
                // longitude measured from the central meridian.
                double _H = Math.Sin(etaP);
                double _K = Math.Cos(etaP);
                double _D = Math.Sqrt(sinHxi * sinHxi + _K * _K);

                double tau1 = _H / _D;
                double tau = tau1;
                double dtau;
                // Newton iteration that solves tau' = tau·sqrt(1+σ²) − σ·sqrt(1+tau²) for tau =
                // tan φ, starting from tau'. SigN is tau' recomputed from the current guess, and
                // the loop ends once a step is at most 1e-12.
                do {

                    double SigD = Math.Sinh(e * ATanh(e * tau / Math.Sqrt(1 + tau * tau)));
                    double SigN = tau * Math.Sqrt(1 + SigD * SigD) - SigD * Math.Sqrt(1 + tau * tau);
                    dtau = ((tau1 - SigN) / Math.Sqrt(1 + SigN * SigN)) * ((1 + (1 - e * e) * tau * tau) / ((1 - e * e) * Math.Sqrt(1 + tau * tau)));


                    tau += dtau;
                } while (Math.Abs(dtau) > 1e-12);
                double tan_phi = tau;

                double phi = Math.Atan(tan_phi);
                double lam = Math.Atan2(sinHxi, _K);




                // Derivative terms of the β series, used only for convergence and scale. Their
                // angle (mu2) adds to the convergence, and their magnitude divides the scale.
                double psiK = 1.0;
                for (int j = 1; j <= 6; j++) psiK -= 2 * j * β[j] * Math.Cos(2 * j * eta) * Math.Cosh(2 * j * xi);
                double psiE = 0;
                for (int j = 1; j <= 6; j++) psiE += 2 * j * β[j] * Math.Sin(2 * j * eta) * Math.Sinh(2 * j * xi);

                double mu1 = Math.Atan(Math.Tan(etaP) * Math.Tanh(xiP));
                double mu2 = Math.Atan2(psiE, psiK);
                double convergence = mu1 + mu2;

                double sin_phi = Math.Sin(phi);

                // On the central meridian at the equator every factor except A/a over psiK is 1,
                // and that ratio is 1, so the result is exactly k0 = 0.9996.
                double scale = Math.Sqrt(1 - e * e * sin_phi * sin_phi) * (Math.Sqrt(1 + tan_phi * tan_phi) * Math.Sqrt(sinHxi * sinHxi + _K * _K))
                            * ((A / a) / Math.Sqrt(psiK * psiK + psiE * psiE));

                scale *= k0;
                // Adds the zone's central meridian, (Zone−1)·6−180+3 degrees; for example, zone 32
                // gives 9°.
                lam += ConvertToRadians((Zone - 1) * 6 - 180 + 3);

                // Rounding to 11 decimals of a degree is far below a millimetre. The LatLon
                // constructor then throws if the latitude lies outside -80..84.
                double lat = Math.Round(ConvertToDegrees(phi), 11);
                double lon = Math.Round(ConvertToDegrees(lam), 11);
                double cgn = Math.Round(ConvertToDegrees(convergence), 9); // Dezimalgrad
                double scale2 = Math.Round(scale, 12);

                var t = new LatLon(lat, lon, Datum);
                t.Convergence = cgn;
                t.Scale = scale2;
                return t;
            }

        }
        /// <summary>
        /// The constructor rejects NaN and latitudes outside -80 to 84 degrees, and sets Datum to
        /// WGS84.
        /// </summary>
        internal class LatLon {
            public double Latitude { get; set; }
            public double Longitude { get; set; }
            public eDatum Datum { get; set; }
            public double Convergence { get; set; }
            public double Scale { get; set; }
            public LatLon(double lat, double lon, eDatum datum) {
                if (double.IsNaN(lat)) throw new Exception("Latitude is not a number!");
                if (double.IsNaN(lon)) throw new Exception("Longitude is not a number!");
                if (lat < -80 || lat > 84) throw new Exception("Latitude out of range!");
                Latitude = lat;
                Longitude = lon;
                Datum = eDatum.WGS84;
            }
            /// <summary>
            /// Uses the zone from GetZoneKV, so the exceptional zones apply. The rounded scale and
            /// convergence are also written back to this object.
            /// </summary>
            public Utm ToUtm() {
                double lat = this.Latitude;
                double lon = this.Longitude;

                int utmzone = GetZoneKV(lat, lon);
                double cen_lon = ConvertToRadians((utmzone - 1) * 6 - 180 + 3);

                double phi = ConvertToRadians(lat);
                double lam = ConvertToRadians(lon) - cen_lon;


                double cos_lam = Math.Cos(lam);
                double sin_lam = Math.Sin(lam);
                double tan_lam = Math.Tan(lam);
                double tan_phi = Math.Tan(phi);

                double sig = Math.Sinh(e * ATanh(e * tan_phi / Math.Sqrt(1 + tan_phi * tan_phi)));

                double tau_p = tan_phi * Math.Sqrt(1 + sig * sig) - sig * Math.Sqrt(1 + tan_phi * tan_phi);
                // xi_p (along the meridian) and eta_p (across it) are spherical transverse
                // Mercator coordinates. The α loops add the ellipsoidal corrections, and k0·A
                // turns them into metres, with eta giving the easting and xi the northing.
                double xi_p = Math.Atan2(tau_p, cos_lam);
                double eta_p = ASinh(sin_lam / Math.Sqrt(tau_p * tau_p + cos_lam * cos_lam));

                double xi = xi_p;
                double eta = eta_p;
                for (int j = 1; j <= 6; j++) xi += α[j] * Math.Sin(2 * j * xi_p) * Math.Cosh(2 * j * eta_p);
                for (int j = 1; j <= 6; j++) eta += α[j] * Math.Cos(2 * j * xi_p) * Math.Sinh(2 * j * eta_p);

                double x = k0 * A * eta;
                double y = k0 * A * xi;

                // aritm computation
                double psiK = 1.0;
                for (int j = 1; j <= 6; j++) psiK += 2 * j * α[j] * Math.Cos(2 * j * xi_p) * Math.Cosh(2 * j * eta_p);
                double psiE = 0;
                for (int j = 1; j <= 6; j++) psiE += 2 * j * α[j] * Math.Sin(2 * j * xi_p) * Math.Sinh(2 * j * eta_p);



                double tmp = Math.Atan(tau_p / Math.Sqrt(1 + tau_p * tau_p) * tan_lam);
                double mu = Math.Atan2(psiE, psiK);
                double convergence = tmp + mu;

                double sin_phi = Math.Sin(phi);

                double scale = Math.Sqrt(1 - e * e * sin_phi * sin_phi) * Math.Sqrt(1 + tan_phi * tan_phi) / Math.Sqrt(tau_p * tau_p + cos_lam * cos_lam);
                scale = k0 * scale * ((A / a) * Math.Sqrt(psiK * psiK + psiE * psiE));


                // A negative northing (southern latitude) gets the 10000000 m false northing; for
                // example, -1,000,000 m becomes 9,000,000 m.
                x = x + falseEasting;
                if (y < 0)
                    y = y + falseNorthing;

                x = Math.Round(x, 6);
                y = Math.Round(y, 6);
                var o_conv = Math.Round(ConvertToDegrees(convergence), 9);
                var o_scale = Math.Round(scale, 12);
                var hd = lat >= 0 ? eHemisphere.north : eHemisphere.south;
                Scale = o_scale;
                Convergence = o_conv;
                return new Utm(utmzone, hd, x, y, Datum, o_conv, o_scale);
            }
        }
        /// <summary>
        /// Shared grid position that callers overwrite field by field before calling ToLatLon.
        /// </summary>
        public Utm UTM { get; set; } = new Utm(0, eHemisphere.north, 0, 0, eDatum.WGS84, 0, 1);

        internal LatLon LATLON { get; set; }

        public KarneyVeness() { }
        private static double ConvertToRadians(double angle) {
            return (Math.PI / 180) * angle;
        }
        private static double ConvertToDegrees(double angle) {
            return 57.29577951308232 * angle;
        }
        /// <summary>
        /// Defined for |x| &lt; 1. That always holds here because the argument is e·sin φ with e ≈
        /// 0.0818.
        /// </summary>
        private static double ATanh(double x) {
            return (Math.Log(1 + x) - Math.Log(1 - x)) / 2;
        }
        private static double ASinh(double x) {
            return Math.Log(x + Math.Sqrt(x * x + 1));
        }
        /// <summary>
        /// The base zone is floor((lon+180)/6)+1, so lon 10° gives 32. The band index is
        /// floor(lat/8+10), so lat 50° gives 16, 'U'. X appears twice so that 80..&lt;88 also maps
        /// to X. In band V, zone 31 east of 3° becomes 32. In band X, zones 32, 34 and 36 move to
        /// their odd neighbours, split at 9°, 21° and 33°. An index outside the string throws.
        /// </summary>
        public static int GetZoneKV(double latitude, double longitude) {
            int utmzone = (int)Math.Floor((longitude + 180) / 6) + 1;
            double lam = ConvertToRadians((utmzone - 1) * 6.0 - 180.0 + 3.0);
            string gammas = "CDEFGHJKLMNPQRSTUVWXX";
            char gamma = gammas[(int)Math.Floor(latitude / 8 + 10.0)];
            if ((utmzone == 31) && gamma == 'V' && (longitude >= 3)) {
                utmzone += 1;
                lam += ConvertToRadians(6);
            }
            if ((utmzone == 32) && gamma == 'X' && (longitude < 9)) {
                utmzone -= 1;
                lam -= ConvertToRadians(6);
            }
            if ((utmzone == 32) && gamma == 'X' && (longitude >= 9)) {
                utmzone += 1;
                lam += ConvertToRadians(6);
            }
            if ((utmzone == 34) && gamma == 'X' && (longitude < 21)) {
                utmzone -= 1;
                lam -= ConvertToRadians(6);
            }
            if ((utmzone == 34) && gamma == 'X' && (longitude >= 21)) {
                utmzone += 1;
                lam += ConvertToRadians(6);
            }
            if ((utmzone == 36) && gamma == 'X' && (longitude < 33)) {
                utmzone -= 1;
                lam -= ConvertToRadians(6);
            }
            if ((utmzone == 36) && gamma == 'X' && (longitude >= 33)) {
                utmzone += 1;
                lam += ConvertToRadians(6);
            }
            return utmzone;
        }

        /// <summary>
        /// WGS84 and UTM constants: e is the first eccentricity and n = f/(2−f) is the expansion
        /// parameter of the series.
        /// </summary>
        private static double falseEasting = 500000.0;
        private static double falseNorthing = 10000000.00;
        private static double a = 6378137.0000000000; /*semi-major axis*/
        private static double b = 6356752.314245;     /*semi-minor axis*/
        private static double f = 1 / 298.257223563;  /*flattening*/
        private static double k0 = 0.9996; /*scale factor*/
        private static double e = Math.Sqrt(f * (2 - f)); /*eccentricity*/
        private static double n = f / (2 - f);
        private static double n2 = n * n;
        private static double n3 = n * n2;
        private static double n4 = n * n3;
        private static double n5 = n * n4;
        private static double n6 = n * n5;
        /// <summary>
        /// Inverse-series coefficients up to n^6. Index 0 is a placeholder so the loops run j =
        /// 1..6; α below has the same layout for the forward series.
        /// </summary>
        private static double[] β = { 0,
                                    1.0/2.0 * n -2.0/3.0 * n2 + 37.0/96.0*n3 -  1.0/360.0 * n4 -  81.0/512.0 *n5 + 96199.0/604800.0 *n6,
                                                        1.0/48.0 *n2+ 1.0/15.0 *n3 - 437.0/1440.0 *n4 + 46.0/105.0 *n5 -   1118711.0/3870720.0 *n6,
                                                                            17.0/480.0 *n3 -  37.0/840.0 *n4 - 209.0/4480.0 *n5 +   5569.0/90720.0 *n6,
                                                                                               4397.0/161280.0 *n4 -  11.0/504.0 *n5 -    830251.0/7257600.0 *n6,
                                                                                                                   4583.0/161280.0 *n5 -     108847.0/3991680.0*n6,
                                                                                                                                      20648693.0/638668800.0 *n6};
        private static double[] α = { 0, 
                                    1.0/2.0*n - 2.0/3.0 * n2  + 5.0/16.0 * n3   + 41.0/180.0 *n4 -   127.0/288.0*n5      +  7891.0/37800.0*n6,
                                                                                    13.0/48.0*n2 -  3.0/5.0*n3 + 557.0/1440.0 *n4  + 281.0/630.0 *n5 - (1983433.0/1935360.0) * n6,
                                                                                                            61.0/240.0*n3 -  103.0/140.0*n4  + 15061.0/26880.0 *n5 +  167603.0/181440.0 * n6,
                                                                                                                                49561.0/161280.0*n4 -   179.0/168.0*n5   +   6601661.0/7257600.0 *n6,
                                                                                                                                                    34729.0/80640.0*n5 - 3418889.0/1995840.0 * n6,
                                                                                                                                                                     212378941.0/319334400.0 * n6
        };
        /// <summary>
        /// Rectifying radius, about 6367449.146 m. A·2π is the meridian circumference.
        /// </summary>
        private static double A = (a / (1 + n)) * (1 + 1 / 4.0 * n2 + 1 / 64.0 * n4 + 1 / 256.0 * n6);

    }
}
