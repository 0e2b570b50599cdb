namespace aldenor.VDRAW
{
    /// <summary>
    /// Values start at 1, so a default 0 matches no named position.
    /// </summary>
    public enum aldenorVDraw_MTEXT_POS : int
    {
        LINKS = 1,
        RECHTS = 2,
        /// <summary>
        /// LINKS, RECHTS and ZENTRIERT carry no above or below prefix, while the U and O variants
        /// place the text below or above the anchor.
        /// </summary>
        ZENTRIERT = 3,

        /// <summary>
        /// untern
        /// </summary>
        ULINKS = 4,
        /// <summary>
        /// untern
        /// </summary>
        URECHTS = 5,
        /// <summary>
        /// untern
        /// </summary>
        UZENTRIERT = 6,
        /// <summary>
        /// oberhalb
        /// </summary>
        OLINKS = 7,
        /// <summary>
        /// oberhalb
        /// </summary>
        ORECHTS = 8,

        /// <summary>
        /// oberhalb
        /// </summary>
        OZENTRIERT = 9,
        /// <summary>
        /// vertikal zentriert
        /// </summary>
        MITTIG =10,
    }
}
