// Stand-in for the VectorDraw CAD component (namespace VectorDraw.Geometry): points, vectors and a 4x4 matrix
// that compute for real.
using System;
using System.Collections.Generic;

namespace VectorDraw.Geometry
{
    public class gPoint
    {
        public double x;
        public double y;
        public double z;

        public gPoint() { }
        public gPoint(double dx, double dy, double dz) { x = dx; y = dy; z = dz; }
        public gPoint(gPoint p) { CopyFrom(p); }

        public void SetValue(double dx, double dy, double dz) { x = dx; y = dy; z = dz; }
        public void CopyFrom(gPoint p) { x = p.x; y = p.y; z = p.z; }

        // this = p + v * dDist (v normalised)
        public void SetOffsetFrom(gPoint p, Vector v, double dDist)
        {
            double dLen = v.Length;
            if (dLen == 0.0) { CopyFrom(p); return; }
            SetValue(p.x + v.x / dLen * dDist, p.y + v.y / dLen * dDist, p.z + v.z / dLen * dDist);
        }

        public double Distance3D(gPoint p)
        {
            return Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y) + (p.z - z) * (p.z - z));
        }

        public override string ToString() { return x + " " + y + " " + z; }
    }

    /// <summary>A polyline vertex.</summary>
    public class Vertex : gPoint
    {
        public Vertex() { }
        public Vertex(double dx, double dy, double dz) : base(dx, dy, dz) { }
        public Vertex(gPoint p) : base(p) { }
    }

    public class gPoints : List<gPoint>
    {
        public gPoints() { }
        public gPoints(int nCapacity) : base(nCapacity) { }
        public void RemoveAll() { Clear(); }
    }

    public class Vector
    {
        public double x;
        public double y;
        public double z;

        public Vector() { }
        /// <summary>Unit vector in the XY plane at dAngle (radians, counter-clockwise from +X).</summary>
        public Vector(double dAngle) { x = Math.Cos(dAngle); y = Math.Sin(dAngle); }
        public Vector(double dx, double dy, double dz) { x = dx; y = dy; z = dz; }
        public Vector(gPoint p1, gPoint p2) { CalculateFrom2Points(p1, p2); }

        public double Length { get { return Math.Sqrt(x * x + y * y + z * z); } }

        public void CalculateFrom2Points(gPoint p1, gPoint p2) { x = p2.x - p1.x; y = p2.y - p1.y; z = p2.z - p1.z; }
        public void CopyFrom(Vector v) { x = v.x; y = v.y; z = v.z; }
    }

    /// <summary>Lower-right and upper-left corner of an extent.</summary>
    public class Box
    {
        public gPoint UpperLeft = new gPoint();
        public gPoint LowerRight = new gPoint();
    }

    /// <summary>Affine 4x4 matrix, points as columns: p' = M * p. Offset is the live translation column.</summary>
    public class Matrix
    {
        private double[,] m_d = new double[4, 4];
        private readonly gPoint m_clOffset = new gPoint();

        // the cells, with the translation column taken from Offset (callers may change Offset in place)
        internal double[,] m
        {
            get { m_d[0, 3] = m_clOffset.x; m_d[1, 3] = m_clOffset.y; m_d[2, 3] = m_clOffset.z; return m_d; }
            set { m_d = value; m_clOffset.SetValue(value[0, 3], value[1, 3], value[2, 3]); }
        }

        public Matrix() { IdentityMatrix(); }
        public Matrix(Matrix mat) { m = (double[,])mat.m.Clone(); }

        public double this[int i, int j] { get { return m[i, j]; } set { double[,] d = m; d[i, j] = value; m = d; } }

        public void IdentityMatrix()
        {
            double[,] d = new double[4, 4];
            for (int i = 0; i < 4; i++) d[i, i] = 1.0;
            m = d;
        }

        /// <summary>Translation part.</summary>
        public gPoint Offset
        {
            get { return m_clOffset; }
            set { m_clOffset.CopyFrom(value); }
        }

        /// <summary>First and second column (image of the X and Y axis).</summary>
        public Vector Xdir
        {
            get { return new Vector(m[0, 0], m[1, 0], m[2, 0]); }
            set { m_d[0, 0] = value.x; m_d[1, 0] = value.y; m_d[2, 0] = value.z; }
        }
        public Vector Ydir
        {
            get { return new Vector(m[0, 1], m[1, 1], m[2, 1]); }
            set { m_d[0, 1] = value.x; m_d[1, 1] = value.y; m_d[2, 1] = value.z; }
        }

        public gPoint Transform(double dx, double dy, double dz)
        {
            return new gPoint(m[0, 0] * dx + m[0, 1] * dy + m[0, 2] * dz + m[0, 3],
                              m[1, 0] * dx + m[1, 1] * dy + m[1, 2] * dz + m[1, 3],
                              m[2, 0] * dx + m[2, 1] * dy + m[2, 2] * dz + m[2, 3]);
        }
        public gPoint Transform(gPoint p) { return Transform(p.x, p.y, p.z); }
        public void TransformPt(gPoint pIn, gPoint pOut) { pOut.CopyFrom(Transform(pIn)); }
        /// <summary>this = mat * this (mat is applied after this).</summary>
        public void Multiply(Matrix mat)
        {
            double[,] r = new double[4, 4], a = mat.m, b = m;
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i, j] += a[i, k] * b[k, j];
            m = r;
        }

        public void TranslateMatrix(double dx, double dy, double dz)
        {
            Matrix t = new Matrix();
            t.Offset = new gPoint(dx, dy, dz);
            Multiply(t);
        }

        // rotations (radians, right-handed) applied after the current transformation
        public void RotateXMatrix(double dRad) { Multiply(Rotation(1, 2, dRad)); }
        public void RotateYMatrix(double dRad) { Multiply(Rotation(2, 0, dRad)); }
        public void RotateZMatrix(double dRad) { Multiply(Rotation(0, 1, dRad)); }

        static Matrix Rotation(int a, int b, double dRad)
        {
            Matrix r = new Matrix();
            double c = Math.Cos(dRad), s = Math.Sin(dRad);
            r.m_d[a, a] = c; r.m_d[a, b] = -s;
            r.m_d[b, a] = s; r.m_d[b, b] = c;
            return r;
        }

        /// <summary>Origin and the X and Y directions (normalised); Z = X x Y.</summary>
        public void SetFrom(gPoint origin, Vector xDir, Vector yDir)
        {
            IdentityMatrix();
            Vector vx = Unit(xDir);
            Vector vz = Unit(new Vector(vx.y * yDir.z - vx.z * yDir.y, vx.z * yDir.x - vx.x * yDir.z, vx.x * yDir.y - vx.y * yDir.x));
            Vector vy = new Vector(vz.y * vx.z - vz.z * vx.y, vz.z * vx.x - vz.x * vx.z, vz.x * vx.y - vz.y * vx.x);
            Xdir = vx; Ydir = vy;
            m_d[0, 2] = vz.x; m_d[1, 2] = vz.y; m_d[2, 2] = vz.z;
            Offset = origin;
        }

        static Vector Unit(Vector v)
        {
            double d = v.Length;
            return d == 0.0 ? new Vector(v.x, v.y, v.z) : new Vector(v.x / d, v.y / d, v.z / d);
        }

        /// <summary>Inverse (Gauss-Jordan); the identity when the matrix is singular.</summary>
        public Matrix GetInvertion()
        {
            double[,] a = (double[,])m.Clone();
            double[,] b = new Matrix().m;
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                if (Math.Abs(a[p, c]) < 1e-15) return new Matrix();
                for (int k = 0; k < 4; k++)
                {
                    double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t;
                    t = b[c, k]; b[c, k] = b[p, k]; b[p, k] = t;
                }
                double d = a[c, c];
                for (int k = 0; k < 4; k++) { a[c, k] /= d; b[c, k] /= d; }
                for (int r = 0; r < 4; r++)
                {
                    if (r == c) continue;
                    double f = a[r, c];
                    for (int k = 0; k < 4; k++) { a[r, k] -= f * a[c, k]; b[r, k] -= f * b[c, k]; }
                }
            }
            Matrix inv = new Matrix();
            inv.m = b;
            return inv;
        }
    }
}
