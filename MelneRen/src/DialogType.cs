namespace MelneRen
{
    /// <summary>
    /// Art des Dialogs Transfer: Datei laden, speichern, exportieren oder importieren.
    /// </summary>
    public enum DialogType
    {
        Laden,
        Speichern,
        Export,
        Import
    }
}
