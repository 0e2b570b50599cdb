using System;
using System.IO;
using System.Xml.Serialization;

namespace obmeno.Util
{
    /// <summary>
    /// Liest und schreibt ein Objekt als XML-Datei mit dem XmlSerializer.
    /// </summary>
    public static class Cl_XmlSerDeser<T>
    {
        /// <summary>
        /// Gibt das gelesene Objekt zurück, oder default(T), wenn die Datei fehlt oder nicht lesbar ist.
        /// </summary>
        public static T DeserializeXMLFile(string csDatei)
        {
            try
            {
                using (StreamReader clReader = new StreamReader(csDatei))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(clReader);
                }
            }
            catch (Exception ex)
            {
                Logger.writeToLogFile("Cl_XmlSerDeser: " + csDatei + " nicht lesbar: " + ex.Message);
                return default(T);
            }
        }

        /// <summary>
        /// Schreibt das Objekt in die Datei (eine vorhandene wird ersetzt); false, wenn das nicht gelingt.
        /// </summary>
        public static bool SerializeXmlFile(string csDatei, T Objekt)
        {
            try
            {
                using (StreamWriter clWriter = new StreamWriter(csDatei, false))
                {
                    new XmlSerializer(typeof(T)).Serialize(clWriter, Objekt);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.writeToLogFile("Cl_XmlSerDeser: " + csDatei + " nicht schreibbar: " + ex.Message);
                return false;
            }
        }
    }
}
