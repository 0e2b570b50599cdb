/*
 * Builds ordered lists of ToSendBefehl entries, each pairing a command text with a WaitTime and,
 * for some, an expected Antwort or an eBefehl tag; nothing here sends anything. The internal
 * methods put their lists together by appending the entries of private builders in order, so list
 * order is command order. Every internal Funkmodem method wraps its modem commands between
 * FunkmodemDaisyChain_Aufbau and FunkmodemDaisyChain_Abbau. The two modem setters then append the
 * eccf line from SaveKonfig after the chain is closed. Each call returns a new list, and no state
 * is shared between calls.
 */
using System;
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// Die kompletten Befehlsreihen für das Empfängermodul.
    /// </summary>
    static class CL_ReceiverBefehle_Receiverbox_V1
    {
        #region Receiver
        /// <summary>
        /// Die kompletten Befehlsreihen für das Empfängermodul.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen()
        {
            // Puts the full modem read-out before the mode query: 3 + 2 + 30 + 1 + 4 = 40 modem
            // entries, then the single $gpm entry, 41 in all.
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            foreach (ToSendBefehl _tsb in Funkmodem_Auslesen())
            {
                _lst.Add(_tsb);
            }

            foreach (ToSendBefehl _tsb in Receiver_Modus_Auslesen())
            {
                _lst.Add(_tsb);
            }

            return _lst;
        }
        #endregion

        #region PacCrest

        /// <summary>
        /// Returns a one-entry list with the eccf line, the same line the Receivermodus methods add
        /// inline after their changes.
        /// </summary>
        private static List<ToSendBefehl> SaveKonfig()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            _lst.Add(new ToSendBefehl
            {
                Befehl = "eccf, Current, Boot\r\n",
                WaitTime = 100
            });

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

            // The chain is built once and torn down once around all three reads. The public read
            // methods are not reused here because each of them would open and close the chain
            // again.
            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Aufbau())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in Funkmodem_Funkkanal_Auslesen_ohne_DaisyChain())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in Funkmodem_Funkkanalliste_Auslesen_ohne_DaisyChain())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in Funkmodem_Funkprotokoll_Auslesen_ohne_DaisyChain())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Abbau())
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

            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Aufbau())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in Funkmodem_Funkkanal_Einstellen_ohne_DaisyChain(Kanal))
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Abbau())
            {
                _lst.Add(_tsb);
            }
            // Saving comes after Abbau, so the eccf line goes out after the closing sdio lines
            // have set COM1 and COM2 back to auto.
            foreach (ToSendBefehl _tsb in SaveKonfig())
            {
                _lst.Add(_tsb);
            }

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Funkmodemmodul.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Aufbau())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in Funkmodem_Funkkanal_Auslesen_ohne_DaisyChain())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Abbau())
            {
                _lst.Add(_tsb);
            }

            return _lst;
        }
        private static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen_ohne_DaisyChain(int Kanal)
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // Kanal is written as plain decimal text, so 7 gives SL$F=7. Unlike the queries, this
            // entry expects OK as Antwort.
            _lst.Add(new ToSendBefehl { Befehl = "SL$F=" + Kanal.ToString(), Antwort = "OK", WaitTime = 200 });

            return _lst;
        }
        private static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen_ohne_DaisyChain()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // The SL$F? query carries no eBefehl tag; only the SL$ entry after it is tagged
            // Funkkanal.
            _lst.Add(new ToSendBefehl { Befehl = "SL$F?\r\n", WaitTime = 100 });
            _lst.Add(new ToSendBefehl { Befehl = "SL$\r\n", WaitTime = 100, EBefehl = eBefehl.Funkkanal });

            return _lst;
        }


        /// <summary>
        /// Die kompletten Befehlsreihen für das Funkmodemmodul.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Aufbau())
            {
                _lst.Add(_tsb);
            }

            // The number sent is the enum's integer value minus 10: a member whose value is 12 is
            // sent as SL@S=2, and one whose value is 10 as SL@S=0.
            _lst.Add(new ToSendBefehl { Befehl = "SL@S=" + ((int)Protokoll - 10).ToString(), Antwort = "OK", WaitTime = 200 });

            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Abbau())
            {
                _lst.Add(_tsb);
            }

            foreach (ToSendBefehl _tsb in SaveKonfig())
            {
                _lst.Add(_tsb);
            }

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Funkmodemmodul.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Aufbau())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in Funkmodem_Funkprotokoll_Auslesen_ohne_DaisyChain())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Abbau())
            {
                _lst.Add(_tsb);
            }

            return _lst;
        }
        private static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen_ohne_DaisyChain(eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            _lst.Add(new ToSendBefehl { Befehl = "SL@S=" + ((int)Protokoll - 10).ToString(), Antwort = "OK", WaitTime = 200 });

            return _lst;
        }
        private static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen_ohne_DaisyChain()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // This is the only entry in the protocol read-out, and it carries the Protokoll tag.
            _lst.Add(new ToSendBefehl { Befehl = "SL@S?\r\n", WaitTime = 100, EBefehl = eBefehl.Protokoll });

            return _lst;
        }



        /// <summary>
        /// Die kompletten Befehlsreihen für das Funkmodemmodul.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanalliste_Auslesen()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Aufbau())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in Funkmodem_Funkkanalliste_Auslesen_ohne_DaisyChain())
            {
                _lst.Add(_tsb);
            }
            foreach (ToSendBefehl _tsb in FunkmodemDaisyChain_Abbau())
            {
                _lst.Add(_tsb);
            }

            return _lst;
        }
        private static List<ToSendBefehl> Funkmodem_Funkkanalliste_Auslesen_ohne_DaisyChain()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // Builds 30 queries with indices 0 through 29 (SL$L?0 up to SL$L?29). Each is tagged
            // Funkkanalliste, which gives a summed WaitTime of 30 × 50 = 1500 for the list.
            for (int i = 0; i < 30; i++)
            {
                _lst.Add(new ToSendBefehl
                {
                    Befehl = "SL$L?" + i.ToString() + "\r\n",
                    WaitTime = 50,
                    EBefehl = eBefehl.Funkkanalliste
                });
            }

            return _lst;
        }

        private static List<ToSendBefehl> FunkmodemDaisyChain_Aufbau()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // The two sdio lines set COM2 and COM1 to DC1 and DC2 in opposite order. Both Antwort
            // texts end with the COM1> prompt.
            _lst.Add(new ToSendBefehl
            {
                Befehl = "sdio,COM2,DC1,DC2\r\n",
                WaitTime = 100,
                Antwort = "$R: sdio,COM2,DC1,DC2\r\n  DataInOut, COM2, DC1, DC2, (on)\r\nCOM1>",
                EBefehl = eBefehl.None
            });
            _lst.Add(new ToSendBefehl
            {
                Befehl = "sdio,COM1,DC2,DC1\r\n",
                WaitTime = 100,
                Antwort = "$R: sdio,COM1,DC2,DC1\r\n  DataInOut, COM1, DC2, DC1, (on)\r\nCOM1>",
                EBefehl = eBefehl.None
            });
            // SL+++ follows only after both sdio lines and expects OK, like the other SL setters.
            _lst.Add(new ToSendBefehl
            {
                Befehl = "SL+++\r\n",
                Antwort = "OK",
                WaitTime = 100,
                EBefehl = eBefehl.None
            });

            return _lst;
        }
        private static List<ToSendBefehl> FunkmodemDaisyChain_Abbau()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // Teardown runs in this order: SL++0, then the S line with a WaitTime of 1000, and
            // only then the two sdio lines. Those sdio lines set COM2 to auto/none and COM1 to
            // auto/SBF+NMEA.
            _lst.Add(new ToSendBefehl
            {
                Befehl = "SL++0\r\n",
                WaitTime = 100,
                EBefehl = eBefehl.None
            });

            _lst.Add(new ToSendBefehl { Befehl = "SSSSSSSSSS\r\n", WaitTime = 1000 });

            // These sdio lines have a space after each comma, unlike those in Aufbau, and their
            // Antwort texts echo that spacing exactly.
            _lst.Add(new ToSendBefehl
            {
                Befehl = "sdio, COM2, auto, none\r\n",
                WaitTime = 100,
                Antwort = "$R: sdio, COM2, auto, none\r\n  DataInOut, COM2, auto, none, (on)\r\nCOM1>"
            });
            _lst.Add(new ToSendBefehl
            {
                Befehl = "sdio, COM1, auto, SBF+NMEA\r\n",
                WaitTime = 100,
                Antwort = "$R: sdio, COM1, auto, SBF+NMEA\r\n  DataInOut, COM1, auto, SBF+NMEA, (on)\r\nCOM1>"
            });

            return _lst;
        }
        #endregion

        #region Receivermodus
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen()
        {
            // A single $gpm entry with WaitTime 250; Receiver_Einstellungen_Auslesen appends it
            // after the modem read-out.
            List<ToSendBefehl> _lst = new List<ToSendBefehl>
            {
                new ToSendBefehl { Befehl = "$gpm\r\n", WaitTime = 250 }
            };

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // Stream1 gets GGA on COM3 at sec1 with a WaitTime of 500, then Stream2 is switched
            // off. The eccf line comes after both changes.
            _lst.Add(new ToSendBefehl { Befehl = "setNMEAOutput, Stream1, COM3, GGA, sec1\r\n", WaitTime = 500 });
            _lst.Add(new ToSendBefehl { Befehl = "setNMEAOutput, Stream2, none, none, off\r\n", WaitTime = 100 });

            // This save command ends with a line break, like the save commands elsewhere.
            _lst.Add(new ToSendBefehl { Befehl = "eccf, Current, Boot\r\n", WaitTime = 100 });

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Ermitteln()
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // A single spm line with Auto as its last field and a WaitTime of 1000. No eccf line
            // follows, unlike in Basis_Position_Setzen.
            _lst.Add(new ToSendBefehl { Befehl = "spm, Static, StandAlone+DGPS, Auto\r\n", Antwort = "$R: spm, Static, StandAlone+DGPS, Auto\r\n  PVTMode, Static, StandAlone+DGPS, auto, off", WaitTime = 1000 });

            return _lst;
        }
        /// <summary>
        /// Die kompletten Befehlsreihen für das Receivermodusmodul.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> _lst = new List<ToSendBefehl>();

            // Latitude and longitude are rounded to 9 decimals; altitude is not. ToString uses the
            // current culture, and Replace turns a decimal comma into a dot. Under a German
            // culture, 48.1234567891 becomes "48,123456789" and then 48.123456789. Antwort holds
            // only the head of the reply.
            _lst.Add(new ToSendBefehl { Befehl = "sspg, Geodetic1, " + Math.Round(Latitude, 9).ToString().Replace(",", ".") + ", " + Math.Round(Longitude, 9).ToString().Replace(",", ".") + ", " + Altitude.ToString().Replace(",", ".") + ", WGS84" + "\r\n", Antwort = "$R: sspg, Geodetic1,", WaitTime = 100 });

            // The spm line names Geodetic1, which the sspg line above has just filled, and the
            // eccf line is added after both.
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
