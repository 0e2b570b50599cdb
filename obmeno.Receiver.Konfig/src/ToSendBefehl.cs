/*
 * Value type holding one command to send, with its expected reply, kind, wait and timeout.
 */
using System.Xml.Serialization;

namespace obmeno.Receiver.Konfig
{
    struct ToSendBefehl
    {
        public string Befehl;
        public string Antwort;
        public eBefehl EBefehl;
        public int WaitTime;
        public int TimeOut;
    }
}
