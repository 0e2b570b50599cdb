/*
 * Converts text to and from Base64 via UTF-8 bytes, and appends timestamped lines to log files in
 * Konstante.LoggenPfad. The two converters are inverses: text encoded by pwdKodieren comes back
 * unchanged from pwdDekodieren. Each failure in them is rethrown as a plain Exception that carries
 * the message of the original.
 */
using System;
using System.IO;
using System.Text;

namespace DorraNix
{
    class Util
    {
        /// <summary>
        /// Converiet String nach Base64-Format
        /// </summary>
        /// <param name="data">Rohe Daten</param>
        /// <returns>Kodierte Base64-String</returns>
        public static string pwdKodieren(string data)
        {

            try
            {
                // Null data throws here and is wrapped by the catch below.
                byte[] encodedBytes = new byte[data.Length];
                encodedBytes = Encoding.UTF8.GetBytes(data);
                // Example: "ab" gives the bytes 0x61 0x62, which encode to "YWI=".
                string returnValue = Convert.ToBase64String(encodedBytes);
                return returnValue;
            }
            catch (Exception ex)
            {
                // Only the message text of the original exception is kept, appended with no
                // separator.
                throw new Exception("Fehler bei Passwort Kodierung" + ex.Message);
            }
        }
        /// <summary>
        /// Dekodiert String in Base64-Format
        /// </summary>
        /// <param name="data">String in Base64-Format</param>
        /// <returns>Dekodierter String nach UTF8</returns>
        public static string pwdDekodieren(string data)
        {
            try
            {
                UTF8Encoding encoder = new UTF8Encoding();
                Decoder utf8Decode = encoder.GetDecoder();


                // Input that is not valid Base64 throws FormatException, which ends up wrapped by
                // the catch below.
                byte[] todecode_byte = Convert.FromBase64String(data);
                // The character count is taken first so the buffer is sized exactly; "YWI=" gives
                // 2 bytes and 2 chars, "ab".
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                char[] decoded_char = new char[charCount];
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
                string result = new String(decoded_char);
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception("Fehler bei Passwort De-Kodierung" + ex.Message);
            }
        }
        /// <summary>
        /// Logt Meldungen im Log-Verzeichnis
        /// </summary>
        /// <param name="LogZeile">die Zeile für die Datei im Log-Verzeichnis</param>
        public static void LoggerRover(string LogZeile)
        {
            try
            {
                // Writes date, time, " : " and the text, ended by CRLF. AppendAllText creates the
                // file if it is missing, but not the directory. Every exception is discarded, so a
                // failed write never reaches the caller.
                System.IO.File.AppendAllText(Konstante.LoggenPfad + "korrRover.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString() + " : " + LogZeile + "\r\n");
            }
            catch
            { }
        }
        public static void LoggerNTRIP(string LogZeile)
        {
            try
            {
                // Same pattern as LoggerRover, except that two spaces separate the time from the
                // text.
                System.IO.File.AppendAllText(Konstante.LoggenPfad + "korrNTRIP.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString() + "  " + LogZeile + "\r\n");
            }
            catch
            { }
        }
        public static void LoggerGGA(string LogZeile)
        {
            try
            {
                System.IO.File.AppendAllText(Konstante.LoggenPfad + "korrGGA.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString() + "  " + LogZeile + "\r\n");
            }
            catch
            { }
        }
        public static void LoggerTest(string LogZeile)
        {
            // There is no try block here, so IO errors such as a missing log directory propagate
            // to the caller.
            System.IO.File.AppendAllText(Konstante.LoggenPfad + "TestLog.txt", System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString() + "  " + LogZeile + "\r\n");
        }
    }
}
