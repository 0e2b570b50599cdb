/*
 * Tests the DorraNix correction-data part through xUnit. Each test writes settings profiles that
 * point at a local NTRIP caster, then drives the settings dialog, the connection test or the live
 * relay, and checks the saved settings file and the caster's log. The constructor and Dispose wrap
 * every test in its own temporary working directory and caster. Zuruecksetzen clears the part's
 * static fields through reflection, so the next read of the settings loads them from the file
 * again. Dialog tests send every form that opens through one callback, which answers keyboards,
 * message boxes and the main form by type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DorraNix;
using OBMENOMessageBoxen;
using OBMENOTastatur;
using Xunit;
using static Tests.Formulare;

namespace Tests.Korrekturdaten
{
    /// <summary>
    /// Each test works in a fresh working directory (the C:\... paths of the part are relative names
    /// under Mono) with a fresh Connector, and with an NTRIP caster stand-in (stubs/NtripCaster) on
    /// 127.0.0.1 that serves TEST and OTHER to user/geheim.
    /// </summary>
    [Collection(Formulare.Sammlung)]
    public class DorraNixTests : IDisposable
    {
        // An RTCM-like block that ends in CR LF, so that the receiver stand-in logs it as a line.
        static readonly byte[] Korrekturdaten = { 0xD3, 0x00, 0x05, (byte)'R', (byte)'T', (byte)'C', (byte)'M', (byte)'3', 0x0D, 0x0A };
        /// <summary>
        /// Saved so Dispose can switch back, because the constructor changes the process-wide
        /// current directory.
        /// </summary>
        readonly string m_csVorher = Environment.CurrentDirectory;
        /// <summary>
        /// Receives the caster's log. The CasterProtokoll property reads it only under a lock on
        /// this writer.
        /// </summary>
        readonly StringWriter m_CasterProtokoll = new StringWriter();
        readonly NtripCaster.NtripCaster m_Caster;
        /// <summary>
        /// The port the caster actually bound after starting on port 0. Every profile written by
        /// ProfilSpeichern points at it.
        /// </summary>
        readonly int m_nCasterPort;

        public DorraNixTests()
        {
            // A GUID-named directory keeps runs apart. Relative names such as korrektur.bin and
            // the settings file then land inside it.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DorraNix-" + Guid.NewGuid())).FullName;
            File.WriteAllBytes("korrektur.bin", Korrekturdaten);
            // The caster serves the bytes of korrektur.bin on both mountpoints, to the login
            // user/geheim only.
            m_Caster = new NtripCaster.NtripCaster("user", "geheim", "korrektur.bin", new[] { "TEST", "OTHER" }) { Protokoll = m_CasterProtokoll };
            m_nCasterPort = m_Caster.Starten(0);
            // Clears static state that an earlier test in the same process may have left behind.
            Zuruecksetzen();
        }

        public void Dispose()
        {
            // The caster is stopped first. The current directory is then restored, so the
            // directory being deleted is no longer the current one.
            m_Caster.Beenden();
            string csOrdner = Environment.CurrentDirectory;
            Environment.CurrentDirectory = m_csVorher;
            Directory.Delete(csOrdner, true);
        }

        string CasterProtokoll
        {
            // ToString under the lock gives a snapshot of the log as written so far.
            get { lock (m_CasterProtokoll) return m_CasterProtokoll.ToString(); }
        }

        /// <summary>
        /// A new process as far as the part's static state goes.
        /// </summary>
        static void Zuruecksetzen()
        {
            // Fields are looked up by name. If one is renamed, GetField returns null and SetValue
            // throws a NullReferenceException, so the test fails at once instead of keeping old
            // state.
            typeof(Connector).GetField("Instanz", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // Public is included in the flags because these two fields may be public, unlike
            // Instanz and isNavi.
            foreach (string csFeld in new[] { "lastGGAvonRover", "strEmpfang" })
                typeof(Kommunikation).GetField(csFeld, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, string.Empty);
            typeof(Kommunikation).GetField("isNavi", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            Daten.DatenGeprueft = false;
            Daten.Ok = false;
        }

        /// <summary>
        /// Writes the settings file with one profile as its last choice, as the dialog's OK does.
        /// </summary>
        void ProfilSpeichern(string csPasswort, string csMountpoint, string csName = "Basis")
        {
            // Loads or creates the settings before the list is edited. On a fresh directory this
            // writes an empty DatenListe file, as the first test checks.
            Daten.DatenPruefen();
            // Assigning through the indexer replaces any profile of the same name. The password is
            // stored through pwdKodieren, which is the encoded form the tests later look for in
            // the XML.
            Connector.Daten.ParameterListe.Liste[csName] = new Daten { Adresse = "127.0.0.1", Port = m_nCasterPort, User = "user", Passwort = global::DorraNix.Util.pwdKodieren(csPasswort), Mountpoint = csMountpoint, Aktiv = true, Flatrate = true };
            Connector.Daten.ParameterListe.LetzteAuswahl = csName;
            DatenListe.Schreiben();
            // Clears the static state after writing, so whatever runs next reads this profile back
            // from the file.
            Zuruecksetzen();
        }

        /// <summary>
        /// An exception in the dialog's handlers closes the form it came from and fails the test,
        /// instead of leaving the dialog open.
        /// </summary>
        static void DialogZeigen(Func<Form, bool> antwort)
        {
            Exception fehler = null;
            // Only the first exception is kept. Closing the form and returning true lets the
            // dialog finish, so the assertion below can report the error. The action opens the
            // parameter dialog with an empty string, Point.Empty and the de-DE culture.
            Beantworten(f => { try { return antwort(f); } catch (Exception ex) { fehler = fehler ?? ex; f.Close(); return true; } }, () => { NTRIP.Parameter("", Point.Empty, "de-DE"); return 0; });
            Assert.Null(fehler);
        }

        [Fact]
        public void EinstellungenErsterStartProfileUndAltesFormat()
        {
            // With no settings yet, the check returns false but still creates the file with an
            // empty DatenListe.
            Assert.False(Daten.DatenPruefen());
            Assert.Contains("<DatenListe", File.ReadAllText(Konstante.ParameterDatei));
            Assert.Empty(Connector.Daten.ListeNamen);

            ProfilSpeichern("geheim", "TEST");
            Assert.Equal(new[] { "Basis" }, new Kommunikation().ListeDienste);
            Assert.True(Daten.Ok);
            Assert.Equal("TEST", Connector.Daten.Parameter.Mountpoint);
            // The file holds the encoded password, never the plain text typed.
            Assert.Contains("<Passwort>Z2VoZWlt</Passwort>", File.ReadAllText(Konstante.ParameterDatei));

            // Renaming onto a name in use is refused and loses neither profile.
            Connector.Daten.ParameterListe.Liste["Zwei"] = new Daten { Mountpoint = "OTHER" };
            // The target name is already used, so Umbenennen throws ArgumentException. The
            // assertions after it show both profiles still in place.
            Assert.Throws<ArgumentException>(() => DatenListe.Umbenennen("Basis", "Zwei"));
            Assert.Equal("TEST", Connector.Daten.ParameterListe.Liste["Basis"].Mountpoint);
            Assert.Equal("OTHER", Connector.Daten.ParameterListe.Liste["Zwei"].Mountpoint);

            // Builds the old single-profile format: one serialized Daten at the old path, with no
            // list file. DatenPruefen moves it into the profile "automatisch angelegt", deletes
            // the old file and writes the list format.
            File.Delete(Konstante.ParameterDatei);
            using (FileStream alt = File.Create("C:\\obmeno-pilot-data\\KorrekturdatenParameter.xml"))
                new XmlSerializer(typeof(Daten)).Serialize(alt, new Daten { Mountpoint = "ALT", Adresse = "h", Port = 1, User = "u", Passwort = "cA==" });
            Zuruecksetzen();
            Assert.True(Daten.DatenPruefen());
            Assert.Equal("ALT", Connector.Daten.ParameterListe.Liste["automatisch angelegt"].Mountpoint);
            Assert.False(File.Exists("C:\\obmeno-pilot-data\\KorrekturdatenParameter.xml"));
            Assert.Contains("<DatenListe", File.ReadAllText(Konstante.ParameterDatei));
        }

        [Fact]
        public void DialogLegtProfilAnSuchtSpeichertUndBrichtAb()
        {
            // A caster without streams, for an empty source table.
            NtripCaster.NtripCaster leer = new NtripCaster.NtripCaster("user", "geheim", "korrektur.bin", new string[0]) { Protokoll = new StringWriter() };
            int nLeerPort = leer.Starten(0);
            // Feeds the keyboards in order. The first dialog takes six entries: the name "Basis"
            // and the five fields typed. The empty string is the refused second name. The third
            // dialog takes "Zwei" plus the empty caster's address and port.
            Queue<string> eingaben = new Queue<string>(new[] { "Basis", "127.0.0.1", m_nCasterPort.ToString(), "user", "geheim", "TEST", "", "Zwei", "127.0.0.1", nLeerPort.ToString() });
            // gezeigt gathers the name shown after each selection across both editing dialogs,
            // giving the trace checked near the end of the test.
            List<string> streams = null, namen = null, gezeigt = new List<string>(), leereTabelle = null;
            bool bAusgewaehlt = false;
            DialogZeigen(f =>
            {
                if (f is neueTastatur)
                {
                    Control<TextBox>(f, "TXT_Anzeige").Text = eingaben.Dequeue();
                    Klick(f, "BTN_OK");
                }
                else if (f is ObmenoMessageBox)
                    Klick(f, f.Controls.Find("BTN_OK", true).Any() ? "BTN_OK" : "BTN_Nein");
                else
                {
                    ComboBox cboNamen = Control<ComboBox>(f, "CBO_Namen");
                    // The last item is the "< neuer Name >" entry. Selecting it asks for a name
                    // through the keyboard branch above.
                    cboNamen.SelectedIndex = cboNamen.Items.Count - 1;
                    gezeigt.Add(cboNamen.Text);
                    Control<CheckBox>(f, "CHK_Aktiv").Checked = true;
                    foreach (string csFeld in new[] { "TXT_Adresse", "TXT_Port", "TXT_User", "TXT_Passwort", "TXT_Mountpoint" })
                        Tippen(Control<TextBox>(f, csFeld));
                    Klick(f, "BTN_Mountpoint_Suchen");
                    DataGridView grid = Control<DataGridView>(f, "GRID_Mountpoint");
                    // The search fills the grid from the caster's source table, one row per
                    // stream, in the order the caster serves them.
                    streams = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToList();
                    bAusgewaehlt = grid.Rows[0].Selected;
                    // An empty name is refused (answered Nein): the selection comes back, Aktiv stays.
                    cboNamen.SelectedIndex = cboNamen.Items.Count - 1;
                    namen = new List<string> { cboNamen.SelectedItem.ToString(), Control<CheckBox>(f, "CHK_Aktiv").Checked.ToString() };
                    namen.AddRange(cboNamen.Items.Cast<object>().Select(o => o.ToString()));
                    // BTN_Ende saves. The assertions below show the encoded password, the port,
                    // the last choice and Aktiv in the file, and no placeholder name.
                    Klick(f, "BTN_Ende");
                }
                return true;
            });
            Assert.Equal(new[] { "TEST", "OTHER" }, streams);
            Assert.Equal(new[] { "Basis", "True", "Basis", "< neuer Name >" }, namen);
            Assert.True(bAusgewaehlt);
            string csDatei = File.ReadAllText(Konstante.ParameterDatei);
            Assert.Contains("<Passwort>Z2VoZWlt</Passwort>", csDatei);
            Assert.Contains("<Port>" + m_nCasterPort + "</Port>", csDatei);
            Assert.Contains("<LetzteAuswahl>Basis</LetzteAuswahl>", csDatei);
            Assert.Contains("<Aktiv>true</Aktiv>", csDatei);
            Assert.DoesNotContain("neuer Name", csDatei);

            Zuruecksetzen();
            string csPasswort = null;
            DialogZeigen(f =>
            {
                // The field shows the saved password in plain text. After Abbruch the file is
                // byte-for-byte unchanged, even though User was edited.
                csPasswort = Control<TextBox>(f, "TXT_Passwort").Text;
                Control<TextBox>(f, "TXT_User").Text = "anders";
                Klick(f, "BTN_Abbruch");
                return true;
            });
            Assert.Equal("geheim", csPasswort);
            Assert.Equal(csDatei, File.ReadAllText(Konstante.ParameterDatei));

            // Flat rate ticked on a new profile belongs to it, not to the one shown before.
            Zuruecksetzen();
            DialogZeigen(f =>
            {
                if (f is neueTastatur)
                {
                    Control<TextBox>(f, "TXT_Anzeige").Text = eingaben.Dequeue();
                    Klick(f, "BTN_OK");
                }
                else if (f is ObmenoMessageBox)
                    Klick(f, "BTN_OK");
                else
                {
                    ComboBox cboNamen = Control<ComboBox>(f, "CBO_Namen");
                    cboNamen.SelectedIndex = cboNamen.Items.Count - 1;
                    gezeigt.Add(cboNamen.Text);
                    // The new name, not saved yet, can be picked again after another profile.
                    cboNamen.SelectedItem = "Basis";
                    cboNamen.SelectedItem = "Zwei";
                    gezeigt.Add(cboNamen.Text);
                    Control<CheckBox>(f, "CHK_Aktiv").Checked = true;
                    Control<CheckBox>(f, "CHK_Flatrate").Checked = true;
                    // A source table without streams: accepting it leaves the mountpoint as it is.
                    Tippen(Control<TextBox>(f, "TXT_Adresse"));
                    Tippen(Control<TextBox>(f, "TXT_Port"));
                    Control<TextBox>(f, "TXT_Mountpoint").Text = "MP";
                    Klick(f, "BTN_Mountpoint_Suchen");
                    // The empty caster's table has 0 rows. Taking it over keeps "MP" and hides the
                    // panel, giving "0", "MP", "False".
                    leereTabelle = new List<string> { Control<DataGridView>(f, "GRID_Mountpoint").RowCount.ToString() };
                    Klick(f, "BTN_Mointpoint_Uebernehmen");
                    leereTabelle.Add(Control<TextBox>(f, "TXT_Mountpoint").Text);
                    leereTabelle.Add(Control<Panel>(f, "PNL_Mountpoint").Visible.ToString());
                    // An address that is no host finds nothing; a cleared port is saved as 0.
                    Control<TextBox>(f, "TXT_Adresse").Text = "kein host";
                    // "kein host" cannot be reached, so the panel stays hidden and a fourth
                    // "False" is recorded.
                    Klick(f, "BTN_Mountpoint_Suchen");
                    leereTabelle.Add(Control<Panel>(f, "PNL_Mountpoint").Visible.ToString());
                    Control<TextBox>(f, "TXT_Port").Text = "";
                    Klick(f, "BTN_Ende");
                }
                return true;
            });
            // Stopped only once the dialog that searched it has closed.
            leer.Beenden();
            Zuruecksetzen();
            Daten.DatenPruefen();
            Assert.False(Connector.Daten.ParameterListe.Liste["Basis"].Flatrate);
            Assert.True(Connector.Daten.ParameterListe.Liste["Zwei"].Flatrate);
            // Trace: "Basis" from the first dialog, then "Zwei" when it is created and "Zwei"
            // again after switching back from Basis.
            Assert.Equal(new[] { "Basis", "Zwei", "Zwei" }, gezeigt);
            Assert.Equal(new[] { "0", "MP", "False", "False" }, leereTabelle);
            Assert.Equal(0, Connector.Daten.ParameterListe.Liste["Zwei"].Port);
        }

        [Fact]
        public void VerbindungstestSeriellZeigtFarbenUndFehlertext()
        {
            // Set on each run of Test by the first BTN_Test press, before a port is chosen. It is
            // checked only after the first run.
            bool[] ohnePort = null;
            // Saves a profile with the given password and mountpoint. If csGetippt is not null, it
            // types that password on the form before testing. It returns the rover label's colour
            // name, the service label's colour name and the service label's text.
            Func<string, string, string, string[]> Test = (csPasswort, csMountpoint, csGetippt) =>
            {
                ProfilSpeichern(csPasswort, csMountpoint);
                string[] ergebnis = null;
                DialogZeigen(f =>
                {
                    if (f is neueTastatur)
                    {
                        // This branch runs only when Tippen is called, that is, when csGetippt is
                        // not null.
                        Control<TextBox>(f, "TXT_Anzeige").Text = csGetippt;
                        Klick(f, "BTN_OK");
                        return true;
                    }
                    if (f is ObmenoMessageBox)
                    {
                        Klick(f, "BTN_Nein");
                        return true;
                    }
                    // Without a port the test only warns: it does not run, and the service stays active.
                    Klick(f, "BTN_Test");
                    ohnePort = new[] { Connector.Daten.VerbindungsTest, Control<CheckBox>(f, "CHK_Aktiv").Checked };
                    // A password typed on the form, not saved, is the one the test logs in with.
                    if (csGetippt != null)
                        Tippen(Control<TextBox>(f, "TXT_Passwort"));
                    // The first serial port of this machine stands for the receiver's (/dev/ttyS0 here).
                    Control<ComboBox>(f, "CBO_Ports").SelectedIndex = 0;
                    Klick(f, "BTN_Test");
                    Label rover = Control<Label>(f, "LBL_Rover_Test"), dienst = Control<Label>(f, "LBL_Dienst_Test");
                    // Gold means the caster link is still being set up; a failed login shows its text a tick before it turns red.
                    Warten(() => rover.BackColor == Color.LimeGreen && dienst.BackColor != Color.Gold && (dienst.BackColor == Color.LimeGreen || dienst.Text != ""), 20);
                    ergebnis = new[] { rover.BackColor.Name, dienst.BackColor.Name, dienst.Text };
                    // A second press stops the test. Waiting for the button's WhiteSmoke
                    // background makes sure the test has ended before Abbruch.
                    Klick(f, "BTN_Test");
                    Warten(() => Control<Button>(f, "BTN_Test").BackColor == Color.WhiteSmoke, 20);
                    Klick(f, "BTN_Abbruch");
                    return true;
                });
                return ergebnis;
            };
            // The failure colour is not a named colour, so the expected value is its Name as Color
            // reports it for an ARGB value.
            string csRot = Color.FromArgb(255, 128, 128).Name;
            // The saved password is "falsch", but "geheim" is typed on the form. Both labels turn
            // green, and the two Authorization checks below show which login reached the caster.
            Assert.Equal(new[] { "LimeGreen", "LimeGreen", "" }, Test("falsch", "TEST", "geheim"));
            Assert.Contains("Authorization: Basic dXNlcjpnZWhlaW0=", CasterProtokoll);
            Assert.DoesNotContain("Authorization: Basic dXNlcjpmYWxzY2g=", CasterProtokoll);
            Assert.Equal(new[] { false, true }, ohnePort);
            // The tested password, cancelled after the test, is not saved.
            Assert.Contains("<Passwort>ZmFsc2No</Passwort>", File.ReadAllText(Konstante.ParameterDatei));
            // The saved wrong password fails the login. The service label turns red and shows the
            // login text, while the rover link stays green.
            Assert.Equal(new[] { "LimeGreen", csRot, "falsches Login/Passwort" }, Test("falsch", "TEST", null));
            // A mountpoint the caster does not serve gives the mountpoint error instead.
            Assert.Equal(new[] { "LimeGreen", csRot, "falscher Mountpoint" }, Test("geheim", "NIX", null));

            // OK while the test runs saves the profile picked meanwhile as the last choice, and the
            // profile tested stays as it was.
            ProfilSpeichern("geheim", "OTHER", "Zwei");
            // Saved last, so the dialog opens on Basis, and Basis is the profile the test runs
            // against.
            ProfilSpeichern("geheim", "TEST");
            DialogZeigen(f =>
            {
                Control<ComboBox>(f, "CBO_Ports").SelectedIndex = 0;
                Klick(f, "BTN_Test");
                Warten(() => Control<Label>(f, "LBL_Rover_Test").BackColor == Color.LimeGreen, 20);
                Control<ComboBox>(f, "CBO_Namen").SelectedItem = "Zwei";
                Klick(f, "BTN_Ende");
                return true;
            });
            Assert.Contains("<LetzteAuswahl>Zwei</LetzteAuswahl>", File.ReadAllText(Konstante.ParameterDatei));
            Zuruecksetzen();
            Daten.DatenPruefen();
            Assert.Equal("TEST", Connector.Daten.ParameterListe.Liste["Basis"].Mountpoint);
            Assert.Equal("OTHER", Connector.Daten.ParameterListe.Liste["Zwei"].Mountpoint);
        }

        [Fact]
        public void StartenNAVIGibtKorrekturdatenFuerGGA()
        {
            ProfilSpeichern("geheim", "TEST");
            Kommunikation kommunikation = new Kommunikation();
            List<byte> empfangen = new List<byte>();
            // The callback may run on another thread, so the list is locked on every access.
            // Take(nLaenge) copies only the valid part of the buffer.
            kommunikation.ReceivedCorrData = (daten, nLaenge) => { lock (empfangen) empfangen.AddRange(daten.Take(nLaenge)); };
            Assert.True(kommunikation.StartenNAVI());
            // Up to four one-second rounds, stopping once two copies of the block have arrived.
            for (int i = 0; i < 4 && empfangen.Count < 2 * Korrekturdaten.Length; i++)
            {
                Thread.Sleep(1000);
                // The time field changes with i (123510, 123511, and so on), so each GGA sent is
                // distinct. The checksum *47 stays fixed and is not recalculated. The check on
                // 123511 below relies on the second round reaching the caster.
                kommunikation.GGA = "$GPGGA,12351" + i + ".00,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47";
            }
            // Gives the last data time to arrive before the transfer is stopped.
            Thread.Sleep(1500);
            Kommunikation.UebertragungBeenden();
            lock (empfangen)
                Assert.Equal(Korrekturdaten.Concat(Korrekturdaten), empfangen.Take(2 * Korrekturdaten.Length));
            // The expected text is the request's header lines joined by " | " in the caster's log.
            Assert.Contains("< GET /TEST HTTP/1.0 | User-Agent: DorraNix/1.0 | Accept: */* | Connection: close | Authorization: Basic dXNlcjpnZWhlaW0=", CasterProtokoll);
            Assert.Contains("< $GPGGA,123511.00,", CasterProtokoll);
        }

        [Fact]
        public void StartenLeitetZwischenEmpfaengerCasterUndPort2707Weiter()
        {
            ProfilSpeichern("geheim", "TEST");
            // Simulates a receiver at a fixed position. Starten(0) returns the free port it bound.
            ReceiverSimulator.Empfaenger empfaenger = new ReceiverSimulator.Empfaenger("SP80", 48.1173, 11.5167, 545.4);
            int nPort = empfaenger.Starten(0);
            // True once any command the receiver logged ends with the given text. Befehle is
            // locked while it is read.
            Func<string, bool> Erhalten = csText => { lock (empfaenger.Befehle) return empfaenger.Befehle.Any(b => b.EndsWith(csText)); };
            try
            {
                Kommunikation kommunikation = new Kommunikation();
                // Connects to the receiver over TCP using profile Basis. The relay then offers a
                // second client the port Konstante.SendePort.
                Assert.True(kommunikation.Starten("127.0.0.1", nPort, Kommunikation.Verbindungsart.TcpIp, "Basis"));
                // The first client leaves; the relay goes on and serves the next.
                foreach (string csGruss in new[] { "HALLO", "SERVUS" })
                using (TcpClient telefon = new TcpClient())
                {
                    // Retries until the relay listens on the send port.
                    Assert.True(Warten(() => { try { telefon.Connect(IPAddress.Loopback, Konstante.SendePort); return true; } catch (SocketException) { return false; } }, 10));
                    NetworkStream strom = telefon.GetStream();
                    strom.ReadTimeout = 10000;
                    byte[] puffer = new byte[4096];
                    string csVomEmpfaenger = string.Empty;
                    // Reads until a GGA sentence from the receiver has passed through the relay,
                    // which proves the receiver-to-client direction.
                    while (!csVomEmpfaenger.Contains("$GPGGA"))
                        csVomEmpfaenger += System.Text.Encoding.ASCII.GetString(puffer, 0, strom.Read(puffer, 0, puffer.Length));
                    // The greeting must reach the receiver along with an RTCM3 block from the
                    // caster, which proves the client-to-receiver and caster-to-receiver
                    // directions.
                    strom.Write(System.Text.Encoding.ASCII.GetBytes(csGruss + "\r\n"), 0, csGruss.Length + 2);
                    Assert.True(Warten(() => Erhalten(csGruss) && Erhalten("RTCM3"), 20));
                    // All three statuses read 2 while the relay runs. After UebertragungBeenden,
                    // rover and NTRIP drop to 0.
                    Assert.Equal(2, kommunikation.RoverStatus);
                    Assert.Equal(2, kommunikation.NTRIPStatus);
                    Assert.Equal(2, kommunikation.GGAStatus);
                }
                Kommunikation.UebertragungBeenden();
                Assert.True(Warten(() => kommunikation.RoverStatus == 0 && kommunikation.NTRIPStatus == 0, 10));
            }
            finally
            {
                // Stops the receiver even when an assertion above fails.
                empfaenger.Beenden();
            }
            Assert.Contains("< $GPGGA,", CasterProtokoll);
        }

        [Fact]
        public void TestTcpConnectionNurWennJemandHoert()
        {
            TcpListener hoerer = new TcpListener(IPAddress.Loopback, 0);
            hoerer.Start();
            int nPort = ((IPEndPoint)hoerer.LocalEndpoint).Port;
            // A port with a listener answers true within the 2000 timeout.
            Assert.True(TestConnection.TestTcpConnection("127.0.0.1", nPort, 2000));
            hoerer.Stop();
            // A refused connection shows a message box before it answers false.
            Assert.False(Beantworten(f => { f.Close(); return true; }, () => TestConnection.TestTcpConnection("127.0.0.1", nPort, 2000)));
        }
    }
}
