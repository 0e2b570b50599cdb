namespace aldenor.GEO
{
    /// <summary>
    /// Winkeleinheit. Die Namen eines Einheit teilen sich den Wert, damit == ueber die Schreibweisen hinweg gilt.
    /// </summary>
    public enum eAldenorUnitAngle
    {
        // Altgrad (360)
        Degree = 0,
        Deg = 0,
        DEG = 0,
        Grad = 0,

        // Bogenmass (2 Pi)
        Rad = 1,
        Radian = 1,
        Radiant = 1,
        geu_rad = 1,
        AldenorAngleRad = 1,

        // Neugrad (400)
        Gon = 2,
        AldenorAngleGon = 2,
    }
}
