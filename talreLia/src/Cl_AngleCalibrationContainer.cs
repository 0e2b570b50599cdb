using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using aldenor.GEO;

namespace talreLia
{
    /// <summary>
    /// Kalibrierungstabelle eines Neigungssensors: gemessene Sensorwinkel mit der abgleichenden
    /// Höhendifferenz. Calculate gleicht die genutzten Einträge nach h = L * sin(w - w0) + h0 aus
    /// (L Länge, h0 Höhenversatz, w0 Nullpunktfehler des Sensors); NormalizedAngle zieht w0 vom
    /// gemessenen Winkel ab. Solange weniger als drei Einträge genutzt werden, ist w0 = 0.
    /// </summary>
    public class Cl_AngleCalibrationContainer
    {
        private List<Cl_AngleCalibration> m_liItems;
        private bool m_bIsTiltBucketSensor;
        internal double m_dKorrekturRad;    // Nullpunktfehler w0
        internal bool m_bModified;

        public Cl_AngleCalibrationContainer()
            : this(false)
        {
        }

        public Cl_AngleCalibrationContainer(bool bIsTiltBucketSensor)
        {
            m_liItems = new List<Cl_AngleCalibration>();
            m_bIsTiltBucketSensor = bIsTiltBucketSensor;
            m_dKorrekturRad = 0.0;
            m_bModified = false;
        }

        #region Properties

        /// <summary>
        /// Kalibrierungseinträge
        /// </summary>
        public List<Cl_AngleCalibration> Items
        {
            get { return m_liItems; }
            set { m_liItems = value; }
        }

        /// <summary>
        /// Tabelle eines Querneigungssensors (Schwenklöffel, Schild); wird nicht gespeichert, die
        /// Besitzer setzen es nach dem Laden.
        /// </summary>
        [XmlIgnore]
        public bool IsTiltBucketSensor
        {
            get { return m_bIsTiltBucketSensor; }
            set { m_bIsTiltBucketSensor = value; }
        }

        #endregion

        #region public Methods

        public void Add(Cl_AngleCalibration clItem)
        {
            m_liItems.Add(clItem);
            m_bModified = true;
        }

        public void Clear()
        {
            m_liItems.Clear();
            m_dKorrekturRad = 0.0;
            m_bModified = false;
        }

        /// <summary>
        /// Ausgleichung h = a * sin(w) + c * cos(w) + h0 über die genutzten Einträge (Winkel und Höhe
        /// eingedrehter Einträge wie in CalibrAngle/CalibrHeight); daraus L = |(a, c)| und
        /// w0 = atan2(-c, a). Jeder Eintrag erhält seine ausgeglichene Höhe, die Abweichung dazu und
        /// seinen korrigierten Vertikalwinkel (Grad).
        /// </summary>
        public void Calculate()
        {
            m_dKorrekturRad = 0.0;
            m_bModified = false;

            List<Cl_AngleCalibration> liGenutzt = m_liItems.FindAll(clItem => clItem.Use);
            if (liGenutzt.Count < 3)
                return;

            double[,] dN = new double[3, 3];
            double[] dR = new double[3];
            foreach (Cl_AngleCalibration clItem in liGenutzt)
            {
                double dWinkel = clItem.CalibrAngle(eAldenorUnitAngle.Radian);
                double[] dX = { Math.Sin(dWinkel), Math.Cos(dWinkel), 1.0 };
                for (int i = 0; i < 3; i++)
                {
                    dR[i] += dX[i] * clItem.CalibrHeight;
                    for (int j = 0; j < 3; j++)
                        dN[i, j] += dX[i] * dX[j];
                }
            }

            // Cramersche Regel
            double dDet = Determinante(dN);
            if (Math.Abs(dDet) < 1e-12)
                return;
            double[] dLoesung = new double[3];
            for (int k = 0; k < 3; k++)
            {
                double[,] dNk = (double[,])dN.Clone();
                for (int i = 0; i < 3; i++)
                    dNk[i, k] = dR[i];
                dLoesung[k] = Determinante(dNk) / dDet;
            }

            double dLaenge = Math.Sqrt(dLoesung[0] * dLoesung[0] + dLoesung[1] * dLoesung[1]);
            if (dLaenge == 0.0)
                return;
            m_dKorrekturRad = Math.Atan2(-dLoesung[1], dLoesung[0]);

            foreach (Cl_AngleCalibration clItem in m_liItems)
            {
                double dHoehe = dLaenge * Math.Sin(clItem.CalibrAngle(eAldenorUnitAngle.Radian) - m_dKorrekturRad) + dLoesung[2];
                clItem.m_dHoeheKalibriert = clItem.TurnedIn ? -dHoehe : dHoehe;
                clItem.m_dDeltaHoehe = clItem.Height - clItem.m_dHoeheKalibriert;
                clItem.m_dVerticalWinkel = aldenorGeo.Rad2Angle(clItem.AngleRadian - m_dKorrekturRad, eAldenorUnitAngle.Degree);
            }
        }

