/*
 * Holds one angle calibration entry: an angle kept in both radians and degrees, a height, and a
 * turned-in flag. The angle setters keep the two representations in step. CalibrAngle and
 * CalibrHeight derive the calibration-side values by turning the angle 180 degrees and negating
 * the height when the entry is turned in. Three comparers order entries by raw angle, by
 * calibrated angle, or by the sine of the calibrated angle.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using aldenor.GEO;

namespace talreLia
{
    public class Cl_AngleCalibration
    {
        private double m_dWinkelRad;
        internal double m_dWinkelDegree;
        internal double m_dVerticalWinkel; //Vertikaler Winkel des Auslegers
        private double m_dHoehe;
        internal double m_dDeltaHoehe; // Aktuelle Abweichung zu den eingegebenen absoluten Höhe
        internal double m_dHoeheKalibriert; // Kalibrierte Höhe
        private bool m_bEingedreht;
        private bool m_bUse;

        /// <summary>
        /// Parameterless constructor used by Clone, which also lets XmlSerializer create instances;
        /// Use starts as true.
        /// </summary>
        public Cl_AngleCalibration()
        {
            m_dWinkelRad = 0.0;
            m_dWinkelDegree = 0.0;
            m_dVerticalWinkel = 0.0;
            m_dHoehe = 0.0;
            m_dDeltaHoehe = 0.0;
            m_dHoeheKalibriert = 0.0;
            m_bEingedreht = false;
            m_bUse = true;
        }

        public Cl_AngleCalibration(double dWinkel, double dHöhe, eAldenorUnitAngle eUnit)
        {
            // The angle is converted from eUnit to radians once, and the degrees are derived from
            // that value, so both fields describe the same angle.
            m_dWinkelRad = aldenorGeo.Angle2Rad(dWinkel, eUnit);
            m_dWinkelDegree = aldenorGeo.Rad2Angle(m_dWinkelRad, eAldenorUnitAngle.Degree);

            m_dVerticalWinkel = 0.0;
            m_dHoehe = dHöhe;
            m_dDeltaHoehe = 0.0;
            m_dHoeheKalibriert = 0.0;
            m_bEingedreht = false;
            m_bUse = true;
        }

        public Cl_AngleCalibration(double dWinkel, double dHöhe, bool bEingedreht, eAldenorUnitAngle eUnit)
        {
            m_dWinkelRad = aldenorGeo.Angle2Rad(dWinkel, eUnit);
            m_dWinkelDegree = aldenorGeo.Rad2Angle(m_dWinkelRad, eAldenorUnitAngle.Degree);
            m_dVerticalWinkel = 0.0;
            m_dHoehe = dHöhe;
            m_dDeltaHoehe = 0.0;
            m_dHoeheKalibriert = 0.0;
            m_bEingedreht = bEingedreht;
            m_bUse = true;
        }

        /// <summary>
        /// Every field is a value type, so the copy is fully independent of the original.
        /// </summary>
        public Cl_AngleCalibration Clone()
        {
            Cl_AngleCalibration clClone = new Cl_AngleCalibration();
            clClone.m_dWinkelRad = m_dWinkelRad;
            clClone.m_dWinkelDegree = m_dWinkelDegree;
            clClone.m_dVerticalWinkel = m_dVerticalWinkel;
            clClone.m_dHoehe = m_dHoehe;
            clClone.m_dDeltaHoehe = m_dDeltaHoehe;
            clClone.m_dHoeheKalibriert = m_dHoeheKalibriert;

            clClone.m_bEingedreht = m_bEingedreht;
            clClone.m_bUse = m_bUse;

            return clClone;
        }

        /// <summary>
        /// In Radian
        /// </summary>
        [XmlIgnoreAttribute]
        public double AngleRadian
        {
            // AngleRadian matches AngleRad but is skipped by XML serialization, so a serialized
            // entry carries its angle as AngleRad and AngleDegree.
            get { return m_dWinkelRad; }
            set
            {
                // Each angle setter recomputes the other field, so whichever of AngleRadian,
                // AngleRad or AngleDegree is set last determines the angle.
                m_dWinkelRad = value;
                m_dWinkelDegree = aldenorGeo.Rad2Angle(m_dWinkelRad, eAldenorUnitAngle.Degree);
            }
        }

        /// <summary>
        /// In Radian
        /// </summary>
        public double AngleRad
        {
            get { return m_dWinkelRad; }
            set
            {
                m_dWinkelRad = value;
                m_dWinkelDegree = aldenorGeo.Rad2Angle(m_dWinkelRad, eAldenorUnitAngle.Degree);
            }
        }

        /// <summary>
        /// In Grad
        /// </summary>
        public double AngleDegree
        {
            get { return m_dWinkelDegree; }
            set
            {
                m_dWinkelDegree = value;
                m_dWinkelRad = aldenorGeo.Angle2Rad(m_dWinkelDegree, eAldenorUnitAngle.Degree);
            }
        }

        /// <summary>
        /// height above ground
        /// </summary>
        public double Height
        {
            get { return m_dHoehe; }
            set { m_dHoehe = value; }
        }

        /// <summary>
        /// height above ground
        /// </summary>
        internal double CalibrHeight
        {
            // When turned in, the height is negated to match the 180-degree turn in CalibrAngle;
            // for example, Height 2.5 gives -2.5.
            get {
                if (m_bEingedreht)
                    return -m_dHoehe ;
                else
                    return m_dHoehe ;
            }
        }

        public double DeltaHeight
        {
            get { return m_dDeltaHoehe; }
        }

        public double HoeheKalibriert
        {
            get { return m_dHoeheKalibriert; }
        }

        public double VerticalWinkel
        {
            get { return m_dVerticalWinkel; }
        }

        public bool TurnedIn
        {
            get { return m_bEingedreht; }
            set { m_bEingedreht = value; }
        }

        public bool Use
        {
            get { return m_bUse; }
            set { m_bUse = value; }
        }

        public double Angle(eAldenorUnitAngle eUnit)
        {
            // Radians are returned as stored; any other unit is converted from radians.
            if (eUnit == eAldenorUnitAngle.Radian)
                return m_dWinkelRad;
            else
                return aldenorGeo.Rad2Angle(m_dWinkelRad, eUnit);
        }

        internal double CalibrAngle(eAldenorUnitAngle eUnit)
        {
            // Example: 30 degrees turned in becomes 30 - 180 = -150, which wraps to 210; 200
            // degrees becomes 20. The wrap adds 360 only once, so a stored angle within 0 to 360
            // degrees stays in that range.
            double dAngle = aldenorGeo.Rad2Angle(m_dWinkelRad, eAldenorUnitAngle.Degree);
            if (m_bEingedreht)
            {
                dAngle -= 180.0;
                if (dAngle < 0.0)
                    dAngle += 360.0;
            }

            dAngle = aldenorGeo.Angle2Rad(dAngle, eAldenorUnitAngle.Degree);

            if (eUnit == eAldenorUnitAngle.Radian)
                return dAngle;
            else
                return aldenorGeo.Rad2Angle(dAngle, eUnit);
        }
    }

    /// <summary>
    /// Sortierung nach AngleRadian
    /// </summary>
    class Cl_CalibrationAngle_Comparer : IComparer<Cl_AngleCalibration>
    {
        public int Compare(Cl_AngleCalibration clAngleItem1, Cl_AngleCalibration clAngleItem2)
        {
            // Orders by the stored angle and ignores the turned-in flag; equal angles compare as
            // 0.
            if (clAngleItem1.AngleRadian < clAngleItem2.AngleRadian)
                return -1;
            else if (clAngleItem1.AngleRadian > clAngleItem2.AngleRadian)
                return 1;
            else
                return 0;
        }
    }

    /// <summary>
    /// Sortierung nach CalibrAngle in Radian
    /// </summary>
    class Cl_CalibrationAngleRadian_Comparer : IComparer<Cl_AngleCalibration>
    {
        public int Compare(Cl_AngleCalibration clAngleItem1, Cl_AngleCalibration clAngleItem2)
        {
            // Orders by the calibrated angle, so turned-in entries sort by their angle turned 180
            // degrees.
            if (clAngleItem1.CalibrAngle(eAldenorUnitAngle.Radian) < clAngleItem2.CalibrAngle(eAldenorUnitAngle.Radian))
                return -1;
            else if (clAngleItem1.CalibrAngle(eAldenorUnitAngle.Radian) > clAngleItem2.CalibrAngle(eAldenorUnitAngle.Radian))
                return 1;
            else
                return 0;
        }
    }

    /// <summary>
    /// Sortierung nach CalibrSinus
    /// </summary>
    class Cl_CalibrationAngleSinus_Comparer : IComparer<Cl_AngleCalibration>
    {
        public int Compare(Cl_AngleCalibration clAngleItem1, Cl_AngleCalibration clAngleItem2)
        {
            // Sine is not one-to-one over a full turn: 30 and 150 degrees both give 0.5 and
            // compare equal, and 210 degrees (sine -0.5) sorts before 0 degrees.
            double dSin1 = Math.Sin(clAngleItem1.CalibrAngle(eAldenorUnitAngle.Radian));
            double dSin2 = Math.Sin(clAngleItem2.CalibrAngle(eAldenorUnitAngle.Radian));

            if (dSin1 < dSin2)
                return -1;
            else if (dSin1 > dSin2)
                return 1;
            else
                return 0;
        }
    }

}
