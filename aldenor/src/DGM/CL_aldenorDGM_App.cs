namespace aldenor.DGM
{
    /// <summary>
    /// Anwendung, der ein Geländemodell gehört; das Modell merkt sie sich und gibt sie an seine
    /// Teilnetze weiter.
    /// </summary>
    public class CL_aldenorDGM_App
    {
    }
}
