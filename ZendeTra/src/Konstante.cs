using System.Drawing;

namespace ZendeTra
{
    /// <summary>
    /// Konstanten
    /// </summary>
    public static class Konstante
    {
        /// <summary>
        /// Hintergrund der ausgewählten Zeile (das Orange der aktiven Buttons)
        /// </summary>
        public static readonly Color FarbeListAktiv = Color.FromArgb(255, 204, 0);
        /// <summary>
        /// Hintergrund der übrigen Zeilen (der Hintergrund des Formulars)
        /// </summary>
        public static readonly Color FarbeListInaktiv = Color.FromArgb(235, 235, 236);
    }
}
