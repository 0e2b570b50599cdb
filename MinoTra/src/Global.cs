using System;

namespace MinoTra
{
    /// <summary>
    /// Shared state of the active transformation: the parameter set of the loaded or created file,
    /// its type and the last ellipsoidal height. One transformation is active per process.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Parameters of the UTM, local and 4-parameter Helmert types.
        /// </summary>
        public static OBMENO_xml TransformationTable { get; set; }

        /// <summary>
        /// Parameters and height grid of the 7-parameter Helmert type.
        /// </summary>
        public static OBMENO_7H_xml TransformationTable7H { get; set; }

        /// <summary>
        /// Height offset of the transGK type.
        /// </summary>
        public static OBMENO_TD_xml TransformationTableTD { get; set; }

        public static eLocType LocType { get; set; } = eLocType.none;

        /// <summary>
        /// Last ellipsoidal height given by InfoEllipsoidalHeight.
        /// </summary>
        public static double EllHeight { get; set; }

        public static KarneyVeness KV { get; set; } = new KarneyVeness();

        /// <summary>
        /// Packed DDMM.mm (X = latitude, Y = longitude, as NMEA gives them) to decimal degrees.
        /// Example: 4808.22924 gives 48 + 8.22924/60 = 48.137154.
        /// </summary>
        public static PointDouble DegMin2Decimal(PointDouble p)
        {
            return new PointDouble { X = DegMin2Decimal(p.X), Y = DegMin2Decimal(p.Y) };
        }

        private static double DegMin2Decimal(double angle)
        {
            double deg = Math.Floor(angle / 100);
            return deg + (angle - 100 * deg) / 60;
        }

        /// <summary>
        /// Reads the parameter file of the type in LocType into its table; false if it cannot be read.
        /// </summary>
        public static bool Deserialize(string path)
        {
            switch (LocType)
            {
                case eLocType.utmWithZone:
                case eLocType.utmWithoutZone:
                case eLocType.local:
                case eLocType.helmert4:
                    TransformationTable = LocSerialize.DeserializeFromXML(path);
                    return TransformationTable != null;

                case eLocType.helmert7:
                    TransformationTable7H = LocSerialize7H.DeSerializeFromXML(path);
                    return TransformationTable7H != null;

                case eLocType.transGK:
                    TransformationTableTD = LocSerializeTD.DeserializeFromXML(path);
                    return TransformationTableTD != null;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Height of the reference surface above the ellipsoid at a point; the parameter set holds one
        /// value for the whole area, so the position does not change it.
        /// </summary>
        public static double GetVtranslation(double x, double y)
        {
            return TransformationTable.Vtranslation;
        }

        public static int GetZone(sWGS84 point)
        {
            return KarneyVeness.GetZoneKV(point.Latitude, point.Longitude);
        }

        public struct p4
        {
            public double X0;
            public double Y0;
            public double A;
            public double O;
        }

        /// <summary>
        /// Shifts in meters, rotations in radians, scale m as in 1 + m.
        /// </summary>
        public struct p7
        {
            public double dX;
            public double dY;
            public double dZ;
            public double m;
            public double Rot_X;
            public double Rot_Y;
            public double Rot_Z;
        }

        public struct Point3D
        {
            public double X;
            public double Y;
            public double Z;
        }

        /// <summary>
        /// Latitude B and longitude L in degrees.
        /// </summary>
        public struct PointDoubleBL
        {
            public double B;
            public double L;
        }

        public struct PointDoubleEN
        {
            public double E;
            public double N;
        }

        public struct sLatLon
        {
            public double Convergence;
            public double Latitude;
            public double Longitude;
            public double Scale;
        }
    }
}
