namespace talreLia
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// DGMs bzw. gem. Zeichenebenen für den 2D-Modus
    /// </summary>
    public enum eDgm
    {
        /// <summary>
        /// 0 = undefinierte DGM-Ebene
        /// </summary>
        None = 0,

        /// <summary>
        /// 1 = Sollebene
        /// </summary>

        Dgm1 = 1,

        /// <summary>
        /// 2 = IstEbene
        /// </summary>
        Dgm2 = 2,
        /// <summary>
        /// 3 = Zudem speziell zu Dgm1 zu parametrisierendes DGM
        /// </summary>
        OwnDgm = 3,

        /// <summary>
        /// 4 = horizontale Zeichenebene
        /// </summary>
        Plane = 4,

        /// <summary>
        /// 5 = Baugrube
        /// </summary>
        Baugrube = 5,

        /// <summary>
        /// 6 = Schüttlageebene
        /// </summary>
        Schuettlage = 6
    }

}
