using System;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Geometry;
using aldenor.GEO;

namespace talreLia
{
    /// <summary>
    /// Klasse für die Kalibrierung der Winkelmessung am Oberwagen
    /// </summary>
    public class Cl_AngleCalibrationUpperCarriage
    {
        private List<Cl_AngleUpperCarriage> m_clItemsPosition0;
        private List<Cl_AngleUpperCarriage> m_clItemsPosition180;
        internal double m_dAvrgDegreePosition0;
        internal double m_dAvrgDegreePosition180;
        internal double m_dCorrectionDegree;
        internal bool m_bChangeSign;
        internal bool m_bModified;

        public Cl_AngleCalibrationUpperCarriage()
        {
            m_clItemsPosition0 = new List<Cl_AngleUpperCarriage>();
            m_clItemsPosition180 = new List<Cl_AngleUpperCarriage>();
            m_dAvrgDegreePosition0 = 0;
            m_dAvrgDegreePosition180 = 0;
            m_dCorrectionDegree = 0;
            m_bChangeSign = false;
            m_bModified = false;
        }

        /// <summary>
        /// Erstellt eine Kopie der Kalibrierdaten
        /// </summary>
        public Cl_AngleCalibrationUpperCarriage Clone()
        {
            // The copy shares the Cl_AngleUpperCarriage item objects with the source, so Calculate
            // on either one shifts angles of 280° and more by -360 in both.
            Cl_AngleCalibrationUpperCarriage clAngleCalibrationUpperCarriage = new Cl_AngleCalibrationUpperCarriage();
            
            for (int i = 0; i < m_clItemsPosition0.Count; i++)
                clAngleCalibrationUpperCarriage.m_clItemsPosition0.Add(m_clItemsPosition0[i]);

            for (int i = 0; i < m_clItemsPosition180.Count; i++)
                clAngleCalibrationUpperCarriage.m_clItemsPosition180.Add(m_clItemsPosition180[i]);

            clAngleCalibrationUpperCarriage.m_dAvrgDegreePosition0 = m_dAvrgDegreePosition0;
            clAngleCalibrationUpperCarriage.m_dAvrgDegreePosition180 = m_dAvrgDegreePosition180;
            clAngleCalibrationUpperCarriage.m_dCorrectionDegree = m_dCorrectionDegree;
            clAngleCalibrationUpperCarriage.m_bChangeSign = m_bChangeSign;
            // A fresh clone counts as unmodified even when the source has pending measurements.
            clAngleCalibrationUpperCarriage.m_bModified = false;

            return clAngleCalibrationUpperCarriage;
        }

        #region Properties

        /// <summary>
        /// liste ermittelter winkel in lage 1
        /// </summary>
        public List<Cl_AngleUpperCarriage> AnglesPosition0
        {
            get { return m_clItemsPosition0; }
            set { m_clItemsPosition0 = value; }
        }

        /// <summary>
        /// Liste ermittelter winkel in lage 2
        /// </summary>
        public List<Cl_AngleUpperCarriage> AnglesPosition180
        {
            get { return m_clItemsPosition180; }
            set { m_clItemsPosition180 = value; }
        }

        /// <summary>
        /// Write-only bridge for deserialising plain angle lists; the getter returns null and
        /// ShouldSerialize returns false, so only AnglesPosition0 is ever written out.
        /// </summary>
        public List<double> ItemsPosition0
        {
            get { return null; }
            set 
            {
                if (value == null)
                    return;

                List<double> liAnglesPosition0 = value;
                
                for (int i = 0; i < liAnglesPosition0.Count; i++)
                {
                    // Appends rather than replaces, so values already in AnglesPosition0 are kept.
                    m_clItemsPosition0.Add(new Cl_AngleUpperCarriage(liAnglesPosition0[i]));
                }
            }
        }


        public bool ShouldSerializeItemsPosition0()
        {
            return false;
        }

