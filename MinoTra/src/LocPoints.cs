/*
 * XML shapes for control point lists. ValStruct is a name/value pair written as attributes.
 * LocEntry holds one ValStruct per point attribute plus runtime-only residuals and flags.
 * LocPoints wraps a list of entries with a units entry.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MinoTra
{
    public class ValStruct
    {
        [XmlAttributeAttribute("name")]
        public string Name;
        [XmlAttributeAttribute("value")]
        public string Value;

        public ValStruct() { }
        public ValStruct(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }
    }

    public class LocEntry
    {
        string m_id;
        /// <summary>
        /// Fixed at 12 slots. Both constructors fill one slot per ePointAttributes value in enum
        /// order with an empty value, so that enum may not have more than 12 members, and unused
        /// slots stay null.
        /// </summary>
        ValStruct[] m_pointAttrs = new ValStruct[12];
        double m_restklaffeHoehe = 0.0;
        double m_restklaffeLage = 0.0;
        bool m_useHoehe = true;
        bool m_useLage = true;
        ePointType m_pointType = ePointType.NichtBekannt;


        public LocEntry()
        {
            int num = 0;
            foreach (ePointAttributes attr in Enum.GetValues(typeof(ePointAttributes)))
            {
                m_pointAttrs[num++] = new ValStruct(attr.ToString(), "");
            }
        }

        public LocEntry(string id)
        {
            int num = 0;
            foreach (ePointAttributes attr in Enum.GetValues(typeof(ePointAttributes)))
            {
                m_pointAttrs[num++] = new ValStruct(attr.ToString(), "");
            }
            m_id = id;
        }

        /// <summary>
        /// XmlIgnore keeps residuals, use flags and point type out of the file; only id and
        /// PointAttrs are serialized.
        /// </summary>
        [XmlIgnore]
        public double RestKlaffeHoehe { get { return m_restklaffeHoehe; } set { m_restklaffeHoehe = value; } }
        [XmlIgnore]
        public double RestKlaffeLage { get { return m_restklaffeLage; } set { m_restklaffeLage = value; } }

        [XmlIgnore]
        public bool UseLage { get { return m_useLage; } set { m_useLage = value; } }
        [XmlIgnore]
        public bool UseHoehe { get { return m_useHoehe; } set { m_useHoehe = value; } }

        [XmlIgnore]
        public ePointType Pointtype { get { return m_pointType; } set { m_pointType = value; } }


        [XmlAttributeAttribute("id")]
        public string id { get { return m_id; } set { m_id = value; } }
        public ValStruct[] PointAttrs { get { return m_pointAttrs; } set { m_pointAttrs = value; } }

    }

    // die Struktur entspricht der loc_ben configfile, wird zumindest von diesem Programm nicht ausgewertet
    public class LocPoints
    {
        string m_id;
        List<LocEntry> m_points;
        /// <summary>
        /// Default units text written with every list unless replaced.
        /// </summary>
        ValStruct m_units = new ValStruct("Units", "WGS84, Decimal Degrees, Metric");

        public LocPoints() { m_points = new List<LocEntry>(); }
        public LocPoints(string id) { m_points = new List<LocEntry>(); m_id = id; }

        [XmlAttributeAttribute("id")]
        public string id { get { return m_id; } set { m_id = value; } }

        public List<LocEntry> Points { get { return m_points; } set { m_points = value; } }
        public ValStruct Unitvalue { get { return m_units; } set { m_units = value; } }

    }
}
