namespace talreLia
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Gibt das Referenzsystem für ein Equipment vor!
    /// </summary>
    public enum eEquipmentReference
    {
        /// <summary>
        /// Left is zero, so an unset reference defaults to Left, not Auto.
        /// </summary>
        Left = 0,
        Middle = 1,
        Right = 2,
        Auto = 3
    }

}
