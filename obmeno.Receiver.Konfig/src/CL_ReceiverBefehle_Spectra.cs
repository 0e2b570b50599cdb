/*
 * Builds command lists for Spectra receivers by picking a model-specific builder from
 * _Data.Receivertyp. So far only SP_80 has one: each method passes its _Data and other arguments
 * unchanged to the method of the same name in CL_ReceiverBefehle_SP80. Every method has the same
 * shape. An empty list is created first, the SP_80 case returns the delegate's list directly, and
 * any other type falls through and returns the still-empty list, so the caller gets no commands
 * instead of an exception. As long as Receivertyp is not SP_80, for example while it is still
 * Unkown before CL_Receiver_Praser_Spectra has parsed a RID reply, all these methods yield empty
 * lists.
 */
using System;
using System.Net.Sockets;


using System.Collections.Generic;

namespace obmeno.Receiver.Konfig // 180406 aus der ReceiverKonfig heraus
{
    static class CL_ReceiverBefehle_Spectra
    {
        /// <summary>
        /// liest alle Einstellungen aus
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen(CL_Receiver_Data.Receiver_Data  _Data)
        {            
            // This list is returned only when no model case matches; on the SP_80 path the
            // delegate's own list is returned instead.
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // A null _Data throws a NullReferenceException here, before any model is checked.
            // Unlike the APS3L class, which concatenates its separate read lists itself, this
            // method leaves the collection of all settings to the SP80 builder.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Receiver_Einstellungen_Auslesen(_Data);
                    }
                   
            }


