/*
 * Builds the command lists for one receiver family, but does not send or parse anything itself.
 * Each method returns a fresh List<ToSendBefehl> in send order: Befehl is the text to write and
 * WaitTime is the wait attached to it. Set commands start with $PASHS and queries with $PASHQ.
 * Each radio-modem set is followed by the matching query so the reply can refresh the stored
 * settings. The read-all method joins the smaller query lists, and the DIF, RDP and CPD replies
 * match the message names CL_Receiver_Parser_SP80_V1 dispatches on, which fills the clReceiverData
 * values some setters later read back.
 */
using System;
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    static class CL_ReceiverBefehle_SP80_V1
    {
        #region Auslesen
        /// <summary>
        /// Returns two identification queries, the interface query first and then $PASHQ,RID. The
        /// list is the same whatever clReceiverData holds.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Typ(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();
            
            _l.Add(new ToSendBefehl { Befehl = "$getReceiverInterface\r\n", WaitTime = 0 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RID\r\n", WaitTime = 0 });
            
            return _l;
        }

        /// <summary>
        /// Joins three read lists in a fixed order: correction source (DIF,PRT), then radio
        /// parameters and channel table (RDP,PAR,D and RDP,CHT,D), then position mode (CPD,MOD).
        /// That is four queries in total, so editing any sub-list changes this list too.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();
            
            foreach (ToSendBefehl _Befehl in Receiver_Korrekturdatenquelle_Auslesen(clReceiverData))
            {
                _l.Add(_Befehl);
            }

            foreach (ToSendBefehl _Befehl in Funkmodem_Auslesen(clReceiverData))
            {
                _l.Add(_Befehl);
            }

            foreach (ToSendBefehl _Befehl in Receiver_Modus_Auslesen(clReceiverData))
            {
                _l.Add(_Befehl);
            }

            return _l;
        }
        #endregion

        #region Funkmodem
        /// <summary>
        /// Sets channel and protocol in one RDP,PAR line, then queries the same parameters so the
        /// parsed reply updates Einstellungen_Funkmodem. For example, Kanal 3 and a protocol whose
        /// enum value is 1 give "$PASHS,RDP,PAR,D,XDL,3,AUT,1\r\n". The set carries WaitTime 50 and
        /// the query 0.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, int Kanal, eRadioProtocol Protocol)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "$PASHS,RDP,PAR,D,XDL," + Kanal.ToString() + ",AUT," + ((int)Protocol).ToString() + "\r\n", WaitTime = 50 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RDP,PAR,D\r\n", WaitTime = 0 });

            return _l;
        }

        /// <summary>
        /// The parameter query comes first, followed by the channel-table query taken from
        /// Funkmodem_Kanalliste_Auslesen, so a full radio read is two commands.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RDP,PAR,D\r\n", WaitTime = 0 });

            foreach (ToSendBefehl _Befehl in Funkmodem_Kanalliste_Auslesen(clReceiverData))
            {
                _l.Add(_Befehl);
            }
            
            return _l;
        }

        /// <summary>
        /// Only the channel comes from the caller; the protocol is taken from the stored
        /// Einstellungen_Funkmodem.Protokoll, which Parser_Funkmodem fills from an RDP,PAR reply.
        /// Because the set line always carries both values, whatever protocol is stored is written
        /// back as it stands.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, int Kanal)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "$PASHS,RDP,PAR,D,XDL," + Kanal.ToString() + ",AUT," + ((int)clReceiverData.Einstellungen_Funkmodem.Protokoll).ToString() + "\r\n", WaitTime = 50 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RDP,PAR,D\r\n", WaitTime = 0 });

            return _l;
        }

        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RDP,PAR,D\r\n", WaitTime = 0 });

            return _l;
        }

        /// <summary>
        /// Mirrors the channel setter: the protocol comes from the argument and the channel from
        /// the stored AktiverKanal, followed by the same set-then-query pair.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, eRadioProtocol Protocol)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "$PASHS,RDP,PAR,D,XDL," + clReceiverData.Einstellungen_Funkmodem.AktiverKanal.ToString() + ",AUT," + ((int)Protocol).ToString() + "\r\n", WaitTime = 50 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RDP,PAR,D\r\n", WaitTime = 0 });

            return _l;
        }

        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RDP,PAR,D\r\n", WaitTime = 0});

            return _l;
        }

        /// <summary>
        /// The reply to this query is read by Parser_Funkmodem_Funkkanal, which rebuilds Kanalliste
        /// from it.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Kanalliste_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();
            
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RDP,CHT,D\r\n", WaitTime = 0});
            
            return _l;
        }
        #endregion

        #region Receiver

        /// <summary>
        /// The reply is read by Parser_Modus, which recognises ROV and BAS.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,CPD,MOD\r\n", WaitTime = 0 });

            return _l;
        }

        /// <summary>
        /// The base and rover setters differ only in the mode token and the wait: BAS uses WaitTime
        /// 0 and ROV uses 50.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "$PASHS,CPD,MOD,BAS\r\n", WaitTime = 0 });

            return _l;
        }

        internal static List<ToSendBefehl> Receiver_Modus_Rover_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "$PASHS,CPD,MOD,ROV\r\n", WaitTime = 50 });
            
            return _l;
        }
        #endregion

        internal static List<ToSendBefehl> Receiver_Korrekturdatenquelle_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            // Antwort holds the reply prefix expected for this query. Its DIF name is what the
            // parser dispatches on before reading the source letter from field 3.
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,DIF,PRT\r\n", WaitTime = 50, Antwort = "$PASHR,DIF,PRT" });

            return _l;
        }

        /// <summary>
        /// Maps the enum to a port letter, using the same letters Parser_Korrekturdatenquelle
        /// decodes: Verbindung → C, Funkmodem → D, SIM → P. Any other value, such as Unknown,
        /// matches no case and yields an empty list, so nothing is sent.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Korrekturdatenquelle_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, eKorrekturdaten _eKorrekturdaten)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();
            switch (_eKorrekturdaten)
            {
                case eKorrekturdaten.Verbindung:
                    _l.Add(new ToSendBefehl { Befehl = "$PASHS,DIF,PRT,C\r\n", WaitTime = 50 });
                    break;

                case eKorrekturdaten.Funkmodem:
                    _l.Add(new ToSendBefehl { Befehl = "$PASHS,DIF,PRT,D\r\n", WaitTime = 50 });
                    break;

                case eKorrekturdaten.SIM:
                    _l.Add(new ToSendBefehl { Befehl = "$PASHS,DIF,PRT,P\r\n", WaitTime = 50 });
                    break;
            }
            
            return _l;
        }

        #region Basis
        internal static List<ToSendBefehl> Basis_Position_Ermitteln(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();


            _l.Add(new ToSendBefehl { Befehl = "\r\n", WaitTime = 0});
            
            return _l;
        }

        internal static List<ToSendBefehl> Basis_Position_Setzen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "\r\n", WaitTime = 0});

            return _l;
        }
        #endregion

        #region Allgemein
        internal static List<ToSendBefehl> Reset_Receiver_Basis(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "\r\n", WaitTime = 0});

            return _l;
        }

        internal static List<ToSendBefehl> Reset_Receiver_Rover(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "\r\n", WaitTime = 0});

            return _l;
        }

        internal static List<ToSendBefehl> Restart_Receiver(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "\r\n", WaitTime = 0});

            return _l;
        }
        #endregion

        #region Umrechnungen

        /// <summary>
        /// Converts a ddmm.mmmm value to decimal degrees. Dividing by 100 puts whole degrees in the
        /// integer part and minutes/100 in the fraction, and fraction × 5/3 equals minutes/60.
        /// Example: 4807.038 → 48.07038, floor 48, then 0.07038 × 5/3 ≈ 0.1173, giving ≈ 48.1173.
        /// </summary>
        private static double DMm_in_DEG(double Min_Sec)
        {
            //Dezimalminuten = Teiler(Grad; 100) + (Minuten/100) * 5 / 3
            double _Temp = Math.Floor(Min_Sec / 100);
            double _Min = ((Min_Sec / 100) - _Temp) * 5 / 3;
            double _DEG = _Temp + (_Min);

            return _DEG;
        }

        #endregion
    }
}
