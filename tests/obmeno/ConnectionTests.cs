using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using obmeno.COM_TCP;
using ReceiverSimulator;
using Xunit;

namespace Tests.COM_TCP
{
    public class ConnectionTests
    {
        static void Warten(Func<bool> bBedingung)
        {
            Stopwatch clUhr = Stopwatch.StartNew();
            while (!bBedingung() && clUhr.ElapsedMilliseconds < 5000)
                Thread.Sleep(20);
        }

        static bool? Status(Connection clConnection, out int nThread)
        {
            bool? bStatus = null;
            int n = 0;
            clConnection.OnStatusChange += (s, e) => { n = Thread.CurrentThread.ManagedThreadId; bStatus = e.Message; };
            clConnection.CheckConnection();
            Warten(() => bStatus != null);
            nThread = n;
            return bStatus;
        }

        [Fact]
        public void CheckConnection_meldet_den_Zustand_und_Send_CorrData_sendet_nur_die_Laenge()
        {
            Empfaenger clSim = new Empfaenger("SP80", 48.1173, 11.5167, 545.4);
            int nPort = clSim.Starten(0);
            Connection clConnection = new Connection(IPAddress.Loopback, nPort);
            int nThread;
            Assert.True(Status(clConnection, out nThread));
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, nThread);

            clConnection.Send_CorrData(Encoding.ASCII.GetBytes("$PASHQ,RID\r\n$PASHQ,CPD,MOD\r\n"), 12);
            clConnection.Send("$PASHQ,DIF,PRT\r\n");
            Warten(() => { lock (clSim.Befehle) return clSim.Befehle.Count == 2; });
            Thread.Sleep(200);
            lock (clSim.Befehle) Assert.Equal(new[] { "$PASHQ,RID", "$PASHQ,DIF,PRT" }, clSim.Befehle.ToArray());
            clConnection.Close();
            clSim.Beenden();

            // nobody listens any more
            Assert.False(Status(new Connection(IPAddress.Loopback, nPort), out nThread));
        }
    }
}
