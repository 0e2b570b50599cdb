using System;

namespace MinoTra
{
    /// <summary>
    /// Bilinear interpolation of the height value inside the cell given to Init.
    /// </summary>
    public static class Bilin
    {
        private static Cell m_cell;

        public static void Init(Cell cell)
        {
            m_cell = cell;
        }

        /// <summary>
        /// NaN when Init had no cell or a cell without extent.
        /// </summary>
        public static double bLinInt(double lat, double lon)
        {
            if (m_cell == null)
                return double.NaN;
            double t = (lat - m_cell.MinX) / (m_cell.MaxX - m_cell.MinX);
            double s = (lon - m_cell.MinY) / (m_cell.MaxY - m_cell.MinY);
            return (1 - t) * (1 - s) * m_cell.U[0, 0] + t * (1 - s) * m_cell.U[1, 0]
                + (1 - t) * s * m_cell.U[0, 1] + t * s * m_cell.U[1, 1];
        }
    }
}
