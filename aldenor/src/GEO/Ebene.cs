using System;
using System.Collections.Generic;

namespace aldenor.GEO
{
    /// <summary>
    /// Ebene durch drei Punkte mit eigenem Achsensystem: Ursprung m_clR0 (1. Punkt), m_clU Einheitsvektor zum
    /// 2. Punkt, m_clV Einheitsvektor in der Ebene senkrecht zu m_clU zur Seite des 3. Punktes, m_clKrProd = U x V.
    /// </summary>
    public class Ebene
    {
        public Point3D m_clR0 = new Point3D();
        public Point3D m_clU = new Point3D(1, 0, 0);
        public Point3D m_clV = new Point3D(0, 1, 0);
        public Point3D m_clKrProd = new Point3D(0, 0, 1);

        public void Calculate_3Points(List<Point3D> liPunkte)
        {
            m_clR0 = new Point3D(liPunkte[0]);
            m_clU = Einheit(Differenz(liPunkte[1], liPunkte[0]));
            m_clKrProd = Einheit(Kreuz(m_clU, Differenz(liPunkte[2], liPunkte[0])));
            m_clV = Kreuz(m_clKrProd, m_clU);
        }

        /// <summary>Punkt des Raums zu den Koordinaten clLokal im Achsensystem der Ebene (X entlang U, Y entlang V, Z entlang U x V)</summary>
        public Point3D GetPoint(Point3D clLokal)
        {
            return new Point3D(m_clR0.X + clLokal.X * m_clU.X + clLokal.Y * m_clV.X + clLokal.Z * m_clKrProd.X,
                               m_clR0.Y + clLokal.X * m_clU.Y + clLokal.Y * m_clV.Y + clLokal.Z * m_clKrProd.Y,
                               m_clR0.Z + clLokal.X * m_clU.Z + clLokal.Y * m_clV.Z + clLokal.Z * m_clKrProd.Z);
        }

        static Point3D Differenz(Point3D clA, Point3D clB) { return new Point3D(clA.X - clB.X, clA.Y - clB.Y, clA.Z - clB.Z); }

        static Point3D Kreuz(Point3D clA, Point3D clB)
        {
            return new Point3D(clA.Y * clB.Z - clA.Z * clB.Y, clA.Z * clB.X - clA.X * clB.Z, clA.X * clB.Y - clA.Y * clB.X);
        }

        static Point3D Einheit(Point3D clA)
        {
            double dLen = Math.Sqrt(clA.X * clA.X + clA.Y * clA.Y + clA.Z * clA.Z);
            return new Point3D(clA.X / dLen, clA.Y / dLen, clA.Z / dLen);
        }
    }
}
