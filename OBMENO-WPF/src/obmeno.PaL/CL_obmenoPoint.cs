using aldenor.GEO;
using VectorDraw.Professional.vdObjects;

namespace obmeno.PaL
{
    /// <summary>
    /// Ein Punkt des Plans (Fest-, Absteck- oder gemessener Punkt): Koordinaten und Attribute.
    /// Öffentliche Eigenschaften, damit der XmlSerializer (CheckPoints.xml) und die Bindungen der
    /// Punktliste sie lesen.
    /// </summary>
    public class CL_obmenoPoint
    {
        public CL_obmenoPointAttributes Attributes { get; set; }

        public Point3D obmenoPoint { get; set; }

        public CL_obmenoPoint()
        {
            Attributes = new CL_obmenoPointAttributes();
            obmenoPoint = new Point3D();
        }

        /// <summary>
        /// Kopie mit eigenen Attributen und eigenem Punkt; der Handle zeigt weiter auf dasselbe
        /// Zeichnungsobjekt.
        /// </summary>
        public CL_obmenoPoint Clone()
        {
            CL_obmenoPoint clKopie = new CL_obmenoPoint();
            clKopie.Attributes.Code = Attributes.Code;
            clKopie.Attributes.PointNo = Attributes.PointNo;
            clKopie.Attributes.VdrawHandle = Attributes.VdrawHandle;
            clKopie.obmenoPoint = new Point3D(obmenoPoint);
            return clKopie;
        }
    }

    /// <summary>
    /// Attribute eines Punktes: Punktcode (z.B. "Reference" für einen Festpunkt), Punktnummer und
    /// der Handle des Objekts in der Zeichnung.
    /// </summary>
    public class CL_obmenoPointAttributes
    {
        public string Code { get; set; }

        public string PointNo { get; set; }

        public vdHandle VdrawHandle { get; set; }

        public CL_obmenoPointAttributes()
        {
            Code = string.Empty;
            PointNo = string.Empty;
        }
    }
}
