/*
 * Drives a timed height-reference measurement. StartHöhenbezug asks through DialogHoehenbezugStart
 * whether the height comes from a known point or manual entry, and SetPoint or the height button
 * then supply the target height. MeasurementStart runs a one-second timer for MeasurementPeriod
 * counted ticks while the host feeds readings through MeasurementAdd into the shared static
 * Util.RunningStdDev. A reading that lifts the standard deviation above 0.02 is rolled back and
 * pauses the run. When the progress bar reaches the period, MeasurementStop takes mean and
 * deviation from RunningStdDev, shows the result box and reports the outcome through the
 * DialogFinished delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace QuanoRio
{
  /// <summary>
  /// Interaktionslogik für DialogPanelLocTabuMeasurement.xaml
  /// </summary>
  public partial class DialogPanelLocTabuMeasurement : System.Windows.Controls.UserControl
  {
    /// <summary>
    /// Upper limit compared against RunningStdDev.StandardDeviation() in MeasurementAdd; a reading
    /// that pushes the deviation past it is rejected.
    /// </summary>
    private const double LIMIT_STD_DEV = 0.02;

    #region Properties

    public double StdDev
    {
      get;
      set;
    }

    public double Mean
    {
      get;
      set;
    }

    public int MeasurementPeriod
    {
      get;
      set;
    }

    /// <summary>
    /// Write-only; sets the control's own WPF Height, which MeasurementStart uses to grow the panel
    /// when the measurement rows expand.
    /// </summary>
    public int HeightOfSize
    {
      set
      {
        this.Height = value;
      }
    }

    /// <summary>
    /// False only while cancel is set, that is while BUT_Cancel_Click or the Cancel branch of
    /// MeasurementStop invoke DialogFinished.
    /// </summary>
    public bool Okay
    {
      get
      {
        return !cancel;
      }
    }

    /// <summary>
    /// Parses the height button text with the invariant culture; SetPoint replaces commas with dots
    /// so its text parses here.
    /// </summary>
    public double HeightDesired
    {
      get
      {
     
          return double.Parse(BUT_TxtHoehe.Content as string, cultInfo);
      }
    }

    public bool MeasurementRunning
    {
      get
      {
        return measurementRunning;
      }
    }

    public bool Delayed
    {
      get
      {
        return delayed;
      }
    }

    /// <summary>
    /// Set when MeasurementAdd paused the run because of scatter rather than an external
    /// MeasurementDelay; cleared by MeasurementResume or MeasurementStop.
    /// </summary>
    public bool DelayedInternal
    {
      get
      {
        return delayedInternal;
      }
    }

    /// <summary>
    /// Offset of the measured mean from the desired height; e.g. Mean 12.34 and desired 12.30 give
    /// 0.04.
    /// </summary>
    public double VTranslation
    {
      get
      {
        return Mean - HeightDesired;
      }
    }

    #endregion Properties


    #region members

    private bool cancel = false;
    /// <summary>
    /// Invariant culture so heights use '.' as the decimal separator regardless of the system
    /// locale.
    /// </summary>
    private System.Globalization.CultureInfo cultInfo = System.Globalization.CultureInfo.InvariantCulture;
    private System.Globalization.NumberStyles NumForm = System.Globalization.NumberStyles.Any;
    /// <summary>
    /// Numeric keypad form, held only for the duration of one BUT_TxtHoehe_Click.
    /// </summary>
    private OBMENOTastatur.TastaturNum frmNum = null;

    private DialogFinished_delegate dialogFinishedDelegate = null;
    private GetNewValue_delegate getNewValueDelegate = null;
    private HeightInputFinished_delegate heightInputFinishedDelegate = null;
    private StartPointToSelect_delegate StartPointToSelectDelegate = null;
    private StopPointToSelect_delegate StopPointToSelectDelegate = null; 
    private Instruction_delegate InstructionDelegate = null;

    /// <summary>
    /// Ticks once per second (Interval set in the constructor); its Tick handler is attached in
    /// MeasurementStart and detached in MeasurementStop.
    /// </summary>
    private System.Windows.Forms.Timer timerMeasurement = new System.Windows.Forms.Timer();
    private List<double> measurements = new List<double>();
    /// <summary>
    /// Static, so shared by all instances; handlers test it to ignore events raised while
    /// InitializeComponent builds the XAML, such as the initial combo selection.
    /// </summary>
    private static bool initialized = false;

    private bool measurementRunning = false;
    private bool delayed = false;
    private bool delayedInternal = false;

    private System.Drawing.Color myGreenBrush = System.Drawing.Color.FromArgb(255, 0, 176, 80);
    private System.Drawing.Color myRedBrush = System.Drawing.Color.Red;

    private Util.NewProgressBar myNewPrBar = new Util.NewProgressBar();

    /// <summary>
    /// Set by SetPoint once a reference point supplied the height, so MeasurementStop keeps the
    /// height button disabled afterwards.
    /// </summary>
    private bool bHeihtSetFromExtern = false;

    private string csRunning = string.Empty;
    private string csPause = string.Empty;
    private string csStop = string.Empty;
    private string csAbweichung = string.Empty;
    private string csGenauigkeit = string.Empty;
    private string csVerbleibend = string.Empty;
    private string csSek = string.Empty;
    private string csHeightAsRequested = string.Empty;
    private string csActionSucceded = string.Empty;
    private string csMessung = string.Empty;


    private aldenor.Language.eAldenorLanguage m_eLanguage = default(aldenor.Language.eAldenorLanguage);
    internal string csSprache = string.Empty;
    private bool m_PointOK = false;
    private obmeno.PaL.CL_obmenoPoint m_clPoint = new obmeno.PaL.CL_obmenoPoint();
    /// <summary>
    /// Target height used for the deviation shown by MeasurementStop; filled by SetPoint or parsed
    /// from manual input.
    /// </summary>
    private double doPointHeight = 0;

    /// <summary>
    /// Static list of the original Row4 and Row5 heights; each constructor appends two entries, and
    /// ExpandGridRows reads indices 0 and 1, so the first instance's values are the ones restored.
    /// </summary>
    private static List<GridLength> gridHeightList = new List<GridLength>();
    /// <summary>
    /// Static seconds countdown shown in TXT_Percent; reset to MeasurementPeriod on each start.
    /// </summary>
    private static double timeRemaining = 0;

    private DialogHoehenbezugStart m_Auswahl = null;
    #endregion members

    #region ctor

    public DialogPanelLocTabuMeasurement(aldenor.Language.eAldenorLanguage eLanguage)
    {
      // Cleared around InitializeComponent so a SelectionChanged raised while the XAML loads
      // returns early.
      initialized = false;
      InitializeComponent();
      initialized = true;
      m_eLanguage = eLanguage;
      Translation.SetLanguage(m_eLanguage);
      Translate();
      bHeihtSetFromExtern = false;

      this.timerMeasurement.Interval = 1000;

      // Default 15 seconds, matching the '1/4' text written into the selected combo item on the
      // next line.
      MeasurementPeriod = 15;
      (this.COMBO_sec.SelectedItem as ComboBoxItem).Content = "1/4";
      LBL_Sec.Content = "( 15 " + csSek + " )";

      Mean = 0;
      StdDev = 0;

      // Rows must be saved before they are collapsed; otherwise ExpandGridRows would restore zero
      // heights.
      SaveGridHeights();
      CollapseGridRows();
      TXT_Percent.Visibility = System.Windows.Visibility.Hidden;
      BUT_TxtHoehe.Content = string.Empty;
    }

    #endregion ctor
    


    #region properties

    public DialogFinished_delegate DialogFinished
    {
      set
      {
        this.dialogFinishedDelegate = value;
      }

      get
      {
        return this.dialogFinishedDelegate;
      }
    }

    public HeightInputFinished_delegate HeightInputFinished
    {
      set
      {
        this.heightInputFinishedDelegate = value;
      }

      get
      {
        return this.heightInputFinishedDelegate;
      }
    }

    public GetNewValue_delegate GetNewValue
    {
      set
      {
        this.getNewValueDelegate = value;
      }

      get
      {
        return this.getNewValueDelegate;
      }
    }

    public bool Retry
    {
      get;
      set;
    }

    public StartPointToSelect_delegate StartPointToSelect
    {
      set
      {
        this.StartPointToSelectDelegate = value;
      }

      get
      {
        return this.StartPointToSelectDelegate;
      }
    }

    public StopPointToSelect_delegate StopPointToSelect
    {
      set
      {
        this.StopPointToSelectDelegate = value;
      }

      get
      {
        return this.StopPointToSelectDelegate;
      }
    }

    public Instruction_delegate Instruction
    {
      set
      {
        this.InstructionDelegate = value;
      }

      get
      {
        return this.InstructionDelegate;
      }
    }

    #endregion properties
    
    /// <summary>
    /// Returns true only when the choice dialog yields Cancel. Both real choices return false and
    /// leave the control waiting: a known point enables the duration combo and asks the host to
    /// pick a point, while manual entry also enables the height button.
    /// </summary>
    public bool StartHöhenbezug()
    {
      BUT_TxtHoehe.IsEnabled = false;
      COMBO_sec.IsEnabled = false;
      
      
      m_Auswahl = new DialogHoehenbezugStart(m_eLanguage);
      m_Auswahl.ShowDialog();

      switch (m_Auswahl.m_eAktion)
      {
        case DialogHoehenbezugStart.eAktion.BekannterPunkt:
          COMBO_sec.IsEnabled = true;
          break;
        case DialogHoehenbezugStart.eAktion.Manuel:
          BUT_TxtHoehe.IsEnabled = true;
          COMBO_sec.IsEnabled = true;
          break;
      }
      switch (m_Auswahl.m_eAktion)
      {
        case DialogHoehenbezugStart.eAktion.BekannterPunkt:
          if (InstructionDelegate != null)
            InstructionDelegate(eInstruction.SelectPoint);

          if (StartPointToSelectDelegate != null)
            StartPointToSelectDelegate();
          
          return false;
          
        case DialogHoehenbezugStart.eAktion.Manuel:
          return false;
      }
      
      return true;
    }

    

    #region private functions

    /// <summary>
    /// RunningStdDev.Clear only zeroes its count, which is enough because the next Push restarts
    /// the mean from that value.
    /// </summary>
    private void ClearValue()
    {
      measurements.Clear();
      StdDev = 0;
      Mean = 0;
      Util.RunningStdDev.Clear();
    }

    #endregion  private functions

    #region public functions

    public void Clear()
    {
      ClearValue();
      CollapseGridRows();
    }

    /// <summary>
    /// True when the height button shows non-empty text.
    /// </summary>
    public bool AltitudeDefined
    {
      get
      {
        return !string.IsNullOrEmpty(BUT_TxtHoehe.Content.ToString());
      }
    }

    /// <summary>
    /// Without a height, shows a notice and returns false. Otherwise it locks the inputs, expands
    /// the panel to heightNew, resets statistics, sets the progress bar maximum to
    /// MeasurementPeriod and starts the timer; e.g. '1/2' gives 30 counted ticks before
    /// MeasurementStop.
    /// </summary>
    public bool MeasurementStart(int heightNew)
    {
      if (BUT_TxtHoehe.Content == null || string.IsNullOrEmpty(BUT_TxtHoehe.Content.ToString()))
      {
        using (OBMENOMessageBoxen.ObmenoMessageBox frmNotice = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.Notice, OBMENOMessageBoxen.ButLayout.Ok, "\r\nBitte noch Höhe angeben!", new System.Drawing.Point(0, 0), new System.Drawing.Size(720, 560)))
        {
          frmNotice.ShowDialog();
          return false;
        }
      }
      else
      {
        BUT_TxtHoehe.IsEnabled = false;
        COMBO_sec.IsEnabled = false;
        HeightOfSize = heightNew;
        ExpandGridRows();
        
        
        ClearValue();
        measurements.Clear();
        Util.RunningStdDev.Clear();
        
        Retry = false;
        
        LBL_MessungRunning.Content = csRunning;
        
        this.myNewPrBar.ForeColor = myGreenBrush;
        
        
        // The bar must be hosted before the next line, because that line sets Maximum by reading
        // the bar back through Child.
        myProgressBar.Child = myNewPrBar;

        (myProgressBar.Child as System.Windows.Forms.ProgressBar).Maximum = this.MeasurementPeriod;
        
        timeRemaining = MeasurementPeriod;

        TXT_Percent.Visibility = System.Windows.Visibility.Visible;
        
        measurementRunning = true;
        this.timerMeasurement.Tick += new System.EventHandler(m_t_Tick);
        timerMeasurement.Start();
        if (InstructionDelegate != null)
          InstructionDelegate(eInstruction.Measurement);
        return true;
      }
    }

    /// <summary>
    /// Pauses the run: ticks return early while delayed, and MeasurementAdd ignores readings. The
    /// red bar colour marks the pause.
    /// </summary>
    public void MeasurementDelay()
    {
      delayed = true;
      LBL_MessungRunning.Content = csPause;
      this.myNewPrBar.ForeColor = myRedBrush;
    }

    public void MeasurementResume()
    {
      delayed = false;
      LBL_MessungRunning.Content = csRunning;
      delayedInternal = false;
      this.myNewPrBar.ForeColor = myGreenBrush;
    }

    /// <summary>
    /// Ends a run, either from the final tick or from Cancel. Without cancel, it shows the
    /// deviation doPointHeight - Mean with two decimals and StdDev with three. Retry then clears,
    /// sets Retry and reports false; OK reports true; Cancel reports false. With cancel set, it
    /// only reports Okay, which is false.
    /// </summary>
    public void MeasurementStop()
    {
      timerMeasurement.Stop();

      // Removing a fresh delegate for the same method detaches the one added in MeasurementStart,
      // so a later start does not fire twice per second.
      this.timerMeasurement.Tick -= new System.EventHandler(m_t_Tick);
      LBL_MessungRunning.Content = csStop;

      measurementRunning = false;
      
      if(!bHeihtSetFromExtern)
        BUT_TxtHoehe.IsEnabled = true;
      
      COMBO_sec.IsEnabled = true;
      
      delayed = false;
      delayedInternal = false;

      TXT_Percent.Visibility = System.Windows.Visibility.Hidden;
      (myProgressBar.Child as System.Windows.Forms.ProgressBar).Value = (myProgressBar.Child as System.Windows.Forms.ProgressBar).Minimum;
      StdDev = Util.RunningStdDev.StandardDeviation();
      Mean = Util.RunningStdDev.Mean();
      
      if (!cancel)
      {

        var localizedValue = string.Format(cultInfo, aldenor.Tools.CL_aldenorString.DefLinesCrLf("||" + csActionSucceded + "|" + csHeightAsRequested + "|" +  csAbweichung + ": {1:F2} m ||" + csGenauigkeit + ": {2:F3} m"),  csMessung, doPointHeight - Mean, StdDev);
        using (OBMENOMessageBoxen.ObmenoMessageBox frmInfo = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.Info, OBMENOMessageBoxen.ButLayout.OkRetryCancel,
          string.Format(cultInfo, aldenor.Tools.CL_aldenorString.DefLinesCrLf("||" + csActionSucceded + "|" + csHeightAsRequested + "|" +  csAbweichung + ": {1:F2} m ||" + csGenauigkeit + ": {2:F3} m"),  csMessung, doPointHeight - Mean, StdDev),
          new System.Drawing.Point(0, 0), 
          new System.Drawing.Size(800, 460), 
          Translation.m_csLanguage))
        {
          frmInfo.ShowDialog();
          switch (frmInfo.DialogResult)
          {
            case System.Windows.Forms.DialogResult.Retry:
              //die vorhergehende Messung wird gelöscht
              Clear();
              Retry = true;
              if(DialogFinished != null)
                DialogFinished(false);
              break;
            case System.Windows.Forms.DialogResult.OK:
              if (DialogFinished != null)
                DialogFinished(true);
              break;
            case System.Windows.Forms.DialogResult.Cancel:
              // cancel is raised only during the callback so a host reading Okay sees false, then
              // reset so the next run is not treated as cancelled.
              cancel = true;
              if (DialogFinished != null)
                DialogFinished(false);
              cancel = false;
              break;
          }
        }
      }
      else
      {
        if (DialogFinished != null)
          DialogFinished(Okay);
      }
    }

    /// <summary>
    /// Accepts a reading only while running and not paused, pushing it into RunningStdDev. If the
    /// deviation then exceeds 0.02, Pop removes it again, the run pauses until MeasurementResume,
    /// and the bar steps back one second. E.g. 10.00 and 10.01 give about 0.007 and are kept; a
    /// third reading of 10.10 gives about 0.055 and is rejected.
    /// </summary>
    public void MeasurementAdd(double val)
    {
      if (!delayed && measurementRunning)
      {
        measurements.Add(val);
        
        Util.RunningStdDev.Push(val);
        double d = Util.RunningStdDev.StandardDeviation();

        if (Util.RunningStdDev.StandardDeviation() > LIMIT_STD_DEV)
        {
          measurements.Remove(measurements.Last());
          Util.RunningStdDev.Pop(val);
          delayedInternal = true;
          MeasurementDelay();
          if ((myProgressBar.Child as System.Windows.Forms.ProgressBar).Value > (myProgressBar.Child as System.Windows.Forms.ProgressBar).Minimum)
            (myProgressBar.Child as System.Windows.Forms.ProgressBar).Value--;
        }
        else
        {
          delayedInternal = false;
        }
      }
    }

    /// <summary>
    /// Maps the combo text to seconds: '1/4' gives 15, '1/2' gives 30, and any other entry is read
    /// as whole minutes with the label hidden, e.g. '2' gives 120.
    /// </summary>
    private void COMBO_sec_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {

      if (!initialized)
        return;

      string text = (COMBO_sec.SelectedItem as ComboBoxItem).Content.ToString();
      if (text == "1/4")
      {
        this.MeasurementPeriod = 15;
        LBL_Sec.Content = "( 15 " + csSek + " )";
        LBL_Sec.Visibility = System.Windows.Visibility.Visible;
      }
      else if (text == "1/2")
      {
        this.MeasurementPeriod = 30;
        LBL_Sec.Content = "( 30 " + csSek + " )";
        LBL_Sec.Visibility = System.Windows.Visibility.Visible;
      }
      else
      {
        this.MeasurementPeriod = 60 * int.Parse((COMBO_sec.SelectedItem as ComboBoxItem).Content.ToString(), cultInfo);
        LBL_Sec.Visibility = System.Windows.Visibility.Hidden;
      }
    }
    
    /// <summary>
    /// Ticks for second
    /// Updates progress bar
    /// manages text display
    /// </summary>
    private void m_t_Tick(object sender, EventArgs e)
    {
      // Paused ticks return before advancing, so paused time is not counted.
      if (!initialized || delayed || delayedInternal)
        return;

      double percent = 100d *(myProgressBar.Child as System.Windows.Forms.ProgressBar).Value / this.MeasurementPeriod;

      (myProgressBar.Child as System.Windows.Forms.ProgressBar).Value++;

      timeRemaining--;

      // Remaining seconds drop by one for each counted tick.
      TXT_Percent.Text = string.Format((csVerbleibend + ": {000:0} " + csSek), timeRemaining);
      
      // Bar steps taken back by rejected readings must be counted again before this is reached.
      if ((myProgressBar.Child as System.Windows.Forms.ProgressBar).Value >= MeasurementPeriod)
      {
        MeasurementStop();
      }
    }

    /// <summary>
    /// Opens the numeric keypad on a temporary TextBox seeded with the current height and copies
    /// the result back into the button. It then parses the text invariantly into doPointHeight,
    /// which becomes 0 if parsing fails, and tells the host whether a height is now present.
    /// </summary>
    private void BUT_TxtHoehe_Click(object sender, System.Windows.RoutedEventArgs e)
    {

      if (!initialized)
        return;

      System.Windows.Forms.TextBox textBoxToChange = new System.Windows.Forms.TextBox();
      textBoxToChange.Text = (sender as System.Windows.Controls.Button).Content == null ? string.Empty : (sender as System.Windows.Controls.Button).Content as string;
      // The keypad opens only when no live instance exists; otherwise the text is copied back
      // unchanged.
      if (frmNum == null || frmNum.IsDisposed)
      {
        frmNum = new OBMENOTastatur.TastaturNum(textBoxToChange, true);
        frmNum.TopMost = true;
        frmNum.ShowDialog();
      }
      BUT_TxtHoehe.Content = textBoxToChange.Text;
      double.TryParse(BUT_TxtHoehe.Content.ToString(), NumForm, cultInfo, out doPointHeight);
      if (HeightInputFinished != null)
        HeightInputFinished(!string.IsNullOrEmpty(BUT_TxtHoehe.Content.ToString()));
      frmNum = null;
      
    }

    private void SaveGridHeights()
    {
      
      gridHeightList.Add(Row4.Height);
      gridHeightList.Add(Row5.Height);
    }

    private void CollapseGridRows()
    {
      Row4.Height = new GridLength(0);
      Row5.Height = new GridLength(0);
    }
    
    private void ExpandGridRows()
    {
      Row4.Height = gridHeightList[0];
      Row5.Height = gridHeightList[1];
    }

    #endregion  public functions

    /// <summary>
    /// cancel is set around MeasurementStop so it skips the result box and reports Okay, which is
    /// false, to the host.
    /// </summary>
    private void BUT_Cancel_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      cancel = true;
      MeasurementStop();
      CollapseGridRows();
      cancel = false;
    }

    /// <summary>
    /// Accepts only points whose attribute code is "Reference". It clones the point, shows its Z,
    /// stores it as doPointHeight and locks the height button. Otherwise it offers Retry, which
    /// restarts point selection, or Cancel, which finishes the dialog with false. Returns whether
    /// the point was accepted.
    /// </summary>
    public bool SetPoint(obmeno.PaL.CL_obmenoPoint obmenoPoint)
    {
      if (obmenoPoint != null && obmenoPoint.Attributes.Code == "Reference")
      {
        m_PointOK = true;

        m_clPoint = obmenoPoint.Clone();
        
        // Replacing ',' keeps the text parseable by HeightDesired's invariant parse even under a
        // comma-decimal locale.
        BUT_TxtHoehe.Content = m_clPoint.obmenoPoint.Z.ToString().Replace(",", ".");
        doPointHeight = m_clPoint.obmenoPoint.Z;
        BUT_TxtHoehe.IsEnabled = false;
        bHeihtSetFromExtern = true;
      }
      else
      {
        m_PointOK = false;
        using (OBMENOMessageBoxen.ObmenoMessageBox frmInfo = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.Notice, OBMENOMessageBoxen.ButLayout.RetryCancel,
          aldenor.Tools.CL_aldenorString.DefLinesCrLf(Translation.Translate("Info_NichtGültig", "Fehler")),
          new System.Drawing.Point(0, 0), new System.Drawing.Size(720, 560), Translation.m_csLanguage))
        {
          frmInfo.ShowDialog();
          switch (frmInfo.DialogResult)
          {
            case System.Windows.Forms.DialogResult.Retry:
              if(StartPointToSelect != null)
                StartPointToSelect();
              break;
            case System.Windows.Forms.DialogResult.Cancel:
              dialogFinishedDelegate(false);
              break;
          }
        }
      }

      // After acceptance the host is told to drive to the point and that a height is now set.
      if (m_PointOK)
      {
        if (InstructionDelegate != null)
          InstructionDelegate(eInstruction.DriveToPoint);
        if (HeightInputFinished != null)
          HeightInputFinished(!string.IsNullOrEmpty(BUT_TxtHoehe.Content.ToString()));
      }

      return m_PointOK;


    }

    /// <summary>
    /// Caches translated strings in the cs fields, which later feed the labels and the result
    /// message, so this must run before any measurement.
    /// </summary>
    private void Translate()
    {
      TXT_Box_Info.Text = Translation.Translate("Höhe_eingeben", "Fehler");
      LBL_height.Content = Translation.Translate("Höhe", "Fehler");
      TXT_Box_MsgTime.Text = Translation.Translate("MessdauerAuswählen", "Fehler");
      csRunning = Translation.Translate("INFO_MessungLäuft", "Fehler");
      csPause = Translation.Translate("INFO_MessungAngehalten", "Fehler");
      csStop = Translation.Translate("INFO_MessungBeendet", "Fehler");
      csActionSucceded = Translation.Translate("INFO_ActionErfolgreichAbgeschlossen", "{0} erfolgreich abgeschlossen.");
      csMessung = Translation.Translate("Glossar_Messung", "Messung");
      csHeightAsRequested = Translation.Translate("INFO_gewünschteBezugshöhe", "Sie arbeiten jetzt mit der |gewünschten Bezugshöhe.");
      csAbweichung = Translation.Translate("AbweichungHöhenpunkt", "Fehler");
      csGenauigkeit = Translation.Translate("Glossar_Messgenauigkeit", "Fehler");
      csVerbleibend = Translation.Translate("Glossar_Verbleibend", "Fehler");
      csSek = Translation.Translate("Glossar_Sek", "Fehler");
    }
  }
}
