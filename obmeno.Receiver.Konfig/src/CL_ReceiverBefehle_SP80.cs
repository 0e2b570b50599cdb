using System;
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// Für die Receiver mit sbf Protokoll.
    /// 
    /// Version 1
    /// </summary>

    static internal class CL_ReceiverBefehle_SP80
    {

        private static List<ToSendBefehl> Muster()
        {

            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            _sb.Add(new ToSendBefehl
            {
                Befehl = "\r\n",
                WaitTime = 0
            });

            return _sb;

        }

        /// <summary>
        /// Senden der Befehle um den Receiver-Typ zu ermitteln.
        /// </summary>
        /// <returns></returns>
        static public List<ToSendBefehl> Receiver_Typ()
        {

            // Both identification queries are sent, as the receiver type is unknown at this point
            // and each type answers only its own query.
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            _sb.Add(new ToSendBefehl
            {
                Befehl = "$getReceiverInterface\r\n",
                WaitTime = 0
            });

            _sb.Add(new ToSendBefehl
            {
                Befehl = "$PASHQ,RID\r\n",
                WaitTime = 0
            });
            return _sb;
        }


        /// <summary>
        /// In Abhängigkeit der Software-Version des Receivers wird die Liste mit Befehlen ausgeliefert, 
        /// die zum Auslesen aller Receiver-Einstellungen benötigt werden.
        /// Kann z.B. für die Auslesung beim Verbindungsaufbau benutzt werden.
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Einstellungen_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            // All methods in this class follow one pattern: only firmware "1.5" is supported and
            // any other version yields an empty list, so nothing is sent.
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            // The version string must match exactly; "1.50" or "1.5.0" fall into the default case.
            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Receiver_Einstellungen_Auslesen(_Data);
                default:
                    return _sb;
            }

        }


        #region FUNKMODEM

        #region FUNKMODEM: Einstellen/Auslesen  allgemein

        /// <summary>
        /// Erstellt die Liste der Funkmodem-Befehle, die zum Einstellen der Empfänger benötigt werden.
        /// Empfänger: FugMD 
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Funkmodem_Einstellen(CL_Receiver_Data.Receiver_Data _Data, int Kanal, eRadioProtocol Protocol)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Funkmodem_Einstellen(_Data, Kanal, Protocol);
                default:
                    return _sb;
            }

        }

        /// <summary>
        /// Erstellt die Liste der Funkmodem-Befehle, die zum Auslesen der Einstellungen an den Empfängern benötigt werden.
        /// Empfänger: FugMD 
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Funkmodem_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Funkmodem_Auslesen(_Data);
                default:
                    return _sb;
            }

        }

        #endregion

        /// <summary>
        /// Erstellt die Liste, die eine Parameter für den Kanal im Funkmodem einstellt.
        /// Empfänger: FugMD 
        /// </summary>
        static internal List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(CL_Receiver_Data.Receiver_Data _Data, int Kanal)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Funkmodem_Funkkanal_Einstellen(_Data, Kanal);
                default:
                    return _sb;
            }
        }


        /// <summary>
        /// Erstellt die Liste, die eine Parameter für den Kanal im Funkmodem abfragt.
        /// Empfänger: FugMD 
        /// </summary>
        static internal List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Funkmodem_Funkkanal_Auslesen(_Data);
                default:
                    return _sb;
            }
        }

        /// <summary>
        /// Erstellt die Liste, die eine Parameter für die verwendete Funkmodem-Prokoll im Funkmodem einstellt.
        /// Empfänger: FugMD 
        /// </summary>
        static internal List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(CL_Receiver_Data.Receiver_Data _Data, eRadioProtocol Protocol)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Funkmodem_Funkprotokoll_Einstellen(_Data, Protocol);
                default:
                    return _sb;
            }
        }

        /// <summary>
        /// Erstellt die Liste, die eine Parameter für die verwendete Funkmodem-Prokoll im Funkmodem abfragt.
        /// Empfänger: FugMD 
        /// </summary>
        static internal List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Funkmodem_Funkprotokoll_Auslesen(_Data);
                default:
                    return _sb;
            }

        }

        /// <summary>
        /// Liest die Kanalliste aus dem Funkmodem aus.
        /// </summary>
        /// <param name="_Data"></param>
        /// <returns></returns>
        static internal List<ToSendBefehl> Funkmodem_Kanalliste_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();
            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Funkmodem_Kanalliste_Auslesen(_Data);
                default:
                    return _sb;
            }

        }


        #endregion

        #region RECEIVER

        /// <summary>
        /// Liest die gesetzten Receiver-Modus aus
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Modus_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Receiver_Modus_Auslesen(_Data);
                default:
                    return _sb;
            }

        }

        /// <summary>
        /// Setzt den Receiver in den Basis-Modus 
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Modus_Basis_Einstellen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Receiver_Modus_Basis_Einstellen(_Data);
                default:
                    return _sb;
            }

        }

        /// <summary>
        /// Setzt den Receiver in Rover-Modus
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Modus_Rover_Einstellen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Receiver_Modus_Rover_Einstellen(_Data);
                default:
                    return _sb;
            }

        }

        /// <summary>
        /// Listet die Befehle zum auslesen der Korrekturdatenquelle aus
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Korrekturdatenquelle_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Receiver_Korrekturdatenquelle_Auslesen(_Data);
                default:
                    return _sb;
            }

        }

        /// <summary>
        /// Listet die Befehlliste zur Einstellung der Korrekturdatenquelle
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Receiver_Korrekturdatenquelle_Einstellen(CL_Receiver_Data.Receiver_Data _Data, eKorrekturdaten _eKorrekturdaten)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Receiver_Korrekturdatenquelle_Einstellen(_Data, _eKorrekturdaten);
                default:
                    return _sb;
            }
           
        }

        #endregion


        /// <summary>
        /// Ermittelt die Basis-Position 
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Basis_Position_Ermitteln(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Basis_Position_Ermitteln(_Data);
                default:
                    return _sb;
            }

        }

        /// <summary>
        /// Setzt die vom Benutzer eingegebene Daten für die Basis-Position 
        /// </summary>
        /// <param name="Latitude"></param>
        /// <param name="Longitude"></param>
        /// <param name="Altitude"></param>
        /// <returns></returns>
        static internal List<ToSendBefehl> Basis_Position_Setzen(CL_Receiver_Data.Receiver_Data _Data, double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    // Latitude, Longitude and Altitude are not passed on; the V1 class gets only
                    // _Data.
                    return CL_ReceiverBefehle_SP80_V1.Basis_Position_Setzen(_Data);
                default:
                    return _sb;
            }

        }


        /// <summary>
        /// Setzt den Receiver im Basis-Modus zurück
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Reset_Receiver_Basis(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Reset_Receiver_Basis(_Data);
                default:
                    return _sb;
            }
        }

        /// <summary>
        /// Setzt den Receiver im Rover-Modus zurück
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Reset_Receiver_Rover(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Reset_Receiver_Rover(_Data);
                default:
                    return _sb;
            }

        }

        /// <summary>
        /// Setzt den Receiver neu auf
        /// </summary>
        /// <returns></returns>
        static internal List<ToSendBefehl> Restart_Receiver(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> _sb = new List<ToSendBefehl>();

            switch (_Data.FW_Version)
            {
                case "1.5":
                    return CL_ReceiverBefehle_SP80_V1.Restart_Receiver(_Data);
                default:
                    return _sb;
            }


        }


        private static double DMm_in_DEG(double Min_Sec)
        {
            // Converts degrees plus minutes written as DDMM.mmm into decimal degrees; the hundreds
            // are the degrees.
            double _Grad = Math.Floor(Min_Sec / 100.0);
            // The fractional part times 100 gives minutes and division by 60 gives degrees, which
            // is the factor 5/3 here; 4830.0 yields 48 + 0.30*5/3 = 48.5.
            double _Min = (Min_Sec / 100.0 - _Grad) * 5.0 / 3.0;
            double _tmp_DEC = _Grad + _Min;
            return _tmp_DEC;
        }
     
    }
}
