/*
 * Shows the bytes received on a Connection as ASCII text in an expert view that the user can
 * pause. The Expert and User buttons show or hide Scroll_Viewer. Its visibility change then
 * subscribes or unsubscribes the receive handler, so data is only collected while the expert view
 * is shown. The handler runs the text update on the UI dispatcher. It keeps only the most recent
 * characters and drops incoming data while the Freeze button is selected.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using obmeno.COM_TCP;
using obmeno.WPF.OBMENO_Button;
using System.Windows.Forms;
using System.Windows.Threading;


namespace obmeno.Receiver.UserControls
{
    /// <summary>
    /// Interaction logic for DataMonitor.xaml
    /// </summary>
    public partial class DataMonitor : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shared receive source passed in by the host; this control only adds and removes its
        /// handler on it.
        /// </summary>
        Connection m_clConnection = null;
        ASCIIEncoding m_clEncoding = new System.Text.ASCIIEncoding();

        public DataMonitor(obmeno.COM_TCP.Connection clConnection)
        {
            InitializeComponent();
            m_clConnection = clConnection;
        }

        /// <summary>
        /// Hiding the whole control also detaches the handler, because Scroll_Viewer's own
        /// visibility event may not cover this case.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {            
            }
            else
            {
                if (txt_DataIn.Visibility == Visibility.Visible)
                    m_clConnection.OnReceiving -= Event_m_clConnection_OnReceiving;
            }
        }

        private void btn_Expert_Click(object sender, RoutedEventArgs e)
        {
            Scroll_Viewer.Visibility = Visibility.Visible;

            btn_Expert.Visibility = Visibility.Hidden;
            btn_User.Visibility = Visibility.Visible;
            // Freeze is shown only together with User, that is, only in expert mode.
            btn_Freeze.Visibility = btn_User.Visibility;
            // Each mode switch starts unfrozen, so new data flows as soon as the view opens.
            obmenoButtonExtension.SetIsSelected(btn_Freeze, false);
        }

        private void btn_User_Click(object sender, RoutedEventArgs e)
        {
            Scroll_Viewer.Visibility = Visibility.Hidden;

            btn_Expert.Visibility = Visibility.Visible;
            btn_User.Visibility = Visibility.Hidden;
            btn_Freeze.Visibility = btn_User.Visibility;
            obmenoButtonExtension.SetIsSelected(btn_Freeze, false);
        }

        private void Event_m_clConnection_OnReceiving(object sender, DataStreamEventArgs e)
        {
            // Invoke is synchronous, so the receiving thread waits until the text is updated.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new MethodInvoker(delegate()
                {
                    
                    // While frozen, received bytes are discarded rather than buffered, so the data
                    // that arrives during a pause is lost.
                    if (!obmenoButtonExtension.GetIsSelected(btn_Freeze))
                    {
                        txt_DataIn.Text = txt_DataIn.Text + m_clEncoding.GetString(e.Response);

                        int iMaxCount = 10000;

                        if (txt_DataIn.Text.Length > iMaxCount)
                        {
                            // Trims from the front to keep the newest text; for example, 10250
                            // characters gives iDiff 250, leaving the last 10000.
                            int iDiff = txt_DataIn.Text.Length - iMaxCount;
                            txt_DataIn.Text = txt_DataIn.Text.Substring(iDiff);
                        }

                        Scroll_Viewer.ScrollToEnd();
                    }
                }));
        }

        private void Scroll_Viewer_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Each show or hide starts from an empty log.
            txt_DataIn.Text = string.Empty;

            if ((bool)e.NewValue)
            {
                m_clConnection.OnReceiving += Event_m_clConnection_OnReceiving;
            }
            else
            {
                m_clConnection.OnReceiving -= Event_m_clConnection_OnReceiving;
            }
        }

        private void btn_Freeze_Click(object sender, RoutedEventArgs e)
        {
            if (obmenoButtonExtension.GetIsSelected(btn_Freeze))
            {
                obmenoButtonExtension.SetIsSelected(btn_Freeze, false);
            }
            else
            {
                // Marks in the log the point where the display was paused; unfreezing adds no
                // marker.
                txt_DataIn.Text = txt_DataIn.Text + "\r\n\r\nSTOP\r\n\r\n";
                obmenoButtonExtension.SetIsSelected(btn_Freeze, true);
            }            
        }
    }
}
