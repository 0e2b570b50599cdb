/*
 * Transverse Mercator projection from latitude and longitude to local easting and northing.
 * InitProjection must run first: it stores the central meridian, ellipsoid and scale in static
 * fields and precomputes the meridian-arc series that Meridianbogenlaenge2 uses. ConvertToLocal
 * converts the angle format and calls lbh2utm2, which projects through KonformeKoordinaten and
 * applies the false easting and the table's scale; ConvertToLocal then sets the height from the
 * vertical offset.
 */
using System;

namespace MinoTra
{
    public static class Utm
    {

        // Definition of statics

        private static double cL0, ce2, cA, cm0, cc, cE0, cE2, cE4, cE6;

        
        private static readonly double RHO = 57.295779513082323;


        
        

        public static void InitProjection(double L0, double e2, double A, double m0)
        {
            cL0 = L0;
            ce2 = e2;
            cA = A;
            cm0 = m0;

            // cc is the polar radius of curvature, a / sqrt(1 - e2), and n is the second
            // eccentricity squared; the four terms below are multiples of cc in powers of n.
            cc = A / Math.Sqrt(1 - e2);

            double n = e2 / (1 - e2);
            double n1 = Math.Sqrt(n);
            double n2 = Math.Pow(n, 2);
            double n3 = Math.Pow(n, 3);
            double n4 = Math.Pow(n, 4);

            cE0 = cc * (1.0 - 0.75 * n + 0.703125 * n2 - 0.68359375 * n3 + 0.67291259765625 * n4);
            cE2 = cc * (-0.375 * Math.Pow(n1, 2) + 0.46875 * n2 - 0.5126953125 * n3 + 0.538330078125 * n4);
            cE4 = cc * (0.05859375 * n2 - 0.1025390625 * n3 + 0.13458251953125 * n4);
            cE6 = cc * (-0.011393229166666666 * n3 + 0.025634765625 * n4);
        }



        /// <summary>
        /// Angles are in radians. Returns X as the northing value (scaled meridian arc plus even
        /// powers of the longitude difference) and Y as the easting value (odd powers), in the
        /// length unit of a. The meridian arc comes from the coefficients cached by InitProjection.
        /// </summary>
        private static PointDouble KonformeKoordinaten(double L, double B, double L0, double E_2, double a, double m0, ref double m, bool recalculateMassstab, ref double merconv)
        {
            /*
             * Berechnung der konformen Koordinaten (UTM).
             */

            double N = 0;
            double n2 = 0;
            double a1, a2, a3, a4, a5, a6;
            double x, MBL;
            double cosB, sinB, tanB;

            cosB = Math.Cos(B);
            sinB = Math.Sin(B);
            tanB = Math.Tan(B);

            double rho2 = a / Math.Sqrt(1 - E_2);

            // n2 here is the second eccentricity squared times cos squared B, not a power of n; N
            // is the prime-vertical radius of curvature.
            n2 = E_2 / (1 - E_2) * Math.Pow(cosB, 2);


            N = rho2 / Math.Sqrt(1 + n2);

            a1 = m0 * N * cosB;

            a3 = m0 / 6.0 * N * Math.Pow(cosB, 3) * (1 - Math.Pow(tanB, 2) + n2);

            a5 = m0 / 120.0 * N * Math.Pow(cosB, 5) * (5 - 18 * Math.Pow(tanB, 2) + Math.Pow(tanB, 4) + n2 * (14 - 58 * Math.Pow(tanB, 2)));


            a2 = m0 / 2.0 * N * Math.Pow(cosB, 2) * tanB;

            a4 = m0 / 24.0 * N * Math.Pow(cosB, 4) * tanB * (5 - Math.Pow(tanB, 2) + 9 * n2);

            a6 = m0 / 720.0 * N * Math.Pow(cosB, 6) * tanB * (61 - 58 * Math.Pow(tanB, 2) + Math.Pow(tanB, 4));


            MBL = Meridianbogenlaenge2(B, Math.Sqrt(E_2), a);

            x = (L - L0);

            #region calculation of x and y

            PointDouble koord = new PointDouble
            {
                X = m0 * MBL + a2 * Math.Pow(x, 2) + a4 * Math.Pow(x, 4) + a6 * Math.Pow(x, 6),
                Y = a1 * x + a3 * Math.Pow(x, 3) + a5 * Math.Pow(x, 5)
            };

            #endregion

            // Point scale is recomputed only on request; otherwise m keeps the value the caller
            // passed in.
            if (recalculateMassstab)
            {
                double h2 = m0 / 2.0 * Math.Pow(cosB, 2) * (1.0 + n2);
                double h4 = m0 / 24.0 * Math.Pow(cosB, 4) * (5.0 - 4.0 * Math.Pow(tanB, 2) + n2 * (14.0 - 28.0 * Math.Pow(tanB, 2)));

                m = m0 + h2 * Math.Pow(x, 2) + h4 * Math.Pow(x, 4);
            }

            // Meridian convergence in degrees: cos B * tan B equals sin B, which is multiplied by
            // the longitude difference in radians and then by RHO.
            double cc = Math.Cos(B) * Math.Tan(B);
            merconv = cc * (L - L0) * RHO;

            return koord;
        }

        private static double Meridianbogenlaenge2(double B, double e, double a)
        {
            /*
             * Meridianbogenlaenge mit neuer Formel berechnet
             */

            double MBL = cE0 * B + cE2 * Math.Sin(2 * B) + cE4 * Math.Sin(4 * B) + cE6 * Math.Sin(6 * B);

            return MBL;
        }

        /// <summary>
        /// Lin is longitude and Bin is latitude, both in degrees. The result's X is the easting
        /// plus 500000 and its Y is the northing, both divided by MP; with MP 1, a conformal Y of
        /// -1000 gives X 499000.
        /// </summary>
        public static PointDouble lbh2utm2(double Zone, double Lin, double Bin, ref double MP, bool recalcMP, ref double merconv)
        {
            double L = Lin / RHO; // Umrechnung von Grad in rad
            double B = Bin / RHO; // Umrechnung von Grad in rad

            PointDouble kk = KonformeKoordinaten(L, B, cL0, ce2, cA, cm0, ref MP, recalcMP, ref merconv);

            double x = (kk.Y + 500000.0) / MP;
            double y = kk.X / MP;

            PointDouble koord = new PointDouble { X = x, Y = y };

            return koord;
        }

        public static sLocal ConvertToLocal(
            sWGS84 point,
            eAngleFormat format)
        {

            PointDouble p = format == eAngleFormat.degreeMinutes ?
                Global.DegMin2Decimal(new PointDouble { X = point.Latitude, Y = point.Longitude }) :
                new PointDouble { X = point.Latitude, Y = point.Longitude };

            PointDouble utm;
            // The scale comes from the loaded table and is not recomputed, because the flag passed
            // below is false.
            double mp = Global.TransformationTable.MassstabProjektion;
            double merconv = 0;
            utm = lbh2utm2(
                Global.TransformationTable.Zone,
                p.Y,
                p.X,
                ref mp,
                false,
                ref merconv);

            sLocal local = new sLocal 
            {
                X = utm.X, 
                Y = utm.Y, 
                Z = point.Altitude - Global.GetVtranslation(p.X, p.Y) };

            // The zone prefix turns zone 32 easting 500123 into 32500123; LocalToWGS84 subtracts
            // it again.
            if (Global.LocType == eLocType.utmWithZone)
                local.X += Global.TransformationTable.Zone * 1.0E6;

            return local;
        }


    }
}
