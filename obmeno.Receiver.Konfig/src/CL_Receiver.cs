using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;

using obmeno.COM_TCP;
using obmeno.Receiver.Konfig.Konfig_Receiver_EventArgs;

namespace obmeno.Receiver.Konfig
{
    /// <summary>
    /// Klasse mit allen Funktionen zu Einstellung des Receivers.
    /// </summary>
    public class CL_Receiver
    {
        #region Private Member
        private System.Text.ASCIIEncoding m_clEncoding = new System.Text.ASCIIEncoding();

        /// <summary>
        /// Die Empfangenen Daten vom Receiver, zerschnitten in Nutzdaten
        /// </summary>
        private string m_csResponceReceiver = string.Empty;

        /// <summary>
        /// Die aktuellen Daten des Receivers
        /// </summary>
        private CL_Receiver_Data.Receiver_Data m_clReceiver = CL_Receiver_Data.nullReceiver_Daten;

        /// <summary>
        /// Sende mutuxe...damit das abschicken nur stattfindet,wenn derReceiver mutuxe frei ist.
        /// </summary>
        private static Mutex m_Mutex_Send = new Mutex(false, "Send_Mutex");

        /// <summary>
        /// Befehl Mutuxe...der Befehl wird in eine Warteschlange gesetzt und sendet die abzuarbeitenden Befehle nacheinander.
        /// </summary>
        private static Mutex m_Mutex_Befehl = new Mutex(false, "Befehl_Mutex");
        bool m_bLockTaken_Mutex_Befehl = false;

        /// <summary>
        /// Event OnTransmittingHandler 
        /// </summary>
        public event EventHandler<DataStreamEventArgs> OnTransmitting;

        /// <summary>
        /// Event Akku_Change - Sender: Klasse - Rückgabewert definiert in der Klasse Akku_Daten
        /// </summary>
        public event EventHandler<Akku_Daten> OnAkkuChange;

        /// <summary>
        /// Event EBM_Change - Sender: Klasse - Rückgabewert definiert in der Klasse EBM_Daten
        /// </summary>
        public event EventHandler<EBM_Daten> OnEBMChange;

        /// <summary>
        /// Event Receiver_Change - Sender: Klasse - Rückgabewert definiert in der Klasse Receiver_Daten
        /// </summary>
        public event EventHandler<Receiver_Daten> OnReceiverDatenChange;

        /// <summary>
        /// Der Empfangene Receiver und Akku-Data und GNSS-Data
        /// -> Verbindet man sich mit der Klasse CL_Connection, so wird im Event OnReceiving die Methode Connection_OnReceiving_Data des Receivers aufgerufen.
        /// -> Daten werden ausgewertet .
        /// </summary>
        /// <param name="sender">Klasse die Event aufruft (CL_ReceiverKlasse)</param>
        /// <param name="e">Paramter definiert in der Klasse DataStreamEventArgs (Byte-Array im Format ASCII)</param>
        public void Connection_OnReceiving_Data(object sender, DataStreamEventArgs e)
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
            {
                if (!m_bGetReceiver_Typ)
                {
                    m_bGetReceiver_Typ = true;
                    Receiver_Typ_Auslesen();
                }
            }

            m_csResponceReceiver += m_clEncoding.GetString(e.Response);

#if DEBUG
            Console.WriteLine(m_clEncoding.GetString(e.Response));
#endif

            // Bei Septentrio werden im Bootvorgang nach dem ( error ) Nullzeichen angehängt
            m_csResponceReceiver = m_csResponceReceiver.Replace("\0", "");

            if (!String.IsNullOrEmpty(m_csAntwort))
            {
                if (!m_bAntwort)
                {
                    if (m_csResponceReceiver.Contains(m_csAntwort))
                    {
                        m_SendTimer.Stop();
                        m_SendTimer.Elapsed -= new ElapsedEventHandler(SendTimer_Tick);
                        m_bAntwort = true;
                    }
                }
            }



