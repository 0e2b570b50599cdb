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
    public class vdLine : vdFigure
    {
        public gPoint StartPoint { get; set; } = new gPoint();
        public gPoint EndPoint { get; set; } = new gPoint();

        public vdLine() { }
        public vdLine(vdDocument clDocument) { SetUnRegisterDocument(clDocument); setDocumentDefaults(); }

        public override void Transformby(Matrix clMatrix)
        {
            StartPoint = clMatrix.Transform(StartPoint);
            EndPoint = clMatrix.Transform(EndPoint);
        }
    }

    public class vdPolyline : vdFigure
    {
        public List<Vertex> VertexList { get; } = new List<Vertex>();
        public VdConstPlineFlag Flag { get; set; }
        public VdConstSplineFlag SPlineFlag { get; set; }

        public void AppendVertex(Vertex clVertex) { VertexList.Add(clVertex); }

        public override void Transformby(Matrix clMatrix)
        {
            for (int i = 0; i < VertexList.Count; i++) VertexList[i] = new Vertex(clMatrix.Transform(VertexList[i]));
        }
    }

    public class vdCircle : vdFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Radius { get; set; }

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

        public override void Transformby(Matrix clMatrix) { InsertionPoint = clMatrix.Transform(InsertionPoint); }
    }

    /// <summary>A mesh of vertices and faces (4 vertex indices each, 1-based, the 4th repeats the 3rd for a triangle).</summary>
    public class vdPolyface : vdFigure
    {
        public gPoints VertexList { get; } = new gPoints();
        public List<int> FaceList { get; } = new List<int>();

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
