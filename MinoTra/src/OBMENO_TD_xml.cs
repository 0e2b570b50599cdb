/*
 * Stores the parameters of the translation-only variant as XML attributes: a timestamp, a vertical
 * offset and a standard deviation.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;


namespace MinoTra
{
    public class OBMENO_TD_xml
    {

        private string m_dateTime;
        private double m_stdAbw;
        private double m_vTranslation = 0;

        CultureInfo cultInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// Stamps the current local time using the current culture, so the month abbreviation
        /// depends on that culture. When XmlSerializer loads a file it calls this constructor first
        /// and then replaces the stamp with the file's DateTime attribute, if the file has one.
        /// </summary>
        public OBMENO_TD_xml()
        {
            m_dateTime = System.DateTime.Now.ToString("dd MMM yyyy HH:mm:ss");
        }

        public OBMENO_TD_xml(double vTrans)
            : this()
        {
            m_vTranslation = vTrans;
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

        [XmlAttribute("Vtranslation")]
        public double Vtranslation
        {
            get
            {
                return m_vTranslation;
            }
            set
            {
                m_vTranslation = value;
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
    }
}
