using System;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Geometry;
using aldenor.GEO;
using System.Xml.Serialization;

namespace talreLia
{
    /// <summary>
    /// Klasse für die Winkelmessung am Schwenkausleger
    /// </summary>
    public class Cl_AngleCalibration_Schwenkausleger
    {
        private List<Cl_MeasuredAngle> m_clItems;
        internal double m_dCorrectionDegree;
        internal bool m_bClockwise;
        internal bool m_bModified;

        public Cl_AngleCalibration_Schwenkausleger()
        {
            m_clItems = new List<Cl_MeasuredAngle>();
            m_dCorrectionDegree = 0;
            m_bClockwise = false;
            m_bModified = false;
        }

        public Cl_AngleCalibration_Schwenkausleger Clone()
        {
            Cl_AngleCalibration_Schwenkausleger clAngleCalibration_Mantel = new Cl_AngleCalibration_Schwenkausleger();

            // Items are shared with the source, not copied.
            for (int i = 0; i < m_clItems.Count; i++)
                clAngleCalibration_Mantel.m_clItems.Add(m_clItems[i]);

            clAngleCalibration_Mantel.m_dCorrectionDegree = m_dCorrectionDegree;
            clAngleCalibration_Mantel.m_bClockwise = m_bClockwise;
            clAngleCalibration_Mantel.m_bModified = false;

            return clAngleCalibration_Mantel;
        }

        #region Properties

        /// <summary>
        /// Liste mit gemessenen Winkeln
        /// </summary>
        public List<Cl_MeasuredAngle> MeasuredAngles
        {
            get { return m_clItems; }
            set { m_clItems = value; }
        }

        /// <summary>
        /// Korrekturwinkel in Deg
        /// </summary>
        [XmlIgnore]
        public double CorrectionDegree
        {
            get { return m_dCorrectionDegree; }
            set { m_dCorrectionDegree = value; }
        }

        /// <summary>
        /// Liegt die Umgekehrte Drehrichtung vor
        /// </summary>
        [XmlIgnore]
        public bool Clockwise
        {
            get { return m_bClockwise; }
            set { m_bClockwise = value; }
        }
        #endregion

        #region public Methods
        /// <summary>
        /// Löscht alle Inhalte und Werte
        /// </summary>
        public void Clear()
        {
            m_clItems.Clear();
            m_dCorrectionDegree = 0;
            m_bClockwise = false;
            m_bModified = false;
        }

        /// <summary>
        /// liefert den Rotationswinkel entsprechend der Einheit
        /// </summary>
        public double Correction(eAldenorUnitAngle eUnit)
        {
            if (eUnit == eAldenorUnitAngle.Rad)
                return aldenorGeo.Angle2Rad(m_dCorrectionDegree, eAldenorUnitAngle.Deg);
            else if (eUnit == eAldenorUnitAngle.Gon)
                return aldenorGeo.Grad2Gon(m_dCorrectionDegree);
            else
                return m_dCorrectionDegree;
        }
        #endregion

        #region private Methods

        /// <summary>
        /// Prüft, ob ein Winkel im entsprechenden Intervall liegt. Unterstützt werden Bereiche mit und ohne Überlauf.
        /// </summary>
        /// <param name="wkl">Zu prüfender Winkel</param>
        /// <param name="wkl1">Intervallanfang</param>
        /// <param name="wkl2">Intervallende</param>
        /// <returns>0 Nicht im Intervall</returns>
        /// <returns>1 Im Intervall ohne Winkelüberlauf 359<->0</returns>
        /// <returns>2 Im Intervall mit Winkelüberlauf 359<->0</returns>
        private int WinkelInIntervall(double wkl, double wkl1, double wkl2)
        {
            int nErg = 0;
            if (wkl1 > wkl2)  //mit Überlauf
            {
                if (((wkl1 <= wkl) && (wkl <= 360)) || ((0 <= wkl) && (wkl <= wkl2)))
                    nErg = 2; //im Intervall  - unter Berücksichtigung Verlauf (280-0-80)
            }
            else
            {
                if ((wkl1 <= wkl) && (wkl <= wkl2))
                    nErg = 1; //im Intervall - ohne Verlauf
            }
            return nErg;
        }

        #endregion


        #region Dienste
        /// <summary>
        /// Funktion berechnet den Drehwinkel anhand der vorliegenden Messungen
        /// </summary>
        public void Calculate()
        {
            m_dCorrectionDegree = 0;
            m_bClockwise = false;
            m_bModified = false;

            // An empty list leaves the correction at 0 and the direction counter-clockwise.
            if (!(m_clItems.Count > 0))
                return;

            // At least three measurements are needed; with one or two the result stays at 0 and
            // false.
            if (!(m_clItems.Count < 3))
            {
                // Only the first and third measurement are used: the third is the zero reference,
                // and the direction comes from the sign of first minus third, taken the short way
                // across 0/360, e.g. 10° and 40° give -30, so clockwise.
                m_dCorrectionDegree = m_clItems[2].m_dWinkelDegree;
                double dDiff = m_clItems[0].m_dWinkelDegree - m_clItems[2].m_dWinkelDegree;
                if (dDiff > 180) dDiff -= 360; else if (dDiff < -180) dDiff += 360;
                m_bClockwise = (dDiff < 0);
            }
        }

        /// <summary>
        /// Nummerierte und auf die Rotation korrigierten Winkel zurück
        /// </summary>
        public double NormalizedAngle(double dMeasuredAngle, eAldenorUnitAngle eUnitAngle)
        {
            // The difference is taken without wrap handling, so results can leave 0..360.
            double dDifference = dMeasuredAngle - Correction(eUnitAngle);
            if (m_bClockwise)
                dDifference = -dDifference;

            return dDifference;
        }
        #endregion
    }
}