            if (m_clReceiver.OnlyForAltus_Funkmodem == false)
            {
                #region Protokoll - $-Format

                bool bHasNext = true;

                while (bHasNext)
                {
                    //Nutzdaten-String
                    string csResponce = string.Empty;

                    if (m_csResponceReceiver.Contains('$'))
                    {
                        //Zerschneidung am ersten Auftauchen vom '$'
                        m_csResponceReceiver = m_csResponceReceiver.Substring(m_csResponceReceiver.IndexOf("$"));

                        //Prüfung NMEA - Erst im zugeschnittenen String auf Paare gehen.
                        if (m_csResponceReceiver.Substring(1).Contains('$'))
                        {
                            /** Die Welt ist so schön bunt wie die NMEA-Protokolle immer Differenzierter sind 
                            *  Das Problem ist das der Receiver alles verwertet was irgendwie aus der richtung kommt.
                            *  Parser kommen schon Probleme....zum beipiel Rxproductidentifikation sendet nach dem befehl $R; lif,identification
                            *  vor dem sendeten schriftzug folgenden - anhängsel, welches zum 1.) parserfehler führt und 2.) das die Xml-Übergabe nicht erfolgen kann
                            * 
                            *  "---->\n   Standard" - Problematik
                            **/
                            if (m_csResponceReceiver.Contains("$R; lif,identification\r\n---->\r\n"))
                            {

                                if (m_csResponceReceiver.Contains("</rxproduct>"))
                                {
                                    csResponce = m_csResponceReceiver.Substring(m_csResponceReceiver.IndexOf(
                                        "$R; lif,identification\r\n---->\r\n"));

                                    if (csResponce.Contains("</rxproduct>"))
                                    {
                                        csResponce = csResponce.Substring(0, csResponce.IndexOf("</rxproduct>"));

                                        //Löschen von gelesenen und ausgewerteten Empfangsdaten 
                                        m_csResponceReceiver = m_csResponceReceiver.Replace(csResponce, String.Empty);

                                        //Parsing
                                        m_clReceiver = CL_Receiver_Parser.Parser(csResponce, m_clReceiver);

                                        //Sende Event
                                        if (OnReceiverDatenChange != null)
                                            OnReceiverDatenChange(this, new Receiver_Daten(m_clReceiver));
                                    }
                                    else
                                    {
                                        bHasNext = false;
                                    }

                                }
                                else
                                {
                                    bHasNext = false;
                                }                             

                            }
                            else
                            {
                                csResponce = m_csResponceReceiver.Substring(0, m_csResponceReceiver.Substring(1).IndexOf('$') + 1);

                                //Löschen von gelesenen und ausgewerteten Empfangsdaten 
                                m_csResponceReceiver = m_csResponceReceiver.Substring(m_csResponceReceiver.Substring(1).IndexOf('$') + 1);

                                //Prüfung Nur-GNSS-Data in deiem csRespponce-String - Dann Parsing -> Infomation im Event OnReceiverDatenChange
                                if (CheckNoNMEA(csResponce))
                                {
                                    //Akku
                                    if (CheckNoAkku(csResponce))
                                    {
                                        //Parsing
                                        m_clReceiver = CL_Receiver_Parser.Parser(csResponce, m_clReceiver);

                                        //Sende Event
                                        if (OnReceiverDatenChange != null)
                                            OnReceiverDatenChange(this, new Receiver_Daten(m_clReceiver));
                                    }
                                    else
                                    {
                                        //Parsing
                                        m_clReceiver = CL_Receiver_Parser.Parser(csResponce, m_clReceiver);

                                        //Sende Event
                                        if (OnAkkuChange != null)
                                            OnAkkuChange(this, new Akku_Daten(m_clReceiver.Akku));
                                    }

                                }
                            }


                        }
                        else
                        {
                            bHasNext = false;
                        }
                    }
                    else
                    {
                        bHasNext = false;
                    }
                }

                #endregion
            }
            else
            {
                #region AltusModem

                bool bHasNext = true;

                while (bHasNext)
                {
                    //Nutzdaten-String
                    string csResponce = string.Empty;

                    if (m_csResponceReceiver.Contains('$'))
                    {
                        //Zerschneidung am ersten Auftauchen vom '$'
                        m_csResponceReceiver = m_csResponceReceiver.Substring(m_csResponceReceiver.IndexOf("$"));

                        //Prüfung if GGA - Reachable
                        if (m_csResponceReceiver.Substring(1).Contains('$'))
                        {
                            csResponce = m_csResponceReceiver.Substring(0, m_csResponceReceiver.Substring(1).IndexOf('$') + 1);
                            m_csResponceReceiver = m_csResponceReceiver.Substring(csResponce.Length);
                        }
                        if (csResponce.Contains("$GLGGA") || csResponce.Contains("$GPGGA"))
                            {
                                m_nGGACount++;
                                if (m_nGGACount > 5)
                                {
                                    m_clReceiver.OnlyForAltus_Funkmodem = false;
                                    m_nGGACount = 0;
                                }
                            }
                    }

                    if (m_eBefehl != eBefehl.None)
                    {
                        if (CL_Receiver_Praser_Septentrio.PraserModem(m_csResponceReceiver, ref m_clReceiver, m_eBefehl))
                        {
                            m_csResponceReceiver = String.Empty;
                            m_eBefehl = eBefehl.None;

                            m_bAntwort = true;
                        }
                        else
                        {
                            bHasNext = false;
                        }
                    }
                    else
                    {
                        bHasNext = false;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Der Sendene Befehl - folgenser weise ausgelöst werden
        /// -> CL_Receiver.Befehl_senden
        /// -> OnTransmittingHandler(null, new DataStreamEventArgs(lstByte.ToArray()));
        /// -> OnTransmitting(this, new DataStreamEventArgs(sArgsBytes));
        /// </summary>
        /// <param name="sender">Klasse, welche Event aufruft (CL_ReceiverKlasse)</param>
        /// <param name="e">Paramter definiert in der Klasse DataStreamEventArgs (Byte-Array im Format ASCII)</param>
        private void OnTransmittingHandler(object sender, DataStreamEventArgs e)
        {
            bool bLockTaken = false;
            try
            {
                bLockTaken = m_Mutex_Send.WaitOne();

                //keine leeren byte-Puffer versenden
                if (e.Response.Length > 0)
                {
                    //Send Data
                    if (OnTransmitting != null)
                        OnTransmitting(this, new DataStreamEventArgs(e.Response));
                }
            }
            finally
            {
                if (bLockTaken)
                {
                    m_Mutex_Send.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Prüfung ob GNSS-Daten mittlerweilen empfangen wurden.
        /// </summary>
        /// <param name="cs">String, welcher NMEA-Protkolle enthalten kann.</param>
        /// <returns>false, wenn eine des NMEA-Uebergebenen-Variable zutrifft.</returns>
        private bool CheckNoNMEA(string cs)
        {
            foreach (string sNMEA in GNSS_Identifier())
            {
                if (cs.StartsWith(sNMEA))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Prüfung ob Akku-Daten mittlerweilen empfangen wurden.
        /// </summary>
        /// <param name="cs">String, welcher NMEA-Protkolle enthalten kann.</param>
        /// <returns>false, wenn eine des NMEA-Uebergebenen-Variable zutrifft.</returns>
        private bool CheckNoAkku(string cs)
        {
            foreach (string sNMEA in AKKU_Identifier())
            {
                if (cs.StartsWith(sNMEA))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Die Klasse Receiver_Data stellt alle essentiellen Informationen vom Receiver dar.
        /// </summary>
        public CL_Receiver_Data.Receiver_Data clReceiver
        {
            set { m_clReceiver = value; }
            get { return m_clReceiver; }
        }

        /// <summary>
        /// Zurücksetzen der Klasse Receiver_Data.
        /// </summary>
        public void ResetReceiverData()
        {
            m_bGetReceiver_Typ = false;

            m_clReceiver = CL_Receiver_Data.nullReceiver_Daten;
            if (OnReceiverDatenChange != null)
                OnReceiverDatenChange(this, new Receiver_Daten(m_clReceiver));
        }
        #endregion

        #region CommandLine - Public Member
        /// <summary>
        /// Empfangene Receiver-Antwort in Hinsicht Antwort der Mutex-Klasse
        /// </summary>
        bool m_bAntwort = false;

        /// <summary>
        /// Die Empfangenen Receiver-Daten nach Antwort vom Receiver 
        /// </summary>
        string m_csAntwort = string.Empty;

        eBefehl m_eBefehl = eBefehl.None;
        #endregion


        #region CommandLine- Private Member 
        /// <summary>
        /// Zähler der empfangenen GGA-Meldungen im Funkmodem-Betrieb.
        /// </summary>
        int m_nGGACount = 0;
        #endregion



        #region Private Member
        /// <summary>
        /// Bool wird auf True gesetzt, wenn die Receiveranfrage einmalig abgearbeitet wurde.
        /// </summary>
        bool m_bGetReceiver_Typ = false;
        #endregion

        #region Funktionen
        /// <summary>
        /// Receiver Typ auslesen
        /// </summary>
        public void Receiver_Typ_Auslesen()
        {
            Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Typ_Auslesen(m_clReceiver));
        }

        /// <summary>
        /// Receiver Einstellungen auslesen
        /// </summary>
        public void Receiver_Einstellungen_Auslesen()
        {
            if (StandardAbfragen())
                Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Einstellungen_Auslesen(m_clReceiver));
        }

        /// <summary>
        /// Receiver Einstellungen -> Funkmodem-Kanäle
        /// </summary>
        /// <param name="Kanal">Programmieren des Funkkanals</param>
        /// <param name="Protokol">Programmierung von Protokoll und Frequenzen</param>
        public void Funkmodem_Einstellen(int Kanal, eRadioProtocol Protokol)
        {
            if (StandardAbfragen())
                Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Einstellen(m_clReceiver, Kanal, Protokol));
        }

        public void Funkmodem_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            if (m_clReceiver.Empfang_Korrekturdaten == eKorrekturdaten.NichtAbgerufen)
                Receiver_Korrekturdatenquelle_Auslesen();

            m_clReceiver.Einstellungen_Funkmodem = CL_Receiver_Data.nullReceiver_Funkmodemeinstellungen;

            Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Auslesen(m_clReceiver));
        }

        public void Funkmodem_Funkkanal_Einstellen(int Kanal)
        {
            if (StandardAbfragen())
                Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Funkkanal_Einstellen(m_clReceiver, Kanal));
        }

        public void Funkmodem_Funkkanal_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            if (m_clReceiver.Empfang_Korrekturdaten == eKorrekturdaten.NichtAbgerufen)
                Receiver_Korrekturdatenquelle_Auslesen();

            Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Funkkanal_Auslesen(m_clReceiver));
        }


        public void Funkmodem_Funkprotokoll_Einstellen(eRadioProtocol Protokoll)
        {
            if (Protokoll != eRadioProtocol.None)
            {
                if (StandardAbfragen())
                    Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Funkprotokoll_Einstellen(m_clReceiver, Protokoll));
            }
        }

        public void Funkmodem_Funkprotokoll_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            if (m_clReceiver.Empfang_Korrekturdaten == eKorrekturdaten.NichtAbgerufen)
                Receiver_Korrekturdatenquelle_Auslesen();

            Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Funkprotokoll_Auslesen(m_clReceiver));
        }

