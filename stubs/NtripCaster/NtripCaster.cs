// Stand-in for an NTRIP caster, the internet server that hands out RTK correction data to the
// machines (006 DorraNix logs into it). It listens on 127.0.0.1 and speaks NTRIP as 006 does:
//   GET /sourcetable.txt (or / or an unknown mountpoint) -> the source table of its mountpoints, as
//       "SOURCETABLE 200 OK" to an NTRIP 1 (HTTP/1.0) request and as "HTTP/1.1 200 OK" to an HTTP/1.1 one;
//   GET /<mountpoint> with "Authorization: Basic" of user:password -> "ICY 200 OK", then for every
//       NMEA line ($...GGA) the client sends, the next block of the correction file;
//   a wrong or missing login -> "401 Unauthorized".
// It prints what it receives.
// Usage: NtripCaster <port, 0 = any free> <user> <password> <correction file> <mountpoint> [<mountpoint> ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NtripCaster
{
    public class NtripCaster
    {
        private const int nBlockGroesse = 1024;
        private readonly string m_csLogin;
        private readonly byte[] m_Korrekturdaten;
        private readonly List<string> m_Mountpoints;
        private TcpListener m_Listener;

        /// <summary>
        /// Where the caster prints what it receives; the console unless set.
        /// </summary>
        public TextWriter Protokoll = Console.Out;

        public NtripCaster(string User, string Passwort, string KorrekturDatei, IEnumerable<string> Mountpoints)
        {
            m_csLogin = Convert.ToBase64String(Encoding.UTF8.GetBytes(User + ":" + Passwort));
            m_Korrekturdaten = File.ReadAllBytes(KorrekturDatei);
            m_Mountpoints = Mountpoints.ToList();
        }

        public static void Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.WriteLine("NtripCaster <port, 0 = any free> <user> <password> <correction file> <mountpoint> [<mountpoint> ...]");
                Environment.Exit(1);
            }
            NtripCaster Caster = new NtripCaster(args[1], args[2], args[3], args.Skip(4));
            Console.WriteLine("NtripCaster on 127.0.0.1:" + Caster.Starten(int.Parse(args[0])));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts listening on 127.0.0.1 and returns the port.
        /// </summary>
        public int Starten(int Port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, Port);
            m_Listener.Start();
            new Thread(Annehmen) { IsBackground = true }.Start();
            return ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        }

        public void Beenden()
        {
            m_Listener.Stop();
        }

        private void Annehmen()
        {
            try
            {
                while (true)
                {
                    TcpClient Client = m_Listener.AcceptTcpClient();
                    new Thread(() => Bedienen(Client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // Beenden stopped the listener.
            }
        }

        private void Drucken(string Text)
        {
            lock (Protokoll)
                Protokoll.WriteLine(Text);
        }

        private void Bedienen(TcpClient Client)
        {
            using (Client)
            using (NetworkStream Strom = Client.GetStream())
            {
                try
                {
                    List<string> Kopf = new List<string>();
                    for (string csZeile = ZeileLesen(Strom); !string.IsNullOrEmpty(csZeile); csZeile = ZeileLesen(Strom))
                        Kopf.Add(csZeile);
                    if (Kopf.Count == 0)
                        return;
                    Drucken("< " + string.Join(" | ", Kopf));
                    string[] Anfrage = Kopf[0].Split(' ');
                    string csPfad = Anfrage.Length > 1 ? Anfrage[1].TrimStart('/') : string.Empty;
                    if (!m_Mountpoints.Contains(csPfad))
                        Quelltabelle(Strom, Anfrage.Length > 2 && Anfrage[2] == "HTTP/1.1");
                    else if (!Kopf.Any(z => z.Equals("Authorization: Basic " + m_csLogin, StringComparison.OrdinalIgnoreCase)))
                        Senden(Strom, "HTTP/1.0 401 Unauthorized\r\nWWW-Authenticate: Basic realm=\"/" + csPfad + "\"\r\n\r\n");
                    else
                    {
                        Senden(Strom, "ICY 200 OK\r\n\r\n");
                        int nPosition = 0;
                        for (string csZeile = ZeileLesen(Strom); csZeile != null; csZeile = ZeileLesen(Strom))
                        {
                            Drucken("< " + csZeile);
                            if (!csZeile.StartsWith("$") || m_Korrekturdaten.Length == 0)
                                continue;
                            int nLaenge = Math.Min(nBlockGroesse, m_Korrekturdaten.Length - nPosition);
                            Strom.Write(m_Korrekturdaten, nPosition, nLaenge);
                            Drucken("> " + nLaenge + " bytes of corrections");
                            nPosition = (nPosition + nLaenge) % m_Korrekturdaten.Length;
                        }
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        private void Quelltabelle(NetworkStream Strom, bool bHttp11)
        {
            StringBuilder Tabelle = new StringBuilder();
            foreach (string csMountpoint in m_Mountpoints)
                Tabelle.Append("STR;" + csMountpoint + ";" + csMountpoint + ";RTCM 3.2;1004(1),1006(10);2;GPS+GLO;NtripCaster;DEU;0.00;0.00;1;0;NtripCaster;none;B;N;9600;\r\n");
            Tabelle.Append("ENDSOURCETABLE\r\n");
            string csStatus = bHttp11 ? "HTTP/1.1 200 OK\r\nContent-Type: gnss/sourcetable" : "SOURCETABLE 200 OK\r\nContent-Type: text/plain";
            Senden(Strom, csStatus + "\r\nContent-Length: " + Tabelle.Length + "\r\nConnection: close\r\n\r\n" + Tabelle);
        }

        private static void Senden(NetworkStream Strom, string Text)
        {
            byte[] Daten = Encoding.ASCII.GetBytes(Text);
            Strom.Write(Daten, 0, Daten.Length);
        }

        /// <summary>
        /// One line without its CR LF; null when the client has closed.
        /// </summary>
        private static string ZeileLesen(NetworkStream Strom)
        {
            StringBuilder Zeile = new StringBuilder();
            int nZeichen;
            while ((nZeichen = Strom.ReadByte()) != -1)
            {
                if (nZeichen == '\n')
                    return Zeile.ToString().TrimEnd('\r');
                Zeile.Append((char)nZeichen);
            }
            return Zeile.Length > 0 ? Zeile.ToString() : null;
        }
    }
}
