/*
 * Wraps a System.Drawing.Color for XML: SysColor is skipped by the serializer, and ARGB stores the
 * colour as one integer through ToArgb and FromArgb.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace aldenor.GEO
{
    /// <summary>Systemfarbe, in XML als ARGB-Wert gespeichert</summary>
    public class CL_aldenorColor
    {
        public CL_aldenorColor() { }
        public CL_aldenorColor(Color clColor) { SysColor = clColor; }

        [XmlIgnore]
        public Color SysColor { get; set; }

        public int ARGB
        {
            get { return SysColor.ToArgb(); }
            set { SysColor = Color.FromArgb(value); }
        }
    }
}
