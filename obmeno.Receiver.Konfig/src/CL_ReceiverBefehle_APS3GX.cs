/*
 * Builds ordered lists of ToSendBefehl entries for an APS3GX receiver and the radio modem behind
 * it, and sends nothing itself. Each entry holds command text and a wait time, and some also hold
 * a reply tag or an expected reply. Every public radio-modem operation puts its inner
 * *_ohne_DaisyChain commands between two steps. FunkmodemDaisyChain_Aufbau cross-connects COM2 and
 * COM3 and sends the '+' characters. FunkmodemDaisyChain_Abbau sends SL@X=9 and a run of S
 * characters, then resets COM2 and COM3. The radio-modem setters then append SaveKonfig. The
 * receiver data is only read, and only its Empfang_Korrekturdaten matters: it decides whether COM2
 * is queried and how COM2 is restored.
 */
using obmeno.Receiver.Konfig;
using System;
using System.Collections.Generic;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// All methods are stateless and build a fresh list per call, so lists returned by separate
    /// calls never share entries.
    /// </summary>
    internal static class CL_ReceiverBefehle_APS3GX
    {
        /// <summary>
        /// Einstellungen des Receivers auslesen
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            // Queues the COM2 source query, the full radio-modem read and the mode query, in that
            // order. clReceiverData is a copy and is not updated while the list is built. So if
            // its source is NichtAbgerufen or Unknown, FunkmodemDaisyChain_Aufbau adds '$gdio,
            // COM2' a second time.
            List<ToSendBefehl> ls_befehl = new List<ToSendBefehl>();

            foreach (ToSendBefehl tmpBefehl in Receiver_Korrekturdatenquelle_Auslesen(clReceiverData)) { ls_befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Auslesen(clReceiverData)) { ls_befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Receiver_Modus_Auslesen(clReceiverData)) { ls_befehl.Add(tmpBefehl); }

            return ls_befehl;
        }

        /// <summary>
        /// Daten SavenA
        /// </summary>
        private static List<ToSendBefehl> SaveKonfig(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_befehl = new List<ToSendBefehl>();

            // Callers append this after FunkmodemDaisyChain_Abbau, so the save command is queued
            // only after COM2 and COM3 are restored.
            ls_befehl.Add(new ToSendBefehl()
            {
                Befehl = "eccf, Current, Boot" + "\r\n",
                WaitTime = 100,
            });

            return ls_befehl;
        }

        /// <summary>
        /// Funkmodem Kanal einstellen
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, int Kanal, eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            // Channel and protocol are set inside one daisy-chain session. The '+' sequence and
            // the teardown are therefore sent once, not twice as when the separate Funkkanal and
            // Funkprotokoll setters are used.
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Aufbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }

            #region Funkmodem eistellen
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Funkkanal_Einstellen_ohne_DaisyChain(clReceiverData, Kanal)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Funkprotokoll_Einstellen_ohne_DaisyChain(clReceiverData, Protokoll)) { ls_Befehl.Add(tmpBefehl); }
            #endregion
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Abbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in SaveKonfig(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }

            return ls_Befehl;
        }

        /// <summary>
        /// Funkmodem Kanal auslesen
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            // The channel list is queued before the active-channel query.
            // Parser_Funkmodem_Funkkanal maps the reported RX frequency to a channel number
            // through Kanalliste, so the active channel can only be resolved once the list is
            // filled.
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Aufbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Funkkanalliste_Auslesen_ohne_DaisyChain(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Funkkanal_Auslesen_ohne_DaisyChain(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Funkprotokoll_Auslesen_ohne_DaisyChain(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Abbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }

            return ls_Befehl;
        }

        /// <summary>
        /// Funkmodem Kanal eistellen
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, int Kanal)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Aufbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Funkkanal_Einstellen_ohne_DaisyChain(clReceiverData, Kanal)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Abbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in SaveKonfig(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }

            return ls_Befehl;
        }

        /// <summary>
        /// Funkmodem Kanal auslesen (Embded)
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            // This sequence does not read the channel list. The reply can therefore be mapped to a
            // channel only if Kanalliste was already filled by an earlier read.
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Aufbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Funkkanal_Auslesen_ohne_DaisyChain(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Abbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            return ls_Befehl;
        }

        /// <summary>
        /// Sends the channel number as text followed by 'SL**&gt;'; for example, Kanal 5 gives
        /// 'SL$F=5\r\n'. Both entries wait 200 ms, longer than the 100 ms of the read queries. The
        /// daisy chain is assumed to be open already; the public wrappers place this between Aufbau
        /// and Abbau.
        /// </summary>
        private static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen_ohne_DaisyChain(CL_Receiver_Data.Receiver_Data clReceiverData, int Kanal)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SL$F=" + Kanal.ToString() + "\r\n",
                WaitTime = 200,
            });
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SL**>\r\n",
                WaitTime = 200,
            });
            return ls_Befehl;
        }
        /// <summary>
        /// Only the radio-modem read queries carry an EBefehl tag other than None. Setting commands
        /// leave the tag at its default.
        /// </summary>
        private static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen_ohne_DaisyChain(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SL&F?\r\n",
                WaitTime = 100,
                EBefehl = eBefehl.Funkkanal,
            });
            return ls_Befehl;
        }

        /// <summary>
        /// Funkmodem Protokoll einstellen
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Aufbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Funkprotokoll_Einstellen_ohne_DaisyChain(clReceiverData, Protokoll)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Abbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in SaveKonfig(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            return ls_Befehl;
        }

        /// <summary>
        /// Funkmodem Protokoll auslesen
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Aufbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Funkprotokoll_Auslesen_ohne_DaisyChain(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Abbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            return ls_Befehl;
        }

        /// <summary>
        /// Sends the enum's numeric value minus 10; a Protokoll whose value is 12 gives 'SL@S=2'.
        /// Parser_Funkmodem_Protokoll adds 10 back, so both offsets must change together.
        /// </summary>
        private static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen_ohne_DaisyChain(CL_Receiver_Data.Receiver_Data clReceiverData, eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SL@S=" + ((int)Protokoll - 10).ToString() + "\r\n",
                WaitTime = 200,
            });
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SL**>\r\n",
                WaitTime = 200,
            });
            return ls_Befehl;
        }
        /// <summary>
        /// A read-only query with a 100 ms wait. Unlike the setter, no 'SL**&gt;' follows it.
        /// </summary>
        private static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen_ohne_DaisyChain(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SL@S?\r\n",
                WaitTime = 100,
                EBefehl = eBefehl.Protokoll,
            });
            return ls_Befehl;
        }

        /// <summary>
        /// Funkmodem Funkkanalliste Auslesen
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanalliste_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Aufbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in Funkmodem_Funkkanalliste_Auslesen_ohne_DaisyChain(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            foreach (ToSendBefehl tmpBefehl in FunkmodemDaisyChain_Abbau(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }

            return ls_Befehl;
        }
        private static List<ToSendBefehl> Funkmodem_Funkkanalliste_Auslesen_ohne_DaisyChain(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            // Queries list indices 1 through 29, because the loop stops before 30. Each index gets
            // one tagged entry with a 10 ms wait, and raising the bound adds one query per index.
            for (int i = 1; i < 30; i++)
            {
                ls_Befehl.Add(new ToSendBefehl()
                {
                    Befehl = "SL$L?" + i.ToString() + "\r\n",
                    WaitTime = 10,
                    EBefehl = eBefehl.Funkkanalliste
                });
            }
            return ls_Befehl;
        }

        /// <summary>
        /// Daisychain zu Funkmodem herstellen
        /// </summary>
        private static List<ToSendBefehl> FunkmodemDaisyChain_Aufbau(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            //Korrekturdatenquelle auslesen wenn unbekan
            if ( clReceiverData.Empfang_Korrekturdaten == eKorrekturdaten.NichtAbgerufen || clReceiverData.Empfang_Korrekturdaten == eKorrekturdaten.Unknown)
            {
                // The query is prepended only while the source is unknown.
                // FunkmodemDaisyChain_Abbau later restores COM2 from the same unchanged value, so
                // the reply to this query does not affect the restore queued in the same list.
                foreach (ToSendBefehl tmpBefehl in Receiver_Korrekturdatenquelle_Auslesen(clReceiverData)) { ls_Befehl.Add(tmpBefehl); }
            }

            // The three sgpf entries set GP1 high and GP2 and GP3 low. Nothing in this file sets
            // these pins back, FunkmodemDaisyChain_Abbau included.
            ls_Befehl.Add(new ToSendBefehl()
            {
                EBefehl = eBefehl.None,
                Befehl = "sgpf, GP1, Output, none, LevelHigh" + "\r\n",
                WaitTime = 100,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                EBefehl = eBefehl.None,
                Befehl = "sgpf, GP2, Output, none, LevelLow" + "\r\n",
                WaitTime = 100,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                EBefehl = eBefehl.None,
                Befehl = "sgpf, GP3, Output, none, LevelLow" + "\r\n",
                WaitTime = 100,
            });

            // COM2 reads into DC1 and writes DC2, while COM3 does the reverse, which
            // cross-connects the two ports for the commands that follow.
            ls_Befehl.Add(new ToSendBefehl()
            {
                EBefehl = eBefehl.None,
                Befehl = "sdio,COM2,DC1,DC2" + "\r\n",
                WaitTime = 100,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                EBefehl = eBefehl.None,
                Befehl = "sdio,COM3,DC2,DC1" + "\r\n",
                WaitTime = 100,
            });

            // This entry has no command text and only adds a 100 ms pause after the routing,
            // before the '+' characters.
            ls_Befehl.Add(new ToSendBefehl()
            {
                WaitTime = 100,
            });

            // Each '+' is a separate entry without a line ending and is followed by 100 ms.
            // Merging them into one string or adding \r\n would change what the device receives.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "+",
                WaitTime = 100,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "+",
                WaitTime = 100,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "+",
                WaitTime = 100,
            });

            // The final 1000 ms pause is the longest in the build-up. It comes before whatever
            // inner command the caller appends next.
            ls_Befehl.Add(new ToSendBefehl()
            {
                WaitTime = 1000,
            });

            return ls_Befehl;
        }

        private static List<ToSendBefehl> FunkmodemDaisyChain_Abbau(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            // SL@X=9 and the run of ten 'S' characters go out while the ports are still
            // cross-connected. They must therefore come before the sdio lines that undo the
            // routing.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SL@X=9" + "\r\n",
                WaitTime = 250,
            });


            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SSSSSSSSSS" + "\r\n",
                WaitTime = 1000,
            });

            // This restores COM2 to the source recorded in clReceiverData. If it is Unknown or not
            // yet read, the port falls back to the radio-modem setting.
            eKorrekturdaten tmpQuelle = clReceiverData.Empfang_Korrekturdaten == eKorrekturdaten.NichtAbgerufen ? eKorrekturdaten.Unknown : clReceiverData.Empfang_Korrekturdaten;
            // Restoring COM2 this way replaces the DC1/DC2 routing set in
            // FunkmodemDaisyChain_Aufbau. With Verbindung, COM2 gets no input at all.
            foreach (ToSendBefehl tmpBefehl in Receiver_Korrekturdatenquelle_Einstellen(clReceiverData, tmpQuelle)) { ls_Befehl.Add(tmpBefehl); }

            // COM3 returns to auto input and NMEA output whatever the stored source is, which
            // undoes its DC2/DC1 routing.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "sdio, COM3, auto, NMEA" + "\r\n",
                WaitTime = 100,
            });


            return ls_Befehl;
        }

        /// <summary>
        /// Receiver Modus anfragen
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            // Praser expects the first element of the reply to be '$R: gpm\r\n  PVTMode' and
            // passes it on to Parser_Modus.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$gpm" + "\r\n",
                WaitTime = 250,
            });

            return ls_Befehl;
        }

        /// <summary>
        /// Receiver Modus Rover einstellen
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Rover_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            // Serial settings for COM1 to COM3 are sent before any data routing or mode command.
            // Unlike the radio-modem setters, this profile opens no daisy chain.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "setCOMSettings, COM1, baud2400, BITS8, NO, BIT1, NONE" + "\r\n",
                WaitTime = 100,
            }); //COM1 Baud 2400 8N1 (GSM Modem)

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "setCOMSettings, COM2, baud115200 ,BITS8 ,NO ,BIT1 ,RTS | CTS" + "\r\n",
                WaitTime = 100,
            }); //COM2 Baud 115200 8N1 RTS|CTS

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "setCOMSettings, COM3, baud115200 ,BITS8 ,NO ,BIT1 , RTS | CTS" + "\r\n",
                WaitTime = 100,
            }); //COM3 Baud 115200 8N1 RTS|CTS

            #region "COM Properties"
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "setDataInOut, COM4, none, none" + "\r\n",
                WaitTime = 100,
            }); //GPS Sensor

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "setDataInOut, COM3, auto, SBF + NMEA" + "\r\n",
                WaitTime = 100,
            }); //UART

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "sdio, COM2, auto, none" + "\r\n",
                WaitTime = 100,
            }); //Funkmodem Eingang
            #endregion

            #region "Mode"
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "setPVTMode, Rover, StandAlone + DGPS + RTKFloat + RTKFixed" + "\r\n",
                WaitTime = 100,
            });
            #endregion

            #region "Antenna Offsets and Up Vector"
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "setAntennaOffset, Main, 0.0000, 0.0000, 0.0000, \"APSAPS-3L NONE\", \"APS3G\", 0" + "\r\n",
                WaitTime = 100,
            });
            #endregion
            #region "Markers"
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "setMarkerParameters, APS_, ," + "\r\n",
                WaitTime = 100,
            });
            #endregion
            #region "Outputs"
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "setGeoidUndulation, manual, 0.0" + "\r\n",
                WaitTime = 100,
            });	//Use zero undulation
            // Stream1 is also the stream that Receiver_Modus_Basis_Einstellen rewrites, there with
            // GGA+GSA every second. Stream2 is set only here.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$sno, Stream1, COM3, GGA+GSA+GST+GMP, msec500" + "\r\n",
                WaitTime = 100,
            }); //Standard NMEA output
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$sno, Stream2, COM3, GSV, sec5" + "\r\n",
                WaitTime = 100,
            }); //Satelittes
            #endregion

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "eccf, Current, Boot" + "\r\n",
                WaitTime = 100,
            });

            // This pause-only entry of 2000 ms follows the save and is the longest wait in this
            // file.
            ls_Befehl.Add(new ToSendBefehl()
            {
                WaitTime = 2000,
            });

            return ls_Befehl;
        }

        /// <summary>
        /// Receiver Modus Basis anfragen
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            // The first two entries carry an Antwort text of two lines, joined by \r\n and two
            // spaces. Any change to one of these commands must be mirrored in its Antwort.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$sno, Stream1, COM3, GGA+GSA, sec1" + "\r\n",
                Antwort = "$R: sno, Stream1, COM3, GGA+GSA, sec1" + "\r\n  NMEAOutput, Stream1, COM3, GGA+GSA, sec1",
                WaitTime = 500,
            });


            // The same command appears in Basis_Position_Ermitteln with an Antwort that lacks the
            // trailing ', off'.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$spm, Static, all, Auto" + "\r\n",
                Antwort = "$R: spm, Static, all, Auto" + "\r\n  PVTMode, Static, StandAlone+SBAS+DGPS+RTKFloat+RTKFixed, auto, off",
                WaitTime = 1000,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "eccf, Current, Boot" + "\r\n",
                WaitTime = 100,
            });

            return ls_Befehl;
        }

        /// <summary>
        /// Receiver Korrekturdatenquelle anfragen
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Korrekturdatenquelle_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            // Praser sends a reply beginning '$R: gdio' to Parser_Korrekturdatenquelle, which
            // derives Empfang_Korrekturdaten from the fourth element.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$gdio, COM2" + "\r\n",
                WaitTime = 250,
            });

            return ls_Befehl;
        }

        /// <summary>
        /// Receiver Korrekturdatenquelle einstellen
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Korrekturdatenquelle_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, eKorrekturdaten _eKorrekturdaten)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            // Unknown falls through to the Funkmodem case, so an unknown source restores the
            // radio-modem input. Any other value, NichtAbgerufen included, returns an empty list
            // and leaves COM2 unchanged.
            switch (_eKorrekturdaten)
            {
                case eKorrekturdaten.Unknown:
                case eKorrekturdaten.Funkmodem:
                    ls_Befehl.Add(new ToSendBefehl()
                    {
                        Befehl = "sdio, COM2, auto, none" + "\r\n",
                        WaitTime = 250,
                    });
                    break;
                case eKorrekturdaten.Verbindung:
                    ls_Befehl.Add(new ToSendBefehl()
                    {
                        Befehl = "sdio, COM2, none, none" + "\r\n",
                        WaitTime = 250,
                    });
                    break;
                default:
                    //nichts machen da ohne einstellung
                    break;
            }
            return ls_Befehl;
        }

        /// <summary>
        /// Basis Position ermitteln
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Ermitteln(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            // Only sets Static mode with an automatic position. Unlike Basis_Position_Setzen,
            // nothing is saved with eccf here.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$spm, Static, all, Auto" + "\r\n",
                Antwort = "$R: spm, Static, all, Auto" + "\r\n  PVTMode, Static, StandAlone+SBAS+DGPS+RTKFloat+RTKFixed, auto",
                WaitTime = 1000,
            });

            return ls_Befehl;
        }

        /// <summary>
        /// Basis Position setzen
        /// </summary>
        /// <param name="Latitude">Grad (mit 9 nachkommastellen)</param>
        /// <param name="Longitude">Grad (mit 9 nachkommastellen)</param>
        /// <param name="Altitude">Meter</param>
        internal static List<ToSendBefehl> Basis_Position_Setzen(CL_Receiver_Data.Receiver_Data clReceiverData, double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();

            // Latitude and longitude are rounded to 9 decimals, and altitude is not rounded.
            // ToString uses the current culture, and Replace turns a decimal comma into a dot. For
            // example, Latitude 48.1234567891234 under a German culture becomes '48,123456789' and
            // is sent as '48.123456789'.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "sspg, Geodetic1, " + Math.Round(Latitude, 9).ToString().Replace(",", ".") + ", " + Math.Round(Longitude, 9).ToString().Replace(",", ".") + ", " + (Altitude).ToString().Replace(",", ".") + ", WGS84" + "\r\n",
                Antwort = "$R: sspg, Geodetic1,",
                WaitTime = 100,
            });
            // spm refers to the point Geodetic1 defined by the preceding sspg entry, so sspg comes
            // first. Only the fixed prefix of the sspg reply is given, because the rest echoes the
            // coordinates.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "spm, Static, all, Geodetic1" + "\r\n",
                Antwort = "$R: spm, Static, all, Geodetic1" + "\r\n  PVTMode, Static, StandAlone+SBAS+DGPS+RTKFloat+RTKFixed, Geodetic1",
                WaitTime = 100,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "eccf, Current, Boot" + "\r\n",
                WaitTime = 100,
            });

            return ls_Befehl;
        }

        /// <summary>
        /// Receiver Resetten (Basis)
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Basis(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            // Starts with the same SL@X=9 and ten-'S' entries as FunkmodemDaisyChain_Abbau, but
            // with 500 ms waits. COM2 then gets no input and RTCMv3 output. Reset_Receiver_Rover
            // differs only in giving COM2 auto input and no output, and neither reset calls
            // SaveKonfig.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SL@X=9" + "\r\n",
                WaitTime = 500,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SSSSSSSSSS" + "\r\n",
                WaitTime = 500,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$sdio, COM2, none, RTCMv3" + "\r\n",
                WaitTime = 500,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$sdio, COM3, auto, NMEA" + "\r\n",
                WaitTime = 500,
            });


            return ls_Befehl;
        }

        /// <summary>
        /// Receiver Resetten (Rover)
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Rover(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SL@X=9" + "\r\n",
                WaitTime = 500,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "SSSSSSSSSS" + "\r\n",
                WaitTime = 500,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$sdio, COM2, auto, none" + "\r\n",
                WaitTime = 500,
            });

            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "$sdio, COM3, auto, NMEA" + "\r\n",
                WaitTime = 500,
            });


            return ls_Befehl;
        }

        internal static List<ToSendBefehl> Restart_Receiver(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> ls_Befehl = new List<ToSendBefehl>();
            // The Antwort '$GPGSV' is a sentence from the NMEA output, not a command echo like the
            // other Antwort texts in this file.
            ls_Befehl.Add(new ToSendBefehl()
            {
                Befehl = "exeResetReceiver, Hard, none" + "\r\n",
                WaitTime = 100,
                Antwort = "$GPGSV"
            });
            return ls_Befehl;
        }
    }
}
