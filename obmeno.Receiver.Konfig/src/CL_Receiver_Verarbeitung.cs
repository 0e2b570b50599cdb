/*
 * Turns each receiver operation (identify, read settings, set base or rover mode, correction
 * source, radio modem, base position, reset and restart) into a list of ToSendBefehl commands.
 * Apart from identification and the coordinate helper, every method reads only Hersteller from the
 * passed receiver data and hands the whole call to the Septentrio or Spectra command class,
 * returning that class's list directly. For any other manufacturer the methods return an empty
 * list. The reset and restart methods are the exception: they fall back to a fixed command
 * sequence. No state is kept here, and the class's own code only reads the receiver data and never
 * assigns to it.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    static class CL_Receiver_Verarbeitung
    {
        #region" Receiver Typ / Daten Auslesen

        // Receiver Typ auslesen
        static internal List<ToSendBefehl> Receiver_Typ_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            // Both identification queries are always added, in this order, because the
            // manufacturer is not known yet. _Receiver_Daten is not read, so Hersteller may still
            // be Unkown when this is called.
            _PollItList.Add(new ToSendBefehl() { Befehl = "$lif,identification\r\n", WaitTime = 0 });
            _PollItList.Add(new ToSendBefehl() { Befehl = "$PASHQ,RID\r\n", WaitTime = 0 });

            return _PollItList;
        }
        #endregion
        #region "Receiver Einstellungen Auslesen"

        // Receiver Einstellungen auslesen
        static internal List<ToSendBefehl> Receiver_Einstellungen_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            // This list is returned only when Hersteller matches neither case: Unkown, Leica,
            // Trimble or a value outside the enum. The caller then gets an empty command list
            // rather than null.
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            // Only Hersteller selects the branch and the receiver type is not considered. The
            // vendor list is returned as is, without being extended here.
            switch (_Data.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Receiver_Einstellungen_Auslesen(_Data);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Receiver_Einstellungen_Auslesen(_Data);
            }

            return _PollItList;
        }
        #endregion
        #region "Receiver Modus Auslesen"

        // Receiver Modus auslesen
        static internal List<ToSendBefehl> Receiver_Modus_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            // Same dispatch as the settings read: Septentrio and Spectra get their own query list,
            // any other manufacturer an empty one.
            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Receiver_Modus_Auslesen(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Receiver_Modus_Auslesen(_Receiver_Daten);
            }

            return _PollItList;
        }


        #endregion
        #region "Receiver Modus Einstellen"

        // Receiver Modus Einstellen
        static internal List<ToSendBefehl> Receiver_Modus_Basis_Einstellen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            // Switching to base mode has no generic fallback, so for manufacturers other than
            // Septentrio and Spectra no commands are produced.
            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Receiver_Modus_Basis_Einstellen(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Receiver_Modus_Basis_Einstellen(_Receiver_Daten);
            }

            return _PollItList;
        }

        /// <summary>
        /// Mirror of Receiver_Modus_Basis_Einstellen, with the same two-vendor dispatch and
        /// empty-list fallback.
        /// </summary>
        static internal List<ToSendBefehl> Receiver_Modus_Rover_Einstellen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Receiver_Modus_Rover_Einstellen(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Receiver_Modus_Rover_Einstellen(_Receiver_Daten);
            }

            return _PollItList;
        }


        #endregion
        #region "Receiver Korrekturdatenquelle"

        // Receiver Korrekturdatenquelle auslesen
        static internal List<ToSendBefehl> Receiver_Korrekturdatenquelle_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            // Reading the correction source follows the same two-vendor dispatch; other
            // manufacturers get no query.
            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Receiver_Korrekturdatenquelle_Auslesen(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Receiver_Korrekturdatenquelle_Auslesen(_Receiver_Daten);
            }

            return _PollItList;
        }

        // Receiver Korrekturdatenquelle einstellen
        static internal List<ToSendBefehl> Receiver_Korrekturdatenquelle_Einstellen(CL_Receiver_Data.Receiver_Data _Receiver_Daten, eKorrekturdaten _eKorrekturdaten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    // The requested source is passed on unchanged. Alias names such as Modem and
                    // Funkmodem share one value, so the vendor class cannot tell which name the
                    // caller used.
                    return CL_Receiver_Befehle_Septentrio.Receiver_Korrekturdatenquelle_Einstellen(_Receiver_Daten, _eKorrekturdaten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Receiver_Korrekturdatenquelle_Einstellen(_Receiver_Daten, _eKorrekturdaten);
            }

            return _PollItList;
        }

        #endregion
        #region "Funkmodem"

        /// <summary>
        /// Kanal and Protokoll reach the vendor class as given. No range check and no match between
        /// protocol vendor prefix and Hersteller is done here, so a Spectra_ protocol value can
        /// reach the Septentrio branch.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Einstellen(CL_Receiver_Data.Receiver_Data _Receiver_Daten, int Kanal, eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Einstellen(_Receiver_Daten, Kanal, Protokoll);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Funkmodem_Einstellen(_Receiver_Daten, Kanal, Protokoll);
            }

            return _PollItList;
        }

        /// <summary>
        /// Builds the query for the complete modem setup; for other manufacturers the list stays
        /// empty.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Auslesen(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Funkmodem_Auslesen(_Receiver_Daten);
            }

            return _PollItList;
        }

        /// <summary>
        /// Sets only the channel, unlike Funkmodem_Einstellen, which also passes a protocol. Kanal
        /// is forwarded as given, including zero or negative values.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(CL_Receiver_Data.Receiver_Data _Receiver_Daten, int Kanal)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Funkkanal_Einstellen(_Receiver_Daten, Kanal);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Funkmodem_Funkkanal_Einstellen(_Receiver_Daten, Kanal);
            }

            return _PollItList;
        }

        /// <summary>
        /// Channel query with the same dispatch; the passed data only selects the vendor here.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Funkkanal_Auslesen(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Funkmodem_Funkkanal_Auslesen(_Receiver_Daten);
            }

            return _PollItList;
        }
        /// <summary>
        /// The protocol is forwarded unchanged whichever branch is taken, even when its numeric
        /// block belongs to another vendor.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(CL_Receiver_Data.Receiver_Data _Receiver_Daten, eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Funkprotokoll_Einstellen(_Receiver_Daten, Protokoll);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Funkmodem_Funkprotokoll_Einstellen(_Receiver_Daten, Protokoll);
            }

            return _PollItList;
        }

        /// <summary>
        /// Builds the protocol query; which eRadioProtocol value the reply maps to is decided
        /// outside this class.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Funkprotokoll_Auslesen(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Funkmodem_Funkprotokoll_Auslesen(_Receiver_Daten);
            }

            return _PollItList;
        }

        /// <summary>
        /// Builds the query for the list of available channels, again empty for manufacturers other
        /// than Septentrio and Spectra.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Kanalliste_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Kanalliste_Auslesen(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Funkmodem_Kanalliste_Auslesen(_Receiver_Daten);
            }

            return _PollItList;
        }

        #endregion

        #region "Basis Position Ermitteln"

        /// <summary>
        /// Builds the commands for the base to determine its own position; unlike
        /// Basis_Position_Setzen it takes no coordinates.
        /// </summary>
        static internal List<ToSendBefehl> Basis_Position_Ermitteln(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Basis_Position_Ermitteln(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Basis_Position_Ermitteln(_Receiver_Daten);
            }

            return _PollItList;
        }

        #endregion

        #region "Basis Position Setzen"

        /// <summary>
        /// Latitude, Longitude and Altitude go to the vendor class exactly as given; no unit
        /// conversion happens here and DMm_in_DEG is not applied to them.
        /// </summary>
        static internal List<ToSendBefehl> Basis_Position_Setzen(CL_Receiver_Data.Receiver_Data _Receiver_Daten, double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Basis_Position_Setzen(_Receiver_Daten, Latitude, Longitude,Altitude);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Basis_Position_Setzen(_Receiver_Daten, Latitude, Longitude, Altitude);
            }

            return _PollItList;
        }
        #endregion

        #region "Reset / Restart"

        // Reset
        static internal List<ToSendBefehl> Reset_Receiver_Basis(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Reset_Receiver_Basis(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Reset_Receiver_Basis(_Receiver_Daten);
            }

            // Fallback for every manufacturer other than Septentrio and Spectra: three fixed
            // commands with WaitTime 500, 500 and 250, added in this order.
            _PollItList.Add(new ToSendBefehl() { Befehl = "SL@X=9\r\n", WaitTime = 500 });
            _PollItList.Add(new ToSendBefehl() { Befehl = "SSSSSSSSSS\r\n", WaitTime = 500 });
            _PollItList.Add(new ToSendBefehl() { Befehl = "sdio, COM2, auto, none\r\n", WaitTime = 250 });
            return _PollItList;
        }

        static internal List<ToSendBefehl> Reset_Receiver_Rover(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Reset_Receiver_Rover(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Reset_Receiver_Rover(_Receiver_Daten);
            }

            // Same fallback sequence as Reset_Receiver_Basis, so for other manufacturers base and
            // rover reset produce identical commands. Editing one of the two methods alone makes
            // them differ.
            _PollItList.Add(new ToSendBefehl() { Befehl = "SL@X=9\r\n", WaitTime = 500 });
            _PollItList.Add(new ToSendBefehl() { Befehl = "SSSSSSSSSS\r\n", WaitTime = 500 });
            _PollItList.Add(new ToSendBefehl() { Befehl = "sdio, COM2, auto, none\r\n", WaitTime = 250 });
            return _PollItList;
        }

        // Restart
        static internal List<ToSendBefehl> Restart_Receiver(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> _PollItList = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Restart_Receiver(_Receiver_Daten);
                case eReceiverHersteller.Spectra:
                    return CL_ReceiverBefehle_Spectra.Restart_Receiver(_Receiver_Daten);
            }

            // Restart's fallback is only the first two commands of the reset sequence, without the
            // sdio line.
            _PollItList.Add(new ToSendBefehl() { Befehl = "SL@X=9\r\n", WaitTime = 500 });
            _PollItList.Add(new ToSendBefehl() { Befehl = "SSSSSSSSSS\r\n", WaitTime = 500 });
            return _PollItList;
        }
        #endregion

        /// <summary>
        /// Converts a value packed as degrees and decimal minutes (DDMM.mmm) into decimal degrees.
        /// Dividing by 100 splits off the degrees, and the remaining fraction holds minutes divided
        /// by 100.
        /// </summary>
        private static double DMm_in_DEG(double Min_Sec)
        {
            // _Min receives the whole-degree part, e.g. 4830.0 / 100 = 48.3, which floors to 48.
            double _Min = Math.Floor(Min_Sec / 100);
            // The fraction 0.3 is 30 minutes over 100; multiplied by 5/3 it becomes 30/60 = 0.5,
            // so the result for 4830.0 is 48.5 degrees.
            double _Sec = ((Min_Sec / 100) - _Min) * 5 / 3;
            double _Deg = _Min + _Sec;
            return _Deg;
        }


    }
}
