/*
 * Works out the transformation type of a parameter file from its extension and, for .loc and .utm,
 * from the first matching start element read with a forward-only XmlReader. Only element names and
 * attributes are inspected; nothing is deserialised here.
 */
using System.Linq;
using System.IO;
using System.Xml;

namespace MinoTra
{
    public static class XmlIo
    {
        /// <summary>
        /// Determine the eLocType from the file extension of the path
        /// </summary>
        /// <param name="path">string</param>
        /// <returns></returns>
        public static eLocType DetermineLocType(string path)
        {
            string extension = Path.GetExtension(path);

            // The extension match is exact and case-sensitive, so .LOC or an unknown extension
            // gives none.
            switch (extension)
            {
                case ".loc_trans":
                    return eLocType.transGK;

                case ".loc":
                    return helmertType(path);

                case ".utm":
                    return UtmType(path);

                default:
                    return eLocType.none;
            }
        }

        public static eLocType UtmType(string path)
        {
            // This default is returned if no OBMENO_xml element appears before the end of the
            // file.
            eLocType locType = eLocType.utmWithoutZone;
            string scale = "1";

            using (XmlReader reader = XmlReader.Create(path))
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        switch (reader.Name)
                        {
                            case "OBMENO_xml":

                                string zoneOut = "false";
                                try
                                {
                                    zoneOut = reader.GetAttribute("ShowZone");
                                }
                                catch
                                { }

                                // local system
                                try
                                {
                                    // GetAttribute returns null when the attribute is absent;
                                    // null, or any text other than exactly "1" (such as "1.0" or
                                    // "0"), selects local.
                                    scale = reader.GetAttribute("MassstabProjektion");
                                }
                                catch { }

                                if (scale != "1")
                                    return eLocType.local;

                                // Likewise, only the exact text "false" means no zone; a missing
                                // ShowZone attribute gives null and therefore utmWithZone.
                                locType = zoneOut == "false" ? eLocType.utmWithoutZone : eLocType.utmWithZone;
                                return locType;
                        }
                    }
                }
            }

            return locType;
        }

        public static eLocType helmertType(string path)
        {
            // Returned when neither root name occurs; an OBMENO_xml root also yields helmert4.
            eLocType locType = eLocType.helmert4;

            using (XmlReader reader = XmlReader.Create(path))
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        switch (reader.Name)
                        {
                            case "OBMENO_xml":
                                return eLocType.helmert4;

                            case "OBMENO_7H_xml":
                                return eLocType.helmert7;
                        }
                    }
                }
            }

            return locType;
        }
    }
}
