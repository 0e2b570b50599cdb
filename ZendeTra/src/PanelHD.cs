/*
 * A panel that makes both its scrollbars visible from construction.
 */
using System.Windows.Forms;

namespace ZendeTra
{
    class PanelHD : Panel
    {
        public PanelHD()
        {
            this.AdjustFormScrollbars(true);
        }

        /// <summary>
        /// Marked new, this hides rather than overrides the base method, so calls made through a
        /// Panel reference skip it.
        /// </summary>
        public new void AdjustFormScrollbars(bool displayScrollbars)
        {
            this.VerticalScroll.Visible = true;
            this.HorizontalScroll.Visible = true;
        }
    }
}
