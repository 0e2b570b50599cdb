using System.Collections.Generic;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace ZendeTra
{
    /// <summary>
    /// Gemeinsame Daten der Layer-Dialoge: das Dokument, die Einstellungen des Aufrufers und die
    /// Layer-Gruppen aus der Gruppendatei im Planverzeichnis.
    /// </summary>
    public class Maincontroller
    {
        OBMENO_Sprache.FRM_Sprache m_LaenderEinstellung = new OBMENO_Sprache.FRM_Sprache();
        LayerCombi m_LayerCombiListe = new LayerCombi();
        Dictionary<string, string> m_LayerGruppe = new Dictionary<string, string>();
        // static Variable
        private static Maincontroller Instanz;
        /// <summary>
        /// Legt die gemeinsame Instanz beim ersten Zugriff an; jeder weitere liefert dieselbe.
        /// </summary>
        public static Maincontroller Daten
        {
            get  // Statische Getter
            {
                if (Instanz == null)
                    Instanz = new Maincontroller();
                return Instanz;
            }
        }
        public Maincontroller()
        {
        }
        public OBMENO_Sprache.FRM_Sprache Laendereinstellung
        {
            get { return m_LaenderEinstellung; }
            set { m_LaenderEinstellung = value; }
        }
        public vdDocument aktuellesDokument { get; set; }
        public string PlanVerzeichniss { get; set; }
        public bool IstEinPC { get; set; }
        public bool OBMENOLayer { get; set; }
        public bool Navi { get; set; }
        /// <summary>
        /// Name der Gruppendatei im Planverzeichnis
        /// </summary>
        public string GruppenDatei { get; set; } = "LayerGruppen.xml";
        /// <summary>
        /// Die angezeigten Layer, für den Gruppen-Dialog
        /// </summary>
        public Dictionary<string, vdLayer> ListeLayer { get; set; } = new Dictionary<string, vdLayer>();
        /// <summary>
        /// Die Gruppen aus der Gruppendatei. Setzen füllt LayerGruppe neu; null heisst keine Gruppen.
        /// </summary>
        public LayerCombi LayerCombiListe
        {
            get { return m_LayerCombiListe; }
            set
            {
                m_LayerCombiListe = value ?? new LayerCombi();
                m_LayerGruppe.Clear();
                foreach (KeyValuePair<string, einEintrag> Gruppe in m_LayerCombiListe)
                {
                    foreach (string LayerName in Gruppe.Value.LayerListe)
                    {
                        m_LayerGruppe[LayerName] = Gruppe.Key;
                    }
                }
            }
        }
        /// <summary>
        /// Layername → Name seiner Gruppe
        /// </summary>
        public Dictionary<string, string> LayerGruppe
        {
            get { return m_LayerGruppe; }
        }
        /// <summary>
        /// Gruppenname → ihre Layer
        /// </summary>
        public Dictionary<string, einEintrag> GruppeLayer
        {
            get { return m_LayerCombiListe; }
        }
    }
}
