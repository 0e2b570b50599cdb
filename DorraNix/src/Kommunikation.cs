/*
 * Connects a GNSS rover (over a serial port or TCP) to an NTRIP caster and to a local TCP client
 * on 127.0.0.1. Starten runs four threads. RoverUebertragen reads rover output and forwards
 * correction data to the rover. KorrekturUebertragen sends the rover's latest GGA sentence to the
 * caster and receives corrections. GGAServer relays raw rover text to the local client and client
 * text back to the rover. KorrekturRestart relaunches the correction thread when asked. The
 * threads share no locks on their hand-offs; they coordinate only through flags and slots in
 * Connector.Daten and a few static fields. Corrections pass through Connector.Daten.Korrektur,
 * which the consumer sets back to null before the producer fills it again. Every loop ends when
 * its stop flag is set, as UebertragungBeenden does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using OBMENOMessageBoxen;
using System.IO;
using System.Globalization;
using System.Dynamic; 
using obmeno.COM_TCP;

namespace DorraNix
{
    /// <summary>
    /// Sockets and rover clients belong to an instance, but stop flags, statuses, GGA and
    /// correction data live in Connector.Daten and static fields, so two instances running at once
    /// would share them.
    /// </summary>
    public class Kommunikation
    {
        /// <summary>
        /// Public static parse buffer. Decoded rover text piles up here across reads until
        /// Datenverarbeitung finds a GGA sentence followed by another '$'. Any unparsed tail stays
        /// for the next read.
        /// </summary>
        public static string strEmpfang = "";
        /// <summary>
        /// Holds the last GGA sent to the caster, so KorrekturUebertragen sends only when the
        /// rover's GGA changes. It is static and never cleared, so after a restart an unchanged GGA
        /// is not sent again.
        /// </summary>
        private static string lastGGAvonRover = string.Empty;
        /// <summary>
        /// Static, so once any instance calls StartenNAVI, every instance's GGA setter and
        /// correction loop act in NAVI mode.
        /// </summary>
        private static bool isNavi = false;
        
        /// <summary>
        /// Called from KorrekturUebertragen with the received array and its length, which are
        /// always equal there.
        /// </summary>
        public delegate void ReceivedCorrData_delegate(byte[] data, int dataLen);
        private ReceivedCorrData_delegate receivedCorrDataDelegate = null;

        #region Events
        // Rover:
        private SerialClient RoverSerialClient = null;
        // Server:
        private Socket KorrekturSocket = null;

        private System.Threading.TimerCallback m_timerDelegate;
        private System.Threading.Timer tmr_ReadMaxWait;
        #endregion

        #region Calculated Properties

        /// <summary>
        /// 0 means stopped or failed, 1 means starting, 2 means the serial port is open or a TCP
        /// connection is being made, as set in RoverUebertragen.
        /// </summary>
        public int RoverStatus
        {
            get
            {
                return Connector.Daten.RoverStatus;
            }
        }
        /// <summary>
        /// 1 means connecting to the caster, 2 means the correction loop is running, 0 means
        /// stopped.
        /// </summary>
        public int NTRIPStatus
        {
            get
            {
                return Connector.Daten.NTRIPStatus;
            }
        }
        /// <summary>
        /// Codes set by KorrekturVerbindungAufbau: 0 connected, 1 no internet, 2 connect failed, 3
        /// caster returned its source table, 4 login refused, 5 anything else.
        /// </summary>
        public int NTRIPFehler { get; set; }
        /// <summary>
        /// The position of each entry must match the NTRIPFehler codes. SpracheUmstellen overwrites
        /// these German defaults when the language-code constructor is used.
        /// </summary>
        private string[] m_NTRIPFehlermeldung = new string[] { "kein Fehler",
                                                       "keine Internet-Verbindung",
                                                       "falsche Adresse",
                                                       "falscher Mountpoint",
                                                       "falsches Login/Passwort",
                                                       "Unbekannt"};

        public string NTRIPFehlermeldung
        {
            get
            {
                // NTRIPFehler has a public setter; any value outside 0–5 makes this getter throw
                // IndexOutOfRangeException.
                return m_NTRIPFehlermeldung[NTRIPFehler];
            }
        }
        /// <summary>
        /// 1 means the local listener is waiting, 2 means a client has been accepted, 0 means the
        /// server has stopped.
        /// </summary>
        public int GGAStatus
        {
            get
            {
                return Connector.Daten.GGAStatus;
            }
        }

        public bool Flatrate
        {
            get
            {
                return Connector.Daten.Parameter.Flatrate;
            }
            set
            {
                Connector.Daten.Parameter.Flatrate = value;
                // Every change is written straight to the stored parameter list.
                DatenListe.Schreiben();
            }
        }

        public string GGA
        {
            get
            {
                return Connector.Daten.GGAvonRover;
            }
            set
            {
                Connector.Daten.GGAvonRover = value;
                // In NAVI mode there is no rover thread; the caller supplies each GGA here, and
                // ReceivedGGA tells KorrekturUebertragen to pass its next correction block to
                // ReceivedCorrData.
                if (isNavi)
                {
                    ProcessingState = eProcessingState.ReceivedGGA;
                }
            }
        }

               
        /// <summary>
        /// Sent to the rover once, right after the first correction block, and then cleared, so
        /// setting it again queues another single send.
        /// </summary>
        public string RoverConfig { get; set; }

        public byte[] KorrekturDaten
        {
            get
            {
                // Read-and-take: the getter empties the shared slot. That lets
                // KorrekturUebertragen's wait loop, which spins while the slot holds data, go on
                // to the next GGA.
                byte[] KorrData = Connector.Daten.Korrektur;

                if (Connector.Daten.Parameter.Loggen)
                {
                    if (KorrData != null && KorrData.Length > 0)
                    {
                        Util.LoggerNTRIP(String.Concat("KorrData: " + BitConverter.ToString(KorrData)));
                    }
                }

                Connector.Daten.Korrektur = null;
                return KorrData;
            }
            set
            {
                Connector.Daten.Korrektur = value;
            }
        }

        #region NAVI

        /// <summary>
        /// StartenNAVI sets WaitingForGGA. The GGA setter moves it to ReceivedGGA. The correction
        /// loop moves it back after delivering data.
        /// </summary>
        public eProcessingState ProcessingState { get; set; }

        public ReceivedCorrData_delegate ReceivedCorrData
        {
            get
            {
                return receivedCorrDataDelegate;
            }
            set
            {
                receivedCorrDataDelegate = value;
            }
        }
        #endregion

        public List<string> ListeDienste
        {
            get
            {
                return Connector.Daten.ListeNamen;                
            }
        }

        #endregion

        /// <summary>
        /// Set by acceptCallback once a connection has been taken, for code that waits on it before
        /// accepting the next one.
        /// </summary>
        public static ManualResetEvent allDone = new ManualResetEvent(false);

        /// <summary>
        /// Per-connection state for the asynchronous receive callbacks: the socket, a receive
        /// buffer of _bufferSize bytes, and the text gathered so far.
        /// </summary>
        private class StateObject
        {
            public Socket workSocket = null;
            public byte[] buffer = new byte[_bufferSize];
            public StringBuilder sb = new StringBuilder();
        }

        public Kommunikation()
        {
            // Checks the configuration once so that later Starten and StartenNAVI calls can rely
            // on Daten.DatenGeprueft and Daten.Ok.
            Daten.DatenPruefen();
        }

        public Kommunikation(string LaenderCode)
        {
            Connector.Daten.Laendereinstellung.DLLName = "Korrekturdaten";
            Connector.Daten.Laendereinstellung.Code = LaenderCode;

            // Must run after the language code is stored, because it fills the NTRIP error
            // messages from that language's translations.
            SpracheUmstellen();
            Daten.DatenPruefen();
        }
        

        #region Allgemein
        public static void UebertragungBeenden()
        {

            // Each worker loop polls its own flag. IsThis is set true in this class only by the
            // serial branch of RoverUebertragen, so for a TCP rover the wait below ends at once.
            Connector.Daten.KorrekturStop = true;
            Connector.Daten.RoverStop = true;
            Connector.Daten.ServerStop = true;
            Connector.Daten.RestartStop = true;

            //warten bis beendet.
            while (Connector.Daten.IsThis)
            {
                Thread.Sleep(500);
            }
            //Wenn unter 2 Sek kein GGA eintrifft, dann Verbindung beenden. (Rover-Sendeintervall)
            Thread.Sleep(2000);

        }
        
        public bool Starten(string COMPort_IPAdresse, int BaudRate_IPPort, Verbindungsart Verbindungstyp,string WelcherDienst)
        {
            // An unknown service name starts nothing and changes no stored selection.
            if (!Connector.Daten.ParameterListe.Liste.ContainsKey(WelcherDienst)) 
            { 
           
            return false;

            
            }
            else
            {
            
            
            // Makes the named service the active parameter set and saves it as the last choice
            // before the threads read Connector.Daten.Parameter.
            Connector.Daten.Parameter = Connector.Daten.ParameterListe.Liste[WelcherDienst];
            Connector.Daten.ParameterListe.LetzteAuswahl = WelcherDienst;
            DatenListe.Schreiben();
            return Starten(COMPort_IPAdresse, BaudRate_IPPort, Verbindungstyp);
            
            }

        }


        public bool Starten(string COMPort_IPAdresse, int BaudRate_IPPort, Verbindungsart Verbindungstyp)
        {
            bool Start = false;
            // The flags must be cleared before the threads start, because each thread's loop would
            // end at once while its flag is still set from an earlier stop.
            Connector.Daten.KorrekturStop = false;
            Connector.Daten.RoverStop = false;
            Connector.Daten.ServerStop = false;
            Connector.Daten.RestartStop = false;
            
            // The configuration is checked only if that has not happened yet, but DatenListe.Lesen
            // reloads the stored lists on every start.
            if (!Daten.DatenGeprueft)
                Daten.DatenPruefen();
            DatenListe.Lesen();
                
            if (Daten.Ok)
            {
                // Starte Rover
                System.Threading.Thread Rover_Thread = new System.Threading.Thread(delegate() { RoverUebertragen(COMPort_IPAdresse, BaudRate_IPPort, Verbindungstyp); });
                // The rover thread forwards corrections and feeds GGA into Connector.Daten for the
                // correction thread started next.
                Rover_Thread.Start();
                // Starte Korrekturstream
                System.Threading.Thread ntripThread = new System.Threading.Thread(delegate() { KorrekturUebertragen(); });
                ntripThread.Start();
                // Starte Server
                System.Threading.Thread TCPServer_Thread = new System.Threading.Thread(delegate() { GGAServer(); });
                TCPServer_Thread.Start();
                // The restart thread receives the correction thread so it can abort it and start a
                // replacement.
                System.Threading.Thread RestartKorrektur_Thread = new System.Threading.Thread(delegate() { KorrekturRestart(ntripThread); });
                RestartKorrektur_Thread.Start();

                // True means the threads were started, not that the rover or caster is reachable;
                // check the status properties for that.
                Start = true;
            }
            return Start;
        }

        #endregion

        #region Rover
        /// <summary>
        /// RoverUebertragen treats every value other than Seriell, None included, as TCP.
        /// </summary>
        public enum Verbindungsart
        {
            None,
            Seriell,
            TcpIp
        }


      
        public enum eProcessingState
        {
            None,           // initiall
            WaitingForGGA,
            WaitingForCorrData,
            ReceivedGGA,
            ReceivedCorrData
        }

        

        private AsyncTcpClient RoverTCPClient = null;        
        private static string RoverSettingDaten = string.Empty;
        private static Verbindungsart m_Verbindungart = Verbindungsart.None;

        /// <summary>
        /// Runs on its own thread until RoverStop. It opens the rover link, then polls every 5 ms
        /// for a correction block to send, and tears the link down on exit. Incoming rover data
        /// reaches Datenverarbeitung through event callbacks, not through this loop.
        /// </summary>
        public void RoverUebertragen(string COMPort_IPAdresse, int BaudRate_IPPort, Verbindungsart Verbindungstyp)
        {

            //*************************************************
            // Es erfolt eine Serielle COM Kommunikation
            //**************************************************
            // Initialisierung			
            Connector.Daten.RoverStop = false;
            Connector.Daten.RoverStatus = 1;
            string Daten = "";
            Boolean ConnOK = false;
            int Versuche = 0;

            if (Verbindungstyp == Verbindungsart.Seriell)
            {
                m_Verbindungart = Verbindungsart.Seriell;
                // A named system mutex, shared with any process that opens the same name, held
                // around each serial receive so that handlers never append to strEmpfang
                // concurrently.
                ComMutex = new Mutex(false, "COM-Connection");
                RoverSerialClient = new SerialClient(COMPort_IPAdresse,BaudRate_IPPort);
              
                // Versuche counts failed opens. After 21 failures at 500 ms each (about 10.5 s)
                // Versuche is 21, which trips the check below. An open that succeeds after 20
                // failures leaves it at 20 and goes on.
                while (!RoverSerialClient.OpenConn() && (!Connector.Daten.RoverStop) && Versuche < 21)
                {
                    if (Connector.Daten.Parameter.Loggen)
                    {
                        Util.LoggerRover("warte auf com");
                    }
                 System.Threading.Thread.Sleep(500);
                    Versuche = Versuche + 1;
                }
                // A rover that cannot be reached stops every other thread too and records the
                // failure in RoverFehler.
                if (Versuche > 20 || Connector.Daten.RoverStop)
                {
                    Connector.Daten.RoverStop = true;
                    Connector.Daten.RestartStop = true;
                    Connector.Daten.KorrekturStop = true;
                    Connector.Daten.ServerStop = true;
                    Connector.Daten.RoverFehler = true;
                }
                // Eventhandler für Daten installieren
                else
                {
                    RoverSerialClient.OnReceiving += new EventHandler<DataStreamEventArgs>(RoverCOMHandler);
                }
                // Verbindung wird beim Herunterfahren getrennt.
                if (Connector.Daten.RoverStop == false)
                {
                    if (RoverSerialClient != null)
                    {
                        // Lets UebertragungBeenden wait until this thread has closed the serial
                        // port.
                        Connector.Daten.IsThis = true;
                        Connector.Daten.RoverStatus = 2;
                    } }
            }
 



            //****************************************
            // Es erfolgt eine TCP/IP Kommunikation
            //****************************************
            else
            {

                m_Verbindungart = Verbindungsart.TcpIp;
                TCPMutex = new Mutex(false, "TCP-Connection");
 
                      // Probes the rover with a 2 s timeout every 2 s, with no limit on attempts,
                      // until it answers or a stop is requested.
                      while (!TestConnection.TestTcpConnection(COMPort_IPAdresse, BaudRate_IPPort, 2000) & (!Connector.Daten.RoverStop))
                {
                    if (Connector.Daten.Parameter.Loggen)
                    {
                        Util.LoggerRover("warte auf tcp");
                    }
                    System.Threading.Thread.Sleep(2000);
                }


                if (Connector.Daten.RoverStop == false)
                {
                    
                    //**********************
                    // Erstelle TCP.Socket
                    //**********************
                    RoverTCPClient = new AsyncTcpClient(IPAddress.Parse(COMPort_IPAdresse),BaudRate_IPPort);
                    

                    // Status 2 is set before the connect attempt, so it does not prove the TCP
                    // link is up.
                    Connector.Daten.RoverStatus = 2;
                    try
                    {
                        RoverTCPClient.Connect();
                        
                     
                        // Gives the asynchronous connect one second before Connected is checked.
                        Thread.Sleep(1000);

                        if (RoverTCPClient.Connected)
                        {
                            
                               
                            if (Connector.Daten.Parameter.Loggen)
                            {
                                Util.LoggerRover("tcp verbunden");
                            }
                          
                            // Rover bytes then arrive in TcpReadCallback_Maschine.
                            RoverTCPClient.ResultProcessDelegate += new ResultProcess_delegate(TcpReadCallback_Maschine);
                    
                            ConnOK = true;
                        }
                        else
                        {
                            try
                            {
                                // Close errors are ignored; the client is abandoned either way.
                                RoverTCPClient.Close();
                            }
                            catch
                            {
                            }
                            Thread.Sleep(2000);
                            ConnOK = false;
                            Connector.Daten.RoverStatus = 0;
                        }
                    }
                    catch (Exception)
                    {
                        Connector.Daten.RoverStatus = 0;
                    }

                }
 
             }

           
            // This loop consumes correction data. Setting Korrektur to null after each send
            // releases KorrekturUebertragen, which waits for that before it sends the next GGA.
            while (!Connector.Daten.RoverStop)
            {
                Thread.Sleep(5);

                if (Connector.Daten.Korrektur != null)
                {
                    if (Verbindungstyp == Verbindungsart.Seriell)
                    {
                        if (Connector.Daten.Parameter.Loggen)
                        {
                            Util.LoggerRover("com senden");
                        }
                             
                                RoverSerialClient.Transmit(Connector.Daten.Korrektur);
                                Connector.Daten.Korrektur = null;
                                Connector.Daten.KorrekturText = "Senden";

                                // Konfiguration einmalig senden.
                                if (!string.IsNullOrEmpty(RoverConfig))
                                {
                                    // The configuration follows the first correction block and is
                                    // then cleared, so it is sent once per value.
                                    RoverSerialClient.Transmit(Encoding.ASCII.GetBytes(RoverConfig));
                                    RoverConfig = string.Empty;
                                }                      
                    }
                    else
                    {
                        if (Connector.Daten.Parameter.Loggen)
                        {
                            Util.LoggerRover("TCP senden");
                        }

                        Util.LoggerRover("TCP senden an Rover: " + BitConverter.ToString(Connector.Daten.Korrektur));
                             // This branch uses RoverTCPClient whether or not the TCP connect
                             // succeeded.
                             RoverTCPClient.Write(Connector.Daten.Korrektur);
                                Connector.Daten.Korrektur = null;
                                Connector.Daten.KorrekturText = "Senden";

                                // Konfiguration einmalig senden.
                                if (!string.IsNullOrEmpty(RoverConfig))
                                {
                                    RoverTCPClient.Write(RoverConfig);
                                    RoverConfig = string.Empty;
                                }

                      
                    }
                }
            }


            if (Verbindungstyp == Verbindungsart.Seriell)
            {
                Connector.Daten.IsThis = false;
                if (Connector.Daten.Parameter.Loggen)
                {
                    Util.LoggerRover("com trennen");
                }
                Thread.Sleep(500);
                // Replaces the stored GGA with the text "Stop" once the rover link is going away.
                Connector.Daten.GGAvonRover = "Stop";
                // Removing a new delegate instance works because delegate equality compares target
                // and method; the handler is static.
                RoverSerialClient.OnReceiving -= new EventHandler<DataStreamEventArgs>(RoverCOMHandler);
                // Programm wird runtergefahren
                RoverSerialClient.CloseConn();
                // Objekt COMUbertragung freigeben
                RoverSerialClient.Dispose();

                RoverSerialClient = null;
                Thread.Sleep(500);
            }
            else
            {

                if (Connector.Daten.Parameter.Loggen)
                {
                    Util.LoggerRover("tcp trennen");
                }

                try
                {
                    // RoverTCPClient is still null if a stop came while the rover was being
                    // probed; the empty catch absorbs the resulting exception.
                    RoverTCPClient.ResultProcessDelegate -= new ResultProcess_delegate(TcpReadCallback_Maschine);
                }
                catch
                {
                }
                Connector.Daten.GGAvonRover = "Stop";
                if (RoverTCPClient != null)
                {
                    RoverTCPClient.Close();
                    RoverTCPClient = null;
                }
                Thread.Sleep(500);
            }
            Connector.Daten.RoverStatus = 0;
            // After this, TransmitToMaschine drops data, because None matches no transport.
            m_Verbindungart = Verbindungsart.None;
        }


        /// <summary>
        /// Callback for rover data over TCP. It copies exactly nrBytesRead bytes so that no stale
        /// tail of the client's buffer reaches the parser. It returns false only for a zero-length
        /// read; any processing error is swallowed and still returns true.
        /// </summary>
        public Boolean TcpReadCallback_Maschine( byte[] data, int nrBytesRead)
        {
            Boolean ComOK = false;
            try
            {
                // The mutex is released in finally only if WaitOne reported it as acquired,
                // because ReleaseMutex throws for a thread that does not own it.
                ComOK = TCPMutex.WaitOne();

                if (nrBytesRead == 0) return false;

                byte[] daten = new byte[nrBytesRead];
                Array.Copy(data, daten, nrBytesRead);

                Datenverarbeitung(daten);
            }
            catch
            {
            }
            finally
            {
                if (ComOK)
                {
                    TCPMutex.ReleaseMutex();
                    Thread.Sleep(5);
                }
            }

            return true;
        }

        /// <summary>
        /// Event handler for serial rover data. It serializes parsing with ComMutex, and the early
        /// return for an empty response still passes through finally, which releases the mutex.
        /// </summary>
        public static void RoverCOMHandler(object sender, DataStreamEventArgs Daten)
        {
            Boolean ComOK = false;
            try
            {
                ComOK = ComMutex.WaitOne();

                if (Connector.Daten.Parameter.Loggen)
                {
                    Util.LoggerRover("com Empfang");
                }
                
                if (Daten.Response.Length == 0)
                    return;

                Thread.Sleep(5);
                Datenverarbeitung(Daten.Response);
            }
            catch
            {
            }
            finally
            {
                if (ComOK)
                {
                    ComMutex.ReleaseMutex();
                    Thread.Sleep(5);
                }
            }

        }

        /// <summary>
        /// gemeinsame Datenverarbeitung                                     
        /// </summary>
        /// <param name="data"></param>
        private static void Datenverarbeitung(byte[] data)
        {
            // strEmpfang feeds the GGA parser. AllesVonRover collects every byte unfiltered for
            // GGAServer to relay. The two copies are consumed independently.
            strEmpfang += Encoding.ASCII.GetString(data);

            Connector.Daten.AllesVonRover += Encoding.ASCII.GetString(data);

            // A GGA is complete only when some later '$' marks the start of the next sentence.
            // Without one, the text waits for more data.
            while (strEmpfang.IndexOf("$GPGGA") != -1 && strEmpfang.IndexOf("$", strEmpfang.IndexOf("$") + 1) != -1)
            {
                // Drops everything before the first "$GPGGA", including any other sentence types.
                strEmpfang = strEmpfang.Substring(strEmpfang.IndexOf("$GPGGA"));
                // Takes the text up to the character just before the next '$'. For
                // "$GPGGA,...*47\r\n$GPRMC" this yields "$GPGGA,...*47\r" and leaves "$GPRMC" in
                // the buffer.
                string Daten = strEmpfang.Substring(0, strEmpfang.IndexOf("$", 1) - 1);
                strEmpfang = strEmpfang.Substring(strEmpfang.IndexOf("$", 1));
                // GGA ist korrekt - Zwischenpeicher Überschreiben
                if (Daten.StartsWith("$GPGGA"))
                {
                    string[] Split = Daten.Split(new char[] { ',' });
                    // A GGA sentence split on commas gives 15 parts: the sentence ID, 13 data
                    // fields and the checksum field.
                    if (Split.Length == 15)
                    {
                        double Result=0;
                        if (Double.TryParse(Split[1], System.Globalization.NumberStyles.Any, cultInfo, out Result ) )
                        {
                            // Field 1 is the UTC time. Only whole-second times pass: "123519.00"
                            // parses to 123519 and is kept, while "123519.50" is ignored.
                            // InvariantCulture makes '.' the decimal separator on any locale.
                            if (Result == Math.Floor(Result))
                            {
                                Connector.Daten.GGAvonRover = Daten;
                            }
                        }
                    }
                }
            }
        }

        #endregion
        #region Server

        public static string AllesString = "";
        private Socket GGASocket;

        private TcpListener myList;

        /// <summary>
        /// Static and reassigned by each RoverUebertragen run; the handlers use whichever mutex was
        /// created last.
        /// </summary>
        private static Mutex ComMutex = null;
        private static Mutex TCPMutex = null;

        private static CultureInfo cultInfo = CultureInfo.InvariantCulture;
        /// <summary>
        /// Correction thread. It sends the rover's GGA to the caster whenever it changes, then
        /// stores whatever bytes the caster has ready in Korrektur and waits until a consumer
        /// empties that slot. On exit it resets its own stop flag and, if a reconnect is pending,
        /// hands it to KorrekturRestart.
        /// </summary>
        public void KorrekturUebertragen()
        {
            Connector.Daten.NTRIPStatus = 1;
            Connector.Daten.KorrekturStop = false;
            // Switches on logging in the active parameter set every time this thread starts.
            Connector.Daten.Parameter.Loggen = true;
            int Wiederholungen = 0;
            // The user is asked to confirm only for services without a flat rate and only on a
            // first start; KorrekturRestart sets KorrekturNeustart, so restarts skip the question.
            if (!Connector.Daten.Parameter.Flatrate & !Connector.Daten.KorrekturNeustart)
            {
                using (ObmenoMessageBox form = new ObmenoMessageBox(MsgTitle.OBMENOWarnung, ButLayout.tYN, String.Concat(Connector.Daten.Laendereinstellung.UebersetzeText("MLD_DienstAktivieren")), 0, 0, Connector.Daten.Laendereinstellung.Code))
                {
                    // Any result other than DialogResult.OK stops the rover, correction and server
                    // loops.
                    if (System.Windows.Forms.DialogResult.OK != form.ShowDialog())
                    {
                        Connector.Daten.KorrekturStop = true;
                        Connector.Daten.RoverStop = true;
                        Connector.Daten.ServerStop = true;
                        KorrekturSocket = null;
                        Connector.Daten.NTRIPStatus = 0;
                    }
                }
            }

            // After a refusal above, KorrekturStop is already set, so this returns without
            // connecting and the loop below is skipped.
            KorrekturVerbindungAufbau();
            if (!Connector.Daten.KorrekturStop)
            {
                Connector.Daten.NTRIPStatus = 2;
                do
                {
                    // An unchanged GGA means nothing new to send; the loop just polls every 500
                    // ms.
                    if (lastGGAvonRover.Equals(Connector.Daten.GGAvonRover))
                    {
                        Thread.Sleep(500);
                    }
                    else
                    {
                        //Sende GGA an VRS-Server
                        if (Connector.Daten.Parameter.Loggen)
                        { Util.LoggerNTRIP("NTRIP senden2" + Connector.Daten.GGAvonRover); }
                        Byte[] sendBytes = Encoding.ASCII.GetBytes(Connector.Daten.GGAvonRover);
                        try
                        {
                            KorrekturSocket.Send(sendBytes);
                        }
                        catch
                        {
                            // A failed send reconnects. If reconnecting gives up, it sets
                            // KorrekturStop and the read below is skipped.
                            KorrekturVerbindungAufbau();
                        }

                        if (!Connector.Daten.KorrekturStop)
                        { //Empfange Antwort vom ntrip-Server
                            if (Connector.Daten.Parameter.Loggen)
                            {
                                Util.LoggerNTRIP("NTRIP in loop" + Connector.Daten.KorrekturStop.ToString());
                                Util.LoggerNTRIP("NTRIP empfangen2");
                            }
                            // Reads only what has already arrived, without blocking. With nothing
                            // available, an empty array is stored below.
                            int bytes = KorrekturSocket.Available;
                            Byte[] receiveBytes = new byte[bytes];
                            if (bytes == 0)
                            {
                                if (Connector.Daten.Parameter.Loggen)
                                {
                                    Util.LoggerNTRIP("NTRIP 0");
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (Connector.Daten.Parameter.Loggen)
                                    {
                                        Util.LoggerNTRIP("NTRIP in loop ReceiveWarten");
                                    }
                                    KorrekturSocket.Receive(receiveBytes, bytes, SocketFlags.None);
                                }
                                catch
                                {
                                    KorrekturVerbindungAufbau();
                                }
                            }
                            // Hands the block to the rover thread, which sends it and clears the
                            // slot.
                            Connector.Daten.Korrektur = receiveBytes;

                            // In NAVI mode the block goes to the caller's delegate instead, and
                            // the slot is cleared here, because no rover thread exists to do it.
                            if (isNavi && ProcessingState == eProcessingState.ReceivedGGA)
                            {
                                if (ReceivedCorrData != null)
                                    ReceivedCorrData(receiveBytes, bytes);
                                Connector.Daten.Korrektur = null;
                                ProcessingState = eProcessingState.WaitingForGGA;
                            }

                            Connector.Daten.KorrekturText = Wiederholungen.ToString() + ":Empfangen";
                        }
                        // Blocks the next GGA until the slot is emptied by the rover thread, the
                        // KorrekturDaten getter or the NAVI branch, or until a stop. An empty
                        // array does not hold the loop.
                        while (Connector.Daten.Korrektur != null && Connector.Daten.Korrektur.Length != 0 && !Connector.Daten.KorrekturStop)
                        {
                            if (Connector.Daten.Parameter.Loggen)
                            { Util.LoggerNTRIP("NTRIP in loop KorrWarten"); }
                            Thread.Sleep(5);//warten bis Wert ausgelesen wurde.
                        }
                        // The GGA is recorded only after its corrections have been consumed, so a
                        // send that fails is not marked as done.
                        lastGGAvonRover = Connector.Daten.GGAvonRover;
                        Thread.Sleep(500);
                    }
                } while (!Connector.Daten.KorrekturStop);

                Thread.Sleep(500);
                KorrekturVerbindungAbbau();
            }

            if (Connector.Daten.Parameter.Loggen)
            { Util.LoggerNTRIP("NTRIP beenden"); }
            Connector.Daten.KorrekturText = "Stop";
            // Cleared so that a replacement thread started by KorrekturRestart does not stop at
            // once.
            Connector.Daten.KorrekturStop = false;
            Connector.Daten.NTRIPStatus = 0;
            // RestartAnforderung is set after six failed connects. Turning it into
            // KorrekturRestart makes the restart thread launch a new correction thread within 5 s.
            if (Connector.Daten.RestartAnforderung)
            {
                Connector.Daten.RestartAnforderung = false;
                Connector.Daten.KorrekturRestart = true;
            }

        }
        
        
        #region KorrekturServer
        

        /// <summary>
        /// Status falls to 0 only when a socket was actually open.
        /// </summary>
        private void KorrekturVerbindungAbbau()
        {
            if (KorrekturSocket != null)
            {
                KorrekturSocket.Close();
                KorrekturSocket = null;
                Connector.Daten.NTRIPStatus = 0;
            }
        }
        /// <summary>
        /// Socket für Korrekturdaten erstellen.
        /// </summary>
        private void KorrekturVerbindungAufbau()
        {
            // Any earlier socket is closed first, so every call starts from a fresh connection.
            KorrekturVerbindungAbbau();
            string KorrekturDaten = "";
            bool Verbunden = false;
             
            int VerbindungsFehler = 0;
            Connector.Daten.NTRIPStatus = 1;
            // Each pass makes one attempt. A failed connect or a rejected response each add one to
            // VerbindungsFehler, so the check at the end sees every count from 1 up to 6.
            while (!Connector.Daten.KorrekturStop & !Verbunden)
            {
                KorrekturSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    if (Connector.Daten.Parameter.Loggen)
                    { Util.LoggerNTRIP("NTRIP verbinden"); }
                    KorrekturSocket.Connect(Connector.Daten.Parameter.Adresse, Connector.Daten.Parameter.Port);
                }
                catch
                {   // Wenn Verbindung nicht hergestellt werden kann
                    VerbindungsFehler++;
                    // 2 is the default for a failed connect; it becomes 1 below if the internet
                    // check also fails.
                    NTRIPFehler = 2;

                    Util.LoggerTest("FEHLER :  Keine Verbindung zu " + Connector.Daten.Parameter.Adresse + " Port : " + Connector.Daten.Parameter.Port.ToString()+ "Versuch " + VerbindungsFehler.ToString());
                    KorrekturSocket = null;

                    bool IsOnline ; 
                    IsOnline = obmeno.Util.CheckInternetConnection.GetStatus(75);
                    if(!IsOnline)
                    {
                      NTRIPFehler  = 1;
                      Util.LoggerTest("FEHLER : Keine InternetVerbindung");
                    }
                    

                 
                    Thread.Sleep(1000);
                }
                if (KorrekturSocket != null)
                {
                    // An NTRIP 1.0 request: a GET for the mountpoint with HTTP Basic
                    // authentication and a blank line ending the header.
                    string KorrekturAnforderung = "GET /" + Connector.Daten.Parameter.Mountpoint + " HTTP/1.0\r\n";
                    KorrekturAnforderung += "User-Agent: DorraNix/1.0\r\n";
                    KorrekturAnforderung += "Accept: */*\r\nConnection: close\r\n";
                    // The stored password is decoded and joined as "user:password" before Base64
                    // encoding, as Basic authentication requires.
                    Byte[] bytes = Encoding.UTF8.GetBytes(Connector.Daten.Parameter.User + ":" + Util.pwdDekodieren(Connector.Daten.Parameter.Passwort));
                    string test = Util.pwdDekodieren(Connector.Daten.Parameter.Passwort);
                    String auth = Convert.ToBase64String(bytes);
                    KorrekturAnforderung += "Authorization: Basic " + auth + "\r\n";
                    KorrekturAnforderung += "\r\n";
                    Byte[] sendBytes = Encoding.ASCII.GetBytes(KorrekturAnforderung);
                    try
                    {
                        KorrekturSocket.Send(sendBytes);
                    }
                    catch
                    {
                        KorrekturSocket.Close();
                        KorrekturSocket = null;
                    }
                    
                    if (Connector.Daten.Parameter.Loggen)
                    { Util.LoggerNTRIP("NTRIP senden"); }
               

                    try
                    {
                      
                            // Polls every 100 ms for up to 300 rounds, about 30 s, and keeps only
                            // the first chunk that arrives. A null socket after a failed send
                            // throws here, leaving the response empty.
                            for (int i = 0; i < 300; i++)
                            {
                                System.Threading.Thread.Sleep(100);

                                int bytes_read = KorrekturSocket.Available;

                                if (bytes_read > 0)
                                {
                                    byte[] buffer_read = new byte[bytes_read];
                                    KorrekturSocket.Receive(buffer_read, bytes_read, SocketFlags.None);
                                    KorrekturDaten = System.Text.Encoding.ASCII.GetString(buffer_read, 0, buffer_read.Length);
                                }

                                if (KorrekturDaten.Length > 0)
                                {
                                    break;
                                }
                            }
                    }
                    catch
            {
            }

                    if (Connector.Daten.Parameter.Loggen)
               
                    { Util.LoggerNTRIP("NTRIP empfangen1"); }
           
                    // A v1 caster answers "ICY 200 OK" before streaming. When it does not serve
                    // the requested mountpoint, it sends its source table instead, hence error 3
                    // for "SOURCETABLE 200 OK".
                    if (!KorrekturDaten.Contains("ICY 200 OK"))
                    {
                        NTRIPFehler = 5;// unbekannter Fehler

                        if (KorrekturDaten.Contains("401 Unauthorized"))
                        {
                            NTRIPFehler = 4;
                        }
                        else if (KorrekturDaten.Contains("SOURCETABLE 200 OK"))
                        {
                            NTRIPFehler = 3;
                        }

                        if (Connector.Daten.VerbindungsTest)
                        {
                            Util.LoggerTest("FEHLER : " + KorrekturDaten);
                        }

                        if (Connector.Daten.Parameter.Loggen)
                        { Util.LoggerNTRIP("NTRIP empfangen " + KorrekturDaten); }
                        
                        KorrekturVerbindungAbbau();
                        Thread.Sleep(1000);
                        VerbindungsFehler++;


                    }
                    else { Verbunden = true; NTRIPFehler = 0; }
                }
                // After six failed attempts, the caller's loop is stopped and a restart is
                // requested, which KorrekturUebertragen passes on to KorrekturRestart.
                if (VerbindungsFehler == 6 & !Verbunden)
                {
                    Connector.Daten.KorrekturStop = true;
                    Connector.Daten.RestartAnforderung = true;
                }
            }
            
            
        


        }

        /// <summary>
        /// Connects to the configured caster without sending a request and returns the first text
        /// it receives within about 30 s. It returns "" if nothing arrives, or the exception text
        /// if the connect fails.
        /// </summary>
        public static string KorrekturMountpoint()
        {

            Socket KorrekturSocket = null;

            string KorrekturDaten = "";
            
            
            KorrekturSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                KorrekturSocket.Connect(Connector.Daten.Parameter.Adresse, Connector.Daten.Parameter.Port);
            }
            catch (Exception ex)
            {
                KorrekturSocket = null;
                return ex.ToString();
            }
           
            try
            {

                for (int i = 0; i < 300; i++)
                {
                    System.Threading.Thread.Sleep(100);

                    int bytes_read = KorrekturSocket.Available;
                      
                            if (bytes_read > 0)
                            {
                                byte[] buffer_read = new byte[bytes_read];
                                KorrekturSocket.Receive(buffer_read, bytes_read, SocketFlags.None);
                                KorrekturDaten = System.Text.Encoding.ASCII.GetString(buffer_read, 0, buffer_read.Length);
                            }
    
                    if (KorrekturDaten.Length > 0)
                    {
                        break;
                    }
                }
            }
            catch
            {
            }
            if (!KorrekturDaten.Contains("SOURCETABLE 200 OK"))
            {
            }
 

            return KorrekturDaten;

        }
        #endregion
        #region GGAServer
        /// <summary>
        /// Local relay thread. It accepts one client at a time on 127.0.0.1. For that client it
        /// forwards every string it receives to the rover and writes accumulated rover text back
        /// every 50 ms until ServerStop.
        /// </summary>
        private void GGAServer()
        {
            // GGA-Server für Komponente (1-kein Telefon verbunden 2-Telefon verbunden)
            Connector.Daten.GGAStatus = 1;

            string Daten = "";
            string Send = "";
            // Auf dem Server den nach Verbindungen wartenden Horcher für Port 2707 einrichten
            IPAddress ipAd = IPAddress.Parse("127.0.0.1");// Use local address
            // Bound to the loopback address only, so only programs on the same machine can
            // connect.
            myList = new TcpListener(ipAd, Konstante.SendePort);

            if (Connector.Daten.Parameter.Loggen)
            {
                Util.LoggerGGA("listener");
            }
            //Wartezeit für Client 1sek.
            myList.Server.ReceiveTimeout = 1000;

            // Den Horcher starten:
            if (Connector.Daten.Parameter.Loggen)
            {
                Util.LoggerGGA("list start");
            }

            myList.Start();

            // Client data is read in chunks of up to 256 bytes, each forwarded on its own.
            Byte[] receiveBytes = new byte[256];

            string Fehlertext = string.Empty;
 
                // Jetzt warten, bis eine Verbindung aufgebaut wird, danach mit der Kommunikation beginnen
                if (Connector.Daten.Parameter.Loggen)
                {
                    Util.LoggerGGA("list start ok" + "  " + Connector.Daten.ServerStop.ToString());
                }
                while (!Connector.Daten.ServerStop)
                {
                    try
                    {
                        // Checks for a waiting client every 500 ms, so a stop is noticed within
                        // about half a second.
                        while (!myList.Pending() & !Connector.Daten.ServerStop)
                        {
                            if (Connector.Daten.Parameter.Loggen)
                            {
                                Util.LoggerGGA("GGA warten");
                            }
                            Thread.Sleep(500);
                        } // Pending ist Connection geöffnet

                        // Set as soon as the wait ends, which also happens when the wait ended
                        // because of a stop.
                        Connector.Daten.GGAStatus = 2;


                        if (myList.Pending())
                        {
                            if (Connector.Daten.Parameter.Loggen)
                            {
                                Util.LoggerGGA("GGA senden");
                            }
                            GGASocket = myList.AcceptSocket();
                            Fehlertext = null;

                            NetworkStream n = new NetworkStream(GGASocket);
                            // One-second timeouts keep a stalled client from blocking the loop
                            // indefinitely; a timeout throws into the outer catch, which drops
                            // this client.
                            n.ReadTimeout = 1000;
                            n.WriteTimeout = 1000;

                            //Senden ebenfalls in While-Schleife weil empfängt Anfragen vom Empfänger
                            while (!Connector.Daten.ServerStop)
                            {

                                if (GGASocket.Connected)
                                {
                                    //Empfang von Mobile an PC, Weitergabe an Maschine
                                    try
                                    {
                                        int i;

                                        // Reads only while data is buffered, so the loop never
                                        // blocks waiting on the client.
                                        while (n.DataAvailable && ((i = n.Read(receiveBytes, 0, receiveBytes.Length)) != 0))
                                        {
                                            Fehlertext = System.Text.Encoding.ASCII.GetString(receiveBytes, 0, i);
                                            if (!string.IsNullOrEmpty(Fehlertext))
                                                TransmitToMaschine(Fehlertext);


                                          
                                            Fehlertext = string.Empty;
                                        }

                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                }
                                //Sende GGA an Maschine(hole die während WiFi-Ausfall gespeicherten Werte aus AllesVonRover (gibt ausschließlich GGA-Strings an Maschine weiter) 
                                Daten += Connector.Daten.AllesVonRover;
                                // Taking and clearing AllesVonRover hands everything the rover
                                // sent since the last pass to this client, including text gathered
                                // while no client was connected.
                                Connector.Daten.AllesVonRover = "";
                                // NUL characters are removed before sending; a '\n' is appended to
                                // each batch.
                                Daten = Daten.Replace("\0", string.Empty);
                                Util.LoggerGGA("l: " + Daten.Length + " str: " + Daten);
                                if (!string.IsNullOrEmpty(Daten))
                                {
                                    ASCIIEncoding asen = new ASCIIEncoding();


                                    byte[] ba = asen.GetBytes(Daten + "\n");

                                    n.Write(ba, 0, ba.Length);

                                    Daten = string.Empty;
                                }
                                else
                                {
                                }
                                System.Threading.Thread.Sleep(50);
                                Daten = string.Empty;
                            }
                        }

                        if (Connector.Daten.Parameter.Loggen)
                        {
                            Util.LoggerGGA("GGA trennen");
                        }

                        // Verbindung trennen 
                        if (GGASocket != null)
                        {
                            GGASocket.Shutdown(SocketShutdown.Both);
                            if (Connector.Daten.Parameter.Loggen)
                            {
                                Util.LoggerGGA("GGA shutdown");
                            }
                            GGASocket.Close();
                            GGASocket = null;
                        }
                        // Reached only when a stop is requested: a client that leaves ends the loop
                        // above through the exception handler, and the listener waits for the next.
                        myList.Stop();
                        myList = null;

                    }
                    catch (Exception)
                    {
                      
                        if (Connector.Daten.Parameter.Loggen)
                        {
                            Util.LoggerGGA("Fehler");
                        }
                        if (GGASocket != null)
                        {
                            GGASocket.Close();
                            GGASocket = null;
                            
                        }
                    }

                }

                // Wartesocket wird gestoppt.
                if (GGASocket != null)
                {
                    GGASocket.Shutdown(SocketShutdown.Both);
                    GGASocket.Close();
                }
                if (myList != null)
                {
                    myList.Stop();
                    myList = null;
                }
                // Reset so that the next Starten can run the server again.
                Connector.Daten.ServerStop = false;
                Connector.Daten.GGAStatus = 0;
            
        }
        // Sende Daten an Maschine
        private void TransmitToMaschine(string Data)
        {
            ASCIIEncoding asen = new ASCIIEncoding();


            byte[] ba = asen.GetBytes(Data);

            // Picks the transport recorded by RoverUebertragen. With None, or before the client
            // exists, the data is silently dropped.
            switch (m_Verbindungart)
            {
                case Verbindungsart.TcpIp:
                    if (RoverTCPClient != null) RoverTCPClient.Write(ba);
                    break;
                case Verbindungsart.Seriell:
                    if (RoverSerialClient != null) RoverSerialClient.Transmit(ba);
                    break;
                default:
                    break;
            }
            
        }

        // Test auf "SocketState"
        private static bool IsSocketConnected(Socket s)
        {

            // Poll waits up to 1000 µs. A socket that is readable but has no bytes available means
            // the peer has closed the connection.
            if ((s.Poll(1000, SelectMode.SelectRead) && (s.Available == 0)) || !s.Connected)
            {
                return false;           //-->Socket has been closed
            }
            return true;                //--> Connection is ok
            
        }



        #endregion

        /// <summary>
        /// Completes an asynchronous accept, signals allDone, and starts receiving into a fresh
        /// StateObject for the new connection.
        /// </summary>
        private static void acceptCallback(IAsyncResult ar)
        {
            Socket listener = (Socket)ar.AsyncState;
            if (listener != null)
            {
                Socket handler = listener.EndAccept(ar);

                allDone.Set();

                StateObject state = new StateObject();
                state.workSocket = handler;
                handler.BeginReceive(state.buffer, 0, _bufferSize, SocketFlags.None,
                    new AsyncCallback(readCallback), state);
            }
        }

        /// <summary>
        /// Size of each StateObject buffer and the byte count of every BeginReceive that uses it.
        /// </summary>
        public const int _bufferSize = 1024;

        /// <summary>
        /// Gathers received text until it contains "&lt;!--ENDSOCKET--&gt;", then sends a reply
        /// wrapped in RESPONSE markers. Otherwise it queues another receive. A zero-byte read or a
        /// closed peer closes the socket.
        /// </summary>
        private static void readCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            Socket handler = state.workSocket;
            if (!IsSocketConnected(handler))
            {
                handler.Close();
                return;
            }
            int bytesRead = handler.EndReceive(ar);

            if (bytesRead > 0)
            {             
                state.sb.Append(Encoding.UTF8.GetString(state.buffer, 0, bytesRead));
                // The whole accumulated text is searched each time, so a marker split across two
                // reads is still found.
                if (state.sb.ToString().Contains("<!--ENDSOCKET-->"))
                {

                    string sResponse = "";
                    // Auswerten
                    switch (string.Empty)
                    {
                        case "Hi!":
                            sResponse = "How are you?";
                            break;
                        case "Milky Way?":
                            sResponse = "No I am not.";
                            break;
                    }

                    sResponse = "<!--RESPONSE-->" + sResponse + "<!--ENDRESPONSE-->";

                    // Konvertierung für das Übergeben über das Socket
                    byte[] byteData = Encoding.UTF8.GetBytes(sResponse);

                    // Senden vom Dateninhalt zum Client
                    handler.BeginSend(byteData, 0, byteData.Length, SocketFlags.None,
                        new AsyncCallback(sendCallback), state);

                }
                else
                {
                    handler.BeginReceive(state.buffer, 0, _bufferSize, SocketFlags.None,
                        new AsyncCallback(readCallback), state);
                }
            }
            else
            {
                handler.Close();
            }
        }

        private static void sendCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            Socket handler = state.workSocket;
            handler.EndSend(ar);


            // A fresh StateObject starts the next message with empty text, so the previous request
            // is not matched again.
            StateObject state1 = new StateObject();
            state1.workSocket = handler;
            handler.BeginReceive(state1.buffer, 0, state1.buffer.Length, SocketFlags.None,
                        new AsyncCallback(readCallback), state1);

        }



        /// <summary>
        /// Baut eine TCP-Verbindung zum angegebenen Server auf.
        /// </summary>
        /// <returns>NetworkStream der Verbindung oder null, wenn keine Verbindung möglich ist</returns>
        public static  System.Net.Sockets.NetworkStream IPVerbindungAufbauen(string Server, int Port)
        {

            System.Net.Sockets.TcpClient tcpClient = null;
            System.Net.Sockets.NetworkStream Socket = null;

            try
            {
                // The TcpClient constructor connects synchronously. Any failure, there or in
                // GetStream, is swallowed and the method returns null.
                tcpClient = new System.Net.Sockets.TcpClient(Server, Port);
            }
            catch
            {
            }
            if (tcpClient != null)
            {
                try
                {
                    Socket = tcpClient.GetStream();
                }
                catch
                {
                }

            }

            return Socket;
        }
        #endregion

        /// <summary>
        /// Checks every 5 s for a restart request. It aborts the current correction thread, starts
        /// a new one, and keeps the new thread so that the next restart aborts that one. Example:
        /// six failed caster connects set RestartAnforderung, the correction thread ends and raises
        /// KorrekturRestart, and this loop relaunches it within 5 s. This repeats until
        /// RestartStop.
        /// </summary>
        public void KorrekturRestart(Thread NtripThread)
        {
            while (!Connector.Daten.RestartStop)
            {
                Thread.Sleep(5000);

                if (Connector.Daten.KorrekturRestart)
                {
                    Connector.Daten.KorrekturStop = false;
                    NtripThread.Abort();

                    Thread.Sleep(50);
                    //Starte Korrekturstream
                    NtripThread = new System.Threading.Thread(delegate() { KorrekturUebertragen(); });
                    NtripThread.Start();
                    Connector.Daten.KorrekturRestart = false;
                    // Marks the new run as a restart, so KorrekturUebertragen skips the activation
                    // question.
                    Connector.Daten.KorrekturNeustart = true;
                }
            }

        }
        /// <summary>
        /// Starts only the correction thread, with no rover, local server or restart thread. The
        /// caller feeds GGA through the GGA property and receives corrections through
        /// ReceivedCorrData.
        /// </summary>
        public Boolean StartenNAVI()
        {
            Boolean Start = false;
            // Unlike Starten, this does not run the configuration check itself; a constructor must
            // already have done it.
            if (Daten.DatenGeprueft)
            {
                if (Daten.Ok)
                {
                    //Starte Korrekturstream
                      Thread ntripThread = new System.Threading.Thread(delegate() { KorrekturUebertragen(); });
                        ntripThread.Start();
                
                    Start = true;
                    isNavi = true;
                    ProcessingState = eProcessingState.WaitingForGGA;
                }
            }
            return Start;

        }


        /// <summary>
        /// Overwrites the default error messages with translations in the currently selected
        /// language; indices follow the NTRIPFehler codes.
        /// </summary>
        void SpracheUmstellen()
        {
            m_NTRIPFehlermeldung[0] = Connector.Daten.Laendereinstellung.UebersetzeText("ERR_keiner");
            m_NTRIPFehlermeldung[1] = Connector.Daten.Laendereinstellung.UebersetzeText("ERR_keinInternet");
            m_NTRIPFehlermeldung[2] = Connector.Daten.Laendereinstellung.UebersetzeText("ERR_Adresse");
            m_NTRIPFehlermeldung[3] = Connector.Daten.Laendereinstellung.UebersetzeText("ERR_Mountpoint");
            m_NTRIPFehlermeldung[4] = Connector.Daten.Laendereinstellung.UebersetzeText("ERR_Login");
            m_NTRIPFehlermeldung[5] = Connector.Daten.Laendereinstellung.UebersetzeText("ERR_Unbekannt");
        }


    }


}
