/*
 * Holds the data for one point of a point transformation. It keeps point numbers and coordinates
 * for the Ursprung and Ziel sides with a weight per axis for each, a result point PntNeu, a
 * Verbesserung point, a UsePnt flag and handles of two drawing circles. The class computes
 * nothing; the members only store these values.
 */
namespace talreLia
{
    using VectorDraw.Professional.vdObjects;

    public class aldenorPointTransform
    {
        internal string m_csPntNoUrsprung;
        internal string m_csPntNoZiel;
        /// <summary>
        /// Every point field is created in the constructor, so the getters never return null.
        /// </summary>
        internal aldenor.GEO.Point3D m_clPntUrsprung = null;
        /// <summary>
        /// Weights are stored per axis as X, Y and Z and default to 1.0.
        /// </summary>
        internal aldenor.GEO.Point3D m_clWeightUrsprung = null;
        internal aldenor.GEO.Point3D m_clWeightZiel = null;
        internal aldenor.GEO.Point3D m_clPntZiel = null;
        internal aldenor.GEO.Point3D m_clPntNeu = null;
        internal aldenor.GEO.Point3D m_clVerbesserung = null;

        /// <summary>
        /// Defaults to true, so each new point is included unless turned off.
        /// </summary>
        internal bool m_bUsePnt = true;

        /// <summary>
        /// Handles of the circles drawn for the Ursprung and Ziel points; null until assigned
        /// through the properties.
        /// </summary>
        internal vdHandle m_VdCircleHndlUr = null;
        internal vdHandle m_VdCircleHndlZiel = null;

        public aldenorPointTransform()
        {
            // Point numbers start empty, not null.
            m_csPntNoUrsprung = string.Empty;
            m_csPntNoZiel = string.Empty;
            m_clPntUrsprung = new aldenor.GEO.Point3D();
            m_clWeightUrsprung = new aldenor.GEO.Point3D(1.0, 1.0, 1.0); // Default Weigth of Point
            m_clWeightZiel = new aldenor.GEO.Point3D(1.0, 1.0, 1.0);                   // Default Weigth of Point
            m_clPntZiel = new aldenor.GEO.Point3D();
            m_clPntNeu = new aldenor.GEO.Point3D();
            m_clVerbesserung = new aldenor.GEO.Point3D();
        }

        public bool UsePnt
        {
            get { return m_bUsePnt; }
            set { m_bUsePnt = value; }
        }
        public string PntNoUrsprung
        {
            get { return m_csPntNoUrsprung; }
            set { m_csPntNoUrsprung = value; }
        }
        public string PntNoZiel
        {
            get { return m_csPntNoZiel; }
            set { m_csPntNoZiel = value; }
        }

        /// <summary>
        /// These point properties have no setters, so callers change the coordinates on the
        /// returned objects.
        /// </summary>
        public aldenor.GEO.Point3D PntUrsprung
        {
            get { return m_clPntUrsprung; }
        }

        public aldenor.GEO.Point3D PntZiel
        {
            get { return m_clPntZiel; }
        }

        public aldenor.GEO.Point3D PntNeu
        {
            get { return m_clPntNeu; }
        }
        public aldenor.GEO.Point3D Verbesserung
        {
            get { return m_clVerbesserung; }
        }
        public vdHandle VdCircleHndlUr
        {
            get { return m_VdCircleHndlUr; }
            set { m_VdCircleHndlUr = value; }
        }
        public vdHandle VdCircleHndlZiel
        {
            get { return m_VdCircleHndlZiel; }
            set { m_VdCircleHndlZiel = value; }
        }

    }
}