        public void Funkmodem_Kanalliste_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            if (m_clReceiver.Empfang_Korrekturdaten == eKorrekturdaten.NichtAbgerufen)
                Receiver_Korrekturdatenquelle_Auslesen();

            if (m_clReceiver.Einstellungen_Funkmodem.Kanalliste != null)
                m_clReceiver.Einstellungen_Funkmodem.Kanalliste.Clear();

            Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Kanalliste_Auslesen(m_clReceiver));
        }




        public void Receiver_Modus_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Modus_Auslesen(m_clReceiver));
        }

        public void Receiver_Modus_Basis_Einstellen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Modus_Basis_Einstellen(m_clReceiver));
            Receiver_Modus_Auslesen();
        }

        public void Receiver_Modus_Rover_Einstellen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Modus_Rover_Einstellen(m_clReceiver));
            Receiver_Modus_Auslesen();
        }

        public void Receiver_Korrekturdatenquelle_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Korrekturdatenquelle_Auslesen(m_clReceiver));
        }

        public void Receiver_Korrekturdatenquelle_Einstellen(eKorrekturdaten _eKorrekturdatenquelle)
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Korrekturdatenquelle_Einstellen(m_clReceiver, _eKorrekturdatenquelle));
            Receiver_Korrekturdatenquelle_Auslesen();
        }

        public void Basis_Position_Ermittel()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            Befehl_senden(CL_Receiver_Verarbeitung.Basis_Position_Ermitteln(m_clReceiver));
        }

        public void Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            Befehl_senden(CL_Receiver_Verarbeitung.Basis_Position_Setzen(m_clReceiver, Latitude, Longitude, Altitude));
        }

        public void Reset_Receiver(ePositionMode Mode)
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            switch (Mode)
            {
                case ePositionMode.Basis:
                    Befehl_senden(CL_Receiver_Verarbeitung.Reset_Receiver_Basis(m_clReceiver));
                    break;
                case ePositionMode.Rover:
                    Befehl_senden(CL_Receiver_Verarbeitung.Reset_Receiver_Rover(m_clReceiver));
                    break;
                default:
                    Befehl_senden(CL_Receiver_Verarbeitung.Reset_Receiver_Basis(m_clReceiver));
                    break;
            }
        }

        public void Restart_Receiver()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                Receiver_Typ_Auslesen();

            Befehl_senden(CL_Receiver_Verarbeitung.Restart_Receiver(m_clReceiver));
        }

        #endregion // Funktionen
        #region HelperMethode

        /// <summary>
        /// Standardanfrage, Receiver-Typ, Korrekturdatenquelle
        /// </summary>
        /// <returns>true, wenn Receiver-Typ und Korrekturdatenquelle bekannt sind.</returns>
        private bool StandardAbfragen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
            {
                Receiver_Typ_Auslesen();
                Thread.Sleep(500);
            }

            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
                return false;

            if (m_clReceiver.Empfang_Korrekturdaten == eKorrekturdaten.NichtAbgerufen)
            {
                Receiver_Korrekturdatenquelle_Auslesen();
                Thread.Sleep(500);
            }

            if (m_clReceiver.Empfang_Korrekturdaten == eKorrekturdaten.NichtAbgerufen)
                return false;

            return true;
        }
        #endregion // Hilfsmethoden

        #region Fast Shutdown Send-Methode
        /// <summary>
        /// Sende Methode Erhält ein Liste mit Befehlen.
        /// </summary>
        /// <param name="Liste">Liste der zu sendenden Befehle</param>
        private void Befehl_senden(List<ToSendBefehl> Liste)
        {
            bool bLockTaken = false;
            try
            {
                bLockTaken = m_Mutex_Befehl.WaitOne();

                foreach (ToSendBefehl sTSendBefehl in Liste)
                {
                    //Set Empfangsmutuxe false
                    m_bAntwort = false;
                    //Set Antwortstring to leer 
                    m_csAntwort = null;
                    //Eingestellter Befehl zurücksetzen
                    m_eBefehl = eBefehl.None;
                    //Senden Timeoutreset
                    m_bSendTimeOut = false;

                    m_clReceiver.OnlyForAltus_Funkmodem = sTSendBefehl.EBefehl != eBefehl.None;

                    if (!String.IsNullOrEmpty(sTSendBefehl.Befehl))
                    {
                        //Bestimme mit einem Antwortstring, worauf gewartet werden soll == m_Receiver
                        m_csAntwort = sTSendBefehl.Antwort;
                        //+meine eigen Antwort
                        m_eBefehl = sTSendBefehl.EBefehl;

                        byte[] lstBytes = m_clEncoding.GetBytes(sTSendBefehl.Befehl);

                        if (sTSendBefehl.TimeOut > 0)
                            m_SendTimer.Interval = sTSendBefehl.TimeOut;
                        else
                            m_SendTimer.Interval = 10000;

                        m_SendTimer.AutoReset = false;
                        m_SendTimer.Elapsed += new ElapsedEventHandler(SendTimer_Tick);

                        //Sende Befehl
                        OnTransmittingHandler(null, new DataStreamEventArgs(lstBytes));

                        if (!String.IsNullOrEmpty(m_csAntwort) || m_eBefehl != eBefehl.None)
                            m_SendTimer.Start();
                    }

                    if (!string.IsNullOrEmpty(m_csAntwort))
                    {
                        while (!(m_bAntwort || m_bSendTimeOut))
                        {
                            Thread.Sleep(5);
                        }

                        if (m_bSendTimeOut)
                        {
                            Reset_Receiver(m_clReceiver.Position_Mode);
                            //Globalen Wert Antwort wegen des fehlens von Antworten löschen
                            m_csAntwort = string.Empty;

                            break;
                        }

                        m_SendTimer.Stop();
                        //Globalen Wert Antwort wegen Rescource Zeitraubendem Parser löschen
                        m_csAntwort = string.Empty;
                    }
                    else if (m_eBefehl != eBefehl.None)
                    {
                        while (!(m_bAntwort || m_bSendTimeOut))
                        {
                            Thread.Sleep(5);
                        }

                        if (m_bSendTimeOut)
                        {
                            Reset_Receiver(m_clReceiver.Position_Mode);
                            //Globalen Wert Antwort wegen des fehlens von Antworten löschen
                            m_eBefehl = eBefehl.None;
                            break;
                        }

                        //Eingestellter Befehl zurücksetzen
                        m_eBefehl = eBefehl.None;
                    }
                    Thread.Sleep(sTSendBefehl.WaitTime);
                }
            }
            finally
            {
                if (bLockTaken)
                    m_Mutex_Befehl.ReleaseMutex();
            }
        }

        private bool m_bSendTimeOut = false;

        private System.Timers.Timer m_SendTimer = new System.Timers.Timer();

        private void SendTimer_Tick(object sender, System.EventArgs e)
        {
            m_bSendTimeOut = true;

            m_SendTimer.Stop();
            m_SendTimer.Elapsed -= new ElapsedEventHandler(SendTimer_Tick);
        }

        internal bool m_bSendinAction = false;

        #endregion

        public static List<string> GNSS_Identifier()
        {
            List<string> lstReturn = new List<string>();
            lstReturn.Add("$GPGGA");
            lstReturn.Add("$GPGST");
            lstReturn.Add("$GPGSV");
            lstReturn.Add("$GPGSA");
            lstReturn.Add("$GPGMP");
            lstReturn.Add("$GLGGA");
            lstReturn.Add("$GLGST");
            lstReturn.Add("$GLGSV");
            lstReturn.Add("$GLGSA");
            lstReturn.Add("$GLGMP");
            lstReturn.Add("$GNGGA");
            lstReturn.Add("$GNGST");
            lstReturn.Add("$GNGSV");
            lstReturn.Add("$GNGSA");
            lstReturn.Add("$GNGMP");
            return lstReturn;
        }


        public static List<string> AKKU_Identifier()
        {
            List<string> lstReturn = new List<string>();
            lstReturn.Add("$PASHR,PWR");
            return lstReturn;
        }
    }
}
