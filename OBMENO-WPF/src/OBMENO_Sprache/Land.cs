using aldenor.Language;

namespace OBMENO_Sprache
{
    /// <summary>
    /// The language setting of FRM_Sprache: the language code of the texts and the kind of aldenor
    /// language file that goes with it.
    /// </summary>
    public class Land
    {
        public eAldenorLanguage Wieland { get; set; }
        public string Code { get; set; } = FRM_Sprache.Grundsprache;
    }
}
