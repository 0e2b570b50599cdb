/*
 * A WPF window that works as a touch-friendly file picker for loading, saving, exporting and
 * importing files. The caller sets the public properties or uses a constructor, and then shows the
 * window. Window_Loaded applies the style, configures the file-name row for the DialogType and
 * fills the filter combo box from FilterListe. The tree view is rebuilt from WorkingDirectory when
 * the filter changes and during folder navigation. Tree items carry their paths in Tag, child
 * folders and files are loaded only when an item expands, and btn_OK_Click turns WorkingDirectory
 * and the typed name into FileComplete, FileName, FilePath and SaveAs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Media;
using OBMENOMessageBoxen;
using System.Windows.Interop;
using System.Linq;
using OBMENOTastatur;

namespace MelneRen
{
    public partial class Transfer : Window
    {
        //************ Hilfsvariablen ***************************************************************
        private class Win32
        {
            /// <summary>
            /// Flag values for SHGetFileInfo. GetIconOfFile_Folder combines SHGFI_ICON with
            /// SHGFI_LARGEICON, so SHFILEINFO.hIcon receives a large icon handle.
            /// </summary>
            public const uint SHGFI_ICON = 0x100;
            public const uint SHGFI_LARGEICON = 0x0; // 'Large icon
            public const uint SHGFI_SMALLICON = 0x1; // 'Small icon
            public const uint SHGFI_EXTRALARGE = 0x2; // 'Extra large icon

            /// <summary>
            /// Shell call that fills the SHFILEINFO passed by reference. The caller supplies the
            /// struct size in cbSizeFileInfo, taken from Marshal.SizeOf.
            /// </summary>
            [DllImport("shell32.dll")]
            public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
        }
        /// <summary>
        /// Managed mirror of the shell's file-info record, passed by reference to SHGetFileInfo.
        /// The field order and the fixed string sizes set the marshalled layout, and that layout
        /// must match what the shell writes.
        /// </summary>
        public struct SHFILEINFO
        {
            /// <summary>
            /// Icon handle filled in when SHGFI_ICON is requested, then wrapped by Icon.FromHandle.
            /// </summary>
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;

            /// <summary>
            /// ByValTStr with SizeConst makes these strings fixed inline character buffers of 260
            /// and 80 characters instead of pointers.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

        /// <summary>
        /// Icon cache filled by GetBitmapOfFile_Folder. It is keyed by file extension for files, by
        /// ".directory" for folders and by the raw path for anything else, so every file with the
        /// same extension shows the icon fetched first.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, ImageSource> imageDir = new Dictionary<string, ImageSource>();

        private string m_selectedPath = String.Empty;
        private string m_saveAs = String.Empty;
        private DialogType m_LoadSave = DialogType.Laden;
        private string m_FileName = String.Empty;
        private string m_FileComplete = String.Empty;
        private string m_Titel = String.Empty;
        private String m_DefaultExt = String.Empty;
        /// <summary>
        /// Pipe-separated pairs of display text and pattern, parsed by FilterGenerieren. The
        /// default gives a single entry that matches every file.
        /// </summary>
        private String m_Filter = "Alle Dateien (*.*)|*.*";
        
        private string m_InitialDirectory = "C:\\";
        /// <summary>
        /// Optional second source of pipe-separated filter pairs, appended after m_Filter. After OK
        /// it is overwritten with the display text of the chosen filter.
        /// </summary>
        private string m_VDVersion = String.Empty;
        private bool m_OverwritePrompt = true;
        private bool m_AddExtension = true;
        private bool m_PreviewWindow = false;
        private string m_OKButtonText = "OK";
        private string m_LBLExportText = String.Empty;
        /// <summary>
        /// -1 lets FilterFuellen pick the filter from the file name or DefaultExt. Values that are
        /// too large are treated the same way. CBO_Filter_SelectionChanged writes the chosen index
        /// back here.
        /// </summary>
        private int m_nFilterIndex = -1;
        private bool m_bShowFiles = true;
        private Dictionary<string, ImageSource> SymbolList = new Dictionary<string, System.Windows.Media.ImageSource>();
        private bool m_pc = false;
        private bool m_GetOnlyDirectory = false;

        private string m_FilePath = String.Empty;
        private string m_FileDirectory = String.Empty;

        private ClickController click = new ClickController();
        private string BilderTypen = ".jpg;.png;.bmp;.ico;.gif;.tif";
      
        /// <summary>
        /// Maps format names to file extensions. Several DXF names share ".dxf", so the values are
        /// not unique.
        /// </summary>
        private Dictionary<string, string> VDVersionListe = new Dictionary<string, string>()
        {
            {"VDML" , ".vdml"},
            {"vdcl" , ".vdcl"},
            {"VDF" , ".vdf"},
            {"VDI" , ".vdi"},
            {"DXF 2010", ".dxf"},
            {"DXF 2004", ".dxf"},
            {"DXF 2000", ".dxf"},
            {"DXF12", ".dxf"},
            {"WMF", ".wmf"},
            {"EMF", ".emf"},
            {"BMP", ".bmp"},
            {"GIF", ".gif"},
            {"JPG", ".jpg"},
            {"TIF", ".tif"},
            {"PNG", ".png"},
            {"ICO", ".ico"},
            {"SVG", ".svg"},
            {"PDF", ".pdf"},
            {"HP-GL", ".HPG"},
        };

        private Dictionary<string, int> IconListe = new Dictionary<string, int>();
        private IList<string> UsbDrives = new List<string>();
        /// <summary>
        /// Display text to pattern string, with the leading '*' removed, for example "Bilder" -&gt;
        /// ".jpg;*.png". Keys must be unique because FilterGenerieren uses Add, which throws on a
        /// duplicate key.
        /// </summary>
        private Dictionary<string, string> FilterListe = new Dictionary<string, string>();
        private string AuswahlFilter = String.Empty;
        private DriveType m_driveType = DriveType.normal; //Default
        /// <summary>
        /// Preview grid highlighted last, kept so Bild_Click can reset its background when another
        /// picture is clicked.
        /// </summary>
        private Panel letzteAuswahl = null;

        private Boolean BildLaden = false;
        private Boolean FensterBewegen = false;
        private Boolean LadenDialog = true;
        private Boolean DateiAusgewaehlt = false;
        /// <summary>
        /// Serves as both header and Tag of the "up one folder" tree entry. folder_Expanded and
        /// foldersView_SelectedItemChanged recognise that entry by comparing Tag with "..".
        /// </summary>
        private string ParentAnzeige = "..";

        /// <summary>
        /// Central navigation state, holding either a folder or a selected file path. The tree
        /// handlers and Bild_Click update it, TreeView_erstellen builds from it, and btn_OK_Click
        /// derives every result from it.
        /// </summary>
        private string WorkingDirectory = ""; //Wo nach dem letzen Öffnen des Dialoges stehen ist
        private System.Drawing.Point MausPosition;

        //************ Methoden ***************************************************************

        #region Konstruktoren
        //*** Konstruktoren *******************************************

        public Transfer()
        {
            // All named controls used below, such as CBO_Filter, foldersView and txt_Dateiname,
            // exist only after this call, so every other constructor chains here first.
            InitializeComponent();
        }

        #endregion


        #region Bildschirmanpassung
        //*** Bildschirmanpassung / Kontrolle **************************************************************

        public void _Style()
        {
            ResourceDictionary resourceDictionary;
            // m_pc chooses between the PC and the PAD template. The PC property therefore has to
            // be set before the window loads, because _Style runs from Window_Loaded.
            if (m_pc == false) resourceDictionary = new ResourceDictionary() { Source = new Uri("pack://application:,,,/OBMENO-WPF;component/Resources/Template_OBMENO-Pilot-PAD.xaml", UriKind.RelativeOrAbsolute) };
            else resourceDictionary = new ResourceDictionary() { Source = new Uri("pack://application:,,,/OBMENO-WPF;component/Resources/Template_OBMENO-Pilot-PC.xaml", UriKind.RelativeOrAbsolute) };

            try
            {
                this.Resources.MergedDictionaries.Add(resourceDictionary);
            }
            catch { }
        }

        public void _Größe()
        {
            // Caps the height 50 pixels below the primary screen height, so the buttons stay
            // reachable.
            this.MaxHeight = SystemParameters.PrimaryScreenHeight - 50;
        }

        #endregion

        #region Eventhandler

        private void pic_OBMENO_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the logo closes the window as a cancel, the same as btn_Cancel_Click.
            DialogResult = false;
        }

        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Each DialogType branch fills the result fields from WorkingDirectory and txt_Dateiname.
        /// A plain return leaves the window open, for example when no file is selected or an
        /// overwrite is declined. Only reaching the end sets DialogResult to true.
        /// </summary>
        private void btn_OK_Click(object sender, RoutedEventArgs e)
        {
            if (m_LoadSave == DialogType.Speichern)
            {
                //Workingdirectory immer Zielpfad
                if (!string.IsNullOrEmpty(Path.GetExtension(WorkingDirectory))) WorkingDirectory = WorkingDirectory.Substring(0, WorkingDirectory.LastIndexOf("\\"));

                //wenn AddExtension = Flag gesetzt, dann Endung dranfügen, falls nicht vorhanden
                if (m_AddExtension == true)
                {
                    // A name that already contains a dot is taken as having an extension and is
                    // left unchanged.
                    if (!txt_Dateiname.Content.ToString().Contains("."))
                    {
                        // The first pattern of the filter value is appended: FilterGenerieren
                        // removed its leading '*', so "*.dxf" is stored as ".dxf" and "plan"
                        // becomes "plan.dxf". A wildcard pattern such as ".*" adds nothing. A
                        // value without a dot gets one added in front.
                        string Endung = EndungAusFilter(FilterListe[CBO_Filter.SelectedItem.ToString()]);
                        if (Endung.Contains("."))
                        {
                            txt_Dateiname.Content = txt_Dateiname.Content.ToString() + Endung;
                        }
                        else if (!string.IsNullOrEmpty(Endung))
                        {
                            txt_Dateiname.Content = txt_Dateiname.Content.ToString() + "." + Endung;
                        }
                    }
                }
                //keine Endung vorgegeben, Endung aus Dateinamen holen

                if (!txt_Dateiname.Content.ToString().Contains("."))
                {
                    // This branch is reached only while the name still has no dot, for example
                    // with AddExtension off. Even then the filter's first extension (none for a
                    // wildcard) is appended to build the full path.
                    m_FileComplete = Path.Combine(WorkingDirectory, txt_Dateiname.Content.ToString().Trim() + EndungAusFilter(FilterListe[CBO_Filter.SelectionBoxItem.ToString()]));
                    // The name, folder, SaveAs and SelectedPath results are all derived from the
                    // same combined path, so they always agree with each other.
                    m_FileName = Path.GetFileName(m_FileComplete);
                    m_FilePath = Path.GetDirectoryName(m_FileComplete);
                    m_saveAs = m_FileName;
                    m_selectedPath = m_FilePath;

                    // The overwrite question is asked only for an existing file and only while
                    // OverwritePrompt is on.
                    if (File.Exists(m_FileComplete))
                    {
                        if (m_OverwritePrompt == true)
                        {
                            using (ObmenoMessageBox msgbox = new ObmenoMessageBox(MsgTitle.Info, ButLayout.YesNo, "Die Datei ist schon vorhanden. \n\nDatei überschreiben?", new System.Drawing.Point(0, 0), new System.Drawing.Size(720, 560)))
                            {
                                msgbox.ShowDialog();
                                // Any answer other than OK leaves the dialog open so another name
                                // can be chosen. DialogResult has not been set yet at this point.
                                if (msgbox.DialogResult != System.Windows.Forms.DialogResult.OK) return;
                            }
                        }
                    }
                }
                else
                {
                    // The name already carries an extension, so it is combined with the folder as
                    // typed, without Trim.
                    m_FileComplete = Path.Combine(WorkingDirectory, txt_Dateiname.Content.ToString());
                    m_FileName = Path.GetFileName(m_FileComplete);
                    m_FilePath = Path.GetDirectoryName(m_FileComplete);
                    m_saveAs = m_FileName;
                    m_selectedPath = m_FilePath;

                    if (File.Exists(m_FileComplete))
                    {
                        if (m_OverwritePrompt == true)
                        {
                            using (ObmenoMessageBox msgbox = new ObmenoMessageBox(MsgTitle.Info, ButLayout.YesNo, "Die Datei ist schon vorhanden. \n\nDatei überschreiben?", new System.Drawing.Point(0, 0), new System.Drawing.Size(720, 560)))
                            {
                                msgbox.ShowDialog();
                                if (msgbox.DialogResult != System.Windows.Forms.DialogResult.OK) return;
                            }
                        }
                    }
                }
            }

            // Export takes WorkingDirectory as it is, folder or file. SaveAs comes from the typed
            // name or, if that is empty, from the last path segment without its extension:
            // "C:\Export\Teil.dxf" gives "Teil".
            if (m_LoadSave == DialogType.Export)
            {
                if (string.IsNullOrEmpty(txt_Dateiname.Content.ToString()))
                {
                    m_saveAs = Path.GetFileNameWithoutExtension(WorkingDirectory);
                }
                else
                {
                    m_saveAs = txt_Dateiname.Content.ToString();
                }
                m_FileComplete = WorkingDirectory;
                m_FileName = Path.GetFileName(m_FileComplete);
                m_FilePath = Path.GetDirectoryName(m_FileComplete);
            }

            if (m_LoadSave == DialogType.Import)
            {
                // Import needs a file-like selection. A path without an extension, such as a plain
                // folder, leaves the dialog open.
                if (string.IsNullOrEmpty(Path.GetExtension(WorkingDirectory))) return;

                if (string.IsNullOrEmpty(txt_Dateiname.Content.ToString()))
                {
                    m_saveAs = Path.GetFileNameWithoutExtension(WorkingDirectory);
                }
                else
                {
                    m_saveAs = txt_Dateiname.Content.ToString();
                }
                m_FileComplete = WorkingDirectory;
                m_FileName = Path.GetFileName(m_FileComplete);
                m_FilePath = Path.GetDirectoryName(m_FileComplete);
            }

            if (m_LoadSave == DialogType.Laden)
            {
                // A selection without an extension counts as a folder. It is accepted only when
                // GetOnlyDirectory is set, and then only SelectedPath is filled and FileComplete
                // keeps its previous value.
                if (string.IsNullOrEmpty(Path.GetExtension(WorkingDirectory)))
                {
                    if (m_GetOnlyDirectory == true) m_selectedPath = WorkingDirectory;
                    else return;
                }
                else
                {
                    // A file was selected, so it becomes the result directly, and its folder is
                    // stored as the selected path.
                    m_FileComplete = WorkingDirectory;
                    m_FileName = Path.GetFileName(m_FileComplete);
                    m_FilePath = Path.GetDirectoryName(m_FileComplete);
                    m_saveAs = m_FileName;
                    m_selectedPath = m_FilePath;
                }
            }

            DialogResult = true;
            // CBO_Filter holds plain strings, so SelectedValue is the display text of the chosen
            // filter.
            m_VDVersion = CBO_Filter.SelectedValue.ToString();
        }

        #endregion

        /// <summary>
        /// Returns the first pattern of a filter value, or an empty string if that pattern is a
        /// wildcard. FilterGenerieren strips only the leading '*' of the whole value, so
        /// "*.jpg;*.png" is stored as ".jpg;*.png" and yields ".jpg", while ".*" yields "".
        /// </summary>
        private string EndungAusFilter(string filterWert)
        {
            string endung = filterWert.Split(';')[0];
            if (endung.Contains("*")) return string.Empty;
            return endung;
        }

        #region Öffentliche Eigenschaften

        /// <summary>
        /// Write-only switch read by _Style to choose the PC or the PAD template.
        /// </summary>
        public bool PC
        { set { m_pc = value; } }

        public bool GetOnlyDirectory
        { set { m_GetOnlyDirectory = value; } }

        /// <summary>
        /// The setter also writes the label, which is possible because every constructor runs
        /// InitializeComponent first.
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; txt_Dateiname.Content = m_FileName; }
        }
        /// <summary>
        /// Derived from the full path set by btn_OK_Click. It is an empty string until a file has
        /// been confirmed.
        /// </summary>
        public string FileExtension
        {
            get 
            {
                string Erw = string.Empty;
                if (m_FileComplete != null) { Erw = Path.GetExtension(m_FileComplete); }
                return Erw; 
            }
        }

        /// <summary>
        /// After a folder-only load, FileComplete stays empty, so the folder is taken from
        /// SelectedPath instead.
        /// </summary>
        public string FilePath
        {
            get
            {
                string FolderPath = string.Empty;
                if (!string.IsNullOrEmpty(m_FileComplete)) { FolderPath = m_FilePath; }
                else { FolderPath = SelectedPath; }
                return FolderPath; ;
            }
        }

        public string FileComplete
        { get { return m_FileComplete; } }

        public string FileDirectory
        { get { return m_FilePath; } }

        public string Title
        { set { m_Titel = value; } }

        public String DefaultExt
        { get { return m_DefaultExt; } set { m_DefaultExt = value; } }

        public string Filter
        { set { m_Filter = value; } }

        /// <summary>
        /// Also resets the navigation start point. Window_Loaded copies m_InitialDirectory into
        /// WorkingDirectory again anyway.
        /// </summary>
        public string InitialDirectory
        { set { m_InitialDirectory = value; WorkingDirectory = m_InitialDirectory; } }

        public string VDVersion
        { get { return m_VDVersion; } set { m_VDVersion = value; } }

        public int FilterIndex
        { get { return m_nFilterIndex; } set { m_nFilterIndex = value; } }

        public bool OverwritePrompt
        { set { m_OverwritePrompt = value; } }

        public bool AddExtension
        { set { m_AddExtension = value; } }

        public bool PreviewWindow
        { set { m_PreviewWindow = value; } }

        /// <summary>
        /// Builds the header from the current m_Titel, so Title has to be set first. Only Speichern
        /// gets its own prefix and clears LadenDialog; Export and Import keep "Laden : ".
        /// Window_Loaded later sets lbl_Kopf to m_Titel alone, replacing this text.
        /// </summary>
        public DialogType LoadSave
        { set 
            { 
                m_LoadSave = value; 
                lbl_Kopf.Content = "Laden : ";
                if (m_LoadSave == DialogType.Speichern) { lbl_Kopf.Content = "Speichern : "; LadenDialog = false; }

                lbl_Kopf.Content += m_Titel;
            }
        }

        public bool ShowFiles
        { set {m_bShowFiles = value; } }

        public string SelectedPath
        {
	        get { return m_selectedPath;}
	        set { m_selectedPath = value;}
        }

        public string SaveAs
        {
            get { return m_saveAs; }
            set{m_saveAs=value;}
        }
        #endregion

        #region Konstruktoren


        /// <summary>
        /// Standard Dialog
        /// </summary>
        /// <param name="buttonText"></param>
        /// <param name="driveType"></param>
        public Transfer(String buttonText, DriveType driveType)
            : this()
        {
            // Stores only the button text and the drive type. The folder stays at the "C:\"
            // default unless InitialDirectory is set.
            m_OKButtonText = buttonText;
            m_driveType = driveType;
        }

        /// <summary>
        /// An OpenDialog
        /// </summary>
        /// <param name="buttonText"></param>
        /// <param name="rootDir"></param>
        /// <param name="eineDatei"></param>
        /// <param name="Umbenennen"></param>
        public Transfer(String buttonText, string rootDir, bool eineDatei, bool Umbenennen)
            : this(buttonText, DriveType.normal, "", rootDir)
        {
        }

        /// <summary>
        /// A Save Dialog
        /// </summary>
        /// <param name="buttonText"></param>
        /// <param name="driveType"></param>
        /// <param name="defaultFileName"></param>
        public Transfer(String buttonText, DriveType driveType, String defaultFileName)
            : this()
        {
            // The default name is stored in m_saveAs, which Window_Loaded shows only for Export
            // dialogs.
            m_saveAs = defaultFileName;
            m_OKButtonText = buttonText;
            m_driveType = driveType;
        }

        /// <summary>
        /// A Save Dialog; temporary folder for the file being saved.
        /// </summary>
        /// <param name="buttonText"></param>
        /// <param name="driveType"></param>
        /// <param name="defaultFileName"></param>
        /// <param name="rootDir"></param>
        public Transfer(String buttonText, DriveType driveType, String defaultFileName, string rootDir)
            : this()
        {
            m_saveAs = defaultFileName;
            m_OKButtonText = buttonText;
            m_driveType = driveType;

            // Both fields are set so that navigation and the later reset in Window_Loaded start
            // from rootDir.
            m_InitialDirectory = rootDir;
            WorkingDirectory = rootDir;

        }

        /// <summary>
        /// Neuer Konstruktor standard OBMENO-Dialoge
        /// </summary>
        /// <param name="Pfad"></param>
        /// <param name="Datei"></param>
        /// <param name="Filter"></param>
        /// <param name="Speichern"></param>
        public Transfer(string Pfad, string Datei, string Filter, bool Speichern)
            : this()
        {
            // The file name is shown in txt_Dateiname by Window_Loaded only for a save dialog.
            // With Speichern false, m_LoadSave keeps its Laden default.
            m_FileName = Datei;
            m_Filter = Filter;
            m_InitialDirectory = Pfad;
            WorkingDirectory = Pfad;
            LadenDialog = !Speichern;
            if (Speichern) m_LoadSave = DialogType.Speichern;
        }
        #endregion

        #region Methoden zum generieren von Filterlisten und deren Auswahl
        /// <summary>
        /// Filterliste aus den übergebenen Strings generieren
        /// </summary>
        private void FilterGenerieren()
        {
            //Externer Filter String
            if (!String.IsNullOrEmpty(m_Filter))
            {
                string[] Elemente = m_Filter.Split('|');
                for (int nZaehler = 0; nZaehler < Elemente.Length -1; nZaehler += 2)
                {
                    FilterListe.Add(Elemente[nZaehler], Elemente[nZaehler + 1].TrimStart('*'));
                }
            }

            //Interner Version Filter
            if (!String.IsNullOrEmpty(m_VDVersion))
            {
                string[] Elemente = m_VDVersion.Split('|');
                for (int nZaehler = 0; nZaehler < Elemente.Length -1; nZaehler += 2)
                {
                    FilterListe.Add(Elemente[nZaehler], Elemente[nZaehler + 1].TrimStart('*'));
                }
            }
        }

        /// <summary>
        /// Lists the display texts in FilterListe order and picks the preselected index. When
        /// DefaultExt is set, the last filter whose value contains the shown name's extension or
        /// DefaultExt wins. With name "plan.pdf", DefaultExt ".dxf" and filters PDF then DXF, both
        /// match and index 1 is chosen. A valid FilterIndex overrides this.
        /// </summary>
        private void FilterFuellen()
        {
            //Filterliste generieren, entweder von ext. oder intern
            FilterGenerieren();

            int nIndex = 0;

            if (FilterListe != null)
            {
                foreach(KeyValuePair<string, string> Filter in FilterListe)
                {
                    CBO_Filter.Items.Add(Filter.Key);

                    if (txt_Dateiname.Content != null)
                    {
                        //Filter Auswahl Besonderheiten
                        if (!String.IsNullOrEmpty(m_DefaultExt))
                        {
                            // The single '&' and '|' evaluate both sides without short-circuiting.
                            // The Equals(string.Empty) guard keeps a missing extension from
                            // matching every filter, because Contains("") is always true.
                            if ((!Path.GetExtension(txt_Dateiname.Content.ToString()).Equals(string.Empty) &
                                Filter.Value.Contains(Path.GetExtension(txt_Dateiname.Content.ToString()))) | 
                                (!m_DefaultExt.Equals(string.Empty) & Filter.Value.Contains(m_DefaultExt)))
                             {
                                 nIndex = CBO_Filter.Items.Count - 1;
                             }
                        }
                    }
                }
            }

            //Filter Vorbelegung
            if (m_nFilterIndex == -1 || m_nFilterIndex >= CBO_Filter.Items.Count) CBO_Filter.SelectedIndex = nIndex;
            else CBO_Filter.SelectedIndex = m_nFilterIndex;

            // With no filter entries the combo box and its label are hidden.
            if (CBO_Filter.Items.Count == 0)
            {
                CBO_Filter.Visibility = System.Windows.Visibility.Hidden;
                lbl_Filter.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        #endregion

        #region TreeView generation

        /// <summary>
        /// Rebuilds the top level of the tree for a path. A path longer than 3 characters is below
        /// a drive root, and gets a ".." entry, Desktop, the user folder, Computer and the path
        /// itself, expanded and selected. A root path such as "C:\" or "C:" gets Desktop, the user
        /// folder and all drives. "C:\Daten" (8 characters) gets the full set.
        /// </summary>
        void TreeView_erstellen(string path)
        {
            if (path.Length > 3) //wenn nicht im Root
            {
                //Button "Ordner zurück"
                TreeViewItem item_zurueck = new TreeViewItem();
                // The ".." entry borrows the icon of the C:\Windows folder.
                ImageSource image_zurueck = GetBitmapOfFile_Folder("C:\\Windows\\");
                GetTreeView(ParentAnzeige, ParentAnzeige, image_zurueck, "zurueck",null);

            }

            //Desktop Ordner
            Icon ic_desktop = GetIconOfFile_Folder(System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            Bitmap bm_desktop = ic_desktop.ToBitmap();
            IntPtr hBitmap_desktop = bm_desktop.GetHbitmap();
            ImageSource ims_desktop = Imaging.CreateBitmapSourceFromHBitmap(hBitmap_desktop, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            GetTreeView("Desktop", System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop), ims_desktop,"desktop",null);

            //Eigene Dateien Ordner
            TreeViewItem item_eigeneDateien = new TreeViewItem();
            // The user folder is built as "C:\Users\" plus the account name, not looked up through
            // Environment.
            ImageSource ims_eigeneDateien = GetBitmapOfFile_Folder("C:\\Users\\" + System.Environment.UserName);
            GetTreeView("EigeneDateien", "C:\\Users\\"+ System.Environment.UserName, ims_eigeneDateien, "eigeneDateien",null);

            if (path.Length > 3) //wenn nicht im Root
            {//Button "Computer"
                TreeViewItem item_computer = new TreeViewItem();
                ImageSource ims_computer = GetBitmapOfFile_Folder(System.Environment.GetFolderPath(Environment.SpecialFolder.MyComputer));
                GetTreeView("Computer", "computer", ims_desktop, "computer",null);
            }

            //der selektierte Pfad
            if (path.Length > 3)
            {
                TreeViewItem item_selektiert = new TreeViewItem();
                Icon ic_selektiert = GetIconOfFile_Folder(path);
                Bitmap bm_selektiert = ic_selektiert.ToBitmap();
                IntPtr hBitmap_selektiert = bm_selektiert.GetHbitmap();
                ImageSource ims_selektiert = Imaging.CreateBitmapSourceFromHBitmap(hBitmap_selektiert, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                // The "root" case sets IsExpanded, which raises Expanded, so folder_Expanded loads
                // this folder's children straight away.
                GetTreeView(path, path, ims_selektiert, "root",item_selektiert);
            }

            if (path.Length <= 3)
            {
                search_drive();
            }
        }

        /// <summary>
        /// Lists each drive with a header such as "C:" and a Tag such as "C:\". The try surrounds
        /// the whole loop, so an exception for one drive ends the listing there.
        /// </summary>
        private void search_drive()
        {
            try
            {
                //Laufwerke im Treeview anzeigen
                foreach (System.IO.DriveInfo di in System.IO.DriveInfo.GetDrives())
                {
                    TreeViewItem item = new TreeViewItem();
                    String nam = di.ToString().Replace("\\", "");
                    String _path = di.ToString();
                    Icon ic = GetIconOfFile_Folder(nam);
                    Bitmap bm = ic.ToBitmap();
                    IntPtr hBitmap = bm.GetHbitmap();
                    ImageSource ims = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

                    GetTreeView(nam, _path, ims, "drive",null);
                }
            }
            catch { }
        }

        /// <summary>
        /// Baumansischt der Dateien im Treeview Aufbauen
        /// </summary>
        /// <param name="_path">Wo ausgehend Dateien gesucht werden</param>
        /// <param name="_item">Tree-Item, unter dem die gefundenen Einträge angelegt werden</param>
        private void search_folder(string _path, TreeViewItem _item)
        {
            try
            {
                //Ordner in gewähltem Ordner befüllen - im zweiten Durchlauf mit aktuellem Tree-Item
                foreach (string dir in Directory.GetDirectories(_path))
                {
                    System.IO.FileAttributes attr = System.IO.File.GetAttributes(dir);
                    if (!((attr & System.IO.FileAttributes.NotContentIndexed) == System.IO.FileAttributes.NotContentIndexed))
                    {
                        // The two Replace calls turn the full path into the folder name for both
                        // path forms. With _path "C:\Daten", "C:\Daten\Pläne" becomes "Pläne" in
                        // the first call. With _path "C:\", "C:\Windows" is matched only by the
                        // second call and also becomes "Windows".
                        string nam = dir.Replace(_path + "\\", "");
                        nam = nam.Replace(_path, "");
                        string _path1 = dir;
                        ImageSource ims = GetBitmapOfFile_Folder(dir);
                        GetTreeView(nam, _path1, ims,"",_item);
                    }
                }

                //File Ebene
                if (m_bShowFiles) search_file(_path, _item);
            }
            catch
            { }
         }

        /// <summary>
        /// Adds the files of _path that match the selected filter, either as tree items or, with
        /// PreviewWindow on, as picture tiles. PictureList is cleared first, so only the most
        /// recently expanded folder shows previews.
        /// </summary>
        private void search_file(string _path, TreeViewItem item)
        {
            try
            {
                PictureList.Children.Clear();

                foreach (string dir in Directory.GetFiles(_path))
                {
                    ImageSource ims = GetBitmapOfFile_Folder(dir);
                    string nam = dir.Replace(_path + "\\", "");
                    nam = nam.Replace(_path, "");
                    string _path1 = dir;

                    if (m_PreviewWindow == false)
                    {
                          //Prüfen ob die aktuelle Endung in der Filterliste enthalten ist
                          string Ext = Path.GetExtension(_path1);
                          // The extension is lower-cased and searched as a substring of the filter
                          // value. The != "" check is needed because an empty extension would
                          // match any value through Contains.
                          if ((FilterListe[CBO_Filter.SelectedItem.ToString()].Contains(Path.GetExtension(_path1).ToLower()) && Path.GetExtension(_path1) != ""))
                          {
                             GetTreeView(nam, _path1, ims, "",item);
                          }

                          // A wildcard filter lists every file, including files without an
                          // extension.
                          if (FilterListe[CBO_Filter.SelectedItem.ToString()].Contains(".*"))
                          {
                              GetTreeView(nam, _path1, ims, "",item);
                          }
                    }
                    else
                    {
                        //Prüfen ob die aktuelle Endung in der Filterliste enthalten ist
                        if (FilterListe[CBO_Filter.SelectedItem.ToString()].Contains(Path.GetExtension(dir).ToLower()))
                        {
                            //Bild Erstellen
                            PicturePreviewIcon Preview = new PicturePreviewIcon(dir);
                            PictureList.Children.Add(Preview);

                            // Clicking a tile goes to Bild_Click, which selects that picture's
                            // file.
                            Preview.ClickDelegate += new Click_delegate(Bild_Click);
                        }
                        else if (FilterListe[CBO_Filter.SelectedItem.ToString()].Contains(".*"))
                        {
                            //Bild Erstellen
                            PicturePreviewIcon Preview = new PicturePreviewIcon(dir);
                            PictureList.Children.Add(Preview);

                            Preview.ClickDelegate += new Click_delegate(Bild_Click);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Creates a tree item whose Tag holds a path or a marker (".." or "computer"). The named
        /// kinds go to the top level of foldersView, and the empty kind goes under _item, which
        /// then must not be null. The header text is copied into a TextBlock before the header is
        /// replaced by an icon-and-text panel.
        /// </summary>
        private TreeViewItem GetTreeView(string _Header, string _Tag, ImageSource _image, string TreeViewFolder, TreeViewItem _item)
        {
            TreeViewItem mytv = new TreeViewItem();

            mytv.Header = _Header;
            mytv.Tag = _Tag;
            mytv.FontWeight = FontWeights.Normal;

            mytv.Expanded += folder_Expanded;
            mytv.Collapsed += item_Collapsed;

            // Only items for existing files react to a double-click, which confirms the selection
            // like the OK button.
            if (File.Exists(_Tag)) mytv.MouseDoubleClick += item_MouseDoubleClick;


            switch (TreeViewFolder)
            {
                case "root":
                    this.foldersView.Items.Add(mytv);
                    // Expanding loads the children and selecting updates WorkingDirectory, through
                    // the handlers attached above.
                    mytv.IsExpanded = true;
                    mytv.IsSelected = true;
                    break;

                case "drive":
                    this.foldersView.Items.Add(mytv);
                    break;

                case "desktop":
                    this.foldersView.Items.Add(mytv);
                    break;

                case "eigeneDateien":
                    this.foldersView.Items.Add(mytv);
                    break;

                case "computer":
                    this.foldersView.Items.Add(mytv);
                    break;

                case "zurueck":
                    this.foldersView.Items.Add(mytv);
                    break;

                default:
                    _item.Items.Add(mytv);
                    break;
            }

            StackPanel stackpanel = new StackPanel();
            stackpanel.Orientation = Orientation.Horizontal;

            System.Windows.Controls.Image mimg = new System.Windows.Controls.Image();
            mimg.Source = _image;

            TextBlock tb1 = new TextBlock();
            tb1.Text = mytv.Header.ToString();
            tb1.FontWeight = mytv.FontWeight;

            // The icon is sized to the item's font size, so it scales with the template's text.
            mimg.Width = mytv.FontSize;
            mimg.Height = mytv.FontSize;
            tb1.FontSize = mytv.FontSize;

            stackpanel.Children.Add(mimg);
            stackpanel.Children.Add(tb1);

            mytv.Header = stackpanel;

            return mytv;
        }

        /// <summary>
        /// Returns a WPF image for a path through the imageDir cache. Only on a cache miss does it
        /// fetch the shell icon and convert it through a GDI bitmap handle. Folders share the
        /// ".directory" key, except paths containing "Eigene Dateien", which are cached per path.
        /// </summary>
        private ImageSource GetBitmapOfFile_Folder(string Pfad)
            {
            string type = Pfad;
            if (File.Exists(Pfad))
                {
                type = System.IO.Path.GetExtension(Pfad);
                }
            else if (!Pfad.Contains("Eigene Dateien") && Directory.Exists(Pfad))
                {
                type = ".directory";
                }

            if (imageDir.Keys.Contains(type)) return imageDir[type];

            Icon icon = GetIconOfFile_Folder(Pfad);

            Bitmap bmp = icon.ToBitmap();
            IntPtr hBitmap = bmp.GetHbitmap();
            ImageSource ims = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            imageDir.Add(type, ims);
            return ims;
            }

        /// <summary>
        /// Asks the shell for the large icon of the path and wraps the returned handle. Any
        /// exception from the call or from wrapping the handle falls back to the icon of
        /// C:\Windows.
        /// </summary>
        private Icon GetIconOfFile_Folder(string Pfad)
        {
            string type = Pfad;
            if (File.Exists(Pfad)) { type = System.IO.Path.GetExtension(Pfad);}


            try
            {
                SHFILEINFO shinfo = new SHFILEINFO();
                IntPtr hSuccess3 = Win32.SHGetFileInfo(Pfad, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), Win32.SHGFI_ICON | Win32.SHGFI_LARGEICON);
                global::System.Drawing.Icon icon = global::System.Drawing.Icon.FromHandle(shinfo.hIcon);
                return icon;
            }
            catch
            {
                SHFILEINFO shinfo = new SHFILEINFO();
                IntPtr hSuccess3 = Win32.SHGetFileInfo("C:\\Windows", 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), Win32.SHGFI_ICON | Win32.SHGFI_LARGEICON);
                global::System.Drawing.Icon icon = global::System.Drawing.Icon.FromHandle(shinfo.hIcon);
                return icon;
            }
        }

        #endregion

        #region Events
        //***** Active ****************************************************

        private void CBO_Filter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Neuaufbau der TreeView
            foldersView.Items.Clear();
            PictureList.Children.Clear();
            // A selected file is not a folder to build from, so its folder is used instead.
            if (File.Exists(WorkingDirectory)) WorkingDirectory = Path.GetDirectoryName(WorkingDirectory);
            TreeView_erstellen(WorkingDirectory); //HauptPath
            
            //keine doppelte Dateiendung ermöglichen
            if (m_LoadSave == DialogType.Speichern && txt_Dateiname.Content.ToString().Contains(".") && FilterListe[CBO_Filter.SelectedItem.ToString()] != ".*" &&  
                FilterListe[CBO_Filter.SelectedItem.ToString()].Split(new char[]{'.'}).Length - 1 == 1)
            {
                // In a save dialog, the extension of the name is replaced when the new filter
                // value is a single extension other than ".*". "plan.dxf" under ".pdf" becomes
                // "plan.pdf", while a value such as ".jpg;.png" (two dots) leaves the name alone.
                txt_Dateiname.Content = txt_Dateiname.Content.ToString().Substring(0, txt_Dateiname.Content.ToString().LastIndexOf(".")) + FilterListe[CBO_Filter.SelectedItem.ToString()];
            }

            m_nFilterIndex = CBO_Filter.SelectedIndex;
        }

        /// <summary>
        /// Handles expansion of any tree item. It returns early when ClickController.alreadyClicked
        /// reports true for the tag. ".." moves WorkingDirectory up one level and rebuilds the
        /// tree, "computer" rebuilds the drive view from "C:", and any other folder loads its
        /// children once.
        /// </summary>
        void folder_Expanded(object sender, EventArgs e)
        {
            if (ClickController.alreadyClicked(((TreeViewItem)sender).Tag.ToString())) return;

            TreeViewItem sbi = (TreeViewItem)sender;

            //button zurueck: ein Ordner höher
            if (sbi.Tag.ToString() == "..")
            {
                // Going up: "C:\Daten\Pläne" becomes "C:\Daten", and "C:\Daten" becomes "C:",
                // which TreeView_erstellen treats as root and answers with the drive list.
                int pos = WorkingDirectory.LastIndexOf("\\");
                if (pos > 0)
                {
                    WorkingDirectory = WorkingDirectory.Substring(0, pos);
                }

                foldersView.Items.Clear();
                TreeView_erstellen(WorkingDirectory);
            }
            else
            {
                //prüfen ob worunter noch was hängt, wenn nicht suchen
                if (!sbi.HasItems) 
                { 
                    if(sbi.Header.ToString() =="Desktop" || sbi.Header.ToString() =="Eigene Dateien") sbi.Items.Clear();// TreeView neu generieren für die Option Desktop oder Eigene Dateien, damit die Ordner nicht im Desktop oder Eigene Dateien Ordner angelegt werden
                    
                    if (sbi.Tag.ToString() == "computer") //TreeView neu aufbauen
                    {
                        foldersView.Items.Clear();
                        WorkingDirectory = "C:";
                        TreeView_erstellen(WorkingDirectory);
                    }
                    else if (!File.Exists(sbi.Tag.ToString())) search_folder(sbi.Tag.ToString(), sbi);
                }
            }

            sbi.Selected -= new System.Windows.RoutedEventHandler(folder_Expanded);

            sbi.BringIntoView();
            // After the bring-into-view call, the tree is also scrolled to its end.
            ScrollToView();
        }

        /// <summary>
        /// Keeps WorkingDirectory and the file-name label in step with the selected item. The
        /// selected item is then expanded, which runs folder_Expanded, so selecting ".." or
        /// "Computer" is what actually navigates.
        /// </summary>
        private void foldersView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue != null)
            {
                if (((System.Windows.Controls.TreeViewItem)e.NewValue).Tag.ToString() != "..")
                {
                    WorkingDirectory = ((System.Windows.Controls.TreeViewItem)e.NewValue).Tag.ToString();
                }

                int pos = WorkingDirectory.LastIndexOf("\\");
                // A tag without a backslash, such as "computer", is replaced by the drive "C:".
                if(pos < 0)
                {
                    WorkingDirectory = "C:";
                }

                System.Windows.Controls.TreeViewItem aktElement = (System.Windows.Controls.TreeViewItem)e.NewValue;
                if (aktElement != null)
                {
                    // The ".." and "computer" markers are never stored as the working path. A file
                    // item also puts its name into the label.
                    if (aktElement.Tag.ToString() != ".." & aktElement.Tag.ToString() != "computer") //zurück und computer nicht anzeigen/speichern
                    {
                        WorkingDirectory = aktElement.Tag.ToString();
                        aktElement.IsSelected = true;

                        if (File.Exists(aktElement.Tag.ToString()))
                        {
                            txt_Dateiname.Content = Path.GetFileName(aktElement.Tag.ToString());
                        }
                    }

                    aktElement.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// move the Window with the mouse while pressing the left mousebutton and moving the mouse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void border_top_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is down, which this handler guarantees.
            DragMove();
        }

        /// <summary>
        /// Shows a modal information box with an OK button and blocks until it is closed.
        /// </summary>
        private void MeldungAnzeigen(string Meldungstext)
        {
            using (ObmenoMessageBox msgbox = new ObmenoMessageBox(MsgTitle.Info, ButLayout.Ok, Meldungstext, new System.Drawing.Point(0, 0), new System.Drawing.Size(720, 560)))
            {
                msgbox.ShowDialog();
                msgbox.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Handles a click on a preview tile's text or image. The Tag holds the file path, which
        /// becomes WorkingDirectory and fills the label. The parent Grid is then highlighted and
        /// the previous one reset. Any other sender must itself be a Grid, since the cast below is
        /// not checked.
        /// </summary>
        private void Bild_Click(object sender, System.EventArgs e)
        {
            if (sender is System.Windows.Controls.TextBlock)
                {
                    TextBlock Txt = (TextBlock)sender;
                    sender = Txt.Parent;
                    WorkingDirectory = Txt.Tag.ToString();
                    txt_Dateiname.Content = Path.GetFileName(Txt.Tag.ToString());
                }
                else if (sender is System.Windows.Controls.Image)
                {
                    System.Windows.Controls.Image pic = (System.Windows.Controls.Image)sender;
                    sender = pic.Parent;
                    WorkingDirectory = pic.Tag.ToString();
                    txt_Dateiname.Content = Path.GetFileName(pic.Tag.ToString());
                }

                //Für die Formatierung auswählen
                Grid gr = (Grid)sender;

                gr.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(51, 153, 255));
                if (letzteAuswahl != null) letzteAuswahl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));

                letzteAuswahl = gr;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
           
            // Style and size come first so that the template is merged before the controls are
            // filled.
            _Style();
            _Größe();

            // Navigation always starts at the initial directory, replacing any earlier
            // WorkingDirectory.
            WorkingDirectory = m_InitialDirectory;

            //Kopfzeile
            lbl_Kopf.Content = m_Titel;
            btn_OK.Content = m_OKButtonText;

            //Vorschaufenster anzeigen ?
            if (m_PreviewWindow == true) Preview_Column.Width = new GridLength(600);
            else Preview_Column.Width = new GridLength(0);

            TreeView_Column.Width = new GridLength(600);

            //Dateiname?
            switch (m_LoadSave)
            {
                case DialogType.Laden:
                    lbl_Dateiname.Visibility = System.Windows.Visibility.Collapsed;
                    txt_Dateiname.Visibility = System.Windows.Visibility.Collapsed;
                    Row_Dateiname.Height = new GridLength(0);
                    break;

                case DialogType.Speichern:
                    txt_Dateiname.Content = m_FileName;
                    break;
                case DialogType.Export:
                    lbl_Dateiname.Content = "Export als";
                    txt_Dateiname.Content = m_saveAs;
                    break;
                case DialogType.Import:
                    lbl_Dateiname.Content = "Import als";
                    txt_Dateiname.Content = string.Empty;
                    break;
            }

            // Runs after txt_Dateiname is filled, because FilterFuellen reads the shown name to
            // preselect a filter.
            FilterFuellen();

            //Gibt es im Treeview Ordner Ausblenden?
            if (!m_bShowFiles) Row_Filter.Height = new GridLength(0);

            // Drops a trailing backslash below drive level: "C:\Daten\" becomes "C:\Daten", while
            // "C:\" (position 2) stays. This runs after WorkingDirectory was copied, so
            // WorkingDirectory keeps the original form.
            if (m_InitialDirectory.EndsWith("\\"))
            {
                int pos = m_InitialDirectory.LastIndexOf("\\");
                if (pos > 3)
                {
                    m_InitialDirectory = m_InitialDirectory.Substring(0, pos);
                }
            }

            //**** Position des Fensters ***********************
            Left = 0;
            Top = 0;
        
        }

        /// <summary>
        /// Copies the label text into a Windows Forms TextBox for TastaturAlpha.Eingabe with German
        /// layout, then writes the box's text back into the label.
        /// </summary>
        private void txt_Dateiname_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.TextBox t = new System.Windows.Forms.TextBox();
            t.Text = txt_Dateiname.Content.ToString();

            TastaturAlpha.Eingabe(t, "de-DE"); //Tastatureingabe des Dateinamen

            txt_Dateiname.Content= t.Text;
        }

        void item_Collapsed(object sender, RoutedEventArgs e)
        {
            // An item for which ClickController.alreadyClicked reports true is expanded again
            // instead of staying collapsed.
            if (ClickController.alreadyClicked(((TreeViewItem)sender).Tag.ToString())) ((TreeViewItem)sender).IsExpanded = true;

        }

        void item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // By the time of a double-click, the first click has already selected the item, so
            // WorkingDirectory holds the file path that OK uses.
            btn_OK_Click(sender, e);
        }

        /// <summary>
        /// Looks for the ScrollViewer as the first child of the tree's first visual child and
        /// scrolls it to the bottom. If the template is built differently, nothing is scrolled.
        /// </summary>
        private void ScrollToView()
        {
            System.Windows.Controls.ScrollViewer _sb = null;
            DependencyObject d = VisualTreeHelper.GetChild(foldersView, 0);
            if (d != null)
            {
                _sb = VisualTreeHelper.GetChild(d, 0) as ScrollViewer;
            }

            if (_sb != null)
            {
                _sb.ScrollToVerticalOffset(_sb.ScrollableHeight);
            }

        }
    }
}
