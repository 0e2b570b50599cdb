using System;
using System.Collections.Generic;
using System.Linq;

namespace MinoTra
{
    /// <summary>
    /// The 3×3 cells (4×4 grid points) around one cell of Global.TransformationTable7H.GridPoints, as
    /// bicubic interpolation needs them. Creating a Grid hands it to Bicu.
    /// </summary>
    public class Grid
    {
        private static double[] m_x = new double[0];
        private static double[] m_y = new double[0];
        private static double[,] m_u = new double[0, 0];
        private static double m_distX;
        private static double m_distY;

        internal Cell Cell { get; private set; }

        /// <summary>
        /// Height values at the grid lines around the cell: first index along x (latitude), second
        /// along y (longitude); [1,1] .. [2,2] are the corners of the cell.
        /// </summary>
        internal double[,] U { get; private set; }

        /// <summary>
        /// Reads the grid points into sorted coordinate lines; a missing point stays NaN. dist is the
        /// grid spacing.
        /// </summary>
        public static void Initialize(double distX, double distY)
        {
            List<Point3DUndul> list = Global.TransformationTable7H.GridPoints;
            m_distX = distX;
            m_distY = distY;
            m_x = list.Select(p => p.x).Distinct().OrderBy(v => v).ToArray();
            m_y = list.Select(p => p.y).Distinct().OrderBy(v => v).ToArray();
            m_u = new double[m_x.Length, m_y.Length];
            for (int i = 0; i < m_x.Length; i++)
                for (int j = 0; j < m_y.Length; j++)
                    m_u[i, j] = double.NaN;
            foreach (Point3DUndul p in list)
                m_u[Array.BinarySearch(m_x, p.x), Array.BinarySearch(m_y, p.y)] = p.u;
        }

        /// <summary>
        /// Index of the grid line at v, within a millionth of the spacing; -1 if there is none.
        /// </summary>
        private static int Index(double[] lines, double v, double dist)
        {
            int i = Array.BinarySearch(lines, v);
            if (i >= 0)
                return i;
            i = ~i;
            if (i < lines.Length && lines[i] - v <= dist * 1e-6)
                return i;
            if (i > 0 && v - lines[i - 1] <= dist * 1e-6)
                return i - 1;
            return -1;
        }

        /// <summary>
        /// True when the cell spans one grid step and all 16 points around it hold a value.
        /// </summary>
        public static bool Complete3x3Grid(Cell cell)
        {
            int i = Index(m_x, cell.MinX, m_distX);
            int j = Index(m_y, cell.MinY, m_distY);
            if (i < 1 || j < 1 || i + 2 >= m_x.Length || j + 2 >= m_y.Length)
                return false;
            if (Index(m_x, cell.MaxX, m_distX) != i + 1 || Index(m_y, cell.MaxY, m_distY) != j + 1)
                return false;
            for (int a = -1; a <= 2; a++)
                for (int b = -1; b <= 2; b++)
                    if (double.IsNaN(m_u[i + a, j + b]))
                        return false;
            return true;
        }

        /// <summary>
        /// The cell must pass Complete3x3Grid.
        /// </summary>
        public Grid(Cell cell)
        {
            int i = Index(m_x, cell.MinX, m_distX) - 1;
            int j = Index(m_y, cell.MinY, m_distY) - 1;
            Cell = cell;
            U = new double[4, 4];
            for (int a = 0; a < 4; a++)
                for (int b = 0; b < 4; b++)
                    U[a, b] = m_u[i + a, j + b];
            Bicu.Init(this);
        }
    }
}
