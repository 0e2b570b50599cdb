using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using aldenor.Tools;

namespace OBMENO_Sprache
{
    /// <summary>
    /// Texts of a program part in the language of Code. They come from the plain file
    /// "Sprache_&lt;DLLName&gt;.txt" beside this assembly (UTF-8): a line "[en-US]" starts the texts of that
    /// language code, each line below it is "Schluessel=Text", '|' in a text is a line break (as in the
    /// aldenor language files), and lines starting with '#' are comments. A key that the code's section lacks is taken from "[de-DE]".
    /// </summary>
    public class FRM_Sprache
    {
        public const string Grundsprache = "de-DE";
        private const string csNichtUebersetzen = "nichtuebersetzen";
        private string m_csDLLName = string.Empty;
        private Dictionary<string, Dictionary<string, string>> m_dictTexte = new Dictionary<string, Dictionary<string, string>>();
        private Land m_aktuellesLand = new Land();

        public FRM_Sprache()
        {
        }

        /// <summary>
        /// Name of the text file's part; setting it reads "Sprache_&lt;DLLName&gt;.txt". Without that file
        /// every text keeps its default.
        /// </summary>
        public string DLLName
        {
            get { return m_csDLLName; }
            set
            {
                m_csDLLName = value;
                TexteLesen();
            }
        }

        public string Code
        {
            get { return m_aktuellesLand.Code; }
            set { m_aktuellesLand.Code = value; }
        }

        public Land aktuellesLand
        {
            get { return m_aktuellesLand; }
        }

        /// <summary>
        /// The key itself when no text is found.
        /// </summary>
        public string UebersetzeText(string Schluessel)
        {
            return UebersetzeText(Schluessel, Schluessel);
        }

        public string UebersetzeText(string Schluessel, string Vorgabe)
        {
            string csText;
            if (TextSuchen(Code, Schluessel, out csText) || TextSuchen(Grundsprache, Schluessel, out csText))
                return csText;
            return Vorgabe;
        }

        /// <summary>
        /// VorText + the text of Schluessel (or VorgabeFormat) with {0} filled by Wert + NachText.
        /// </summary>
        public string UebersetzeText(string VorText, string Schluessel, string NachText, string VorgabeFormat, string Wert)
        {
            return VorText + string.Format(UebersetzeText(Schluessel, VorgabeFormat), Wert) + NachText;
        }

        public void UebersetzeObjekt(Control Objekt)
        {
            UebersetzeObjekt(string.Empty, Objekt);
        }

        /// <summary>
        /// Sets the Text of the control and of all controls inside it from the key Praefix + Name. A
        /// control whose Tag is "nichtuebersetzen" is left as it is, with its children; a control
        /// without a text keeps its own.
        /// </summary>
        public void UebersetzeObjekt(string Praefix, Control Objekt)
        {
            if (csNichtUebersetzen.Equals(Objekt.Tag))
                return;
            Objekt.Text = UebersetzeText(Praefix + Objekt.Name, Objekt.Text);
            foreach (Control Kind in Objekt.Controls)
                UebersetzeObjekt(Praefix, Kind);
        }

        private bool TextSuchen(string csCode, string Schluessel, out string csText)
        {
            csText = null;
            Dictionary<string, string> dictSprache;
            return csCode != null && m_dictTexte.TryGetValue(csCode, out dictSprache) && dictSprache.TryGetValue(Schluessel, out csText);
        }

        private void TexteLesen()
        {
            m_dictTexte.Clear();
            // CodeBase, not Location: a shadow-copied assembly is not beside its files.
            string csDatei = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "Sprache_" + m_csDLLName + ".txt");
            if (!File.Exists(csDatei))
                return;
            Dictionary<string, string> dictSprache = null;
            foreach (string csZeile in File.ReadAllLines(csDatei, Encoding.UTF8))
            {
                string csInhalt = csZeile.Trim();
                if (csInhalt.StartsWith("[") && csInhalt.EndsWith("]"))
                {
                    string csCode = csInhalt.Substring(1, csInhalt.Length - 2);
                    if (!m_dictTexte.TryGetValue(csCode, out dictSprache))
                        m_dictTexte.Add(csCode, dictSprache = new Dictionary<string, string>());
                }
                else if (dictSprache != null && !csInhalt.StartsWith("#") && csInhalt.IndexOf('=') > 0)
                {
                    int nGleich = csInhalt.IndexOf('=');
                    dictSprache[csInhalt.Substring(0, nGleich).Trim()] = CL_aldenorString.DefLinesCrLf(csInhalt.Substring(nGleich + 1).Trim());
                }
            }
        }
    }
}
