/*
 * A WPF dialog, shown when no localization exists, in which the user picks how to continue: UTM
 * with or without a zone, local work, a transformation service option, or going to the
 * localization, plus whether to define a height. The constructor takes the starting Zone and
 * Hemisphere from the combo boxes' preselected items, and the selection handlers keep them in sync
 * afterwards. OK turns the radio buttons into LocMode and WithHeight and then sets DialogResult to
 * true. SetZone lets the caller preset the zone until the user changes the zone combo, which is
 * tracked through RespectZoneSelection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace QuanoRio
{
    public partial class FRM_NoLocalization : Window
    {

        public int Zone { set; get; }
        public eLocMode LocMode { set; get; }

        public bool WithHeight { set; get; }

        public bool ShowZone  { set; get; }
        public Char Hemisphere { set; get; } 

        public   bool RespectZoneSelection { set; get; } 
            
        public FRM_NoLocalization(string title)
        {
            InitializeComponent();
            lbl_Kopf.Content = title;
            TXT_Box_Info.Text = "\r\n  Keine Lokalisierung vorhanden!\r\n Bitte führen Sie zuerst eine Lokalisierung durch oder wählen Sie aus den angezeigten Optionen aus:";


            // Styles come from a pack URI into another assembly's resource dictionary, merged
            // after InitializeComponent has built the controls.
            Uri resourceLocater = new Uri("pack://application:,,,/OBMENO-WPF;component/Resources/Template_OBMENO-Pilot-PAD.xaml", UriKind.RelativeOrAbsolute);
            this.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = resourceLocater });



            ShowZone = false;
            // The XAML must preselect a zone item whose text is an integer, for example "32" gives
            // 32; otherwise this throws during construction.
            Zone = int.Parse((COMBO_Zone.SelectedItem as ComboBoxItem).Content.ToString());

            // Only the first character of the item's text is kept as the hemisphere.
            Hemisphere = (COMBO_NorthSouth.SelectedItem as ComboBoxItem).Content.ToString()[0];
            RB_WithoutZone.IsChecked = true;
            RB_WorkLocally.IsChecked = true;

            // This is set last, so that any zone selection event raised during setup does not stop
            // a later SetZone call.
            RespectZoneSelection = false;
        }


        /// <summary>
        /// Runs the single-argument constructor first, then either enables the transformation
        /// option or collapses its grid row to zero height.
        /// </summary>
        public FRM_NoLocalization(string title, bool activateTransdOption)
            : this(title)
        {
            if (activateTransdOption)
            {
                RB_Transdienst_GK.IsEnabled = true;
            }
            else
            {
                Row_Transdienst.Height = new GridLength(0);
                RB_Transdienst_GK.IsEnabled = false;
            }

        }


        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false, just as Cancel does.
        /// </summary>
        private void picOBMENO_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private void lbl_Kopf_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void IMG_Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            using (OBMENOMessageBoxen.ObmenoMessageBox dlg = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.Hinweis, OBMENOMessageBoxen.ButLayout.OK,
                "\r\nHier käme Aufruf Help-Text\r\n", new System.Drawing.Point(0, 0), new System.Drawing.Size(720, 560))) { dlg.ShowDialog(); };

        }
    
    
      
         
        

        /// <summary>
        /// Hidden keeps the height option's layout space; every other mode makes it visible again.
        /// </summary>
        private void RB_GoToLocalization_Checked(object sender, RoutedEventArgs e)
        {
            Border_CHB_DefineHeight.Visibility = Visibility.Hidden;
        }

        private void RB_UTM_Checked(object sender, RoutedEventArgs e)
        {
            Border_CHB_DefineHeight.Visibility = Visibility.Visible;
        }

        private void RB_WorkLocally_Checked(object sender, RoutedEventArgs e)
        {
            Border_CHB_DefineHeight.Visibility = Visibility.Visible;

        }

        private void RB_Transdienst_GK_Checked(object sender, RoutedEventArgs e)
        {

            Border_CHB_DefineHeight.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Both zone choices check RB_UTM, so picking either one implies UTM mode.
        /// </summary>
        private void RB_WithZone_Checked(object sender, RoutedEventArgs e)
        {
            ShowZone = true;
           
            RB_UTM.IsChecked = true;

        }

        private void RB_WithoutZone_Checked(object sender, RoutedEventArgs e)
        {
            ShowZone = false;
            RB_UTM.IsChecked = true;
        }

        private void CHB_DefineHeight_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void BUT_Ok_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked.Value assumes the checkbox is never left in the null (indeterminate)
            // state.
            WithHeight = CHB_DefineHeight.IsChecked.Value;

            // The checks run in sequence and a later match overwrites LocMode. If no button is
            // checked, LocMode keeps its prior value, which defaults to utmWithZone, the first
            // enum member.
            if (RB_UTM.IsChecked.Value)
                if (RB_WithZone.IsChecked.Value)
                    LocMode = eLocMode.utmWithZone;
                else
                    LocMode = eLocMode.utmWithoutZone;

            if (RB_WorkLocally.IsChecked.Value) LocMode = eLocMode.local;

            if (RB_Transdienst_GK.IsChecked.Value) LocMode = eLocMode.transGK;

            if (RB_GoToLocalization.IsChecked.Value) LocMode = eLocMode.localization;

            // Setting DialogResult on a window shown with ShowDialog also closes it.
            DialogResult = true;
        }

        private void BUT_Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void COMBO_Zone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection can become null, for example when SetZone finds no matching item.
            if (COMBO_Zone.SelectedItem != null)
                Zone = int.Parse((COMBO_Zone.SelectedItem as ComboBoxItem).Content.ToString());

            // This is also reached when SetZone changes the selection; SetZone resets the flag
            // afterwards.
            RespectZoneSelection = true;
        }

        private void COMBO_NorthSouth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(COMBO_NorthSouth.SelectedItem !=null)
                Hemisphere  = (COMBO_NorthSouth.SelectedItem as ComboBoxItem).Content.ToString()[0];
        }


        /// <summary>
        /// This applies the caller's zone only until the user has picked a zone.
        /// </summary>
        public void SetZone(int zone)
        {
            // Example: SetZone(33) before any user pick sets Zone to 33 and selects the "33" item.
            // The selection handler then sets the flag to true, and the reset below clears it
            // again.
            if (!RespectZoneSelection)
            {
                Zone = zone;
                // If no item's text matches, FirstOrDefault returns null and the selection is
                // cleared, but Zone still holds the passed value.
                COMBO_Zone.SelectedItem = COMBO_Zone.Items.Cast<ComboBoxItem>().FirstOrDefault(i => i.Content.ToString() == zone.ToString());
                // The selection made here is not the user's choice.
                RespectZoneSelection = false;
            }
        }

        
    }

    public enum eInstruction { None, SelectPoint, DriveToPoint, Measurement }
    /// <summary>
    /// A new eLocMode variable defaults to utmWithZone, because it has the value 0.
    /// </summary>
    public enum eLocMode { utmWithZone, utmWithoutZone, local, transGK, localization, none }

    public delegate void HeightInputFinished_delegate(bool MessungAktiv);
    public delegate void StartPointToSelect_delegate();
    public delegate void StopPointToSelect_delegate();
    public delegate void GetNewValue_delegate();
    public delegate void Instruction_delegate(eInstruction Instruktion);
    public delegate void DialogFinished_delegate(bool okay);
    

}