            return _tsbList;
        }



        /// *********************************************************************************
        /// *********************************************************************************
        /// Funkmodem
        /// *********************************************************************************
        /// *********************************************************************************

        /// <summary>
        /// Einstellen eines Funkkanals (Index, nicht Frequenz) im Funkmodem
        /// </summary>
        /// <param name="Kanal"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Einstellen(CL_Receiver_Data.Receiver_Data _Data, int Kanal, eRadioProtocol Protokoll)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();//
            // Channel index and radio protocol are forwarded together in one call, and Kanal is
            // not range-checked here, so a negative index, for example, reaches the delegate as it
            // is.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Funkmodem_Einstellen(_Data, Kanal, Protokoll);
                    }                  
            }
            return _tsbList;
        }

        /// <summary>
        /// Auslesen der aktuellen Freuquenz im Funkmodem
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // Reading the current frequency needs only _Data; a PM_800 or SP_60 falls through to
            // the empty list below.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Funkmodem_Auslesen(_Data);
                    }
                   
            }
          return _tsbList;
        }

        /// <summary>
        /// Befehl zum einstellen des Funkkanals ( Index, nicht Frequenz) im Funkmodem
        /// </summary>
        /// <param name="_Data"></param>
        /// <param name="Kanal"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(CL_Receiver_Data.Receiver_Data _Data, int Kanal)
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // Only the channel index is handed on; Funkmodem_Einstellen is the variant that also
            // passes a protocol in the same list.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Funkmodem_Funkkanal_Einstellen(_Data, Kanal);
                    }
                   
            }
            return _tsbList;
        }

        /// <summary>
        /// Befehl zum auslesen des Funkkanal (Index, nicht Frequenz) im Funkmodem
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // Reads back the selected channel index, not its frequency; any model other than SP_80
            // gets an empty list.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Funkmodem_Funkkanal_Auslesen(_Data);
                    }
                  
            }
            return _tsbList;

        }

        /// <summary>
        /// Einstellen des FUnkprotokolls im Funkmodem
        /// </summary>
        /// <param name="_Data"></param>
        /// <param name="Protokol"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(CL_Receiver_Data.Receiver_Data _Data, eRadioProtocol Protokol)
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // The eRadioProtocol value is forwarded unchanged, and the SP80 builder decides which
            // command it becomes; other models get no commands.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Funkmodem_Funkprotokoll_Einstellen(_Data, Protokol);
                    }
                   
            }
            return _tsbList;
        }

        /// <summary>
        /// Auslesen des Funkprotokolls im Funkmodem
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            // Read-only counterpart to Funkmodem_Funkprotokoll_Einstellen, dispatched on the same
            // single model case.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Funkmodem_Funkprotokoll_Auslesen(_Data);
                    }
                  
            }
            return _tsbList;
        }

        /// <summary>
        /// Auslesen der Funkkanalliste im Funkmodem (Index und Frequenz)
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Funkmodem_Kanalliste_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            // Pure pass-through: the channel table query for SP_80 comes entirely from the
            // delegate, and every other type yields an empty list.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Funkmodem_Kanalliste_Auslesen(_Data);
                    }
                  
            }
            return _tsbList;
        }


        /// *********************************************************************************
        /// *********************************************************************************
        ///  Receiver Modus
        /// *********************************************************************************
        /// *********************************************************************************

        /// <summary>
        /// fragt den aktuellen Receivermodus ab
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            // The mode query takes no parameter besides _Data; with an unrecognised Receivertyp
            // the caller receives an empty list and so sends nothing.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Receiver_Modus_Auslesen(_Data);
                    }
            }
            return _tsbList;
        }

        /// <summary>
        /// Einstellen des Receivers auf "BASIS" Modus
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen(CL_Receiver_Data.Receiver_Data _Data)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // Switching to base mode is delegated as a whole; no command is prepended or appended
            // here, so the order of steps is that of the SP80 list.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Receiver_Modus_Basis_Einstellen(_Data);
                    }
            }
            return _tsbList;
        }

        /// <summary>
        /// Einstellen des Receivers auf "ROVER" Modus
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Receiver_Modus_Rover_Einstellen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();
            // Rover counterpart of Receiver_Modus_Basis_Einstellen, with the same fall-through to
            // an empty list for unsupported models.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Receiver_Modus_Rover_Einstellen(_Data);
                    }
            }
            return _tsbList;
        }

        /// <summary>
        /// Auslesen der Korrektturdatenquelle
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Receiver_Korrekturdatenquelle_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // Reading the correction data source depends only on the model; the result of the
            // query is not interpreted here.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Receiver_Korrekturdatenquelle_Auslesen(_Data);
                    }
            }
            return _tsbList;
        }

        /// <summary>
        /// Einstellen der Korrekturdatenquelle
        /// </summary>
        /// <param name="_Data"></param>
        /// <param name="_eKorrekturdaten"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Receiver_Korrekturdatenquelle_Einstellen(CL_Receiver_Data.Receiver_Data _Data, eKorrekturdaten _eKorrekturdaten)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // The eKorrekturdaten value passes straight through; which source values are accepted
            // is decided by the SP80 builder, not checked here.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Receiver_Korrekturdatenquelle_Einstellen(_Data, _eKorrekturdaten);
                    }
            }
            return _tsbList;
        }

        /// <summary>
        /// Auslesen der aktuellen Position an der Basis
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Basis_Position_Ermitteln(CL_Receiver_Data.Receiver_Data _Data)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // Only builds the query commands; the returned position itself is not read here.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Basis_Position_Ermitteln(_Data);
                    }
            }
            return _tsbList;
        }

        /// <summary>
        /// Manuelles setzen der Position an der Basis
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Basis_Position_Setzen(CL_Receiver_Data.Receiver_Data _Data, double Latitude, double Longitude,double Altitude)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // Latitude, Longitude and Altitude are forwarded in that order with no conversion or
            // bounds check, so units and ranges are whatever the SP80 builder expects.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Basis_Position_Setzen(_Data,Latitude,Longitude,Altitude);
                    }
            }
            return _tsbList;
        }

        /// <summary>
        /// Setzen des Receivers auf Base
        ///  Receiver reset nach dem naechsten power cycle auf Basis
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Reset_Receiver_Basis(CL_Receiver_Data.Receiver_Data _Data)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // The base reset is delegated, so whatever the SP80 list contains takes effect only
            // after the next power cycle, as the summary above states.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Reset_Receiver_Basis(_Data);
                    }
            }

            return _tsbList;
        }

        /// <summary>
        /// Setzen des Receivers auf Rover
        ///  Receiver reset nach dem naechsten power cycle auf Rover
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Reset_Receiver_Rover(CL_Receiver_Data.Receiver_Data _Data)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // Same dispatch as Reset_Receiver_Basis, but selecting the rover reset commands.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Reset_Receiver_Rover(_Data);
                    }
            }

            return _tsbList;
        }

        /// <summary>
        /// Restart des Receivers
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        internal static List<ToSendBefehl> Restart_Receiver(CL_Receiver_Data.Receiver_Data _Data)
        {

            List<ToSendBefehl> _tsbList = new List<ToSendBefehl>();

            // A restart list exists only for SP_80; for other types an empty list is returned and
            // the receiver is not restarted.
            switch (_Data.Receivertyp)
            {
                case eReceiverType.SP_80:
                    {
                        return CL_ReceiverBefehle_SP80.Restart_Receiver(_Data);
                    }
            }

            return _tsbList;

        }

    }

}
