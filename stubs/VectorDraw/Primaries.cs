// Stand-in for the VectorDraw CAD component (namespace VectorDraw.Professional.vdPrimaries): the base of every
// object of a document (handle, document, deleted flag, extended data) and of every figure (layer, pen, fill).
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Professional.vdPrimaries
{
    public class vdPrimary
    {
        internal vdDocument m_vdDocument;
        private bool m_bDeleted;

        public vdHandle Handle { get; set; }
        public vdDocument Document { get { return m_vdDocument; } }

        public virtual bool Deleted
        {
            get { return m_bDeleted; }
            set { m_bDeleted = value; }
        }

        /// <summary>Extended data: named values the application attaches to the object.</summary>
        public vdXProperties XProperties { get; } = new vdXProperties();

        /// <summary>Ties the object to the document without registering it; it gets its handle when it is added.</summary>
        public void SetUnRegisterDocument(vdDocument clDocument) { m_vdDocument = clDocument; }

        public virtual void setDocumentDefaults() { }

        public virtual void Update() { }
        public virtual void Invalidate() { }
    }

    public class vdFigure : vdPrimary
    {
        public enum VisibilityEnum { visVisible = 0, Visible = 0, visInVisible = 1, Invisible = 1 }
        public enum TransparencyMethodEnum { ApplyOpacity, IntensityMethod, vdAlpha, PenAlphaBlending }

        public vdLayer Layer { get; set; }
        public vdColor PenColor { get; set; } = new vdColor();
        public double PenWidth { get; set; }
        public vdLineType LineType { get; set; }
        public VectorDraw.Professional.Constants.VdConstLineWeight LineWeight { get; set; }
        public double LineTypeScale { get; set; } = 1.0;
        public vdHatchProperties HatchProperties { get; set; }
        public VisibilityEnum visibility { get; set; }
        public TransparencyMethodEnum TransparencyMethod { get; set; }
        public bool HighLight { get; set; }

        /// <summary>Layer and pen from the document's active settings.</summary>
        public override void setDocumentDefaults()
        {
            if (m_vdDocument == null) return;
            Layer = m_vdDocument.ActiveLayer;
            PenColor = new vdColor(m_vdDocument.ActivePenColor);
        }

        /// <summary>Moves every point of the figure through the matrix.</summary>
        public virtual void Transformby(Matrix clMatrix) { }

        /// <summary>Copy with its own geometry, not registered (no handle).</summary>
        public virtual vdFigure Clone()
        {
            vdFigure clCopy = (vdFigure)MemberwiseClone();
            clCopy.Handle = null;
            clCopy.PenColor = new vdColor(PenColor);
            clCopy.Transformby(new Matrix());
            return clCopy;
        }

        /// <summary>Corner points of the figure's straight edges in order (for intersections).</summary>
        internal virtual List<gPoint> EdgePoints() { return new List<gPoint>(); }
    }
}
