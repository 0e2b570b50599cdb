/*
 * XML-serialisable parameter table for the UTM, local and four-parameter Helmert types; its
 * scalars are attributes, and table holds a list of LocPoints as child elements.
 * Transformation.Initialize reads Zone, SquFirstNumericExcentrity, SemiMajorAxis and
 * ScaleMiddleMeridian to set up the Utm projection, and for helmert4 it also reads Helmert_X0, Y0,
 * A and O. On reload, XmlIo.UtmType picks utmWithZone, utmWithoutZone or local from the raw text
 * of the ShowZone and MassstabProjektion attributes, so those values decide the transformation
 * type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;

namespace MinoTra
{
    public class OBMENO_xml
    {

        private const int MAX_TABLE_DIM = 1;

        private string m_dateTime;
        private int m_zone;
        private double m_squFirstNumericExcentrity;
        private double m_scaleMiddleMeridian;
        private double m_semiMajorAxis;
        private double m_helmert_A;
        private double m_helmert_O;
        private double m_helmert_X0;
        private double m_helmert_Y0;
        private double m_helmert_Massstab;
        private double m_helmert_Vtranslation;
        private double m_stdAbw;
        private double m_rotation;
        private double m_massstab; // für UTM-Lage
        private double m_MerConv; // für UTM-Lage

        private double m_cog_x; // für UTM-Design Transformations Tabelle
        private double m_cog_y; // für UTM-Design Transformations Tabelle
        private double m_e1; // scaling in x direction
        private double m_e2; // scaling in y direction
        
        

        private bool m_showZone;

        /// <summary>
        /// Initialised inline so table is not null on a fresh object; the one-argument constructor
        /// adds its LocPoints as the first entry.
        /// </summary>
        private List<LocPoints> m_locAll = new List<LocPoints>();

        CultureInfo cultInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// XmlSerializer needs this constructor; every number, Zone and ShowZone start at their
        /// default values.
        /// </summary>
        public OBMENO_xml()
        {
        }

        public OBMENO_xml(LocPoints lps)
        {
            m_locAll.Add(lps);
        }

        [XmlAttribute("DateTime")]
        public string DateTime
        {
            get
            {
                return m_dateTime;
            }
            set
            {
                m_dateTime = value;
            }
        }

        /// <summary>
        /// Transformation.Initialize derives the central meridian as (Zone - 30) * 6 - 3 degrees,
        /// so zone 32 gives 9 degrees. For utmWithZone, Zone * 1,000,000 is also added to local X,
        /// and LocalToWGS84 removes it again.
        /// </summary>
        [XmlAttribute("Zone")]
        public int Zone
        {
            get
            {
                return m_zone;
            }
            set
            {
                m_zone = value;
            }
        }

        [XmlAttribute("SquareOfFirstNumericExcentrity")]
        public double SquFirstNumericExcentrity
        {
            get
            {
                return m_squFirstNumericExcentrity;
            }
            set
            {
                m_squFirstNumericExcentrity = value;
            }
        }

        [XmlAttribute("ScaleOfMiddleMeridian")]
        public double ScaleMiddleMeridian
        {
            get
            {
                return m_scaleMiddleMeridian;
            }
            set
            {
                m_scaleMiddleMeridian = value;
            }
        }

        [XmlAttribute("SemiMajorAxis")]
        public double SemiMajorAxis
        {
            get
            {
                return m_semiMajorAxis;
            }
            set
            {
                m_semiMajorAxis = value;
            }
        }

        /// <summary>
        /// Helmert_A, Helmert_O, Helmert_X0 and Helmert_Y0 go to Helmert4.Init in the order (X0,
        /// Y0, A, O), and only when the type is helmert4.
        /// </summary>
        [XmlAttribute("Helmert_A")]
        public double Helmert_A
        {
            get
            {
                return m_helmert_A;
            }
            set
            {
                m_helmert_A = value;
            }
        }

        [XmlAttribute("Helmert_O")]
        public double Helmert_O
        {
            get
            {
                return m_helmert_O;
            }
            set
            {
                m_helmert_O = value;
            }
        }

        [XmlAttribute("Helmert_X0")]
        public double Helmert_X0
        {
            get
            {
                return m_helmert_X0;
            }
            set
            {
                m_helmert_X0 = value;
            }
        }

        [XmlAttribute("Helmert_Y0")]
        public double Helmert_Y0
        {
            get
            {
                return m_helmert_Y0;
            }
            set
            {
                m_helmert_Y0 = value;
            }
        }

        [XmlAttribute("Helmert_Massstab")]
        public double Helmert_Massstab
        {
            get
            {
                return m_helmert_Massstab;
            }
            set
            {
                m_helmert_Massstab = value;
            }
        }

        /// <summary>
        /// Utm.ConvertToLocal divides both projected coordinates by this value, so it must be
        /// nonzero for UTM and local points. XmlSerializer writes the value 1 as "1", which
        /// XmlIo.UtmType reads as plain UTM; any other text selects the local type.
        /// </summary>
        [XmlAttribute("MassstabProjektion")]
        public double MassstabProjektion
        {
            get
            {
                return m_massstab;
            }
            set
            {
                m_massstab = value;
            }
        }

        /// <summary>
        /// LocalToWGS84 adds this to the altitude for every type it handles through
        /// ReverseTransformation.
        /// </summary>
        [XmlAttribute("Vtranslation")]
        public double Vtranslation
        {
            get
            {
                return m_helmert_Vtranslation;
            }
            set
            {
                m_helmert_Vtranslation = value;
            }
        }

        [XmlAttribute("StdAbweichung")]
        public double StdAbweichung
        {
            get
            {
                return m_stdAbw;
            }
            set
            {
                m_stdAbw = value;
            }
        }

        [XmlAttribute("Rotation")]
        public double Rotation
        {
            get
            {
                return m_rotation;
            }
            set
            {
                m_rotation = value;
            }
        }

        [XmlAttribute("MeridianKonvergenz")]
        public double MeridianKonvergenz
        {
            get
            {
                return m_MerConv;
            }
            set
            {
                m_MerConv = value;
            }
        }

        /// <summary>
        /// XmlSerializer writes this as "true" or "false"; XmlIo.UtmType treats only the text
        /// "false" as utmWithoutZone, so true gives utmWithZone.
        /// </summary>
        [XmlAttribute("ShowZone")]
        public bool ShowZone
        {
            get
            {
                return m_showZone;
            }
            set
            {
                m_showZone = value;
            }
        }

        [XmlAttribute("COG_X")]
        public double COG_X
        {
            get
            {
                return m_cog_x;
            }
            set
            {
                m_cog_x = value;
            }
        }

        [XmlAttribute("COG_Y")]
        public double COG_Y
        {
            get
            {
                return m_cog_y;
            }
            set
            {
                m_cog_y = value;
            }
        }

        [XmlAttribute("E1")]
        public double E1
        {
            get
            {
                return m_e1;
            }
            set
            {
                m_e1 = value;
            }
        }

        [XmlAttribute("E2")]
        public double E2
        {
            get
            {
                return m_e2;
            }
            set
            {
                m_e2 = value;
            }
        }

        
        /// <summary>
        /// The lowercase property name becomes the XML element name table, so renaming it changes
        /// the file format.
        /// </summary>
        public List<LocPoints> table
        {
            get
            {
                return m_locAll;
            }
            set
            {
                m_locAll = value;
            }
        }
    }
}
