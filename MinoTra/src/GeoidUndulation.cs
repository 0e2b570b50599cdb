using System;

namespace MinoTra
{
    /// <summary>
    /// Ellipsoidal and cartesian coordinates and the Gauss-Krüger projection of the 7-parameter type.
    /// The GNSS side uses the ellipsoid SemiMajorAxis80/SemiMinorAxis80, the local side
    /// SemiMajorAxisGK/SemiMinorAxisGK of Global.TransformationTable7H. Angles in degrees.
    /// </summary>
    public static class GeoidUndulation
    {
        private static readonly double RHO = 180.0 / Math.PI;

        private static double E2(double a, double b)
        {
            return 1 - b * b / (a * a);
        }

        /// <summary>
        /// Latitude, longitude, height on the ellipsoid 80 to geocentric X, Y, Z.
        /// </summary>
        public static Global.Point3D BLH2XYZ(double B, double L, double h)
        {
            double a = Global.TransformationTable7H.SemiMajorAxis80;
            double e2 = E2(a, Global.TransformationTable7H.SemiMinorAxis80);
            double sinB = Math.Sin(B / RHO);
            double cosB = Math.Cos(B / RHO);
            double N = a / Math.Sqrt(1 - e2 * sinB * sinB);
            return new Global.Point3D()
            {
                X = (N + h) * cosB * Math.Cos(L / RHO),
                Y = (N + h) * cosB * Math.Sin(L / RHO),
                Z = (N * (1 - e2) + h) * sinB
            };
        }

        /// <summary>
        /// Geocentric X, Y, Z to latitude (X), longitude (Y) and height (Z) on the ellipsoid GK.
        /// </summary>
        public static Global.Point3D XYZ2BLH(double X, double Y, double Z)
        {
            double a = Global.TransformationTable7H.SemiMajorAxisGK;
            double e2 = E2(a, Global.TransformationTable7H.SemiMinorAxisGK);
            double p = Math.Sqrt(X * X + Y * Y);
            double B = Math.Atan2(Z, p * (1 - e2));
            double N = a;
            double h = 0;
            // the latitude settles below 1e-12 rad within a few steps
            for (int i = 0; i < 10; i++)
            {
                double sinB = Math.Sin(B);
                N = a / Math.Sqrt(1 - e2 * sinB * sinB);
                h = p / Math.Cos(B) - N;
                B = Math.Atan2(Z, p * (1 - e2 * N / (N + h)));
            }
            return new Global.Point3D() { X = B * RHO, Y = Math.Atan2(Y, X) * RHO, Z = h };
        }

        /// <summary>
        /// Gauss-Krüger coordinates on the ellipsoid GK with the scale ScaleOfMiddleMeridian, through
        /// the conformal coordinates of Utm: X = Rechtswert with the strip's number (central
        /// meridian / 3) in the millions and 500 km false easting, Y = Hochwert (north). strip is the
        /// central meridian in degrees; scale returns the point scale.
        /// </summary>
        public static PointDouble Konforme_Koordinaten_LB2GK_oe(double L, double B, double strip, ref double scale)
        {
            OBMENO_7H_xml table = Global.TransformationTable7H;
            Utm.InitProjection(strip / RHO, E2(table.SemiMajorAxisGK, table.SemiMinorAxisGK),
                table.SemiMajorAxisGK, table.ScaleMiddleMeridian);
            double merconv = 0;
            // lbh2utm2 divides both values by the recalculated point scale; multiplied back here
            PointDouble p = Utm.lbh2utm2(0, L, B, ref scale, true, ref merconv);
            return new PointDouble() { X = p.X * scale + Math.Round(strip / 3) * 1.0E6, Y = p.Y * scale };
        }
    }
}
