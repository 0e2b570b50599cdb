/*
 * Shows a modal window that asks whether the reference height comes from a known point or is typed
 * in manually. The caller reads m_eAktion after ShowDialog returns. Choosing a radio button
 * enables OK, and OK maps the checked button to an action. Cancel, or a click on the logo image,
 * records Cancel and closes with DialogResult false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuanoRio
{
  public partial class DialogHoehenbezugStart : Window
  {
    /// <summary>
    /// Holds its default Cancel (0) until OK or Cancel sets it, so closing the window any other way
    /// also reads as Cancel.
    /// </summary>
    public eAktion m_eAktion { get; set; }

    public enum eAktion
    {
      Cancel = 0,
      Manuel = 1,
      BekannterPunkt = 2
    }


    public DialogHoehenbezugStart(aldenor.Language.eAldenorLanguage eLanguage)
    {
      InitializeComponent();
      Translation.SetLanguage(eLanguage);
      Translate();
    }


    /// <summary>
    /// Both radio buttons share this handler, so OK becomes usable as soon as either choice is
    /// made.
    /// </summary>
    private void RB_Checked(object sender, RoutedEventArgs e)
    {
      btn_OK.IsEnabled = true;
    }

    private void picOBMENO_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      btn_Cancel_Click(sender, e);
    }

    private void btn_Cancel_Click(object sender, RoutedEventArgs e)
    {
      m_eAktion = eAktion.Cancel;
      this.DialogResult = false;
      this.Close();
    }

    private void btn_OK_Click(object sender, RoutedEventArgs e)
    {
      // If neither button is checked, m_eAktion keeps its previous value while DialogResult still
      // becomes true.
      if (RB_BekannterPunkt.IsChecked.Value)
        m_eAktion = eAktion.BekannterPunkt;
      else if (RB_HoeheManuell.IsChecked.Value)
        m_eAktion = eAktion.Manuel;
      
      this.DialogResult = true;
      this.Close();
    }

    private void lbl_Kopf_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Lets the window be dragged by its header label.
      DragMove();
    }


    private void Translate()
    {
      lbl_Kopf.Content = Translation.Translate("Glossar_Info", "Fehler");
      RB_BekannterPunkt.Content = Translation.Translate("BG_bekannter_Punkt", "Fehler");
      RB_HoeheManuell.Content = Translation.Translate("REQ_InputHeightManually", "Fehler");
      btn_OK.Content = Translation.Translate("Glossar_OK", "Fehler");
    }
  }
}
