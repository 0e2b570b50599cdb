/*
 * Builds command lists for several receiver types. There are two kinds: $PASHQ queries, and the
 * text sequences of the ..._Septentrio builders, which use sgpf, sdio, spm, sspg and SL lines.
 * Public entry points either return a fixed list or pick a private builder from Receiver_Data:
 * Einstellungen_Receiver chooses by Receivertyp and Einstellungen_Basis by Hersteller, and
 * unmatched values give an empty list. Many entries also carry Antwort, the reply text expected
 * back, and EBefehl, a tag naming what a query asks for. In the radio sequences order matters:
 * GPIO levels and port pairing are set first, the SL lines run in the middle, and the closing
 * lines set the ports again.
 */
using System;
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    static class CL_ReceiverBefehle_SP80_V2
    {
        /// <summary>
        /// Returns a batch of identification, radio and status queries in one list, each with
        /// WaitTime 0. The interface query comes last here, while Receiver_Typ sends it first.
        /// </summary>
        public static List<ToSendBefehl> Receiver_All()
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RID\r\n", WaitTime = 0 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RDP,PAR,D\r\n", WaitTime = 0 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RDP,CHT,D\r\n", WaitTime = 0 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,NTR\r\n", WaitTime = 0 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,MDM\r\n", WaitTime = 0 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,BLN\r\n", WaitTime = 0 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,BLN\r\n", WaitTime = 0 });
            _l.Add(new ToSendBefehl { Befehl = "$getReceiverInterface\r\n", WaitTime = 0 });

            return _l;
        }

        /// <summary>
        /// Same two queries in the same order as the V1 Receiver_Typ, but without the data
        /// parameter.
        /// </summary>
        public static List<ToSendBefehl> Receiver_Typ()
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();
            _l.Add(new ToSendBefehl { Befehl = "$getReceiverInterface\r\n", WaitTime = 0 });
            _l.Add(new ToSendBefehl { Befehl = "$PASHQ,RID\r\n", WaitTime = 0 });
            return _l;
        }

        /// <summary>
        /// SP_80 and SP_60 share the Spectra list, and OBMENO_Basis_V1 and MiraQLX_3G share the
        /// Septentrio list. Any other Receivertyp yields an empty list, so the caller gets nothing
        /// to send rather than an exception.
        /// </summary>
        public static List<ToSendBefehl> Einstellungen_Receiver(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            switch (_Receiver_Daten.Receivertyp)
	        {
                case eReceiverType.SP_80:
                case eReceiverType.SP_60:
                    return Einstellungen_Receiver_Spectra();

                case eReceiverType.OBMENO_Basis_V1:
                case eReceiverType.MiraQLX_3G:
                    return Einstellungen_Receiver_Septentrio();

                default:
                    return new List<ToSendBefehl>();
	        }
           
        }

        private static List<ToSendBefehl> Einstellungen_Receiver_Spectra()
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "\r\n", WaitTime = 0 });    

            return _l;
        }

        /// <summary>
        /// Each Antwort is the full echo expected back: "$R: " plus the command, then a
        /// GPIOFunctionality or DataInOut line, then the "COM3&gt;" prompt. A changed command
        /// string therefore needs its Antwort changed to match.
        /// </summary>
        private static List<ToSendBefehl> Einstellungen_Receiver_Septentrio()
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            // The opening block sets GP1 high and GP2 and GP3 low. The closing block further down
            // sets the opposite levels, so both blocks must be kept in step.
            _l.Add(new ToSendBefehl { Befehl = "sgpf, GP1, Output, none, LevelHigh\r\n", WaitTime = 100,
                Antwort = "$R: sgpf, GP1, Output, none, LevelHigh\r\n  GPIOFunctionality, GP1, Output, none, LevelHigh\r\nCOM3>",
                EBefehl = eBefehl.None });

            _l.Add(new ToSendBefehl { Befehl = "sgpf, GP2, Output, none, LevelLow\r\n", WaitTime = 100,
                Antwort = "$R: sgpf, GP2, Output, none, LevelLow\r\n  GPIOFunctionality, GP2, Output, none, LevelLow\r\nCOM3>",
                EBefehl = eBefehl.None });

            _l.Add(new ToSendBefehl { Befehl = "sgpf, GP3, Output, none, LevelLow\r\n", WaitTime = 100,
                Antwort = "$R: sgpf, GP3, Output, none, LevelLow\r\n  GPIOFunctionality, GP3, Output, none, LevelLow\r\nCOM3>",
                EBefehl = eBefehl.None });
            

            // Pairs COM2 and COM3 through DC1 and DC2 in opposite directions. The '+' and SL lines
            // that follow are written while this pairing is active.
            _l.Add(new ToSendBefehl { Befehl = "sdio,COM2,DC1,DC2\r\n", WaitTime = 100,
                Antwort = "$R: sdio,COM2,DC1,DC2\r\n  DataInOut, COM2, DC1, DC2, (on)\r\nCOM3>",
                EBefehl = eBefehl.None });

            _l.Add(new ToSendBefehl { Befehl = "sdio,COM3,DC2,DC1\r\n", WaitTime = 100,
                Antwort = "$R: sdio,COM3,DC2,DC1\r\n  DataInOut, COM3, DC2, DC1, (on)\r\nCOM3>",
                EBefehl = eBefehl.None });

            // Lead-in to the radio block: an entry with WaitTime 100, then three single '+' writes
            // with WaitTime 100 each and one entry with WaitTime 500. The SL queries come only
            // after this sequence.
            _l.Add(new ToSendBefehl { Befehl = "", WaitTime = 100 });

            // ------------------------------------------
            _l.Add(new ToSendBefehl { Befehl = "+", WaitTime = 100 });
            _l.Add(new ToSendBefehl { Befehl = "+", WaitTime = 100 });
            _l.Add(new ToSendBefehl { Befehl = "+", WaitTime = 100 });
            _l.Add(new ToSendBefehl { Befehl = "", WaitTime = 500 });


            // Queries the channel and the protocol. The EBefehl tags Funkkanal and Protokoll name
            // which value each reply answers.
            _l.Add(new ToSendBefehl
            {
                Befehl = "SL$F?\r\n",
                WaitTime = 200,
                EBefehl = eBefehl.Funkkanal
            });

            _l.Add(new ToSendBefehl
            {
                Befehl = "SL@S?\r\n",
                WaitTime = 200,
                EBefehl = eBefehl.Protokoll
            });


            // The loop runs for _iChannel 1 to 29, since the bound 30 is excluded. That gives 29
            // queries from "SL$L?1\r\n" to "SL$L?29\r\n", each tagged Funkkanalliste.
            for (int _iChannel = 1; _iChannel < 30; _iChannel++)
            {
                _l.Add(new ToSendBefehl
                {
                    Befehl = "SL$L?" + _iChannel.ToString() + "\r\n",
                    WaitTime = 100,
                    EBefehl = eBefehl.Funkkanalliste
                });
            }

            _l.Add(new ToSendBefehl { Befehl = "", WaitTime = 100 });
            // The S line follows the SL lines in both radio sequences. The two sdio lines after it
            // set the COM2 and COM3 data formats to the values their Antwort echoes show (RTCMv3
            // and NMEA).
            _l.Add(new ToSendBefehl { Befehl = "SSSSSSSSSS\r\n", WaitTime = 100 });
            
            _l.Add(new ToSendBefehl { Befehl = "sdio, COM2, none, RTCMv3\r\n", WaitTime = 200,
                Antwort = "$R: sdio, COM2, none, RTCMv3\r\n  DataInOut, COM2, none, RTCMv3, (on)\r\nCOM3>" });
            
            _l.Add(new ToSendBefehl { Befehl = "sdio, COM3, auto, NMEA\r\n", WaitTime = 200,
                Antwort = "$R: sdio, COM3, auto, NMEA\r\n  DataInOut, COM3, auto, NMEA, (on)\r\nCOM3>" });

            // Closing GPIO block with the levels reversed against the opening one: GP1 low, GP2
            // and GP3 high.
            _l.Add(new ToSendBefehl { Befehl = "sgpf, GP1, Output, none, LevelLow\r\n", WaitTime = 100,
                Antwort = "$R: sgpf, GP1, Output, none, LevelLow\r\n  GPIOFunctionality, GP1, Output, none, LevelLow\r\nCOM3>",
                EBefehl = eBefehl.None });

            _l.Add(new ToSendBefehl { Befehl = "sgpf, GP2, Output, none, LevelHigh\r\n", WaitTime = 100,
                Antwort = "$R: sgpf, GP2, Output, none, LevelHigh\r\n  GPIOFunctionality, GP2, Output, none, LevelHigh\r\nCOM3>",
                EBefehl = eBefehl.None });
            
            _l.Add(new ToSendBefehl { Befehl = "sgpf, GP3, Output, none, LevelHigh\r\n", WaitTime = 100,
                Antwort = "$R: sgpf, GP3, Output, none, LevelHigh\r\n  GPIOFunctionality, GP3, Output, none, LevelHigh\r\nCOM3>",
                EBefehl = eBefehl.None });

            // This pairing uses COM1 with COM3, where the opening block used COM2.
            _l.Add(new ToSendBefehl { Befehl = "sdio,COM1,DC1,DC2\r\n", WaitTime = 100,
                Antwort = "$R: sdio,COM1,DC1,DC2\r\n  DataInOut, COM1, DC1, DC2, (on)\r\nCOM3>",
                EBefehl = eBefehl.None });

            _l.Add(new ToSendBefehl { Befehl = "sdio,COM3,DC2,DC1\r\n", WaitTime = 100,
                Antwort = "$R: sdio,COM3,DC2,DC1\r\n  DataInOut, COM3, DC2, DC1, (on)\r\nCOM3>",
                EBefehl = eBefehl.None });

            // Ends with a bare line feed, unlike the other lines, and is matched against the short
            // reply "@PS,1".
            _l.Add(new ToSendBefehl { Befehl = "#PSPO,1\n", WaitTime = 100,
                Antwort = "@PS,1",
                EBefehl = eBefehl.None});

            // ------------------------------------------

            _l.Add(new ToSendBefehl { Befehl = "SSSSSSSSSS\r\n", WaitTime = 100 });

            // After another S line, the COM2/COM3 pairing from the opening is set again, so the
            // list ends with the same links it started with.
            _l.Add(new ToSendBefehl { Befehl = "sdio,COM2,DC1,DC2\r\n", WaitTime = 100,
                Antwort = "$R: sdio,COM2,DC1,DC2\r\n  DataInOut, COM2, DC1, DC2, (on)\r\nCOM3>",
                EBefehl = eBefehl.None });


            _l.Add(new ToSendBefehl { Befehl = "sdio,COM3,DC2,DC1\r\n", WaitTime = 100,
                Antwort = "$R: sdio,COM3,DC2,DC1\r\n  DataInOut, COM3, DC2, DC1, (on)\r\nCOM3>",
                EBefehl = eBefehl.None });

            return _l;
        }

        /// <summary>
        /// Uses the same opening as Einstellungen_Receiver_Septentrio: the same GPIO levels, the
        /// same COM2/COM3 pairing and the same '+' lead-in. It then writes channel and protocol
        /// with SL$F= and SL@S=, each expecting "OK". It finishes by setting the RTCMv3 and NMEA
        /// port formats and does not run the reversed GPIO block.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Einstellen_Septentrio(int Kanal, eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "sgpf, GP1, Output, none, LevelHigh\r\n", WaitTime = 100,
                Antwort = "$R: sgpf, GP1, Output, none, LevelHigh\r\n  GPIOFunctionality, GP1, Output, none, LevelHigh\r\nCOM3>",
                EBefehl = eBefehl.None });

            _l.Add(new ToSendBefehl { Befehl = "sgpf, GP2, Output, none, LevelLow\r\n", WaitTime = 100,
                Antwort = "$R: sgpf, GP2, Output, none, LevelLow\r\n  GPIOFunctionality, GP2, Output, none, LevelLow\r\nCOM3>",
                EBefehl = eBefehl.None });

            _l.Add(new ToSendBefehl { Befehl = "sgpf, GP3, Output, none, LevelLow\r\n", WaitTime = 100,
                Antwort = "$R: sgpf, GP3, Output, none, LevelLow\r\n  GPIOFunctionality, GP3, Output, none, LevelLow\r\nCOM3>",
                EBefehl = eBefehl.None });


            _l.Add(new ToSendBefehl { Befehl = "sdio,COM2,DC1,DC2\r\n", WaitTime = 100,
                Antwort = "$R: sdio,COM2,DC1,DC2\r\n  DataInOut, COM2, DC1, DC2, (on)\r\nCOM3>",
                EBefehl = eBefehl.None });

            _l.Add(new ToSendBefehl { Befehl = "sdio,COM3,DC2,DC1\r\n", WaitTime = 100,
                Antwort = "$R: sdio,COM3,DC2,DC1\r\n  DataInOut, COM3, DC2, DC1, (on)\r\nCOM3>",
                EBefehl = eBefehl.None });

            _l.Add(new ToSendBefehl { Befehl = "", WaitTime = 100});


            _l.Add(new ToSendBefehl { Befehl = "+", WaitTime = 100 });
            _l.Add(new ToSendBefehl { Befehl = "+", WaitTime = 100 });
            _l.Add(new ToSendBefehl { Befehl = "+", WaitTime = 100 });
            _l.Add(new ToSendBefehl { Befehl = "", WaitTime = 500 });

            // The channel is sent as decimal text, e.g. Kanal 5 becomes "SL$F=5".
            _l.Add(new ToSendBefehl { Befehl = "SL$F=" + Kanal.ToString(), Antwort = "OK" , WaitTime = 200 });
            // The protocol number is the enum value minus 10, so an enum value of 12 is sent as
            // "SL@S=2". The V1 builders send the unshifted value in $PASHS,RDP.
            _l.Add(new ToSendBefehl { Befehl = "SL@S=" + ((int)Protokoll - 10).ToString(), Antwort = "OK", WaitTime = 200 });
            _l.Add(new ToSendBefehl { Befehl = "SSSSSSSSSS\r\n", WaitTime = 100 });

            _l.Add(new ToSendBefehl { Befehl = "sdio, COM2, none, RTCMv3\r\n", WaitTime = 200,
                Antwort = "$R: sdio, COM2, none, RTCMv3\r\n  DataInOut, COM2, none, RTCMv3, (on)\r\nCOM3>" });

            _l.Add(new ToSendBefehl { Befehl = "sdio, COM3, auto, NMEA\r\n", WaitTime = 200,
                Antwort = "$R: sdio, COM3, auto, NMEA\r\n  DataInOut, COM3, auto, NMEA, (on)\r\nCOM3>" });

            return _l;
        }

        /// <summary>
        /// Chooses by Hersteller rather than by Receivertyp as Einstellungen_Receiver does. Other
        /// makers get an empty list.
        /// </summary>
        public static List<ToSendBefehl> Einstellungen_Basis(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return Einstellungen_Basis_Septentrio();

                case eReceiverHersteller.Spectra:
                    return Einstellungen_Basis_Spectra();

                default:
                    return new List<ToSendBefehl>();
            }
        }

        private static List<ToSendBefehl> Einstellungen_Basis_Septentrio()
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "\r\n", WaitTime = 0 });

            return _l;
        }

        private static List<ToSendBefehl> Einstellungen_Basis_Spectra()
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "\r\n", WaitTime = 0 });

            return _l;
        }

        /// <summary>
        /// A single spm command with WaitTime 1000, the longest wait in this class. Its Antwort is
        /// the echo plus a PVTMode line reporting "auto".
        /// </summary>
        public static List<ToSendBefehl> Basis_Position_Ermittel_Septentrio()
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "spm, Static, StandAlone+DGPS, Auto\r\n", Antwort = "$R: spm, Static, StandAlone+DGPS, Auto\r\n  PVTMode, Static, StandAlone+DGPS, auto, off", WaitTime = 1000});

            return _l;
        }

        /// <summary>
        /// Three steps in a fixed order: sspg stores the coordinates under Geodetic1, spm then
        /// selects static mode naming Geodetic1, and eccf with Current and Boot comes last so it
        /// follows both changes. The sspg Antwort is only a prefix because the echoed numbers vary.
        /// </summary>
        public static List<ToSendBefehl> Basis_Position_Setzten_Septentrio_OBMENO_Basis(double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            // Latitude and longitude are rounded to 9 decimals; altitude is not rounded. ToString
            // uses the current culture, and Replace turns a comma decimal separator into a dot.
            // Example in a German culture: 48.1234567891 → 48.123456789 → "48,123456789" →
            // "48.123456789".
            _l.Add(new ToSendBefehl { Befehl = "sspg, Geodetic1, " + Math.Round(Latitude, 9).ToString().Replace(",", ".") + ", " +  
                Math.Round(Longitude, 9).ToString().Replace(",", ".") +  ", " + Altitude.ToString().Replace(",", ".") + 
                ", WGS84\r\n", Antwort = "$R: sspg, Geodetic1,", WaitTime = 100 });

            _l.Add(new ToSendBefehl { Befehl = "spm, Static, StandAlone+DGPS, Geodetic1\r\n", Antwort = "$R: spm, Static, StandAlone+DGPS, Geodetic1\r\n  PVTMode, Static, StandAlone+DGPS, Geodetic1, off", WaitTime = 100 });

            _l.Add(new ToSendBefehl { Befehl = "eccf, Current, Boot\r\n", WaitTime = 100});

            return _l;
        }


        /// <summary>
        /// Identical to the OBMENO_Basis variant.
        /// </summary>
        public static List<ToSendBefehl> Basis_Position_Setzten_Septentrio_APS3(double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> _l = new List<ToSendBefehl>();

            _l.Add(new ToSendBefehl { Befehl = "sspg, Geodetic1, " + Math.Round(Latitude, 9).ToString().Replace(",", ".") + ", " +  
                Math.Round(Longitude, 9).ToString().Replace(",", ".") +  ", " + Altitude.ToString().Replace(",", ".") + 
                ", WGS84\r\n", Antwort = "$R: sspg, Geodetic1,", WaitTime = 100 });

            _l.Add(new ToSendBefehl { Befehl = "spm, Static, StandAlone+DGPS, Geodetic1\r\n", Antwort = "$R: spm, Static, StandAlone+DGPS, Geodetic1\r\n  PVTMode, Static, StandAlone+DGPS, Geodetic1, off", WaitTime = 100 });

            _l.Add(new ToSendBefehl { Befehl = "eccf, Current, Boot\r\n", WaitTime = 100});

            return _l;
        }

        #region Umrechnungen

        /// <summary>
        /// Same ddmm.mmmm to degrees conversion as in CL_ReceiverBefehle_SP80_V1. Example: 1130.5 →
        /// 11.305, floor 11, then 0.305 × 5/3 ≈ 0.5083, giving ≈ 11.5083.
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
