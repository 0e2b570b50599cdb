namespace MelneRen
{
    /// <summary>
    /// Laufwerksart, die dem Dialog Transfer übergeben wird (im Namensraum MelneRen, damit sie
    /// nicht mit System.IO.DriveType kollidiert).
    /// </summary>
    public enum DriveType
    {
        normal
    }
}
