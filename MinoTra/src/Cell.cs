using System;
using System.Linq;

namespace MinoTra
{
    /// <summary>
    /// One mesh of the height grid: x = latitude, y = longitude, u = height value. The corners may
    /// come in any order; they are sorted by position.
    /// </summary>
    public class Cell
    {
        internal double MinX { get; private set; }
        internal double MaxX { get; private set; }
        internal double MinY { get; private set; }
        internal double MaxY { get; private set; }

        /// <summary>
        /// Corner values, first index 0 at MinX and 1 at MaxX, second index 0 at MinY and 1 at MaxY.
        /// </summary>
        internal double[,] U { get; private set; }

        public Cell(Point3DUndul p1, Point3DUndul p2, Point3DUndul p3, Point3DUndul p4)
        {
            Point3DUndul[] ecken = { p1, p2, p3, p4 };
            MinX = ecken.Min(p => p.x);
            MaxX = ecken.Max(p => p.x);
            MinY = ecken.Min(p => p.y);
            MaxY = ecken.Max(p => p.y);
            U = new double[2, 2];
            foreach (Point3DUndul p in ecken)
                U[p.x == MaxX ? 1 : 0, p.y == MaxY ? 1 : 0] = p.u;
        }

        public bool Contains(double x, double y)
        {
            return x >= MinX && x <= MaxX && y >= MinY && y <= MaxY;
        }
    }
}
