using aldenor.DGM;
using VectorDraw.Professional.vdObjects;

namespace aldenor.DGM_VD
{
    /// <summary>
    /// Geländemodell, das zu einer VectorDraw-Zeichnung gehört. Ein hier gebautes Modell ist nicht
    /// dynamisch: es hat keine eigene dynamische Darstellung, deren Transparenz umzuschalten wäre.
    /// </summary>
    public class CL_aldenorDGM_VDRAW : CL_aldenorDGM
    {
        internal vdDocument m_vdDocument;
        internal byte m_nDynDGM_CurrentAlphaBlending = 255;

        public CL_aldenorDGM_VDRAW(CL_aldenorDGM_App clApp, vdDocument vdDocument)
            : base(clApp)
        {
            m_vdDocument = vdDocument;
        }

        /// <summary>
        /// Teilnetze gehören zur selben Zeichnung.
        /// </summary>
        protected override CL_aldenorDGM NeuesDGM()
        {
            return new CL_aldenorDGM_VDRAW(m_clApp, m_vdDocument);
        }

        public byte DynDGM_CurrentAlphaBlending
        {
            get { return m_nDynDGM_CurrentAlphaBlending; }
            set { m_nDynDGM_CurrentAlphaBlending = value; }
        }

        public byte DynDGM_ReducedAlphaBlending
        {
            get { return 100; }
        }

        public byte DynDGM_DefaultAlphaBlending
        {
            get { return 255; }
        }

        /// <summary>
        /// Zeichnet die dynamische Darstellung neu; ein nicht dynamisches Modell hat keine, es wird
        /// nur die Zeichnung aufgefrischt.
        /// </summary>
        public void DynDGM_Draw(bool bRedraw)
        {
            if (bRedraw && m_vdDocument != null)
                m_vdDocument.Redraw(true);
        }
    }
}
