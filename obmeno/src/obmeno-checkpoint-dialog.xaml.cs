/*
 * A WPF dialog that has the user check a fix point: it lists the site's fix points, takes a pick
 * from the list or the drawing, receives a measured position from the host, shows the offset and,
 * on confirmation, appends a record to CheckPoints.xml in the site folder. The constructor decides
 * whether the check is due and shows the window only then: when no history loaded, when no key was
 * ever issued, when the newest entry's local date is before today, or when reading that entry
 * fails. Results leave through the PointSelected, Cancel and NewPoint events and the public fields
 * m_bCancel and m_clSelectedPoint. SetMeassureData reads m_clSelectedPoint, so a point must be
 * selected before it is called.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Forms;
using System.Drawing;
using VectorDraw.Professional.vdObjects;

using OBMENOMessageBoxen;
using obmeno.Util;
using obmeno.PaL;
using aldenor.VDRAW;

namespace obmeno
{
    /// <summary>
    /// Interaktionslogik für OBMENO_CheckPoint_Dialog.xaml
    /// </summary>
    public partial class OBMENO_CheckPoint_Dialog : Window
    {
        /// <summary>
        /// PointSelected fires whenever a point becomes the one to measure; Cancel on postponing or
        /// skipping; NewPoint when a plan point that is not a reference point is picked or the
        /// new-point button is pressed.
        /// </summary>
        public EventHandler PointSelected;
        public EventHandler Cancel;
        public EventHandler NewPoint;
        #region lokale Variablen
        /// <summary>
        /// True after postponing, skipping or rejecting a measurement; false after accepting one or
        /// requesting a new point.
        /// </summary>
        public bool                     m_bCancel = false;
        public CL_obmenoPoint              m_clSelectedPoint = null;
        private CL_obmenoFixAndStakeOutPoints  m_clFixAndStakeOutPoints	= null;
        private CL_obmenoCheckPoint             m_clmtsMeasurePoint				    = null;
        private CL_obmenoCheckPoints            m_clCheckPoints = null;
        private string                  m_PointID		= string.Empty;
        /// <summary>
        /// Set only by the constructor, so bMustCheck reflects the state at construction.
        /// </summary>
        private bool                    m_bMustCheck                    = false;
        private string                  m_Programm                      = string.Empty;
        private String                  m_CheckPointFilePath = string.Empty;
        private VectorDraw.Professional.vdObjects.vdDocument m_clVdDocument = null;
    
      
        #endregion
        /// <summary>
        /// Konstruktor for GUI-Designer
        /// </summary>
        private OBMENO_CheckPoint_Dialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="BaustellenPath">Pfad zum aktuellen Baustelle.</param>
        /// <param name="cl_obmenoFixAndStakeOutPoints">Fest- und Absteckpunkte der Baustelle</param>
        /// <param name="csProgramm">Programmname für die Kopfzeile</param>
        /// <param name="clVdDocument">Aktuelles Zeichnungsdokument</param>
        public OBMENO_CheckPoint_Dialog(string BaustellenPath, CL_obmenoFixAndStakeOutPoints cl_obmenoFixAndStakeOutPoints, string csProgramm, vdDocument clVdDocument)
        {
            //declaration in .xaml
            InitializeComponent();
            m_clVdDocument = clVdDocument;
            if (!string.IsNullOrEmpty(csProgramm))
                lbl_Kopf.Content = csProgramm + " - Punkt überprüfen";

            if (cl_obmenoFixAndStakeOutPoints != null)
            {
                m_clFixAndStakeOutPoints = cl_obmenoFixAndStakeOutPoints;
                // Without fix points this path stays empty, and Save then writes nothing.
                m_CheckPointFilePath = System.IO.Path.Combine(BaustellenPath, "CheckPoints.xml");

                if (File.Exists(m_CheckPointFilePath))
                    m_clCheckPoints = Cl_XmlSerDeser<CL_obmenoCheckPoints>.DeserializeXMLFile(m_CheckPointFilePath);

                LoadReferencePoints();

            }

            
            // No history: create an empty one, write it at once so the file exists, and show the
            // dialog.
            if (m_clCheckPoints == null)
            {
                m_clCheckPoints = new CL_obmenoCheckPoints(m_CheckPointFilePath);
                m_clCheckPoints.Save();
                m_bMustCheck = true;

                Show();
            }            
            else
            {              
                // MaxKey 0 means no key was ever issued, so nothing has been recorded yet.
                if (m_clCheckPoints.CheckPoints.MaxKey == 0)
                {
                    m_bMustCheck = true;

                    Show();
                }              
                else
                {
                    try
                    {
                        // The newest record sits under MaxKey and only its local calendar date is
                        // compared: an entry from 23:59 yesterday makes the check due today, while
                        // any entry from today, including an unmeasured one from
                        // btn_HeuteNicht_Click, suppresses it.
                        DateTime df = m_clCheckPoints.CheckPoints.CheckPointEntries[m_clCheckPoints.CheckPoints.MaxKey].PC_Time.Date;
                        DateTime dn = DateTime.Now.Date;
                        if (df < dn)
                        {
                            m_bMustCheck = true;

                            Show();
                        }
                    }
                    catch
                    {
                        // Any failure reading the newest record counts as a due check.
                        m_bMustCheck = true;
                        Show();
                    }
                }

            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // The window's style dictionary is merged when the window loads.
            Uri u = new Uri("pack://application:,,,/OBMENO-WPF;component/Resources/Template_OBMENO-Pilot-PAD.xaml", UriKind.RelativeOrAbsolute);
            this.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = u });
           
        }
        /// <summary>
        /// Schließt das Fenster beim anklicken des Logos.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picOBMENO_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the logo behaves like the postpone button: it sets m_bCancel, raises Cancel
            // and closes.
            btn_Später_Click();  
        }
        /// <summary>
        /// Erlaubt das Verschieben des Fensters.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbl_Kopf_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        private void LoadReferencePoints()
        {
            // Only fix points are offered as reference points; stake-out points are not listed.
            foreach (CL_obmenoPoint ReferencePoint in m_clFixAndStakeOutPoints.FixPoints.PointEntries.Values)
            {
                LV_PunktListe.Items.Add(ReferencePoint);
            }
        }
        /// <summary>
        /// Wird ausgelöst wenn im Listview ein anderer Punkt ausgewählt wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LV_PunktListe_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection, as btn_NewPoint_Click does, lands in the else branch and
            // resets the instruction to step 1.
            if (LV_PunktListe.SelectedItem !=null)
            {
                m_clSelectedPoint = (CL_obmenoPoint)LV_PunktListe.SelectedItem;
                m_PointID = m_clSelectedPoint.Attributes.PointNo;
                PointIsSelected();
            }
            else
            {
                txt_Anleitung.Text = "1. Punkt auswählen"; 
            }
        }
        /// <summary>
        /// Gibt zurück ob eine Prüfung des Festpunktes notwendig ist.
        /// </summary>
        public bool bMustCheck
        {
            get { return m_bMustCheck; }
        }
        /// <summary>
        /// Gibt den ausgewählten Punkt zurück.
        /// </summary>
        public CL_obmenoPoint GetPoint
        {
            get{return m_clSelectedPoint;}
        }
        /// <summary>
        /// Übernimmt den im Plan gewählten Punkt.
        /// </summary>
        /// <param name="PointfromPlan">CL_obmenoPoint-Objekt</param>
        public void SetPoint(CL_obmenoPoint PointfromPlan)
        {
            // With reference points listed, only a plan point coded "Reference" is accepted: the
            // list row with the same PointNo is selected, which itself fires SelectionChanged, and
            // then the plan point becomes the selection. Any other point's drawing entity is
            // passed to HighLightEntity with false and NewPoint is raised. With an empty list
            // every plan point is accepted.
            if (LV_PunktListe.Items.Count > 0)
            {
                if (PointfromPlan.Attributes.Code == "Reference")
                {
                    foreach (CL_obmenoPoint ReferencePoint in LV_PunktListe.Items)
                    {
                        if (ReferencePoint.Attributes.PointNo == PointfromPlan.Attributes.PointNo)
                            LV_PunktListe.SelectedItem = ReferencePoint;
                    }
                    // If the row selection changed above, PointIsSelected has already run once, so
                    // PointSelected fires twice for one pick.
                    m_clSelectedPoint = PointfromPlan;
                    m_PointID = m_clSelectedPoint.Attributes.PointNo;
                    PointIsSelected();
                }
                else
                {
                    CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, PointfromPlan.Attributes.VdrawHandle, false);
                    NewPoint(this, EventArgs.Empty);
                }
            }
            else
            {
                m_clSelectedPoint = PointfromPlan;
                m_PointID = m_clSelectedPoint.Attributes.PointNo;
                PointIsSelected();
            }
        }
        /// <summary>
        /// Schaltet die Steuerelemente in der View um.
        /// </summary>
        private void PointIsSelected()
        {
            txt_Anleitung.Text = "2. Ausgewählten Festpunkt aufsuchen und Messung auslösen";
            if (PointSelected != null)
                PointSelected(this,EventArgs.Empty);
        }
        /// <summary>
        /// Schreibt die gemessenen Punktdaten im XML-File.
        /// </summary>
        /// <param name="Point">CL_obmenoPoint-Objekt</param>
        /// <param name="PC_Time_Now">Lokale Zeit</param>
        /// <param name="UTC_Time"></param>
        public void SetMeassureData(CL_obmenoPoint Point, DateTime PC_Time_Now, DateTime UTC_Time)
        {
            // Builds the record from the selected reference point and the measured point; a null
            // m_clSelectedPoint makes this throw.
            m_clmtsMeasurePoint = new CL_obmenoCheckPoint();
            m_clmtsMeasurePoint.ReferencePoint = m_clSelectedPoint.obmenoPoint;
            m_clmtsMeasurePoint.MeassurPoint = Point;
            m_clmtsMeasurePoint.PC_Time = PC_Time_Now;
            m_clmtsMeasurePoint.ReferencePointID = m_PointID;
            m_clmtsMeasurePoint.UTC_Time = UTC_Time;
            m_clmtsMeasurePoint.IsMeasure = true; 
            
            //Abstand berechnen
            m_clmtsMeasurePoint.dX = (Point.obmenoPoint.X - m_clSelectedPoint.obmenoPoint.X);
            m_clmtsMeasurePoint.dY = (Point.obmenoPoint.Y - m_clSelectedPoint.obmenoPoint.Y);
            m_clmtsMeasurePoint.dZ = (Point.obmenoPoint.Z - m_clSelectedPoint.obmenoPoint.Z);



            using (var myMessageBox = new OBMENOMessageBoxen.ObmenoMessageBox(
                      MsgTitle.Information, 
                        ButLayout.OKCancel, 
                        "Ihre Genauigkeit liegt bei: \n R: " + m_clmtsMeasurePoint.dX.ToString("F2") +
                        "m\n H: " + m_clmtsMeasurePoint.dY.ToString("F2")+
                        "m\n Z: " + m_clmtsMeasurePoint.dZ.ToString("F2")+
                        "m\n\nMessung so übernehmen?",
                         new System.Drawing.Point(500 , 200), 
                         new System.Drawing.Size(720, 560 )
       
                                 ))
             {
                 // OK appends the record under the next key, writes the file, then hides and
                 // closes the window. Any other result leaves the window open with m_bCancel true
                 // and raises PointSelected again.
                 myMessageBox.ShowDialog();
                 if (myMessageBox.DialogResult == System.Windows.Forms.DialogResult.OK)
                 {
                     m_clCheckPoints.AddAndSave(m_clmtsMeasurePoint);
                     m_bCancel = false;
                     this.Hide();
                 }
                 else
                 {
                     m_bCancel = true;
                     this.PointIsSelected();
                     return; 
                 }
             }
            this.Close();
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Closes the window as soon as it becomes visible when no fix points were given; the
            // constructor may still have shown it through the empty-history branch.
            if ((bool)e.NewValue && m_clFixAndStakeOutPoints == null) this.Close();
        }

        private void btn_Später_Click(object sender, RoutedEventArgs e)
        {
            btn_Später_Click();          
        }
        private void btn_Später_Click()
        {
            // Postponing records nothing, unlike btn_HeuteNicht_Click, so a newly built dialog
            // will again find the check due.
            m_bCancel = true;
            Cancel(this, EventArgs.Empty);
            this.Close();
        }

        private void btn_NewPoint_Click(object sender, RoutedEventArgs e)
        {
            m_bCancel = false;
            LV_PunktListe.SelectedIndex = -1;
            NewPoint(this, EventArgs.Empty);
        }

        private void btn_HeuteNicht_Click(object sender, RoutedEventArgs e)
        {
            // Stores an unmeasured entry stamped now. Because the constructor checks only the
            // newest entry's date, this skips the check for the rest of today. Its offsets keep
            // the 99.9 defaults.
            CL_obmenoCheckPoint Mt = new CL_obmenoCheckPoint();
            Mt.PC_Time = DateTime.Now;
            Mt.IsMeasure = false; 
           
            m_clCheckPoints.AddAndSave(Mt);
            m_bCancel = true;
            Cancel(this, EventArgs.Empty);
            this.Close();
        }



    }
}
