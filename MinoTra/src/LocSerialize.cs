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
    public static class LocSerialize
    {

        #region Serializing

        /// <summary>
        /// Überprüft anhand der Klassenbeschreibung in den Benutzerklassen ob 
        /// die Serialisierung zulässig ist. 
        /// </summary>
        /// <param name="config">Reference auf das Objekt, das serialisert werden soll</param>
        /// <param name="_out">Das Ziel was für die Ausgabe verwendet werden soll</param>
        public static void SerializeToXML(OBMENO_xml config, string _out)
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
                // The error is logged and passed on so the caller knows the save failed.
                Debug.WriteLine("ERROR Try to serialize loc file: " + Any.Message);
                throw;
            }
            finally
            {
                // Closing in finally releases the file handle even when Serialize throws.
                if (sr != null) sr.Close();
            }
        }

        /// <summary>
        /// Überprüft anhand der Klassenbeschreibung in den Benutzerklassen ob 
        /// die Serialisierung zulässig ist. 
        /// </summary>
        public static OBMENO_xml DeserializeFromXML(string path)
        {

            // local OBMENO xml object, must not be the member object from Global-Lib

            OBMENO_xml config = null;
            // Any existence check can race with a delete; a later open failure is then caught
            // below.
            if (File.Exists(path))
            {
                StreamReader sr = null;
                try
                {
                    XmlSerializer xS = new XmlSerializer(typeof(OBMENO_xml));
                    sr = new StreamReader(path);
                    config = (OBMENO_xml)xS.Deserialize(sr);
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
