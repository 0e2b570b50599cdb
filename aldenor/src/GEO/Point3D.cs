using System;

namespace aldenor.GEO
{
    /// <summary>
    /// Punkt im Raum (X Rechtswert, Y Hochwert, Z Hoehe). Die Methoden aendern den Punkt selbst, ausser
    /// MidPoint und Copy.
    /// </summary>
    public class Point3D
    {
        // Punkte, deren Lage in X und Y um weniger als diesen Wert abweicht, gelten als identisch (IDENT_2D)
        public const double m_dIdentTol = 1.0E-6;

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Point3D() { }
        public Point3D(double dX, double dY, double dZ) { Set(dX, dY, dZ); }
        public Point3D(Point3D clPoint) { Set(clPoint); }

        public void Set(double dX, double dY, double dZ) { X = dX; Y = dY; Z = dZ; }
        public void Set(Point3D clPoint) { Set(clPoint.X, clPoint.Y, clPoint.Z); }
        public void Set(double[] dXYZ) { Set(dXYZ[0], dXYZ[1], dXYZ[2]); }

        public void Add(Point3D clPoint) { Set(X + clPoint.X, Y + clPoint.Y, Z + clPoint.Z); }
        public void Sub(Point3D clPoint) { Set(X - clPoint.X, Y - clPoint.Y, Z - clPoint.Z); }
        public void Multiply(double dFaktor) { Set(X * dFaktor, Y * dFaktor, Z * dFaktor); }

        /// <summary>Neuer Punkt in der Mitte zwischen diesem und clPoint</summary>
        public Point3D MidPoint(Point3D clPoint)
        {
            return new Point3D((X + clPoint.X) / 2.0, (Y + clPoint.Y) / 2.0, (Z + clPoint.Z) / 2.0);
        }

        public double Distance2D(Point3D clPoint)
        {
            return Math.Sqrt((clPoint.X - X) * (clPoint.X - X) + (clPoint.Y - Y) * (clPoint.Y - Y));
        }

        public double Distance3D(Point3D clPoint)
        {
            return Math.Sqrt((clPoint.X - X) * (clPoint.X - X) + (clPoint.Y - Y) * (clPoint.Y - Y) + (clPoint.Z - Z) * (clPoint.Z - Z));
        }

        /// <summary>Gleiche Lage in X und Y</summary>
        public bool IDENT_2D(Point3D clPoint)
        {
            return Math.Abs(clPoint.X - X) < m_dIdentTol && Math.Abs(clPoint.Y - Y) < m_dIdentTol;
        }

        /// <summary>Alle drei Koordinaten 0</summary>
        public bool IsNull { get { return X == 0.0 && Y == 0.0 && Z == 0.0; } }

        /// <summary>X, Y, Z als Feld</summary>
        public double[] Copy() { return new double[] { X, Y, Z }; }

        // Drehung um die Achse durch clDrehPkt parallel zur X-, Y- bzw. Z-Achse, Winkel in rad: Y nach Z, X nach Z bzw.
        // X nach Y (um Y also linksdrehend: ein positiver Winkel hebt +X wie beim Ausleger und bei RotateElements_Y)
        public void Rotation_X_Axis(Point3D clDrehPkt, double dWinkelRad)
        {
            double dY = Y - clDrehPkt.Y, dZ = Z - clDrehPkt.Z, dCos = Math.Cos(dWinkelRad), dSin = Math.Sin(dWinkelRad);
            Set(X, clDrehPkt.Y + dY * dCos - dZ * dSin, clDrehPkt.Z + dY * dSin + dZ * dCos);
        }

        public void Rotation_Y_Axis(Point3D clDrehPkt, double dWinkelRad)
        {
            double dX = X - clDrehPkt.X, dZ = Z - clDrehPkt.Z, dCos = Math.Cos(dWinkelRad), dSin = Math.Sin(dWinkelRad);
            Set(clDrehPkt.X + dX * dCos - dZ * dSin, Y, clDrehPkt.Z + dX * dSin + dZ * dCos);
        }

        public void Rotation_Z_Axis(Point3D clDrehPkt, double dWinkelRad)
        {
            double dX = X - clDrehPkt.X, dY = Y - clDrehPkt.Y, dCos = Math.Cos(dWinkelRad), dSin = Math.Sin(dWinkelRad);
            Set(clDrehPkt.X + dX * dCos - dY * dSin, clDrehPkt.Y + dX * dSin + dY * dCos, Z);
        }

        /// <summary>Verschiebt in der Ebene um dStrecke in Richtung dWinkelRad (mathematisch, von +X gegen den Uhrzeigersinn)</summary>
        public void AddOffset2D(double dWinkelRad, double dStrecke)
        {
            X += dStrecke * Math.Cos(dWinkelRad);
            Y += dStrecke * Math.Sin(dWinkelRad);
        }

        /// <summary>Verschiebt in der Ebene um dStrecke in Richtung des Richtungswinkels (gon, von +Y im Uhrzeigersinn)</summary>
        public void AddOffset2D_RiWklGon(double dRiWklGon, double dStrecke)
        {
            double dRad = aldenorGeo.Gon2Rad(dRiWklGon);
            X += dStrecke * Math.Sin(dRad);
            Y += dStrecke * Math.Cos(dRad);
        }

        public override string ToString() { return X + " " + Y + " " + Z; }
    }
}
