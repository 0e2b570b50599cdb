using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace aldenor.Language
{
    /// <summary>Sprache der Sprachdatei; utf8: Texte in einer UTF-8-Textdatei</summary>
    public enum eAldenorLanguage
    {
        utf8 = 0,
    }

    /// <summary>
    /// Uebersetzungstabelle aus einer Sprachdatei. Format (siehe README): UTF-8-Text, je Zeile "Schluessel=Text";
    /// Leerzeilen und Zeilen, die mit # beginnen, zaehlen nicht; '|' im Text markiert einen Zeilenumbruch
    /// (aldenor.Tools.CL_aldenorString.DefLinesCrLf).
    /// </summary>
    public class CL_aldenorLanguageSettings
    {
        private readonly Dictionary<string, string> m_dictTexte = new Dictionary<string, string>();

        /// <summary>Ersetzt die Tabelle durch die Texte der Datei; fehlt die Datei, bleibt sie leer</summary>
        public void LoadStringsFromFile(string csDateiName, eAldenorLanguage eSprache)
        {
            m_dictTexte.Clear();
            if (!File.Exists(csDateiName)) return;

            foreach (string csZeile in File.ReadAllLines(csDateiName, Encoding.UTF8))
            {
                int nPos = csZeile.IndexOf('=');
                if (csZeile.TrimStart().StartsWith("#") || nPos <= 0) continue;
                m_dictTexte[csZeile.Substring(0, nPos).Trim()] = csZeile.Substring(nPos + 1);
            }
        }

        /// <summary>Text zum Schluessel, csDefault wenn der Schluessel fehlt</summary>
        public string Translate(string csKey, string csDefault)
        {
            string csText;
            return csKey != null && m_dictTexte.TryGetValue(csKey, out csText) ? csText : csDefault;
        }
    }
}
