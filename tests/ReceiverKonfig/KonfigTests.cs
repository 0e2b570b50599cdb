/*
 * Drives CL_Receiver against an in-process receiver simulator over a loopback TCP connection, then
 * checks both what the receiver object has parsed and what the simulator has recorded. Each test
 * builds a Verbunden, which starts the simulator, hooks the connection and the receiver into each
 * other, asks for the receiver type and waits for it. Replies arrive asynchronously, so checks on
 * parsed data poll through Warten. Checks on the simulator's state or command log after some calls
 * read it at once, so those tests rely on the call having finished its exchange before it returns.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using obmeno.COM_TCP;
using obmeno.Receiver.Konfig;
using ReceiverSimulator;
using Xunit;

namespace Tests.ReceiverKonfig
{
    /// <summary>
    /// CL_Receiver against the receiver simulator, wired as a host does: Connection.OnReceiving to
    /// Connection_OnReceiving_Data, OnTransmitting to Connection.Send.
    /// </summary>
    public class KonfigTests
    {
        /// <summary>
        /// Owns one simulator, one CL_Receiver and the connection between them for the length of a
        /// using block.
        /// </summary>
        sealed class Verbunden : IDisposable
        {
            public readonly Empfaenger Sim;
            public readonly CL_Receiver Receiver = new CL_Receiver();
            /// <summary>
            /// Kept only so that Dispose can close it.
            /// </summary>
            readonly Connection m_clConnection;

            public Verbunden(string csModell)
            {
                // These coordinates are what Basisposition_ermitteln_und_setzen expects back from
                // Basis_Position_Ermittel: 48.1173, 11.5167 and 545.4.
                Sim = new Empfaenger(csModell, 48.1173, 11.5167, 545.4);
                m_clConnection = new Connection(IPAddress.Loopback, Sim.Starten(0));
                // Both handlers are hooked up before Receiver_Typ_Auslesen sends its first
                // request, so its reply already has a path back into the receiver.
                m_clConnection.OnReceiving += Receiver.Connection_OnReceiving_Data;
                Receiver.OnTransmitting += m_clConnection.Send;
                Receiver.Receiver_Typ_Auslesen();
                // The result of Warten is ignored here, so a type that never arrives shows up
                // later as failed asserts on Hersteller or Receivertyp.
                Warten(() => Daten.Receivertyp != eReceiverType.Unkown);
            }

            /// <summary>
            /// Reads Receiver.clReceiver again on every access, so each poll in Warten sees the
            /// newest data.
            /// </summary>
            public CL_Receiver_Data.Receiver_Data Daten { get { return Receiver.clReceiver; } }

            /// <summary>
            /// Takes a snapshot under a lock on the list itself, so that Last, Skip and Contains in
            /// the tests all work on one fixed array.
            /// </summary>
            public string[] Befehle { get { lock (Sim.Befehle) return Sim.Befehle.ToArray(); } }

            public void Dispose()
            {
                // The connection is closed before the simulator is stopped.
                m_clConnection.Close();
                Sim.Beenden();
            }
        }

        /// <summary>
        /// Polls every 20 ms for up to 5000 ms, then evaluates the condition once more, so one that
        /// turns true right at the deadline still counts. For example, a condition that holds after
        /// 130 ms returns true on roughly the seventh poll.
        /// </summary>
        static bool Warten(Func<bool> bBedingung)
        {
            Stopwatch clUhr = Stopwatch.StartNew();
            while (!bBedingung() && clUhr.ElapsedMilliseconds < 5000)
                Thread.Sleep(20);
            return bBedingung();
        }

        [Fact]
        public void Septentrio_identifizieren_und_alle_Einstellungen_auslesen()
        {
            using (Verbunden v = new Verbunden("MiraQLX_3G"))
            {
                Assert.Equal(eReceiverHersteller.Septentrio, v.Daten.Hersteller);
                Assert.Equal(eReceiverType.MiraQLX_3G, v.Daten.Receivertyp);
                Assert.Equal("4.8.0", v.Daten.FW_Version);

                v.Receiver.Receiver_Einstellungen_Auslesen();
                // Only the mode is polled; the asserts after it read the other settings at once,
                // counting on them being set by the time the mode arrives.
                Assert.True(Warten(() => v.Daten.Position_Mode == ePositionMode.Rover));
                Assert.Equal(eKorrekturdaten.Funkmodem, v.Daten.Empfang_Korrekturdaten);
                Assert.Equal(2, v.Daten.Einstellungen_Funkmodem.AktiverKanal);
                Assert.Equal(eRadioProtocol.Altus_PacCrest_GMSK, v.Daten.Einstellungen_Funkmodem.Protokoll);
                // The order matters: the four RX frequencies must come back in channel order 1 to
                // 4.
                Assert.Equal(new[] { 438.125, 438.15, 439.5, 440.025 }, v.Daten.Einstellungen_Funkmodem.Kanalliste.Select(k => k.RX));
                Assert.Equal(new[] { 1, 2, 3, 4 }, v.Daten.Einstellungen_Funkmodem.Kanalliste.Select(k => k.Kanal));
                // the ports are no longer bridged to the modem
                Assert.Equal("NMEA", v.Sim.Com3Ausgang);
                // After the read, COM2 input is "auto".
                Assert.Equal("auto", v.Sim.Com2Eingang);
            }
        }

        [Fact]
        public void SP80_identifizieren_und_alle_Einstellungen_auslesen()
        {
            using (Verbunden v = new Verbunden("SP80"))
            {
                Assert.Equal(eReceiverHersteller.Spectra, v.Daten.Hersteller);
                Assert.Equal(eReceiverType.SP_80, v.Daten.Receivertyp);
                Assert.Equal("1.5", v.Daten.FW_Version);
                Assert.Equal("SN0815", v.Daten.SN_Receiver);

                v.Receiver.Receiver_Einstellungen_Auslesen();
                Assert.True(Warten(() => v.Daten.Position_Mode == ePositionMode.Rover));
                Assert.Equal(eKorrekturdaten.Funkmodem, v.Daten.Empfang_Korrekturdaten);
                Assert.Equal(2, v.Daten.Einstellungen_Funkmodem.AktiverKanal);
                Assert.Equal(eRadioProtocol.Spectra_TrimTalk_450S, v.Daten.Einstellungen_Funkmodem.Protokoll);

                // read again (the mode, asked last, tells when it is done): the channel table is not doubled
                v.Sim.SpModus = "BAS";
                // A second read on the same connection, after the simulator's mode has been
                // switched to base.
                v.Receiver.Receiver_Einstellungen_Auslesen();
                // The switch to Basis shows that the second pass has finished.
                Assert.True(Warten(() => v.Daten.Position_Mode == ePositionMode.Basis));
                // Exactly four TX values after two reads: a table that was doubled would hold
                // eight.
                Assert.Equal(new[] { 438.125, 438.15, 439.5, 440.025 }, v.Daten.Einstellungen_Funkmodem.Kanalliste.Select(k => k.TX));
            }
        }

        [Fact]
        public void Funkmodem_Kanal_und_Protokoll_einstellen()
        {
            using (Verbunden v = new Verbunden("MiraQLX_3G"))
            {
                v.Receiver.Funkmodem_Funkkanal_Einstellen(3);
                v.Receiver.Funkmodem_Funkprotokoll_Einstellen(eRadioProtocol.Altus_SATELLINE_3AS);
                v.Receiver.Funkmodem_Auslesen();
                Assert.True(Warten(() => v.Daten.Einstellungen_Funkmodem.Protokoll == eRadioProtocol.Altus_SATELLINE_3AS));
                Assert.Equal(3, v.Daten.Einstellungen_Funkmodem.AktiverKanal);
                // The simulator's log must contain this exact command line after the changes.
                Assert.Contains("eccf, Current, Boot", v.Befehle);
            }
            using (Verbunden v = new Verbunden("SP80"))
            {
                // On this model, channel and protocol are set with one call; the channel is polled
                // as the sign that the change has been read back.
                v.Receiver.Funkmodem_Einstellen(4, eRadioProtocol.Spectra_SATEL);
                Assert.True(Warten(() => v.Daten.Einstellungen_Funkmodem.AktiverKanal == 4));
                Assert.Equal(eRadioProtocol.Spectra_SATEL, v.Daten.Einstellungen_Funkmodem.Protokoll);
            }

            // in modem mode, more than five GGAs in a mixed stream end it
            CL_Receiver r = new CL_Receiver();
            // The flag is set on a local and then assigned back through clReceiver, so the change
            // is sure to reach the receiver.
            CL_Receiver_Data.Receiver_Data d = r.clReceiver;
            d.Receivertyp = eReceiverType.MiraQLX_3G; d.OnlyForAltus_Funkmodem = true;
            r.clReceiver = d;
            // One epoch of three NMEA sentences (GGA, GST and GSA), pushed 30 times, so the
            // receiver sees 30 GGAs, far more than five.
            byte[] Epoche = System.Text.Encoding.ASCII.GetBytes("$GPGGA,120000.00,4807.038,N,01131.000,E,4,12,0.8,545.4,M,47.3,M,1.0,0001*47\r\n$GPGST,120000.00,0.006,0.023,0.020,273.6,0.012,0.010,0.020*55\r\n$GPGSA,A,3,02,05*11\r\n");
            // Calls the handler directly with a null sender; no connection is involved.
            for (int i = 0; i < 30; i++) r.Connection_OnReceiving_Data(null, new DataStreamEventArgs(Epoche));
            Assert.False(r.clReceiver.OnlyForAltus_Funkmodem);
        }

        [Fact]
        public void Korrekturdatenquelle_einstellen_und_auslesen()
        {
            using (Verbunden v = new Verbunden("MiraQLX_3G"))
            {
                v.Receiver.Receiver_Korrekturdatenquelle_Einstellen(eKorrekturdaten.Verbindung);
                Assert.True(Warten(() => v.Daten.Empfang_Korrekturdaten == eKorrekturdaten.Verbindung));
                // Switching the source to Verbindung leaves the simulator's COM2 input at "none".
                Assert.Equal("none", v.Sim.Com2Eingang);
            }
            using (Verbunden v = new Verbunden("MiraQLX_3G"))
            {
                // COM2 still bridged to the modem: the source reads as not yet known
                v.Sim.Com2Eingang = "DC1"; v.Sim.Com2Ausgang = "DC2";
                // Reading the modem back resets COM2 input from "DC1" to "auto"; the simulator is
                // checked right after the call without polling.
                v.Receiver.Funkmodem_Auslesen();
                Assert.Equal("auto", v.Sim.Com2Eingang);
            }
            using (Verbunden v = new Verbunden("SP80"))
            {
                v.Receiver.Receiver_Korrekturdatenquelle_Einstellen(eKorrekturdaten.SIM);
                Assert.True(Warten(() => v.Daten.Empfang_Korrekturdaten == eKorrekturdaten.SIM));
            }
        }

        [Fact]
        public void Modus_Basis_und_Rover_einstellen()
        {
            // The model name is passed as the assert message, so a failure shows which receiver it
            // came from.
            foreach (string csModell in new[] { "MiraQLX_3G", "SP80" })
                using (Verbunden v = new Verbunden(csModell))
                {
                    v.Receiver.Receiver_Modus_Basis_Einstellen();
                    Assert.True(Warten(() => v.Daten.Position_Mode == ePositionMode.Basis), csModell);
                    v.Receiver.Receiver_Modus_Rover_Einstellen();
                    Assert.True(Warten(() => v.Daten.Position_Mode == ePositionMode.Rover), csModell);
                }
        }

        [Fact]
        public void Basisposition_ermitteln_und_setzen()
        {
            using (Verbunden v = new Verbunden("MiraQLX_3G"))
            {
                v.Receiver.Basis_Position_Ermittel();
                // The base position equals the coordinates Verbunden gave the simulator, and the
                // simulator's PVT mode is left at "Static".
                Assert.Equal(new[] { 48.1173, 11.5167, 545.4 }, v.Sim.BasisPosition);
                Assert.Equal("Static", v.Sim.PvtModus);

                v.Receiver.Basis_Position_Setzen(47.5, 9.25, 402.125);
                Assert.Equal(new[] { 47.5, 9.25, 402.125 }, v.Sim.BasisPosition);
                Assert.Equal("Geodetic1", v.Sim.PvtReferenz);
                // Setting the position ends with this command as the last one logged.
                Assert.Equal("eccf, Current, Boot", v.Befehle.Last());
            }
        }

        [Fact]
        public void Reset_und_Neustart()
        {
            using (Verbunden v = new Verbunden("MiraQLX_3G"))
            {
                v.Receiver.Reset_Receiver(ePositionMode.Rover);
                // Resetting to Rover sends these four commands, in this order, as the last ones.
                Assert.Equal(new[] { "SL@X=9", "SSSSSSSSSS", "$sdio, COM2, auto, none", "$sdio, COM3, auto, NMEA" }, v.Befehle.Skip(v.Befehle.Length - 4));
                Assert.Equal("auto", v.Sim.Com2Eingang);
                Assert.Equal("NMEA", v.Sim.Com3Ausgang);

                Stopwatch clUhr = Stopwatch.StartNew();
                v.Receiver.Restart_Receiver();
                // The restart must return within 5 s and be counted exactly once by the simulator.
                Assert.True(clUhr.ElapsedMilliseconds < 5000);
                Assert.Equal(1, v.Sim.Neustarts);
                Assert.Equal("exeResetReceiver, Hard, none", v.Befehle.Last());
            }
        }

        [Fact]
        public void Befehl_ohne_Antwort_endet_nach_Timeout_im_Reset()
        {
            using (Verbunden v = new Verbunden("MiraQLX_3G"))
            {
                v.Receiver.Receiver_Modus_Auslesen();
                // The mode is read first, so the connection is known to answer before the failing
                // command is sent.
                Assert.True(Warten(() => v.Daten.Position_Mode == ePositionMode.Rover));

                // the receiver refuses a latitude of 123°, so "$R: sspg" never comes
                Stopwatch clUhr = Stopwatch.StartNew();
                v.Receiver.Basis_Position_Setzen(123, 11.5, 545);
                // Only a lower bound is checked: the call waits at least 10 s for the missing
                // reply before giving up.
                Assert.True(clUhr.ElapsedMilliseconds >= 10000);
                Assert.Null(v.Sim.BasisPosition);
                string[] Befehle = v.Befehle;
                // The refused command is fifth from last, directly before the same four reset
                // commands as in Reset_und_Neustart.
                Assert.StartsWith("sspg, Geodetic1, 123, 11.5, 545", Befehle[Befehle.Length - 5]);
                Assert.Equal(new[] { "SL@X=9", "SSSSSSSSSS", "$sdio, COM2, auto, none", "$sdio, COM3, auto, NMEA" }, Befehle.Skip(Befehle.Length - 4));
            }
        }
    }
}