        /// <summary>
        /// Same write-only bridge as ItemsPosition0, for the 180° position.
        /// </summary>
        public List<double> ItemsPosition180
        {
            get { return null; }
            set 
            {    
                if (value == null)
                    return;

                List<double> liAnglesPosition180 = value;

                for (int i = 0; i < liAnglesPosition180.Count; i++)
                {
                    m_clItemsPosition180.Add(new Cl_AngleUpperCarriage(liAnglesPosition180[i]));
                }
            }
        }

        public bool ShouldSerializeItemsPosition180()
        {
            return false;
        }

        /// <summary>
        /// durchschnittliche Berechnung des Winkels in Lage1
        /// </summary>
        public double AvrgDegreePosition0
        {
            get { return m_dAvrgDegreePosition0; }
            set { m_dAvrgDegreePosition0 = value; }
        }

        /// <summary>
        /// durchschnittliche Berechnung des Winkels in Lage2
        /// </summary>
        public double AvrgDegreePosition180
        {
            get { return m_dAvrgDegreePosition180; }
            set { m_dAvrgDegreePosition180 = value; }
        }

        /// <summary>
        /// Rotations-/Display-Korrekturwinkel
        /// </summary>
        public double CorrectionDegree
        {
            get { return m_dCorrectionDegree; }
            set { m_dCorrectionDegree = value; }
        }

        public bool ChangeSign
        {
            get { return m_bChangeSign; }
            set { m_bChangeSign = value; }
        }
        #endregion


        #region public Methods
        /// <summary>
        /// Löscht alle Inhalte und Werte
        /// </summary>
        public void Clear()
        {
            m_clItemsPosition0.Clear();
            m_clItemsPosition180.Clear();
            m_dAvrgDegreePosition0 = 0;
            m_dAvrgDegreePosition180 = 0;
            m_dCorrectionDegree = 0;
            m_bChangeSign = false;
            m_bModified = false;
        }

        /// <summary>
        /// liefert den Rotationswinkel entsprechend der Einheit
        /// </summary>
        public double Correction(eAldenorUnitAngle eUnit)
        {
            ///Rad
            if (eUnit == eAldenorUnitAngle.Rad)
                return  aldenorGeo.Angle2Rad(m_dCorrectionDegree, eAldenorUnitAngle.Deg);
            else
            ///Gon
            if (eUnit == eAldenorUnitAngle.Gon)
                return aldenorGeo.Grad2Gon(m_dCorrectionDegree);
            else
            ///Deg
                return m_dCorrectionDegree;
        }

        /// <summary>
        /// Protokolliert einen gemessenen Winkel für die Bestimmung der Lage (0°)
        /// </summary>
        /// <param name="dAngle">gemessener Winkel</param>
        public void Add_Position0(double dAngle, eAldenorUnitAngle eUnit)
        {
            // Measurements are always stored in degrees whatever unit they arrive in.
            double dMeasuredAngle = dAngle;
            if (eUnit == eAldenorUnitAngle.Rad)
                dMeasuredAngle = aldenorGeo.Rad2Angle(dAngle, eAldenorUnitAngle.Deg);

            if (eUnit == eAldenorUnitAngle.Gon)
                dMeasuredAngle = aldenorGeo.Gon2Grad(dAngle);

            m_clItemsPosition0.Add(new Cl_AngleUpperCarriage(dMeasuredAngle));
            m_bModified = true;
        }