        /// <summary>
        /// Korrigierter Winkel, Ein- und Ausgabe in Radiant
        /// </summary>
        public double NormalizedAngleRad(double dMeasuredAngleRad)
        {
            return dMeasuredAngleRad - m_dKorrekturRad;
        }

        /// <summary>
        /// Korrigierter Winkel in Radiant, Eingabe in eUnitAngle
        /// </summary>
        public double NormalizedAngleRad(double dMeasuredAngle, eAldenorUnitAngle eUnitAngle)
        {
            return NormalizedAngleRad(aldenorGeo.Angle2Rad(dMeasuredAngle, eUnitAngle));
        }

        /// <summary>
        /// Korrigierter Winkel, Ein- und Ausgabe in eUnitAngle
        /// </summary>
        public double NormalizedAngle(double dMeasuredAngle, eAldenorUnitAngle eUnitAngle)
        {
            return aldenorGeo.Rad2Angle(NormalizedAngleRad(dMeasuredAngle, eUnitAngle), eUnitAngle);
        }

        /// <summary>
        /// Korrigierter Winkel im um dOberwagenNeigung_Y quer geneigten Oberwagen, Ein- und Ausgabe
        /// in eUnitAngle
        /// </summary>
        public double NormalizedAngle(double dMeasuredAngle, double dOberwagenNeigung_Y, eAldenorUnitAngle eUnitAngle)
        {
            return aldenorGeo.Rad2Angle(iNormalizedAngleRad(dMeasuredAngle, dOberwagenNeigung_Y, eUnitAngle), eUnitAngle);
        }

        /// <summary>
        /// Wie NormalizedAngle mit Querneigung, Ausgabe in Grad
        /// </summary>
        public double NormalizedAngleDegree(double dMeasuredAngle, double dOberwagenNeigung_Y, eAldenorUnitAngle eUnitAngle)
        {
            return aldenorGeo.Rad2Angle(iNormalizedAngleRad(dMeasuredAngle, dOberwagenNeigung_Y, eUnitAngle), eAldenorUnitAngle.Degree);
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Der Sensor misst gegen das Lot: bei Querneigung b des Oberwagens gilt
        /// sin(gemessen) = sin(w) * cos(b), w ist der Winkel in der Ebene des Oberwagens. Ohne
        /// Querneigung ist w der korrigierte Winkel selbst.
        /// </summary>
        private double iNormalizedAngleRad(double dMeasuredAngle, double dOberwagenNeigung_Y, eAldenorUnitAngle eUnitAngle)
        {
            double dWinkel = NormalizedAngleRad(dMeasuredAngle, eUnitAngle);
            double dSin = Math.Sin(dWinkel) / Math.Cos(aldenorGeo.Angle2Rad(dOberwagenNeigung_Y, eUnitAngle));
            dSin = Math.Max(-1.0, Math.Min(1.0, dSin));
            double dCos = Math.Sqrt(1.0 - dSin * dSin);
            if (Math.Cos(dWinkel) < 0.0)
                dCos = -dCos;
            double dErgebnis = Math.Atan2(dSin, dCos);
            // auf die Umdrehung des gemessenen Winkels bringen
            return dErgebnis + 2.0 * Math.PI * Math.Round((dWinkel - dErgebnis) / (2.0 * Math.PI));
        }

        private static double Determinante(double[,] dM)
        {
            return dM[0, 0] * (dM[1, 1] * dM[2, 2] - dM[1, 2] * dM[2, 1])
                 - dM[0, 1] * (dM[1, 0] * dM[2, 2] - dM[1, 2] * dM[2, 0])
                 + dM[0, 2] * (dM[1, 0] * dM[2, 1] - dM[1, 1] * dM[2, 0]);
        }

        #endregion
    }
}
