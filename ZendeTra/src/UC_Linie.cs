/*
 * Preview control that keeps a line type, weight and colour and paints one horizontal line from
 * them. Aktualisieren replaces all three and invalidates the control, so the next OnPaint redraws
 * using the LinienBreite and Gestrichelt rules.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdObjects;

namespace ZendeTra
{
    /// <summary>
    /// Zeigt eine Linie in Linientyp, Linienstärke und Farbe: durchgezogen, oder gestrichelt bei
    /// einem benannten Linientyp ausser "CONTINUOUS", "BYLAYER" und "BYBLOCK".
    /// </summary>
    public class UC_Linie : UserControl
    {
        vdLineType m_LinienTyp;
        VdConstLineWeight m_LinienStaerke;
        Color m_Farbe = Color.Black;

        public UC_Linie(vdLineType LinienTyp, VdConstLineWeight LinienStaerke)
        {
            Size = new Size(235, 50);
            // Double buffering avoids flicker on each repaint.
            DoubleBuffered = true;
            m_LinienTyp = LinienTyp;
            m_LinienStaerke = LinienStaerke;
        }

        public void Aktualisieren(vdLineType LinienTyp, VdConstLineWeight LinienStaerke, vdColor Farbe)
        {
            m_LinienTyp = LinienTyp;
            m_LinienStaerke = LinienStaerke;
            // Only red, green and blue are taken, so the pen is always opaque.
            m_Farbe = Color.FromArgb(Farbe.Red, Farbe.Green, Farbe.Blue);
            Invalidate();
        }

        /// <summary>
        /// Breite in Pixeln: ein Pixel und eines je 0,25 mm
        /// </summary>
        private int LinienBreite
        {
            // Integer division: 50 gives 1 + 2 = 3 pixels and 30 gives 2; zero or negative weights
            // give 1.
            get { return 1 + (m_LinienStaerke > 0 ? (int)m_LinienStaerke / 25 : 0); }
        }

        private bool Gestrichelt
        {
            get
            {
                if (m_LinienTyp == null || string.IsNullOrEmpty(m_LinienTyp.Name))
                    return false;
                // The comparison ignores case; every other named type gets the same dash pattern,
                // not its own.
                string Name = m_LinienTyp.Name.ToUpperInvariant();
                return Name != "CONTINUOUS" && Name != "BYLAYER" && Name != "BYBLOCK";
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen Stift = new Pen(m_Farbe, LinienBreite))
            {
                if (Gestrichelt)
                    Stift.DashStyle = DashStyle.Dash;
                // Drawn across the vertical middle, 5 pixels in from each side.
                e.Graphics.DrawLine(Stift, 5, Height / 2, Width - 5, Height / 2);
            }
        }
    }
}
