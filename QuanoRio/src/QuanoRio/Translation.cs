/*
 * Holds process-wide language state. SetLanguage records the language and its culture code through
 * the language form, then loads strings from a resource file beside the executing assembly.
 * Translate looks up keys among those strings.
 */
using Util;
using aldenor.Language;

namespace QuanoRio
{
  internal class Translation
  {
    internal static CL_aldenorLanguageSettings m_cl_gltcLanguageSettings = new CL_aldenorLanguageSettings();
    public static eAldenorLanguage m_eAldenorLanguage = default(eAldenorLanguage);
    public static string m_csLanguage = "de-DE";
   
    internal static void SetLanguage(eAldenorLanguage eLanguage)
    {
      OBMENO_Sprache.FRM_Sprache frmSprache = new OBMENO_Sprache.FRM_Sprache();
      frmSprache.aktuellesLand.Wieland = eLanguage;
      m_eAldenorLanguage = frmSprache.aktuellesLand.Wieland;
      m_csLanguage = frmSprache.aktuellesLand.Code;
      m_cl_gltcLanguageSettings.LoadStringsFromFile(System.IO.Path.Combine(
        System.IO.Path.GetDirectoryName(
          System.Reflection.Assembly.GetExecutingAssembly().Location),
          "aldenorOBMENO_Resources_LocTabu.gxres"),
        eLanguage);
    }

    /// <summary>
    /// Asks for Key with the default "Fehler"; when that default comes back, the caller's Value is
    /// returned instead.
    /// </summary>
    internal static string Translate(string Key, string Value)
    {
      string ret = m_cl_gltcLanguageSettings.Translate(Key, "Fehler");
      return ret == "Fehler" ? Value : ret;
    }
  }
}
