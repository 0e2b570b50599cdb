using System.Collections.Generic;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// Punkte eines Geländemodells mit Namen und Ausdehnung (R = X, H = Y).
    /// </summary>
    public class CL_aldenorDGM_Punkte
    {
        internal List<Point3D> m_liPunkte = new List<Point3D>();
        internal List<string> m_liNamen = new List<string>();
        internal double m_dR_min = double.MaxValue;
        internal double m_dR_max = double.MinValue;
        internal double m_dH_min = double.MaxValue;
        internal double m_dH_max = double.MinValue;
        public double m_dZ_max = double.MinValue;

        /// <summary>
        /// Fügt eine Kopie des Punktes an; nIndex erhält seinen Index.
        /// </summary>
        public void AddNewPunkt(Point3D clPunkt, string csName, ref int nIndex)
        {
            m_liPunkte.Add(new Point3D(clPunkt));
            m_liNamen.Add(csName);
            nIndex = m_liPunkte.Count - 1;

            if (clPunkt.X < m_dR_min) m_dR_min = clPunkt.X;
            if (clPunkt.X > m_dR_max) m_dR_max = clPunkt.X;
            if (clPunkt.Y < m_dH_min) m_dH_min = clPunkt.Y;
            if (clPunkt.Y > m_dH_max) m_dH_max = clPunkt.Y;
            if (clPunkt.Z > m_dZ_max) m_dZ_max = clPunkt.Z;
        }
    }
}
