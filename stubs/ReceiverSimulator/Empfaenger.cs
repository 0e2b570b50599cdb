// Stand-in for a GNSS receiver (a device), not the receiver's own software. It listens on 127.0.0.1 and
// streams NMEA (GGA, GST, GSA 5 times a second, GSV once a second) for a fixed position, and answers the
// commands that 011's CL_Receiver sends, in the reply formats that 011's parsers read:
// - "MiraQLX_3G": a Septentrio receiver ("$R: <command>" replies) with a radio modem behind COM2; while
//   COM3 is bridged to the modem (sdio,COM3,DC2,DC1) NMEA stops and SL… commands go to the modem.
// - "SP80": a Spectra receiver ($PASHQ queries, $PASHS settings answered by $PASHR lines).
// It keeps what it is sent (channel, protocol, correction source, mode, base position).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ReceiverSimulator
{
    /// <summary>
    /// Streams the same position, accuracy figures and twelve-satellite list in every epoch, unlike
    /// a real receiver, whose GGA, GST, GSA and GSV sentences follow what it measures and tracks.
    /// Command replies come from fixed text and from the fields set by earlier commands.
    /// </summary>
    public class Empfaenger
    {
        static readonly CultureInfo ci = CultureInfo.InvariantCulture;
        static readonly double[] Kanalfrequenzen = { 438.125, 438.15, 439.5, 440.025 };   // channel 1..4, RX = TX

        public readonly string Modell;
        readonly double m_dBreite, m_dLaenge, m_dHoehe;

        // Septentrio: data in/out of COM2 (modem) and COM3 (host), PVT mode, base position; modem state
        public string Com2Eingang = "auto", Com2Ausgang = "none", Com3Eingang = "auto", Com3Ausgang = "NMEA";
        public string PvtModus = "Rover", PvtReferenz = "auto";
        public double[] BasisPosition = null;
        public int Funkkanal = 2;       // Septentrio: channel number 1..4; SP80: the same
        public int Protokoll = 2;       // Septentrio modem: digit (protocol enum - 10); SP80: 0..8 (starts at 1)
        // Spectra: correction port C/D/P, mode ROV/BAS
        public string Korrekturport = "D", SpModus = "ROV";
        public int Neustarts = 0;
        public readonly List<string> Befehle = new List<string>();
        public event EventHandler<string> OnBefehl;

        TcpListener m_clListener;
        NetworkStream m_clStream;
        readonly object m_Sperre = new object();
        DateTime m_dtStummBis = DateTime.MinValue;
        DateTime m_dtLetzteEpoche = DateTime.MinValue;
        volatile bool m_bLaeuft;

        public Empfaenger(string csModell, double dBreite, double dLaenge, double dHoehe)
        {
            Modell = csModell;
            m_dBreite = dBreite;
            m_dLaenge = dLaenge;
            m_dHoehe = dHoehe;
            if (!Septentrio)
                Protokoll = 1;
        }

        bool Septentrio { get { return Modell == "MiraQLX_3G"; } }
        bool Gebrueckt { get { return Com3Eingang.StartsWith("DC"); } }

        /// <summary>Listens on 127.0.0.1:nPort (0 = any free port) and returns the port.</summary>
        public int Starten(int nPort)
        {
            m_clListener = new TcpListener(IPAddress.Loopback, nPort);
            m_clListener.Start();
            m_bLaeuft = true;
            new Thread(Annehmen) { IsBackground = true }.Start();
            new Thread(NmeaSenden) { IsBackground = true }.Start();
            return ((IPEndPoint)m_clListener.LocalEndpoint).Port;
        }

        public void Beenden()
        {
            m_bLaeuft = false;
            m_clListener.Stop();
            lock (m_Sperre) { if (m_clStream != null) m_clStream.Close(); }
        }

        void Annehmen()
        {
            while (m_bLaeuft)
            {
                TcpClient clClient;
                try { clClient = m_clListener.AcceptTcpClient(); }
                catch { return; }
                lock (m_Sperre) { m_clStream = clClient.GetStream(); }
                new Thread(Lesen) { IsBackground = true }.Start(clClient.GetStream());
            }
        }

        void Lesen(object oStream)
        {
            NetworkStream clStream = (NetworkStream)oStream;
            string csZeile = string.Empty;
            byte[] Puffer = new byte[1024];
            try
            {
                int n;
                while ((n = clStream.Read(Puffer, 0, Puffer.Length)) > 0)
                {
                    csZeile += Encoding.ASCII.GetString(Puffer, 0, n);
                    int i;
                    while ((i = csZeile.IndexOf('\n')) >= 0)
                    {
                        string csBefehl = csZeile.Substring(0, i).Trim('\r', '+');
                        csZeile = csZeile.Substring(i + 1);
                        if (csBefehl.Length == 0)
                            continue;
                        lock (Befehle) Befehle.Add(csBefehl);
                        if (OnBefehl != null) OnBefehl(this, csBefehl);
                        lock (m_Sperre)
                        {
                            string csAntwort;
                            try { csAntwort = Septentrio ? SeptentrioAntwort(csBefehl) : SpectraAntwort(csBefehl); }
                            catch { csAntwort = Septentrio ? "$R? " + csBefehl.TrimStart('$') + ": Invalid argument!\r\nCOM3>" : Satz("PASHR,NAK"); }
                            Senden(csAntwort);
                        }
                    }
                }
            }
            catch { }
        }

        void Senden(string csText)
        {
            if (string.IsNullOrEmpty(csText) || m_clStream == null)
                return;
            try
            {
                byte[] Daten = Encoding.ASCII.GetBytes(csText);
                m_clStream.Write(Daten, 0, Daten.Length);
            }
            catch { }
        }

        #region Septentrio
        string SeptentrioAntwort(string csZeile)
        {
            if (csZeile == "SSSSSSSSSS")
            {
                // escape: COM3 leaves the modem bridge and takes commands again, output off
                Com3Eingang = "CMD";
                Com3Ausgang = "none";
                return null;
            }
            if (Gebrueckt)
                return csZeile.StartsWith("SL") ? Modem(csZeile.Substring(2)) : null;

            string csBefehl = csZeile.TrimStart('$');
            string[] Teile = csBefehl.Split(',').Select(t => t.Trim()).ToArray();
            string csAntwort;
            switch (Teile[0])
            {
                case "lif":
                    return "$R; " + csBefehl + "\r\n---->\r\n<?xml version=\"1.0\"?>\r\n<rxproduct>\r\n  <name>Altus APS3G</name>\r\n"
                        + "  <firmware version=\"4.8.0\"/>\r\n  <serial>3012345</serial>\r\n</rxproduct>\r\nCOM3>";
                case "gpm":
                case "getPVTMode":
                    csAntwort = PvtAntwort();
                    break;
                case "gdio":
                case "getDataInOut":
                    csAntwort = DioAntwort(Teile[1]);
                    break;
                case "sdio":
                case "setDataInOut":
                    if (Teile[1] == "COM2") { Com2Eingang = Teile[2]; Com2Ausgang = Teile[3]; }
                    else if (Teile[1] == "COM3") { Com3Eingang = Teile[2]; Com3Ausgang = Teile[3].Replace(" ", ""); }
                    csAntwort = DioAntwort(Teile[1]);
                    break;
                case "spm":
                case "setPVTMode":
                    PvtModus = Teile[1];
                    if (Teile.Length > 3)
                        PvtReferenz = Teile[3] == "Auto" ? "auto" : Teile[3];
                    if (PvtModus == "Static" && PvtReferenz == "auto")
                        BasisPosition = new[] { m_dBreite, m_dLaenge, m_dHoehe };   // position taken automatically
                    csAntwort = PvtAntwort();
                    break;
                case "sspg":
                case "setStaticPosGeodetic":
                    double dBreite = double.Parse(Teile[2], ci), dLaenge = double.Parse(Teile[3], ci), dHoehe = double.Parse(Teile[4], ci);
                    if (!(Math.Abs(dBreite) <= 90 && Math.Abs(dLaenge) <= 180 && !double.IsNaN(dHoehe)))
                        return "$R? " + csBefehl + ": Invalid argument!\r\nCOM3>";
                    BasisPosition = new[] { dBreite, dLaenge, dHoehe };
                    csAntwort = string.Format(ci, "StaticPosGeodetic, {0}, {1:F9}, {2:F9}, {3:F4}, WGS84", Teile[1], dBreite, dLaenge, dHoehe);
                    break;
                case "sno":
                case "setNMEAOutput":
                    csAntwort = "NMEAOutput, " + string.Join(", ", Teile.Skip(1));
                    break;
                case "exeResetReceiver":
                    Neustarts++;
                    m_dtStummBis = DateTime.UtcNow.AddSeconds(1);   // boots for a second, then streams again
                    csAntwort = "ResetReceiver, " + string.Join(", ", Teile.Skip(1));
                    break;
                case "eccf":
                case "sgpf":
                case "setCOMSettings":
                case "setAntennaOffset":
                case "setMarkerParameters":
                case "setGeoidUndulation":
                    csAntwort = csBefehl;
                    break;
                default:
                    return "$R? " + csBefehl + ": Invalid command!\r\nCOM3>";
            }
            return "$R: " + csBefehl + "\r\n  " + csAntwort + "\r\nCOM3>";
        }

        string PvtAntwort()
        {
            return "PVTMode, " + PvtModus + ", StandAlone+SBAS+DGPS+RTKFloat+RTKFixed, " + PvtReferenz + ", off";
        }

        string DioAntwort(string csPort)
        {
            return csPort == "COM2" ? "DataInOut, COM2, " + Com2Eingang + ", " + Com2Ausgang + ", (on)"
                                    : "DataInOut, COM3, " + Com3Eingang + ", " + Com3Ausgang + ", (on)";
        }

        /// <summary>The radio modem's answers to SL commands (without "SL").</summary>
        string Modem(string csBefehl)
        {
            int n;
            if (csBefehl.StartsWith("$L?"))
            {
                n = int.Parse(csBefehl.Substring(3));
                return n >= 1 && n <= Kanalfrequenzen.Length
                    ? string.Format(ci, "CH {0:00}, TX {1:0.0000} MHz, RX {1:0.0000} MHz\r\n", n, Kanalfrequenzen[n - 1]) : "ERROR";
            }
            if (csBefehl == "&F?")
                return string.Format(ci, "TX {0:0.0000} MHz, RX {0:0.0000} MHz\r\n", Kanalfrequenzen[Funkkanal - 1]);
            if (csBefehl == "@S?")
                return Protokoll.ToString(ci);
            if (csBefehl.StartsWith("$F=") && int.TryParse(csBefehl.Substring(3), out n) && n >= 1 && n <= Kanalfrequenzen.Length)
                Funkkanal = n;
            else if (csBefehl.StartsWith("@S=") && int.TryParse(csBefehl.Substring(3), out n))
                Protokoll = n;
            return null;
        }
        #endregion

        #region Spectra
        string SpectraAntwort(string csBefehl)
        {
            switch (csBefehl)
            {
                case "$PASHQ,RID":
                    return Satz("PASHR,RID,SP80,1.5,SP,0,0,0,SN0815,0");
                case "$PASHQ,DIF,PRT":
                    return Satz("PASHR,DIF,PRT," + Korrekturport);
                case "$PASHQ,CPD,MOD":
                    return Satz("PASHR,CPD,MOD," + SpModus);
                case "$PASHQ,RDP,PAR,D":
                    // port, radio, state, channel, power, protocol, link speed, sensitivity, the channel's
                    // frequencies, channel spacing, scrambler, FEC
                    return Satz(string.Format(ci, "PASHR,RDP,PAR,D,XDL,ON,{0},AUT,{1},9600,MED,{2:0.0000},{2:0.0000},12.5,0,0",
                        Funkkanal, Protokoll, Kanalfrequenzen[Funkkanal - 1]));
                case "$PASHQ,RDP,CHT,D":
                    return Satz("PASHR,RDP,CHT,D," + Kanalfrequenzen.Length + string.Concat(Kanalfrequenzen.Select(
                        (d, i) => string.Format(ci, ",{0},{1:0.0000},{1:0.0000}", i + 1, d))));
            }
            string[] f = csBefehl.Split(',');
            if (f.Length == 8 && csBefehl.StartsWith("$PASHS,RDP,PAR,D,"))
            {
                Funkkanal = int.Parse(f[5]);
                Protokoll = int.Parse(f[7]);
            }
            else if (f.Length == 4 && csBefehl.StartsWith("$PASHS,DIF,PRT,"))
                Korrekturport = f[3];
            else if (f.Length == 4 && csBefehl.StartsWith("$PASHS,CPD,MOD,"))
                SpModus = f[3];
            else
                return Satz("PASHR,NAK");
            return Satz("PASHR,ACK");
        }
        #endregion

        #region NMEA
        /// <summary>"$" + text + "*" + checksum (XOR of the text) + CRLF.</summary>
        static string Satz(string csText)
        {
            int nSumme = 0;
            foreach (char c in csText) nSumme ^= c;
            return "$" + csText + "*" + nSumme.ToString("X2") + "\r\n";
        }

        static string Winkel(double dGrad, string csFormat)
        {
            double d = Math.Abs(dGrad);
            return (Math.Floor(d) * 100 + (d - Math.Floor(d)) * 60).ToString(csFormat, ci);
        }

        void NmeaSenden()
        {
            while (m_bLaeuft)
            {
                // epochs on whole fifths of a second (UTC); the time of each sentence only increases
                DateTime dtJetzt = DateTime.UtcNow;
                DateTime dtEpoche = new DateTime(dtJetzt.Ticks - dtJetzt.Ticks % (TimeSpan.TicksPerMillisecond * 200), DateTimeKind.Utc);
                if (dtEpoche > m_dtLetzteEpoche)
                {
                    m_dtLetzteEpoche = dtEpoche;
                    lock (m_Sperre)
                    {
                        if (dtJetzt > m_dtStummBis && (!Septentrio || (!Gebrueckt && Com3Ausgang.Contains("NMEA"))))
                            Senden(Epoche(dtEpoche));
                    }
                }
                Thread.Sleep(20);
            }
        }

        string Epoche(DateTime dt)
        {
            string csZeit = dt.ToString("HHmmss.ff", ci);
            string csText = Satz("GPGGA," + csZeit + "," + Winkel(m_dBreite, "0000.00000") + "," + (m_dBreite < 0 ? "S" : "N") + ","
                + Winkel(m_dLaenge, "00000.00000") + "," + (m_dLaenge < 0 ? "W" : "E") + ",4,12,0.8,"
                + m_dHoehe.ToString("0.000", ci) + ",M,47.300,M,1.0,0001")
                + Satz("GPGST," + csZeit + ",0.006,0.023,0.020,273.6,0.012,0.010,0.020")
                + Satz("GPGSA,A,3,02,05,07,10,13,15,18,21,24,27,29,30,1.6,0.8,1.4");
            if (dt.Millisecond == 0)
            {
                // 12 satellites in three sentences: prn, elevation, azimuth, SNR
                for (int s = 0; s < 3; s++)
                {
                    StringBuilder sb = new StringBuilder("GPGSV,3," + (s + 1) + ",12");
                    for (int k = 0; k < 4; k++)
                    {
                        int nSat = s * 4 + k;
                        sb.AppendFormat(ci, ",{0:00},{1:00},{2:000},{3:00}", 2 + nSat * 2, 15 + nSat * 6, nSat * 30, 30 + nSat);
                    }
                    csText += Satz(sb.ToString());
                }
            }
            return csText;
        }
        #endregion
    }
}
