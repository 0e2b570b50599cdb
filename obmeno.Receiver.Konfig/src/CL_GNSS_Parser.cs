/*
 * Holds the NMEA GGA sentence identifiers for GPS-only, GLONASS-only and combined
 * multi-constellation output.
 */
namespace obmeno.Receiver.Konfig
{
    internal class CL_GNSS_Parser
    {
        #region GNSS-Constellation
        public const string GPS_GGA_Identifier = "$GPGGA";
        public const string GLONASS_GGA_Identifier = "$GLGGA";
        public const string Combine_GGA_Identifier = "$GNGGA";
        #endregion
    }
}
