using System;

namespace obmeno.COM_TCP
{
    /// <summary>
    /// Die gesendeten oder empfangenen Bytes (ASCII-Text oder Korrekturdaten).
    /// </summary>
    public class DataStreamEventArgs : EventArgs
    {
        private byte[] m_Response;

        public DataStreamEventArgs(byte[] Response)
        {
            m_Response = Response;
        }

        public byte[] Response
        {
            get { return m_Response; }
        }
    }

    /// <summary>
    /// Message ist true, wenn die Verbindung offen ist.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        private bool m_bMessage;

        public StatusEventArgs(bool Message)
        {
            m_bMessage = Message;
        }

        public bool Message
        {
            get { return m_bMessage; }
        }
    }

    /// <summary>
    /// Meldet einen Fehler der Verbindung beim Senden oder Empfangen.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
    }
}
