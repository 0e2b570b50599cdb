using System;

using obmeno.Util;

namespace obmeno.PaL
{
    /// <summary>
    /// Die Festpunkte einer Baustelle (FixPoints), die der Festpunktdialog zur Auswahl anbietet.
    /// </summary>
    public class CL_obmenoFixAndStakeOutPoints
    {
        public CL_obmenoPointContainer FixPoints { get; set; }

        public CL_obmenoFixAndStakeOutPoints()
        {
            FixPoints = new CL_obmenoPointContainer();
        }
    }

    /// <summary>
    /// Punkte unter einem Schlüssel, XML-serialisierbar wie CL_obmenoCheckPointContainer.
    /// </summary>
    public class CL_obmenoPointContainer
    {
        public SerializableDictionary<Int32, CL_obmenoPoint> PointEntries { get; set; }

        public CL_obmenoPointContainer()
        {
            PointEntries = new SerializableDictionary<Int32, CL_obmenoPoint>();
        }
    }
}
