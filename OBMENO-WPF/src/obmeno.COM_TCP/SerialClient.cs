/*
 * Wraps a SerialPort. OpenConn opens it and starts a background thread that reads while the port
 * is open, raising each chunk with OnReceiving as its own array. A read timeout only repeats the
 * loop so that IsOpen is checked again, and any other read error ends the thread. CloseConn and
 * Dispose close the port, which stops the loop.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace obmeno.COM_TCP
{
    /// <summary>
    /// Serielle Verbindung. Empfangene Bytes werden auf einem eigenen Lese-Thread mit OnReceiving
    /// gemeldet.
    /// </summary>
    public class SerialClient : IDisposable
    {
        private SerialPort m_clPort;
        private Thread m_clLeseThread = null;

        public event EventHandler<DataStreamEventArgs> OnReceiving;

        public SerialClient(string PortName, int BaudRate)
        {
            m_clPort = new SerialPort(PortName, BaudRate);
            // With a 500 ms timeout a waiting Read returns regularly, so the loop notices a closed
            // port.
            m_clPort.ReadTimeout = 500;
        }

        public bool IsOpen
        {
            get { return m_clPort.IsOpen; }
        }

        /// <summary>
        /// Öffnet den Port; false, wenn er nicht geöffnet werden kann.
        /// </summary>
        public bool OpenConn()
        {
            try
            {
                // An already open port returns true without starting a second read thread.
                if (!m_clPort.IsOpen)
                {
                    m_clPort.Open();
                    m_clLeseThread = new Thread(Lesen) { IsBackground = true };
                    m_clLeseThread.Start();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void Transmit(byte[] Daten)
        {
            // Exceptions, for example on a closed port, go to the caller; Connection.Senden
            // catches them.
            m_clPort.Write(Daten, 0, Daten.Length);
        }

        public void CloseConn()
        {
            try
            {
                // Errors while closing are swallowed, so Dispose always goes on to dispose the
                // port.
                if (m_clPort.IsOpen)
                    m_clPort.Close();
            }
            catch
            {
            }
        }

        public void Dispose()
        {
            CloseConn();
            m_clPort.Dispose();
        }

        private void Lesen()
        {
            byte[] Puffer = new byte[4096];
            while (m_clPort.IsOpen)
            {
                int nAnzahl;
                try
                {
                    nAnzahl = m_clPort.Read(Puffer, 0, Puffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch
                {
                    break;
                }

                // Bytes read while there is no subscriber are dropped.
                if (nAnzahl > 0 && OnReceiving != null)
                {
                    // Puffer is reused by the next Read, so each event gets an array of exactly
                    // nAnzahl bytes; e.g. 17 bytes read give a 17-byte array.
                    byte[] Daten = new byte[nAnzahl];
                    Array.Copy(Puffer, Daten, nAnzahl);
                    OnReceiving(this, new DataStreamEventArgs(Daten));
                }
            }
        }
    }
}
