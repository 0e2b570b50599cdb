using System;

namespace MinoTra
{
    /// <summary>
    /// Bicubic interpolation of the height value in the cell of the last Grid created: cubic
    /// convolution (Catmull-Rom) over its 4×4 grid points, which reproduces values that are
    /// quadratic in latitude and longitude.
    /// </summary>
    public static class Bicu
    {
        private static Grid m_grid;

        internal static void Init(Grid grid)
        {
            m_grid = grid;
        }

        /// <summary>
        /// NaN when no Grid was created or the point lies outside its cell.
        /// </summary>
        public static double bcuint(double lat, double lon)
        {
            if (m_grid == null || !m_grid.Cell.Contains(lat, lon))
                return double.NaN;
            double t = (lat - m_grid.Cell.MinX) / (m_grid.Cell.MaxX - m_grid.Cell.MinX);
            double s = (lon - m_grid.Cell.MinY) / (m_grid.Cell.MaxY - m_grid.Cell.MinY);
            double[] zeile = new double[4];
            for (int a = 0; a < 4; a++)
                zeile[a] = Kubisch(m_grid.U[a, 0], m_grid.U[a, 1], m_grid.U[a, 2], m_grid.U[a, 3], s);
            return Kubisch(zeile[0], zeile[1], zeile[2], zeile[3], t);
        }

        /// <summary>
        /// Catmull-Rom cubic between p1 (t = 0) and p2 (t = 1).
        /// </summary>
        private static double Kubisch(double p0, double p1, double p2, double p3, double t)
        {
            return p1 + 0.5 * t * (p2 - p0 + t * (2 * p0 - 5 * p1 + 4 * p2 - p3 + t * (3 * (p1 - p2) + p3 - p0)));
        }
    }
}
