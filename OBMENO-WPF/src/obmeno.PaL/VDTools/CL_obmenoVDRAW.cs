using aldenor.GEO;
using aldenor.VDRAW;
using VectorDraw.Professional.vdObjects;

namespace obmeno.PaL.VDTools
{
    /// <summary>
    /// VectorDraw-Hilfen des Piloten: Kopie und Parallele einer ausgewählten 3D-Polylinie und ihr
    /// Schnittpunkt mit einer Geraden.
    /// </summary>
    public partial class CL_obmenoVDRAW
    {
        /// <summary>
        /// Layer der Parallelen
        /// </summary>
        internal const string m_csLayerOffset = "OBMENO_Pilot_4Offset";

        /// <summary>
        /// Zeichnet eine Kopie der Polylinie mit Stiftbreite, Linientyp und Farbindex.
        /// </summary>
        public static vdHandle CopyPoly3D(vdDocument clVdDocument, PolyLine3D clPoly, string csLayer, double dPenWidth, string csLineStyle, double dLineScale, int nColorIndex)
        {
            if (clPoly == null)
                return null;
            return CL_aldenorVDRAW.CreatePolyline3D(clVdDocument, clPoly, dPenWidth, csLayer, CL_aldenorVDRAW.ColorIndexToSysColor(clVdDocument, nColorIndex),
                                                    csLineStyle, dLineScale, null);
        }

        /// <summary>
        /// Parallele zu clOffsetParameter.m_clPoly: m_dHorizDist waagrecht (positiv rechts in
        /// Linienrichtung), m_dVertDist in der Höhe. Sie wird in der Farbe m_nColorIndex gezeichnet
        /// und in clPolyWithOffset zurückgegeben; ohne Linie null.
        /// </summary>
        public static vdHandle CreatePoly3DOffset(vdDocument clVdDocument, CL_aldenorPolyOffsetParameter clOffsetParameter, ref PolyLine3D clPolyWithOffset)
        {
            clPolyWithOffset = null;
            if (clOffsetParameter == null || clOffsetParameter.m_clPoly == null || clOffsetParameter.m_clPoly.Count < 2)
                return null;

            clPolyWithOffset = Parallele(clOffsetParameter.m_clPoly, clOffsetParameter.m_dHorizDist, clOffsetParameter.m_dVertDist);
            return CL_aldenorVDRAW.CreatePolyline3D(clVdDocument, clPolyWithOffset, 0.0, m_csLayerOffset, clOffsetParameter.m_nColorIndex, null);
        }

        /// <summary>
        /// Legt die Parallele auf die andere Seite: m_dHorizDist wechselt das Vorzeichen.
        /// </summary>
        public static vdHandle ChangeSidePoly3DOffset(vdDocument clVdDocument, CL_aldenorPolyOffsetParameter clOffsetParameter, ref PolyLine3D clPolyWithOffset)
        {
            clOffsetParameter.m_dHorizDist = -clOffsetParameter.m_dHorizDist;
            return CreatePoly3DOffset(clVdDocument, clOffsetParameter, ref clPolyWithOffset);
        }

        /// <summary>
        /// Schnittpunkt der Strecke P1-P2 mit der Polylinie (in der Lage), der clRefPunkt am nächsten
        /// liegt; seine Höhe stammt aus der Polylinie.
        /// </summary>
        public static bool Schnittpunkt(Point3D clP1, Point3D clP2, Point3D clRefPunkt, PolyLine3D clPoly, ref Point3D clSchnittPunkt)
        {
            bool bGefunden = false;
            double dMinAbstand = double.MaxValue;
            int nSegmente = clPoly.Closed ? clPoly.Count : clPoly.Count - 1;
            double dDx = clP2.X - clP1.X, dDy = clP2.Y - clP1.Y;
            for (int i = 0; i < nSegmente; i++)
            {
                Point3D clA = clPoly[i];
                Point3D clB = clPoly[(i + 1) % clPoly.Count];
                double dEx = clB.X - clA.X, dEy = clB.Y - clA.Y;
                double dNenner = dDx * dEy - dDy * dEx;
                if (dNenner == 0.0)
                    continue;
                double dT = ((clA.X - clP1.X) * dEy - (clA.Y - clP1.Y) * dEx) / dNenner;
                double dS = ((clA.X - clP1.X) * dDy - (clA.Y - clP1.Y) * dDx) / dNenner;
                if (dT < 0.0 || dT > 1.0 || dS < 0.0 || dS > 1.0)
                    continue;
                Point3D clPunkt = new Point3D(clA.X + dS * dEx, clA.Y + dS * dEy, clA.Z + dS * (clB.Z - clA.Z));
                double dAbstand = clRefPunkt.Distance2D(clPunkt);
                if (dAbstand < dMinAbstand)
                {
                    dMinAbstand = dAbstand;
                    clSchnittPunkt = clPunkt;
                    bGefunden = true;
                }
            }
            return bGefunden;
        }

        /// <summary>
        /// Eckpunkte um dHoriz entlang der Winkelhalbierenden der Normalen verschoben (rechts
        /// positiv), so dass jede Kante den Abstand dHoriz hält; Z um dVert.
        /// </summary>
        private static PolyLine3D Parallele(PolyLine3D clPoly, double dHoriz, double dVert)
        {
            int nAnzahl = clPoly.Count;
            PolyLine3D clParallele = new PolyLine3D();
            clParallele.Closed = clPoly.Closed;
            for (int i = 0; i < nAnzahl; i++)
            {
                double[] dN1 = Normale(clPoly, clPoly.Closed || i > 0 ? (i + nAnzahl - 1) % nAnzahl : i);
                double[] dN2 = Normale(clPoly, clPoly.Closed || i < nAnzahl - 1 ? i : i - 1);
                if (dN1 == null) dN1 = dN2;
                if (dN2 == null) dN2 = dN1;
                double dNx = 0.0, dNy = 0.0;
                if (dN1 != null)
                {
                    dNx = dN1[0] + dN2[0];
                    dNy = dN1[1] + dN2[1];
                    double dSkalar = dNx * dN1[0] + dNy * dN1[1];
                    if (dSkalar > 1e-9)
                    {
                        dNx /= dSkalar;
                        dNy /= dSkalar;
                    }
                    else
                    {
                        dNx = dN1[0];
                        dNy = dN1[1];
                    }
                }
                Point3D clPunkt = clPoly[i];
                clParallele.Add(new Point3D(clPunkt.X + dHoriz * dNx, clPunkt.Y + dHoriz * dNy, clPunkt.Z + dVert));
            }
            return clParallele;
        }

        /// <summary>
        /// Rechte Einheitsnormale der Kante i -> i+1 in der Lage; null bei Kante ohne Länge.
        /// </summary>
        private static double[] Normale(PolyLine3D clPoly, int i)
        {
            Point3D clA = clPoly[i];
            Point3D clB = clPoly[(i + 1) % clPoly.Count];
            double dLaenge = clA.Distance2D(clB);
            if (dLaenge == 0.0)
                return null;
            return new double[] { (clB.Y - clA.Y) / dLaenge, -(clB.X - clA.X) / dLaenge };
        }
    }
}