        /// <summary>
        /// Protokolliert einen gemessenen Winkel für die Bestimmung der Lage (180°)
        /// </summary>
        /// <param name="dAngle">gemessener Winkel</param>
        public void Add_Position180(double dAngle, eAldenorUnitAngle eUnit)
        {
            double dMeasuredAngle = dAngle;
            if (eUnit == eAldenorUnitAngle.Rad)
                dMeasuredAngle = aldenorGeo.Rad2Angle(dAngle, eAldenorUnitAngle.Deg);

            if (eUnit == eAldenorUnitAngle.Gon)
                dMeasuredAngle = aldenorGeo.Gon2Grad(dAngle);

            m_clItemsPosition180.Add(new Cl_AngleUpperCarriage(dMeasuredAngle));
            m_bModified = true;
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
            // A start above the end means the interval wraps through 0°, e.g. 280 to 80 covers
            // 280..360 and 0..80.
            if (wkl1 > wkl2)  //mit Überlauf
            {
                // Returns 2 only for the wrapping case, which lets callers know a value may need
                // shifting by -360.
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
        /// Funktion berechnet die Winkel-/Displaykorrektur anhand der protokollierten Winkel
        /// </summary>
        public void Calculate()
        {

            m_dAvrgDegreePosition0 = 0;
            m_dAvrgDegreePosition180 = 0;
            m_dCorrectionDegree = 0;

            // Both positions need at least one measurement; otherwise all results stay 0.
            if ((m_clItemsPosition0.Count <= 0) || (!(m_clItemsPosition180.Count > 0)))
                return;

            for (int i = 0; i < m_clItemsPosition0.Count; i++)
            {
                // Messungen an der Schwenkrandkugel behandeln wir hier nicht
                if (!m_clItemsPosition0[i].m_bUse)
                    continue;

                // ggf. Winkel unterhalb 0 neg. berücksichtigen
                if (2 == WinkelInIntervall(m_clItemsPosition0[i].m_dWinkelDegree, +280, 80))
                {
                    if (m_clItemsPosition0[i].m_dWinkelDegree >= 280)
                        m_clItemsPosition0[i].m_dWinkelDegree -= 360;
                }

                // Only items with m_bUse set are summed.
                m_dAvrgDegreePosition0 += m_clItemsPosition0[i].m_dWinkelDegree;
            }

            for (int i = 0; i < m_clItemsPosition180.Count; i++)
            {
                // Messungen an der Schwenkrandkugel behandeln wir hier nicht
                if (!m_clItemsPosition180[i].m_bUse)
                    continue;

                // ggf. Winkel unterhalb 0 neg. berücksichtigen.
                if (2 == WinkelInIntervall(m_clItemsPosition180[i].m_dWinkelDegree,+280,80))
                {
                    if (m_clItemsPosition180[i].m_dWinkelDegree >= 280)
                        m_clItemsPosition180[i].m_dWinkelDegree -= 360;
                }
                
                m_dAvrgDegreePosition180 += m_clItemsPosition180[i].m_dWinkelDegree;
            }
            // Divides by the count of the items used (m_bUse).
            m_dAvrgDegreePosition0 /= m_clItemsPosition0.Count(clItem => clItem.m_bUse);
            m_dAvrgDegreePosition180 /= m_clItemsPosition180.Count(clItem => clItem.m_bUse);
            // The correction is the midpoint of both position averages, e.g. averages of 2° and 4°
            // give 3°.
            m_dCorrectionDegree = (m_dAvrgDegreePosition0 + m_dAvrgDegreePosition180) / 2;
            m_bModified = false;
        }

        /// <summary>
        /// Nummerierte und auf die Rotation korrigierten Winkel zurück
        /// </summary>
        public double NormalizedAngle(double _dMeasuredAngle, eAldenorUnitAngle eUnitAngle)
        {
            double dAngle = _dMeasuredAngle;
            // Applies the same 280..80 unwrap as Calculate: the reading is tested in degrees and
            // shifted by a full turn in the unit given (360°, 400 gon or 2π).
            double dVollkreis = aldenorGeo.Rad2Angle(2 * Math.PI, eUnitAngle);
            double dAngleDegree = dAngle * 360 / dVollkreis;
            if (WinkelInIntervall(dAngleDegree, 280, 80) == 2)
            {
                if (dAngleDegree >= 280)
                    dAngle -= dVollkreis;
            }

            // The reading and the correction are in the unit given; e.g. with a correction of 3°
            // and a reading of 350°: -10 - 3 = -13, or 13 with m_bChangeSign.
            double dDifference = dAngle - Correction(eUnitAngle);
            if (m_bChangeSign)
                dDifference = -dDifference;

            return dDifference;
        }

        #endregion
    }
}
