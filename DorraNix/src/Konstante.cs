/*
 * Fixed settings: a loopback send address and port, the parameter XML path and the log directory.
 */
namespace DorraNix
{
    /// <summary>
    /// Konstanten
    /// </summary>
    public static class Konstante
    {
        public const int SendePort = 2707;
        public const string SendeServer = "127.0.0.1";
        public const string ParameterDatei = @"C:\obmeno-pilot-data\OBMENO-Korrekturdaten\KorrekturdatenParameter.xml";
        /// <summary>
        /// Ends with a backslash because Util appends bare file names to it.
        /// </summary>
        public const string LoggenPfad = @"C:\obmeno-pilot-data\OBMENO-Korrekturdaten\Log\";
    }
}
