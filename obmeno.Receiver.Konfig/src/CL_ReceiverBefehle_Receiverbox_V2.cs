/*
 * Builds ordered ToSendBefehl lists whose modem commands go straight to the receiver as $-prefixed
 * UHF commands with the all argument; no daisy-chain setup or teardown surrounds them. Each read
 * method returns a single query, and Receiver_Einstellungen_Auslesen and Funkmodem_Auslesen only
 * concatenate those. Praser in CL_Receiver_Parser_Receiverbox_V2 dispatches on reply heads that
 * echo these queries, and the values the setters write are the ones its parsers map back. Each
 * call returns a new list, and no state is shared.
 */
using System;
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// Die kompletten Befehlsreihen für das Empfängermodul.
    /// </summary>
    static class CL_ReceiverBefehle_Receiverbox_V2
    {
        #region Receiver
        /// <summary>
        /// Die kompletten Befehlsreihen für das Empfängermodul.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen()
        {
            // Five entries in all: $gpm, then $gdio for UHF1, then the three modem queries in the
            // order channel, protocol, channel table.
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            foreach (ToSendBefehl _tsb in Receiver_Modus_Auslesen())
            {
                _lst.Add(_tsb);
            }

            foreach (ToSendBefehl _tsb in Receiver_Korrekturdatenquelle_Auslesen())
            {
                _lst.Add(_tsb);
            }

            foreach (ToSendBefehl _tsb in Funkmodem_Auslesen())
            {
                _lst.Add(_tsb);
            }

            return _lst;
        }
        #endregion

        #region Funkmodem
        /// <summary>
        /// Die kompletten Befehlsreihen für das Funkmodemmodul.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Auslesen()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            foreach (ToSendBefehl _tsb in Funkmodem_Funkkanal_Auslesen())
            {
                _lst.Add(_tsb);
            }

            foreach (ToSendBefehl _tsb in Funkmodem_Funkprotokoll_Auslesen())
            {
                _lst.Add(_tsb);
            }

            foreach (ToSendBefehl _tsb in Funkmodem_Funkkanalliste_Auslesen())
            {
                _lst.Add(_tsb);
            }

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Funkmodemmodul.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(int Kanal)
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // D2 pads the number to at least two digits, so 5 becomes Ch05 and 12 stays Ch12.
            // Parser_Funkmodem_Funkkanal later reads Ch05 back as 5.
            _lst.Add(new ToSendBefehl { Befehl = "$setUHFRxChannel, all, Ch" + Kanal.ToString("D2") + "\r\n",
                Antwort = "$R: setUHFRxChannel, all, Ch" + Kanal.ToString("D2"),
                WaitTime = 200 });

            _lst.Add(new ToSendBefehl
            {
                Befehl = "eccf, Current, Boot\r\n",
                WaitTime = 100
            });

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Funkmodemmodul.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // The reply is read by Parser_Funkmodem_Funkkanal, which takes the channel from the
            // fourth field.
            _lst.Add(new ToSendBefehl { Befehl = "$getUHFRxChannel, all\r\n", WaitTime = 200 });

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Funkmodemmodul.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // _s stays empty for any eRadioProtocol value the switch does not list, and the
            // command is then built with an empty protocol field.
            string _s = string.Empty;

            // The names set here are the strings Parser_Funkmodem_Protokoll maps back, which it
            // expects with a leading space.
            switch (Protokoll)
            {
                case eRadioProtocol.Septentio_PacCrest_4FSK:
                    _s = "PCC4FSK";
                    break;
                case eRadioProtocol.Septentio_PacCrest_FST:
                    _s = "PCCFST";
                    break;
                case eRadioProtocol.Septentio_PacCrest_GMSK:
                    _s = "PCCGMSK";
                    break;
                case eRadioProtocol.Septentio_SATEL:
                    _s = "SATEL";
                    break;
                case eRadioProtocol.Septentio_TRIMTALK450S_P:
                    _s = "TRIMTALK450S_P";
                    break;
                case eRadioProtocol.Septentio_TRIMTALK450S_T:
                    _s = "TRIMTALK450S_T";
                    break;
            }

            _lst.Add(new ToSendBefehl { Befehl = "$setUHFProtocol, all, " + _s + ", auto, on\r\n",
                Antwort = "$R: setUHFProtocol, all, " + _s + ", auto, on\r\n",
                WaitTime = 200 });

            _lst.Add(new ToSendBefehl
            {
                Befehl = "eccf, Current, Boot\r\n",
                WaitTime = 100
            });

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Funkmodemmodul.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            _lst.Add(new ToSendBefehl { Befehl = "$getUHFProtocol, all\r\n", WaitTime = 200 });

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Funkmodemmodul.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanalliste_Auslesen()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // Antwort here is the text CH32, not an echo of the command as with the setters.
            _lst.Add(new ToSendBefehl { Befehl = "$getUHFChannelTable, all\r\n", Antwort = "CH32", WaitTime = 100 });

            return _lst;
        }
        #endregion

        #region Receivermodus
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>
            {
                new ToSendBefehl { Befehl = "$gpm\r\n", WaitTime = 250 }
            };

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Korrekturdatenquelle_Auslesen()
        {
            // The reply to $gdio for UHF1 is read by Parser_Korrekturdatenquelle from its fourth
            // field.
            List<ToSendBefehl> _lst = new List<ToSendBefehl>
            {
                new ToSendBefehl { Befehl = "$gdio, UHF1\r\n", WaitTime = 250 }
            };

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Korrekturdatenquelle_Einstellen(eKorrekturdaten _eKorrekturdaten)
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // Funkmodem sets UHF1 to auto and Verbindung sets it to none, the two values
            // Parser_Korrekturdatenquelle maps back. Both cases then send the same COM2 CMD line.
            // Any other value, such as Unknown, gives an empty list.
            switch (_eKorrekturdaten)
            {
                case eKorrekturdaten.Funkmodem:
                    _lst.Add(new ToSendBefehl { Befehl = "$sdio, UHF1, auto\r\n", WaitTime = 250 });
                    _lst.Add(new ToSendBefehl { Befehl = "$sdio, COM2, CMD\r\n", WaitTime = 250 });
                    break;
                case eKorrekturdaten.Verbindung:
                    _lst.Add(new ToSendBefehl { Befehl = "$sdio, UHF1, none\r\n", WaitTime = 250 });
                    _lst.Add(new ToSendBefehl { Befehl = "$sdio, COM2, CMD\r\n", WaitTime = 250 });
                    break;
            }
            
            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // Stream1 gets GGA on COM3 with a WaitTime of 500 and is set first, before Stream2 is
            // switched off and the eccf line is added.
            _lst.Add(new ToSendBefehl { Befehl = "setNMEAOutput, Stream1, COM3, GGA, sec1\r\n", WaitTime = 500 });
            // This command and the following save command end with a line break, like the other
            // commands in this class.
            _lst.Add(new ToSendBefehl { Befehl = "setNMEAOutput, Stream2, none, none, off\r\n", WaitTime = 100 });

            _lst.Add(new ToSendBefehl { Befehl = "eccf, Current, Boot\r\n", WaitTime = 100 });

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Ermitteln()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // A single spm line with Auto and a WaitTime of 1000, with no eccf line after it.
            _lst.Add(new ToSendBefehl { Befehl = "spm, Static, StandAlone+DGPS, Auto\r\n", Antwort = "$R: spm, Static, StandAlone+DGPS, Auto\r\n  PVTMode, Static, StandAlone+DGPS, auto, off", WaitTime = 1000 });

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // Rounding and culture work as follows: 11.5 stays "11.5", and an altitude of 512.25
            // under a German culture becomes "512,25" and then 512.25. Altitude keeps all its
            // digits.
            _lst.Add(new ToSendBefehl { Befehl = "sspg, Geodetic1, " + Math.Round(Latitude, 9).ToString().Replace(",", ".") + ", " + Math.Round(Longitude, 9).ToString().Replace(",", ".") + ", " + Altitude.ToString().Replace(",", ".") + ", WGS84" + "\r\n", Antwort = "$R: sspg, Geodetic1,", WaitTime = 100 });

            // The spm line names Geodetic1, which the sspg line above has just filled, and the
            // eccf line follows both.
            _lst.Add(new ToSendBefehl { Befehl = "spm, Static, StandAlone+DGPS, Geodetic1\r\n", Antwort = "$R: spm, Static, StandAlone+DGPS, Geodetic1\r\n  PVTMode, Static, StandAlone+DGPS, Geodetic1, off", WaitTime = 100 });

            _lst.Add(new ToSendBefehl
            {
                Befehl = "eccf, Current, Boot\r\n",
                WaitTime = 100
            });

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Basis()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Rover()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Restart_Receiver()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            _lst.Add(new ToSendBefehl { Befehl = "exeResetReceiver, Hard, none\r\n", WaitTime = 100 });

            return _lst;
        }
        #endregion
    }
}
