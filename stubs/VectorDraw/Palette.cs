// Stand-in for the VectorDraw CAD component (namespace VDrawBaseControl): the document's colour palette.
using System.Drawing;
using VectorDraw.Professional.vdObjects;

namespace VDrawBaseControl
{
    /// <summary>
    /// 256 palette colours: 1 red, 2 yellow, 3 green, 4 cyan, 5 blue, 6 magenta, 7 white, 8 dark grey, 9 light grey,
    /// every other index a grey whose level is the index.
    /// </summary>
    public class vdPalette
    {
        private static readonly Color[] s_aclStandard =
        {
            Color.Black, Color.FromArgb(255, 0, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 0),
            Color.FromArgb(0, 255, 255), Color.FromArgb(0, 0, 255), Color.FromArgb(255, 0, 255),
            Color.FromArgb(255, 255, 255), Color.FromArgb(128, 128, 128), Color.FromArgb(192, 192, 192),
        };

        public static Color StandardColor(int nIndex)
        {
            if (nIndex >= 0 && nIndex < s_aclStandard.Length) return s_aclStandard[nIndex];
            int n = nIndex & 255;
            return Color.FromArgb(n, n, n);
        }

        public vdColor this[int nIndex]
        {
            get { vdColor clColor = new vdColor(); clColor.ColorIndex = (short)nIndex; return clColor; }
        }
    }
}
