/*
 * Builds the command lists for the OBMENO Basis V1 receiver. Each method returns a new
 * List<ToSendBefehl> in the order the commands are added, and each entry pairs a command text with
 * a WaitTime and sometimes an Antwort text. No state is kept between calls.
 * CL_Receiver_Befehle_Septentrio calls these methods when Receivertyp is OBMENO_Basis_V1, and
 * CL_Receiver_Parser_Basis_V1 reads the reply to the mode query.
 */
using System;
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// OBMENO Basis V1
    /// </summary>
    internal static class CL_ReceiverBefehle_Basis_V1
    {
        #region Konfig
        /// <summary>
        /// Collects the settings queries by copying every command from Receiver_Modus_Auslesen into
        /// a new list. With the shown code this gives one command, the $gpm query.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen()
        {
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            foreach (var item in Receiver_Modus_Auslesen())
	        {
		        Befehle.Add(item);
	        }

            return Befehle;
        }
        #endregion Konfig

        #region Funkmodem
        #region Get
        /// <summary>
        /// Receiver: Modus auslesen (Basis, Rover)
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen()
        {
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            // No Antwort is set for the query. The reply starting with "$R: gpm" is the one
            // CL_Receiver_Parser_Basis_V1 recognises when it sets Position_Mode.
            Befehle.Add(new ToSendBefehl()
            {
                Befehl = "$gpm\r\n",
                WaitTime = 250,
            });
            
            return Befehle;
        }
        #endregion Get

        #region Set
        /// <summary>
        /// Receiver: auf Basis einstellen
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen()
        {
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            // The three commands are added in a fixed order: NMEA output on Stream1, then static
            // PVT mode, then eccf with Current and Boot. Eccf comes last, after both settings.
            Befehle.Add(new ToSendBefehl()
            {
                Befehl = "$sno, Stream1, COM1, GGA+GSA, sec1\r\n",
                Antwort = "$R: sno, Stream1, COM1, GGA+GSA, sec1\r\n  NMEAOutput, Stream1, COM1, GGA+GSA, sec1",
                WaitTime = 500,
            });

            // Same command, Antwort and WaitTime as the single entry of Basis_Position_Ermitteln.
            // A WaitTime of 1000 is the largest used in this class.
            Befehle.Add(new ToSendBefehl()
            {
                Befehl = "$spm, Static, all, Auto\r\n",
                Antwort = "$R: spm, Static, all, Auto\r\n  PVTMode, Static, StandAlone+SBAS+DGPS, auto, off",
                WaitTime = 1000,
            });

            // Eccf gets no Antwort, only a WaitTime of 100.
            Befehle.Add(new ToSendBefehl()
            {
                Befehl = "eccf, Current, Boot\r\n",
                WaitTime = 100,
            });

            return Befehle;
        }
        #endregion Set
        #endregion Funkmodem

        #region Basis
        /// <summary>
        /// Basis: Ermittelt die Positon mit der es Läuft.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Ermitteln()
        {
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            Befehle.Add(new ToSendBefehl()
            {
                Befehl = "$spm, Static, all, Auto\r\n",
                Antwort = "$R: spm, Static, all, Auto\r\n  PVTMode, Static, StandAlone+SBAS+DGPS, auto, off",
                WaitTime = 1000,
            });

            return Befehle;
        }

        /// <summary>
        /// Basis: Position mit Koordinaten setzen.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            // Latitude and Longitude are rounded to 9 decimals; Altitude is not rounded. ToString
            // uses the current culture, so Replace turns a comma decimal separator into a dot.
            // Example under a German culture: 47.1234567891 rounds to 47.123456789, prints as
            // "47,123456789", and goes out as "47.123456789". Antwort stops before the
            // coordinates, so it holds none of the argument values.
            Befehle.Add(new ToSendBefehl()
            {
                Befehl = "sspg, Geodetic1, "
                    + Math.Round(Latitude, 9).ToString().Replace(",", ".") + ", "
                    + Math.Round(Longitude, 9).ToString().Replace(",", ".") + ", "
                    + Altitude.ToString().Replace(",", ".")
                    + ", WGS84\r\n",
                Antwort = "$R: sspg, Geodetic1,",
                WaitTime = 100,
            });

            // Refers to Geodetic1 by name, so it must follow the sspg command that fills that
            // entry. Eccf is again placed after both.
            Befehle.Add(new ToSendBefehl()
            {
                Befehl = "spm, Static, all, Geodetic1\r\n",
                Antwort = "$R: spm, Static, all, Geodetic1\r\n  PVTMode, Static, StandAlone+SBAS+DGPS, Geodetic1",
                WaitTime = 100,
            });

            Befehle.Add(new ToSendBefehl()
            {
                Befehl = "eccf, Current, Boot\r\n",
                WaitTime = 100,
            });

            return Befehle;
        }

        /// <summary>
        /// Resetet die Fixierte Positon als Basis.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Basis()
        {
            // Nicht möglich. Modus kann nur via Tastendruck geändert werden.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();
            // The list is always empty, so a dispatcher that forwards here hands its caller
            // nothing to send.
            return Befehle;
        }

        /// <summary>
        /// Resetet den Receiver als Rover.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Rover()
        {
            // Nicht möglich. Modus kann nur via Tastendruck geändert werden.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();
            // Also always empty, like Reset_Receiver_Basis.
            return Befehle;
        }

        /// <summary>
        /// Restart des Receivers.
        /// </summary>
        internal static List<ToSendBefehl> Restart_Receiver()
        {
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();
            // A single hard-reset command with no Antwort, followed only by a WaitTime of 100.
            Befehle.Add(new ToSendBefehl()
            {
                Befehl = "exeResetReceiver, Hard, none\r\n",
                WaitTime = 100,
            });
            return Befehle;
        }
        #endregion Basis
    }
}
