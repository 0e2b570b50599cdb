/*
 * Dialog that builds its controls in code from the document: nine palette buttons, the document's
 * line types and every VdConstLineWeight value. Each pick updates the UC_Linie preview through
 * VorschauAktualisieren, which reads the colour, line type and weight back from the public
 * properties. Those properties map list indices to document objects, and their setters let values
 * be preselected the same way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdObjects;

namespace ZendeTra
{
    /// <summary>
    /// Wahl von Farbe (die Palettenfarben 1 bis 9), Linientyp (die Linientypen des Dokuments) und
    /// Linienstärke eines Layers. OK übernimmt die Wahl in AktuelleFarbe, AktuellerLinienTyp und
    /// AktuelleLinienStaerke, Abbruch lässt sie.
    /// </summary>
    public class LinieFarbe : Form
    {
        /// <summary>
        /// Source of the palette colours and line types; the line-type getter looks names up here.
        /// </summary>
        vdDocument m_Dokument;
        /// <summary>
        /// Stays black until a palette button or the AktuelleFarbe setter replaces it.
        /// </summary>
        vdColor m_Farbe = new vdColor(Color.Black);
        FlowLayoutPanel PNL_Farben = new FlowLayoutPanel();
        ListBox LST_LinienTyp = new ListBox();
        ListBox LST_LinienStaerke = new ListBox();
        /// <summary>
        /// Holds every enum value; once sorted, index i here matches item i of LST_LinienStaerke.
        /// </summary>
        VdConstLineWeight[] m_Staerken = (VdConstLineWeight[])Enum.GetValues(typeof(VdConstLineWeight));
        UC_Linie UC_Vorschau;

        /// <param name="FarbeZuerst">die Farbe wurde angeklickt (sonst die Linie): die Farbwahl hat den Fokus</param>
        public LinieFarbe(vdDocument Dokument, bool FarbeZuerst)
        {
            m_Dokument = Dokument;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            BackColor = Color.FromArgb(235, 235, 236);
            Font = new Font("Microsoft Sans Serif", 14.25F);
            ClientSize = new Size(620, 420);

            PNL_Farben.Location = new Point(10, 10);
            PNL_Farben.Size = new Size(600, 60);
            for (int i = 1; i <= 9; i++)
            {
                Button BTN_Farbe = new Button();
                BTN_Farbe.Name = "BTN_Farbe_" + i;
                BTN_Farbe.Size = new Size(56, 50);
                BTN_Farbe.FlatStyle = FlatStyle.Flat;
                // Palette index i, also kept in Tag so that BTN_Farbe_Click fetches the same
                // entry.
                BTN_Farbe.BackColor = Dokument.Palette[i].SystemColor;
                BTN_Farbe.Tag = i;
                BTN_Farbe.Click += BTN_Farbe_Click;
                PNL_Farben.Controls.Add(BTN_Farbe);
            }

            LST_LinienTyp.Name = "LST_LinienTyp";
            LST_LinienTyp.Location = new Point(10, 80);
            LST_LinienTyp.Size = new Size(290, 200);
            // Only names are listed; AktuellerLinienTyp turns the selected name back into a
            // vdLineType.
            foreach (vdLineType LinienTyp in Dokument.LineTypes)
                LST_LinienTyp.Items.Add(LinienTyp.Name);
            LST_LinienTyp.SelectedIndexChanged += (s, e) => VorschauAktualisieren();

            LST_LinienStaerke.Name = "LST_LinienStaerke";
            LST_LinienStaerke.Location = new Point(320, 80);
            LST_LinienStaerke.Size = new Size(290, 200);
            // Sorts by numeric value, so negative values come first. It must run before the list
            // is filled, or the indices would not line up.
            Array.Sort(m_Staerken);
            foreach (VdConstLineWeight Staerke in m_Staerken)
                LST_LinienStaerke.Items.Add((int)Staerke < 0 ? "BYLAYER" : ((int)Staerke / 100.0).ToString("0.00") + " mm");
            LST_LinienStaerke.SelectedIndexChanged += (s, e) => VorschauAktualisieren();

            // The preview starts solid, black and one pixel wide until the first selection or
            // colour.
            UC_Vorschau = new UC_Linie(null, VdConstLineWeight.LW_0);
            UC_Vorschau.Location = new Point(10, 290);

            Controls.AddRange(new Control[] { PNL_Farben, LST_LinienTyp, LST_LinienStaerke, UC_Vorschau });
            // CancelButton and AcceptButton let Escape and Enter close the dialog with that
            // button's DialogResult.
            CancelButton = Knopf("BTN_Abbruch", "Abbruch", 10, DialogResult.Cancel);
            AcceptButton = Knopf("BTN_OK", "OK", 470, DialogResult.OK);
            ActiveControl = FarbeZuerst ? (Control)PNL_Farben : LST_LinienTyp;
        }

        private Button Knopf(string Name, string Text, int x, DialogResult Ergebnis)
        {
            Button BTN = new Button();
            BTN.Name = Name;
            BTN.Text = Text;
            BTN.Size = new Size(140, 55);
            BTN.Location = new Point(x, 355);
            BTN.DialogResult = Ergebnis;
            // Knopf adds the button itself; its DialogResult makes a click close the modal form
            // with that result.
            Controls.Add(BTN);
            return BTN;
        }

        public vdColor AktuelleFarbe
        {
            get { return m_Farbe; }
            set
            {
                // Stored as a new vdColor built from value, then the preview is redrawn.
                m_Farbe = new vdColor(value);
                VorschauAktualisieren();
            }
        }

        /// <summary>
        /// der gewählte Linientyp des Dokuments; null, solange keiner gewählt ist
        /// </summary>
        public vdLineType AktuellerLinienTyp
        {
            // With no selection the result is null; otherwise the name is resolved through
            // LineTypes.FindName.
            get { return LST_LinienTyp.SelectedIndex < 0 ? null : m_Dokument.LineTypes.FindName((string)LST_LinienTyp.SelectedItem); }
            // A null or unlisted line type gives index -1, which clears the selection.
            set { LST_LinienTyp.SelectedIndex = value == null ? -1 : LST_LinienTyp.Items.IndexOf(value.Name); }
        }

        public VdConstLineWeight AktuelleLinienStaerke
        {
            // Without a selection the result is LW_BYLAYER.
            get { return LST_LinienStaerke.SelectedIndex < 0 ? VdConstLineWeight.LW_BYLAYER : m_Staerken[LST_LinienStaerke.SelectedIndex]; }
            // Array.IndexOf gives -1 for a value not in m_Staerken, which clears the selection.
            set { LST_LinienStaerke.SelectedIndex = Array.IndexOf(m_Staerken, value); }
        }

        /// <summary>
        /// die Linienstärke in mm (0 für BYLAYER)
        /// </summary>
        public double LinieStaerkeMM
        {
            // Negative weights clamp to 0; for example, a weight of 50 gives 0.5.
            get { return Math.Max(0, (int)AktuelleLinienStaerke) / 100.0; }
        }

        private void BTN_Farbe_Click(object sender, EventArgs e)
        {
            // Tag holds the palette index set in the constructor.
            AktuelleFarbe = m_Dokument.Palette[(int)((Button)sender).Tag];
        }

        private void VorschauAktualisieren()
        {
            // Runs on every list change and every colour change, so the preview shows the current
            // three values.
            UC_Vorschau.Aktualisieren(AktuellerLinienTyp, AktuelleLinienStaerke, m_Farbe);
        }
    }
}
