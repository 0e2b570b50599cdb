using aldenor.GEO;

namespace aldenor.VDRAW
{
    /// <summary>Parallele zu einer Polylinie: horizontaler und vertikaler Abstand, Farbe und die Polylinie selbst</summary>
    public class CL_aldenorPolyOffsetParameter
    {
        public double m_dHorizDist;
        public double m_dVertDist;
        public int m_nColorIndex;
        public PolyLine3D m_clPoly;

        // Kopie; die Polylinie wird mitkopiert
        public CL_aldenorPolyOffsetParameter Clone()
        {
            CL_aldenorPolyOffsetParameter clNeu = CloneWithoutPolyline();
            if (m_clPoly != null)
            {
                clNeu.m_clPoly = new PolyLine3D();
                foreach (Point3D clPkt in m_clPoly) clNeu.m_clPoly.Add(new Point3D(clPkt));
                clNeu.m_clPoly.Closed = m_clPoly.Closed;
            }
            return clNeu;
        }

        public CL_aldenorPolyOffsetParameter CloneWithoutPolyline()
        {
            CL_aldenorPolyOffsetParameter clNeu = new CL_aldenorPolyOffsetParameter();
            CopyTo_ExecptPolyline(clNeu);
            return clNeu;
        }

        // uebertraegt Abstaende und Farbe, die Polylinie des Ziels bleibt
        public void CopyTo_ExecptPolyline(CL_aldenorPolyOffsetParameter clZiel)
        {
            clZiel.m_dHorizDist = m_dHorizDist;
            clZiel.m_dVertDist = m_dVertDist;
            clZiel.m_nColorIndex = m_nColorIndex;
        }
    }
}
