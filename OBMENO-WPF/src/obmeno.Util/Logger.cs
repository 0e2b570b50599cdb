using System;
using System.IO;

namespace obmeno.Util
{
    /// <summary>
    /// Schreibt Meldungen mit Zeitstempel in die Logdatei der obmeno-Programme. Ein Fehler beim
    /// Schreiben wird verschluckt, damit das Loggen nie den Aufrufer stört.
    /// </summary>
    public static class Logger
    {
        private const string csLogDatei = @"C:\obmeno-pilot-data\Log\obmeno-Log.txt";

        private static readonly object m_Sperre = new object();

        public static void writeToLogFile(string csText)
        {
            lock (m_Sperre)
            {
                try
                {
                    string csOrdner = Path.GetDirectoryName(csLogDatei);
                    if (!string.IsNullOrEmpty(csOrdner))
                        Directory.CreateDirectory(csOrdner);

                    File.AppendAllText(csLogDatei, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "  " + csText + "\r\n");
                }
                catch
                {
                }
            }
        }
    }
}
