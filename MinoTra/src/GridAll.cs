/*
 * Finds the four grid points that enclose a query position, for interpolating the u values of
 * Global.TransformationTable7H. Init must run first: it fills sorted lists of distinct x and y
 * values, the extremes and the mean spacings that FindCell uses, and passes the spacings to
 * Grid.Initialize. FindCell combines binary searches over those lists with searches over the
 * table's point list, which must already be in GridPointComparer order. Positions at least one
 * spacing inside the extremes take one path and positions nearer the border another; both end by
 * checking that the corners form an axis-aligned rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MinoTra
{
    public static class GridAll
    {
       
        private static Dictionary<PointDouble, double> GridDict=new Dictionary<PointDouble,double> ();
        /// <summary>
        /// Distinct x values, sorted ascending by Init. FindCell finds a column's index here and
        /// reaches the neighbouring columns at index + 1 or − 1.
        /// </summary>
        private static List<double> GridXlist = new List<double >();
        private static List<double> GridYlist = new List<double>();
        /// <summary>
        /// Mean spacings from the table. FindCell uses them for the inner-region bounds and to
        /// place extrapolated corners one spacing outside the grid.
        /// </summary>
        private static double distX = 0;
        private static double distY = 0;
        /// <summary>
        /// The extremes of the grid points, set anew by Init.
        /// </summary>
        private static double minU = 100000;
        private static double maxU = 0;
        private static double minX = 100000;
        private static double maxX = 0;
        private static double minY = 100000;
        private static double maxY = 0;

        /// <summary>
        /// Rebuilds the lookup state from the current table. With no table, the lists stay empty,
        /// the extremes stay at their reset values, and distX and distY keep their old values.
        /// </summary>
        public static void Init()
        {
            // alle Punkte mit der Höhenabweichung in eine Liste fassen
            GridDict.Clear();
            GridXlist.Clear();
            GridYlist.Clear();
            // Starting at the opposite extremes lets the first point set every bound; after one
            // point at x = 5, minX = maxX = 5.
            minU = minX = minY = double.MaxValue;
            maxU = maxX = maxY = double.MinValue;
            if (Global.TransformationTable7H != null)
            {
                for (int i = 0; i < Global.TransformationTable7H.GridPoints.Count; i++)
                {
                    double x = Global.TransformationTable7H.GridPoints[i].x;
                    double y = Global.TransformationTable7H.GridPoints[i].y;
                    double u = Global.TransformationTable7H.GridPoints[i].u;
                    GridDict.Add(new PointDouble() { X = x, Y = y }, u);
                    // Each coordinate is kept once, so a 4 by 4 grid yields four x values, not
                    // sixteen.
                    if (!GridXlist.Contains(x))
                        GridXlist.Add(x);
                    if (!GridYlist.Contains(y))
                        GridYlist.Add(y);
                    minU = u < minU ? u : minU;
                    maxU = u > maxU ? u : maxU;
                    minX = x < minX ? x : minX;
                    maxX = x > maxX ? x : maxX;
                    minY = y < minY ? y : minY;
                    maxY = y > maxY ? y : maxY;
                }
                // FindCell runs List.BinarySearch on these lists, which needs ascending order.
                GridXlist.Sort();
                GridYlist.Sort();
                distX = Global.TransformationTable7H.DistXmean;
                distY = Global.TransformationTable7H.DistYmean;
                Grid.Initialize(distX, distY);
            }
        }


        /// <summary>
        /// Returns the corners in the order (smaller x, smaller y), (larger x, smaller y), (larger
        /// x, larger y), (smaller x, larger y). found is true only when the corners pass
        /// CheckBaseRectangle; otherwise the Cell holds four zero points. isEdgeCell reports which
        /// path ran and stays false outside the extremes.
        /// </summary>
        public static Cell FindCell(double xp, double yp,ref bool isEdgeCell, ref bool found)
        {
            // The searches below need this list ordered by x descending, then by y ascending, as
            // GridPointComparer compares.
            List<Point3DUndul> list = Global.TransformationTable7H.GridPoints;
            found = false;
            isEdgeCell = false;
            Point3DUndul p1 = new Point3DUndul() { x = 0, y = 0, u = 0 };
            Point3DUndul p2 = new Point3DUndul() { x = 0, y = 0, u = 0 };
            Point3DUndul p3 = new Point3DUndul() { x = 0, y = 0, u = 0 };
            Point3DUndul p4 = new Point3DUndul() { x = 0, y = 0, u = 0 };
            
            

            if (xp < minX || xp > maxX || yp < minY || yp > maxY)
            {
                //Punkt liegt außerhalb des Rasters
                return new Cell(p1, p2, p4, p3);
            }
            else if (xp >= minX + distX && xp <= maxX - distX && yp >= minY + distY && yp <= maxY - distY)
            {// Punkt befindet sich innerhalb des Rasters, mindestens einen Rasterabstand vom Rand entfernt
                isEdgeCell = false;
                // Example: columns 10 to 40 and rows 100 to 400, spacings 10 and 100, query (25,
                // 250). No point matches. Since x descends in the list, the insertion point is the
                // first point with x below 25, which is (20, 100).
                int index = list.BinarySearch(new Point3DUndul() { x = xp, y = yp, u = 0 }, new GridPointComparer());
                if (index < 0)
                {
                    index = ~index;
                }

                // A query that sorts after every point gets the last point instead of an index
                // past the end.
                if (index == list.Count)
                    index--;

                Point3DUndul p = list[index];
                // p now lies in the nearest column below xp. A second search with that column's x
                // reaches the column's first row at or above yp, here (20, 300).
                if ((p.x != xp))
                {
                    index = list.BinarySearch(new Point3DUndul() { x = p.x, y = yp, u = 0 }, new GridPointComparer());
                    if (index < 0)
                    {
                        index = ~index;
                    }
                    if (index == list.Count)
                        index--;
                    p = list[index];
                }

                // p comes from the grid, so both searches are exact: xIndex is the column to the
                // right and yIndex the row below. Here xIndex = 2 (30) and yIndex = 1 (200),
                // giving the corners (20, 200), (30, 200), (30, 300) and (20, 300).
                int xIndex = GridXlist.BinarySearch(p.x) + 1;
                int xIndex2 = xIndex == GridXlist.Count ? GridXlist.Count - 1 : xIndex;
                int yIndex = GridYlist.BinarySearch(p.y) - 1;
                int yIndex2 = yIndex == -1 ? 0 : yIndex;

                try
                {
                    p1 = new Point3DUndul() { x = p.x, y = GridYlist[yIndex2], u = 0 };
                }
                catch
                {
                    p1 = new Point3DUndul() { x = p.x, y = p.y, u = 0 };
                }
                // A negative result means the corner is absent. It then keeps u = 0, and its y is
                // lowered by one spacing.
                index = list.BinarySearch(p1, new GridPointComparer());
                if (index <= -1)
                {
                    p1.y = p1.y - distY;
                }
                else
                {
                    // The stored point brings its u value. In the first row yIndex2 was clamped to
                    // 0, so p1 is p itself and is moved one row down to form an extrapolated lower
                    // edge.
                    p1 = list[index];
                    if (yIndex == -1)
                    {// Punkt liegt in der ersten Zeile, dann führe eine Y-Extrapolation durch
                        p1.y = p1.y - distY;
                    }
                }

                try
                {
                    p2 = new Point3DUndul() { x = GridXlist[xIndex2], y = GridYlist[yIndex2], u = 0 };
                }
                catch
                {
                    p2 = new Point3DUndul() { x = GridXlist[xIndex2], y = p.y, u = 0 };
                }
                // The candidate corner p2 is treated as p1 above: when it is absent, its y is
                // moved down one spacing instead.
                index = list.BinarySearch(p2, new GridPointComparer());
                if (index <= -1)
                {
                    p2.y = p2.y - distY;
                }
                else
                {
                    p2 = list[index];
                    if (yIndex == -1)
                    {// Punkt liegt in der ersten Zeile, dann führe eine Y-Extrapolation durch
                        p2.y = p2.y - distY;
                    }

                    // In the last column xIndex2 was clamped, so p2 shares p's x and is moved one
                    // spacing to the right.
                    if (xIndex == GridXlist.Count)
                    {// Punkt liegt in der letzten Spalte, dann führe eine X-Extrapolation durch
                        p2.x = p2.x + distX;
                    }
                }

                p4 = new Point3DUndul() { x = 0, y = 0, u = 0 };
                try
                {
                    // If this corner is absent, the negative index makes the list indexer throw.
                    // The catch then rebuilds the corner from p2's x and p's y, with u = 0.
                    p4 = new Point3DUndul() { x = GridXlist[xIndex2], y = p.y, u = 0 };
                    index = list.BinarySearch(p4, new GridPointComparer());
                    p4=list[index];
                    if (xIndex == GridXlist.Count)
                    {// Punkt liegt in der letzten Spalte, dann führe eine X-Extrapolation durch
                        p4.x = p4.x + distX;
                    }
                }
                catch
                {
                    p4 = new Point3DUndul() { x = p2.x, y = p.y, u = 0 };
                }
               
                // Es werden die 4 Punkte ermittelt
                if (CheckBaseRectangle(p1, p2, p4, p))
                {
                    found = true;
                    return new Cell(p1, p2, p4, p);
                }
                else
                {
                    return new Cell(new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 });
                }


            }
            else
            {
                // Border path: the corners come straight from the sorted lists by index, without
                // extrapolation.
                isEdgeCell = true;
                int index = 0;
                int xIndex = GridXlist.BinarySearch(xp);
                if (xIndex < 0)
                    xIndex = ~xIndex;
                int yIndex = GridYlist.BinarySearch(yp);
                if (yIndex < 0)
                    yIndex = ~yIndex;

                // After the complement and the decrement, each index points at the last value
                // below the query, or one before an exact match, and is clamped at 0. With columns
                // 10 to 40, xp = 12 gives 1 and then 0; xp = 10 gives 0, then −1, clamped to 0.
                xIndex--;
                yIndex--;
                if (yIndex == -1)
                    yIndex = 0;

                if (xIndex == -1)
                    xIndex = 0;

                p1 = new Point3DUndul() { x = 0, y = 0, u = 0 };
                p1 = new Point3DUndul() { x = GridXlist[xIndex], y = GridYlist[yIndex], u = 0 };

                // An absent corner is replaced by the point at its insertion position, which may
                // lie elsewhere; CheckBaseRectangle then rejects corners that do not line up. Only
                // a position past the end returns the zero cell at once.
                index = list.BinarySearch(new Point3DUndul() { x = p1.x, y = p1.y, u = 0 }, new GridPointComparer());
                if (index < 0)
                {
                    index = ~index;
                }
                if (index == list.Count)
                {
                    return new Cell(new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 });
                }

                p1 = list[index];

                p2 = new Point3DUndul() { x = GridXlist[xIndex + 1], y = GridYlist[yIndex], u = 0 };

                index = list.BinarySearch(new Point3DUndul() { x = p2.x, y = p2.y, u = 0 }, new GridPointComparer());
                if (index < 0)
                {
                    index = ~index;
                }
                if (index == list.Count)
                {
                    return new Cell(new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 });
                }
                p2 = list[index];

                p3 = new Point3DUndul() { x = GridXlist[xIndex + 1], y = GridYlist[yIndex + 1], u = 0 };
                index = list.BinarySearch(new Point3DUndul() { x = p3.x, y = p3.y, u = 0 }, new GridPointComparer());
                if (index < 0)
                {
                    index = ~index;
                }
                if (index == list.Count)
                {
                    return new Cell(new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 });
                }
                p3 = list[index];


                p4 = new Point3DUndul() { x = GridXlist[xIndex], y = GridYlist[yIndex + 1], u = 0 };
                index = list.BinarySearch(new Point3DUndul() { x = p4.x, y = p4.y, u = 0 }, new GridPointComparer());
                if (index < 0)
                {
                    index = ~index;
                }
                if (index == list.Count)
                {
                    return new Cell(new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 });
                }
                p4 = list[index];

                // Es werden die 4 Punkte ermittelt
                if (CheckBaseRectangle(p1, p2, p3, p4))
                {
                    found = true;
                    return new Cell(p1, p2, p3, p4);
                }
                else
                {
                    return new Cell(new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 }, new Point3DUndul() { x = 0, y = 0, u = 0 });
                }

            }


        }

        /// <summary>
        /// Accepts the four points only when they use exactly two distinct x values and two
        /// distinct y values, each occurring at most twice; with four points, each value then
        /// occurs exactly twice. Equality is exact, so a shifted corner passes only when its
        /// partner received the same shift. (20, 200), (30, 200), (30, 300), (20, 300) passes;
        /// three different y values fail.
        /// </summary>
        private static bool CheckBaseRectangle(Point3DUndul p1, Point3DUndul p2, Point3DUndul p3, Point3DUndul p4)
        {
            Dictionary<double, int> dictX = new Dictionary<double, int>();
            Dictionary<double, int> dictY = new Dictionary<double, int>();

            List<Point3DUndul> list = new List<Point3DUndul>();
            list.Add(p1);
            list.Add(p2);
            list.Add(p3);
            list.Add(p4);
            foreach (Point3DUndul p in list)
            {
                if (dictX.ContainsKey(p.x))
                    dictX[p.x] += 1;
                else
                    dictX.Add(p.x, 1);

                if (dictY.ContainsKey(p.y))
                    dictY[p.y] += 1;
                else
                    dictY.Add(p.y, 1);
            }
            if (dictX.Count != 2 || dictY.Count != 2)
                return false;

            foreach (KeyValuePair<double, int> kv in dictX)
            {
                if (kv.Value > 2)
                    return false;
            }

            foreach (KeyValuePair<double, int> kv in dictY)
            {
                if (kv.Value > 2)
                    return false;
            }
            return true;


        }
    }
}
