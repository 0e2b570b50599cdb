/*
 * Feeds NMEA sentences to one shared CL_GNSS and checks the events it raises and the last values
 * it keeps. The text comes either from a simulated receiver over a loopback TCP Connection or by
 * calling its receive handler directly. Each test attaches handlers that capture the newest event
 * args, feeds or waits, then detaches them in finally so later tests on the shared instance do not
 * collect its events. Sentence times are built from the current UTC clock, because the tests also
 * check that an older time is refused and that silence after a GGA ends in a timeout.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using obmeno.COM_TCP;
using obmeno.Receiver.GNSS;
using obmeno.Receiver.GNSS.GNSS_EventArgs;
using ReceiverSimulator;
using Xunit;

namespace Tests.ReceiverGNSS
{
    public class GNSSTests
    {
        // CL_GNSS keeps its last values and timers in static fields, and the timers call the instance
        // that created them, so all tests share one instance.
        static readonly CL_GNSS m_clGNSS = new CL_GNSS();

        /// <summary>
        /// Polls every 20 ms until the condition holds or the time runs out; it never fails itself,
        /// so a timeout only shows in the caller's asserts.
        /// </summary>
        static void Warten(Func<bool> bBedingung, int nMillisekunden)
        {
            Stopwatch clUhr = Stopwatch.StartNew();
            while (!bBedingung() && clUhr.ElapsedMilliseconds < nMillisekunden)
                Thread.Sleep(20);
        }

        /// <summary>
        /// Calls the receive handler directly with a null sender, so a text may end in the middle
        /// of a sentence, as a socket read can.
        /// </summary>
        static void Einspeisen(string csText)
        {
            m_clGNSS.Connection_OnReceiving_NEMA(null, new DataStreamEventArgs(Encoding.ASCII.GetBytes(csText)));
        }

        /// <summary>
        /// The current UTC time as hhmmss.ss; the invariant culture keeps the period as the decimal
        /// separator.
        /// </summary>
        static string Jetzt()
        {
            return DateTime.UtcNow.ToString("HHmmss.ff", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void Saetze_vom_Receiver_geben_Ereignisse_und_letzte_Werte()
        {
            // The value from Starten(0) goes to the Connection together with the loopback address.
            Empfaenger clSim = new Empfaenger("SP80", 48.1173, 11.5167, 545.4);
            Connection clConnection = new Connection(IPAddress.Loopback, clSim.Starten(0));
            GGA_Data clGGA = null; GST_Data clGST = null; GSA_Data clGSA = null; GSV_Data clGSV = null; GGA_String clGGAText = null;
            EventHandler<GGA_Data> hGGA = (s, e) => clGGA = e;
            EventHandler<GST_Data> hGST = (s, e) => clGST = e;
            EventHandler<GSA_Data> hGSA = (s, e) => clGSA = e;
            // Twelve satellites take three GSV sentences of four each, so only the third is kept;
            // its SatList holds all twelve.
            EventHandler<GSV_Data> hGSV = (s, e) => { if (e.Response.MessageNumber == 3) clGSV = e; };
            EventHandler<GGA_String> hText = (s, e) => clGGAText = e;
            m_clGNSS.OnChangeGGA += hGGA; m_clGNSS.OnChangeGST += hGST; m_clGNSS.OnChangeGSA += hGSA;
            m_clGNSS.OnChangeGSV += hGSV; m_clGNSS.OnChangeGGAForCorrData += hText;
            // Attached last, after all handlers, so no event from the first sentences is lost.
            clConnection.OnReceiving += m_clGNSS.Connection_OnReceiving_NEMA;
            try
            {
                Warten(() => clGGA != null && clGST != null && clGSA != null && clGSV != null && clGGAText != null, 5000);
            }
            finally
            {
                clConnection.OnReceiving -= m_clGNSS.Connection_OnReceiving_NEMA;
                m_clGNSS.OnChangeGGA -= hGGA; m_clGNSS.OnChangeGST -= hGST; m_clGNSS.OnChangeGSA -= hGSA;
                m_clGNSS.OnChangeGSV -= hGSV; m_clGNSS.OnChangeGGAForCorrData -= hText;
                clConnection.Close();
                clSim.Beenden();
            }

            Assert.Equal(48.1173, clGGA.Response.Latitude_Decimal, 6);
            Assert.Equal(11.5167, clGGA.Response.Longitude_Decimal, 6);
            Assert.Equal(545.4, clGGA.Response.Altitude, 6);
            Assert.Equal(obmeno.Receiver.GNSS.Parser.e_GPPPM_POSITION_TYPE.RTK_Fixed, clGGA.Response.PositionType);
            Assert.Equal(12, clGGA.Response.SatelliteCount);
            Assert.Equal(0.8, clGGA.Response.HDOP, 6);
            Assert.Equal("0001", clGGA.Response.BaseStationId);
            Assert.Equal(0.020, clGST.Response.sdev_altitude, 6);
            Assert.Equal(1.6, clGSA.Response.PDOP, 6);
            // The twelfth satellite slot of the GSA.
            Assert.Equal(30, clGSA.Response.Satellites[11]);
            // The kept GGA may already be newer than the captured event, since the simulator keeps
            // sending.
            Assert.True(m_clGNSS.GGA.Dt >= clGGA.Response.Dt);

            // all twelve satellites, and the last of each sentence keeps its signal strength
            Assert.Equal(12, clGSV.Response.SatList.Count);
            // Ordered by PRN, the signal strengths run 30, 31, … 41.
            Assert.Equal(Enumerable.Range(0, 12).Select(n => 30 + n), clGSV.Response.SatList.OrderBy(s => s.SvPrnNumber).Select(s => s.Db));
            Assert.All(clGSV.Response.SatList, s => Assert.Equal(obmeno.eSatelliteTyp.GPS, s.SatelliteType));

            // the text for NTRIP is a whole GGA sentence of a whole second
            Assert.StartsWith("$GPGGA,", clGGAText.Response);
            // Field 1 is the time, which must end in .00.
            Assert.EndsWith(".00", clGGAText.Response.Split(',')[1]);
            Assert.Contains("*", clGGAText.Response);
        }

        [Fact]
        public void Satz_ueber_zwei_Lesungen_wird_zusammengesetzt_und_GMP_gelesen()
        {
            GGA_Data clGGA = null; GMP_Data clGMP = null;
            EventHandler<GGA_Data> hGGA = (s, e) => clGGA = e;
            EventHandler<GMP_Data> hGMP = (s, e) => clGMP = e;
            m_clGNSS.OnChangeGGA += hGGA; m_clGNSS.ONChangeGMP += hGMP;
            try
            {
                string csZeit = Jetzt();
                // a multi-system receiver's GGA, south and west
                Einspeisen("$GPGMP," + csZeit + ",1000,W,147572.738,4364479.331,R,09,1.6,50.6130,-19.025,1.0,000*74\r\n$GNGGA," + csZeit + ",5230.0");
                Assert.Null(clGGA);
                // Completes the GGA: 5230.00000 S is 52 degrees 30 minutes, so -52.5; 01322.50000
                // W is 13 + 22.5/60, so -13.375; quality 5 gives RTK_Float. As in every fed text
                // here, a '$' follows the last line break.
                Einspeisen("0000,S,01322.50000,W,5,09,1.0,34.500,M,39.000,M,2.0,0002*00\r\n$");
            }
            finally
            {
                m_clGNSS.OnChangeGGA -= hGGA; m_clGNSS.ONChangeGMP -= hGMP;
            }

            Assert.Equal(-52.5, clGGA.Response.Latitude_Decimal, 6);
            Assert.Equal(-13.375, clGGA.Response.Longitude_Decimal, 6);
            Assert.Equal(obmeno.Receiver.GNSS.Parser.e_GPPPM_POSITION_TYPE.RTK_Float, clGGA.Response.PositionType);
            Assert.Equal(147572.738, clGMP.Response.Hochwert, 6);
            Assert.Equal(4364479.331, clGMP.Response.Rechtswert, 6);
            Assert.Equal("R", clGMP.Response.ModeIndicator);
            Assert.Equal(9, clGMP.Response.NrOfSatellites);
            Assert.Equal(1.0, clGMP.Response.AgeOfDifferentialData, 6);

            // after the first sentences: times with three decimals, a GST time with one decimal (as in
            // the GST example), a sentence older than the last one, and the day change at midnight UTC
            GST_Data clGST = null;
            EventHandler<GST_Data> hGST = (s, e) => clGST = e;
            Action<string, string, string> Saetze = (csGGA, csGST, csGMP) =>
            {
                clGGA = null; clGST = null; clGMP = null;
                Einspeisen("$GPGGA," + csGGA + ",4807.03800,N,01131.00200,E,4,12,0.8,545.400,M,47.300,M,1.0,0001*00\r\n"
                    + "$GPGST," + csGST + ",0.006,0.023,0.020,273.6,0.023,0.020,0.031*6A\r\n"
                    + "$GPGMP," + csGMP + ",1000,W,317004.697,5289864.150,1,12,99.000,,,,*66\r\n$");
            };
            // A second ahead of the clock, so the first sentences below are newer than those fed
            // before them in this test.
            string csSekunde = DateTime.UtcNow.AddSeconds(1).ToString("HHmmss", CultureInfo.InvariantCulture);
            m_clGNSS.OnChangeGGA += hGGA; m_clGNSS.ONChangeGMP += hGMP; m_clGNSS.OnChangeGST += hGST;
            try
            {
                // Three decimals, .125, give 125 ms for all three sentences.
                Saetze(csSekunde + ".125", csSekunde + ".125", csSekunde + ".125");
                Assert.Equal(125, clGGA.Response.Dt.Millisecond);
                Assert.Equal(125, clGST.Response.UTC_Time.Millisecond);
                Assert.Equal(125, clGMP.Response.Dt.Millisecond);
                // A GST time with one decimal, .5, gives 500 ms; 0.031 is its last field, the
                // altitude deviation.
                Saetze(csSekunde + ".250", csSekunde + ".5", csSekunde + ".250");
                Assert.Equal(500, clGST.Response.UTC_Time.Millisecond);
                Assert.Equal(0.031, clGST.Response.sdev_altitude, 6);
                // .20 is earlier than the .250 before it: no GGA or GST event, and the GMP event
                // comes with a default time.
                Saetze(csSekunde + ".20", csSekunde + ".4", csSekunde + ".200");
                Assert.Null(clGGA); Assert.Null(clGST); Assert.Equal(default(DateTime), clGMP.Response.Dt);
                Saetze("235959.90", "235959.90", "235959.900");
                // After 23:59:59.90, 00:00:00.10 counts as newer, and its time of day is 100 ms.
                Saetze("000000.10", "000000.1", "000000.100");
                Assert.Equal(TimeSpan.FromMilliseconds(100), clGGA.Response.Dt.TimeOfDay);
                Assert.Equal(TimeSpan.FromMilliseconds(100), clGST.Response.UTC_Time.TimeOfDay);
                Assert.Equal(TimeSpan.FromMilliseconds(100), clGMP.Response.Dt.TimeOfDay);
                Assert.Equal(317004.697, clGMP.Response.Hochwert, 6);
            }
            finally
            {
                m_clGNSS.OnChangeGGA -= hGGA; m_clGNSS.ONChangeGMP -= hGMP; m_clGNSS.OnChangeGST -= hGST;
            }
        }

        [Fact]
        public void Stille_meldet_Timeout_GGA()
        {
            GNSS_Ex clAusnahme = null;
            // Only the GGA timeout is captured; other exceptions are ignored.
            EventHandler<GNSS_Ex> hAusnahme = (s, e) => { if (e.Message == eGNSS_EX.GGA) clAusnahme = e; };
            m_clGNSS.OnException += hAusnahme;
            try
            {
                Einspeisen("$GPGGA," + Jetzt() + ",4807.03800,N,01131.00200,E,4,12,0.8,545.400,M,47.300,M,1.0,0001*00\r\n$");
                // One GGA and then silence: no timeout within 2.5 s, but one within the next 6 s.
                Thread.Sleep(2500);
                Assert.Null(clAusnahme);
                Warten(() => clAusnahme != null, 6000);
            }
            finally
            {
                m_clGNSS.OnException -= hAusnahme;
            }
            Assert.NotNull(clAusnahme);
            // After the timeout the kept GGA latitude is NaN.
            Assert.True(double.IsNaN(m_clGNSS.GGA.Latitude));
        }
    }
}
