using System.Collections.Generic;

namespace aldenor.GEO
{
    /// <summary>Punkt eines Profils: Lage, ob Originalpunkt der Schnittspur, und die interpolierte Hoehe</summary>
    public class CL_aldenorProfilePoint : Point3D
    {
        public bool m_bOrgPkt;
        public double m_dZinterpoliert;

        public CL_aldenorProfilePoint() { }
        public CL_aldenorProfilePoint(Point3D clPkt) : base(clPkt) { }
    }

    /// <summary>Profil (Schnittspur) aus den Punkten einer Polylinie</summary>
    public class CL_aldenorProfilePoly : List<CL_aldenorProfilePoint>
    {
        public CL_aldenorProfilePoly() { }
        public CL_aldenorProfilePoly(PolyLine3D clPolyLine)
        {
            foreach (Point3D clPkt in clPolyLine) Add(new CL_aldenorProfilePoint(clPkt));
        }

        /// <summary>
        /// Kleinste und groesste interpolierte Hoehe; Punkte mit dNoValue zaehlen nicht. Ohne solche Punkte bleiben
        /// dMin und dMax wie uebergeben.
        /// </summary>
        public void Extrema(ref double dMin, ref double dMax, double dNoValue)
        {
            bool bErster = true;
            foreach (CL_aldenorProfilePoint clPkt in this)
            {
                if (clPkt.m_dZinterpoliert == dNoValue) continue;
                if (bErster || clPkt.m_dZinterpoliert < dMin) dMin = clPkt.m_dZinterpoliert;
                if (bErster || clPkt.m_dZinterpoliert > dMax) dMax = clPkt.m_dZinterpoliert;
                bErster = false;
            }
        }
    }
}
