/*
 * Edits a private copy of the layer groups and writes it to the group file only on OK. The group
 * list drives the checked list: selecting a group loads its layers as checks, and each check or
 * uncheck moves a layer between groups, so every layer stays in at most one. m_Laden separates
 * these programmatic check changes from user clicks. m_Geaendert records any change, so OK knows
 * whether to write and whether to return Retry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZendeTra
{
    /// <summary>
    /// Layer-Gruppen bearbeiten: links die Gruppen, rechts die angezeigten Layer
    /// (Maincontroller.Daten.ListeLayer); angehakt sind die der gewählten Gruppe, ein Layer gehört
    /// höchstens zu einer. OK schreibt die Gruppendatei ins Planverzeichnis und gibt Retry zurück,
    /// wenn sich die Gruppen geändert haben (sonst OK); Abbruch gibt Cancel.
    /// </summary>
    public class FRM_LayerGruppen : Form
    {
        /// <summary>
        /// Working copy of the groups; this dialog changes only this copy, never the groups held in
        /// Maincontroller.Daten.
        /// </summary>
        LayerCombi m_Gruppen = new LayerCombi();
        /// <summary>
        /// Set by adding, deleting or re-checking; on OK it decides both whether the file is
        /// written and whether Retry or OK is returned.
        /// </summary>
        bool m_Geaendert = false;
        /// <summary>
        /// True while LST_Gruppen_SelectedIndexChanged sets the checks, so CLB_Layer_ItemCheck
        /// ignores those calls.
        /// </summary>
        bool m_Laden = false;
        ListBox LST_Gruppen = new ListBox();
        CheckedListBox CLB_Layer = new CheckedListBox();
        TextBox TXT_Gruppe = new TextBox();

        public FRM_LayerGruppen()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            BackColor = Color.FromArgb(235, 235, 236);
            Font = new Font("Microsoft Sans Serif", 14.25F);
            ClientSize = new Size(640, 470);

            // eine Kopie der gelesenen Gruppen bearbeiten
            foreach (KeyValuePair<string, einEintrag> Gruppe in Maincontroller.Daten.LayerCombiListe)
            {
                // New lists, so the edits below never reach the lists held by LayerCombiListe, and
                // Abbruch leaves them as they were.
                m_Gruppen.Add(Gruppe.Key, new einEintrag { LayerListe = new List<string>(Gruppe.Value.LayerListe) });
                LST_Gruppen.Items.Add(Gruppe.Key);
            }
            LST_Gruppen.Name = "LST_Gruppen";
            LST_Gruppen.Location = new Point(10, 10);
            LST_Gruppen.Size = new Size(300, 330);
            LST_Gruppen.SelectedIndexChanged += LST_Gruppen_SelectedIndexChanged;

            CLB_Layer.Name = "CLB_Layer";
            CLB_Layer.Location = new Point(330, 10);
            CLB_Layer.Size = new Size(300, 390);
            CLB_Layer.CheckOnClick = true;
            // Layers are shown alphabetically; the check at index i belongs to the name at
            // Items[i].
            List<string> LayerNamen = Maincontroller.Daten.ListeLayer.Keys.ToList();
            LayerNamen.Sort();
            foreach (string LayerName in LayerNamen)
                CLB_Layer.Items.Add(LayerName);
            CLB_Layer.ItemCheck += CLB_Layer_ItemCheck;

            TXT_Gruppe.Name = "TXT_Gruppe";
            TXT_Gruppe.Location = new Point(10, 350);
            TXT_Gruppe.Size = new Size(190, 29);
            TXT_Gruppe.Click += TXT_Gruppe_Click;

            // Abbruch only sets DialogResult to Cancel, which closes the modal form without
            // writing anything.
            Controls.AddRange(new Control[] { LST_Gruppen, CLB_Layer, TXT_Gruppe,
                Knopf("BTN_Gruppe_Neu", "Neu", new Point(210, 345), BTN_Gruppe_Neu_Click),
                Knopf("BTN_Gruppe_Loeschen", "Löschen", new Point(10, 405), BTN_Gruppe_Loeschen_Click),
                Knopf("BTN_Abbruch", "Abbruch", new Point(330, 405), (s, e) => DialogResult = DialogResult.Cancel),
                Knopf("BTN_OK", "OK", new Point(530, 405), BTN_OK_Click) });
        }

        private Button Knopf(string Name, string Text, Point Ort, EventHandler Klick)
        {
            Button BTN = new Button();
            BTN.Name = Name;
            BTN.Text = Text;
            BTN.Location = Ort;
            BTN.Size = new Size(100, 55);
            BTN.BackColor = Color.WhiteSmoke;
            BTN.Click += Klick;
            return BTN;
        }

        private void TXT_Gruppe_Click(object sender, EventArgs e)
        {
            // When IstEinPC is false, the name is entered through
            // OBMENOTastatur.TastaturKomplett.Eingabe with the country code from
            // Laendereinstellung.
            if (!Maincontroller.Daten.IstEinPC)
            {
                OBMENOTastatur.TastaturKomplett.Eingabe(TXT_Gruppe, Maincontroller.Daten.Laendereinstellung.Code);
            }
        }

        private void BTN_Gruppe_Neu_Click(object sender, EventArgs e)
        {
            string Name = TXT_Gruppe.Text.Trim();
            // ein Gruppenname darf kein Layername sein, die Zeilen tragen beide als Namen
            if (Name.Length == 0 || m_Gruppen.ContainsKey(Name) || Maincontroller.Daten.ListeLayer.ContainsKey(Name))
            {
                // An empty, existing or layer-named entry is ignored silently, and the text stays
                // in the box.
                return;
            }
            m_Gruppen.Add(Name, new einEintrag());
            // Items.Add returns the new index; selecting it runs LST_Gruppen_SelectedIndexChanged,
            // which clears every check because the new group is empty.
            LST_Gruppen.SelectedIndex = LST_Gruppen.Items.Add(Name);
            TXT_Gruppe.Text = "";
            m_Geaendert = true;
        }

        private void BTN_Gruppe_Loeschen_Click(object sender, EventArgs e)
        {
            if (LST_Gruppen.SelectedIndex >= 0)
            {
                // The dictionary entry is removed first, while SelectedItem still names the group.
                m_Gruppen.Remove((string)LST_Gruppen.SelectedItem);
                LST_Gruppen.Items.RemoveAt(LST_Gruppen.SelectedIndex);
                // Called directly so the checks are reloaded for whatever selection remains; if
                // nothing is selected, every layer is unchecked.
                LST_Gruppen_SelectedIndexChanged(null, EventArgs.Empty);
                m_Geaendert = true;
            }
        }

        private void LST_Gruppen_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_Laden = true;
            for (int i = 0; i < CLB_Layer.Items.Count; i++)
            {
                // An item is checked exactly when a group is selected and its list contains the
                // layer. SetItemChecked raises ItemCheck, which is why m_Laden is set around this
                // loop.
                CLB_Layer.SetItemChecked(i, LST_Gruppen.SelectedIndex >= 0 &&
                    m_Gruppen[(string)LST_Gruppen.SelectedItem].LayerListe.Contains((string)CLB_Layer.Items[i]));
            }
            m_Laden = false;
        }

        private void CLB_Layer_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Programmatic changes, and clicks while no group is selected, change nothing.
            if (m_Laden || LST_Gruppen.SelectedIndex < 0)
            {
                return;
            }
            string LayerName = (string)CLB_Layer.Items[e.Index];
            // aus jeder Gruppe nehmen, in der gewählten neu eintragen
            foreach (einEintrag Gruppe in m_Gruppen.Values)
            {
                // Removing the layer from every group keeps it in at most one. For example, layer
                // A in group G1, checked while G2 is selected, leaves G1 and joins G2.
                Gruppe.LayerListe.Remove(LayerName);
            }
            // ItemCheck fires before the check changes, so NewValue is the state being set;
            // unchecking leaves the layer in no group.
            if (e.NewValue == CheckState.Checked)
            {
                m_Gruppen[(string)LST_Gruppen.SelectedItem].LayerListe.Add(LayerName);
            }
            m_Geaendert = true;
        }

        private void BTN_OK_Click(object sender, EventArgs e)
        {
            if (m_Geaendert)
            {
                // The path is PlanVerzeichniss combined with GruppenDatei, which defaults to
                // LayerGruppen.xml.
                obmeno.Util.Cl_XmlSerDeser<LayerCombi>.SerializeXmlFile(Path.Combine(Maincontroller.Daten.PlanVerzeichniss, Maincontroller.Daten.GruppenDatei), m_Gruppen);
            }
            // Retry tells the caller that the groups changed; an unchanged dialog returns OK and
            // writes nothing.
            DialogResult = m_Geaendert ? DialogResult.Retry : DialogResult.OK;
        }
    }
}
