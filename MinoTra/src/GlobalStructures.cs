/*
 * Shared plain types: a two-double point, and enums for datum, angle notation, hemisphere and
 * transformation kind; Transformation and XmlIo choose their code paths by eLocType.
 */
namespace MinoTra
{
    public struct PointDouble
    {
        public double X;
        public double Y;
    }

    public enum eDatum
    {
        WGS84,
        None
    }

    public enum eAngleFormat
    {
        decimalDegree,
        degreeMinutes,
        degreeMinutesSeconds
    }

    public enum eHemisphere
    {
        north,
        south
    }

    public enum eLocType
    {
        utmWithZone,
        utmWithoutZone,
        local,
        transGK,
        helmert4,
        helmert7,
        none
    };
}
