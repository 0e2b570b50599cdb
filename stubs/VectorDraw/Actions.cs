// Stand-in for the VectorDraw CAD component (namespace VectorDraw.Actions): the document's commands. Views and
// zooms set the active layout's view; rotations turn the selected figures for real.
using System;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Actions
{
    public class vdCommandAction
    {
        private readonly vdDocument m_vdDocument;
        internal vdCommandAction(vdDocument clDocument) { m_vdDocument = clDocument; }

        /// <summary>Standard views: "TOP" looks down, "VFront" from the front (-Y), "VLeft" from the left (-X), "VISW" south-west iso.</summary>
        public bool View3D(string csView)
        {
            Matrix clMatrix = new Matrix();
            switch (csView.ToUpperInvariant())
            {
                case "TOP": break;
                case "VFRONT": clMatrix.RotateXMatrix(-Math.PI / 2); break;
                case "VLEFT": clMatrix.RotateZMatrix(Math.PI / 2); clMatrix.RotateXMatrix(-Math.PI / 2); break;
                case "VISW": clMatrix.RotateZMatrix(Math.PI / 4); clMatrix.RotateXMatrix(-Math.Atan(Math.Sqrt(2.0))); break;
                default: return false;
            }
            m_vdDocument.ActiveLayOut.World2ViewMatrix = clMatrix;
            return true;
        }

        /// <summary>"W": window between two corners (sets the view centre and height).</summary>
        public bool Zoom(string csMode, gPoint p1, gPoint p2)
        {
            if (csMode != "W") return false;
            m_vdDocument.ActiveLayOut.ViewCenter = new gPoint((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
            m_vdDocument.ActiveLayOut.ViewSize = Math.Max(Math.Abs(p2.y - p1.y), Math.Abs(p2.x - p1.x));
            return true;
        }

        /// <summary>"E": zoom to the extents (nothing to measure on a screen in the stand-in).</summary>
        public bool Zoom(string csMode, int n1, int n2) { return csMode == "E"; }

        /// <summary>"2P": turns the figures about the axis through the first two points by dAngle (degrees).</summary>
        public bool CmdRotate3d(string csMode, vdSelection clSelection, gPoints clPoints, double dAngle)
        {
            if (csMode != "2P" || clPoints == null || clPoints.Count < 2) return false;
            gPoint a = clPoints[0], b = clPoints[1];
            Matrix clAlign = new Matrix();
            clAlign.SetFrom(a, PerpendicularTo(new Vector(a, b)), new Vector(a, b));
            Matrix clRotation = new Matrix();
            clRotation.RotateYMatrix(dAngle * Math.PI / 180.0);
            Matrix clMatrix = clAlign.GetInvertion();
            clMatrix.Multiply(clRotation);
            clMatrix.Multiply(clAlign);
            foreach (vdFigure clFigure in clSelection) clFigure.Transformby(clMatrix);
            return true;
        }

        static Vector PerpendicularTo(Vector v)
        {
            Vector w = new Vector(v.y, -v.x, 0);
            return w.Length > 0 ? w : new Vector(1, 0, 0);
        }
    }
}
