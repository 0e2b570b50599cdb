using System;



using System.Collections.Generic;

namespace obmeno.Receiver.Konfig // 180406 aus der ReceiverKonfig heraus
{
    /// <summary>
    /// Command builders for the APS3L family. Each method returns a fresh list of ToSendBefehl
    /// items, and the caller sends them in list order. Every item carries a WaitTime before the
    /// next one goes out. Most methods return an empty list, which means nothing is sent.
    /// </summary>
    static class CL_ReceiverBefehle_APS3L
    {
        // ##################################################################################
        /// <summary>
        /// liest alle Einstellungen aus
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen()
        {
            // The result is the concatenation of the read sequences below. The list is empty while
            // each of those builders returns nothing.
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // The channel list is queued first, then the modem frequency, then the channel index,
            // then the protocol. Any reply parsing that depends on this order has to change along
            // with it.
            foreach (ToSendBefehl tsb in Funkkanalliste_Auslesen())
            { _tsbList.Add(tsb); }
            foreach (ToSendBefehl tsb in Funkmodem_Auslesen())
            { _tsbList.Add(tsb); }

            // This calls the parameterless protocol reader. The overload with an eRadioProtocol
            // argument is a different method.
            foreach (ToSendBefehl tsb in Funkmodem_Funkkanal_Auslesen())
            { _tsbList.Add(tsb); }
            foreach (ToSendBefehl tsb in Funkmodem_Funkprotokoll_Auslesen())
            { _tsbList.Add(tsb); }

            return _tsbList;
        }

        // **********************************************************************************
        /// <summary>
        /// Einstellen eines Funkkanals (Index, nicht Frequenz) im Funkmodem
        /// </summary>
        /// <param name="Kanal"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Einstellen(int Kanal, eRadioProtocol Protokol)
        {
            // Kanal and Protokol are not used, so the caller gets an empty sequence for any input.
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            return _tsbList;
        }

        // **********************************************************************************
        /// <summary>
        /// Auslesen der aktuellen Freuquenz im Funkmodem
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Auslesen()
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            return _tsbList;
        }

        // **********************************************************************************
        /// <summary>
        /// Befehl zum einstellen des Funkkanals ( Index, nicht Frequenz) im Funkmodem
        /// </summary>
        /// <param name="Kanal"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(int Kanal)
        {
            // Kanal is ignored and the returned list is always empty.
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();


            return _tsbList;
        }

        // **********************************************************************************
        /// <summary>
        /// Befehl zum auslesen des Funkkanal (Index, nicht Frequenz) im Funkmodem
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen()
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            return _tsbList;
        }

        // **********************************************************************************        
        /// <summary>
        /// einstellen des FUnkprotokolls im Funkmodem
        /// </summary>
        /// <param name="Protokoll"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen(eRadioProtocol Protokoll)
        {
            // This overload takes a protocol but has the same name as the parameterless reader.
            // The result is empty either way.
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();



            return _tsbList;
        }

        // **********************************************************************************       
        /// <summary>
        /// Auslesen des Funkprotokolls im Funkmodem
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen()
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            return _tsbList;
        }

        // **********************************************************************************       
        /// <summary>
        /// Auslesen der Funkkanalliste im Funkmodem (Index und Frequenz)
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkkanalliste_Auslesen()
        {
            // The result is empty, so Receiver_Einstellungen_Auslesen contributes no channel-list
            // commands.
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            return _tsbList;
        }

        // ##################################################################################
        /// <summary>
        /// fragt den aktuellen Receivermodus ab
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen()
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            return _tsbList;
        }

        // **********************************************************************************
        /// <summary>
        /// Einstellen des Receivers auf "BASIS" Modus
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen()
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // This is the only command in this sequence. The receiver gets 250 before the caller
            // moves on.
            _tsbList.Add(new ToSendBefehl() { Befehl = "$gpm\r\n", WaitTime = 250 });

            return _tsbList;
        }



        /// <summary>
        /// Auslesen der aktuellen Position an der Basis
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Basis_Position_Ermitteln()
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            return _tsbList;
        }

        /// <summary>
        /// Manuelles setzen der Position an der Basis
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            // Latitude, Longitude and Altitude are not used, and no command is produced for them.
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            return _tsbList;
        }

        // **********************************************************************************
        /// <summary>
        /// Setzen des Receivers auf Base
        ///  Receiver reset nach dem naechsten power cycle auf Basis
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Reset_Receiver_Basis()
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            // The base and rover reset sequences below are identical byte for byte. Changing one
            // does not change the other.
            _tsbList.Add(new ToSendBefehl() { Befehl = "SL@X=9\r\n", WaitTime = 1000 });
                // The second command follows the first after a 1000 wait. The order of the two
                // lines is kept exactly as listed.
                _tsbList.Add(new ToSendBefehl() { Befehl = "SSSSSSSSSS\r\n", WaitTime = 1000 });
                return _tsbList;
        }

        /// <summary>
        /// Setzen des Receivers auf Rover
        ///  Receiver reset nach dem naechsten power cycle auf Rover
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Reset_Receiver_Rover()
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            // This is the same pair of commands as in Reset_Receiver_Basis, each followed by a
            // 1000 wait.
            _tsbList.Add(new ToSendBefehl() { Befehl = "SL@X=9\r\n", WaitTime = 1000 });
            _tsbList.Add(new ToSendBefehl() { Befehl = "SSSSSSSSSS\r\n", WaitTime = 1000 });
            return _tsbList;
        }

        /// <summary>
        /// Restart des Receivers
        /// </summary>
        /// <returns></returns>
        internal static List<ToSendBefehl> Restart_Receiver()
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            // This sends a single restart command with a 100 wait. Nothing is queued after it, so
            // the caller has to expect that the receiver may stop answering.
            _tsbList.Add(new ToSendBefehl() { Befehl = "exeResetReceiver, Hard, none\r\n", WaitTime = 100 });
            return _tsbList;
        }
    }

}
