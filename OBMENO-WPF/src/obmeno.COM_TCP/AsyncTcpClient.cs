/*
 * Connect creates a TcpClient and starts a background thread that connects, retrying every 50 ms
 * on SocketException during the first 2 s. Once connected, it stores the stream and stays in a
 * read loop on that same thread. Connected turns true only after the stream is stored, and Write
 * needs that stream. Close closes the client, after which a blocked Read fails or returns 0 and
 * the loop ends.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace obmeno.COM_TCP
{
    /// <summary>
    /// TCP-Client. Connect baut die Verbindung im Hintergrund auf; Connected sagt, ob sie steht.
    /// Jeder empfangene Block geht auf dem Lese-Thread an ResultProcessDelegate.
    /// </summary>
    public class AsyncTcpClient
    {
        private IPAddress m_IPAdresse;
        private int m_nPort;
        private TcpClient m_clClient = null;
        private NetworkStream m_clStream = null;

        public event ResultProcess_delegate ResultProcessDelegate;

        public AsyncTcpClient(IPAddress IPAdresse, int Port)
        {
            m_IPAdresse = IPAdresse;
            m_nPort = Port;
        }

        public bool Connected
        {
            // m_clStream is set only after a successful connect, so it is tested before the
            // client.
            get { return m_clStream != null && m_clClient.Connected; }
        }

        public void Connect()
        {
            m_clClient = new TcpClient();
            // The client is passed as the thread argument so the thread works on the client
            // created by this call.
            new Thread(Verbinden) { IsBackground = true }.Start(m_clClient);
        }

        /// <summary>
        /// Eigener Thread statt des Thread-Pools: ein ausgelasteter Pool verzögert sonst den Aufbau.
        /// Hört die Gegenstelle noch nicht, wird es bis zu 2 s lang wieder versucht.
        /// </summary>
        private void Verbinden(object Client)
        {
            TcpClient clClient = (TcpClient)Client;
            Stopwatch clUhr = Stopwatch.StartNew();
            try
            {
                while (true)
                {
                    try
                    {
                        clClient.Connect(m_IPAdresse, m_nPort);
                        break;
                    }
                    catch (SocketException) when (clUhr.ElapsedMilliseconds < 2000)
                    {
                        Thread.Sleep(50);
                    }
                }
                m_clStream = clClient.GetStream();
                Lesen(m_clStream);
            }
            catch
            {
            }
        }

        private void Lesen(object Stream)
        {
            NetworkStream clStream = (NetworkStream)Stream;
            // The same buffer is passed to the handler on every read, so a handler must copy the
            // first nAnzahl bytes before it returns.
            byte[] Puffer = new byte[4096];
            try
            {
                int nAnzahl;
                // Read returns 0 once the remote side has closed, which ends the loop.
                while ((nAnzahl = clStream.Read(Puffer, 0, Puffer.Length)) > 0)
                {
                    if (ResultProcessDelegate != null)
                        ResultProcessDelegate(Puffer, nAnzahl);
                }
            }
            catch
            {
            }
        }

        public void Write(byte[] Daten)
        {
            // Needs an established connection, since m_clStream stays null until then.
            m_clStream.Write(Daten, 0, Daten.Length);
        }

        public void Write(string Text)
        {
            // Characters outside ASCII are encoded as '?'.
            Write(Encoding.ASCII.GetBytes(Text));
        }

        public void Close()
        {
            if (m_clClient != null)
                m_clClient.Close();
        }
    }
}
