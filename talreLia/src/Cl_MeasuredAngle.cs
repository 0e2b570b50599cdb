namespace talreLia
{
    /// <summary>
    /// Ein gemessener Winkel des Schwenkauslegers (in Grad), Element von
    /// Cl_AngleCalibration_Schwenkausleger.MeasuredAngles.
    /// </summary>
    public class Cl_MeasuredAngle
    {
        internal double m_dWinkelDegree;

        public Cl_MeasuredAngle()
        {
            m_dWinkelDegree = 0.0;
        }

        /// <summary>
        /// In Grad
        /// </summary>
        public double AngleDegree
        {
            get { return m_dWinkelDegree; }
            set { m_dWinkelDegree = value; }
        }
    }
}
