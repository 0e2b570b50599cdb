using System;
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// Für die Receiver mit sbf Protokoll.
    /// 
    /// Version 1
    /// </summary>
    
    static internal class CL_ReceiverBefehle_Basis_V2
    {
        /// <summary>
        /// Liefert die Liste mit Befehlen aus, die zum Auslesen aller Receiver-Einstellungen benötigt werden.
        /// Kann z.B. für die Auslesung beim Verbindungsaufbau benutzt werden.
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Einstellungen_Auslesen()
        {
            // einstellung der Empfänger ist bei dieser Version gesichert, muss nicht ausgelesen werden.

            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            // Reading all settings consists only of the mode query, because the other settings are
            // fixed for this receiver version.
            foreach (ToSendBefehl b in Receiver_Modus_Auslesen())
            {
                _sb.Add(b);
            }

            return _sb;
        }

        /// <summary>
        /// Liest den gesetzten Receiver-Modus aus
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Modus_Auslesen()
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();


            // The reply to this query is what Parser_Modus interprets.
            _sb.Add(new ToSendBefehl
            {
                Befehl = "$gpm\r\n",
                WaitTime = 250
            });

            return _sb;
        }

        /// <summary>
        /// Setzt den Receiver in den Basis-Modus 
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Modus_Basis_Einstellen()
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            //NMEA Ausgabe am COM2. GGA- und GSA-Sätze mit der Datenrate von 1s.
            _sb.Add(new ToSendBefehl
            {
                Befehl = "$sno, Stream1, COM2, GGA+GSA, sec1\r\n",
                Antwort = "$R: sno, Stream1, COM2, GGA+GSA, sec1\r\n  NMEAOutput, Stream1, COM2, GGA+GSA, sec1",
                WaitTime = 500
            });

            //SPM-Mode-Feste-Position-Mode-Static-Boot-Erstausgabe-Mode.
            _sb.Add(new ToSendBefehl
            {
                Befehl = "$spm, Static, all, Auto\r\n",
                Antwort = "$R: spm, Static, all, Auto\r\n  PVTMode, Static, StandAlone+SBAS, auto",
                WaitTime = 1000
            });

            // Saves the current configuration as boot configuration, so it must come after the
            // mode commands it is meant to keep.
            _sb.Add(new ToSendBefehl
            {
                Befehl = "eccf, Current, Boot\r\n",
                WaitTime = 100
            });

            return _sb;
        }

        /// <summary>
        /// Ermittelt die Basis-Position 
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Basis_Position_Ermitteln()
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            // Static with Auto lets the receiver determine its own position instead of using a
            // fixed one.
            _sb.Add(new ToSendBefehl
            {
                Befehl = "$spm, Static, all, Auto\r\n",
                Antwort = "$R: spm, Static, all, Auto\r\n  PVTMode, Static, StandAlone+SBAS, auto",
                WaitTime = 1000
            });

            return _sb;
        }

        /// <summary>
        /// Setzt die Basis-Position 
        /// </summary>
        /// <param name="Latitude"></param>
        /// <param name="Longitude"></param>
        /// <param name="Altitude"></param>
        /// <returns></returns>
        static internal List<ToSendBefehl> Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            // Latitude and longitude are rounded to 9 decimals; commas from a German culture are
            // replaced by points, e.g. 48,1234567891 becomes "48.123456789". Altitude is not
            // rounded.
            _sb.Add(new ToSendBefehl
            {
                Befehl = @"sspg, Geodetic1, " + Math.Round(Latitude, 9).ToString().Replace(",", ".")
                + ", " + Math.Round(Longitude, 9).ToString().Replace(",", ".")
                + ", " + Altitude.ToString().Replace(",", ".") + ", WGS84" + "\r\n",
                Antwort = "$R: sspg, Geodetic1,",
                WaitTime = 100
            });


            // Switches the base to the fixed position just set as Geodetic1, so it must follow the
            // sspg command.
            _sb.Add(new ToSendBefehl
            {
                Befehl = "spm, Static, all, Geodetic1\r\n",
                Antwort = "$R: spm, Static, all, Geodetic1\r\n  PVTMode, Static, StandAlone+SBAS, Geodetic1",
                WaitTime = 100
            });

            // Stores the position and mode permanently, hence it comes last.
            _sb.Add(new ToSendBefehl
            {
                Befehl = "eccf, Current, Boot\r\n",
                WaitTime = 100
            });

            return _sb;
        }



        /// <summary>
        /// Set Receiver in Rover-Modus (SW version 1.2.A0 bzw 1.5.0)
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Rover_setzten()
        {

            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            _sb.Add(new ToSendBefehl
            {
                Befehl = "spm, Rover, StandAlone+SBAS+DGPS, Auto\r\n",
                Antwort = "$R: spm, Rover, StandAlone+SBAS+DGPS, Auto\r\n  PVTMode, Rover, StandAlone+SBAS+DGPS, auto, off",
                WaitTime = 1000
            });

            return _sb;
        }


        /// <summary>
        /// Set Receiver in Rover-Modus: Funkmodem
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Rover_setzten_Funktmodem(eReceiverOutputRate Rate, int Kanal, eRadioProtocol Protokoll)
        {

            // Rate, Kanal and Protokoll are not used; only the rover mode command is sent.
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            _sb.Add(new ToSendBefehl
            {
                Befehl = "spm, Rover, StandAlone+SBAS+DGPS, Auto\r\n",
                Antwort = "$R: spm, Rover, StandAlone+SBAS+DGPS, Auto\r\n  PVTMode, Rover, StandAlone+SBAS+DGPS, auto, off",
                WaitTime = 1000
            });

            return _sb;
        }

        /// <summary>
        /// Set Receiver in Rover-Modus: Toughpad
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Rover_setzten_Toughpad(eReceiverOutputRate Rate)
        {

            // Rate is not used; the command list equals the plain rover setting.
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            _sb.Add(new ToSendBefehl
            {
                Befehl = "spm, Rover, StandAlone+SBAS+DGPS, Auto\r\n",
                Antwort = "$R: spm, Rover, StandAlone+SBAS+DGPS, Auto\r\n  PVTMode, Rover, StandAlone+SBAS+DGPS, auto, off",
                WaitTime = 1000
            });

            return _sb;
        }

        /// <summary>
        /// Set Receiver in Rover-Modus: SIM Modul
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Rover_setzten_SIM(eReceiverOutputRate Rate, string SIM_PIN, string SIM_APN, string Adresse, string Port, string Login, string Password, string Mountpoint)
        {

            // The connection parameters are not used here; only the rover mode command is sent.
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            _sb.Add(new ToSendBefehl
            {
                Befehl = "spm, Rover, StandAlone+SBAS+DGPS, Auto\r\n",
                Antwort = "$R: spm, Rover, StandAlone+SBAS+DGPS, Auto\r\n  PVTMode, Rover, StandAlone+SBAS+DGPS, auto, off",
                WaitTime = 1000
            });

            return _sb;
        }

        /// <summary>
        /// Setzt den Receiver im Basis-Modus zurück
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Reset_Receiver_Basis()
        {

            // Returns an empty list, so nothing is sent.
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            return _sb;
        }

        /// <summary>
        /// Setzt den Receiver im Rover-Modus zurück
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Reset_Receiver_Rover()
        {

            List<ToSendBefehl> _sb = new List<ToSendBefehl>();
            return _sb;
        }

        /// <summary>
        /// Setzt den Receiver neu auf
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Restart_Receiver()
        {

            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            // Triggers a hard reset; the receiver is unreachable for a while afterwards, so it
            // should be the last command of a sequence.
            _sb.Add(new ToSendBefehl
            {
                Befehl = "exeResetReceiver, Hard, none\r\n",
                WaitTime = 100
            });

            return _sb;
        }


    }
}
