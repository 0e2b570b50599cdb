/*
 * Plain value types and enums for shared data records: point types, point attribute keys,
 * geographic and local coordinate triples, angle formats and plane parameters, with no behavior of
 * their own.
 */
namespace MinoTra
{
    public enum ePointType
    {
        Festpunkt, Passpunkt, NichtBekannt
    }

    /// <summary>
    /// place for more diverse point Attributes
    /// </summary>

    public enum ePointAttributes
    {
        /// <summary>
        /// Members get implicit values from 0 in declaration order, so inserting or reordering a
        /// member renumbers every member after it.
        /// </summary>
        Lat, Lon, Ellipsoid_Elv, Geoid_Separation, Local_X, Local_Y, Local_Z, HRMS, VRMS,
        Use_Horizontal, Use_Vertical,
        Description

    }

    /// <summary>
    /// Being a struct, it is copied on assignment and when passed by value.
    /// </summary>
    public struct sWGS84
    {
        public double Latitude;
        public double Longitude;
        public double Altitude;
    }
    public struct sLocal
    {
        public double X;
        public double Y;
        public double Z;
    }

    /// <summary>
    /// Only seconds is a double, so any fractional part sits in the last component.
    /// </summary>
    public struct sAngleDegMinSec
    {
        public int degree;
        public int minutes;
        public double seconds;
    }

    public struct sAngleDegMin
    {
        public int degree;
        public double minutes;
    }

    /// <summary>
    /// The three formats are independent fields, and nothing here keeps them consistent with each
    /// other.
    /// </summary>
    public struct sAngle
    {
        public double DecimalDegree;
        public sAngleDegMin DegreeMinutes;
        public sAngleDegMinSec DegreeMinutesSeconds;
    }

    public struct sPlaneParameter
    {
        public double COG_X;
        public double COG_Y;
        public double E1;
        public double E2;
    }

    public enum vendor
    {
        carlson,xyz, none
    }

}
