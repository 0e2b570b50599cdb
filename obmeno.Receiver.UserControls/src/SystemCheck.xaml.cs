/*
 * Shows live GNSS quality for a receiver on a WPF status page: connection state, solution type,
 * correction age, satellite count, PDOP, standard deviations and a sky plot, plus the correction
 * source and the radio-modem channel. When the control becomes visible it attaches the shared
 * connection's receive stream to both a receiver-configuration object and an NMEA parser, and it
 * detaches them when hidden. Connection status changes drive setup: the receiver's correction
 * source is read, or set to either the free source or the modem. In free-source mode a
 * DorraNix.Kommunikation link forwards correction data to the receiver and is fed GGA strings.
 * Parser events are marshalled to the UI thread, where labels and OK/warning/fail images are set,
 * and AuslesenAktiv toggles a splash screen and navigation while reads run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Media.Effects;

using System.IO.Ports;
using System.Threading;

using aldenor.Language;
using obmeno.WPF;

namespace obmeno.Receiver.UserControls
{
    /// <summary>
    /// Interaction logic for SystemCheck.xaml
    /// </summary>
    public partial class SystemCheck : UserControl
    {
        /// <summary>
        /// To navigate between Views/Userconrols, the property needed
        /// </summary>
        public event EventHandler<Aktion> DoAktion;
        /// <summary>
        /// False while a read started by AuslesenAktiv(true) is running, and true again after
        /// AuslesenAktiv(false); it starts as true.
        /// </summary>
        public bool CanNavigate
        {
            get { return m_bCanNavigate; }
        }

        #region Members
        /// <summary>
        /// Static, so every instance shares these language settings; the static Translate method
        /// delegates to it.
        /// </summary>
        public static CL_aldenorLanguageSettings m_cl_aldenorLanguageSettings = new CL_aldenorLanguageSettings();
        /// <summary>
        /// Static value written by SetLanguage and handed to the Skyplot when frame_Skyplot_Loaded
        /// creates it.
        /// </summary>
        public static eAldenorLanguage m_eAldenorLanguage = default(eAldenorLanguage);
        /// <summary>
        /// Passed to Reset_Receiver when the receiver repeatedly gives no usable data.
        /// </summary>
        private global::obmeno.Receiver.Konfig.ePositionMode m_ePositionMode = global::obmeno.Receiver.Konfig.ePositionMode.typ_binary;

        /// <summary>
        /// Injected by the constructor; its events are attached and detached in
        /// UserControl_IsVisibleChanged.
        /// </summary>
        internal COM_TCP.Connection m_clConnection = null;
        internal global::obmeno.Receiver.Konfig.CL_Receiver m_clReceiver = null;
        /// <summary>
        /// Stays null until Korrekturdaten_SetAndConnection(true) runs in free-source mode;
        /// OnChangeGGA and OnChangeGGAForCorrData check for null before using it.
        /// </summary>
        internal DorraNix.Kommunikation m_clKorrekturdaten = null;
        /// <summary>
        /// Parses the NMEA stream from the same connection that also feeds m_clReceiver, and raises
        /// the GGA/GSA/GST/GSV events handled below.
        /// </summary>
        internal GNSS.CL_GNSS m_clGNSS = new GNSS.CL_GNSS();

        /// <summary>
        /// True selects the free correction source with the DorraNix link; false selects the modem
        /// and shows the radio-modem row.
        /// </summary>
        internal bool m_bKorrekturdaten = false;
        /// <summary>
        /// Set once a radio channel list has been seen, so Connection_OnStatusChange does not read
        /// the modem again.
        /// </summary>
        private bool m_bFunkkanalliste = false;

        /// <summary>
        /// Created once, in frame_Skyplot_Loaded.
        /// </summary>
        private Skyplot m_Skyplot = null;
        /// <summary>
        /// Invariant culture keeps a decimal point in every label, e.g. 2.5 is shown as "2.5 sek"
        /// whatever the system locale.
        /// </summary>
        internal CultureInfo cultInfo = CultureInfo.InvariantCulture;
        private bool m_bCanNavigate = true;
        /// <summary>
        /// Counts consecutive status changes in which the receiver data still equals
        /// nullReceiver_Daten; any other data resets it to 0.
        /// </summary>
        private int m_nOnChangeWithoutGGA = 0;

        /// <summary>
        /// The three status images are loaded once per instance and shared by every SetImage call.
        /// </summary>
        ImageSource ImgSource_OK = new ImageSourceConverter().ConvertFromString("pack://application:,,,/OBMENO-Receiver-UserControls;component/Images/OK.png") as ImageSource;
        ImageSource ImgSource_Warnung = new ImageSourceConverter().ConvertFromString("pack://application:,,,/OBMENO-Receiver-UserControls;component/Images/Warning.png") as ImageSource;
        ImageSource ImgSource_Fail = new ImageSourceConverter().ConvertFromString("pack://application:,,,/OBMENO-Receiver-UserControls;component/Images/Fail.png") as ImageSource;
        #endregion

        #region public methods
        /// <summary>
        /// The UserControl itself!
        /// </summary>
        public SystemCheck(COM_TCP.Connection clConnection, global::obmeno.Receiver.Konfig.CL_Receiver_Data.Receiver_Data m_clReceiverdata, bool bKorrekturdaten, eAldenorLanguage Language, global::obmeno.Receiver.Konfig.ePositionMode ePosMode)
        {
            // Must run first: OnReceiverDatenChange below and the rest of the class use the named
            // XAML elements it creates.
            InitializeComponent();

            // The configuration object wraps the receiver data passed in; its reads and writes
            // later update m_clReceiver.clReceiver.
            m_clReceiver = new global::obmeno.Receiver.Konfig.CL_Receiver();
            m_clConnection = clConnection;
            m_bKorrekturdaten = bKorrekturdaten;
            m_clReceiver.clReceiver = m_clReceiverdata;
            m_ePositionMode = ePosMode;

            // Has an effect only if DoAktion already has a subscriber; otherwise m_bCanNavigate
            // keeps its value.
            AuslesenAktiv(true);

            // A non-null channel list means the modem has already been read, so the labels can be
            // filled and the correction setup done immediately.
            if (m_clReceiver.clReceiver.Einstellungen_Funkmodem.Kanalliste != null)
            {
                m_bFunkkanalliste = true;
                // Calls the handler directly with the given data to fill the receiver, correction
                // and channel labels before any event arrives.
                OnReceiverDatenChange(null, new global::obmeno.Receiver.Konfig.Konfig_Receiver_EventArgs.Receiver_Daten(m_clReceiverdata));

                //wenn Funkmodem vorhanden und ausgelesen und Korrekturdateneinstellung ist Modem
                //dann sofort Verbinden
                // Its commands and their answers need the link before the control is shown.
                m_clConnection.OnReceiving += m_clReceiver.Connection_OnReceiving_Data;
                // The receiver object's outgoing commands go to the connection only while this
                // handler is attached.
                m_clReceiver.OnTransmitting += m_clConnection.Send;
                Korrekturdaten_SetAndConnection(true);
                // Detaching right after the setup leaves the visibility handler as the only place
                // that attaches these handlers, so each message is not handled twice.
                m_clConnection.OnReceiving -= m_clReceiver.Connection_OnReceiving_Data;
                m_clReceiver.OnTransmitting -= m_clConnection.Send;

                AuslesenAktiv(false);
            }

            // Merges the shared style dictionary before the control is drawn.
            Style();
            SetLanguage(Language);

            // Correction status starts as fail; OnChangeGGA changes it only in free-source mode
            // once the link exists.
            SetImage(img_Korrekturdaten, eImageState.Fail);
        }



        /// <summary>
        /// Returns the live receiver data object, which reads and writes done by m_clReceiver may
        /// have changed since construction.
        /// </summary>
        public global::obmeno.Receiver.Konfig.CL_Receiver_Data.Receiver_Data GetReceiverData
        {
            get { return this.m_clReceiver.clReceiver; }
        }
        #endregion

        #region events
        /// <summary>
        /// Attaches every data, status and parser handler when the control becomes visible and
        /// detaches them when hidden, so only a visible page reacts to the shared connection.
        /// </summary>
        private void UserControl_IsVisibleChanged(Object Sender, DependencyPropertyChangedEventArgs e)
        {
            //wenn Control sichtbar wird
            if ((bool)e.NewValue)
            {
                //Datenempfangsevent der Klasse Konfig.
                m_clConnection.OnReceiving += m_clReceiver.Connection_OnReceiving_Data;
                m_clConnection.OnException += new EventHandler<COM_TCP.ConnectionEventArgs>(m_clConnection_OnException);
                //Datenempfangsevent der Klasse GNSS
                m_clConnection.OnReceiving += m_clGNSS.Connection_OnReceiving_NEMA;

                //Statusmeldungen des connection-event
                m_clConnection.OnStatusChange += Connection_OnStatusChange;

                //ev. die weitergabe der Daten zum Empfänger über geerbte Funktion
                m_clReceiver.OnTransmitting += m_clConnection.Send;

                m_clGNSS.OnChangeGGA += OnChangeGGA;
                m_clGNSS.OnChangeGST += OnChangeGST;
                m_clGNSS.OnChangeGSV += OnChangeGSV;
                m_clGNSS.OnChangeGSA += OnChangeGSA;
                m_clGNSS.OnException += OnException;

                // Receiver configuration results come back here and update the receiver and modem
                // labels.
                m_clReceiver.OnReceiverDatenChange += OnReceiverDatenChange;

                //do maybe and easy reconnection
                m_clConnection.CheckConnection();
            }
            else
            {
                m_clConnection.OnReceiving -= m_clReceiver.Connection_OnReceiving_Data;
                m_clConnection.OnReceiving -= m_clGNSS.Connection_OnReceiving_NEMA;

                m_clConnection.OnStatusChange -= Connection_OnStatusChange;

                m_clReceiver.OnTransmitting -= m_clConnection.Send;

                m_clGNSS.OnChangeGGA -= OnChangeGGA;
                m_clGNSS.OnChangeGST -= OnChangeGST;
                m_clGNSS.OnChangeGSV -= OnChangeGSV;
                m_clGNSS.OnChangeGSA -= OnChangeGSA;
                m_clGNSS.OnException -= OnException;

                m_clReceiver.OnReceiverDatenChange -= OnReceiverDatenChange;

                // On hide, free-source mode stops the correction link; modem mode only makes sure
                // the modem source is set.
                Korrekturdaten_SetAndConnection(false);
            }
        }

        /// <summary>
        /// Connection errors are absorbed here and change nothing on the page.
        /// </summary>
        void m_clConnection_OnException(object sender, COM_TCP.ConnectionEventArgs e)
        {
        }

        private void Style()
        {
            //Ressourcendictionary für Farben, Brushes und Format des Controls anfordern
            Uri Uri = new Uri(@"pack://application:,,,/OBMENO-WPF;component/Resources/Template_OBMENO-Pilot-PAD.xaml", UriKind.RelativeOrAbsolute);
            // Adds the dictionary to the application-wide resources, so the styles apply beyond
            // this control, and each construction adds it again.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = Uri });
        }

        /// <summary>
        /// Makes the plot square and fitted to the frame; e.g. a frame of 300 high by 400 wide
        /// gives a plot of size 300.
        /// </summary>
        private void frame_Skyplot_Loaded(object sender, RoutedEventArgs e)
        {
            // OnChangeGSV skips GSV messages until this handler has created the sky plot;
            // OnException still uses m_Skyplot without a null check.
            if (m_Skyplot == null)
            {
                //Höhe oder Breite des Frame übergeben, je nachdem welche die kleinere ist!
                if (frame_Skyplot.ActualHeight < frame_Skyplot.ActualWidth)
                    m_Skyplot = new Skyplot(frame_Skyplot.ActualHeight, m_eAldenorLanguage);
                else
                    m_Skyplot = new Skyplot(frame_Skyplot.ActualWidth, m_eAldenorLanguage);

                m_Skyplot.WithLegend = true;
            }
        }
        #endregion

        /// <summary>
        /// Lets the host stop the correction link, or set the modem source, before the control
        /// closes, the same as hiding it.
        /// </summary>
        public void WantToClose()
        {
            Korrekturdaten_SetAndConnection(false);
        }

        #region Connection
        /// <summary>
        /// e.Message true means connected. Missing receiver type or correction source triggers a
        /// read. Otherwise the receiver is brought to the source this mode needs, and in
        /// free-source mode the link starts only when a later status change finds the free source
        /// already set.
        /// </summary>
        private void Connection_OnStatusChange(object Sender, COM_TCP.StatusEventArgs e)
        {
            //wenn Verbinden erfolgreich verlaufen ist, also true übergeben wurde:
            //Receiver und GNSS haben je ein Event für den Empfang, über den sie die empfangenen Daten

            if (e.Message)
            {
                //abfragen ob Receivertyp vorhanden ist und Korrekturdatenstatus vom Receiver
                if (m_clReceiver.clReceiver.Receivertyp == global::obmeno.Receiver.Konfig.eReceiverType.Undef ||
                    m_clReceiver.clReceiver.Empfang_Korrekturdaten == global::obmeno.Receiver.Konfig.eKorrekturdaten.Undef)
                {
                    // Shows the splash and blocks navigation; the read result returns through
                    // OnReceiverDatenChange, which ends the splash once a channel list is present.
                    AuslesenAktiv(true);
                    m_clReceiver.Receiver_Korrekturdatenquelle_Auslesen();
                }
                else
                {
                    // Example: with m_bKorrekturdaten true and the receiver reporting Modem, this
                    // call only switches to the free source; the link is started by a later call
                    // that finds FreieQuelle.
                    if (m_bKorrekturdaten)
                    {
                        if (m_clReceiver.clReceiver.Empfang_Korrekturdaten != global::obmeno.Receiver.Konfig.eKorrekturdaten.FreieQuelle)
                            m_clReceiver.Receiver_Korrekturdatenquelle_Einstellen(global::obmeno.Receiver.Konfig.eKorrekturdaten.FreieQuelle);
                        else
                        {
                            Korrekturdaten_SetAndConnection(true);

                            AuslesenAktiv(false);
                        }
                    }
                    else
                    {
                        // Modem mode sets the modem source if needed, then reads the modem once;
                        // when a channel list is already known, the splash ends right away.
                        if (m_clReceiver.clReceiver.Empfang_Korrekturdaten != global::obmeno.Receiver.Konfig.eKorrekturdaten.Modem)
                            m_clReceiver.Receiver_Korrekturdatenquelle_Einstellen(global::obmeno.Receiver.Konfig.eKorrekturdaten.Modem);

                        if (m_bFunkkanalliste == false)
                            m_clReceiver.Funkmodem_Auslesen();
                        else
                            AuslesenAktiv(false);

                    }

                    //wenn den Receiver nicht antwortet
                    if (m_clReceiver.clReceiver.Equals(global::obmeno.Receiver.Konfig.CL_Receiver_Data.nullReceiver_Daten))
                    {
                        // With the check "> 10", the 11th consecutive change without data triggers
                        // a reset, and since only other data clears the counter, each further such
                        // change resets again.
                        m_nOnChangeWithoutGGA++;

                        //nach 10 wiederholung eines Sendens, erfolgt ein Reset des Receivers
                        if (m_nOnChangeWithoutGGA > 10)
                            m_clReceiver.Reset_Receiver(m_ePositionMode);    
                    }
                    else
                    {
                        m_nOnChangeWithoutGGA = 0;
                    }
                }
            }


            //Threadübergreifend
            try
            {
                // The status event may be raised off the UI thread, so the connection image is set
                // through the dispatcher; any exception from Invoke is swallowed and does not
                // reach the code that raised the event.
                base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Forms.MethodInvoker(
                    delegate()
                    {
                        if (e.Message)
                            SetImage(img_Verbindung, eImageState.OK);
                        else
                            SetImage(img_Verbindung, eImageState.Fail);
                    }));
            }
            catch
            {
            }

        }


        #endregion


        #region GNSS
        /// <summary>
        /// GGA
        /// </summary>
        /// <param name="GGA_Data"></param>
        private void OnChangeGGA(Object Sender, GNSS.GNSS_EventArgs.GGA_Data e)
        {
            //Threadübergreifend
            base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
            new System.Windows.Forms.MethodInvoker(
                delegate()
                {
                    // Runs synchronously on the UI thread through Dispatcher.Invoke, so the
                    // parser's thread waits until the labels are set.
                    lbl_Lösung_Wert.Content = e.Response.PositionType.ToString();

                    switch (e.Response.PositionType)
                    {
                        // Integer solutions show OK, Float shows warning, and the listed types
                        // show fail.
                        case GNSS.Parser.e_GPPPM_POSITION_TYPE.Error:
                        case GNSS.Parser.e_GPPPM_POSITION_TYPE.Invalid:
                        case GNSS.Parser.e_GPPPM_POSITION_TYPE.SBAS:
                        case GNSS.Parser.e_GPPPM_POSITION_TYPE.Stand_Alone:
                        case GNSS.Parser.e_GPPPM_POSITION_TYPE.FreeInertial:
                        case GNSS.Parser.e_GPPPM_POSITION_TYPE.ManualInputMode:
                            SetImage(img_Lösung, eImageState.Fail);
                            break;
                        case GNSS.Parser.e_GPPPM_POSITION_TYPE.Float:
                            SetImage(img_Lösung, eImageState.Warning);
                            break;
                        case GNSS.Parser.e_GPPPM_POSITION_TYPE.Integer:
                            SetImage(img_Lösung, eImageState.OK);
                            break;
                        // Any other position type leaves the previous image in place.
                        default:
                            break;
                    }

                    // NaN marks a missing correction age.
                    if (Double.IsNaN(e.Response.correctionAge))
                    {
                        SetImage(img_AGE, eImageState.Fail);
                        lbl_Age_Wert.Content = "n.Def";
                    }
                    else
                    {
                        // Example: an age of 12.34 is shown as "12.3 sek" and, being above 10 but
                        // at most 30, gives a warning.
                        lbl_Age_Wert.Content = string.Format(cultInfo, "{0:F1} sek", e.Response.correctionAge);

                        // More than 30 s is fail, more than 10 s up to 30 s is warning, and 10 s
                        // or less is OK; e.g. 10.0 gives OK and 10.1 gives warning.
                        if (e.Response.correctionAge > 30)
                            SetImage(img_AGE, eImageState.Fail);
                        else if (e.Response.correctionAge > 10)
                            SetImage(img_AGE, eImageState.Warning);
                        else
                            SetImage(img_AGE, eImageState.OK);
                    }

                    // 0 satellites is fail, 1 to 5 is warning and more than 5 is OK; e.g. 5 gives
                    // warning and 6 gives OK.
                    if (Double.IsNaN(e.Response.SatelliteCount))
                    {
                        SetImage(img_Satellliten, eImageState.Fail);
                        lbl_Satelliten_Wert.Content = "n.Def.";
                    }
                    else
                    {
                        lbl_Satelliten_Wert.Content = string.Format(cultInfo, "{0}", e.Response.SatelliteCount);

                        if (e.Response.SatelliteCount == 0)
                            SetImage(img_Satellliten, eImageState.Fail);
                        else if (e.Response.SatelliteCount <= 5)
                            SetImage(img_Satellliten, eImageState.Warning);
                        else
                            SetImage(img_Satellliten, eImageState.OK);
                    }

                    // The correction image is updated only in free-source mode with an existing
                    // link: NTRIPStatus 2 is OK, 1 is warning, and any other value is fail.
                    if (m_bKorrekturdaten)
                    {
                        if (m_clKorrekturdaten != null)
                        {
                            if (m_clKorrekturdaten.NTRIPStatus == 2)
                                SetImage(img_Korrekturdaten, eImageState.OK);
                            else if (m_clKorrekturdaten.NTRIPStatus == 1)
                                SetImage(img_Korrekturdaten, eImageState.Warning);
                            else
                                SetImage(img_Korrekturdaten, eImageState.Fail);
                        }
                    }
                }));
        }

        /// <summary>
        /// GSA
        /// </summary>
        /// <param name="GSAinfo"></param>
        private void OnChangeGSA(Object Sender, GNSS.GNSS_EventArgs.GSA_Data e)
        {
            base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
            new System.Windows.Forms.MethodInvoker(
                delegate()
                {
                    // PDOP is shown with one decimal; unlike the other handlers, there is no NaN
                    // check here.
                    lbl_PDOP_Wert.Content = string.Format(cultInfo, "{0:F1}", e.Response.PDOP);
                }));
        }

        /// <summary>
        /// GST
        /// </summary>
        /// <param name="GSTinfo"></param>
        private void OnChangeGST(Object Sender, GNSS.GNSS_EventArgs.GST_Data e)
        {
            base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
            new System.Windows.Forms.MethodInvoker(
                delegate()
                {
                    // A missing deviation is shown as 99.999 instead of NaN, e.g. "H: 0.012 V:
                    // 99.999".
                    lbl_Genauigkeit_Wert.Content =
                        string.Format(cultInfo, "H: {0:F3} V: {1:F3}",
                        //wenn keine horizontale Standardabweichung vorhanden, dann 99.999
                        Double.IsNaN(e.Response.sdev_horizontal) ? 99.999 : e.Response.sdev_horizontal,
                        //wenn keine vertikale Standardabweichung vorhanden, dann 99.999
                        Double.IsNaN(e.Response.sdev_vertical) ? 99.999 : e.Response.sdev_vertical);


                    //wenn weder horizontale, noch vertikale Standardabweichung vorhanden, dann "Umgebung verdächtig"
                    if (Double.IsNaN(e.Response.sdev_horizontal) && Double.IsNaN(e.Response.sdev_vertical))
                    {
                        // Only when both deviations are missing is the image set to fail here.
                        SetImage(img_Genauigkeit, eImageState.Fail);
                    }
                    else
                    {
                        // Either deviation above 5 gives fail, both at most 0.025 gives OK, and
                        // anything else gives warning (e.g. 0.02 and 0.03). If exactly one is NaN
                        // and the other is at most 5, no branch matches and the image keeps its
                        // previous state.
                        if (e.Response.sdev_horizontal > 5 || e.Response.sdev_vertical > 5)
                        {
                            SetImage(img_Genauigkeit, eImageState.Fail);
                        }
                        else if (e.Response.sdev_horizontal <= 5 && e.Response.sdev_vertical <= 5)
                        {
                            if (e.Response.sdev_horizontal <= 0.025 &&
                                e.Response.sdev_vertical <= 0.025)
                            {
                                SetImage(img_Genauigkeit, eImageState.OK);
                            }
                            else
                            {
                                SetImage(img_Genauigkeit, eImageState.Warning);
                            }
                        }
                    }
                }));
        }

        /// <summary>
        /// GSV
        /// </summary>
        /// <param name="GSVinfo"></param>
        private void OnChangeGSV(Object Sender, GNSS.GNSS_EventArgs.GSV_Data e)
        {
            // The satellite list is rebuilt and drawn on the UI thread, so the sky plot list is
            // touched from one thread only.
            if (!base.Dispatcher.CheckAccess())
            {
                // Re-enters this method on the UI thread and returns, so all the code below runs
                // on the UI thread.
                base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Forms.MethodInvoker(
                    delegate()
                    {
                        OnChangeGSV(Sender, e);
                    }));
                return;
            }

            // GSV messages that arrive before the frame has loaded are dropped.
            if (m_Skyplot == null)
                return;

            if (e.Response.SatList != null)
            {
                // Each message replaces the whole satellite list rather than merging into it.
                m_Skyplot.ClearSatellite_List();
                foreach (GNSS.Parser.SatInfo clSatInfo in e.Response.SatList)
                {
                    // GPS, GLONASS, QZSS and SBAS are passed through; any other constellation is
                    // drawn as None.
                    eSatelliteTyp Sat = eSatelliteTyp.None;

                    //Satelliten Informationen
                    switch (clSatInfo.SatelliteType)
                    {
                        case eSatelliteTyp.GPS:
                            Sat = eSatelliteTyp.GPS;
                            break;
                        case eSatelliteTyp.GLONASS:
                            Sat = eSatelliteTyp.GLONASS;
                            break;
                        case eSatelliteTyp.QZSS:
                            Sat = eSatelliteTyp.QZSS;
                            break;
                        case eSatelliteTyp.SBAS:
                            Sat = eSatelliteTyp.SBAS;
                            break;
                        default:
                            break;
                    }

                    // Adds one entry with PRN, constellation, elevation, azimuth and signal
                    // strength.
                    m_Skyplot.SetToSatellite_List(clSatInfo.SvPrnNumber,
                                Sat,
                                clSatInfo.Elevation,
                                clSatInfo.Azimuth,
                                clSatInfo.Db);
                }
            }
            else
                m_Skyplot.ClearSatellite_List();

            //Threadübergreifend
            base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
            new System.Windows.Forms.MethodInvoker(
                delegate()
                {
                    // Redraws by removing the plot, rendering it at the frame's current size, and
                    // adding it back.
                    frame_Skyplot.Children.Clear();
                    m_Skyplot.GetSkyplot(frame_Skyplot.ActualHeight, frame_Skyplot.ActualWidth);
                    frame_Skyplot.Children.Add(m_Skyplot);
                }));
        }

        /// <summary>
        /// Fehler beim Daten decodieren
        /// </summary>
        /// <param name="e"></param>
        private void OnException(Object sender, GNSS.GNSS_EventArgs.GNSS_Ex e)
        {
            // A decoding error for one sentence type resets only that type's labels to "n.Def" and
            // leaves the status images unchanged; a GSV error redraws the plot with its current
            // list.
            switch (e.Message)
            {
                case GNSS.eGNSS_EX.GGA:
                    base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new System.Windows.Forms.MethodInvoker(
                        delegate()
                        {
                            lbl_Lösung_Wert.Content = "n.Def";
                            lbl_Age_Wert.Content = "n.Def";
                            lbl_Satelliten_Wert.Content = "n.Def";
                        }));
                    break;
                case GNSS.eGNSS_EX.GSA:
                    base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                   new System.Windows.Forms.MethodInvoker(
                       delegate()
                       {
                           lbl_PDOP_Wert.Content = "n.Def";
                       }));
                    break;
                case GNSS.eGNSS_EX.GST:
                    base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new System.Windows.Forms.MethodInvoker(
                        delegate()
                        {
                            lbl_Genauigkeit_Wert.Content = "n.Def";
                        }));
                    break;
                case GNSS.eGNSS_EX.GSV:
                    base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new System.Windows.Forms.MethodInvoker(
                        delegate()
                        {
                            frame_Skyplot.Children.Clear();
                            m_Skyplot.GetSkyplot(frame_Skyplot.ActualHeight, frame_Skyplot.ActualWidth);
                            frame_Skyplot.Children.Add(m_Skyplot);
                        }));
                    break;
            }
        }

        #endregion

        /// <summary>
        /// In free-source mode this hides the modem row (height 0) and shows the correction image.
        /// In modem mode it shows a 140-pixel modem row, hides the correction image and fills the
        /// channel labels from the active channel.
        /// </summary>
        private void OnReceiverDatenChange(Object Sender, global::obmeno.Receiver.Konfig.Konfig_Receiver_EventArgs.Receiver_Daten e)
        {
            base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Forms.MethodInvoker(
                    delegate()
                    {
                        lbl_Rover.Content = e.Response.Receivertyp;
                        lbl_Korrekturdaten_Wert.Content = e.Response.Empfang_Korrekturdaten.ToString();

                        if (m_bKorrekturdaten)
                        {
                            Row_Funkmodem.Height = new GridLength(0);
                            img_Korrekturdaten.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            Row_Funkmodem.Height = new GridLength(140);
                            img_Korrekturdaten.Visibility = Visibility.Hidden;

                            // Only a channel list ends the splash here; data without one leaves
                            // navigation blocked.
                            if (e.Response.Einstellungen_Funkmodem.Kanalliste != null)
                            {
                                m_bFunkkanalliste = true;

                                foreach (global::obmeno.Receiver.Konfig.CL_Receiver_Data.Receiver_Funkmodemkanal clKanal in e.Response.Einstellungen_Funkmodem.Kanalliste)
                                {
                                    // The first channel whose number equals AktiverKanal is shown;
                                    // if none matches, the channel labels keep their previous
                                    // content.
                                    if (clKanal.Kanal == e.Response.Einstellungen_Funkmodem.AktiverKanal)
                                    {
                                        lbl_Funkmodem_Kanal.Content = string.Format(cultInfo, "Kanal {0}", clKanal.Kanal);
                                        lbl_Funkmodem_RX.Content = string.Format(cultInfo, "Rx: {0:F4}MHz", clKanal.RX);
                                        lbl_Funkmodem_TX.Content = string.Format(cultInfo, "Tx: {0:F4}MHz", clKanal.TX);

                                        // Captures everything after the first
                                        // letter-plus-underscore up to a '§'; e.g. "P_Transparent"
                                        // yields "Transparent".
                                        Regex matchreplace_Protocol = new Regex(@"[a-zA-Z]_(?<Text>[^§]+)", RegexOptions.None);
                                        Match mprot_text = matchreplace_Protocol.Match(e.Response.Einstellungen_Funkmodem.Protokoll.ToString());

                                        // Match.Result needs a successful match, so the protocol
                                        // text must contain a letter followed by an underscore.
                                        lbl_Funkmodem_Protocol.Content = string.Format(cultInfo, "{0}", mprot_text.Result("${Text}"));
                                        break;
                                    }

                                }
                                // Ends the read started at construction or in
                                // Connection_OnStatusChange and allows navigation again.
                                AuslesenAktiv(false);
                            }
                        }
                    }));
        }

        private void OnReceiverException(Object Sender, COM_TCP.ConnectionEventArgs e)
        {
        }

        /// <summary>
        /// Hands each raw GGA sentence to the correction link; the subscription exists only after
        /// StartenNAVI succeeded.
        /// </summary>
        private void OnChangeGGAForCorrData(Object Sender, GNSS.GNSS_EventArgs.GGA_String e)
        {
            if (m_clKorrekturdaten != null)
                m_clKorrekturdaten.GGA = e.Response;
        }

        /// <summary>
        /// Must run on the UI thread; every caller calls it from the constructor or inside
        /// Dispatcher.Invoke. Any other state leaves the source unchanged.
        /// </summary>
        private void SetImage(Image Pic, eImageState State)
        {
            switch (State)
            {
                case eImageState.Fail:
                    Pic.Source = ImgSource_Fail;
                    break;
                case eImageState.Warning:
                    Pic.Source = ImgSource_Warnung;
                    break;
                case eImageState.OK:
                    Pic.Source = ImgSource_OK;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Both modes first bring the receiver to the source they need. In free-source mode, true
        /// starts the link and false stops it; in modem mode the flag has no effect.
        /// </summary>
        private void Korrekturdaten_SetAndConnection(bool Verbinden)
        {
            if (m_bKorrekturdaten)
            {
                if (m_clReceiver.clReceiver.Empfang_Korrekturdaten != global::obmeno.Receiver.Konfig.eKorrekturdaten.FreieQuelle)
                    m_clReceiver.Receiver_Korrekturdatenquelle_Einstellen(global::obmeno.Receiver.Konfig.eKorrekturdaten.FreieQuelle);

                // The link object is created lazily on the first start and then reused.
                if (Verbinden)
                {
                    //Wenn noch keine Verbindung besteht, dann
                    if (m_clKorrekturdaten == null)
                        m_clKorrekturdaten = new DorraNix.Kommunikation();

                    // A status below 1 means not connected; a link that is already connecting (1)
                    // or connected (2) is not started again.
                    if (m_clKorrekturdaten.NTRIPStatus < 1)
                    {
                        //wenn Verbindung gestartet werden kann!
                        if (m_clKorrekturdaten.StartenNAVI() == true)
                        {
                            //Event RoverData an Connection übergeben um Daten zum Receiver zu senden
                            m_clKorrekturdaten.ReceivedCorrData = new DorraNix.Kommunikation.ReceivedCorrData_delegate(m_clConnection.Send_CorrData);

                            //wenn Empfängernahezu Ausgabestring über GNSS-Klasse
                            m_clGNSS.OnChangeGGAForCorrData += OnChangeGGAForCorrData;
                        }
                    }
                }
                else
                {
                    // Stopping uses the static UebertragungBeenden, so it runs even when no link
                    // object was created.
                    m_clGNSS.OnChangeGGAForCorrData -= OnChangeGGAForCorrData;
                    DorraNix.Kommunikation.UebertragungBeenden();

                    // Blocks the calling thread for 1.5 s; when called from hiding or WantToClose,
                    // that is the UI thread.
                    Thread.Sleep(1500);

                    m_clConnection.Send("\r\nSSSSSSSSSS\r\n");
                }
            }
            else
            {
                if (m_clReceiver.clReceiver.Empfang_Korrekturdaten != global::obmeno.Receiver.Konfig.eKorrekturdaten.Modem)
                    m_clReceiver.Receiver_Korrekturdatenquelle_Einstellen(global::obmeno.Receiver.Konfig.eKorrekturdaten.Modem);
            }
        }

        /// <summary>
        /// True blocks navigation and starts the splash. False allows navigation, stops the splash
        /// and then signals CanNavigate. Without a DoAktion subscriber nothing changes, not even
        /// m_bCanNavigate.
        /// </summary>
        private void AuslesenAktiv(bool Status)
        {
            if (DoAktion != null)
            {
                if (Status == true)
                {
                    m_bCanNavigate = false;

                    DoAktion(null, new Aktion(Aktion.eAktion.StartSplashScreen));
                }
                else
                {
                    m_bCanNavigate = true;

                    DoAktion(null, new Aktion(Aktion.eAktion.StopSplashScreen));
                    DoAktion(null, new Aktion(Aktion.eAktion.CanNavigate));
                }
            }
        }
        #region Sprache

        private void Translate()
        {
        }

        /// <summary>
        /// Looks up a text in the shared language settings that all instances use.
        /// </summary>
        public static String Translate(string Key, string Value)
        {
            return m_cl_aldenorLanguageSettings.Translate(Key, Value);
        }

        /// <summary>
        /// Static, so it changes the language for every instance, including sky plots created
        /// later.
        /// </summary>
        internal static void SetLanguage(eAldenorLanguage eLanguage)
        {
            m_eAldenorLanguage = eLanguage;
        }
        #endregion
    }

    /// <summary>
    /// Traffic-light states that SetImage maps to the three preloaded images.
    /// </summary>
    enum eImageState
    {
        OK,
        Warning,
        Fail
    }
}
