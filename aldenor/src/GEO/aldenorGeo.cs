using System;

namespace aldenor.GEO
{
    /// <summary>
    /// Geometrische Grundaufgaben: Winkelumrechnung, Lotfusspunkt, Drehung, Richtungswinkel.
    /// Richtungswinkel werden geodaetisch gezaehlt: in gon, von +Y (Norden) im Uhrzeigersinn.
    /// </summary>
    public static class aldenorGeo
    {
        public static double Gon2Rad(double dGon) { return dGon * Math.PI / 200.0; }
        public static double Grad2Rad(double dGrad) { return dGrad * Math.PI / 180.0; }
        public static double Grad2Gon(double dGrad) { return dGrad * 400.0 / 360.0; }
        public static double Gon2Grad(double dGon) { return dGon * 360.0 / 400.0; }

        public static double Angle2Rad(double dWinkel, eAldenorUnitAngle eUnit)
        {
            switch (eUnit)
            {
                case eAldenorUnitAngle.Degree: return Grad2Rad(dWinkel);
                case eAldenorUnitAngle.Gon: return Gon2Rad(dWinkel);
                default: return dWinkel;
            }
        }

        /// <summary>Winkel in Altgrad nach rad</summary>
        public static double Angle2Rad(double dWinkel) { return Angle2Rad(dWinkel, eAldenorUnitAngle.Degree); }

        public static double Rad2Angle(double dRad, eAldenorUnitAngle eUnit)
        {
            switch (eUnit)
            {
                case eAldenorUnitAngle.Degree: return dRad * 180.0 / Math.PI;
                case eAldenorUnitAngle.Gon: return dRad * 200.0 / Math.PI;
                default: return dRad;
            }
        }

        /// <summary>Umrechnung, gerundet auf nDigits Stellen, negative Winkel um einen Vollkreis ins Positive gebracht</summary>
        public static double Rad2AngleRoundedGeZero(double dRad, eAldenorUnitAngle eUnit, int nDigits)
        {
            double dWinkel = Math.Round(Rad2Angle(dRad, eUnit), nDigits);
            if (dWinkel < 0.0) dWinkel = Math.Round(dWinkel + Rad2Angle(2.0 * Math.PI, eUnit), nDigits);
            return dWinkel;
        }

        /// <summary>
        /// Lotfusspunkt von clPkt auf die Gerade clA-clB in der Ebene, Z auf der Strecke linear interpoliert.
        /// Mit bInnerhalb nur, wenn der Fusspunkt zwischen clA und clB liegt, sonst null. Null auch bei clA == clB.
        /// </summary>
        public static Point3D LotPntLine2D(Point3D clPkt, Point3D clA, Point3D clB, bool bInnerhalb)
        {
            double dDX = clB.X - clA.X, dDY = clB.Y - clA.Y;
            double dLen2 = dDX * dDX + dDY * dDY;
            if (dLen2 == 0.0) return null;
            double dT = ((clPkt.X - clA.X) * dDX + (clPkt.Y - clA.Y) * dDY) / dLen2;
            if (bInnerhalb && (dT < 0.0 || dT > 1.0)) return null;
            return new Point3D(clA.X + dT * dDX, clA.Y + dT * dDY, clA.Z + dT * (clB.Z - clA.Z));
        }

        /// <summary>Lotfusspunkt von clPkt auf die Gerade clA-clB im Raum; bInnerhalb wie bei LotPntLine2D</summary>
        public static Point3D LotPntLine(Point3D clPkt, Point3D clA, Point3D clB, bool bInnerhalb)
        {
            double dDX = clB.X - clA.X, dDY = clB.Y - clA.Y, dDZ = clB.Z - clA.Z;
            double dLen2 = dDX * dDX + dDY * dDY + dDZ * dDZ;
            if (dLen2 == 0.0) return null;
            double dT = ((clPkt.X - clA.X) * dDX + (clPkt.Y - clA.Y) * dDY + (clPkt.Z - clA.Z) * dDZ) / dLen2;
            if (bInnerhalb && (dT < 0.0 || dT > 1.0)) return null;
            return new Point3D(clA.X + dT * dDX, clA.Y + dT * dDY, clA.Z + dT * dDZ);
        }

        /// <summary>Dreht clPkt in der Ebene um clZentrum (rad, gegen den Uhrzeigersinn); der Punkt selbst wird geaendert</summary>
        public static void Rotate(Point3D clPkt, Point3D clZentrum, double dWinkelRad)
        {
            clPkt.Rotation_Z_Axis(clZentrum, dWinkelRad);
        }

        /// <summary>Richtungswinkel von clVon nach clNach in gon [0, 400)</summary>
        public static double Richtungswinkel(Point3D clVon, Point3D clNach)
        {
            double dGon = Math.Atan2(clNach.X - clVon.X, clNach.Y - clVon.Y) * 200.0 / Math.PI;
            return dGon < 0.0 ? dGon + 400.0 : dGon;
        }

        /// <summary>dRiWkl2 - dRiWkl1 in gon, auf (-200, 200] gebracht: positiv, wenn dRiWkl2 rechts von dRiWkl1 liegt</summary>
        public static double DiffRichtungswinkel(double dRiWkl1, double dRiWkl2)
        {
            double dDiff = (dRiWkl2 - dRiWkl1) % 400.0;
            if (dDiff > 200.0) dDiff -= 400.0;
            if (dDiff <= -200.0) dDiff += 400.0;
            return dDiff;
        }
    }
}
