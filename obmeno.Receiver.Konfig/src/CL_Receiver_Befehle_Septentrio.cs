/*
 * Routes each receiver operation to the command builder for the connected model by switching on
 * Receiver_Data.Receivertyp, and returns that builder's List<ToSendBefehl> as it is. Every method
 * first creates an empty list and returns it when no case matches. An unsupported type, or one
 * that is still Unkown before CL_Receiver_Praser_Septentrio.PraserReceiverTyp has set it,
 * therefore yields nothing to send rather than an error. Only the MiraQLX_3G branch, which calls
 * CL_ReceiverBefehle_APS3GX, passes the Receiver_Data on. Which models are covered differs from
 * method to method.
 */
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// Alle Septentrio Receiver
    /// </summary>
    internal static class CL_Receiver_Befehle_Septentrio
    {
        #region Receiver
        /// <summary>
        /// Settings query for six models: both Basis versions, both ReceiverBox versions, APS_3L
        /// and MiraQLX_3G. Any other Receivertyp falls to default and gets the empty list. For
        /// OBMENO_Basis_V1 the result is the one-entry $gpm list built by
        /// CL_ReceiverBefehle_Basis_V1.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // Every case returns directly, so this list is never filled. It is reached only
            // through default.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Receiver_Einstellungen_Auslesen();

                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Receiver_Einstellungen_Auslesen();

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Receiver_Einstellungen_Auslesen();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Receiver_Einstellungen_Auslesen();

                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Receiver_Einstellungen_Auslesen();

                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Receiver_Einstellungen_Auslesen(clReceiverData);

                default:
                    break;
            }
            
            return Befehle;
        }
        #endregion Receiver

        #region Modem
        #region Set
        /// <summary>
        /// Modem: Belegt ein Protokoll.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, int Kanal, eRadioProtocol Protokoll)
        {
            // Sets channel and protocol together, but only MiraQLX_3G has a case. Every other
            // model gets the empty list, including the ReceiverBox types, which do have separate
            // channel and protocol setters below. The switch has no default, which behaves the
            // same as an empty default branch.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Einstellen(clReceiverData, Kanal, Protokoll);
            }
            
            return Befehle;
        }
        #endregion Set

        #region Get
        /// <summary>
        /// Modem: Einstellungen auslesen.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // Modem readout for MiraQLX_3G and both ReceiverBox versions. Basis V1, Basis V2 and
            // APS_3L have no case and return the empty list. The ReceiverBox builders take no
            // arguments, so their commands do not depend on the receiver data.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();
                                
            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Auslesen(clReceiverData);

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Funkmodem_Auslesen();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Auslesen();

                default:
                    break;
            }
            
            return Befehle;
        }

        /// <summary>
        /// Funkmodem: Kanaleinstellung
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, int Kanal)
        {
            // Channel setter for MiraQLX_3G and both ReceiverBox versions. Kanal is forwarded as
            // given; no range is checked at this level, and the remaining models return the empty
            // list.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();
            
            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkkanal_Einstellen(clReceiverData, Kanal);

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Funkmodem_Funkkanal_Einstellen(Kanal);

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Funkkanal_Einstellen(Kanal);

                default:
                    break;
            }

            return Befehle;
        }

        /// <summary>
        /// Funkmodem: Aktueller Kanal
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // Current-channel query for the same three models as Funkmodem_Auslesen. The Basis
            // types and APS_3L get the empty list.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkkanal_Auslesen(clReceiverData);

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Funkmodem_Funkkanal_Auslesen();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Funkkanal_Auslesen();

                default:
                    break;
            }
            
            return Befehle;
        }

        /// <summary>
        /// Funkmodem: Funkprotokoll einstellen
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, eRadioProtocol Protokoll)
        {
            // Protocol setter for the same three models. Protokoll is passed through unchanged,
            // and for the ReceiverBox builders it is the only argument.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkprotokoll_Einstellen(clReceiverData, Protokoll);

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Funkmodem_Funkprotokoll_Einstellen(Protokoll);

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Funkprotokoll_Einstellen(Protokoll);

                default:
                    break;
            }

            return Befehle;
        }

        /// <summary>
        /// Funkmodem: Aktuelles Funkprotokoll auslesen
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // Protocol query for the same three models. Unlike the setter, the ReceiverBox
            // builders called here take no argument at all.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkprotokoll_Auslesen(clReceiverData);

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Funkmodem_Funkprotokoll_Auslesen();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Funkprotokoll_Auslesen();

                default:
                    break;
            }

            return Befehle;
        }

        /// <summary>
        /// Funkmodem: Kanalliste auslesen
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Kanalliste_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // The builders called here are named Funkmodem_Funkkanalliste_Auslesen, not
            // Funkmodem_Kanalliste_Auslesen. The same three models are covered, and the others get
            // the empty list.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkkanalliste_Auslesen(clReceiverData);

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Funkmodem_Funkkanalliste_Auslesen();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Funkkanalliste_Auslesen();

                default:
                    break;
            }

            return Befehle;
        }
        #endregion Get
        #endregion Modem

        #region Receiver
        #region Set
        /// <summary>
        /// Receiver: Modus auslesen (Basis, Rover)
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // Mode query (Basis or Rover) for the same six models as
            // Receiver_Einstellungen_Auslesen. For OBMENO_Basis_V1 both methods give equal
            // content, because the Basis V1 settings query copies the entries of its mode query.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Receiver_Modus_Auslesen();

                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Receiver_Modus_Auslesen();

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Receiver_Modus_Auslesen();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Receiver_Modus_Auslesen();

                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Receiver_Modus_Auslesen();

                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Receiver_Modus_Auslesen(clReceiverData);

                default:
                    break;
            }

            return Befehle;
        }

        /// <summary>
        /// Receiver: auf Basis einstellen
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // Switch to base mode for all six models. For OBMENO_Basis_V1 this is three commands
            // that end with eccf, Current, Boot.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Receiver_Modus_Basis_Einstellen();

                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Receiver_Modus_Basis_Einstellen();

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Receiver_Modus_Basis_Einstellen();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Receiver_Modus_Basis_Einstellen();

                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Receiver_Modus_Basis_Einstellen();

                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Receiver_Modus_Basis_Einstellen(clReceiverData);

                default:
                    break;
            }

            return Befehle;
        }

        /// <summary>
        /// Receiver: Einstellung Modus auf Rover
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Rover_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // Rover mode only for MiraQLX_3G. Every other model gets the empty list, including
            // those that have a base-mode setter above.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Receiver_Modus_Rover_Einstellen(clReceiverData);
            }

            return Befehle;
        }
        #endregion Get

        #region Korrrekturdaten
        /// <summary>
        /// Receiver: Aktuelle Korrekturdaten Quelle Auslesen
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Korrekturdatenquelle_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // Correction-source query for ReceiverBox V2 and MiraQLX_3G only. ReceiverBox V1, the
            // Basis types and APS_3L fall to default.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Receiver_Korrekturdatenquelle_Auslesen();

                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Receiver_Korrekturdatenquelle_Auslesen(clReceiverData);

                default:
                    break;
            }

            return Befehle;
        }

        /// <summary>
        /// Receiver: Einstellung Korrekturdaten Quelle
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Korrekturdatenquelle_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData,
            eKorrekturdaten _eKorrekturdaten)
        {
            // Sets the correction source for the same two models as the query above.
            // _eKorrekturdaten is forwarded unchanged, and the others get the empty list.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Receiver_Korrekturdatenquelle_Einstellen(_eKorrekturdaten);

                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Receiver_Korrekturdatenquelle_Einstellen(clReceiverData, _eKorrekturdaten);

                default:
                    break;
            }

            return Befehle;
        }
        #endregion Korrrekturdaten
        #endregion Receiver

        #region Basis
        /// <summary>
        /// Basis: Position Ermitteln.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Ermitteln(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // Starts position determination for all six models. For OBMENO_Basis_V1 this is the
            // single static PVT mode command with Auto.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Basis_Position_Ermitteln();

                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Basis_Position_Ermitteln();

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Basis_Position_Ermitteln();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Basis_Position_Ermitteln();

                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Basis_Position_Ermitteln();

                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Basis_Position_Ermitteln(clReceiverData);

                default:
                    break;
            }

            return Befehle;
        }

        /// <summary>
        /// Basis: Position Setzen.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Setzen(CL_Receiver_Data.Receiver_Data clReceiverData, double Latitude, double Longitude, double Altitude)
        {
            // Fixes the base position from coordinates for all six models. The doubles are passed
            // on untouched and are formatted inside each builder; for Basis V1 that means rounding
            // Latitude and Longitude to 9 decimals and writing a dot as the decimal separator.
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Basis_Position_Setzen(Latitude, Longitude, Altitude);

                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Basis_Position_Setzen(Latitude, Longitude, Altitude);

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Basis_Position_Setzen(Latitude, Longitude, Altitude);

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Basis_Position_Setzen(Latitude, Longitude, Altitude);

                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Basis_Position_Setzen(Latitude, Longitude, Altitude);

                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Basis_Position_Setzen(clReceiverData, Latitude, Longitude, Altitude);

                default:
                    break;
            }
            return Befehle;
        }
        #endregion Basis

        #region Reset
        /// <summary>
        /// For OBMENO_Basis_V1 the builder returns an empty list, so callers must accept an empty
        /// result even when the type matches a case.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Basis(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Reset_Receiver_Basis();

                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Reset_Receiver_Basis();

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Reset_Receiver_Basis();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Reset_Receiver_Basis();

                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Reset_Receiver_Basis();

                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Reset_Receiver_Basis(clReceiverData);

                default:
                    break;
            }

            return Befehle;
        }
        /// <summary>
        /// Same dispatch as Reset_Receiver_Basis. Basis V1 again yields an empty list, so an empty
        /// result does not by itself mean the type was unknown.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Rover(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Reset_Receiver_Rover();

                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Reset_Receiver_Rover();

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Reset_Receiver_Rover();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Reset_Receiver_Rover();

                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Reset_Receiver_Rover();

                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Reset_Receiver_Rover(clReceiverData);

                default:
                    break;
            }

            return Befehle;
        }
        /// <summary>
        /// Restart for all six models. For Basis V1 this is the single hard-reset command.
        /// </summary>
        internal static List<ToSendBefehl> Restart_Receiver(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> Befehle = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Restart_Receiver();

                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Restart_Receiver();

                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Restart_Receiver();

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Restart_Receiver();

                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Restart_Receiver();

                case eReceiverType.MiraQLX_3G:
                    return CL_ReceiverBefehle_APS3GX.Restart_Receiver(clReceiverData);

                default:
                    break;
            }

            return Befehle;
        }
        #endregion Reset
    }
}
