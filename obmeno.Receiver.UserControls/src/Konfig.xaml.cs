/*
 * Shows a GNSS receiver's type, correction data source, radio modem channel and radio protocol,
 * and writes the user's changes back to the receiver. While the control is visible, incoming
 * connection data goes to m_clReceiver, and m_clReceiver's outgoing data goes to the connection.
 * When m_clReceiver reports new receiver data, SetData rebuilds the three combo boxes on the UI
 * thread. CheckChange then compares each selection with the receiver's current values to decide
 * whether btn_Set is enabled. The Auto flags stop incoming data from overwriting a combo box the
 * user has focused, until ClearAndReadOut resets them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using System.Globalization;
using obmeno.Receiver.Konfig;
using aldenor.Language;

namespace obmeno.Receiver.UserControls
{
  public partial class Konfig : UserControl
  {
    #region public Member
    /// <summary>
    /// Eventhandler für Informationen für übergeordnete Fenster
    /// </summary>
    public event EventHandler<Aktion> DoAktion;

    /// <summary>
    /// False from the moment AuslesenAktiv(true) starts a readout until AuslesenAktiv(false) ends
    /// it, but only while DoAktion has a subscriber.
    /// </summary>
    public bool CanNavigate { get { return m_bCanNavigate; } }
    #endregion public Member

    #region private Member
    /// <summary>
    /// Holds the receiver data shown here and builds the commands that btn_Set and the other
    /// buttons send.
    /// </summary>
    private CL_Receiver m_clReceiver = new CL_Receiver();
    private obmeno.COM_TCP.Connection m_clConnection = null;

    /// <summary>
    /// Set once a channel list has been loaded, so Connection_OnStatusChange stops requesting the
    /// radio modem settings again.
    /// </summary>
    private Boolean m_bFunkkanalliste= false;
    /// <summary>
    /// Set by CheckChange when a selection differs from the receiver's current value; btn_Set_Click
    /// reads them to choose which commands to send.
    /// </summary>
    private Boolean m_bQuelle_Changed = false;
    private Boolean m_bChannel_Changed = false;
    private Boolean m_bProtokoll_Changed = false;

    /// <summary>
    /// While true, SetData may rebuild the matching combo box; focusing that box clears the flag so
    /// the user's pending choice survives incoming data.
    /// </summary>
    private Boolean m_bQuelle_Auto = true;
    private Boolean m_bKanal_Auto = true;
    private Boolean m_bProtokoll_Auto = true;

    /// <summary>
    /// Remembered when the protocol and channel boxes get focus; -1 and None mean nothing has been
    /// remembered.
    /// </summary>
    private eRadioProtocol m_eProtoKollforFocus = eRadioProtocol.None;
    private int m_nKanalforFocus = -1;
    ePositionMode m_ePositionMode = ePositionMode.Direction;
    private Boolean m_bCanNavigate = true;
    /// <summary>
    /// Invariant culture makes the channel frequencies always use a dot as the decimal separator.
    /// </summary>
    internal CultureInfo cultInfo = CultureInfo.InvariantCulture;
    #endregion private Member

    /// <summary>
    /// Static, so every Konfig instance and the static Translate share one language setting.
    /// </summary>
    public static aldenor.Language.CL_aldenorLanguageSettings m_cl_aldenorLanguageSettings = new aldenor.Language.CL_aldenorLanguageSettings();
    public static eAldenorLanguage m_eAldenorLanguage = eAldenorLanguage.utf8;

    #region public Methods
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="clConnection"></param>
    /// <param name="clReceiverData"></param>
    /// <param name="ePosMode"></param>
    public Konfig(obmeno.COM_TCP.Connection clConnection, CL_Receiver_Data.Receiver_Data clReceiverData, ePositionMode ePosMode, eAldenorLanguage eLanguage)
    {
      this.InitializeComponent();
      m_clConnection = clConnection;
      m_clReceiver.clReceiver = clReceiverData;
      this.AuslesenAktiv(true);
      // The lists are filled here only if the passed data already has a channel list; otherwise
      // they are filled when OnReceiverDatenChange arrives.
      if (m_clReceiver.clReceiver.Einstellungen_Funkmodem.Kanalliste != null)
      {
        m_bFunkkanalliste = true;
        this.SetData();
      }
      m_ePositionMode = ePosMode;

      // Merges the template into Application.Current.Resources, so the styles apply
      // application-wide, not only to this control.
      this.Style();

      SetLanguage(eLanguage);
    }

    /// <summary>
    /// Gesamtes Receiver-Datenobjekt
    /// </summary>
    public CL_Receiver_Data.Receiver_Data GetReceiverData { get { return m_clReceiver.clReceiver; } }
    #endregion public Methods

    #region private Methods
    private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Handlers are wired only while the control is visible, so a hidden control neither
      // processes received data nor sends. The removal branch builds new delegates, which still
      // unsubscribe because delegates compare equal by target and method.
      if ((Boolean)e.NewValue)
      {
        //Eventhandler einhängen
        m_clConnection.OnReceiving += new EventHandler<obmeno.COM_TCP.DataStreamEventArgs>(m_clReceiver.Connection_OnReceiving_Data);
        m_clConnection.OnStatusChange += new EventHandler<obmeno.COM_TCP.StatusEventArgs>(this.Connection_OnStatusChange);
        // Commands produced by m_clReceiver are passed straight to the connection's Send.
        m_clReceiver.OnTransmitting += new EventHandler<obmeno.COM_TCP.DataStreamEventArgs>(m_clConnection.Send);
        m_clReceiver.OnReceiverDatenChange += new EventHandler<global::obmeno.Receiver.Konfig.Konfig_Receiver_EventArgs.Receiver_Daten>(this.OnReceiverDatenChange);
        //Connection prüfen
        m_clConnection.CheckConnection();
      }
      else
      {
        //Eventhandler aushängen
        m_clConnection.OnReceiving -= new EventHandler<obmeno.COM_TCP.DataStreamEventArgs>(m_clReceiver.Connection_OnReceiving_Data);
        m_clConnection.OnStatusChange -= new EventHandler<obmeno.COM_TCP.StatusEventArgs>(this.Connection_OnStatusChange);
        m_clReceiver.OnTransmitting -= new EventHandler<obmeno.COM_TCP.DataStreamEventArgs>(m_clConnection.Send);
        m_clReceiver.OnReceiverDatenChange -= new EventHandler<global::obmeno.Receiver.Konfig.Konfig_Receiver_EventArgs.Receiver_Daten>(this.OnReceiverDatenChange);
      }
    }

    /// <summary>
    /// Call Style
    /// </summary>
    private void Style()
    {
      Uri iconUri = new Uri("pack://application:,,,/" +
                      "OBMENO-WPF" +
                        ";component/Resources/" +
                      "Template_OBMENO-Pilot-PAD.xaml", UriKind.RelativeOrAbsolute);
      Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = iconUri });
    }

    /// <summary>
    /// Clear Combobox and read out again
    /// </summary>
    private void ClearAndReadOut()
    {
      this.AuslesenAktiv(true);
      m_bQuelle_Changed = false;
      m_bChannel_Changed = false;
      m_bProtokoll_Changed = false;
      // Selections are cleared before the items, which raises SelectionChanged with no selected
      // item; CheckChange then skips those lists and, with the flags cleared, turns btn_Set off.
      cbo_Korrekturdaten_Quelle.SelectedIndex = -1;
      cbo_Funkmodem_Kanal.SelectedIndex = -1;
      cbo_Funkmodem_Protokoll.SelectedIndex = -1;
      cbo_Funkmodem_Kanal.Items.Clear();
      cbo_Funkmodem_Protokoll.Items.Clear();
      cbo_Korrekturdaten_Quelle.Items.Clear();
      m_clReceiver.ResetReceiverData();
      // Resetting the Auto flags lets the next SetData rebuild and re-enable all three combo
      // boxes.
      m_bQuelle_Auto = true;
      m_bKanal_Auto = true;
      m_bProtokoll_Auto = true;
      m_nKanalforFocus = -1;
      m_eProtoKollforFocus = eRadioProtocol.None;
    }

    /// <summary>
    /// Combobox für die Korrekturdatenquelle formatieren
    /// </summary>
    /// <param name="_eKorrekturdaten"></param>
    private void Set_Correction(eKorrekturdaten _eKorrekturdaten)
    {
      // Rebuilds the three items on every call. Each item's Tag carries its eKorrekturdaten value,
      // which CheckChange and btn_Set_Click read back.
      cbo_Korrekturdaten_Quelle.Items.Clear();
      //*** ComboBox-Item Funkmodem
      ComboBoxItem cbi_UHF = new ComboBoxItem();
      cbi_UHF.Content = Translate("CBO_UHF", "Funkmodem");
      cbi_UHF.Tag = eKorrekturdaten.Funkmodem;
      //*** ComboBox-Item Toughpad
      ComboBoxItem cbi_Pad = new ComboBoxItem();
      cbi_Pad.Content = Translate("CBO_PAD", "Toughpad");
      cbi_Pad.Tag = eKorrekturdaten.Display;
      //*** ComboBox-Item Simkarte
      ComboBoxItem cbi_Sim = new ComboBoxItem();
      cbi_Sim.Content = Translate("CBO_Sim", "Simkarte");
      cbi_Sim.Tag = eKorrekturdaten.Sim;
      switch (_eKorrekturdaten)
      {
        case eKorrekturdaten.Funkmodem:
          cbi_UHF.IsSelected = true;
          break;
        case eKorrekturdaten.Display:
          cbi_Pad.IsSelected = true;
          break;
        case eKorrekturdaten.Sim:
          cbi_Sim.IsSelected = true;
          break;
      }
      //*** ComboBox-Items hinzufügen
      cbo_Korrekturdaten_Quelle.Items.Add(cbi_UHF);
      cbo_Korrekturdaten_Quelle.Items.Add(cbi_Pad);
      cbo_Korrekturdaten_Quelle.Items.Add(cbi_Sim);
      // Empfaenger and Undefined select no item, so CheckChange leaves m_bQuelle_Changed untouched
      // for this source.
      if (_eKorrekturdaten == eKorrekturdaten.Empfaenger || _eKorrekturdaten == eKorrekturdaten.Undefined)
        cbo_Korrekturdaten_Quelle.SelectedIndex = -1;
    }

    /// <summary>
    /// Builds one item per channel in the list; the Tag holds the channel number for CheckChange
    /// and btn_Set_Click.
    /// </summary>
    private void SetList_Channel()
    {
      cbo_Funkmodem_Kanal.Items.Clear();
      if (m_clReceiver.clReceiver.Einstellungen_Funkmodem.Kanalliste != null)
      {
        foreach (CL_Receiver_Data.Receiver_Funkmodemkanal clChannel in m_clReceiver.clReceiver.Einstellungen_Funkmodem.Kanalliste)
        {
          ComboBoxItem cbi_Channel = new ComboBoxItem();
          // Example: channel 3 with RX and TX of 438.125 gives "Kanal 03 - Rx: 438.1250MHz - Tx:
          // 438.1250MHz", because "D2" pads the number to two digits and F4 fixes four decimals.
          cbi_Channel.Content = "Kanal " + clChannel.Kanal.ToString("D" + 2) + " - Rx: " + string.Format(cultInfo, "{0:F4}", clChannel.RX) + "MHz - Tx: " + string.Format(cultInfo, "{0:F4}", clChannel.TX) + "MHz";
          cbi_Channel.Name = "Kanal_" + clChannel.Kanal.ToString();
          cbi_Channel.Tag = clChannel.Kanal;
          // Preselects the receiver's active channel. If the remembered focus channel equals the
          // active channel, every IsSelected stays false.
          if (m_nKanalforFocus == -1 || m_nKanalforFocus != m_clReceiver.clReceiver.Einstellungen_Funkmodem.AktiverKanal)
            cbi_Channel.IsSelected = clChannel.Kanal == m_clReceiver.clReceiver.Einstellungen_Funkmodem.AktiverKanal;
          cbo_Funkmodem_Kanal.Items.Add(cbi_Channel);
        }
        m_bFunkkanalliste = true;
      }
    }

    /// <summary>
    /// Picks the protocols by the enum's numeric range. Leica GR25 gets 20 to 29, Leica GS18T, GS15
    /// and GS14 get 10 to 19, and Trimble gets 0 to 9. Enum.GetValues yields them in ascending
    /// value order.
    /// </summary>
    private void SetList_Protokoll()
    {
      cbo_Funkmodem_Protokoll.Items.Clear();
      ComboBoxItem cbi_Protokoll = new ComboBoxItem();
      switch (m_clReceiver.clReceiver.Hersteller)
      {
        case eReceiverHersteller.Leica:
          switch (m_clReceiver.clReceiver.Receivertyp)
          {
            case eReceiverType.Rover_GR25:
              foreach (eRadioProtocol eProtocol in Enum.GetValues(typeof(eRadioProtocol)))
              {
                if ((Int32)eProtocol >= 20 && (Int32)eProtocol < 30)
                {
                  this.SetList_Protokoll(eProtocol);
                }
              }
              break;
            case eReceiverType.Rover_GS18T:
            case eReceiverType.Rover_GS15:
            case eReceiverType.Rover_GS14:
              foreach (eRadioProtocol eProtocol in Enum.GetValues(typeof(eRadioProtocol)))
              {
                if ((Int32)eProtocol >= 10 && (Int32)eProtocol < 20)
                {
                  this.SetList_Protokoll(eProtocol);
                }
              }
              break;
          }
          // Any other Leica type gets no protocols, and the return keeps Leica out of the Trimble
          // range below.
          return;
        case eReceiverHersteller.Trimble:
          break;
        default:
          // Manufacturers other than Leica and Trimble leave the protocol box empty.
          return;
      }

      foreach (eRadioProtocol eProtocol in Enum.GetValues(typeof(eRadioProtocol)))
      {
        if ((Int32)eProtocol >= 0 && (Int32)eProtocol < 10)
        {
          this.SetList_Protokoll(eProtocol);
        }
      }
    }

    private void SetList_Protokoll(eRadioProtocol Protocol)
    {
        ComboBoxItem cbi_Protokoll = new ComboBoxItem();
        // The displayed text is the enum name after its first letter-underscore pair. For example,
        // a name like Ab_Cd_Ef shows as "Cd_Ef". Each listed enum name needs such a pair, since
        // Result is only valid on a successful match.
        Regex rgx_Underline = new Regex(@"[a-zA-Z]_(?<Text>[^§]+)", RegexOptions.None);
        Match regex_Underline = rgx_Underline.Match(Protocol.ToString());
        cbi_Protokoll.Content = regex_Underline.Result("${Text}");
        cbi_Protokoll.Tag = Protocol;
        cbi_Protokoll.IsSelected = m_clReceiver.clReceiver.Einstellungen_Funkmodem.Protokoll == Protocol;
        cbo_Funkmodem_Protokoll.Items.Add(cbi_Protokoll);
    }
    #endregion private Methods

    #region EventBuffers
    /// <summary>
    /// Button Empfängerdaten auslesen geklickt
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btn_ReadOut_Click(object sender, RoutedEventArgs e)
    {
      this.AuslesenAktiv(true);
      this.ClearAndReadOut();
    }

    /// <summary>
    /// Locks all three combo boxes and sends only what CheckChange marked as changed. SetData
    /// re-enables the boxes once the Auto flags are reset.
    /// </summary>
    private void btn_Set_Click(object sender, RoutedEventArgs e)
    {
      this.AuslesenAktiv(true);
      cbo_Korrekturdaten_Quelle.IsEnabled = false;
      cbo_Funkmodem_Kanal.IsEnabled = false;
      cbo_Funkmodem_Protokoll.IsEnabled = false;
      if (m_bChannel_Changed && m_bProtokoll_Changed) //Kanal und Protokoll geändert
      {
        // When both channel and protocol changed, they go out as a single modem command instead of
        // two separate ones.
        m_clReceiver.Funkmodem_Einstellen((Int32)((ComboBoxItem)cbo_Funkmodem_Kanal.SelectedItem).Tag, (eRadioProtocol)((ComboBoxItem)cbo_Funkmodem_Protokoll.SelectedItem).Tag);
      }
      else if (m_bChannel_Changed) //Kanal geändert
      {
        Int32 nChannel = (Int32)((ComboBoxItem)cbo_Funkmodem_Kanal.SelectedItem).Tag;
        m_clReceiver.Funkmodem_Funkkanal_Einstellen(nChannel);
      }
      else if (m_bProtokoll_Changed) //Protokoll geändert
      {
        m_clReceiver.Funkmodem_Funkprotokoll_Einstellen((eRadioProtocol)((ComboBoxItem)cbo_Funkmodem_Protokoll.SelectedItem).Tag);
      }
      // The null check covers Empfaenger or Undefined, where Set_Correction leaves nothing
      // selected.
      if (m_bQuelle_Changed && cbo_Korrekturdaten_Quelle.SelectedItem != null)
      {
        m_clReceiver.Receiver_Korrekturdatenquelle_Einstellen((eKorrekturdaten)((ComboBoxItem)cbo_Korrekturdaten_Quelle.SelectedItem).Tag);
      }

      // Clears the lists and flags after sending, so the screen is rebuilt from the receiver data
      // that arrives next.
      this.ClearAndReadOut();
    }

    private void btn_Reset_Click(object sender, RoutedEventArgs e)
    {
      this.AuslesenAktiv(true);
      // The splash screen stops as soon as the call returns, so the control is usable again right
      // away.
      m_clReceiver.Receiver_Modus_Rover_Einstellen();
      this.AuslesenAktiv(false);
    }

    private void btn_Reboot_Click(object sender, RoutedEventArgs e)
    {
      this.AuslesenAktiv(true);
      m_clReceiver.Restart_Receiver();
      // For Trimble the parent window is told to reconnect after the restart.
      if (m_clReceiver.clReceiver.Hersteller == eReceiverHersteller.Trimble)
      {
          if (DoAktion != null)
              DoAktion(this, new Aktion(Aktion.eAktion.Reconnect));
      }
      this.AuslesenAktiv(false);
    }
    #endregion EventBuffers

    #region ExternalEventBuffers
    /// <summary>
    /// Event beim Statuswechsel
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Connection_OnStatusChange(object sender, obmeno.COM_TCP.StatusEventArgs e)
    {
        // When the receiver type or correction source is still unknown, the full settings are
        // requested. Otherwise only the radio modem settings are requested, and only until a
        // channel list has been loaded.
        if (e.Message)
        {
            if(m_clReceiver.clReceiver.Receivertyp == eReceiverType.Undefined
                || m_clReceiver.clReceiver.Empfang_Korrekturdaten ==  eKorrekturdaten.Undefined)
            {
                this.AuslesenAktiv(true);
                m_clReceiver.Receiver_Einstellungen_Auslesen();               
            }
            else
            {
                if (!m_bFunkkanalliste)
                {
                    this.AuslesenAktiv(true);
                    m_clReceiver.Funkmodem_Auslesen();
                }
            }
        }
    }

    private void OnReceiverException(object sender, obmeno.COM_TCP.ConnectionEventArgs e)
    {
    }

    /// <summary>
    /// Called off the UI thread by m_clReceiver. The data is replaced first, then SetData runs
    /// through the Dispatcher. Any exception from the invoke is swallowed.
    /// </summary>
    private void OnReceiverDatenChange(object sender, global::obmeno.Receiver.Konfig.Konfig_Receiver_EventArgs.Receiver_Daten e)
    {
      this.m_clReceiver.clReceiver = e.Response;
      try
      {
        this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Windows.Forms.MethodInvoker(delegate
        {
          this.SetData();
        }));
      }
      catch
      {
      }
    }

    /// <summary>
    /// A correction source of Undefined is shown like Empfaenger, so no source is selected. The
    /// readout counts as finished only when a channel list is present. Without one, the splash
    /// screen stays up.
    /// </summary>
    private void SetData()
    {
      lbl_Typ_Value.Content = m_clReceiver.clReceiver.Receivertyp;
      if (m_bQuelle_Auto)
      {
        cbo_Korrekturdaten_Quelle.IsEnabled = true;
        switch (m_clReceiver.clReceiver.Empfang_Korrekturdaten)
        {
          case eKorrekturdaten.Funkmodem:  
            this.Set_Correction(eKorrekturdaten.Funkmodem);
            break;
          case eKorrekturdaten.Sim:
            this.Set_Correction(eKorrekturdaten.Sim);
            break;
          case eKorrekturdaten.Display:
            this.Set_Correction(eKorrekturdaten.Display);
            break;
          case eKorrekturdaten.Undefined:
          case eKorrekturdaten.Empfaenger:
            this.Set_Correction(eKorrekturdaten.Empfaenger);
            break;
        }
      }
      if (m_clReceiver.clReceiver.Einstellungen_Funkmodem.Kanalliste != null)
      {
        if (m_bKanal_Auto)
        {
          cbo_Funkmodem_Kanal.IsEnabled = true;
          this.SetList_Channel();
        }
        if (m_bProtokoll_Auto)
        {
          cbo_Funkmodem_Protokoll.IsEnabled = true;
          this.SetList_Protokoll();
        }
        this.AuslesenAktiv(false);
      }
      // Runs even when no lists were rebuilt, so btn_Set always reflects the newly received
      // values.
      this.CheckChange();
    }

    /// <summary>
    /// Does nothing without a DoAktion subscriber, not even updating m_bCanNavigate. The events are
    /// raised with a null sender.
    /// </summary>
    private void AuslesenAktiv(Boolean Status)
    {
      if (DoAktion != null)
        if (Status)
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
    #endregion ExternalEventBuffers

    #region Translate
    /// <summary>
    /// Each caption is looked up by key, and the German text is passed as the second argument to
    /// the shared language settings.
    /// </summary>
    private void Translate()
    {
      this.lbl_Typ.Content = Translate("lbl_Typ", "Rovertyp");
      this.lbl_Korrekturdaten.Content = Translate("lbl_Korrekturdaten", "Korrekturdatenempfang");
      this.lbl_Funkmodem.Content = Translate("lbl_Funkmodem", "Funkmodem");
      this.lbl_Funkmodem_Kanal.Content = Translate("lbl_Funkmodem_Kanal", "Kanal");
      this.lbl_Funkmodem_Protokoll.Content = Translate("lbl_Funkmodem_Protokoll", "Protokoll");
      this.btn_ReadOut.Content = Translate("btn_ReadOut", "Einstellungen vom Empfänger auslesenn");
      this.btn_Set.Content = Translate("btn_Set", "Einstellungen auf Empfänger speichern");
      this.btn_Reset.Content = Translate("btn_Reset", "Empfänger auf OBMENO-Einstellungen setzen");
      this.btn_Reboot.Content = Translate("btn_Reboot", "Empfänger neu starten");
    }

    public static string Translate(string Key, string Value)
    {
      return m_cl_aldenorLanguageSettings.Translate(Key, Value);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="eLanguage"></param>
    internal static void SetLanguage(eAldenorLanguage eLanguage)
    {
      // Only stores the language; it does not update any captions.
      m_eAldenorLanguage = eLanguage;
    }
    #endregion Translate

    private void cbo_Korrekturdaten_Quelle_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ComboBoxItem cbi = (sender as System.Windows.Controls.ComboBox).SelectedItem as ComboBoxItem;
      if (cbi != null)
      {
        // A radio modem source shows the modem row at 240 units high, and Display collapses it.
        // Sim leaves the height unchanged.
        switch ((eKorrekturdaten)cbi.Tag)
        {
          case eKorrekturdaten.Funkmodem:
            Row_Funkmodem.Height = new GridLength(240);
            break;
          case eKorrekturdaten.Display:
            Row_Funkmodem.Height = new GridLength(0);
            break;
        }
      }
      this.CheckChange();
    }

    private void cbo_Korrekturdaten_Quelle_GotFocus(object sender, RoutedEventArgs e)
    {
      // Any focus on the source box stops SetData from replacing the user's choice.
      m_bQuelle_Auto = false;
    }

    private void cbo_Funkmodem_Kanal_GotFocus(object sender, RoutedEventArgs e)
    {
      // Only the first focus while still in auto mode records the channel that was selected at
      // that moment.
      if (cbo_Funkmodem_Kanal.SelectedIndex != -1 && m_bKanal_Auto)
      {
        m_nKanalforFocus = (Int32)((ComboBoxItem)cbo_Funkmodem_Kanal.SelectedItem).Tag;
        m_bKanal_Auto = false;
      }
    }

    private void cbo_Funkmodem_Protokoll_GotFocus(object sender, RoutedEventArgs e)
    {
      if (cbo_Funkmodem_Protokoll.SelectedIndex != -1)
      {
        m_eProtoKollforFocus = (eRadioProtocol)((ComboBoxItem)cbo_Funkmodem_Protokoll.SelectedItem).Tag;
        m_bProtokoll_Auto = false;
      }
    }

    private void cbo_Funkmodem_Kanal_SelectionChanged(object sender, SelectionChangedEventArgs e)
    { 
      this.CheckChange();
    }

    private void cbo_Funkmodem_Protokoll_SelectionChanged(object sender, SelectionChangedEventArgs e)
    { 
      this.CheckChange();
    }

    /// <summary>
    /// A flag is recomputed only when its box has a selection; an empty box keeps the flag's
    /// previous value. For example, if the active channel is 3 and the user picks channel 5,
    /// m_bChannel_Changed becomes true.
    /// </summary>
    private void CheckChange()
    {
      if (cbo_Korrekturdaten_Quelle.SelectedItem != null && cbo_Korrekturdaten_Quelle.SelectedIndex != -1)
      { 
        this.m_bQuelle_Changed = m_clReceiver.clReceiver.Empfang_Korrekturdaten == (eKorrekturdaten)((ComboBoxItem)cbo_Korrekturdaten_Quelle.SelectedItem).Tag ? false : true;
      }
      if (cbo_Funkmodem_Kanal.SelectedItem != null && cbo_Funkmodem_Kanal.SelectedIndex != -1)
      {
        this.m_bChannel_Changed = m_clReceiver.clReceiver.Einstellungen_Funkmodem.AktiverKanal == (Int32)((ComboBoxItem)cbo_Funkmodem_Kanal.SelectedItem).Tag ? false : true;
      }

      if (cbo_Funkmodem_Protokoll.SelectedItem != null && cbo_Funkmodem_Protokoll.SelectedIndex != -1)
      {
        this.m_bProtokoll_Changed = m_clReceiver.clReceiver.Einstellungen_Funkmodem.Protokoll == (eRadioProtocol)((ComboBoxItem)cbo_Funkmodem_Protokoll.SelectedItem).Tag ? false : true;
      }
      // btn_Set is highlighted and enabled exactly when at least one of the three flags is set.
      if ((m_bChannel_Changed || m_bProtokoll_Changed) || m_bQuelle_Changed)
        obmeno.WPF.OBMENO_Button.obmenoButtonExtension.SetIsSelected(this.btn_Set, true);
      else
        obmeno.WPF.OBMENO_Button.obmenoButtonExtension.SetIsSelected(this.btn_Set, false);
      this.btn_Set.IsEnabled = obmeno.WPF.OBMENO_Button.obmenoButtonExtension.GetIsSelected(this.btn_Set);
    }
  }
}
