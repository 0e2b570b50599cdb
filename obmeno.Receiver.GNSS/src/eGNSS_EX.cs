/*
 * Names the sentence type whose watchdog expired in a GNSS_Ex event.
 */
namespace obmeno.Receiver.GNSS
{
    public enum eGNSS_EX { GGA = 0, GST = 1, GSV = 2, GSA = 3, GMP = 4};
}
