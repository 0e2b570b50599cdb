using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;

namespace aldenor.VDRAW
{
    /// <summary>Gemerkte Ansicht des aktiven Layouts (Mittelpunkt, Groesse, Blickrichtung), die sich wieder setzen laesst</summary>
    public class CL_VdView
    {
        private readonly gPoint m_clViewCenter;
        private readonly double m_dViewSize;
        private readonly VectorDraw.Geometry.Matrix m_clWorld2ViewMatrix;

        public CL_VdView(vdDocument clVdDocument)
        {
            m_clViewCenter = new gPoint(clVdDocument.ActiveLayOut.ViewCenter);
            m_dViewSize = clVdDocument.ActiveLayOut.ViewSize;
            m_clWorld2ViewMatrix = new VectorDraw.Geometry.Matrix(clVdDocument.ActiveLayOut.World2ViewMatrix);
        }

        // setzt die gemerkte Ansicht in das aktive Layout des Dokuments
        public void SetActiveLayOut(vdDocument clVdDocument)
        {
            clVdDocument.ActiveLayOut.World2ViewMatrix = new VectorDraw.Geometry.Matrix(m_clWorld2ViewMatrix);
            clVdDocument.ActiveLayOut.ViewCenter = new gPoint(m_clViewCenter);
            clVdDocument.ActiveLayOut.ViewSize = m_dViewSize;
        }
    }
}
