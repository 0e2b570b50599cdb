// Stand-in for the VectorDraw CAD component (namespace VectorDraw.Professional.vdFigures): the figures that the
// drawing code creates, holding their geometry; Transformby moves their points for real.
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.ExtendedObjects;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdFigures
{
    /// <summary>
    /// Transformby in this stub maps each stored point through the matrix, but vdRect, vdCircle,
    /// vdInsert and vdViewport store only one point each. Their sizes, rotations, scales and
    /// normals do not change when they are transformed, unlike VectorDraw, which transforms the
    /// whole figure.
    /// </summary>
    public class vdLine : vdFigure
    {
        public gPoint StartPoint { get; set; } = new gPoint();
        public gPoint EndPoint { get; set; } = new gPoint();

        public vdLine() { }
        public vdLine(vdDocument clDocument) { SetUnRegisterDocument(clDocument); setDocumentDefaults(); }
        public vdLine(vdDocument clDocument, gPoint clStart, gPoint clEnd) : this(clDocument) { StartPoint = new gPoint(clStart); EndPoint = new gPoint(clEnd); }

        internal override List<gPoint> EdgePoints() { return new List<gPoint> { StartPoint, EndPoint }; }

        /// <summary>
        /// Points where this line, extended (VdIntExtendThis), crosses the edges of the other figure in plan;
        /// Z is taken along this line. True when there is at least one.
        /// </summary>
        public bool IntersectWith(vdFigure clOther, VdConstInters eMode, gPoints clPoints)
        {
            List<gPoint> liEdge = clOther.EdgePoints();
            double dX = EndPoint.x - StartPoint.x, dY = EndPoint.y - StartPoint.y;
            int nFound = clPoints.Count;
            for (int i = 0; i + 1 < liEdge.Count; i++)
            {
                gPoint a = liEdge[i], b = liEdge[i + 1];
                double dEX = b.x - a.x, dEY = b.y - a.y;
                double dDen = dX * dEY - dY * dEX;
                if (dDen == 0.0) continue;
                double t = ((a.x - StartPoint.x) * dEY - (a.y - StartPoint.y) * dEX) / dDen;
                double u = ((a.x - StartPoint.x) * dY - (a.y - StartPoint.y) * dX) / dDen;
                if (u < 0.0 || u > 1.0) continue;
                gPoint p = new gPoint(StartPoint.x + t * dX, StartPoint.y + t * dY, StartPoint.z + t * (EndPoint.z - StartPoint.z));
                if (!clPoints.Exists(q => q.Distance3D(p) < 1e-9)) clPoints.Add(p);
            }
            return clPoints.Count > nFound;
        }

        public override void Transformby(Matrix clMatrix)
        {
            StartPoint = clMatrix.Transform(StartPoint);
            EndPoint = clMatrix.Transform(EndPoint);
        }
    }

    /// <summary>Rectangle from the insertion point (lower left), turned by dRotation (radians) about it.</summary>
    public class vdRect : vdFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Width { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }

        public vdRect() { }
        public vdRect(vdDocument clDocument, gPoint clInsertion, double dWidth, double dHeight, double dRotation)
        {
            SetUnRegisterDocument(clDocument); setDocumentDefaults();
            InsertionPoint = new gPoint(clInsertion); Width = dWidth; Height = dHeight; Rotation = dRotation;
        }

        internal override List<gPoint> EdgePoints()
        {
            double c = Math.Cos(Rotation), s = Math.Sin(Rotation);
            List<gPoint> liPoints = new List<gPoint>();
            foreach (double[] d in new[] { new[] { 0, 0.0 }, new[] { Width, 0.0 }, new[] { Width, Height }, new[] { 0, Height }, new[] { 0, 0.0 } })
                liPoints.Add(new gPoint(InsertionPoint.x + d[0] * c - d[1] * s, InsertionPoint.y + d[0] * s + d[1] * c, InsertionPoint.z));
            return liPoints;
        }

        /// <summary>
        /// Only the insertion point moves in this stub; Width, Height and Rotation stay as they
        /// are. In VectorDraw, a turning or scaling matrix also turns or scales the rectangle.
        /// </summary>
        public override void Transformby(Matrix clMatrix) { InsertionPoint = clMatrix.Transform(InsertionPoint); }
    }

    /// <summary>A line through BasePoint in Direction, endless both ways.</summary>
    public class vdInfinityLine : vdFigure
    {
        public gPoint BasePoint { get; set; } = new gPoint();
        public Vector Direction { get; set; } = new Vector(1, 0, 0);

        public vdInfinityLine() { }
        public vdInfinityLine(gPoint clBase, Vector clDirection) { BasePoint = new gPoint(clBase); Direction = clDirection; }

        public override void Transformby(Matrix clMatrix)
        {
            gPoint clTip = clMatrix.Transform(new gPoint(BasePoint.x + Direction.x, BasePoint.y + Direction.y, BasePoint.z + Direction.z));
            BasePoint = clMatrix.Transform(BasePoint);
            Direction = new Vector(BasePoint, clTip);
        }
    }

    public class vdPolyline : vdFigure
    {
        private List<Vertex> m_liVertex = new List<Vertex>();
        public List<Vertex> VertexList { get { return m_liVertex; } }

        internal override List<gPoint> EdgePoints()
        {
            List<gPoint> liPoints = new List<gPoint>(m_liVertex);
            if (Flag == VdConstPlineFlag.vdPLINE_CLOSED && liPoints.Count > 0) liPoints.Add(liPoints[0]);
            return liPoints;
        }

        public override vdFigure Clone()
        {
            vdPolyline clCopy = (vdPolyline)base.Clone();
            clCopy.m_liVertex = new List<Vertex>(m_liVertex);
            return clCopy;
        }
        public VdConstPlineFlag Flag { get; set; }
        public VdConstSplineFlag SPlineFlag { get; set; }

        public void AppendVertex(Vertex clVertex) { VertexList.Add(clVertex); }

        public override void Transformby(Matrix clMatrix)
        {
            for (int i = 0; i < VertexList.Count; i++) VertexList[i] = new Vertex(clMatrix.Transform(VertexList[i]));
        }
    }

    /// <summary>A window of a layout onto the model, with its own frozen layers and section clips.</summary>
    public class vdViewport : vdFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Width { get; set; } = 100.0;
        public double Height { get; set; } = 100.0;
        public vdLayerNames FrozenLayerList { get; } = new vdLayerNames();
        public VectorDraw.Professional.Actions.vdSectionClips Sections { get; } = new VectorDraw.Professional.Actions.vdSectionClips();

        public Box BoundingBox
        {
            get
            {
                Box clBox = new Box();
                clBox.UpperLeft.SetValue(Center.x - Width / 2, Center.y + Height / 2, Center.z);
                clBox.LowerRight.SetValue(Center.x + Width / 2, Center.y - Height / 2, Center.z);
                return clBox;
            }
        }

        /// <summary>
        /// Does nothing in this stub, unlike VectorDraw, which fits the viewport's view to the
        /// extents of what it shows.
        /// </summary>
        public void ZoomExtents() { }

        public override void Transformby(Matrix clMatrix) { Center = clMatrix.Transform(Center); }
    }

    /// <summary>Names of layers (frozen in a viewport).</summary>
    public class vdLayerNames : vdArray<string>
    {
        public void Add(object clLayer) { AddItem(clLayer is vdLayer ? ((vdLayer)clLayer).Name : (string)clLayer); }
        public override bool RemoveItem(string csName) { return m_liItems.RemoveAll(cs => string.Equals(cs, csName, StringComparison.OrdinalIgnoreCase)) > 0; }
    }

    public class vdCircle : vdFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Radius { get; set; }
        /// <summary>Normal of the plane the circle lies in.</summary>
        public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);

        /// <summary>
        /// Only the centre moves in this stub; Radius and ExtrusionVector stay as they are. In
        /// VectorDraw, a scaling or turning matrix also changes the circle's size and plane.
        /// </summary>
        public override void Transformby(Matrix clMatrix) { Center = clMatrix.Transform(Center); }
    }

    /// <summary>A reference to a block, placed, scaled and turned.</summary>
    public class vdInsert : vdFigure
    {
        public vdBlock Block { get; set; }
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Rotation { get; set; }
        public double Xscale { get; set; } = 1.0;
        public double Yscale { get; set; } = 1.0;
        public double Zscale { get; set; } = 1.0;
        public vdAttribs Attributes { get; private set; } = new vdAttribs();

        /// <summary>One attribute per attribute definition of the block, with its default text.</summary>
        public void CreateDefaultAttributes()
        {
            Attributes = new vdAttribs();
            if (Block == null) return;
            foreach (vdFigure clFigure in Block.Entities)
            {
                vdAttribDef clDef = clFigure as vdAttribDef;
                if (clDef != null) Attributes.AddItem(new vdAttrib { TagString = clDef.TagString, ValueString = clDef.ValueString });
            }
        }

        /// <summary>
        /// Only the insertion point moves in this stub; Rotation and the three scales stay as they
        /// are. In VectorDraw, a turning or scaling matrix also changes them.
        /// </summary>
        public override void Transformby(Matrix clMatrix) { InsertionPoint = clMatrix.Transform(InsertionPoint); }

        /// <summary>Copies of the block's figures, scaled, turned (Rotation, radians, about Z) and moved to the insertion point.</summary>
        public vdEntities Explode()
        {
            Matrix clMatrix = new Matrix();
            clMatrix[0, 0] = Xscale; clMatrix[1, 1] = Yscale; clMatrix[2, 2] = Zscale;
            clMatrix.RotateZMatrix(Rotation);
            clMatrix.TranslateMatrix(InsertionPoint.x, InsertionPoint.y, InsertionPoint.z);
            vdEntities clEntities = new vdEntities();
            if (Block == null) return clEntities;
            foreach (vdFigure clFigure in Block.Entities)
            {
                if (clFigure is vdAttribDef) continue;
                vdFigure clCopy = clFigure.Clone();
                clCopy.SetUnRegisterDocument(m_vdDocument);
                clCopy.Transformby(clMatrix);
                clEntities.AddItem(clCopy);
            }
            return clEntities;
        }
    }

    /// <summary>A mesh of vertices and faces (4 vertex indices each, 1-based, the 4th repeats the 3rd for a triangle).</summary>
    public class vdPolyface : vdFigure
    {
        private gPoints m_clVertex = new gPoints();
        public gPoints VertexList { get { return m_clVertex; } }
        public List<int> FaceList { get; private set; } = new List<int>();

        public override vdFigure Clone()
        {
            vdPolyface clCopy = (vdPolyface)base.Clone();
            clCopy.m_clVertex = new gPoints();
            clCopy.m_clVertex.AddRange(m_clVertex);
            clCopy.FaceList = new List<int>(FaceList);
            return clCopy;
        }

        /// <summary>Sphere of nStacks rings by nSlices meridians around the centre.</summary>
        public void CreateSphere(gPoint clCenter, double dRadius, int nSlices, int nStacks)
        {
            VertexList.RemoveAll(); FaceList.Clear();
            for (int i = 0; i <= nStacks; i++)
            {
                double dPhi = Math.PI * i / nStacks;
                for (int j = 0; j < nSlices; j++)
                {
                    double dTheta = 2.0 * Math.PI * j / nSlices;
                    VertexList.Add(new gPoint(clCenter.x + dRadius * Math.Sin(dPhi) * Math.Cos(dTheta),
                                              clCenter.y + dRadius * Math.Sin(dPhi) * Math.Sin(dTheta),
                                              clCenter.z + dRadius * Math.Cos(dPhi)));
                }
            }
            for (int i = 0; i < nStacks; i++)
                for (int j = 0; j < nSlices; j++)
                {
                    int a = i * nSlices + j + 1, b = i * nSlices + (j + 1) % nSlices + 1;
                    FaceList.AddRange(new[] { a, b, b + nSlices, a + nSlices });
                }
        }

        /// <summary>Box with one corner at the reference point, turned by dRotation (radians) about Z there.</summary>
        public void CreateBox(gPoint clRefPoint, double dLength, double dWidth, double dHeight, double dRotation)
        {
            VertexList.RemoveAll(); FaceList.Clear();
            double c = Math.Cos(dRotation), s = Math.Sin(dRotation);
            for (int k = 0; k < 2; k++)
                foreach (double[] d in new[] { new[] { 0, 0.0 }, new[] { dLength, 0.0 }, new[] { dLength, dWidth }, new[] { 0, dWidth } })
                    VertexList.Add(new gPoint(clRefPoint.x + d[0] * c - d[1] * s, clRefPoint.y + d[0] * s + d[1] * c, clRefPoint.z + k * dHeight));
            FaceList.AddRange(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 1, 2, 6, 5, 2, 3, 7, 6, 3, 4, 8, 7, 4, 1, 5, 8 });
        }

        public override void Transformby(Matrix clMatrix)
        {
            for (int i = 0; i < VertexList.Count; i++) VertexList[i] = clMatrix.Transform(VertexList[i]);
        }
    }
}
