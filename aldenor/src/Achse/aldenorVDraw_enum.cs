/*
 * Enums for an axis: its orientation, direction, date or value type, version, and whether ticks
 * fall every day, month or year.
 */
namespace aldenor.Achse
{
    public enum eAchsAusrichtung : int
    {
        Vertikal = 1,
        Horizontal = 2,
    }
    /// <summary>
    /// Unlike eAchsAusrichtung, this enum names zero as Unknown, so a field left at its default
    /// reads as Unknown.
    /// </summary>
    public enum eAchsRichtung : int
    {
        Unknown = 0,
        Vertikal = 1,
        Horizontal = 2
    }
    public enum eAchsTyp : int
    {
        Unknown = 0,
        Date = 1,
        Value = 2
    }
    public enum eAchsVersion : int
    {
        VERSION_0 = 0,
        VERSION_1 = 1
    }
    public enum eTicksEvery : int
    {
        Day = 0,
        Month = 1,
        Year = 2
    }


}
