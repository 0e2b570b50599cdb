/*
 * Draws a WinForms button entirely by hand. OnPaint fills an outline path from UmrissErstellen,
 * then draws the background image, a centred image, wrapped centred text and the border on top of
 * it. OnMouseDown and OnMouseUp set a pressed flag, and OnPaint uses it to pick the Active*
 * values, though the disabled look always wins over the pressed look. Ecke adds either a 90° arc
 * or a single point for each corner, going clockwise, and CloseFigure then joins them with
 * straight edges.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OBMENO_Controls
{
    /// <summary>
    /// The corners that CustomButton rounds; each corner is a bit.
    /// </summary>
    [Flags]
    public enum Corners
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        AllRounded = TopLeft | TopRight | BottomLeft | BottomRight
    }

    /// <summary>
    /// Touch button of the OBMENO screens: rounded corners (RoundCorners, CornerRadius) with a
    /// border, and while it is pressed the Active* look (colour, text, image, background image) where
    /// one is given. Disabled it shows DisabledBackColor and DisabledTextColor, and with
    /// DisableImage no image. MarkerColor frames it while it has the focus.
    /// </summary>
    public class CustomButton : Button
    {
        /// <summary>
        /// Set by OnMouseDown and cleared by OnMouseUp; OnPaint only honours it while Enabled is
        /// true.
        /// </summary>
        private bool m_bGedrueckt = false;

        public Color ActiveBackColor { get; set; } = Color.FromArgb(255, 204, 0);
        public Image ActiveBackgroundImage { get; set; }
        /// <summary>
        /// Any negative value means no separate image while pressed, and ImageIndex is used
        /// instead.
        /// </summary>
        public int ActiveImageIndex { get; set; } = -1;
        /// <summary>
        /// Left empty, the normal Text is shown while pressed as well.
        /// </summary>
        public string ActiveText { get; set; } = string.Empty;
        public Color BorderColor { get; set; } = Color.Black;
        public int CornerRadius { get; set; } = 20;
        public Color DisabledBackColor { get; set; } = Color.LightGray;
        public Color DisabledTextColor { get; set; } = Color.White;
        public bool DisableImage { get; set; }
        public Color MarkerColor { get; set; } = Color.Red;
        public Corners RoundCorners { get; set; } = Corners.AllRounded;
        public bool Translate { get; set; }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            m_bGedrueckt = true;
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            m_bGedrueckt = false;
            base.OnMouseUp(mevent);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            // Clearing with the parent's colour makes the pixels outside the rounded corners match
            // whatever is behind the button.
            g.Clear(Parent == null ? BackColor : Parent.BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            bool bAktiv = m_bGedrueckt && Enabled;
            using (GraphicsPath Umriss = UmrissErstellen())
            {
                // Enabled is tested first, so a disabled button keeps DisabledBackColor even if
                // the pressed flag is still set.
                using (SolidBrush Fuellung = new SolidBrush(!Enabled ? DisabledBackColor : bAktiv ? ActiveBackColor : BackColor))
                    g.FillPath(Fuellung, Umriss);
                Image Hintergrund = bAktiv && ActiveBackgroundImage != null ? ActiveBackgroundImage : BackgroundImage;
                if (Hintergrund != null)
                    g.DrawImage(Hintergrund, ClientRectangle);
                Image Bild = Image;
                int nIndex = bAktiv && ActiveImageIndex >= 0 ? ActiveImageIndex : ImageIndex;
                // An index outside the ImageList leaves the Image property in use; e.g.
                // ActiveImageIndex 3 with only 2 images draws Image.
                if (ImageList != null && nIndex >= 0 && nIndex < ImageList.Images.Count)
                    Bild = ImageList.Images[nIndex];
                // A disabled button hides its image only when DisableImage is set.
                if (Bild != null && (Enabled || !DisableImage))
                    g.DrawImage(Bild, (Width - Bild.Width) / 2, (Height - Bild.Height) / 2, Bild.Width, Bild.Height);
                TextRenderer.DrawText(g, bAktiv && !string.IsNullOrEmpty(ActiveText) ? ActiveText : Text, Font, ClientRectangle,
                    Enabled ? ForeColor : DisabledTextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
                // While the button has focus, a 3-pixel pen in MarkerColor replaces the 1-pixel
                // border.
                using (Pen Rand = new Pen(Focused ? MarkerColor : BorderColor, Focused ? 3 : 1))
                    g.DrawPath(Rand, Umriss);
            }
        }

        private GraphicsPath UmrissErstellen()
        {
            GraphicsPath Umriss = new GraphicsPath();
            // d is the diameter of each corner arc, capped so two arcs fit inside the shorter side
            // and kept at least 1; e.g. CornerRadius 20 on a 100x30 button gives min(40, 28) = 28.
            int d = Math.Max(1, Math.Min(2 * CornerRadius, Math.Min(Width, Height) - 2));
            // The right and bottom edges sit one pixel inside the last column and row, so the
            // border pen is not cut off.
            int r = Width - 2, u = Height - 2;
            // The start angles 180, 270, 0 and 90 in this order let each arc sweep 90° clockwise
            // and end where the next edge begins.
            Ecke(Umriss, Corners.TopLeft, 1, 1, d, 180);
            Ecke(Umriss, Corners.TopRight, r - d, 1, d, 270);
            Ecke(Umriss, Corners.BottomRight, r - d, u - d, d, 0);
            Ecke(Umriss, Corners.BottomLeft, 1, u - d, d, 90);
            Umriss.CloseFigure();
            return Umriss;
        }

        private void Ecke(GraphicsPath Umriss, Corners Welche, int x, int y, int d, float fStart)
        {
            // Each Welche is a single flag, so this tests whether that corner's bit is set in
            // RoundCorners.
            if ((RoundCorners & Welche) == Welche)
                Umriss.AddArc(x, y, d, d, fStart, 90);
            else
            {
                // A square corner: the corner point of the d-square that lies on the outside.
                int xEcke = fStart == 180 || fStart == 90 ? x : x + d;
                // For top-left (180) the point is (x, y); for bottom-right (0) it is (x + d, y +
                // d).
                int yEcke = fStart == 180 || fStart == 270 ? y : y + d;
                // A zero-length line adds only the corner point, so the path runs straight into
                // and out of a square corner.
                Umriss.AddLine(xEcke, yEcke, xEcke, yEcke);
            }
        }
    }
}
