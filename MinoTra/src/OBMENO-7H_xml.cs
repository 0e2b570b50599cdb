/*
 * Holds the parameter set of a seven-parameter Helmert transformation as an XML-serialisable
 * class, and reads and writes it. Each scalar is a property mapped to an XML attribute, so the
 * attribute names, not the C# names, define the file format. GridPoints is the only list and is
 * written as child elements. LocSerialize7H writes a whole object to a file path with
 * XmlSerializer and reads it back. Transformation.Initialize passes the seven Helmert_* values to
 * Helmert7.InitHelmert7P in the order dX, dY, dZ, RotX, RotY, RotZ, ScaleFactor.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;

namespace MinoTra
{
    /// <summary>
    /// Grid entry stored in GridPoints; XmlSerializer writes each public field as a child element
    /// because no attribute mapping is given.
    /// </summary>
    public struct Point3DUndul
    {
        public double x;
        public double y;
        public double u;
    }

    /// <summary>
    /// Parameter set for the 7-parameter Helmert type; XmlIo recognises it in ".loc" files by the
    /// root element name OBMENO_7H_xml.
    /// </summary>
    public class OBMENO_7H_xml
    {
        private const int MAX_TABLE_DIM = 1;

        private string m_dateTime;
        private double m_squFirstNumericExcentrity;
        private double m_referenceMeridian;
        private double m_scaleMiddleMeridian;
        private double m_semiMajorAxis80;
        private double m_semiMinorAxis80;
        private double m_semiMajorAxisGK;
        private double m_semiMinorAxisGK;
        private int m_zone;
        private double m_helmert_dX;
        private double m_helmert_dY;
        private double m_helmert_dZ;
        private double m_helmert_RotX;
        private double m_helmert_RotY;
        private double m_helmert_RotZ;
        private double m_helmert_ScaleFactor;
        
        private double m_stdAbw;
        private double m_rotation;
        
        private double m_massstab; // für UTM-Lage
        private double m_MerConv; // für UTM-Lage

        private double m_distXmean;
        private double m_distYmean;


        /// <summary>
        /// Initialised inline so a fresh object has an empty list rather than null; XmlSerializer
        /// populates GridPoints with the grid entries it reads.
        /// </summary>
        private List<Point3DUndul> m_GridPoints = new List<Point3DUndul>();

        CultureInfo cultInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor: it creates the object this way and
        /// then sets each property found in the file. Every number starts at zero here, unlike in
        /// the seven-argument constructor.
        /// </summary>
        public OBMENO_7H_xml()
        {
        }

        /// <summary>
        /// Takes the seven Helmert values in their storage order (three translations, three
        /// rotations, scale) and also presets the eccentricity and middle-meridian scale; the axes,
        /// zone, meridian and grid keep their zero or empty values.
        /// </summary>
        public OBMENO_7H_xml(
            double h1,
            double h2,
            double h3,
            double h4,
            double h5,
            double h6,
            double h7
            )
        {
            m_helmert_dX = h1;
            m_helmert_dY = h2;
            m_helmert_dZ = h3;
            m_helmert_RotX = h4;
            m_helmert_RotY = h5;
            m_helmert_RotZ = h6;
            m_helmert_ScaleFactor = h7;

            m_squFirstNumericExcentrity = 0.00672267;
            m_scaleMiddleMeridian = 0.9996;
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
        
        /// <summary>
        /// The XML attribute is named SquareOfFirstNumericExcentrity, not after the property;
        /// renaming either side stops existing files from being read correctly.
        /// </summary>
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

        /// <summary>
        /// Only this type stores a reference meridian; OBMENO_xml stores a zone instead, from
        /// which Transformation.Initialize derives the central meridian.
        /// </summary>
        [XmlAttribute("ReferenceMeridian")]
        public double ReferenceMeridian
        {
            get
            {
                return m_referenceMeridian;
            }
            set
            {
                m_referenceMeridian = value;
            }
        }

        /// <summary>
        /// Serialised as ScaleOfMiddleMeridian; the seven-argument constructor presets it to
        /// 0.9996.
        /// </summary>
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

        /// <summary>
        /// Stored independently of the GK axis pair; nothing in this class derives one pair from
        /// the other or compares major with minor.
        /// </summary>
        [XmlAttribute("SemiMajorAxis80")]
        public double SemiMajorAxis80
        {
            get
            {
                return m_semiMajorAxis80;
            }
            set
            {
                m_semiMajorAxis80 = value;
            }
        }

        [XmlAttribute("SemiMinorAxis80")]
        public double SemiMinorAxis80
        {
            get
            {
                return m_semiMinorAxis80;
            }
            set
            {
                m_semiMinorAxis80 = value;
            }
        }

        [XmlAttribute("SemiMajorAxisGK")]
        public double SemiMajorAxisGK
        {
            get
            {
                return m_semiMajorAxisGK;
            }
            set
            {
                m_semiMajorAxisGK = value;
            }
        }

        [XmlAttribute("SemiMinorAxisGK")]
        public double SemiMinorAxisGK
        {
            get
            {
                return m_semiMinorAxisGK;
            }
            set
            {
                m_semiMinorAxisGK = value;
            }
        }

        // Helmert-Tranformationsparameter

        [XmlAttribute("Helmert_dX")]
        public double Helmert_dX
        {
            get
            {
                return m_helmert_dX;
            }
            set
            {
                m_helmert_dX = value;
            }
        }

        [XmlAttribute("Helmert_dY")]
        public double Helmert_dY
        {
            get
            {
                return m_helmert_dY;
            }
            set
            {
                m_helmert_dY = value;
            }
        }

        [XmlAttribute("Helmert_dZ")]
        public double Helmert_dZ {
            get
            {
                return m_helmert_dZ;
            }
            set
            {
                m_helmert_dZ = value;
            }
        }

        /// <summary>
        /// Passed to Helmert7.InitHelmert7P exactly as stored; this class applies no unit
        /// conversion to the rotations.
        /// </summary>
        [XmlAttribute("Helmert_RotX")]
        public double Helmert_RotX {
            get
            {
                return m_helmert_RotX;
            }
            set
            {
                m_helmert_RotX = value;
            }
        }

        [XmlAttribute("Helmert_RotY")]
        public double Helmert_RotY {
            get
            {
                return m_helmert_RotY;
            }
            set
            {
                m_helmert_RotY = value;
            }
        }

        [XmlAttribute("Helmert_RotZ")]
        public double Helmert_RotZ {
            get
            {
                return m_helmert_RotZ;
            }
            set
            {
                m_helmert_RotZ = value;
            }
        }

        [XmlAttribute("Helmert_ScaleFactor")]
        public double Helmert_ScaleFactor {
            get
            {
                return m_helmert_ScaleFactor;
            }
            set
            {
                m_helmert_ScaleFactor = value;
            }
        }

        /// <summary>
        /// Uses the same attribute name, MassstabProjektion, as OBMENO_xml.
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

        /// <summary>
        /// Backed by m_MerConv; the attribute keeps the German property name MeridianKonvergenz.
        /// </summary>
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

        [XmlAttribute("DistXmean")]
        public double DistXmean
        {
            get
            {
                return m_distXmean;
            }
            set
            {
                m_distXmean = value;
            }
        }

        [XmlAttribute("DistYmean")]
        public double DistYmean
        {
            get
            {
                return m_distYmean;
            }
            set
            {
                m_distYmean = value;
            }
        }


        /// <summary>
        /// Has no XmlAttribute, so XmlSerializer writes it as a GridPoints element with one child
        /// per entry; the setter replaces the whole list, so assigning null makes the getter return
        /// null.
        /// </summary>
        public List<Point3DUndul> GridPoints
        {
            get
            {
                return m_GridPoints;
            }
            set
            {
                m_GridPoints = value;
            }
        }
    }

    public static class LocSerialize7H
    {
        /// <summary>
        /// Creates or overwrites the file at path with the serialised object; StreamWriter writes
        /// UTF-8 by default.
        /// </summary>
        public static void SerializeToXML(OBMENO_7H_xml table, string path)
        {

            // A new XmlSerializer is built on every call; the object passed must be of the type
            // given here, or Serialize throws.
            XmlSerializer xs = new XmlSerializer(typeof(OBMENO_7H_xml));
            TextWriter tr = new StreamWriter(path);
            xs.Serialize(tr, table);
            tr.Close();
        }

        /// <summary>
        /// Throws if the file is missing or its root element does not match OBMENO_7H_xml.
        /// </summary>
        public static OBMENO_7H_xml DeSerializeFromXML(string path)
        {
            OBMENO_7H_xml m_locAll;

            // The root element must be OBMENO_7H_xml, the default root name for this type;
            // XmlIo.helmertType looks for the same name to choose helmert7.
            XmlSerializer xs = new XmlSerializer(typeof(OBMENO_7H_xml));
            TextReader tr = new StreamReader(path);
            m_locAll = (OBMENO_7H_xml)xs.Deserialize(tr);
            tr.Close();

            return m_locAll;
        }


    }
}
