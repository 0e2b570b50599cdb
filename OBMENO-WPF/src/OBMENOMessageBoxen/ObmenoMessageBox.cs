/*
 * Builds a modal WinForms message box from a title kind, a button layout and a text. Every
 * constructor ends in the last one. It sets up the language object, then the form, then lets
 * ButtonAnlegen create each button in the bottom panel and pick the Enter and Esc buttons. The
 * caller shows the form and reads the DialogResult of the button that was pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OBMENO_Sprache;

namespace OBMENOMessageBoxen
{
    /// <summary>
    /// Title of the box. Names that mean the same title share a value.
    /// </summary>
    public enum MsgTitle
    {
        Info,
        Information = Info,
        Hinweis,
        Notice = Hinweis,
        Frage,
        Warning,
        OBMENOWarnung,
        Error,
        X_CAD
    }

    /// <summary>
    /// Buttons of the box. Names that mean the same buttons share a value.
    /// </summary>
    public enum ButLayout
    {
        OK,
        /// <summary>
        /// The aliases of OK reach the switch's default branch, which adds the single OK button.
        /// </summary>
        Ok = OK,
        OKButton = OK,
        btl_Klicken = OK,
        OKCancel,
        btl_OKAbbrechen = OKCancel,
        YesNo,
        YesNoButton = YesNo,
        tYN = YesNo,
        /// <summary>
        /// btl_NeinJa has its own value. It adds Ja before Nein, so in the right-to-left panel Ja
        /// sits at the right edge, the reverse of YesNo.
        /// </summary>
        btl_NeinJa,
        OkRetryCancel,
        RetryCancel
    }

    /// <summary>
    /// Modal message box of the OBMENO programs. "Ja" answers DialogResult.OK, "Nein" No, "Abbrechen"
    /// Cancel and "Wiederholen" Retry. A position of (0, 0) centres the box, a size of (0, 0) gives the
    /// standard size. Title and buttons are in the language of the code (texts of "Sprache_OBMENO.txt").
    /// </summary>
    public class ObmenoMessageBox : Form
    {
        private static readonly Size StandardGroesse = new Size(720, 400);
        private FlowLayoutPanel PNL_Buttons = new FlowLayoutPanel();
        private FRM_Sprache m_Sprache = new FRM_Sprache();

        /// <summary>
        /// This constructor always gives the standard size, because it passes Size.Empty.
        /// </summary>
        public ObmenoMessageBox(MsgTitle Titel, ButLayout Layout, string Meldung, int X, int Y, string LaenderCode)
            : this(Titel, Layout, Meldung, new Point(X, Y), Size.Empty, LaenderCode)
        {
        }

        public ObmenoMessageBox(MsgTitle Titel, ButLayout Layout, string Meldung, Point Position, Size Groesse)
            : this(Titel, Layout, Meldung, Position, Groesse, FRM_Sprache.Grundsprache)
        {
        }

        public ObmenoMessageBox(MsgTitle Titel, ButLayout Layout, string Meldung, Point Position, Size Groesse, string LaenderCode)
        {
            // Both settings must come before TitelText and ButtonAnlegen, which look up their
            // texts through m_Sprache.
            m_Sprache.DLLName = "OBMENO";
            m_Sprache.Code = LaenderCode;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.BackColor = Color.White;
            // ClientSize is the area inside the border, so the window itself is somewhat larger
            // than 720 × 400.
            this.ClientSize = Groesse.IsEmpty ? StandardGroesse : Groesse;
            this.StartPosition = Position.IsEmpty ? FormStartPosition.CenterScreen : FormStartPosition.Manual;
            // With CenterScreen the form places itself when shown, so this Location only counts
            // for the manual position.
            this.Location = Position;
            this.Text = TitelText(Titel);

            Label LBL_Text = new Label();
            LBL_Text.Name = "LBL_Text";
            LBL_Text.Dock = DockStyle.Fill;
            LBL_Text.TextAlign = ContentAlignment.MiddleCenter;
            LBL_Text.Font = new Font("Microsoft Sans Serif", 14.25F);
            LBL_Text.Text = Meldung;

            PNL_Buttons.Dock = DockStyle.Bottom;
            // The first button added lands at the right edge: for OKCancel, Abbrechen is rightmost
            // and OK stands to its left.
            PNL_Buttons.FlowDirection = FlowDirection.RightToLeft;
            PNL_Buttons.Height = 80;
            PNL_Buttons.Padding = new Padding(10);
            switch (Layout)
            {
                case ButLayout.OKCancel:
                    ButtonAnlegen("BTN_Abbrechen", "Abbrechen", DialogResult.Cancel);
                    ButtonAnlegen("BTN_OK", "OK", DialogResult.OK);
                    break;
                case ButLayout.YesNo:
                    ButtonAnlegen("BTN_Nein", "Nein", DialogResult.No);
                    ButtonAnlegen("BTN_Ja", "Ja", DialogResult.OK);
                    break;
                case ButLayout.btl_NeinJa:
                    ButtonAnlegen("BTN_Ja", "Ja", DialogResult.OK);
                    ButtonAnlegen("BTN_Nein", "Nein", DialogResult.No);
                    break;
                case ButLayout.OkRetryCancel:
                    ButtonAnlegen("BTN_Abbrechen", "Abbrechen", DialogResult.Cancel);
                    // Wiederholen is added before OK and is neither Cancel nor No, so
                    // ButtonAnlegen makes it the AcceptButton, and Enter answers Retry in this
                    // layout.
                    ButtonAnlegen("BTN_Wiederholen", "Wiederholen", DialogResult.Retry);
                    ButtonAnlegen("BTN_OK", "OK", DialogResult.OK);
                    break;
                case ButLayout.RetryCancel:
                    ButtonAnlegen("BTN_Abbrechen", "Abbrechen", DialogResult.Cancel);
                    ButtonAnlegen("BTN_Wiederholen", "Wiederholen", DialogResult.Retry);
                    break;
                default:
                    ButtonAnlegen("BTN_OK", "OK", DialogResult.OK);
                    break;
            }
            // Docking is applied in reverse z-order, so the panel added last is docked to the
            // bottom first and the label's Fill takes only the space left above it.
            this.Controls.Add(LBL_Text);
            this.Controls.Add(PNL_Buttons);
        }

        private string TitelText(MsgTitle Titel)
        {
            switch (Titel)
            {
                case MsgTitle.Hinweis: return m_Sprache.UebersetzeText("MSG_Hinweis", "Hinweis");
                case MsgTitle.Frage: return m_Sprache.UebersetzeText("MSG_Frage", "Frage");
                case MsgTitle.Warning: return m_Sprache.UebersetzeText("MSG_Warnung", "Warnung");
                case MsgTitle.OBMENOWarnung: return m_Sprache.UebersetzeText("MSG_OBMENOWarnung", "OBMENO Warnung");
                case MsgTitle.Error: return m_Sprache.UebersetzeText("MSG_Fehler", "Fehler");
                case MsgTitle.X_CAD: return "X-CAD";
                default: return m_Sprache.UebersetzeText("MSG_Info", "Info");
            }
        }

        private void ButtonAnlegen(string ButtonName, string Meldung, DialogResult Ergebnis)
        {
            Button BTN = new Button();
            BTN.Name = ButtonName;
            // The button's name is also the key looked up in the language texts, and Meldung is
            // passed with it as the German text.
            BTN.Text = m_Sprache.UebersetzeText(ButtonName, Meldung);
            BTN.Size = new Size(190, 55);
            BTN.Font = new Font("Microsoft Sans Serif", 14.25F);
            BTN.BackColor = Color.WhiteSmoke;
            // A button with a DialogResult closes the modal form with that result when it is
            // clicked.
            BTN.DialogResult = Ergebnis;
            PNL_Buttons.Controls.Add(BTN);
            // Each Cancel or No button replaces the previous CancelButton, which Esc triggers;
            // only the first other button becomes the AcceptButton, which Enter triggers.
            if (Ergebnis == DialogResult.Cancel || Ergebnis == DialogResult.No)
                this.CancelButton = BTN;
            else if (this.AcceptButton == null)
                this.AcceptButton = BTN;
        }
    }
}
