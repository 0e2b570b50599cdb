/*
 * Converts a WGS84 position into local plane coordinates and a local height. The position goes to
 * Cartesian coordinates, through a seven-parameter Helmert transform set by InitHelmert7P, back to
 * geodetic coordinates, and then into plane coordinates. The height offset is interpolated from
 * the grid that GridAll searches, and the last cell is reused while the position stays inside it.
 * Inner cells use bicubic interpolation; border cells use bilinear interpolation, which also
 * serves when bicubic gives no value.
 */
using System;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;

namespace MinoTra
{
    public static class Helmert7
    {
        /// <summary>
        /// These fields hold the last cell and whether it was a border cell; together they choose
        /// the interpolator when the next position falls in the same cell.
        /// </summary>
        private static Cell m_currentCell = null;
        private static Grid m_currentGrid9 = null;
        private static bool isEdgeCell = false;

        /// <summary>
        /// Rotations enter the matrix directly, so they are small angles in radians. m is the scale
        /// difference, so 2 ppm is m = 2e-6.
        /// </summary>
        public static void InitHelmert7P(double dx, double dy, double dz,
            double rotX, double roty, double rotz, double m)
        {

            params7h.dX = dx;
            params7h.dY = dy;
            params7h.dZ = dz;
            params7h.Rot_X = rotX;
            params7h.Rot_Y = roty;
            params7h.Rot_Z = rotz;
            params7h.m = m;
            // a new parameter set starts without the cell and interpolator of the previous one
            m_currentCell = null;
            Bicu.Init(null);
        }

        public static Global.p7 Params7H()
        {
            return params7h;
        }

        static Global.p7 params7h = new Global.p7()
        {
            dX = 0,
            dY = 0,
            dZ = 0,
            m = 0,
            Rot_X = 0,
            Rot_Y = 0,
            Rot_Z = 0
        };



        /// <summary>
        /// Computes t + (1 + m)·R·point, where R is the rotation matrix linearised for small
        /// angles. With all rotations and m at zero, the result is the point shifted by (dX, dY,
        /// dZ).
        /// </summary>
        public static Global.Point3D Transform7P(Vector<double> point)
        {
            Vector<double> v1 = Vector<double>.Build.Dense(3);

            // Verschiebungsvektor
            v1[0] = params7h.dX;
            v1[1] = params7h.dY;
            v1[2] = params7h.dZ;

            // Drehmatrix
            Matrix<double> m3 = Matrix<double>.Build.Dense(3, 3);
            m3[0, 0] = 1;
            m3[0, 1] = params7h.Rot_Z;
            m3[0, 2] = -params7h.Rot_Y;
            m3[1, 0] = -params7h.Rot_Z;
            m3[1, 1] = 1;
            m3[1, 2] = params7h.Rot_X;
            m3[2, 0] = params7h.Rot_Y;
            m3[2, 1] = -params7h.Rot_X;
            m3[2, 2] = 1;

            // Massstab
            double m = params7h.m;

            // Ergebnis
            Vector<double> pOut = (v1 + (1 + m) * m3.Multiply(point));

            return new Global.Point3D()
            {
                X = pOut[0],
                Y = pOut[1],
                Z = pOut[2]
            };
        }

        public static sLocal TransformH7GL(sWGS84 pGlobal)
        {
            Global.Point3D H7p = GeoidUndulation.BLH2XYZ(pGlobal.Latitude, pGlobal.Longitude, pGlobal.Altitude);
            Vector<double> H7P = Vector<double>.Build.Dense(3);
            H7P[0] = H7p.X;
            H7P[1] = H7p.Y;
            H7P[2] = H7p.Z;

            H7p = Transform7P(H7P);

            Global.Point3D pLocal = GeoidUndulation.XYZ2BLH(H7p.X, H7p.Y, H7p.Z);

            double GKStreifen = 9.0;
            double m_uabs = 0;
            PointDouble resultLocal = GeoidUndulation.Konforme_Koordinaten_LB2GK_oe(pLocal.Y, pLocal.X, GKStreifen, ref m_uabs);

            // 999999 marks a missing offset and remains the result when no cell or interpolation
            // succeeds. It is then subtracted from the altitude like any other value.
            double vtrans = 999999;
            bool cellFound = false;
            // The grid search and the interpolator set-up run only when there is no cell yet or
            // the position has left the current cell.
            if (m_currentCell == null || !m_currentCell.Contains(pGlobal.Latitude,pGlobal.Longitude))
            {
                // The grid's x axis receives latitude and its y axis longitude, here and in
                // Contains.
                m_currentCell = GridAll.FindCell(pGlobal.Latitude, pGlobal.Longitude, ref isEdgeCell, ref cellFound);
                if (cellFound) 
                {
                    if (isEdgeCell)
                    {
                        Bilin.Init(m_currentCell);
                        vtrans = Bilin.bLinInt(pGlobal.Latitude, pGlobal.Longitude);
                    }
                    else
                    {
                        // If Grid.Complete3x3Grid rejects the cell, no interpolation runs.
                        if (!Grid.Complete3x3Grid(m_currentCell))
                        {
                            vtrans = 999999;
                        }
                        else
                        {
                            m_currentGrid9 = new Grid(m_currentCell);
                            vtrans = Bicu.bcuint(pGlobal.Latitude, pGlobal.Longitude);
                            // A NaN or the marker from bicubic interpolation falls back to
                            // bilinear interpolation on the same cell.
                            if (double.IsNaN(vtrans) || vtrans == 999999)
                            {
                                Bilin.Init(m_currentCell);
                                vtrans = Bilin.bLinInt(pGlobal.Latitude, pGlobal.Longitude);
                            }
                        }
                    }
                }
                else
                    vtrans = 999999;
            }
            else
            {
                if (isEdgeCell)
                {
                    vtrans = Bilin.bLinInt(pGlobal.Latitude, pGlobal.Longitude);
                }
                else
                {
                    vtrans = Bicu.bcuint(pGlobal.Latitude, pGlobal.Longitude);
                    if (double.IsNaN(vtrans) || vtrans == 999999)
                    {
                        // Bilin is set up on this cell before use, because for an inner cell it
                        // may still hold another cell.
                        Bilin.Init(m_currentCell);
                        vtrans = Bilin.bLinInt(pGlobal.Latitude, pGlobal.Longitude);
                    }
                }
            }

            if (double.IsNaN(vtrans))
                vtrans = 999999;

            // Z comes from the input altitude minus the grid offset, not from the transformed
            // height.
            sLocal sLocal = new sLocal()
            {
                X = resultLocal.X,
                Y = resultLocal.Y,
                Z = pGlobal.Altitude - vtrans
            };

            return sLocal;
        }

        public static sLocal ConvertToLocal(sWGS84 point, eAngleFormat format)
        {

            PointDouble result;
            if (format == eAngleFormat.degreeMinutes)
                result = Global.DegMin2Decimal(new PointDouble() { X = point.Latitude, Y = point.Longitude });
            else
                result = new PointDouble() { X = point.Latitude, Y = point.Longitude };

            // Degree-minutes input is converted to decimal degrees before the transform.
            sLocal sLocal = TransformH7GL(new sWGS84() { Latitude = result.X, Longitude = result.Y, Altitude = point.Altitude });
            return sLocal;
        }
    }





}
