/*
 * Orders grid points by x descending, then by y ascending for equal x, the order that FindCell's
 * binary searches expect of the grid list.
 */
using System;
using System.Collections.Generic;

namespace MinoTra
{
    public class GridPointComparer : IComparer<Point3DUndul>
    {
        public GridPointComparer()
        { }


        public int Compare(Point3DUndul p1, Point3DUndul p2)
        {
            if (p1.x.CompareTo(p2.x) == 0)
            {
                return p1.y.CompareTo(p2.y);
            }
           
            return -p1.x.CompareTo(p2.x);
        }
    }
}
