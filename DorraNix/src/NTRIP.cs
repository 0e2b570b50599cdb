/*
 * Edits named correction-data profiles (address, port, mountpoint, user, password, active and
 * flatrate flags) kept in Connector.Daten, lets the user pick a mountpoint from a fetched source
 * table, and runs a connection test. The static Parameter overloads set the language, build the
 * form, adapt its look for the calling application and show it modally; on Shown the name box is
 * filled from the stored list and the current profile is displayed. DatenAnzeigen copies a profile
 * into the controls, and DatenUebernehmen copies the controls back into tempParameter, the current
 * profile and the list, writing the file only when not testing. A test stores the form values
 * under key "-1", starts a rover thread and a correction thread, and a timer polls their status;
 * stopping it, by the button or on closing, restores the remembered name and removes that entry.
 * Code that sets controls detaches their change handlers first so that prompts and reloads do not
 * fire.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using OBMENO_COM;
using OBMENOMessageBoxen;
using OBMENOTastatur;

namespace DorraNix
{
    public partial class NTRIP : Form
    {
        /// <summary>
        /// Cursor offset inside the header label at mouse-down; it is subtracted from the screen
        /// cursor position while dragging, so the form keeps the point where it was grabbed under
        /// the cursor.
        /// </summary>
        private Point MausPosition;
        /// <summary>
        /// Set between mouse-down and mouse-up on the header; the form only moves while this is
        /// true.
        /// </summary>
        private bool FensterBewegen = false;
        /// <summary>
        /// Connection type the test uses. RDB_Seriell_CheckedChanged keeps it in step with the
        /// radio buttons, and it starts as serial to match the serial button's default check.
        /// </summary>
        private Kommunikation.Verbindungsart TestVerbindungArt = Kommunikation.Verbindungsart.Seriell;
        /// <summary>
        /// The one communication object for the test; the timer reads RoverStatus, NTRIPStatus and
        /// the error fields from it while the test threads run.
        /// </summary>
        private Kommunikation TestVerbindung = new Kommunikation();
        private OBMENO_COM.OBMENO_COM ComListe = new OBMENO_COM.OBMENO_COM();
        /// <summary>
        /// Port name to description map filled on load; each entry becomes a combo item "name :
        /// description", and later code takes the text before the first space as the port name.
        /// </summary>
        private Dictionary<string, string> dictComPorts = new Dictionary<string, string>();
        /// <summary>
        /// Indexed directly by the status values read in timerTest_Tick, so those values must stay
        /// within 0 to 2.
        /// </summary>
        private List<Color> Verbindungsfarben = new List<Color>() { Color.FromArgb(255, 128, 128), Color.Gold, Color.LimeGreen };
        /// <summary>
        /// The test button's back color also serves as the test's running state: the active color
        /// means running, the inactive color means stopped.
        /// </summary>
        private Color FarbeButtonAktiv = Color.FromArgb(255, 204, 0);
        private Color FarbeButtonInaktiv = Color.WhiteSmoke;
        private Daten tempParameter = new Daten();
        /// <summary>
        /// Port name passed in by the serial Parameter overloads; NTRIP_Load selects the matching
        /// combo item once the ports are listed.
        /// </summary>
        private string csToSelectCom = string.Empty;
        /// <summary>
        /// The setter writes the static field, so the value is shared by every instance and stays
        /// in effect for dialogs opened later; 2011 applies until an overload or this setter
        /// changes it.
        /// </summary>
        public int TCPTestPort { set => TCPPortTest = value; }
        private static int TCPPortTest = 2011;
        /// <summary>
        /// Name that becomes LetzteAuswahl again when a test stops.
        /// </summary>
        private string csSelectedItem = string.Empty;
        /// <summary>
        /// Index brought back when a new name is rejected; every handled selection change updates
        /// it.
        /// </summary>
        private int nVorherigeAuswahl = -1;
        /// <summary>
        /// The translation module name is set before SpracheUmstellen, which looks up every control
        /// text through the same settings.
        /// </summary>
        public NTRIP()
        {
            InitializeComponent();
            Connector.Daten.Laendereinstellung.DLLName = "Korrekturdaten";
            SpracheUmstellen();
        }

        /// <summary>
        /// Language settings are set before the form is built because the constructor translates
        /// the controls. A non-empty Anwendung places the form at Startpunkt without a border, and
        /// "Navi" also restyles the OK and cancel buttons. Anwendung must not be null, since Equals
        /// is called on it. ShowDialog blocks until the form closes.
        /// </summary>
        public static void Parameter(string Anwendung, Point Startpunkt, string LaenderCode)
        {
            Connector.Daten.Laendereinstellung.DLLName = "Korrekturdaten";
            Connector.Daten.Laendereinstellung.Code = LaenderCode;
            NTRIP DispForm = new NTRIP();
            if (!Anwendung.Equals(string.Empty))
            {
                DispForm.Location = Startpunkt;
                DispForm.FormBorderStyle = FormBorderStyle.None;
                if (Anwendung.Equals("Navi"))
                {
                    DispForm.BTN_Ende.BackColor = Color.Gold;
                    DispForm.BTN_Ende.CornerRadius = 5;
                    DispForm.BTN_Ende.Text = "schliessen";
                    DispForm.BTN_Ende.Height = 45;
                    DispForm.BTN_Abbruch.BackColor = Color.Gold;
                    DispForm.BTN_Abbruch.CornerRadius = 5;
                    DispForm.BTN_Abbruch.Height = 45;
                }
            }
            DispForm.ShowDialog();
        }
        /// <summary>
        /// Same as the first overload, but stores the test's TCP port in the static field before
        /// the form is built.
        /// </summary>
        public static void Parameter(string Anwendung, Point Startpunkt, string LaenderCode, int TCPTestPort)
        {
            Connector.Daten.Laendereinstellung.DLLName = "Korrekturdaten";
            Connector.Daten.Laendereinstellung.Code = LaenderCode;
            TCPPortTest = TCPTestPort;
            NTRIP DispForm = new NTRIP();
            if (!Anwendung.Equals(string.Empty))
            {
                DispForm.Location = Startpunkt;
                DispForm.FormBorderStyle = FormBorderStyle.None;
                if (Anwendung.Equals("Navi"))
                {
                    DispForm.BTN_Ende.BackColor = Color.Gold;
                    DispForm.BTN_Ende.CornerRadius = 5;
                    DispForm.BTN_Ende.Text = "schliessen";
                    DispForm.BTN_Ende.Height = 45;
                    DispForm.BTN_Abbruch.BackColor = Color.Gold;
                    DispForm.BTN_Abbruch.CornerRadius = 5;
                    DispForm.BTN_Abbruch.Height = 45;
                }
            }
            DispForm.ShowDialog();
        }
        public static void Parameter(string Anwendung, Point Startpunkt, string LaenderCode, Kommunikation.Verbindungsart Verbindung, string IP_Com)
        {
            Connector.Daten.Laendereinstellung.DLLName = "Korrekturdaten";
            Connector.Daten.Laendereinstellung.Code = LaenderCode;
            NTRIP DispForm = new NTRIP();
            if (!Anwendung.Equals(string.Empty))
            {
                DispForm.Location = Startpunkt;
                DispForm.FormBorderStyle = FormBorderStyle.None;
                if (Anwendung.Equals("Navi"))
                {
                    DispForm.BTN_Ende.BackColor = Color.Gold;
                    DispForm.BTN_Ende.CornerRadius = 5;
                    DispForm.BTN_Ende.Text = "schliessen";
                    DispForm.BTN_Ende.Height = 45;
                    DispForm.BTN_Abbruch.BackColor = Color.Gold;
                    DispForm.BTN_Abbruch.CornerRadius = 5;
                    DispForm.BTN_Abbruch.Height = 45;
                }
            }
            switch (Verbindung)
            {
                case (Kommunikation.Verbindungsart.Seriell):
                    DispForm.RDB_Seriell.Checked = true;
                    DispForm.RDB_TCP.Checked = false;
                    DispForm.csToSelectCom = IP_Com;
                    break;
                case (Kommunikation.Verbindungsart.TcpIp):
                    DispForm.RDB_Seriell.Checked = false;
                    DispForm.RDB_TCP.Checked = true;
                    DispForm.TXT_IP.Text = IP_Com.Substring(IP_Com.LastIndexOf('.') + 1);
                    break;
            } 
            DispForm.ShowDialog();
        }
        /// <summary>
        /// Combines the port override with the connection preselection; the port is set after
        /// construction, which makes no difference because only the test reads it.
        /// </summary>
        public static void Parameter(string Anwendung, Point Startpunkt, string LaenderCode, Kommunikation.Verbindungsart Verbindung, string IP_Com, int TCPTestPort)
        {
            Connector.Daten.Laendereinstellung.DLLName = "Korrekturdaten";
            Connector.Daten.Laendereinstellung.Code = LaenderCode;
            NTRIP DispForm = new NTRIP();
            TCPPortTest = TCPTestPort;
            if (!Anwendung.Equals(string.Empty))
            {
                DispForm.Location = Startpunkt;
                DispForm.FormBorderStyle = FormBorderStyle.None;
                if (Anwendung.Equals("Navi"))
                {
                    DispForm.BTN_Ende.BackColor = Color.Gold;
                    DispForm.BTN_Ende.CornerRadius = 5;
                    DispForm.BTN_Ende.Text = "schliessen";
                    DispForm.BTN_Ende.Height = 45;
                    DispForm.BTN_Abbruch.BackColor = Color.Gold;
                    DispForm.BTN_Abbruch.CornerRadius = 5;
                    DispForm.BTN_Abbruch.Height = 45;
                }
            }
            switch (Verbindung)
            {
                case (Kommunikation.Verbindungsart.Seriell):
                    DispForm.RDB_Seriell.Checked = true;
                    DispForm.RDB_TCP.Checked = false;
                    DispForm.csToSelectCom = IP_Com;
                    break;
                case (Kommunikation.Verbindungsart.TcpIp):
                    DispForm.RDB_Seriell.Checked = false;
                    DispForm.RDB_TCP.Checked = true;
                    DispForm.TXT_IP.Text = IP_Com.Substring(IP_Com.LastIndexOf('.') + 1);
                    break;
            }
            DispForm.ShowDialog();
        }

        public void Seriell(string COMPort, int BaudRate)
        {

        }

        public void TCPIP(string TCPAdresse, int IPPort)
        {

        }

        /// <summary>
        /// Runs after Load. The combo handler is detached while the items are added and the
        /// selection is set, so filling the box neither loads a profile nor asks for a new name.
        /// </summary>
        private void NTRIP_Shown(object sender, EventArgs e)
        {
            Daten.DatenPruefen();

            this.CBO_Namen.SelectedIndexChanged -= new System.EventHandler(CBO_Namen_SelectedIndexChanged);
            foreach (string zeileName in Connector.Daten.ListeNamen)
                this.CBO_Namen.Items.Add(zeileName);

            // The translated entry is always added last; CBO_Namen_SelectedIndexChanged treats the
            // last index as the request for a new name.
            this.CBO_Namen.Items.Add(Connector.Daten.Laendereinstellung.UebersetzeText("TXT_CBO"));
            // If LetzteAuswahl is not among the items, nothing is selected and the index stays -1.
            this.CBO_Namen.SelectedItem = Connector.Daten.ParameterListe.LetzteAuswahl;
            // Remembered, and moved on by OK, so TmpDatenLöschenInDatei can restore the saved
            // selection after a test.
            csSelectedItem = Connector.Daten.ParameterListe.LetzteAuswahl;
            nVorherigeAuswahl = this.CBO_Namen.SelectedIndex;
            // Displays Connector.Daten.Parameter, the current profile, not a lookup of the
            // selected name in the list.
            DatenAnzeigen(Connector.Daten.Parameter);
            this.CBO_Namen.SelectedIndexChanged += new System.EventHandler(CBO_Namen_SelectedIndexChanged);
        }
        #region Fensterbewegung
        private void LBL_Kopf_MouseDown(object sender, MouseEventArgs e)
        {
            FensterBewegen = true;
            MausPosition = new Point(e.X, e.Y);
        }

        private void LBL_Kopf_MouseMove(object sender, MouseEventArgs e)
        {
            if (FensterBewegen)
            {
                // MousePosition is in screen coordinates. Grabbing at (100, 20) with the cursor at
                // screen (500, 300) puts the form at (400, 280).
                this.Location = new Point(
                    (MousePosition.X - MausPosition.X),
                    (MousePosition.Y - MausPosition.Y));
            }
        }
        private void LBL_Kopf_MouseUp(object sender, MouseEventArgs e)
        {
            FensterBewegen = false;
        }
        #endregion
        /// <summary>
        /// Checking asks for confirmation; a result other than OK unchecks the box. That re-enters
        /// this handler with Checked false and no prompt, after which the outer call writes the
        /// same false value. Both data panels are then enabled only while the profile is active.
        /// </summary>
        private void CHK_Aktiv_CheckedChanged(object sender, EventArgs e)
        {
            if (CHK_Aktiv.Checked)
            {
                using (ObmenoMessageBox mBox = new ObmenoMessageBox(MsgTitle.Info, ButLayout.OKButton, Connector.Daten.Laendereinstellung.UebersetzeText("MLD_DienstAktivieren"), 0, 0, Connector.Daten.Laendereinstellung.Code))
                {
                    if (mBox.ShowDialog() != DialogResult.OK)
                        CHK_Aktiv.Checked = false; ;
                }
            }
            Connector.Daten.Parameter.Aktiv = CHK_Aktiv.Checked;
            PNL_Daten.Enabled = CHK_Aktiv.Checked;
            PNL_Daten1.Enabled = Connector.Daten.Parameter.Aktiv;
        }

        /// <summary>
        /// Same confirmation pattern as the active box: only checking prompts, and a refusal
        /// unchecks the box before the flag is stored.
        /// </summary>
        private void CHK_Flatrate_CheckedChanged(object sender, EventArgs e)
        {
            if (CHK_Flatrate.Checked)
            {
                using (ObmenoMessageBox mBox = new ObmenoMessageBox(MsgTitle.Info, ButLayout.OKButton, Connector.Daten.Laendereinstellung.UebersetzeText("MLD_Flatrate"), 0, 0, Connector.Daten.Laendereinstellung.Code))
                {
                    if (mBox.ShowDialog() != DialogResult.OK)
                        CHK_Flatrate.Checked = false;
                }
            }
            Connector.Daten.Parameter.Flatrate = CHK_Flatrate.Checked;
        }

        private void BTN_Abbruch_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// An empty password shows an error, but only a result other than OK from that box cancels
        /// the save; after OK the profile is saved with an empty password. csSelectedItem is
        /// updated before Close, because FormClosing may stop a running test, and that restores
        /// this name.
        /// </summary>
        private void BTN_Ende_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.TXT_Passwort.Text))
            {
                using (ObmenoMessageBox mBox = new ObmenoMessageBox(MsgTitle.Error, ButLayout.OKButton, Connector.Daten.Laendereinstellung.UebersetzeText("MLD_Passwort"), 0, 0, Connector.Daten.Laendereinstellung.Code))
                {
                    if (mBox.ShowDialog() != DialogResult.OK)
                        return;
                }
            }

            DatenUebernehmen(false);
            csSelectedItem = Connector.Daten.ParameterListe.LetzteAuswahl;
            Close();
        }
        /// <summary>
        /// Reads the controls only; the password is stored in its encoded form from
        /// Util.pwdKodieren.
        /// </summary>
        private void DatenInTempParameterUebernehmen()
        {
            tempParameter.Aktiv = CHK_Aktiv.Checked;
            tempParameter.Flatrate = CHK_Flatrate.Checked;
            tempParameter.Mountpoint = TXT_Mountpoint.Text;
            tempParameter.Adresse = TXT_Adresse.Text;
            // Empty or non-numeric text in TXT_Port gives port 0, which marks the profile as
            // incomplete.
            tempParameter.Port = int.TryParse(TXT_Port.Text, out int nPort) ? nPort : 0;
            tempParameter.User = TXT_User.Text;
            tempParameter.Passwort = Util.pwdKodieren(TXT_Passwort.Text);
        }
        /// <summary>
        /// The current profile is replaced by the form values first, so test threads started right
        /// after this call see them.
        /// </summary>
        private void DatenUebernehmen(bool test)
        {
            DatenInTempParameterUebernehmen();
            Connector.Daten.Parameter = tempParameter;
            
            // Without a selected name nothing is stored in the list. An existing name has its
            // entry replaced. A test stores under "-1", which stopping the test removes again.
            if (this.CBO_Namen.SelectedItem != null)
            {
                Connector.Daten.ParameterListe.LetzteAuswahl = test ? "-1" : this.CBO_Namen.SelectedItem.ToString();
                if (!Connector.Daten.ParameterListe.Liste.ContainsKey(Connector.Daten.ParameterListe.LetzteAuswahl))
                    Connector.Daten.ParameterListe.Liste.Add(Connector.Daten.ParameterListe.LetzteAuswahl, tempParameter);
                else
                    Connector.Daten.ParameterListe.Liste[Connector.Daten.ParameterListe.LetzteAuswahl] = tempParameter;
            }
            // Only a real save writes the file; test data stays in memory until
            // TmpDatenLöschenInDatei rewrites the file.
            if(!test) 
                DatenListe.Schreiben();
        }
        /// <summary>
        /// The check box handlers are detached so that loading a profile does not show the
        /// activation or flatrate prompts.
        /// </summary>
        private void DatenAnzeigen(Daten EinEintrag)
        {
            CHK_Aktiv.CheckedChanged -= new System.EventHandler(CHK_Aktiv_CheckedChanged);
            CHK_Flatrate.CheckedChanged -= new System.EventHandler(CHK_Flatrate_CheckedChanged);
            CHK_Aktiv.Checked = EinEintrag.Aktiv;
            CHK_Flatrate.Checked = EinEintrag.Flatrate;
            TXT_Mountpoint.Text = EinEintrag.Mountpoint;
            TXT_Adresse.Text = EinEintrag.Adresse;
            TXT_Port.Text = EinEintrag.Port.ToString();
            TXT_User.Text = EinEintrag.User;
            // Cleared first so that a profile without a stored password does not keep the previous
            // profile's text.
            TXT_Passwort.Text = "";
            if (EinEintrag.Passwort != null)
            {
                TXT_Passwort.Text = Util.pwdDekodieren(EinEintrag.Passwort);
            }

            // Both data panels follow the profile's active flag, the same way
            // CHK_Aktiv_CheckedChanged sets them.
            PNL_Daten.Enabled = EinEintrag.Aktiv;
            PNL_Daten1.Enabled = EinEintrag.Aktiv;
            CHK_Aktiv.CheckedChanged += new System.EventHandler(CHK_Aktiv_CheckedChanged);
            CHK_Flatrate.CheckedChanged += new System.EventHandler(CHK_Flatrate_CheckedChanged);
        }
        /// <summary>
        /// The on-screen keyboard edits TXT_Passwort in place. The encoded value written here is
        /// overwritten by DatenInTempParameterUebernehmen on the next save or test.
        /// </summary>
        private void TXT_Passwort_Click(object sender, EventArgs e)
        {
            neueTastatur tastatur = new neueTastatur();
            tastatur.MitTextAnzeige = true;
            tastatur.WelchesLayout = neueTastatur.TastaturLayout.AlphaNumKompakt;
            tastatur.Passwort = true;
            tastatur.WelcheTextbox = TXT_Passwort;
            tastatur.ShowDialog();
            tempParameter.Passwort = Util.pwdKodieren(TXT_Passwort.Text);
        }

        private void BTN_Mountpoint_Auswahl_Click(object sender, EventArgs e)
        {
            string message = string.Empty;
            CUUHP_CS.UseUnsafeHeaderParsing(ref message);
            // The source table is fetched from the address and port boxes, path
            // "/sourcetable.txt". Text that makes no valid address returns silently, as a failed
            // request does.
            Uri uri;
            if (!Uri.TryCreate("http://" + TXT_Adresse.Text + ":" + TXT_Port.Text + "/sourcetable.txt", UriKind.Absolute, out uri))
                return;
            WebRequest request = WebRequest.Create(uri);
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Method = "GET";
            WebResponse response = null;
            // Any exception from the request ends the search; the mountpoint panel is not shown.
            try
            {
                response = request.GetResponse();
            }
            catch (Exception)
            {
                return;
            }

            Stream dataStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string responseFromServer = reader.ReadToEnd();
            reader.Close();
            response.Close();
            // The panel covers the main panel and is shown only after a response has been read;
            // rows from an earlier search are cleared.
            PNL_Mountpoint.BringToFront();
            PNL_Mountpoint.Visible = true;
            GRID_Mountpoint.Rows.Clear();

            string[] zeilen;
            // Lines are split on CRLF and fields on ';'. A line whose first field is "STR" adds
            // fields 1 to 3 as Stream, Local and Format, so such a line needs at least four
            // fields. For example "STR;ABC;Town;RTCM" adds the row ABC, Town, RTCM.
            zeilen = Regex.Split(responseFromServer, "\r\n");
            int i = 0;
            foreach (string zeile in zeilen)
            {
                string[] zeile2 = zeile.Split(';');
                if (zeile2[0].Equals("STR"))
                {
                    GRID_Mountpoint.Rows.Add(new object[] { zeile2[1], zeile2[2], zeile2[3] });
                    if (zeile2[1].Equals(TXT_Mountpoint.Text))
                    {
                        // Holds the 1-based row number of the row whose stream equals the current
                        // mountpoint, and 0 when none does; if several rows match, the last one is
                        // used.
                        i = GRID_Mountpoint.RowCount;
                    }
                }
            }
            // Marks the current mountpoint's row as selected, so it is visible in the table that
            // opens.
            if (i != 0)
            {
                GRID_Mountpoint.Rows[i - 1].Selected = true;
            }
        }

        private void BTN_Mountpoint_abbruch_Click(object sender, EventArgs e)
        {
            PNL_Mountpoint.Visible = false;
        }

        private void BTN_Mointpoint_Uebernehmen_Click(object sender, EventArgs e)
        {
            // Takes the Stream column of the row holding the current cell, if the table has one.
            if (GRID_Mountpoint.CurrentCell != null)
                TXT_Mountpoint.Text = GRID_Mountpoint.Rows[GRID_Mountpoint.CurrentCell.RowIndex].Cells[0].Value.ToString();
            PNL_Mountpoint.Visible = false;
        }

		/// <summary>
		/// The button's back color tells whether a test is running: the inactive color starts a
		/// test, any other color stops it.
		/// </summary>
		private void BTN_Test_Click(object sender, EventArgs e)
		{
            if (BTN_Test.BackColor == FarbeButtonInaktiv)
            {
                // The log from the previous test is deleted before a new test begins.
                if (File.Exists("C:\\obmeno-pilot-data\\OBMENO-Korrekturdaten\\Log\\" + "TestLog.txt"))
                {
                    File.Delete("C:\\obmeno-pilot-data\\OBMENO-Korrekturdaten\\Log\\" + "TestLog.txt");
                }

                // Serial mode with no port selected only shows a warning; the test is not started
                // and the button stays inactive.
                if (RDB_Seriell.Checked & CBO_Ports.SelectedItem == null)
                {
                    using (ObmenoMessageBox mBox = new ObmenoMessageBox(MsgTitle.Warning, ButLayout.YesNoButton, Connector.Daten.Laendereinstellung.UebersetzeText("MLD_PortAuswaehlen"), 0, 0, Connector.Daten.Laendereinstellung.Code))
                    {
                        mBox.ShowDialog();
                    }
                }
                else
                {
                    // The flag is set before the threads start; the timer stops only after it is
                    // cleared again and both statuses have returned to 0.
                    Connector.Daten.VerbindungsTest = true;
                    BTN_Test.BackColor = FarbeButtonAktiv;
                    string TestVerbindungKanal = TXT_Adresse.Text;

                    LBL_Rover_Test.Visible = false;
                    LBL_Rover_Test.Visible = true;

                    Thread t = null;
                    switch (TestVerbindungArt)
                    {
                        case (Kommunikation.Verbindungsart.Seriell):
                            // The port name is the item text before the first space, e.g. "COM3 :
                            // USB" gives "COM3"; the serial test always uses 19200 baud.
                            TestVerbindungKanal = CBO_Ports.SelectedItem.ToString().Substring(0, CBO_Ports.SelectedItem.ToString().IndexOf(" "));
                            t = new Thread(() => TestVerbindung.RoverUebertragen(TestVerbindungKanal, 19200, Kommunikation.Verbindungsart.Seriell));
                            t.Start();
                            break;
                        case (Kommunikation.Verbindungsart.TcpIp):
                            // The address is the fixed prefix shown in the form plus the TXT_IP
                            // text, and the port is the static TCPPortTest.
                            TestVerbindungKanal = "169.254.1." + TXT_IP.Text;
                            t = new Thread(() => TestVerbindung.RoverUebertragen(TestVerbindungKanal, TCPPortTest, Kommunikation.Verbindungsart.TcpIp));
                            t.Start();
                            break;
                        // Returns after the flag and button color are already set, without
                        // starting the timer or the correction thread.
                        case (Kommunikation.Verbindungsart.None):
                            return;
                        default:
                            break;
                    }
                    timerTest.Start();
                    // The form values go into the profile list under "-1" and become the profile
                    // the test uses, without writing the file, before the correction thread starts.
                    DatenUebernehmen(true);
                    Thread t1 = new Thread(() => TestVerbindung.KorrekturUebertragen());
                    t1.Start();
                }
            }
            else
            {
                // Stop branch: ends the transfers, then clears the flag; the timer resets the
                // button once both statuses report 0.
                Kommunikation.UebertragungBeenden();
                // Puts LetzteAuswahl back to the saved name (selected when the dialog opened or
                // saved by OK), drops the entry keyed "-1" and rewrites the file.
                TmpDatenLöschenInDatei();
                Connector.Daten.VerbindungsTest = false;
            }
		}

        /// <summary>
        /// Remove does nothing when no "-1" entry exists, so calling this without a stored test
        /// entry only restores LetzteAuswahl and rewrites the file.
        /// </summary>
        private void TmpDatenLöschenInDatei()
        {
            Connector.Daten.ParameterListe.LetzteAuswahl = csSelectedItem;
            Connector.Daten.ParameterListe.Liste.Remove("-1");
            DatenListe.Schreiben();
        }

		/// <summary>
		/// Runs before Shown and fills the port list that the serial test and the preselection
		/// depend on.
		/// </summary>
		private void NTRIP_Load(object sender, EventArgs e)
		{
            dictComPorts = ComListe.Liste();
            foreach (KeyValuePair<string, string> com in dictComPorts)
            {
                CBO_Ports.Items.Add(string.Format("{0} : {1}", com.Key, com.Value));
            }

            if(!string.IsNullOrEmpty(csToSelectCom))
            {
                foreach (object item in CBO_Ports.Items)
                {
                    // Every item has the form "name : description", so a space is always found; if
                    // several items match, the last one stays selected.
                    string comName = item.ToString().Substring(0, item.ToString().IndexOf(" "));
                    if(comName == csToSelectCom)
                    {
                        CBO_Ports.SelectedItem = item;
                    }
                }
            }
		}

		/// <summary>
		/// Both radio buttons share one panel, so this runs on both check and uncheck of the serial
		/// button and catches every switch between the two types.
		/// </summary>
		private void RDB_Seriell_CheckedChanged(object sender, EventArgs e)
		{
			LBL_Rover.Text = RDB_Seriell.Checked ? "Rover" : "Receiver";
            TestVerbindungArt = RDB_Seriell.Checked ? Kommunikation.Verbindungsart.Seriell : Kommunikation.Verbindungsart.TcpIp; 
		}

		/// <summary>
		/// Colors each status label from its status value (0, 1 or 2). A non-zero NTRIPFehler puts
		/// the error text on the service label; otherwise the text is cleared on every tick.
		/// </summary>
		private void timerTest_Tick(object sender, EventArgs e)
		{
            LBL_Rover_Test.BackColor = Verbindungsfarben[TestVerbindung.RoverStatus];
            LBL_Dienst_Test.BackColor = Verbindungsfarben[TestVerbindung.NTRIPStatus];
            LBL_Dienst_Test.Text = "";

            if(TestVerbindung.NTRIPFehler != 0)
            {
                LBL_Dienst_Test.Text = TestVerbindung.NTRIPFehlermeldung;
            }
            
            // Resets the button to inactive and stops polling only after the test flag is cleared
            // and both the rover and the service status have gone back to 0.
            if (!Connector.Daten.VerbindungsTest && TestVerbindung.RoverStatus == 0 && TestVerbindung.NTRIPStatus == 0)
            {
                BTN_Test.BackColor = FarbeButtonInaktiv;
                timerTest.Stop();
            }
		}

		/// <summary>
		/// After keyboard input, the search button is enabled only while both the address and the
		/// port hold text, since the request URL is built from both.
		/// </summary>
		private void TXT_Adresse_Click(object sender, EventArgs e)
		{
			TastaturAlpha.Eingabe(TXT_Adresse, Connector.Daten.Laendereinstellung.Code);
            if (!string.IsNullOrEmpty(TXT_Adresse.Text) & !string.IsNullOrEmpty(TXT_Port.Text))
            {
                BTN_Mountpoint_Suchen.Enabled = true;
            }
            else
            {
                BTN_Mountpoint_Suchen.Enabled = false;
            }
		}

		/// <summary>
		/// Same rule as for the address box: the search needs both fields filled.
		/// </summary>
		private void TXT_Port_Click(object sender, EventArgs e)
		{
            TastaturNum.Eingabe(TXT_Port, Connector.Daten.Laendereinstellung.Code);
            if (!string.IsNullOrEmpty(TXT_Adresse.Text) & !string.IsNullOrEmpty(TXT_Port.Text))
            {
                BTN_Mountpoint_Suchen.Enabled = true;
            }
            else
            {
                BTN_Mountpoint_Suchen.Enabled = false;
            }
        }

		private void TXT_User_Click(object sender, EventArgs e)
		{
            TastaturAlpha.Eingabe(TXT_User, Connector.Daten.Laendereinstellung.Code);
		}

		private void TXT_Mountpoint_Click(object sender, EventArgs e)
		{
            TastaturAlpha.Eingabe(TXT_Mountpoint, Connector.Daten.Laendereinstellung.Code);
		}

		/// <summary>
		/// Translates every control that shows fixed text; the header label and the name label are
		/// handled apart from the buttons.
		/// </summary>
		private void SpracheUmstellen()
		{
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(BTN_Mointpoint_Uebernehmen);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(BTN_Mountpoint_abbruch);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(BTN_Mountpoint_Suchen);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(BTN_Test);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(BTN_Abbruch);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(CHK_Aktiv);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(CHK_Flatrate);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(GRP_Verbindungstest);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_Adresse);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_Kopf);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_KorrekturdatenDienst);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_Mountpoint);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_MountpointsGefunden);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_Passwort);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_Port);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_Rover);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_Seriell);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_TCPIP);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(LBL_User);
			Connector.Daten.Laendereinstellung.UebersetzeObjekt(TXT_Senden_Port1);
		}

		private void CBO_Namen_SelectedIndexChanged(object sender, EventArgs e)
		{
            // Any item but the last loads the stored profile with that name; a new name not yet
            // saved shows an empty profile.
            if(CBO_Namen.SelectedIndex != CBO_Namen.Items.Count - 1)
            {
                // The choice becomes LetzteAuswahl and the current profile at once, in memory
                // only; the file is written only by OK or by ending a test.
                Connector.Daten.ParameterListe.LetzteAuswahl = CBO_Namen.SelectedItem.ToString();
                Connector.Daten.Parameter = Connector.Daten.ParameterListe.Liste.ContainsKey(Connector.Daten.ParameterListe.LetzteAuswahl) ? Connector.Daten.ParameterListe.Liste[Connector.Daten.ParameterListe.LetzteAuswahl] : new Daten();
                DatenAnzeigen(Connector.Daten.Parameter);
            }
            else
            {
                // Asks for the new name with the on-screen keyboard; NameOK rejects empty names
                // and names already in the list.
                string csNameNeu = TastaturAlpha.Eingabe("", Connector.Daten.Laendereinstellung.Code);
                // A rejected name leaves the list unchanged and brings back the previous
                // selection with the values shown.
                if (NameOK(string.Empty, csNameNeu))
                {
                    tempParameter = new Daten();
                    Connector.Daten.Parameter = tempParameter;
                    DatenAnzeigen(tempParameter);
                    this.CBO_Namen.SelectedIndexChanged -= new System.EventHandler(CBO_Namen_SelectedIndexChanged);
                    // Inserted just before the last item, so the new-name entry stays last.
                    this.CBO_Namen.Items.Insert(this.CBO_Namen.Items.Count - 1, csNameNeu);
                    this.CBO_Namen.SelectedIndex = -1;     // the insert leaves the index as it was, so the box would keep "< neuer Name >"
                    this.CBO_Namen.SelectedItem = csNameNeu;
                    this.CBO_Namen.SelectedIndexChanged += new System.EventHandler(CBO_Namen_SelectedIndexChanged);
                }
                else
                {
                    this.CBO_Namen.SelectedIndexChanged -= new System.EventHandler(CBO_Namen_SelectedIndexChanged);
                    this.CBO_Namen.SelectedIndex = nVorherigeAuswahl;
                    this.CBO_Namen.SelectedIndexChanged += new System.EventHandler(CBO_Namen_SelectedIndexChanged);
                }
            }
            // Records the index after every outcome, including a restored or newly inserted entry,
            // for the next rejected name.
            nVorherigeAuswahl = this.CBO_Namen.SelectedIndex;
        }

		private void LBL_Name_Click(object sender, EventArgs e)
		{

		}
        /// <summary>
        /// Rejects a name that is empty, equal to alterName, or already a key in the list, and
        /// shows an error for each rejection. Callers here pass an empty alterName, which the
        /// empty-name check already covers.
        /// </summary>
        private bool NameOK(string alterName, string neuerName)
        {
            bool ok = true;
            if (alterName == neuerName || string.IsNullOrEmpty(neuerName))
                ok = false;
            if (Connector.Daten.ParameterListe.Liste.ContainsKey(neuerName))
                ok = false;

            if (!ok)
            {
                using (ObmenoMessageBox mBox = new ObmenoMessageBox(MsgTitle.Error, ButLayout.YesNoButton, Connector.Daten.Laendereinstellung.UebersetzeText("ERR_NameFalsch"), 0, 0, Connector.Daten.Laendereinstellung.Code))
                {
                    mBox.ShowDialog();
                }
            }
            return ok;
        }

		/// <summary>
		/// Closing while a test runs stops it through the same handler, so the "-1" entry is
		/// removed and the file rewritten before the form goes away.
		/// </summary>
		private void NTRIP_FormClosing(object sender, FormClosingEventArgs e)
		{
            if(BTN_Test.BackColor == FarbeButtonAktiv)
            {
                BTN_Test_Click(null, EventArgs.Empty);
            }
		}
	}
}
