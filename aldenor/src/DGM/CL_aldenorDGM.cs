/*
 * Builds a terrain model from named 3D points. DoTriangulation meshes the X/Y positions into
 * counter-clockwise triangles of point indices, and RandFuellen then closes notches in the outer
 * edge. The height methods interpolate Z linearly inside the triangle that contains a position.
 * The point list and triangle list are shared state: heights, subnets and traces only give results
 * after DoTriangulation, and points added later are not in the mesh. CreateSubNet copies touched
 * triangles into a model made by the overridable NeuesDGM, the trace methods add edge crossings
 * and heights to a profile, and the DynDGM methods forward to the general ones.
 */
using System;
using System.Collections.Generic;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// Digitales Geländemodell: Punkte, ihre Delaunay-Dreiecksvermaschung, Höheninterpolation in den
    /// Dreiecken, Teilnetze und Schnittspuren. Ein hier gebautes Modell ist nicht dynamisch; die
    /// DynDGM-Verfahren rechnen darum wie die allgemeinen.
    /// </summary>
    public class CL_aldenorDGM
    {
        internal CL_aldenorDGM_App m_clApp;
        internal CL_aldenorDGM_Punkte m_clPunkte = new CL_aldenorDGM_Punkte();
        internal List<int[]> m_liDreiecke = new List<int[]>();     // Punktindizes, gegen den Uhrzeigersinn

        public CL_aldenorDGM(CL_aldenorDGM_App clApp)
        {
            m_clApp = clApp;
        }

        #region Properties

        public CL_aldenorDGM_Punkte Punkte
        {
            get { return m_clPunkte; }
        }

        /// <summary>
        /// The extents come straight from the point list; with no points they still hold
        /// double.MaxValue and double.MinValue.
        /// </summary>
        public double R_min { get { return m_clPunkte.m_dR_min; } }
        public double R_max { get { return m_clPunkte.m_dR_max; } }
        public double H_min { get { return m_clPunkte.m_dH_min; } }
        public double H_max { get { return m_clPunkte.m_dH_max; } }

        public bool IsDynDGM
        {
            get { return false; }
        }

        public eDynDGM_Algorithmus DynDGM_Algorithmus
        {
            get { return eDynDGM_Algorithmus.danielsHoehenvektor; }
        }

        #endregion

        #region Dreiecksvermaschung

        /// <summary>
        /// Delaunay-Vermaschung aller Punkte (Bowyer-Watson; Punkte mit gleicher Lage zählen einmal).
        /// Die Modelle haben keine Bruchkanten, bMitBruchkanten ändert daher nichts.
        /// </summary>
        /// <returns>false, wenn kein Dreieck entsteht (weniger als drei Punkte oder alle auf einer Geraden)</returns>
        public bool DoTriangulation(bool bMitBruchkanten)
        {
            // Old triangles are dropped first, so a call that returns false leaves an empty mesh,
            // not the previous one.
            m_liDreiecke.Clear();
            List<Point3D> liPunkte = m_clPunkte.m_liPunkte;
            int nAnzahl = liPunkte.Count;
            if (nAnzahl < 3)
                return false;

            // Rechnung um die Mitte, damit große Landeskoordinaten nicht an Genauigkeit verlieren;
            // die drei Hilfspunkte des Startdreiecks liegen weit außerhalb.
            double dR0 = (R_min + R_max) * 0.5;
            double dH0 = (H_min + H_max) * 0.5;
            // The helper triangle spans 100 times the larger extent so the real points lie deep
            // inside it; points spread over 500 by 200 give dWeite = 50000.
            double dWeite = 100.0 * Math.Max(R_max - R_min, H_max - H_min);
            // Indices below nAnzahl are the real points in list order and the last three are the
            // helper corners, so one index can name either kind.
            double[] dX = new double[nAnzahl + 3];
            double[] dY = new double[nAnzahl + 3];
            for (int i = 0; i < nAnzahl; i++)
            {
                dX[i] = liPunkte[i].X - dR0;
                dY[i] = liPunkte[i].Y - dH0;
            }
            dX[nAnzahl] = -dWeite;    dY[nAnzahl] = -dWeite;
            dX[nAnzahl + 1] = dWeite; dY[nAnzahl + 1] = -dWeite;
            dX[nAnzahl + 2] = 0.0;    dY[nAnzahl + 2] = dWeite;

            List<int[]> liDreiecke = new List<int[]>();
            liDreiecke.Add(new int[] { nAnzahl, nAnzahl + 1, nAnzahl + 2 });
            HashSet<string> hsLagen = new HashSet<string>();
            for (int nPkt = 0; nPkt < nAnzahl; nPkt++)
            {
                // Positions are compared by their round-trip text, so only exactly equal X and Y
                // match; a repeated position is never inserted and its index is in no triangle.
                if (!hsLagen.Add(liPunkte[nPkt].X.ToString("R") + ";" + liPunkte[nPkt].Y.ToString("R")))
                    continue;

                // Triangles whose circumcircle strictly contains the new point are no longer
                // Delaunay and form the cavity to be replaced.
                List<int[]> liUngueltig = liDreiecke.FindAll(nDr => InUmkreis(dX, dY, nDr, nPkt));
                // Rand der ungültigen Dreiecke: Kanten, die nur eines von ihnen hat
                List<int[]> liRand = new List<int[]>();
                foreach (int[] nDr in liUngueltig)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        int nA = nDr[k];
                        int nB = nDr[(k + 1) % 3];
                        // HatKante only checks that both endpoints occur in the other triangle,
                        // which for a triangle means it shares that edge.
                        if (!liUngueltig.Exists(nAnderes => nAnderes != nDr && HatKante(nAnderes, nA, nB)))
                            liRand.Add(new int[] { nA, nB });
                    }
                }
                // Contains compares array references, so exactly the cavity triangles are removed.
                liDreiecke.RemoveAll(nDr => liUngueltig.Contains(nDr));
                // Each cavity boundary edge is joined to the new point, re-filling the hole as a
                // fan around it.
                foreach (int[] nKante in liRand)
                    liDreiecke.Add(new int[] { nKante[0], nKante[1], nPkt });
            }

            foreach (int[] nDr in liDreiecke)
            {
                // Triangles that still use a helper corner are dropped; the rest covers only real
                // points, possibly with an inward-bent outer edge.
                if (nDr[0] >= nAnzahl || nDr[1] >= nAnzahl || nDr[2] >= nAnzahl)
                    continue;
                double dFlaeche = Flaeche2(dX, dY, nDr[0], nDr[1], nDr[2]);
                if (dFlaeche == 0.0)
                    continue;
                // Clockwise triangles are stored with their last two corners swapped, so every
                // kept triangle has positive Flaeche2; zero-area ones are skipped.
                m_liDreiecke.Add(dFlaeche > 0.0 ? nDr : new int[] { nDr[0], nDr[2], nDr[1] });
            }
            // The tolerance scales with the squared helper size to match Flaeche2 units: points
            // spread over 1000 give dWeite = 100000 and a tolerance of 0.01.
            RandFuellen(dX, dY, 1e-12 * dWeite * dWeite);
            return m_liDreiecke.Count > 0;
        }

        /// <summary>
        /// Ohne die Dreiecke am Startdreieck kann der Rand nach innen geknickt sein: jede
        /// Einbuchtung (Rechtsknick auf dem Rand gegen den Uhrzeigersinn) wird mit einem Dreieck
        /// geschlossen, das keinen anderen Randpunkt enthält, bis der Rand konvex ist.
        /// </summary>
        private void RandFuellen(double[] dX, double[] dY, double dToleranz)
        {
            // Each directed edge of the counter-clockwise triangles is packed into one long, start
            // index in the high half.
            HashSet<long> hsKanten = new HashSet<long>();
            foreach (int[] nDr in m_liDreiecke)
                for (int k = 0; k < 3; k++)
                    hsKanten.Add(((long)nDr[k] << 32) | (uint)nDr[(k + 1) % 3]);
            Dictionary<int, int> dictNaechster = new Dictionary<int, int>();
            Dictionary<int, int> dictVorheriger = new Dictionary<int, int>();
            foreach (int[] nDr in m_liDreiecke)
            {
                for (int k = 0; k < 3; k++)
                {
                    int nA = nDr[k], nB = nDr[(k + 1) % 3];
                    // An edge whose reverse belongs to no triangle lies on the outer edge; these
                    // edges form a chain with the mesh on its left.
                    if (hsKanten.Contains(((long)nB << 32) | (uint)nA))
                        continue;
                    if (dictNaechster.ContainsKey(nA) || dictVorheriger.ContainsKey(nB))
                        return;     // Rand berührt sich selbst: so lassen
                    dictNaechster[nA] = nB;
                    dictVorheriger[nB] = nA;
                }
            }

            bool bGefuellt = true;
            // Filling stops when a whole pass fills nothing or only three outer points remain.
            while (bGefuellt && dictNaechster.Count > 3)
            {
                bGefuellt = false;
                foreach (int nB in dictNaechster.Keys)
                {
                    int nA = dictVorheriger[nB], nC = dictNaechster[nB];
                    // Left or near-straight turns at nB are kept; A(0,0), B(1,1), C(2,0) give
                    // Flaeche2 = 1·0 − 2·1 = −2, a right turn, so B is a notch.
                    if (Flaeche2(dX, dY, nA, nB, nC) >= -dToleranz)
                        continue;
                    // Ordering A, C, B gives the negated area tested above, so the new triangle is
                    // counter-clockwise.
                    int[] nNeu = { nA, nC, nB };
                    bool bFrei = true;
                    foreach (int nP in dictNaechster.Keys)
                    {
                        // Any other outer point inside or on the new triangle blocks this notch
                        // for the current pass.
                        if (nP != nA && nP != nB && nP != nC && Flaeche2(dX, dY, nA, nC, nP) >= 0.0 && Flaeche2(dX, dY, nC, nB, nP) >= 0.0 && Flaeche2(dX, dY, nB, nA, nP) >= 0.0)
                            bFrei = false;
                    }
                    if (!bFrei)
                        continue;
                    m_liDreiecke.Add(nNeu);
                    // The chain now runs from A straight to C and B leaves it.
                    dictNaechster[nA] = nC;
                    dictVorheriger[nC] = nA;
                    dictNaechster.Remove(nB);
                    dictVorheriger.Remove(nB);
                    bGefuellt = true;
                    // Leaving the foreach after changing the dictionaries avoids continuing an
                    // enumeration over a modified collection; the while loop starts a new pass.
                    break;
                }
            }
        }

        /// <summary>
        /// Doppelte Dreiecksfläche, positiv gegen den Uhrzeigersinn
        /// </summary>
        private static double Flaeche2(double[] dX, double[] dY, int nA, int nB, int nC)
        {
            // For (0,0), (1,0), (0,1) this gives 1·1 − 0·0 = 1.
            return (dX[nB] - dX[nA]) * (dY[nC] - dY[nA]) - (dX[nC] - dX[nA]) * (dY[nB] - dY[nA]);
        }

        private static bool InUmkreis(double[] dX, double[] dY, int[] nDr, int nPkt)
        {
            // The determinant of the corners taken relative to the point is positive when the
            // point lies strictly inside the circumcircle of a counter-clockwise triangle; for a
            // clockwise one the sign flips, so either order works, and a point on the circle
            // counts as outside.
            double dAx = dX[nDr[0]] - dX[nPkt], dAy = dY[nDr[0]] - dY[nPkt];
            double dBx = dX[nDr[1]] - dX[nPkt], dBy = dY[nDr[1]] - dY[nPkt];
            double dCx = dX[nDr[2]] - dX[nPkt], dCy = dY[nDr[2]] - dY[nPkt];
            double dDet = (dAx * dAx + dAy * dAy) * (dBx * dCy - dCx * dBy)
                        - (dBx * dBx + dBy * dBy) * (dAx * dCy - dCx * dAy)
                        + (dCx * dCx + dCy * dCy) * (dAx * dBy - dBx * dAy);
            return Flaeche2(dX, dY, nDr[0], nDr[1], nDr[2]) > 0.0 ? dDet > 0.0 : dDet < 0.0;
        }

        private static bool HatKante(int[] nDr, int nA, int nB)
        {
            return Array.IndexOf(nDr, nA) >= 0 && Array.IndexOf(nDr, nB) >= 0;
        }

        #endregion

        #region Höhen

        /// <summary>
        /// Setzt Z des Punktes auf die Geländehöhe an seiner Lage. nIndTriang ist das Dreieck des
        /// letzten Aufrufs (zuerst geprüft) und erhält das gefundene, -1 außerhalb des Modells.
        /// </summary>
        public bool InterpolPktHoehe(Point3D clPkt, ref int nIndTriang)
        {
            double dZ;
            // The remembered triangle is tried first; on a hit nIndTriang stays unchanged.
            if (nIndTriang >= 0 && nIndTriang < m_liDreiecke.Count && HoeheImDreieck(m_liDreiecke[nIndTriang], clPkt.X, clPkt.Y, out dZ))
            {
                clPkt.Z = dZ;
                return true;
            }
            // Otherwise the triangles are scanned in order and the first containing the position
            // wins, so a point on a shared edge takes the lower index.
            for (int i = 0; i < m_liDreiecke.Count; i++)
            {
                if (HoeheImDreieck(m_liDreiecke[i], clPkt.X, clPkt.Y, out dZ))
                {
                    nIndTriang = i;
                    clPkt.Z = dZ;
                    return true;
                }
            }
            // Outside the mesh the point's Z is left unchanged.
            nIndTriang = -1;
            return false;
        }

        public bool DynDGM_InterpolPktHoehe(Point3D clPkt)
        {
            // With no remembered triangle every call scans from the first triangle.
            int nIndTriang = -1;
            return InterpolPktHoehe(clPkt, ref nIndTriang);
        }

        private bool HoeheImDreieck(int[] nDr, double dX, double dY, out double dZ)
        {
            Point3D clA = m_clPunkte.m_liPunkte[nDr[0]];
            Point3D clB = m_clPunkte.m_liPunkte[nDr[1]];
            Point3D clC = m_clPunkte.m_liPunkte[nDr[2]];
            double dBx = clB.X - clA.X, dBy = clB.Y - clA.Y;
            double dCx = clC.X - clA.X, dCy = clC.Y - clA.Y;
            double dPx = dX - clA.X, dPy = dY - clA.Y;
            double dFlaeche = dBx * dCy - dCx * dBy;
            // Schwerpunktkoordinaten von P bezüglich B und C; Punkte auf dem Rand zählen dazu
            double dU = (dPx * dCy - dCx * dPy) / dFlaeche;
            double dV = (dBx * dPy - dPx * dBy) / dFlaeche;
            // The tolerance acts on the unitless weights and lets positions just outside an edge
            // count as inside.
            const double dToleranz = 1e-9;
            // dZ is computed before the containment test, so it is only meaningful when true is
            // returned. Example: A(0,0,10), B(2,0,20), C(0,2,30) and P(1,1) give dFlaeche = 4, dU
            // = dV = 0.5, dZ = 25; dU + dV = 1 puts P on edge BC, which counts.
            dZ = clA.Z + dU * (clB.Z - clA.Z) + dV * (clC.Z - clA.Z);
            return dU >= -dToleranz && dV >= -dToleranz && dU + dV <= 1.0 + dToleranz;
        }

        #endregion

        #region Teilnetz

        /// <summary>
        /// Neues Modell gleicher Art für Teilnetze
        /// </summary>
        protected virtual CL_aldenorDGM NeuesDGM()
        {
            return new CL_aldenorDGM(m_clApp);
        }

        /// <summary>
        /// Teilnetz mit allen Dreiecken, die das Fenster (zwei Eckpunkte) berühren; dieselbe
        /// Fläche, nur kleiner. null, wenn kein Dreieck im Fenster liegt.
        /// </summary>
        public CL_aldenorDGM CreateSubNet(Point3D clPktUL, Point3D clPktOR)
        {
            // The corners may come in any order; min and max rebuild the window.
            double dR_min = Math.Min(clPktUL.X, clPktOR.X), dR_max = Math.Max(clPktUL.X, clPktOR.X);
            double dH_min = Math.Min(clPktUL.Y, clPktOR.Y), dH_max = Math.Max(clPktUL.Y, clPktOR.Y);
            CL_aldenorDGM clSubNet = NeuesDGM();
            // Maps a point index of this model to its subnet index, -1 until copied, so each
            // shared point is copied once with its name.
            int[] nNeuerIndex = new int[m_clPunkte.m_liPunkte.Count];
            for (int i = 0; i < nNeuerIndex.Length; i++)
                nNeuerIndex[i] = -1;

            foreach (int[] nDr in m_liDreiecke)
            {
                bool bLinks = true, bRechts = true, bUnten = true, bOben = true;
                foreach (int nPkt in nDr)
                {
                    Point3D clPkt = m_clPunkte.m_liPunkte[nPkt];
                    bLinks &= clPkt.X < dR_min;
                    bRechts &= clPkt.X > dR_max;
                    bUnten &= clPkt.Y < dH_min;
                    bOben &= clPkt.Y > dH_max;
                }
                // A triangle is skipped only when all three corners lie strictly beyond one and
                // the same window side; corners on the border keep it.
                if (bLinks || bRechts || bUnten || bOben)
                    continue;

                int[] nNeu = new int[3];
                for (int k = 0; k < 3; k++)
                {
                    if (nNeuerIndex[nDr[k]] < 0)
                        clSubNet.m_clPunkte.AddNewPunkt(m_clPunkte.m_liPunkte[nDr[k]], m_clPunkte.m_liNamen[nDr[k]], ref nNeuerIndex[nDr[k]]);
                    nNeu[k] = nNeuerIndex[nDr[k]];
                }
                // Corner order is kept, so subnet triangles stay counter-clockwise.
                clSubNet.m_liDreiecke.Add(nNeu);
            }
            return clSubNet.m_liDreiecke.Count > 0 ? clSubNet : null;
        }

        #endregion

        #region Schnittspur

        /// <summary>
        /// Fügt zwischen je zwei Punkten der Spur die Schnittpunkte mit den Dreieckskanten ein
        /// (m_bOrgPkt = false, Z = Geländehöhe auf der Kante). Mit bMitHoehe erhalten sie diese Höhe
        /// auch als m_dZinterpoliert, sonst setzt sie SchnittspurInterpolieren.
        /// </summary>
        public void SchnittspurErweitern(CL_aldenorProfilePoly clSpur, bool bMitHoehe)
        {
            // Each undirected edge is listed once, keyed by smaller and larger index, though
            // neighbouring triangles share it.
            List<int[]> liKanten = new List<int[]>();
            HashSet<long> hsKanten = new HashSet<long>();
            foreach (int[] nDr in m_liDreiecke)
            {
                for (int k = 0; k < 3; k++)
                {
                    int nA = Math.Min(nDr[k], nDr[(k + 1) % 3]);
                    int nB = Math.Max(nDr[k], nDr[(k + 1) % 3]);
                    if (hsKanten.Add(((long)nA << 32) | (uint)nB))
                        liKanten.Add(new int[] { nA, nB });
                }
            }

            // von hinten, damit die Indizes der noch offenen Abschnitte gelten
            for (int i = clSpur.Count - 2; i >= 0; i--)
            {
                double dPx = clSpur[i].X, dPy = clSpur[i].Y;
                double dDx = clSpur[i + 1].X - dPx, dDy = clSpur[i + 1].Y - dPy;
                List<Point3D> liSchnitte = new List<Point3D>();
                List<double> liParameter = new List<double>();
                foreach (int[] nK in liKanten)
                {
                    Point3D clA = m_clPunkte.m_liPunkte[nK[0]];
                    Point3D clB = m_clPunkte.m_liPunkte[nK[1]];
                    double dEx = clB.X - clA.X, dEy = clB.Y - clA.Y;
                    double dNenner = dDx * dEy - dDy * dEx;
                    // Edges parallel to the segment, including ones lying on it, add no point.
                    if (dNenner == 0.0)
                        continue;
                    // dT runs along the trace segment and dS along the edge. Segment (0,0)–(10,0)
                    // and edge A(4,−1,100)–B(4,1,110) give dNenner = 20, dT = 0.4, dS = 0.5, so
                    // the new point is (4,0) with Z = 105.
                    double dT = ((clA.X - dPx) * dEy - (clA.Y - dPy) * dEx) / dNenner;
                    double dS = ((clA.X - dPx) * dDy - (clA.Y - dPy) * dDx) / dNenner;
                    // Crossings at the segment's own ends are excluded since those points are
                    // already in the trace; edge ends count.
                    if (dT <= 0.0 || dT >= 1.0 || dS < 0.0 || dS > 1.0)
                        continue;
                    // ein Eckpunkt liegt auf mehreren Kanten: nur einmal einfügen
                    if (liParameter.Exists(dT2 => Math.Abs(dT2 - dT) < 1e-12))
                        continue;
                    int nPos = 0;
                    while (nPos < liParameter.Count && liParameter[nPos] < dT)
                        nPos++;
                    liParameter.Insert(nPos, dT);
                    liSchnitte.Insert(nPos, new Point3D(dPx + dT * dDx, dPy + dT * dDy, clA.Z + dS * (clB.Z - clA.Z)));
                }
                for (int k = 0; k < liSchnitte.Count; k++)
                {
                    CL_aldenorProfilePoint clNeu = new CL_aldenorProfilePoint(liSchnitte[k]);
                    clNeu.m_bOrgPkt = false;
                    // Without bMitHoehe m_dZinterpoliert keeps its default 0 until
                    // SchnittspurInterpolieren sets it.
                    if (bMitHoehe)
                        clNeu.m_dZinterpoliert = liSchnitte[k].Z;
                    // Inserting after index i shifts only points the backward loop has already
                    // handled.
                    clSpur.Insert(i + 1 + k, clNeu);
                }
            }
        }

        /// <summary>
        /// Setzt m_dZinterpoliert jedes Spurpunktes auf die Geländehöhe, außerhalb des Modells auf
        /// dZinterpoliert (Marke "keine Höhe").
        /// </summary>
        public void SchnittspurInterpolieren(CL_aldenorProfilePoly clSpur, double dZinterpoliert)
        {
            // The triangle found for one trace point is tried first for the next, which helps when
            // neighbours share a triangle.
            int nIndTriang = -1;
            for (int i = 0; i < clSpur.Count; i++)
            {
                // A temporary point receives the height, so the trace point's own Z stays
                // unchanged.
                Point3D clPkt = new Point3D(clSpur[i].X, clSpur[i].Y, 0.0);
                clSpur[i].m_dZinterpoliert = InterpolPktHoehe(clPkt, ref nIndTriang) ? clPkt.Z : dZinterpoliert;
            }
        }

        public void DynDGM_SchnittspurErweitern(CL_aldenorProfilePoly clSpur, double dZinterpoliert)
        {
            // dZinterpoliert is not used here; the crossings get no interpolated height until
            // DynDGM_SchnittspurInterpolieren runs.
            SchnittspurErweitern(clSpur, false);
        }

        public void DynDGM_SchnittspurInterpolieren(CL_aldenorProfilePoly clSpur, double dZinterpoliert)
        {
            SchnittspurInterpolieren(clSpur, dZinterpoliert);
        }

        #endregion
    }
}
