/*
 * Shows the layers of the current VectorDraw document, which is held in the shared
 * Maincontroller.Daten, as a scrolling list with one row per layer or group. Each row can carry
 * buttons to make the layer active, to toggle Frozen (visibility) and Lock, to change colour and
 * line, and to delete it. AnzeigeAufbauen rebuilds the whole list, and for each row PanelAufbauen
 * adds a panel and registers its buttons in dictionaries keyed by layer or group name. The click
 * handlers change the vdLayer objects directly and redraw the document. The order is fixed: the
 * constructor, then Load, which works out the columns and the width, then Shown, which builds the
 * list and takes the Frozen/Lock snapshot that Abbruch restores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using ZendeTra;
using VectorDraw.Professional.vdCollections;
using OBMENO_Controls;

namespace ZendeTra
{
    public partial class Layer : Form
    {

        #region Member

        // Namen aller anzuzeigenden Layer und den jeweiligen Layer als Object
        Dictionary<string, vdLayer> ListeLayer = new Dictionary<string, vdLayer>();

        // Merken wie im Original
        Dictionary<string, bool> FrozenOriginal = new Dictionary<string, bool>();
        /// <summary>
        /// Both snapshots are filled only once, in Layer_Shown, keyed by layer name.
        /// BTN_Abbruch_Click reads them, so layers that join the list later have no entry and are
        /// left as they are on cancel.
        /// </summary>
        Dictionary<string, bool> LockOriginal = new Dictionary<string, bool>();
        // und alle Buttons/Controls ...

        Dictionary<string, CustomButton> ButtonsAktiv = new Dictionary<string, CustomButton>();    //alle wichtigen Formular-Elemente
        /// <summary>
        /// The three button dictionaries are cleared and refilled on every rebuild. ButtonsAktiv
        /// holds only layer rows, ButtonsSichtbar also holds group rows under the group name, and
        /// ButtonsGesperrt holds only non-group rows, so lookups by name must check ContainsKey
        /// first.
        /// </summary>
        Dictionary<string, CustomButton> ButtonsSichtbar = new Dictionary<string, CustomButton>(); //unter einem Namen abspeichern
        Dictionary<string, CustomButton> ButtonsGesperrt = new Dictionary<string, CustomButton>();  //für schnellen Zugriff

        /// <summary>
        /// Member aller Layer der nicht angezeigt werden sollen
        /// </summary>
        private List<string> m_LayerUnsichtbar = new List<string>();

        /// <summary>
        /// Member aller Layer aus der DXF Datei die noch nicht in VD angekommen sind
        /// </summary>
        obmeno.Plan.CL_gV_LayerSettings m_gespeicherteLayer = null;

        /// <summary>
        /// Set by MouseDown on the header label and cleared by MouseUp. While it is true, MouseMove
        /// moves the form.
        /// </summary>
        bool FensterBewegen = false;      //verschieben Formular ?
        /// <summary>
        /// True while the new-layer panel is open. Linie_Farbe_Click uses it to choose between
        /// editing the new layer and editing a listed one, and AnzeigeAufbauen and
        /// BTN_Name_Abbruch_Click reset it.
        /// </summary>
        bool AnlegenLayer = false;        //neuer Layer ?

        /// <summary>
        /// Schraffuren im Dokument sichtbar
        /// </summary>
        private bool m_SchraffurAn = true;

        /// <summary>
        /// Holds either the unregistered layer being created or, outside new-layer mode, the listed
        /// layer whose colour and line are being edited. Linie_Farbe_Click, FarbeLinieAendern and
        /// LinieAnzeigen all work on this one reference.
        /// </summary>
        private vdLayer neuerLayer;
        /// <summary>
        /// Cursor position inside the header label at the moment of MouseDown. It is subtracted
        /// from the screen mouse position so that the form keeps the same grip point while dragged.
        /// </summary>
        private Point MausPosition;
        /// <summary>
        /// Set through the AktiverLayer property or saved during the delete flow. It is restored as
        /// the document's active layer after the delete question, and AnzeigeAufbauen marks its row
        /// at the end of every rebuild.
        /// </summary>
        private vdLayer m_AktiverLayer;
        private vdLayer m_ausgewaehlterLayer;

        /// <summary>
        /// Group names that already got a header row in the current rebuild, so that each group
        /// appears only once. BTN_Sichtbar_Click also uses it to tell a group row from a layer row.
        /// </summary>
        List<string> LayerLabel = new List<string>();    // Namen der angezeigten Gruppen
        /// <summary>
        /// Read by PanelAufbauen for the row it is building. AnzeigeAufbauen sets it to true only
        /// around the call that builds a group header.
        /// </summary>
        bool IstGruppe = false;
        string LayerNameWork = "";
        /// <summary>
        /// Name of the one expanded group. Empty means that every group is collapsed and only the
        /// header rows are shown.
        /// </summary>
        string GruppePlus = "";                           // die geöffnete Gruppe
        /// <summary>
        /// Y position of the next row inside PNL_Controls. It starts at 0 on each rebuild and grows
        /// by StandardHoehe + 10 = 60 per row.
        /// </summary>
        int PanelZeile = 0;
        /// <summary>
        /// Name of the selected row. When empty, the next rebuild selects the first name in sorted
        /// order.
        /// </summary>
        string LayerAuswahl = "";
        /// <summary>
        /// X position where the name column started in the last built row. BTN_neuer_Layer_Click
        /// places the new-layer panel there.
        /// </summary>
        int SpalteName = 0;
        /// <summary>
        /// Full row width in pixels. Load computes it from the enabled columns, and PanelAufbauen
        /// uses it as each row panel's width.
        /// </summary>
        int MaxBreite = 0;
        /// <summary>
        /// The row textbox that is currently open for inline renaming on a PC. TXT_Name_Click
        /// closes it again when another row is picked.
        /// </summary>
        TextBox TextboxEingabe = null;
        /// <summary>
        /// Reset to 370 at the start of each row and cut by 60 for group headers and group members,
        /// so that their indented names end at the same right edge.
        /// </summary>
        int SpalteNameBreite = 370;
        int StandardHoehe = 50;
        UC_Linie neueLinieUC = null;
        bool FullSize = false;
        Size AktuelleGroesse = new Size(0, 0);
        /// <summary>
        /// Saved layer states whose names are not layers of the document. Their rows get empty
        /// active and colour/line cells, and their existence restricts renaming and hides the
        /// colour/line part of the new-layer panel.
        /// </summary>
        Dictionary<string, LayerSicher> DictGespeicherteLayer = new Dictionary<string, LayerSicher>();
        /// <summary>
        /// The colour and line cells of a row react to clicks only when this is true.
        /// </summary>
        bool m_ausCAD = false;

        #endregion


        #region Public Property

        #region Properties für die Darstellung der Layer
        /// <summary>
        /// The column flags are read by Load to compute the width and by PanelAufbauen to decide
        /// which cells each row gets. They must be set before the form is shown, and in Navi mode
        /// Load overrides them.
        /// </summary>
        private bool m_SpalteAktiv = true;
        public bool SpalteAktiv
        {
            get { return m_SpalteAktiv; }
            set { m_SpalteAktiv = value; }
        }

        private bool m_SpalteSichtbar = true;
        public bool SpalteSichtbar
        {
            get { return m_SpalteSichtbar; }
            set { m_SpalteSichtbar = value; }
        }

        private bool m_SpalteGesperrt = true;
        public bool SpalteGesperrt
        {
            get { return m_SpalteGesperrt; }
            set { m_SpalteGesperrt = value; }
        }

        private bool m_SpalteLinieFarbe = true;
        public bool SpalteLinieFarbe
        {
            get { return m_SpalteLinieFarbe; }
            set { m_SpalteLinieFarbe = value; }
        }

        /// <summary>
        /// This property can only be written. The value is read through m_SpalteLoeschen in Load
        /// and PanelAufbauen.
        /// </summary>
        private bool m_SpalteLoeschen = true;
        public bool SpalteLoeschen
        {
            set { m_SpalteLoeschen = value; }
        }
        /// <summary>
        /// wenn true dann:
        /// keine Button 
        /// kein ändern von Name, Farbe, Linie 
        /// </summary>
        public bool NurNameAnzeigen
        {
            // Only true has an effect. It clears every column and button flag except visibility...
            // no: it clears all five column flags and three button flags, while false changes
            // nothing and so cannot switch them back on. ButtonSchraffurAnzeigen and
            // LinieFarbeAendern are left untouched.
            set
            {
                if (value)
                {
                    m_SpalteAktiv = false;
                    m_SpalteGesperrt = false;
                    m_SpalteLinieFarbe = false;
                    m_SpalteLoeschen = false;
                    m_SpalteSichtbar = false;
                    m_ButtonGruppenAnzeigen = false;
                    m_ButtonLayerAnlegenAnzeigen = false;
                    m_ButtonLayerUmbenennenAnzeigen = false;
                }
            }
        }
        private bool m_ButtonLayerAnlegenAnzeigen = true;
        public bool ButtonLayerAnlegenAnzeigen
        {
            get { return m_ButtonLayerAnlegenAnzeigen; }
            set { m_ButtonLayerAnlegenAnzeigen = value; }
        }

        private bool m_ButtonLayerUmbenennenAnzeigen = true;
        public bool ButtonLayerUmbenennenAnzeigen
        {
            get { return m_ButtonLayerUmbenennenAnzeigen; }
            set { m_ButtonLayerUmbenennenAnzeigen = value; }
        }

        private bool m_ButtonGruppenAnzeigen = true;
        public bool ButtonGruppenAnzeigen
        {
            get { return m_ButtonGruppenAnzeigen; }
            set { m_ButtonGruppenAnzeigen = value; }
        }

        private bool m_ButtonSchraffurAnzeigen = true;
        public bool ButtonSchraffurAnzeigen
        {
            get { return m_ButtonSchraffurAnzeigen; }
            set { m_ButtonSchraffurAnzeigen = value; }
        }

        /// <summary>
        /// When true, a colour or line change made on a listed layer asks whether the existing
        /// elements on that layer should take over the new values as well.
        /// </summary>
        private bool m_LinieFarbeAendern = true;
        public bool LinieFarbeAendern
        {
            get { return m_LinieFarbeAendern; }
            set { m_LinieFarbeAendern = value; }
        }
        #endregion

        #region Objekte an denen man Rumspielt

        public string PlanVerzeichniss
        {
            // Plan directory, document, IstEinPC and OBMENOLayer all pass through to the shared
            // Maincontroller.Daten, so any value set here is also seen by every other dialog that
            // uses that shared data.
            get { return Maincontroller.Daten.PlanVerzeichniss; }
            set { Maincontroller.Daten.PlanVerzeichniss = value; }
        }

        public vdDocument Plan
        {
            get { return Maincontroller.Daten.aktuellesDokument; }
            set { Maincontroller.Daten.aktuellesDokument = value; }
        }

        public vdLayer AktiverLayer
        {
            get { return m_AktiverLayer; }
            set { m_AktiverLayer = value; }
        }

        public vdLayer AusgewaehlterLayer
        {
            get { return m_ausgewaehlterLayer; }
        }

        public bool IstEinPC
        {
            get { return Maincontroller.Daten.IstEinPC; }
            set { Maincontroller.Daten.IstEinPC = value; }
        }

        public bool SchraffurAn
        {
            get { return m_SchraffurAn; }
            set { m_SchraffurAn = value; }
        }

        /// <summary>
        /// ist eine Pilotschnittstelle wird auf true gesetzt und die OBMENO-Layer angezeigt
        /// </summary>
        public bool OBMENOLayer
        {
            get { return Maincontroller.Daten.OBMENOLayer; }
            set { Maincontroller.Daten.OBMENOLayer = value; }
        }

        public List<string> LayerUnsichtbar
        {
            get { return m_LayerUnsichtbar; }
            set { m_LayerUnsichtbar = value; }
        }

        /// <summary>
        /// die Layer aus der geöffneten DXF Datei
        /// </summary>
        public obmeno.Plan.CL_gV_LayerSettings gespeicherteLayer
        {
            // Each read builds a new settings list from the current ListeLayer, using its Frozen
            // and Lock values, and stores it in m_gespeicherteLayer. A value given through the
            // setter is therefore replaced by the first read, while AnzeigeAufbauen uses whatever
            // the field holds at rebuild time.
            get
            {
                m_gespeicherteLayer = new obmeno.Plan.CL_gV_LayerSettings();
                foreach (KeyValuePair<string, vdLayer> akt in ListeLayer)
                {
                    obmeno.Plan.CL_gV_LayerState objlayer = new obmeno.Plan.CL_gV_LayerState();
                    objlayer.LayerName = akt.Key;
                    objlayer.Frozen = akt.Value.Frozen;
                    objlayer.Locked = akt.Value.Lock;

                    m_gespeicherteLayer.Add(objlayer);
                }
                return m_gespeicherteLayer;
            }
            set { m_gespeicherteLayer = value; }
        }

        public bool AusCAD
        {
            get { return m_ausCAD; }
            set { m_ausCAD = value; }
        }

        #endregion
        #endregion


        #region Init
        //----------------------------------
        public Layer()
        {
            // The wheel handler is attached after InitializeComponent because PNL_Controls exists
            // only from that point on. AktuelleGroesse is replaced again in Load once the real
            // width is known.
            InitializeComponent();
            PNL_Controls.MouseWheel += PNL_Controls_MouseWheel;
            AktuelleGroesse = this.MinimumSize;
            // The designer labels are translated with the language code that is set at this
            // moment. The overloads that take a LaenderCode set the code first and then call this
            // method a second time.
            SpracheUmschalten();
        }

        private void PNL_Controls_MouseWheel(object sender, MouseEventArgs e)
        {
            // Keeps the separate scrollbar in step with the panel after wheel scrolling. The value
            // must fall within SCB_Layer's Minimum to Maximum, which AnzeigeAufbauen derives from
            // the panel's display height.
            SCB_Layer.Value = PNL_Controls.VerticalScroll.Value;
        }

        //-------------------------------------------------------------------------
        public Layer(vdDocument Dokument)
            : this()
        {
            // Every constructor writes its arguments into the shared Maincontroller.Daten instead
            // of into fields of this form. The settings therefore stay in effect for later
            // instances as well.
            Maincontroller.Daten.aktuellesDokument = Dokument;
        }

        //-------------------------------------------------------------------------
        public Layer(vdDocument Dokument, string LaenderCode)
            : this()
        {
            Maincontroller.Daten.aktuellesDokument = Dokument;
            Maincontroller.Daten.Laendereinstellung.Code = LaenderCode;
            SpracheUmschalten();
        }

        //-------------------------------------------------------------------------
        public Layer(vdDocument Dokument, bool Navi)
            : this()
        {
            Maincontroller.Daten.aktuellesDokument = Dokument;
            Maincontroller.Daten.Navi = Navi;
        }

        //-------------------------------------------------------------------------
        public Layer(vdDocument Dokument, bool Navi, string LaenderCode)
            : this()
        {
            Maincontroller.Daten.aktuellesDokument = Dokument;
            Maincontroller.Daten.Navi = Navi;
            Maincontroller.Daten.Laendereinstellung.Code = LaenderCode;
            SpracheUmschalten();
        }

        //-------------------------------------------------------------------------
        public Layer(bool IstEinPC, vdDocument Dokument)
            : this()
        {
            Maincontroller.Daten.aktuellesDokument = Dokument;
            Maincontroller.Daten.IstEinPC = IstEinPC;
        }

        //-------------------------------------------------------------------------
        public Layer(bool IstEinPC, vdDocument Dokument, string LaenderCode)
            : this()
        {
            Maincontroller.Daten.aktuellesDokument = Dokument;
            Maincontroller.Daten.IstEinPC = IstEinPC;
            Maincontroller.Daten.Laendereinstellung.Code = LaenderCode;
            SpracheUmschalten();
        }

        //-------------------------------------------------------------------------
        public Layer(vdDocument Dokument, bool Navi, bool IstEinPC)
            : this()
        {
            Maincontroller.Daten.aktuellesDokument = Dokument;
            Maincontroller.Daten.Navi = Navi;
            Maincontroller.Daten.IstEinPC = IstEinPC;
        }

        //-------------------------------------------------------------------------
        public Layer(vdDocument Dokument, bool Navi, bool IstEinPC, string LaenderCode)
            : this()
        {
            Maincontroller.Daten.aktuellesDokument = Dokument;
            Maincontroller.Daten.Navi = Navi;
            Maincontroller.Daten.IstEinPC = IstEinPC;
            Maincontroller.Daten.Laendereinstellung.Code = LaenderCode;
            SpracheUmschalten();
        }

        //-------------------------------------------------------------------------
        public Layer(vdDocument Dokument, string VerzeichnissPlan, bool Navi)
            : this()
        {
            // This overload sets the directory, then builds a second Layer form and shows it
            // modally from within the constructor. The instance under construction is not shown
            // here.
            Maincontroller.Daten.PlanVerzeichniss = VerzeichnissPlan;
            Layer Dialog = new Layer(Dokument, Navi);
            Dialog.ShowDialog();
        }

        //-------------------------------------------------------------------------
        public Layer(vdDocument Dokument, string VerzeichnissPlan, bool Navi, string LaenderCode)
            : this()
        {
            Maincontroller.Daten.PlanVerzeichniss = VerzeichnissPlan;
            Maincontroller.Daten.Laendereinstellung.Code = LaenderCode;
            Layer Dialog = new Layer(Dokument, Navi);
            SpracheUmschalten();
            Dialog.ShowDialog();
        }
        //-------------------------------------------------------------------------
        public Layer(vdDocument Dokument, string VerzeichnissPlan, bool Navi, bool IstEinPC)
            : this()
        {
            Maincontroller.Daten.IstEinPC = IstEinPC;
            Maincontroller.Daten.PlanVerzeichniss = VerzeichnissPlan;
            Layer Dialog = new Layer(Dokument, Navi);
            Dialog.ShowDialog();
        }

        //-------------------------------------------------------------------------
        public Layer(vdDocument Dokument, string VerzeichnissPlan, bool Navi, bool IstEinPC, string LaenderCode)
            : this()
        {
            Maincontroller.Daten.IstEinPC = IstEinPC;
            Maincontroller.Daten.PlanVerzeichniss = VerzeichnissPlan;
            Maincontroller.Daten.Laendereinstellung.Code = LaenderCode;
            Layer Dialog = new Layer(Dokument, Navi);
            SpracheUmschalten();
            Dialog.ShowDialog();
        }
        //-------------------------------------------------------------------------
        public static void Anzeigen(vdDocument Dokument, bool Navi)
        {
            // The static helpers create a form and show it modally without returning anything. The
            // effect of the dialog stays in the shared document and in Maincontroller.Daten.
            Layer Fenster = new Layer(Dokument, Navi);
            Fenster.ShowDialog();
        }
        //-------------------------------------------------------------------------
        public static void Anzeigen(vdDocument Dokument, bool Navi, bool IstEinPC)
        {
            Maincontroller.Daten.IstEinPC = IstEinPC;
            Layer Fenster = new Layer(Dokument, Navi);
            Fenster.ShowDialog();
        }

        //-------------------------------------------------------------------------
        public static void Anzeigen(vdDocument Dokument, string VerzeichnissPlan, bool Navi)
        {
            Maincontroller.Daten.PlanVerzeichniss = VerzeichnissPlan;
            Layer Fenster = new Layer(Dokument, Navi);
            Fenster.ShowDialog();
        }

        //-------------------------------------------------------------------------
        public static void Anzeigen(vdDocument Dokument, string VerzeichnissPlan, bool Navi, bool IstEinPC)
        {
            Maincontroller.Daten.IstEinPC = IstEinPC;
            Maincontroller.Daten.PlanVerzeichniss = VerzeichnissPlan;
            Layer Fenster = new Layer(Dokument, Navi);
            Fenster.ShowDialog();
        }

        private void FRM_Layer_Load(object sender, EventArgs e)
        {
            // The size toggle shows the icon for the state that the next click will switch to.
            PIC_Size.Image = FullSize ? Properties.Resources.Reduced_Size : Properties.Resources.Full_Size;


            // The group file is read before anything else, because the rows built in Layer_Shown
            // depend on the group data.
            LayerGruppenLesen();


            // Navi mode keeps only the visibility column and turns off creating, renaming and
            // colour/line changes, whatever the properties were set to.
            if (Maincontroller.Daten.Navi)
            {
                m_SpalteAktiv = false;
                m_SpalteSichtbar = true;
                m_SpalteGesperrt = false;
                m_SpalteLinieFarbe = false;
                m_SpalteLoeschen = false;
                m_ButtonLayerAnlegenAnzeigen = false;
                m_ButtonLayerUmbenennenAnzeigen = false;
                m_LinieFarbeAendern = false;
            }
            // The width adds 60 for every 50-pixel button column, 380 for the name and 305 for
            // colour plus line. With all columns this gives 5 + 60 + 380 + 60 + 60 + 305 + 60 =
            // 930, and in Navi mode 5 + 380 + 60 = 445.
            MaxBreite = 5;
            MaxBreite += (m_SpalteAktiv ? 1 : 0) * (StandardHoehe + 10);
            MaxBreite += SpalteNameBreite + 10;                 // Breite des Textes
            MaxBreite += (m_SpalteSichtbar ? 1 : 0) * (StandardHoehe + 10);
            MaxBreite += (m_SpalteGesperrt ? 1 : 0) * (StandardHoehe + 10);
            MaxBreite += (m_SpalteLinieFarbe ? 1 : 0) * (StandardHoehe + 10 + 235 + 10); // + (Breite Linie)
            MaxBreite += (m_SpalteLoeschen ? 1 : 0) * (StandardHoehe + 10);
            Width = MaxBreite + SCB_Layer.Width + 5;
            // The computed size becomes the minimum. The maximum keeps the current height and
            // allows up to ten times the width, so only horizontal resizing is possible.
            MinimumSize = Size;
            AktuelleGroesse = this.MinimumSize;
            MaximumSize = new Size(Size.Width * 10, Size.Height);
        }

        private void Layer_Shown(object sender, EventArgs e)
        {
            // The list must be built before the snapshot is taken, because ListeLayer is filled
            // only by AnzeigeAufbauen. The snapshot therefore also covers rows made from saved
            // states.
            AnzeigeAufbauen();
            // Abbruch stellt den Zustand beim Öffnen wieder her
            foreach (vdLayer Layer in ListeLayer.Values)
            {
                FrozenOriginal.Add(Layer.Name, Layer.Frozen);
                LockOriginal.Add(Layer.Name, Layer.Lock);
            }

            BTN_neuer_Layer.Visible = m_ButtonLayerAnlegenAnzeigen;
            BTN_Layer_umbenennen.Visible = m_ButtonLayerUmbenennenAnzeigen;
            BTN_Layer_Gruppieren.Visible = m_ButtonGruppenAnzeigen;
            // The group button shows only when it is wanted and a plan directory is set.
            BTN_Layer_Gruppieren.Visible = m_ButtonGruppenAnzeigen & !(String.IsNullOrEmpty(Maincontroller.Daten.PlanVerzeichniss));
            BTN_Schraffur.Visible = m_ButtonSchraffurAnzeigen;

            // The colour shows the hatch state: amber means hatches are shown and WhiteSmoke means
            // they are hidden, the same colours as in BTN_Schraffur_Click.
            BTN_Schraffur.BackColor = m_SchraffurAn ? Color.FromArgb(255, 204, 0) : Color.WhiteSmoke;

            // The loading hint is swapped for the list only after the rows have been built.
            PNL_StartHinweis.Visible = false;
            PNL_Controls_Vorne.Visible = true;
        }

        /// <summary>
        /// gibt die Anzeige des aktuellen CAD-Dokuments wieder
        /// </summary>
        private void AnzeigeAufbauen()
        {
            // Each call throws away every row and dictionary entry and rebuilds from the document.
            // Any open inline edit or new-layer state therefore ends here.
            AnlegenLayer = false;
            PanelZeile = 0;
            PNL_Controls.Controls.Clear();
            PNL_Controls.Visible = false;

            ListeLayer.Clear();
            ButtonsAktiv.Clear();
            ButtonsGesperrt.Clear();
            ButtonsSichtbar.Clear();
            LayerLabel.Clear();

            // Deleted layers, layer "0" and the pilot layers (unless OBMENOLayer is set), and
            // names in m_LayerUnsichtbar are left out. These are the same rules that
            // BTN_Abbruch_Click uses for restoring.
            foreach (vdLayer Layer in Maincontroller.Daten.aktuellesDokument.Layers)
            {
                if (Layer.Deleted)
                {
                    continue;
                }
                if (!Maincontroller.Daten.OBMENOLayer & Layer.Name.Equals("0"))
                {
                    continue;   // die Layer "0" reden nur stören und sind nicht wichtig
                }
                // Pilot layers are hidden unless OBMENOLayer is set, except those starting with
                // "OBMENO_Pilot_DGM", which always stay listed.
                if (!Maincontroller.Daten.OBMENOLayer & (Layer.Name.StartsWith("OBMENO_Pilot") & !(Layer.Name.StartsWith("OBMENO_Pilot_DGM"))))
                {
                    continue;   // die OBMENO-Pilot Layer interessiert den Benutzer nicht
                }
                if (m_LayerUnsichtbar.Contains(Layer.Name))
                {
                    continue;   // dieser Layer wurde gewünscht nicht anzusehen
                }

                // Dictionary.Add throws on a duplicate key, so the names of the document's
                // non-deleted listed layers must be unique.
                ListeLayer.Add(Layer.Name, Layer);

                if (DictGespeicherteLayer.ContainsKey(Layer.Name))
                {
                    DictGespeicherteLayer[Layer.Name].InDXF = true;
                }
            }
            // Rebuilt on every pass from m_gespeicherteLayer. Only saved states whose name is not
            // already a listed document layer are kept.
            DictGespeicherteLayer = new Dictionary<string, LayerSicher>();
            if (m_gespeicherteLayer != null)
            {
                foreach (obmeno.Plan.CL_gV_LayerState Akt in m_gespeicherteLayer)
                {
                    if (!ListeLayer.ContainsKey(Akt.LayerName))
                    {
                        DictGespeicherteLayer.Add(Akt.LayerName, new LayerSicher(Akt));
                    }
                }
            }

            // jetzt noch die gespeicherten Layer holen
            foreach (KeyValuePair<string, LayerSicher> MemberLayerName in DictGespeicherteLayer)
            {
                // These vdLayer objects are built with the document but are not added to its
                // Layers here. They only carry the saved Frozen and Lock values for the list.
                vdLayer LayerAnlegen = new vdLayer(Maincontroller.Daten.aktuellesDokument, MemberLayerName.Key);
                LayerAnlegen.Frozen = MemberLayerName.Value.Frozen;
                LayerAnlegen.Lock = MemberLayerName.Value.Locked;
                ListeLayer.Add(MemberLayerName.Key, LayerAnlegen);
            }

            if (ListeLayer.Count != 0)
            {
                // Rows follow the default string order of the names, so the first sorted name is
                // the one selected when LayerAuswahl is empty.
                List<string> sortierteLayer = ListeLayer.Keys.ToList();
                sortierteLayer.Sort();
                foreach (string LayerName in sortierteLayer)
                {
                    IstGruppe = false;
                    LayerNameWork = LayerName;
                    // LayerAuswahl is set only while it is empty, so the selection survives
                    // rebuilds and falls on the first sorted name on opening and after the
                    // selected layer is deleted.
                    if (string.IsNullOrEmpty(LayerAuswahl))
                    {
                        LayerAuswahl = LayerNameWork;       // zu beginn den ersten auswählen
                    }

                    // Gruppen beachten und anzeigen
                    if (Maincontroller.Daten.LayerGruppe.ContainsKey(LayerName))
                    {
                        // The first member of a group in sorted order produces the group header
                        // row. Example: with A and B in group G and C ungrouped, A yields header G
                        // and then row A if G is open, B yields row B only if G is open, and C
                        // yields its own row.
                        if (LayerLabel.IndexOf(Maincontroller.Daten.LayerGruppe[LayerName]) == -1)
                        {
                            LayerNameWork = Maincontroller.Daten.LayerGruppe[LayerName];
                            IstGruppe = true;
                            LayerLabel.Add(LayerNameWork);
                            PanelAufbauen(LayerNameWork);
                            IstGruppe = false;
                        }
                        if (GruppePlus.Equals(Maincontroller.Daten.LayerGruppe[LayerName]))
                        {
                            PanelAufbauen(LayerName);
                        }
                    }
                    else
                    {
                        PanelAufbauen(LayerName);
                    }
                }

                // The scrollbar range follows the panel's content height. For example, a Maximum
                // of 1200 with a bar height of 494 gives a LargeChange of 1200 / 494 = 2 in
                // integer division, plus the panel height.
                SCB_Layer.Minimum = 0;
                SCB_Layer.Maximum = PNL_Controls.DisplayRectangle.Height;
                PNL_Controls.VerticalScroll.Maximum = SCB_Layer.Maximum;
                SCB_Layer.SmallChange = 50;
                SCB_Layer.LargeChange = (SCB_Layer.Maximum / SCB_Layer.Height) + PNL_Controls.Height;
            }
            PNL_Controls.Visible = true;


            // When the panel shows its own scrollbar, the "all" buttons and their label are moved
            // left by its width so that they stay under their columns. PanelAufbauen has just set
            // their X positions again, so the shift is not added twice.
            if (PNL_Controls.VerticalScroll.Visible)
            {
                BTN_Sichtbar_Alle.Location = new System.Drawing.Point(BTN_Sichtbar_Alle.Location.X - SystemInformation.VerticalScrollBarWidth,
                                                                BTN_Sichtbar_Alle.Location.Y);
                BTN_Gesperrt_Alle.Location = new System.Drawing.Point(BTN_Gesperrt_Alle.Location.X - SystemInformation.VerticalScrollBarWidth,
                                                                BTN_Gesperrt_Alle.Location.Y);
                LBL_alle_Layer.Location = new System.Drawing.Point(LBL_alle_Layer.Location.X - SystemInformation.VerticalScrollBarWidth,
                                                                LBL_alle_Layer.Location.Y);
            }

            // LabelMarkieren also sets LayerAuswahl, so the active layer becomes the selection
            // whenever its row exists.
            if (m_AktiverLayer != null)
            {
                LabelMarkieren(m_AktiverLayer.Name);
            }
        }

        /// <summary>
        /// Cells are laid out left to right: active, group toggle, name, visibility, lock, colour
        /// and line, delete. Each cell moves the x position on by 60, except the name cell (width +
        /// 10) and the line cell (control width + 10). The panel and most of its controls are named
        /// after the row, which is what the lookups in LabelMarkieren, TextboxFinden and
        /// LinieAnzeigen depend on.
        /// </summary>
        private void PanelAufbauen(string LayerName)
        {
            Panel neuesPnl = new Panel();
            neuesPnl.Size = new System.Drawing.Size(MaxBreite, StandardHoehe + 10);
            neuesPnl.Name = LayerName;

            int SpaltenErgaenzung = 5;
            SpalteNameBreite = 370;


            // Button aktiv/inaktiv/neu
            if (m_SpalteAktiv)
            {
                // Saved-state rows get an empty active cell of the same width, so that the later
                // columns still line up.
                if (DictGespeicherteLayer.ContainsKey(LayerName))
                {
                    SpaltenErgaenzung += StandardHoehe + 10;
                }
                else
                {
                    // Group headers get no active button but keep the column space, so that their
                    // name and visibility cells line up with layer rows.
                    if (!IstGruppe)
                    {
                        CustomButton BTN_Akt = new CustomButton();
                        BTN_Akt.CornerRadius = 20;
                        BTN_Akt.ImageList = IMG_List_32;
                        BTN_Akt.Location = new System.Drawing.Point(SpaltenErgaenzung, 5);
                        BTN_Akt.RoundCorners = Corners.AllRounded;
                        BTN_Akt.Size = new System.Drawing.Size(StandardHoehe, StandardHoehe);
                        BTN_Akt.Name = LayerName;
                        // Image 1 of IMG_List_32 marks the document's active layer. The other
                        // buttons keep the default image.
                        if (Maincontroller.Daten.aktuellesDokument.ActiveLayer.Equals(ListeLayer[LayerName]))
                        {
                            BTN_Akt.ImageIndex = 1;
                        }

                        BTN_Akt.Click += BTN_Aktiv_Click;

                        neuesPnl.Controls.Add(BTN_Akt);
                        ButtonsAktiv.Add(LayerName, BTN_Akt);
                    }
                    SpaltenErgaenzung += StandardHoehe + 10;
                }
            }


            // Button auf/zu bei Gruppen
            if (IstGruppe)
            {
                // The group label shows image 4 (plus) when collapsed and 5 (minus) when this
                // group is the open one.
                Label LBL_Gruppe = new Label();
                LBL_Gruppe.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                LBL_Gruppe.Location = new System.Drawing.Point(SpaltenErgaenzung, 5);
                LBL_Gruppe.Size = new System.Drawing.Size(StandardHoehe, StandardHoehe);
                LBL_Gruppe.ImageIndex = 4;   // plus
                if (GruppePlus.Equals(LayerName))
                {
                    LBL_Gruppe.ImageIndex = 5;  // minus
                }
                LBL_Gruppe.ImageList = IMG_List_32;
                LBL_Gruppe.Name = LayerName;

                LBL_Gruppe.Click += LBL_Gruppe_Click;

                LBL_Gruppe.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                neuesPnl.Controls.Add(LBL_Gruppe);
                SpaltenErgaenzung += StandardHoehe + 10;
            }

            // Worked layout with all columns: the active cell ends at 65. A group header puts its
            // toggle at 65 and its name at 125 with width 310. A member is indented by 60, so its
            // name also starts at 125 with width 310, and both end at 445.
            SpalteName = SpaltenErgaenzung;
            if ((IstGruppe) || (Maincontroller.Daten.LayerGruppe.ContainsKey(LayerName) & !IstGruppe))
            {
                SpalteNameBreite -= StandardHoehe + 10; // das Symbol vorne weg
            }
            if (Maincontroller.Daten.LayerGruppe.ContainsKey(LayerName) & !IstGruppe)
            {
                SpaltenErgaenzung += StandardHoehe + 10;    // extra einrücken
            }

            // Text
            TextBox TXT_Name = new TextBox();
            // The name box is read-only and has no border. Its name equals the panel name, as do
            // the row's buttons, which is why the lookups that use Controls.Find filter for
            // TextBox.
            TXT_Name.BackColor = Konstante.FarbeListInaktiv;
            TXT_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TXT_Name.Location = new System.Drawing.Point(SpaltenErgaenzung, 5);
            TXT_Name.Size = new System.Drawing.Size(SpalteNameBreite, 23);
            TXT_Name.BorderStyle = BorderStyle.None;
            TXT_Name.ReadOnly = true;
            TXT_Name.Text = LayerName;
            TXT_Name.Name = LayerName;

            TXT_Name.Click += TXT_Name_Click;

            TXT_Name.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            neuesPnl.Controls.Add(TXT_Name);
            SpaltenErgaenzung += SpalteNameBreite + 10;


            // Button sichtbar
            if (m_SpalteSichtbar)
            {
                CustomButton BTN_Sich = new CustomButton();
                BTN_Sich.CornerRadius = 20;
                // A group header's image is worked out from its members' Frozen states, while a
                // layer row shows 6 (crossed eye) when frozen and 8 (eye) when visible.
                BTN_Sich.ImageIndex = 0;       // ImageIndex wird noch gesetzt
                BTN_Sich.ImageList = IMG_List_32;
                BTN_Sich.Location = new System.Drawing.Point(SpaltenErgaenzung, 5);
                BTN_Sich.RoundCorners = Corners.AllRounded;
                BTN_Sich.Size = new System.Drawing.Size(StandardHoehe, StandardHoehe);
                BTN_Sich.Name = LayerName;

                if (IstGruppe)
                {
                    ButtonGruppeSichtbarUmschalten(BTN_Sich);
                }
                else
                {
                    // das Bild unsichtbar anzeigen wenn unsichtbar
                    if (DictGespeicherteLayer.ContainsKey(LayerName))
                    {
                        BTN_Sich.ImageIndex = (DictGespeicherteLayer[LayerName].Frozen ? 6 : 8);
                    }
                    else
                    {
                        BTN_Sich.ImageIndex = (ListeLayer[LayerName].Frozen ? 6 : 8);
                    }
                }

                BTN_Sich.Click += BTN_Sichtbar_Click;

                BTN_Sich.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                neuesPnl.Controls.Add(BTN_Sich);

                // The "all visible" button is placed under the visibility column of each built
                // row. Header rows and layer rows both end at x 445 before this column, so the
                // position is the same for every row.
                BTN_Sichtbar_Alle.Visible = true;

                BTN_Sichtbar_Alle.Location = new System.Drawing.Point(SpaltenErgaenzung, BTN_Sichtbar_Alle.Location.Y);
                LBL_alle_Layer.Visible = true;
                // The "Alle Layer" label sits 120 pixels to the left of the first "all" button
                // column.
                LBL_alle_Layer.Location = new System.Drawing.Point(SpaltenErgaenzung - 120, LBL_alle_Layer.Location.Y);
                SpaltenErgaenzung += StandardHoehe + 10;

                ButtonsSichtbar.Add(LayerName, BTN_Sich);
            }


            // Button gesperrt
            if (m_SpalteGesperrt & !IstGruppe)
            {
                // Group headers have no lock cell. Images 10 (red lock) and 9 (open lock) show the
                // Lock state.
                CustomButton BTN_Sper = new CustomButton();
                BTN_Sper.CornerRadius = 20;
                BTN_Sper.ImageIndex = 0;       // ImageIndex wird noch gesetzt
                BTN_Sper.ImageList = IMG_List_32;
                BTN_Sper.Location = new System.Drawing.Point(SpaltenErgaenzung, 5);
                BTN_Sper.RoundCorners = Corners.AllRounded;
                BTN_Sper.Size = new System.Drawing.Size(StandardHoehe, StandardHoehe);
                BTN_Sper.Name = LayerName;

                if (!IstGruppe)
                {
                    // For saved-state rows, the Lock value shown comes from the saved state,
                    // because the list entry was built from it.
                    BTN_Sper.ImageIndex = (ListeLayer[LayerName].Lock ? 10 : 9);
                }

                BTN_Sper.Click += new EventHandler(BTN_Gesperrt_Click);

                LBL_Ueber_Gesperrt.Location = new System.Drawing.Point(SpaltenErgaenzung, 34);

                BTN_Gesperrt_Alle.Visible = true;
                BTN_Gesperrt_Alle.Location = new System.Drawing.Point(SpaltenErgaenzung, BTN_Gesperrt_Alle.Location.Y);
                LBL_alle_Layer.Visible = true;
                if (!BTN_Sichtbar_Alle.Visible)
                {
                    LBL_alle_Layer.Location = new System.Drawing.Point(SpaltenErgaenzung - 120, LBL_alle_Layer.Location.Y);
                }

                BTN_Sper.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                neuesPnl.Controls.Add(BTN_Sper);
                SpaltenErgaenzung += StandardHoehe + 10;
                ButtonsGesperrt.Add(LayerName, BTN_Sper);
            }


            // Farbe und Linie
            if (m_SpalteLinieFarbe & !IstGruppe)
            {
                // Saved-state rows get no colour or line controls. The UC_Linie is built only to
                // measure its width, so that the delete column still lines up.
                if (DictGespeicherteLayer.ContainsKey(LayerName))
                {
                    // noch nicht bekannt
                    SpaltenErgaenzung += StandardHoehe + 10;
                    UC_Linie UCLineDic = new UC_Linie(ListeLayer[LayerName].LineType, ListeLayer[LayerName].LineWeight);
                    SpaltenErgaenzung += UCLineDic.Width + 10;
                }
                else
                {
                    Label LBL_Farbe = new Label();
                    LBL_Farbe.BorderStyle = BorderStyle.FixedSingle;
                    LBL_Farbe.Location = new System.Drawing.Point(SpaltenErgaenzung, 5);
                    LBL_Farbe.Size = new System.Drawing.Size(StandardHoehe, StandardHoehe);
                    // The swatch copies the layer's pen colour through its red, green and blue
                    // parts.
                    LBL_Farbe.BackColor = System.Drawing.Color.FromArgb(ListeLayer[LayerName].PenColor.Red, ListeLayer[LayerName].PenColor.Green, ListeLayer[LayerName].PenColor.Blue);
                    LBL_Farbe.Name = "LBL_Farbe";
                    LBL_Farbe.Tag = LayerName;


                    // The colour and line cells react to clicks only when the form was opened with
                    // AusCAD set. Otherwise they only display the values.
                    if ((!DictGespeicherteLayer.ContainsKey(LayerName) && m_ausCAD))
                    {
                        LBL_Farbe.Click += Linie_Farbe_Click;
                    }
                    LBL_Farbe.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    neuesPnl.Controls.Add(LBL_Farbe);
                    SpaltenErgaenzung += StandardHoehe + 10;


                    UC_Linie UCLine = new UC_Linie(ListeLayer[LayerName].LineType, ListeLayer[LayerName].LineWeight);
                    UCLine.Location = new System.Drawing.Point(SpaltenErgaenzung, 5);
                    UCLine.Name = "UC_Linie";
                    UCLine.Tag = LayerName;

                    if ((!DictGespeicherteLayer.ContainsKey(LayerName) && m_ausCAD))
                    {
                        UCLine.Click += Linie_Farbe_Click;
                    }
                    UCLine.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    neuesPnl.Controls.Add(UCLine);
                    SpaltenErgaenzung += UCLine.Width + 10;
                }
            }

            // Button LÖSCHEN
            if (m_SpalteLoeschen && (!IstGruppe) && (!LayerName.Equals("0")))
            {
                // The delete column is left out for group headers and for layer "0".
                CustomButton BTN_Loe = new CustomButton();
                BTN_Loe.CornerRadius = 20;
                BTN_Loe.Font =
                  new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular,
                     System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                BTN_Loe.ForeColor = System.Drawing.Color.Red;
                BTN_Loe.ImageIndex = 2;
                BTN_Loe.ImageList = IMG_List_32;
                BTN_Loe.Location = new System.Drawing.Point(SpaltenErgaenzung, 5);
                BTN_Loe.Name = "BTN_Loeschen";
                BTN_Loe.RoundCorners = Corners.AllRounded;
                BTN_Loe.Size = new System.Drawing.Size(StandardHoehe, StandardHoehe);
                // The second assignment wins, so the button is named after the layer, which is
                // what BTN_Loeschen_Click reads.
                BTN_Loe.Name = LayerName;
                BTN_Loe.Anchor = AnchorStyles.Top | AnchorStyles.Right;

                BTN_Loe.Click += BTN_Loeschen_Click;

                neuesPnl.Controls.Add(BTN_Loe);
                SpaltenErgaenzung += StandardHoehe + 10;
            }


            // alles anhängen
            neuesPnl.Location = new System.Drawing.Point(0, PanelZeile);

            // The selected row and its name box get the active colour. Every other row keeps the
            // inactive colour set on its textbox.
            if (neuesPnl.Name.Equals(LayerAuswahl))
            {
                neuesPnl.BackColor = Konstante.FarbeListAktiv;
                TXT_Name.BackColor = Konstante.FarbeListAktiv;
            }
            // Rename is disabled while layer "0" is selected. This is recomputed on every row,
            // with the same result each time.
            BTN_Layer_umbenennen.Enabled = LayerAuswahl.Equals("0") ? false : true;   // () der "0"-Layer darf nixht aktiv sein


            neuesPnl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            PNL_Controls.Controls.Add(neuesPnl);

            // Rows are stacked with 60 pixels between their tops, 50 for the button height plus 10
            // of spacing.
            PanelZeile += StandardHoehe + 10;
        }

        /// <summary>
        /// sichtbare counts visible (not frozen) members. All visible gives
        /// image 8, none visible gives 6, and a mix gives 7 (eye_eye_cross). Example: 3 members, 2
        /// visible → 7. Members without a row in ListeLayer (deleted, or not listed) are not
        /// counted.
        /// </summary>
        private void ButtonGruppeSichtbarUmschalten(CustomButton ButtonGruppeSichtbar)
        {
            string GruppenName = ButtonGruppeSichtbar.Name;
            int sichtbare = 0;
            foreach (string Akt in Maincontroller.Daten.GruppeLayer[GruppenName].LayerListe)
            {
                if (ListeLayer.ContainsKey(Akt) && !ListeLayer[Akt].Frozen)
                {
                    sichtbare += 1;
                }
            }
            // The comparison counts only members that are listed. Example: 4 members, 1 not listed
            // and 3 listed and visible gives 3 == 3, so image 8. If no member is listed, 0 == 0
            // first gives 8, and the zero check then sets 6.
            ButtonGruppeSichtbar.ImageIndex = sichtbare == Maincontroller.Daten.GruppeLayer[GruppenName].LayerListe.Count(ListeLayer.ContainsKey) ? 8 : 7;
            if (sichtbare == 0)
            {
                ButtonGruppeSichtbar.ImageIndex = 6;
            }
        }

        private void SCB_Layer_Scroll(object sender, ScrollEventArgs e)
        {
            // The panel's scroll position follows the separate scrollbar, and the scrollbar is
            // repainted so that its thumb shows the new value.
            PNL_Controls.AutoScrollPosition = new Point(0, SCB_Layer.Value);
            SCB_Layer.Invalidate();
        }
        #endregion


        #region Reaktion auf die Buttons
        /// <summary>
        /// Nothing happens when the clicked layer is already active. Otherwise the active mark
        /// moves, the layer is made visible if needed, and the document is redrawn.
        /// </summary>
        private void BTN_Aktiv_Click(object sender, EventArgs e)
        {
            CustomButton BTN_Aktiv = (CustomButton)sender;

            //wenn der aktuell gewählte Layer nicht der Aktualle ist
            if (!Maincontroller.Daten.aktuellesDokument.ActiveLayer.Name.Equals(BTN_Aktiv.Name))
            {
                // alle anderen deaktivieren
                foreach (KeyValuePair<string, CustomButton> akt in ButtonsAktiv)
                {
                    // Index -1 clears the image from every active button before the new one is
                    // marked.
                    akt.Value.ImageIndex = -1;
                }
                // der neue Aktuelle soll sichtbar sein
                if (ListeLayer[BTN_Aktiv.Name].Frozen)
                {
                    ListeLayer[BTN_Aktiv.Name].Frozen = false;
                    if (ButtonsSichtbar.ContainsKey(BTN_Aktiv.Name))
                    {
                        ButtonsSichtbar[BTN_Aktiv.Name].ImageIndex = 8;
                    }
                }

                BTN_Aktiv.ImageIndex = 1;
                ButtonsAktiv[BTN_Aktiv.Name].ImageIndex = 1;

                // The document's active layer is taken from ListeLayer by the button name, so it
                // is the same object that the list changes.
                Maincontroller.Daten.aktuellesDokument.ActiveLayer = ListeLayer[BTN_Aktiv.Name];

                Maincontroller.Daten.aktuellesDokument.Redraw(true);
            }
        }

        private void LBL_Gruppe_Click(object sender, EventArgs e)
        {
            // Only one group can be open. Clicking the open group closes all of them, and clicking
            // another group opens it instead. The image set here is replaced when the rebuild
            // creates the labels again from GruppePlus.
            Label LBL_Gruppe = (Label)sender;
            if (String.IsNullOrEmpty(GruppePlus))
            {
                LBL_Gruppe.ImageIndex = 4;  // plus
                GruppePlus = LBL_Gruppe.Name;
            }
            else
            {
                if (GruppePlus.Equals(LBL_Gruppe.Name))
                {
                    LBL_Gruppe.ImageIndex = 5;  // minus
                    GruppePlus = "";            // alle schliessen
                }
                else
                {
                    LBL_Gruppe.ImageIndex = 4;  // plus bei allen
                    GruppePlus = LBL_Gruppe.Name;   // aber nur einer offen sein
                }
            }
            AnzeigeAufbauen();
        }

        private void BTN_Sichtbar_Click(object sender, EventArgs e)
        {
            CustomButton BTN = (CustomButton)sender;
            string LayerName = BTN.Name;
            bool neuerStatus = false;

            // On a group row, image 8 (all members visible) freezes every member. A mixed state or
            // one with none visible unfreezes them all. A single layer row just toggles its own
            // state.
            if (LayerLabel.Contains(LayerName))
            {
                if (BTN.ImageIndex == 8)
                {
                    neuerStatus = true;
                }
                // The group header's visibility button carries the group name, which is the key
                // into GruppeLayer.
                einEintrag GruppenEintrag = Maincontroller.Daten.GruppeLayer[LayerName];
                foreach (string StName in GruppenEintrag.LayerListe)
                {
                    LayerSichtbarWechsel(StName, false, neuerStatus);
                }
                // The header image is recounted after the members have changed, because a member
                // that is active or not listed may have kept its old state.
                ButtonGruppeSichtbarUmschalten(BTN);
            }
            else
            {
                LayerSichtbarWechsel(LayerName, true, true);
            }

            Maincontroller.Daten.aktuellesDokument.Redraw(true);
        }

        private void BTN_Sichtbar_Alle_Click(object sender, EventArgs e)
        {
            // aktueller Standpunkt
            bool sichtbar = (BTN_Sichtbar_Alle.ImageIndex == 8) ? false : true;

            // alle anzeigen/verstecken
            foreach (KeyValuePair<string, vdLayer> LayerAkt in ListeLayer)
            {
                if (Maincontroller.Daten.LayerGruppe.ContainsKey(LayerAkt.Value.Name))
                {
                    // A member's group header gets the image that fits the new state, without
                    // recounting.
                    ButtonsSichtbar[Maincontroller.Daten.LayerGruppe[LayerAkt.Value.Name]].ImageIndex = (sichtbar ? 6 : 8);
                }
                // The active layer is skipped so that this bulk change does not show the message
                // from LayerSichtbarWechsel.
                if (!LayerAkt.Value.Equals(Maincontroller.Daten.aktuellesDokument.ActiveLayer))
                {
                    LayerSichtbarWechsel(LayerAkt.Value.Name, false, sichtbar);
                }
            }
            Maincontroller.Daten.aktuellesDokument.Redraw(true);
            BTN_Sichtbar_Alle.ImageIndex = (sichtbar ? 8 : 6);
        }

        /// <summary>
        /// With Toggle set, Frozen is flipped and neuerStatus is ignored. Without it, neuerStatus
        /// is written as Frozen. The active layer is never changed and only triggers the message. A
        /// group member without a row in ListeLayer (deleted, or not listed) is left as it is.
        /// </summary>
        private void LayerSichtbarWechsel(string LayerName, bool Toggle, bool neuerStatus)
        {
            // The check by name comes first, so the active layer is never frozen here and the user
            // gets the message instead.
            if (Maincontroller.Daten.aktuellesDokument.ActiveLayer.Name.Equals(LayerName))
            {
                using (OBMENOMessageBoxen.ObmenoMessageBox Meldung = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.X_CAD, OBMENOMessageBoxen.ButLayout.btl_Klicken,
                                                                  Maincontroller.Daten.Laendereinstellung.UebersetzeText("Layer_TXT1", "Der aktive Layer kann nicht\r\nunsichtbar geschaltet werden"),
                                              new System.Drawing.Point(0, 0),
                                              new System.Drawing.Size(0, 0),
                                              Maincontroller.Daten.Laendereinstellung.Code))
                {
                    Meldung.ShowDialog();
                }
            }
            else if (ListeLayer.ContainsKey(LayerName))
            {
                if (Toggle)
                {
                    ListeLayer[LayerName].Frozen = !ListeLayer[LayerName].Frozen;
                }
                else
                {
                    ListeLayer[LayerName].Frozen = neuerStatus;
                }
                if (ButtonsSichtbar.ContainsKey(LayerName))
                {
                    // The row image follows the new Frozen value: 6 when frozen, 8 when visible.
                    // Layers without a visibility button, such as group members while their group
                    // is collapsed, change silently.
                    ButtonsSichtbar[LayerName].ImageIndex = ListeLayer[LayerName].Frozen ? 6 : 8;
                }
            }
        }

        private void BTN_Gesperrt_Click(object sender, EventArgs e)
        {
            CustomButton BTN_Gesperrt = (CustomButton)sender;
            // Toggles Lock on the list object and sets the row image to 10 when locked or 9 when
            // unlocked.
            ListeLayer[BTN_Gesperrt.Name].Lock = !ListeLayer[BTN_Gesperrt.Name].Lock;
            ButtonsGesperrt[BTN_Gesperrt.Name].ImageIndex = ListeLayer[BTN_Gesperrt.Name].Lock ? 10 : 9;
        }

        private void BTN_Gesperrt_Alle_Click(object sender, EventArgs e)
        {
            // aktueller Standpunkt
            bool gesperrt = (BTN_Gesperrt_Alle.ImageIndex == 10) ? true : false;

            // alle sperren/entsperren
            foreach (KeyValuePair<string, vdLayer> LayerAkt in ListeLayer)
            {
                LayerAkt.Value.Lock = gesperrt;
                if (ButtonsGesperrt.ContainsKey(LayerAkt.Key))
                {
                    ButtonsGesperrt[LayerAkt.Key].ImageIndex = gesperrt ? 10 : 9;
                }
            }

            BTN_Gesperrt_Alle.ImageIndex = (gesperrt ? 9 : 10);
        }

        private void BTN_Loeschen_Click(object sender, EventArgs e)
        {
            CustomButton BTN_Delete = (CustomButton)sender;
            // Layer "0" never gets a delete button. This check only matters if a button with that
            // name is ever produced.
            if (BTN_Delete.Name.Equals("0"))     // Layer "0" nicht löschen
            {
                using (OBMENOMessageBoxen.ObmenoMessageBox Meldung = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.X_CAD, OBMENOMessageBoxen.ButLayout.btl_Klicken,
                                                                  Maincontroller.Daten.Laendereinstellung.UebersetzeText("Layer_TXT2", "Layer '0' kann nicht gelöscht werden"),
                                                  new System.Drawing.Point(0, 0),
                                                  new System.Drawing.Size(720, 560)))
                {
                    Meldung.ShowDialog();
                }
            }
            else
            {
                // The active layer cannot be deleted, so the user is told instead.
                vdLayer ZuLoeschenderLayer = ListeLayer[BTN_Delete.Name];
                if (Maincontroller.Daten.aktuellesDokument.ActiveLayer.Equals(ZuLoeschenderLayer))
                {
                    using (OBMENOMessageBoxen.ObmenoMessageBox Meldung = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.X_CAD, OBMENOMessageBoxen.ButLayout.btl_Klicken,
                                                                      Maincontroller.Daten.Laendereinstellung.UebersetzeText("Layer_TXT3", "der aktive Layer kann nicht gelöscht werden"),
                                                      new System.Drawing.Point(0, 0),
                                                      new System.Drawing.Size(720, 560)))
                    {
                        Meldung.ShowDialog();
                    }
                }
                else
                {
                    // The button's Text serves as the result flag: it is set to "!" when the probe
                    // below throws and is cleared again at the end of this branch.
                    BTN_Delete.Text = "";

                    try
                    {
                        // wenn das jetzt klappt, dann gibt es keine Objekte damit
                        ZuLoeschenderLayer.Deleted = true;
                        ZuLoeschenderLayer.Deleted = false;
                    }
                    catch
                    {
                        BTN_Delete.Text = "!";  // Objekte auf Layer
                    }
                    if (BTN_Delete.Text.Equals("!"))
                    {
                        // die Objekte des Layers anzeigen und nachfragen

                        // 1. den Aktiven Layer speichern (kann per Command geändert werden)
                        m_AktiverLayer = Maincontroller.Daten.aktuellesDokument.ActiveLayer;

                        // damit auch alle angezeigt werden
                        ZuLoeschenderLayer.Frozen = false;

                        // 2. zum löschenden Objekt wechseln (ist dann sichtbar und mit * markiert)
                        Maincontroller.Daten.aktuellesDokument.ActiveLayer = ZuLoeschenderLayer;


                        // 3. ganzea Zeichnung wird unsichtbar gesetzt (aber Zustand merken)
                        Dictionary<string, bool> dictLayerFrozen = new Dictionary<string, bool>();
                        // The Frozen state of every other layer is saved by name before they are
                        // all frozen, and both answers to the question restore from this snapshot.
                        // Deleted layers are skipped, as in the list.
                        foreach (vdLayer layer in Maincontroller.Daten.aktuellesDokument.Layers)
                        {
                            if (!layer.Equals(ZuLoeschenderLayer) && !layer.Deleted)
                            {
                                dictLayerFrozen.Add(layer.Name, layer.Frozen);
                                layer.Frozen = true;
                            }
                        }

                        ZuLoeschenderLayer.Frozen = false;

                        Maincontroller.Daten.aktuellesDokument.Redraw(true);

                        // 4. Fenster ausblenden
                        Hide();

                        // 5. auf die Objekte zoomen
                        Maincontroller.Daten.aktuellesDokument.CommandAction.Zoom("E", 0, 0);
                        string Meldung = Maincontroller.Daten.Laendereinstellung.UebersetzeText(
                                                     "",
                                                     "Layer_TXT4",
                                                     "",
                                                     "Soll der Layer\r\n\r\n{0}\r\n\r\nmit den jetzt angezeigten Objekten\r\nwirklich gelöscht werden ?",
                                                     ZuLoeschenderLayer.Name);
                        using (OBMENOMessageBoxen.ObmenoMessageBox frage = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.Info, OBMENOMessageBoxen.ButLayout.btl_OKAbbrechen,
                                                      Meldung,
                                                      new System.Drawing.Point(0, 0),
                                                      new System.Drawing.Size(720, 560)))
                        {
                            if (frage.ShowDialog() == DialogResult.OK)
                            {
                                // Only the model-space entity list is walked, and every figure
                                // whose layer is the one being deleted is marked deleted.
                                foreach (vdFigure Objekt in Maincontroller.Daten.aktuellesDokument.Model.Entities)
                                {
                                    if (Objekt.Layer.Equals(ZuLoeschenderLayer))
                                    {
                                        Objekt.Deleted = true;
                                    }
                                }
                                // die Layer wieder sichtbar machen
                                foreach (vdLayer layer in Maincontroller.Daten.aktuellesDokument.Layers)
                                {
                                    // und die Layer "0" zum aktuellen Layer machen
                                    if (layer.Name.Equals("0"))
                                    {
                                        layer.Frozen = false;
                                        Maincontroller.Daten.aktuellesDokument.ActiveLayer = layer;
                                    }
                                    if (!layer.Equals(ZuLoeschenderLayer) && !layer.Deleted)
                                    {
                                        // The restore uses the same skip rule as the snapshot
                                        // loop, so every key looked up here was added there.
                                        layer.Frozen = dictLayerFrozen[layer.Name];    // den alten Zustand wiederherstellen
                                    }
                                }
                                ZuLoeschenderLayer.Deleted = true;
                                // The row of the deleted layer disappears on rebuild, so the
                                // selection falls on the first sorted name.
                                if (LayerAuswahl.Equals(ZuLoeschenderLayer.Name))
                                    LayerAuswahl = "";      // die Auswahl fällt wie beim Öffnen auf den ersten Layer
                                AnzeigeAufbauen();
                            }
                            else
                            {
                                foreach (vdLayer layer in Maincontroller.Daten.aktuellesDokument.Layers)
                                {
                                    // die Layer "0" sichtbar machen
                                    if (layer.Name.Equals("0"))
                                    {
                                        layer.Frozen = false;
                                    }
                                    if (!layer.Equals(ZuLoeschenderLayer) && !layer.Deleted)
                                    {
                                        layer.Frozen = dictLayerFrozen[layer.Name];    // den alten Zustand wiederherstellen
                                    }
                                }
                            }
                            frage.Dispose();
                        }

                        // Both answers end here. The active layer saved in step 1 is set again,
                        // which replaces the switch to layer "0" made when the delete was
                        // confirmed.
                        Maincontroller.Daten.aktuellesDokument.ActiveLayer = m_AktiverLayer;
                        Maincontroller.Daten.aktuellesDokument.Redraw(true);
                        Show();

                    }
                    else
                    {
                        // den Layer direkt löschen
                        string Meldung = Maincontroller.Daten.Laendereinstellung.UebersetzeText(
                                                     "",
                                                     "Layer_TXT5",
                                                     "",
                                                     "Soll der Layer\r\n\r\n{0}\r\n\r\nwirklich gelöscht werden ?\r\n\r\n(Layer hat keine Objekte)",
                                                     ZuLoeschenderLayer.Name);
                        // Without objects on the layer, only a confirmation is needed. The layer
                        // is marked deleted and the list is rebuilt.
                        using (OBMENOMessageBoxen.ObmenoMessageBox frage = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.Info, OBMENOMessageBoxen.ButLayout.btl_OKAbbrechen,
                                                      Meldung,
                                                      new System.Drawing.Point(0, 0),
                                                      new System.Drawing.Size(720, 560)))
                        {
                            if (frage.ShowDialog() == DialogResult.OK)
                            {
                                ZuLoeschenderLayer.Deleted = true;
                                if (LayerAuswahl.Equals(ZuLoeschenderLayer.Name))
                                    LayerAuswahl = "";      // die Auswahl fällt wie beim Öffnen auf den ersten Layer
                                AnzeigeAufbauen();

                                Maincontroller.Daten.aktuellesDokument.Redraw(true);
                            }
                            frage.Dispose();
                        }
                    }
                    BTN_Delete.Text = "";    // damit es wieder sichtbar wird
                }
            }
        }

        /// <summary>
        /// Group header names are ignored. For a layer, any open inline edit is closed, the row is
        /// selected, and rename is enabled or disabled.
        /// </summary>
        private void TXT_Name_Click(object sender, EventArgs e)
        {
            TextBox TXT = (TextBox)sender;
            // TXT_Name here is the form's hidden designer field, not the row textbox that was
            // clicked.
            TXT_Name.Select();
            if (Maincontroller.Daten.GruppeLayer.ContainsKey(TXT.Text)) // IstGruppe
            {
                return;
            }
            if (!LayerAuswahl.Equals(TXT.Text))
            {
                // Textbox wieder schliessen
                if (TextboxEingabe != null)
                {
                    TextboxEingabe.BackColor = Konstante.FarbeListInaktiv;
                    TextboxEingabe.ReadOnly = true;
                    TextboxEingabe.TextChanged -= TextboxEingabe_TextChanged;    // damit es nur von *vorne* ausgelöst wird
                }

                LabelMarkieren(TXT.Text);
            }
            // dann den aktuellen anzeigen
            TXT.BackColor = Konstante.FarbeListAktiv;
            // Rename is disabled for layer "0". When saved states exist, only saved-state rows may
            // be renamed.
            BTN_Layer_umbenennen.Enabled = (TXT.Text.Equals("0") ? false : true);
            if ((DictGespeicherteLayer.Count > 0) && (!DictGespeicherteLayer.ContainsKey(TXT.Text)))
            {
                BTN_Layer_umbenennen.Enabled = false;
            }
        }

        /// <summary>
        /// Every row panel is reset to the inactive colour, and only the panel whose name matches
        /// is highlighted and becomes the selection. When that layer has no row, for example
        /// because its group is collapsed, nothing is marked and LayerAuswahl keeps its old value.
        /// </summary>
        private void LabelMarkieren(string LayerName)
        {
            // keine aktive Eingabe anschliessen
            foreach (Panel Akt in PNL_Controls.Controls)
            {
                Akt.BackColor = Konstante.FarbeListInaktiv;

                // Find with the panel's name returns the row's name box and its buttons, which
                // carry the same name. Only the TextBox is recoloured.
                Control[] obmenoControl = Akt.Controls.Find(Akt.Name, false);
                foreach (Control cntrl in obmenoControl)
                {
                    if (cntrl is TextBox)
                    {
                        cntrl.BackColor = (cntrl.Name == LayerName) ? Konstante.FarbeListAktiv : Konstante.FarbeListInaktiv;
                    }
                }

                if (Akt.Name.Equals(LayerName))
                {
                    Akt.Select();
                    m_ausgewaehlterLayer = ListeLayer[LayerName];
                    Akt.BackColor = Konstante.FarbeListAktiv;
                    LayerAuswahl = LayerName;
                }
            }
        }
        private void TextboxEingabe_TextChanged(object sender, EventArgs e)
        {
            // Renames the vdLayer on every keystroke. ListeLayer and LayerAuswahl keep the old
            // name as key until the next rebuild reads the names from the document again.
            ListeLayer[LayerAuswahl].Name = TextboxEingabe.Text;
        }

        /// <summary>
        /// muss nur verwendet werden, wenn die Vollbild-Eingabe nicht mehr geht
        /// </summary>
        /// <returns></returns>
        private TextBox TextboxFinden()
        {
            // Returns the last TextBox in the selected row, or null when there is none. The string
            // indexer gives null for a missing row, so the caller checks for the row first.
            TextBox Rueckgabe = null;

            Control obmenoControl = PNL_Controls.Controls[LayerAuswahl];
            Control[] snCntrl = obmenoControl.Controls.Find(obmenoControl.Name, false);
            foreach (Control cntrl in snCntrl)
            {
                if (cntrl is TextBox)
                {
                    Rueckgabe = (TextBox)cntrl;
                }
            }
            return Rueckgabe;
        }

        private void ButtonWechsel(CustomButton GewuneschterButton, int AlterWert)
        {
            // Any old value other than 1 gives 1. Example: 1 becomes 0, while 0 or 5 becomes 1.
            // The result goes to both the Tag and the image index.
            int neuerWert = AlterWert == 1 ? 0 : 1;

            GewuneschterButton.Tag = neuerWert.ToString();
            GewuneschterButton.ImageIndex = neuerWert;
        }

        #region neuen Layer anlegen

        private void BTN_neuer_Layer_Click(object sender, EventArgs e)
        {
            // While the panel is open, the list, the buttons and the scrollbar are disabled, so
            // that only the panel's OK or back button can end the mode.
            PNL_neuer_Layer.BringToFront();
            PNL_neuer_Layer.Location = new Point(SpalteName, 63);
            PNL_neuer_Layer.Visible = true;
            PNL_Buttons.Enabled = false;
            PNL_Controls.Enabled = false;
            SCB_Layer.Enabled = false;

            AnlegenLayer = true;
            // When saved states exist, only a name is asked for, because such a layer is stored as
            // a state and not created in the document.
            PNL_LayDatei.Visible = (DictGespeicherteLayer.Count > 0 ? false : true);

            // The new layer is tied to the document without being added to its Layers. It only
            // enters the document on OK, and only when there are no saved states.
            neuerLayer = new vdLayer();
            neuerLayer.SetUnRegisterDocument(Maincontroller.Daten.aktuellesDokument);
            neuerLayer.setDocumentDefaults();
            neueLinieUC = new UC_Linie(neuerLayer.LineType, neuerLayer.LineWeight);
            neueLinieUC.Click += Linie_Farbe_Click;
            LBL_Farbe_Neu.BackColor = Color.FromArgb(neuerLayer.PenColor.Red, neuerLayer.PenColor.Green, neuerLayer.PenColor.Blue);

            TXT_neuer_Name.Text = "";
            PNL_Linie_Neu.Controls.Clear();
            PNL_Linie_Neu.Controls.Add(neueLinieUC);
        }

        private void TXT_neuer_Name_Click(object sender, EventArgs e)
        {
            // The field is filled through the on-screen keyboard call. A name that matches a
            // listed layer brings up the question again and again until the name is unique or the
            // user cancels, which clears the field. Layers that are not listed are not checked.
            OBMENOTastatur.TastaturKomplett.Eingabe(TXT_neuer_Name, Maincontroller.Daten.Laendereinstellung.Code);
            if (ListeLayer.ContainsKey(TXT_neuer_Name.Text))
            {
                using (OBMENOMessageBoxen.ObmenoMessageBox Meldung = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.X_CAD, OBMENOMessageBoxen.ButLayout.btl_OKAbbrechen,
                                                                  Maincontroller.Daten.Laendereinstellung.UebersetzeText("Layer_TXT7", "Dieser Name existiert schon.\r\nAnderen Namen eingeben."),
                                              new System.Drawing.Point(0, 0),
                                              new System.Drawing.Size(0, 0),
                                              Maincontroller.Daten.Laendereinstellung.Code))
                {
                    if (Meldung.ShowDialog() == DialogResult.Cancel)
                    {
                        TXT_neuer_Name.Text = "";
                        return;
                    }
                    TXT_neuer_Name_Click(null, EventArgs.Empty);
                }
            }
        }

        private void Linie_Farbe_Click(object sender, EventArgs e)
        {
            // Outside new-layer mode, the clicked control's Tag gives the row's layer name, and
            // that listed layer becomes the one being edited.
            if (!AnlegenLayer)
            {
                Control con = (Control)sender;
                LayerNameWork = con.Tag.ToString();
                neuerLayer = ListeLayer[LayerNameWork];
            }
            else
            {
                neueLinieUC.Aktualisieren(neuerLayer.LineType, neuerLayer.LineWeight, neuerLayer.PenColor);
            }
            // The dialog is told whether the colour swatch (a Label) or the line control was
            // clicked, and it starts from the edited layer's current values.
            LinieFarbe Dialog = new LinieFarbe(Maincontroller.Daten.aktuellesDokument, sender is Label);
            Dialog.AktuelleFarbe = neuerLayer.PenColor;
            Dialog.AktuellerLinienTyp = neuerLayer.LineType;
            Dialog.AktuelleLinienStaerke = neuerLayer.LineWeight;

            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                LBL_Farbe_Neu.BackColor = System.Drawing.Color.FromArgb(neuerLayer.PenColor.Red, neuerLayer.PenColor.Green, neuerLayer.PenColor.Blue);
                neuerLayer.PenColor = Dialog.AktuelleFarbe;
                neuerLayer.LineType = Dialog.AktuellerLinienTyp;
                neuerLayer.LineWeight = Dialog.AktuelleLinienStaerke;
                // In new-layer mode the panel's own line preview, colour swatch and thickness text
                // are updated. Otherwise the row's cells are updated through LinieAnzeigen.
                if (AnlegenLayer)
                {
                    neueLinieUC.Aktualisieren(neuerLayer.LineType, neuerLayer.LineWeight, neuerLayer.PenColor);
                    LBL_Farbe_Neu.BackColor = System.Drawing.Color.FromArgb(neuerLayer.PenColor.Red, neuerLayer.PenColor.Green, neuerLayer.PenColor.Blue);
                    LBL_Staerke2.Text = Dialog.LinieStaerkeMM.ToString("0.00") + " mm";
                }
                else
                {
                    LinieAnzeigen();
                }

                // Only for listed layers, and only when allowed, the user may copy the new colour
                // and line to the existing elements on the layer.
                if (m_LinieFarbeAendern & !AnlegenLayer)
                {
                    using (OBMENOMessageBoxen.ObmenoMessageBox Meldung = new OBMENOMessageBoxen.ObmenoMessageBox(OBMENOMessageBoxen.MsgTitle.Frage, OBMENOMessageBoxen.ButLayout.btl_NeinJa,
                                                                  Maincontroller.Daten.Laendereinstellung.UebersetzeText("Layer_TXT6", "Soll die Farbe/Linie für alle vorhandenen Elemente übernommen werden ?"),
                                                  new System.Drawing.Point(0, 0),
                                                  new System.Drawing.Size(0, 0),
                                                  Maincontroller.Daten.Laendereinstellung.Code))
                    {
                        if (Meldung.ShowDialog() == DialogResult.OK)
                        {
                            FarbeLinieAendern();
                        }
                        Meldung.Dispose();
                    }
                }
            }
            Dialog.Dispose();
        }

        /// <summary>
        /// A temporary selection is filtered by the layer name in LayerNameWork, each figure in it
        /// takes the edited layer's pen colour, line type and line weight, and the selection is
        /// removed again.
        /// </summary>
        private void FarbeLinieAendern()
        {
            string LayerName = LayerNameWork;
            vdSelection ZuLoeschen = Maincontroller.Daten.aktuellesDokument.Selections.Add("DelLayer");
            vdFilterObject Frage = new vdFilterObject();
            Frage.Layers.AddItem(LayerName);
            ZuLoeschen.FilterSelect(Frage);
            for (int i = 0; i < ZuLoeschen.Count; i++)
            {
                vdFigure Objekt = ZuLoeschen[i];
                Objekt.PenColor = neuerLayer.PenColor;
                Objekt.LineType = neuerLayer.LineType;
                Objekt.LineWeight = neuerLayer.LineWeight;
            }
            Maincontroller.Daten.aktuellesDokument.Selections.RemoveItem(ZuLoeschen);
            Maincontroller.Daten.aktuellesDokument.Redraw(true);
        }

        private void BTN_neuer_Name_OK_Click(object sender, EventArgs e)
        {
            // An empty name creates nothing, but the panel is closed and the list rebuilt all the
            // same.
            if (!String.IsNullOrEmpty(TXT_neuer_Name.Text))
            {
                neuerLayer.Name = TXT_neuer_Name.Text;
                // Without saved states, the layer is added to the document, becomes the active
                // layer, and its colour and line become the document defaults. With saved states,
                // only a state is appended, and the rebuild lists it as a saved-state row.
                if (DictGespeicherteLayer.Count == 0)
                {
                    // jetzt den vorhandenen CAD-Layer benutzen
                    Maincontroller.Daten.aktuellesDokument.ActiveLineType = neuerLayer.LineType;
                    Maincontroller.Daten.aktuellesDokument.ActiveLineWeight = neuerLayer.LineWeight;
                    Maincontroller.Daten.aktuellesDokument.ActivePenColor = neuerLayer.PenColor;
                    Maincontroller.Daten.aktuellesDokument.Layers.AddItem(neuerLayer);
                    Maincontroller.Daten.aktuellesDokument.ActiveLayer = neuerLayer;
                }
                else
                {
                    m_gespeicherteLayer.Add(new obmeno.Plan.CL_gV_LayerState(neuerLayer.Name, false, false));
                }
            }
            PNL_neuer_Layer.Visible = false;
            PNL_Buttons.Enabled = true;
            PNL_Controls.Enabled = true;
            SCB_Layer.Enabled = true;
            // The rebuild also ends new-layer mode and shows the new row.
            AnzeigeAufbauen();
        }

        private void BTN_Name_Abbruch_Click(object sender, EventArgs e)
        {
            // The new layer is dropped without a rebuild, and the new-layer mode ends.
            AnlegenLayer = false;
            PNL_neuer_Layer.Visible = false;
            PNL_Buttons.Enabled = true;
            PNL_Controls.Enabled = true;
            SCB_Layer.Enabled = true;
        }
        #endregion

        private void LinieAnzeigen()
        {
            // The row panel and its named cells are found by LayerNameWork. The line preview is
            // drawn in black, while the swatch shows the real colour.
            Control obmenoControl = PNL_Controls.Controls[LayerNameWork];
            Control lbl = obmenoControl.Controls["LBL_Farbe"];
            lbl.BackColor = System.Drawing.Color.FromArgb(neuerLayer.PenColor.Red, neuerLayer.PenColor.Green, neuerLayer.PenColor.Blue);
            UC_Linie ucLinie = (UC_Linie)obmenoControl.Controls["UC_Linie"];
            ucLinie.Aktualisieren(neuerLayer.LineType, neuerLayer.LineWeight, new vdColor(System.Drawing.Color.Black));
        }

        private void BTN_OK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form. The red close picture in the header is
            // wired to this handler too, so closing there keeps all changes.
            DialogResult = DialogResult.OK;
        }

        private void BTN_Layer_Hide_Click(bool FensterHide)
        {
            // Hides or shows the form depending on the flag.
            if (FensterHide)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        private void BTN_Layer_umbenennen_Click(object sender, EventArgs e)
        {
            // On a PC the selected row's name box becomes editable, and the layer is renamed as
            // the user types. Otherwise the on-screen keyboard edits the hidden TXT_Name, and on
            // OK the layer is renamed, stays selected and the list is rebuilt.
            TXT_Name.Text = LayerAuswahl;

            if (Maincontroller.Daten.IstEinPC)
            {
                if (PNL_Controls.Controls[LayerAuswahl] == null)
                {
                    return;     // keine Zeile, nichts umzubenennen
                }
                TextboxEingabe = TextboxFinden();
                TextboxEingabe.ReadOnly = false;
                TextboxEingabe.BackColor = Color.White;
                TextboxEingabe.TextChanged += new EventHandler(TextboxEingabe_TextChanged);
                TextboxEingabe.Select();
            }
            else
            {
                OBMENOTastatur.neueTastatur frmTastatur = new OBMENOTastatur.neueTastatur();
                frmTastatur.WelcheTextbox = TXT_Name;
                frmTastatur.Laendercode = Maincontroller.Daten.Laendereinstellung.Code;
                frmTastatur.MitTextAnzeige = true;
                if (frmTastatur.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ListeLayer[LayerAuswahl].Name = TXT_Name.Text;
                    LayerAuswahl = TXT_Name.Text;
                    AnzeigeAufbauen();
                }
            }
        }

        private void BTN_Meldung_OK_Click(object sender, EventArgs e)
        {
            // Gives the bottom buttons back to the user.
            PNL_Buttons.Enabled = true;
        }

        private void LBL_Kopf_MouseDown(object sender, MouseEventArgs e)
        {
            FensterBewegen = true;
            MausPosition = new Point(e.X, e.Y);
        }

        private void LBL_Kopf_MouseMove(object sender, MouseEventArgs e)
        {
            // Formular mit der Kopfzeile bewegen.
            if (FensterBewegen)
            {
                // The form follows the screen cursor, minus the grip offset stored on MouseDown.
                Location = new Point(System.Windows.Forms.Control.MousePosition.X - MausPosition.X,
                                     System.Windows.Forms.Control.MousePosition.Y - MausPosition.Y);
            }
        }

        private void LBL_Kopf_MouseUp(object sender, MouseEventArgs e)
        {
            FensterBewegen = false;
        }

        /// <summary>
        /// Only Frozen and Lock are set back from the snapshot, and only for layers that are listed
        /// and not deleted. Deletions, renames, new layers and colour or line changes stay as they
        /// are.
        /// </summary>
        private void BTN_Abbruch_Click(object sender, EventArgs e)
        {
            // alle wieder auf unsichtbar und Gesperrt zurücksetzen
            // Keine Meldung vom Layer Aus/Einblenden erzeugen
            foreach (vdLayer Layer in Maincontroller.Daten.aktuellesDokument.Layers)
            {
                if (!Layer.Deleted)
                {
                    if (!Maincontroller.Daten.OBMENOLayer & (Layer.Name.Equals("0") | Layer.Name.StartsWith("OBMENO_Pilot") & !(Layer.Name.StartsWith("OBMENO_Pilot_DGM"))))
                    {
                        continue; // die Layer "0" reden nur stören
                    }
                    if (!FrozenOriginal.ContainsKey(Layer.Name))
                    {
                        continue; // dieser Layer wurde nicht angezeigt
                    }
                    Layer.Frozen = FrozenOriginal[Layer.Name];
                    Layer.Lock = LockOriginal[Layer.Name];
                }
            }
            Maincontroller.Daten.aktuellesDokument.Redraw(true);

            // Closes the modal form with Cancel after the document has been redrawn in its
            // restored state.
            DialogResult = DialogResult.Cancel;
        }
        private void IstAusgewaehlt(bool IstAusgewaehlt)
        {
            // Sets the whole form's background to Gainsboro when true or White when false.
            if (IstAusgewaehlt)
            {
                BackColor = Color.Gainsboro;
            }
            else
            {
                BackColor = Color.White;
            }
        }

        private void BTN_Layer_Gruppieren_Click(object sender, EventArgs e)
        {
            // The dialog reads the list through the shared data. A Retry result means the groups
            // changed, so the file is read again and the rows are rebuilt.
            Maincontroller.Daten.ListeLayer = ListeLayer;
            FRM_LayerGruppen Dialog = new FRM_LayerGruppen();
            if (Dialog.ShowDialog() == DialogResult.Retry)
            {
                LayerGruppenLesen();
                AnzeigeAufbauen();
            }
        }

        private void Layer_Resize(object sender, EventArgs e)
        {
            // The scrollbar goes back to the top whenever the form is resized.
            SCB_Layer.Value = 0;
        }
        #endregion

        private void SpracheUmschalten()
        {
            // Each listed control is translated with the "Layer_" key prefix and the current
            // language code.
            Maincontroller.Daten.Laendereinstellung.UebersetzeObjekt("Layer_", LBL_Kopf);
            Maincontroller.Daten.Laendereinstellung.UebersetzeObjekt("Layer_", LBL_alle_Layer);
            Maincontroller.Daten.Laendereinstellung.UebersetzeObjekt("Layer_", LBL_Linie);
            Maincontroller.Daten.Laendereinstellung.UebersetzeObjekt("Layer_", LBL_neuer_Name);
            Maincontroller.Daten.Laendereinstellung.UebersetzeObjekt("Layer_", LBL_neuerLayerUber);
            Maincontroller.Daten.Laendereinstellung.UebersetzeObjekt("Layer_", LBL_neu_Farbe);
            Maincontroller.Daten.Laendereinstellung.UebersetzeObjekt("Layer_", BTN_neuer_Name_OK);
        }

        private void BTN_Schraffur_Click(object sender, EventArgs e)
        {
            // Toggles hatch visibility for the whole document, not per layer, and updates the
            // button colour to match.
            m_SchraffurAn = !m_SchraffurAn;
            BTN_Schraffur.BackColor = m_SchraffurAn ? Color.FromArgb(255, 204, 0) : Color.WhiteSmoke;
            obmeno.PaL.VDTools.CL_obmenoVDRAW.SetVisibilityOfAllHatches(Maincontroller.Daten.aktuellesDokument, m_SchraffurAn);
            Maincontroller.Daten.aktuellesDokument.Redraw(true);
        }

        private void LayerGruppenLesen()
        {
            // jetzt noch die Layer Gruppen lesen
            if (!String.IsNullOrEmpty(Maincontroller.Daten.PlanVerzeichniss) && Directory.Exists(Maincontroller.Daten.PlanVerzeichniss) &&
                File.Exists(Path.Combine(Maincontroller.Daten.PlanVerzeichniss, Maincontroller.Daten.GruppenDatei)))
            {
                Maincontroller.Daten.LayerCombiListe = obmeno.Util.Cl_XmlSerDeser<LayerCombi>.DeserializeXMLFile(Path.Combine(Maincontroller.Daten.PlanVerzeichniss, Maincontroller.Daten.GruppenDatei));
            }
        }

        private void PIC_Size_Click(object sender, EventArgs e)
        {
            // Full size maximizes the form and removes the size limits with (0,0). Going back to
            // normal sets both limits to AktuelleGroesse, the size worked out in Load, so the
            // normal window has a fixed size.
            FullSize = !FullSize;
            PIC_Size.Image = FullSize ? Properties.Resources.Reduced_Size : Properties.Resources.Full_Size;

            MinimumSize = FullSize ? new Size(0, 0) : AktuelleGroesse;
            MaximumSize = FullSize ? new Size(0, 0) : AktuelleGroesse;

            WindowState = (FullSize ? FormWindowState.Maximized : FormWindowState.Normal);
        }

        private void PNL_Controls_Scroll(object sender, ScrollEventArgs e)
        {
            // Keeps the separate scrollbar in step with the panel's own scrolling and repaints it.
            SCB_Layer.Value = PNL_Controls.VerticalScroll.Value;
            SCB_Layer.Invalidate();
        }
    }
}
