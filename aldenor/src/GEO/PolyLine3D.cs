using System.Collections.Generic;

namespace aldenor.GEO
{
    /// <summary>Polylinie aus Point3D, offen oder geschlossen</summary>
    public class PolyLine3D : List<Point3D>
    {
        public bool Closed { get; set; }

        /// <summary>
        /// Der Stuetzpunkt, der clPkt in der Ebene am naechsten liegt (null bei leerer Polylinie). Liegt clPkt im
        /// toten Winkel an einer Ecke, wo kein Lot eine Strecke trifft, ist er der naechste Punkt der Polylinie.
        /// </summary>
        public Point3D PunktImTotenWinkel(Point3D clPkt)
        {
            Point3D clNaechster = null;
            foreach (Point3D clStuetzPkt in this)
                if (clNaechster == null || clStuetzPkt.Distance2D(clPkt) < clNaechster.Distance2D(clPkt))
                    clNaechster = clStuetzPkt;
            return clNaechster == null ? null : new Point3D(clNaechster);
        }
    }

    /// <summary>Polylinie mit ihren Zeichenattributen Breite, Layer und Farbe</summary>
    public class PolyLine3D_X : PolyLine3D
    {
        public double Width { get; set; }
        public string Layer { get; set; }
        public CL_aldenorColor aldenorColor { get; set; } = new CL_aldenorColor();

        public PolyLine3D_X() { }
        public PolyLine3D_X(PolyLine3D clPolyLine)
        {
            foreach (Point3D clPkt in clPolyLine) Add(new Point3D(clPkt));
            Closed = clPolyLine.Closed;
        }
    }

    /// <summary>Polylinie mit Attributen (wird wie PolyLine3D gezeichnet)</summary>
    public class PolyLineAttr : PolyLine3D
    {
    }
}
