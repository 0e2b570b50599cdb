/*
 * Shows an on-screen keyboard that OnLoad builds from properties set before showing: layout,
 * target TextBox, language, display and password flags. The static Eingabe sets these on a fresh
 * keyboard, shows it modally and disposes it; the derived keyboards only choose the layout.
 * Character keys append to the display box m_Anzeige, Umschalt relabels them, Löschen trims the
 * last character, and OK copies the display back into WelcheTextbox.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OBMENO_Sprache;

namespace OBMENOTastatur
{
    /// <summary>
    /// On-screen keyboard of the touch panels. It edits a copy of WelcheTextbox's text; "OK" writes it
    /// back and answers DialogResult.OK, "Abbruch" leaves the TextBox as it was. The key labels of
    /// "Umschalt", "Leer", "Löschen" and "Abbruch" are in the language of Laendercode.
    /// </summary>
    public class neueTastatur : Form
    {
        public enum TastaturLayout
        {
            AlphaNumKompakt,
            Komplett,
            Num
        }

        /// <summary>
        /// Keys are 64 px square and 4 px apart, so each character key moves x on by 68; the row
        /// "qwertzuiopü" ends at 4 + 11 × 68 = 752.
        /// </summary>
        private const int nTaste = 64;
        private const int nAbstand = 4;
        private TextBox m_Anzeige = new TextBox();
        /// <summary>
        /// Holds only the character keys, so Umschalt never relabels the special keys.
        /// </summary>
        private List<Button> m_Zeichentasten = new List<Button>();
        private FRM_Sprache m_Sprache = new FRM_Sprache();
        private bool m_bGross = false;

        public TextBox WelcheTextbox { get; set; }
        public string Laendercode { get; set; } = FRM_Sprache.Grundsprache;
        public bool MitTextAnzeige { get; set; }
        public bool Passwort { get; set; }
        public TastaturLayout WelchesLayout { get; set; }
        /// <summary>
        /// Adds the decimal point and the minus sign to the numeric layout.
        /// </summary>
        protected bool Dezimalzahl { get; set; }

        public neueTastatur()
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.BackColor = Color.Black;
            this.Font = new Font("Microsoft Sans Serif", 14.25F);
        }

        protected override void OnLoad(EventArgs e)
        {
            m_Sprache.DLLName = "OBMENO";
            m_Sprache.Code = Laendercode;
            List<string> Zeilen = new List<string>();
            if (WelchesLayout == TastaturLayout.Num)
                Zeilen.AddRange(new string[] { "789", "456", "123", Dezimalzahl ? "0.-" : "0" });
            else
            {
                Zeilen.AddRange(new string[] { "1234567890", "qwertzuiopü", "asdfghjklöä", "yxcvbnm,.-", "@:/_" });
                if (WelchesLayout == TastaturLayout.Komplett)
                    Zeilen.Add("!\"§$%&()=?+*#'<>;");
            }

            int nBreite = 0;
            int y = nAbstand;
            m_Anzeige.Name = "TXT_Anzeige";
            // The display box is always added but hidden without MitTextAnzeige, and then the key
            // rows start at the top margin instead of below it.
            m_Anzeige.Visible = MitTextAnzeige;
            m_Anzeige.UseSystemPasswordChar = Passwort;
            m_Anzeige.Text = WelcheTextbox == null ? string.Empty : WelcheTextbox.Text;
            m_Anzeige.Location = new Point(nAbstand, y);
            this.Controls.Add(m_Anzeige);
            if (MitTextAnzeige)
                y += m_Anzeige.Height + nAbstand;
            foreach (string Zeile in Zeilen)
            {
                int x = nAbstand;
                foreach (char Zeichen in Zeile)
                {
                    // Name keeps the lower-case character, which Umschalt uses to restore or
                    // upper-case the caption; a click appends the current caption.
                    m_Zeichentasten.Add(Taste(Zeichen.ToString(), Zeichen.ToString(), x, y, nTaste, Zeichentaste_Click));
                    x += nTaste + nAbstand;
                }
                // nBreite includes the trailing 4 px gap of the widest row, and that gap serves as
                // the right margin.
                nBreite = Math.Max(nBreite, x);
                y += nTaste + nAbstand;
            }
            int xSonder = nAbstand;
            if (WelchesLayout != TastaturLayout.Num)
            {
                Taste("BTN_Umschalt", m_Sprache.UebersetzeText("TAS_Umschalt", "Umschalt"), xSonder, y, 2 * nTaste, Umschalt_Click);
                // The assignment inside the argument moves xSonder past Umschalt before Leer is
                // placed, and Löschen then follows Leer.
                Taste("BTN_Leer", m_Sprache.UebersetzeText("TAS_Leer", "Leer"), xSonder += 2 * nTaste + nAbstand, y, 4 * nTaste, Leer_Click);
                xSonder += 4 * nTaste + nAbstand;
            }
            Taste("BTN_Loeschen", m_Sprache.UebersetzeText("TAS_Loeschen", "Löschen"), xSonder, y, 2 * nTaste, Loeschen_Click);
            y += nTaste + nAbstand;
            this.AcceptButton = Taste("BTN_OK", "OK", nAbstand, y, 2 * nTaste, OK_Click);
            // Abbruch has no click handler; its DialogResult.Cancel closes the dialog without
            // touching WelcheTextbox, and Esc does the same.
            this.CancelButton = Taste("BTN_Abbruch", m_Sprache.UebersetzeText("BTN_Abbruch", "Abbruch"), 2 * nTaste + 2 * nAbstand, y, 2 * nTaste, null);
            ((Button)this.CancelButton).DialogResult = DialogResult.Cancel;
            // OK and Abbruch need 4 + 128 + 4 + 128 + 4 = 268 px, which the numeric rows of 208 px
            // would not give.
            nBreite = Math.Max(nBreite, 4 * nTaste + 3 * nAbstand);
            m_Anzeige.Width = nBreite - 2 * nAbstand;
            this.ClientSize = new Size(nBreite, y + nTaste + nAbstand);
            base.OnLoad(e);
        }

        private Button Taste(string Name, string Text, int x, int y, int Breite, EventHandler Klick)
        {
            Button BTN = new Button();
            BTN.Name = Name;
            BTN.Text = Text;
            BTN.Bounds = new Rectangle(x, y, Breite, nTaste);
            BTN.BackColor = Color.WhiteSmoke;
            // Without this, the "&" on a key of the Komplett row would be read as a mnemonic
            // prefix and not shown.
            BTN.UseMnemonic = false;
            if (Klick != null)
                BTN.Click += Klick;
            this.Controls.Add(BTN);
            return BTN;
        }

        private void Zeichentaste_Click(object sender, EventArgs e)
        {
            // AppendText adds at the end of the display, wherever the caret stands.
            m_Anzeige.AppendText(((Button)sender).Text);
        }

        private void Umschalt_Click(object sender, EventArgs e)
        {
            // ToUpper follows the current culture and turns ü, ö and ä into Ü, Ö and Ä; digits and
            // signs stay as they are.
            m_bGross = !m_bGross;
            foreach (Button BTN in m_Zeichentasten)
                BTN.Text = m_bGross ? BTN.Name.ToUpper() : BTN.Name;
        }

        private void Leer_Click(object sender, EventArgs e)
        {
            m_Anzeige.AppendText(" ");
        }

        private void Loeschen_Click(object sender, EventArgs e)
        {
            if (m_Anzeige.Text.Length > 0)
                m_Anzeige.Text = m_Anzeige.Text.Substring(0, m_Anzeige.Text.Length - 1);
        }

        private void OK_Click(object sender, EventArgs e)
        {
            if (WelcheTextbox != null)
                WelcheTextbox.Text = m_Anzeige.Text;
            // The OK button has no DialogResult of its own, so setting the form's DialogResult
            // here closes the modal dialog after the text is written back.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shows the keyboard modally for the TextBox and disposes it.
        /// </summary>
        protected static void Eingabe(neueTastatur Tastatur, TextBox Textfeld, string Code)
        {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // releases it and its keys.
            using (Tastatur)
            {
                Tastatur.WelcheTextbox = Textfeld;
                Tastatur.Laendercode = Code;
                // The display is always shown here, whatever the derived constructor set.
                Tastatur.MitTextAnzeige = true;
                Tastatur.ShowDialog();
            }
        }
    }
}
