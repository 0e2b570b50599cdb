using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Threading;

namespace obmeno.COM_TCP
{
    /// <summary>
    /// Verbindung zum Receiver, seriell (SerialClient) oder über TCP (AsyncTcpClient). Empfangene
    /// Bytes kommen auf dem Lese-Thread der Verbindung mit OnReceiving; wer darauf Befehle
    /// abarbeitet, blockiert damit den Empfang nicht.
    /// </summary>
    public class Connection
    {
        private SerialClient m_clSerialClient = null;
        private AsyncTcpClient m_clTcpClient = null;
        private Thread m_clMeldeThread = null;
        private volatile bool m_bGeschlossen = false;

        public event EventHandler<DataStreamEventArgs> OnReceiving;
        public event EventHandler<StatusEventArgs> OnStatusChange;
        public event EventHandler<ConnectionEventArgs> OnException;

        /// <summary>
        /// Öffnet die serielle Schnittstelle, z.B. ("COM3", 115200).
        /// </summary>
        public Connection(string PortName, int BaudRate)
        {
            m_clSerialClient = new SerialClient(PortName, BaudRate);
            m_clSerialClient.OnReceiving += SerialClient_OnReceiving;
            m_clSerialClient.OpenConn();
        }

        /// <summary>
        /// Verbindet sich über TCP mit dem Receiver und wartet bis zu 2 s auf die Verbindung.
        /// </summary>
        public Connection(IPAddress IPAdresse, int Port)
        {
            m_clTcpClient = new AsyncTcpClient(IPAdresse, Port);
            m_clTcpClient.ResultProcessDelegate += TcpClient_ResultProcess;
            m_clTcpClient.Connect();

            Stopwatch clUhr = Stopwatch.StartNew();
            while (!m_clTcpClient.Connected && clUhr.ElapsedMilliseconds < 2000)
                Thread.Sleep(10);
        }

        private bool Offen
        {
            get
            {
                if (m_clSerialClient != null)
                    return m_clSerialClient.IsOpen;
                return m_clTcpClient.Connected;
            }
        }

        /// <summary>
        /// Meldet von jetzt an bis Close etwa jede Sekunde den Zustand der Verbindung mit
        /// OnStatusChange (true = offen), auf einem Hintergrund-Thread, damit die Empfänger dort
        /// Befehle senden und auf Antworten warten können; die nächste Meldung folgt erst danach.
        /// </summary>
        public void CheckConnection()
        {
            if (m_clMeldeThread != null)
                return;
            m_clMeldeThread = new Thread(delegate ()
            {
                while (!m_bGeschlossen)
                {
                    EventHandler<StatusEventArgs> Melden = OnStatusChange;
                    if (Melden != null)
                        Melden(this, new StatusEventArgs(Offen));
                    Thread.Sleep(1000);
                }
            }) { IsBackground = true };
            m_clMeldeThread.Start();
        }

        /// <summary>
        /// Passt als Handler für CL_Receiver.OnTransmitting.
        /// </summary>
        public void Send(object sender, DataStreamEventArgs e)
        {
            Senden(e.Response, e.Response.Length);
        }

        public void Send(string Text)
        {
            byte[] Daten = Encoding.ASCII.GetBytes(Text);
            Senden(Daten, Daten.Length);
        }

        /// <summary>
        /// Korrekturdaten an den Receiver; passt zu Kommunikation.ReceivedCorrData_delegate.
        /// </summary>
        public void Send_CorrData(byte[] data, int dataLen)
        {
            Senden(data, dataLen);
        }

        public void Close()
        {
            m_bGeschlossen = true;
            if (m_clSerialClient != null)
                m_clSerialClient.Dispose();
            else
                m_clTcpClient.Close();
        }

        private void Senden(byte[] Daten, int nLaenge)
        {
            try
            {
                byte[] Block = new byte[nLaenge];
                Array.Copy(Daten, Block, nLaenge);
                if (m_clSerialClient != null)
                    m_clSerialClient.Transmit(Block);
                else
                    m_clTcpClient.Write(Block);
            }
            catch
            {
                if (OnException != null)
                    OnException(this, new ConnectionEventArgs());
            }
        }

        private void SerialClient_OnReceiving(object sender, DataStreamEventArgs e)
        {
            if (OnReceiving != null)
                OnReceiving(this, e);
        }

        private bool TcpClient_ResultProcess(byte[] buffer, int buflen)
        {
            byte[] Daten = new byte[buflen];
            Array.Copy(buffer, Daten, buflen);
            if (OnReceiving != null)
                OnReceiving(this, new DataStreamEventArgs(Daten));
            return true;
        }
    }
}
