/*
 * Checks the TCP link against an in-process receiver simulator on loopback. While a listener is
 * reachable, status events report true, and they stop after Close. Send_CorrData puts out only the
 * requested number of bytes. A new link to a port with no listener reports false. The test picks a
 * free port, starts the simulator late on a background thread, and polls shared counters with
 * bounded waits.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using obmeno.COM_TCP;
using ReceiverSimulator;
using Xunit;

namespace Tests.COM_TCP
{
    public class ConnectionTests
    {
        /// <summary>
        /// Polls every 20 ms for at most five seconds and returns either way, so a timeout shows up
        /// as a failed assertion rather than an exception.
        /// </summary>
        static void Warten(Func<bool> bBedingung)
        {
            Stopwatch clUhr = Stopwatch.StartNew();
            while (!bBedingung() && clUhr.ElapsedMilliseconds < 5000)
                Thread.Sleep(20);
        }

        [Fact]
        public void CheckConnection_meldet_den_Zustand_und_Send_CorrData_sendet_nur_die_Laenge()
        {
            // Port 0 lets the system choose a free port; the listener is stopped at once so the
            // simulator can bind that port.
            TcpListener clFrei = new TcpListener(IPAddress.Loopback, 0);
            clFrei.Start();
            int nPort = ((IPEndPoint)clFrei.LocalEndpoint).Port;
            clFrei.Stop();
            // the receiver listens only half a second after the link has begun to connect
            Empfaenger clSim = new Empfaenger("SP80", 48.1173, 11.5167, 545.4);
            new Thread(() => { Thread.Sleep(500); clSim.Starten(nPort); }).Start();
            Connection clConnection = new Connection(IPAddress.Loopback, nPort);
            bool? bStatus = null;
            int nMeldungen = 0;
            clConnection.OnStatusChange += (s, e) => { bStatus = e.Message; nMeldungen++; };
            clConnection.CheckConnection();
            // reported again and again, until Close
            Warten(() => nMeldungen >= 2);
            Assert.True(bStatus);

            // The buffer holds two commands, but 12 is exactly the length of "$PASHQ,RID\r\n", so
            // only the first may reach the simulator; the next Send supplies the second.
            clConnection.Send_CorrData(Encoding.ASCII.GetBytes("$PASHQ,RID\r\n$PASHQ,CPD,MOD\r\n"), 12);
            clConnection.Send("$PASHQ,DIF,PRT\r\n");
            Warten(() => { lock (clSim.Befehle) return clSim.Befehle.Count == 2; });
            // The extra 200 ms gives surplus bytes time to arrive as a third command, which the
            // exact array comparison would then catch.
            Thread.Sleep(200);
            lock (clSim.Befehle) Assert.Equal(new[] { "$PASHQ,RID", "$PASHQ,DIF,PRT" }, clSim.Befehle.ToArray());
            clConnection.Close();
            // The count is sampled once reporting has had time to settle after Close, and it must
            // stay unchanged for the next 1.5 s.
            Thread.Sleep(1500);
            int nBisClose = nMeldungen;
            Thread.Sleep(1500);
            Assert.Equal(nBisClose, nMeldungen);
            clSim.Beenden();

            // nobody listens any more
            clConnection = new Connection(IPAddress.Loopback, nPort);
            bStatus = null;
            clConnection.OnStatusChange += (s, e) => bStatus = e.Message;
            clConnection.CheckConnection();
            // Only the first report matters here, so the wait ends as soon as any status arrives.
            Warten(() => bStatus != null);
            Assert.False(bStatus);
            clConnection.Close();
        }
    }
}
