namespace talreLia
{
    /// <summary>
    /// Ein gemessener Winkel der Oberwagen-Kalibrierung (in Grad). Nicht genutzte Messungen
    /// (m_bUse == false) übergeht Cl_AngleCalibrationUpperCarriage.Calculate.
    /// </summary>
    public class Cl_AngleUpperCarriage
    {
        internal double m_dWinkelDegree;
        internal bool m_bUse;

        public Cl_AngleUpperCarriage()
        {
            m_dWinkelDegree = 0.0;
            m_bUse = true;
        }

        public Cl_AngleUpperCarriage(double dWinkelDegree)
        {
            m_dWinkelDegree = dWinkelDegree;
            m_bUse = true;
        }

        /// <summary>
        /// In Grad
        /// </summary>
        public double AngleDegree
        {
            get { return m_dWinkelDegree; }
            set { m_dWinkelDegree = value; }
        }

        public bool Use
        {
            get { return m_bUse; }
            set { m_bUse = value; }
        }
    }
}
