using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;

namespace MinoTra
{
    /// <summary>
    ///  Serializer and Deserializer
    /// </summary>
    public static class LocSerializeTD
    {

        #region Serializing

        /// <summary>
        /// Überprüft anhand der Klassenbeschreibung in den Benutzerklassen ob 
        /// die Serialisierung zulässig ist. 
        /// </summary>
        /// <param name="config">Reference auf das Objekt, das serialisert werden soll</param>
        /// <param name="_out">Das Ziel was für die Ausgabe verwendet werden soll</param>
        public static void SerializeToXML(OBMENO_TD_xml config, string _out)
        {
            StreamWriter sr = null;
            try
            {
                XmlSerializer xS = new XmlSerializer(config.GetType());
                sr = new StreamWriter(_out);
                xS.Serialize(sr, config);
            }
            catch (Exception Any)
            {
                // The exception is logged and passed on to the caller.
                Debug.WriteLine("ERROR Try to serialize loc file: " + Any.Message);
                throw;
            }
            finally
            {
                // The writer is closed even when serialization fails partway.
                if (sr != null) sr.Close();
            }
        }

        /// <summary>
        /// Überprüft anhand der Klassenbeschreibung in den Benutzerklassen ob 
        /// die Serialisierung zulässig ist. 
        /// </summary>
        public static OBMENO_TD_xml DeserializeFromXML(string path)
        {

            // local OBMENO xml object, must not be the member object from Global-Lib

            OBMENO_TD_xml config = null;
            if (File.Exists(path))
            {
                StreamReader sr = null;
                try
                {
                    XmlSerializer xS = new XmlSerializer(typeof(OBMENO_TD_xml));
                    sr = new StreamReader(path);
                    config = (OBMENO_TD_xml)xS.Deserialize(sr);
                }
                catch (Exception Any)
                {
                    Debug.WriteLine("ERROR Try to deserialize loc file: " + Any.Message);
                }
                finally
                {
                    if (sr != null) sr.Close();
                }
            }
            return config;
        }

        #endregion
    }
}
