/*
 * Draws a GNSS sky plot as a WPF control, where each satellite becomes a small numbered marker
 * placed by elevation and azimuth, with a legend below. Callers fill the control's satellite list
 * through SetToSatellite_List, usually after ClearSatellite_List, and then call GetSkyplot, which
 * collapses the disabled legend rows and redraws every marker. Satellite entries are unique by
 * number and system type. That uniqueness depends on Satellite.Equals, which also stores a static
 * ToRemove reference. The language constructor loads the label strings from a resource file beside
 * the assembly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Reflection;
using aldenor;
using aldenor.Language;

namespace obmeno
{
    public partial class Skyplot : UserControl
    {
        /// <summary>
        /// Static, so every Skyplot instance shares it, and each translating constructor reloads
        /// its strings.
        /// </summary>
        public static CL_aldenorLanguageSettings m_cl_aldenorLanguageSettings = new aldenor.Language.CL_aldenorLanguageSettings();
        #region Variablen Deklaration

        /// <summary>
        /// Overall control width in pixels. The plot area is this minus m_SizeColu, and
        /// drawSatellitePos reads it on every call.
        /// </summary>
        private int m_Size = 0;
        private int m_SizeColu = 60;
        /// <summary>
        /// Extra height in pixels added below the plot for the legend.
        /// </summary>
        private int m_Legende = 310;
        private Point Sat_Point = new Point();

        /// <summary>
        /// Marker cell sizes: a 15x15 number box over a 5-pixel signal bar, so each marker is 15
        /// wide and 20 high.
        /// </summary>
        private int m_Width = 15;
        private int m_Height_1 = 15;
        private int m_Height_2 = 5;

        private bool m_WithLegend = true;
        private bool m_WithGalileo = false;
        private bool m_WithSbas = false;

        private List<Satellite> m_Satellite_List = new List<Satellite>();

        /// <summary>
        /// Plot-area edge length, set only by the constructors and only when the size exceeds 60.
        /// </summary>
        private double m_SizeBild = 0;
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Leaves m_Size at 0 and applies no sizing to the grids.
        /// </summary>
        private Skyplot()
        {
            InitializeComponent();
        }

        public Skyplot(double Size)
        {
            // Example: Size 400 gives a 400x710 main grid and a 340x340 plot area. A size of 60 or
            // less keeps the XAML row sizes and leaves m_SizeBild at 0.
            m_Size = Convert.ToInt32(Size);

            InitializeComponent();
            
            Grid_Main.Width = m_Size;
            Grid_Main.Height = m_Size + m_Legende;
            if (m_Size > 60)
            {
                Skyplot_Height.Height = new GridLength(m_Size - m_SizeColu);
                Skyplot_Width.Width = new GridLength(m_Size - m_SizeColu);
                m_SizeBild = m_Size - m_SizeColu;
            }
        }

        public Skyplot(double Size, aldenor.Language.eAldenorLanguage eSprache)
        {
            m_Size = Convert.ToInt32(Size);

            InitializeComponent();

            Grid_Main.Width = m_Size;
            Grid_Main.Height = m_Size + m_Legende;
            if (m_Size > 60)
            {
                Skyplot_Height.Height = new GridLength(m_Size - m_SizeColu);
                Skyplot_Width.Width = new GridLength(m_Size - m_SizeColu);
                m_SizeBild = m_Size - m_SizeColu;
            }

            // Runs after InitializeComponent because it writes into the named text blocks created
            // there.
            this.Translate(eSprache);
        }
        #endregion

        /// <summary>
        /// Maps a position to the marker's top-left corner. Elevation 90 lands at the centre and
        /// elevation 0 on the outer ring. Subtracting 90 from the azimuth puts 0 at the top, and
        /// because screen Y grows downward, 90 points right and 180 points down. Example: m_Size
        /// 460 gives an outer radius of 200. Elevation 45 then gives radius 100, and azimuth 90
        /// gives angle 0, so the point is (100, 0), which becomes (323, 223) after the offset
        /// below.
        /// </summary>
        private Point drawSatellitePos(double elevation, double azimuth)
        {
            //großes Rechteck 
            double Sd_Aussen = ((m_Size - m_SizeColu) / 2);
            //kleines Rechteck
            double Sd_Innen = Sd_Aussen + elevation * (-(Sd_Aussen / 90));
            //probieren die punkte im kreis zu generieren
            double Az = ConvertDegtoRad(azimuth - 90);
            //neue Punkte
            double Sx = (Math.Cos(Az) * Sd_Innen);
            // The radius is integer-divided first because both size fields are ints.
            double Sy = (Math.Sin(Az) * Sd_Innen);

            // Moves from the circle centre to grid coordinates, adding half the margin column. It
            // then subtracts 7 pixels, about half the 15-pixel marker width.
            double Nx = Sx + Sd_Aussen + m_SizeColu / 2 - 7;
            double Ny = Sy + Sd_Aussen + m_SizeColu / 2 - 7;

            // Truncates to whole pixels. The shared Sat_Point field is overwritten on every call.
            Sat_Point.X = (int)Nx;
            Sat_Point.Y = (int)Ny;

            return Sat_Point;
        }

        /// <summary>
        /// Multiplies by pi/180.
        /// </summary>
        private double ConvertDegtoRad(double deg)
        {
            double Deg = 0.0;
            Deg = (0.017453292519943295) * deg;
            return Deg;
        }

        public void ClearSatellite_List()
        {
            m_Satellite_List.Clear();
        }

        /// <summary>
        /// Keeps at most one entry per number and type. Contains calls the overridden Equals, which
        /// sets Satellite.ToRemove. Remove matches by the same number-and-type equality, so the
        /// older entry with that key is dropped before the new values are added.
        /// </summary>
        public void SetToSatellite_List(int Name, eSatelliteTyp Typ, double Elevation, double Azimuth, int dB)
        {
            Satellite _sat = new Satellite(Name, Typ, Elevation, Azimuth, dB);

            if (m_Satellite_List.Contains(_sat))
            {
                m_Satellite_List.Remove(_sat.ToRemove);
                
            }
            

            // Stores a clone, so the list does not share an instance with the caller.
            m_Satellite_List.Add(_sat.Clone());
            _sat = null;
        }

        /// <summary>
        /// Same replace-or-add logic as the overload above, for a prebuilt Satellite.
        /// </summary>
        public void SetToSatellite_List(Satellite Sat)
        {
            if (m_Satellite_List.Contains(Sat))
            {
                m_Satellite_List.Remove(Sat.ToRemove);
            }

            m_Satellite_List.Add(Sat.Clone());
            Sat = null;
        }



        /// <summary>
        /// Only collapses rows whose flag is false. Nothing here restores a row's height if the
        /// flag is later set to true.
        /// </summary>
        public void GetSkyplot()
        {
            if (m_WithLegend == false) Grid_Height_Legende.Height = new GridLength(0);

            if (m_WithGalileo == false) RowGalileo.Height = new GridLength(0);

            if (m_WithSbas == false) RowSbas.Height = new GridLength(0);

            DrawSkyplot();
        }

        /// <summary>
        /// Resizes to the available space before drawing, but only when the legend has already been
        /// laid out, i.e. its ActualHeight is above 0.
        /// </summary>
        public void GetSkyplot(double AktHeight, double AktWidth)
        {
            if (m_WithLegend == false) Grid_Height_Legende.Height = new GridLength(0);

            if (m_WithGalileo == false) RowGalileo.Height = new GridLength(0);

            if (m_WithSbas == false) RowSbas.Height = new GridLength(0);
            
            // Example: height 800, legend 300 and width 400 leave 490. That is more than 400, so
            // the plot is resized.
            if ((AktHeight - Grid_Legende.ActualHeight - 10 > AktWidth) && Grid_Legende.ActualHeight > 0)
            {
                double _Size = AktHeight - Grid_Legende.ActualHeight - 10;
                
                // Given the check above, _Size always exceeds AktWidth here, so it ends up equal
                // to AktWidth, 400 in the example.
                if (_Size > AktWidth) _Size = AktWidth;

                Grid_Main.Width = _Size;
                // Updates m_Size so drawSatellitePos uses the new radius. m_SizeBild is not
                // changed here.
                m_Size = Convert.ToInt32(_Size);
                Grid_Main.Height = _Size + m_Legende;
                if (_Size > 60)
                {
                    Skyplot_Height.Height = new GridLength(_Size - m_SizeColu);
                    Skyplot_Width.Width = new GridLength(_Size - m_SizeColu);
                }
            }

            DrawSkyplot();
        }

        /// <summary>
        /// Rebuilds the plot from m_Satellite_List. Each satellite gets a two-row grid holding its
        /// number above a signal bar, offset by a margin into Grid_Skyplot.
        /// </summary>
        private void DrawSkyplot()
        {            
            clearSkyplot();

            // Any exception ends the loop silently, and the markers added before it stay on the
            // plot.
            try
            {
                foreach (Satellite _sat in m_Satellite_List)
                {
                    Grid _grid = new Grid();

                    RowDefinition _rowDefinition1 = new RowDefinition();
                    RowDefinition _rowDefinition2 = new RowDefinition();
                    ColumnDefinition _colDefinition1 = new ColumnDefinition();

                    _rowDefinition1.Height = new GridLength(m_Height_1);
                    _rowDefinition2.Height = new GridLength(m_Height_2);
                    _colDefinition1.Width = new GridLength(m_Width);

                    _grid.RowDefinitions.Add(_rowDefinition1);
                    _grid.RowDefinitions.Add(_rowDefinition2);
                    _grid.ColumnDefinitions.Add(_colDefinition1);

                    Border _border1 = new Border();
                    _border1.BorderBrush = Brushes.Silver;
                    _border1.BorderThickness = new Thickness(1);
                    _border1.Width = 15;
                    _border1.Height = 15;


                    Border _border = new Border();
                    _border.BorderBrush = Brushes.Silver;
                    _border.BorderThickness = new Thickness(1);
                    _border.Width = 15;
                    _border.Height = 5;

                    TextBlock tb = new TextBlock();
                    tb.Text = _sat.Name.ToString();
                    tb.Height = m_Height_1;
                    tb.Width = m_Width;
                    tb.FontSize = 9;
                    tb.TextAlignment = TextAlignment.Center;
                    tb.Margin = new Thickness(-2, 0, -2, 0);


                    // Colours the number box by system type. Types without a case, such as Beidou
                    // or QZSS, get no background and the default text colour.
                    switch (_sat.SatTyp)
                    {
                        case eSatelliteTyp.GPS:
                            _border1.Background = System.Windows.Media.Brushes.Blue;
                            tb.Foreground = System.Windows.Media.Brushes.White;
                            break;
                        case eSatelliteTyp.GLONASS:
                            _border1.Background = System.Windows.Media.Brushes.Red;
                            tb.Foreground = System.Windows.Media.Brushes.White;
                            break;
                        case eSatelliteTyp.GALILEO:
                            _border1.Background = System.Windows.Media.Brushes.Magenta;
                            tb.Foreground = System.Windows.Media.Brushes.White;
                            break;
                        case eSatelliteTyp.SBAS:
                            _border1.Background = System.Windows.Media.Brushes.Gray;
                            tb.Foreground = System.Windows.Media.Brushes.Black;
                            break;
                        default:
                            break;
                    }

                    Rectangle _r = new Rectangle();
                    _r.Height = m_Height_2;
                    _r.Width = m_Width;                    

                    // Signal bar colour: below 20 is red, 20 to 39 yellow, and 40 and above green.
                    if (_sat.dB < 20) _r.Fill = System.Windows.Media.Brushes.Red;
                    else if (_sat.dB < 40) _r.Fill = System.Windows.Media.Brushes.Yellow;
                    else _r.Fill = System.Windows.Media.Brushes.Green;

                    _border1.Child = tb;
                    _border.Child = _r;

                    Grid.SetColumn(_border1, 0);
                    Grid.SetRow(_border1, 0);
                    Grid.SetColumnSpan(_border1, 1);
                    Grid.SetRowSpan(_border1, 1);
                    Grid.SetColumn(_border, 0);
                    Grid.SetRow(_border, 1);
                    Grid.SetColumnSpan(_border, 1);
                    Grid.SetRowSpan(_border, 1);
                    
                    _grid.Children.Add(_border1);
                    _grid.Children.Add(_border);

                    // Positions the marker through its top-left margin. Spanning three rows and
                    // columns lets the margin measure from the plot grid's origin.
                    Point NewPoint = drawSatellitePos(_sat.Elevation, _sat.Azimuth);
                    _grid.Margin = new Thickness(NewPoint.X, NewPoint.Y, 0, 0);
                    Grid.SetColumn(_grid, 0);
                    Grid.SetRow(_grid, 0);
                    Grid.SetColumnSpan(_grid, 3);
                    Grid.SetRowSpan(_grid, 3);
                    Grid_Skyplot.Children.Add(_grid);
                    
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes every marker, including those from the previous draw.
        /// </summary>
        private void clearSkyplot()
        {
            if (Grid_Skyplot.Children.Count > 0) Grid_Skyplot.Children.Clear();
        }

        #region Events und Properties   
        public bool WithLegend
        {
            get { return m_WithLegend; }
            set { m_WithLegend = value; }
        }

        public bool WithGalileo
        {
            get { return m_WithGalileo; }
            set { m_WithGalileo = value; }
        }

        public bool WithSbas
        {
            get { return m_WithSbas; }
            set { m_WithSbas = value; }
        }
        #endregion

        #region Funktionen
        /// <summary>
        /// Reads the strings from a .gxres file in the executing assembly's folder. It then fills
        /// each legend label from a key named after that label, except txt_Signal, which uses the
        /// key txt_Signalstärke.
        /// </summary>
        private void Translate(aldenor.Language.eAldenorLanguage eSprache)
        {
            m_cl_aldenorLanguageSettings.LoadStringsFromFile(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "aldenorOBMENO_Resources_Skyplot.gxres"), eSprache);

            txt_Norden.Text = m_cl_aldenorLanguageSettings.Translate("txt_Norden", "Fehler");
            txt_Osten.Text = m_cl_aldenorLanguageSettings.Translate("txt_Osten", "Fehler");
            txt_Süden.Text = m_cl_aldenorLanguageSettings.Translate("txt_Süden", "Fehler");
            txt_Westen.Text = m_cl_aldenorLanguageSettings.Translate("txt_Westen", "Fehler");
            txt_Stark.Text = m_cl_aldenorLanguageSettings.Translate("txt_Stark", "Fehler");
            txt_Ausreichend.Text = m_cl_aldenorLanguageSettings.Translate("txt_Ausreichend", "Fehler");
            txt_Schwach.Text = m_cl_aldenorLanguageSettings.Translate("txt_Schwach", "Fehler");
            txt_Satelliten.Text = m_cl_aldenorLanguageSettings.Translate("txt_Satelliten", "Fehler");
            txt_Signal.Text = m_cl_aldenorLanguageSettings.Translate("txt_Signalstärke", "Fehler");
        }
        #endregion
    }

    /// <summary>
    /// Satellite record whose identity is its number and system type. Elevation, azimuth and dB are
    /// not compared.
    /// </summary>
    public class Satellite
    {
        private eSatelliteTyp m_eSatelliteTyp = eSatelliteTyp.None;
        private int m_inName = 0;
        private double m_doElevation = 0;
        private double m_doAzimuth = 0;
        private int m_inDB = 0;
        /// <summary>
        /// Static, so every Satellite shares a single value, set by the most recent Equals call
        /// that matched.
        /// </summary>
        private static Satellite m_ToRemove= null;
        
        public Satellite(int _Name, eSatelliteTyp _SatTyp, double _Elevation, double _Azimuth, int _dB)
        {
            this.Name = _Name;
            this.SatTyp = _SatTyp;
            this.Elevation = _Elevation;
            this.Azimuth = _Azimuth;
            this.dB = _dB;
        }

        public eSatelliteTyp SatTyp
        {
            get { return this.m_eSatelliteTyp; }
            set { this.m_eSatelliteTyp = value; }
        }

        public int Name
        {
            get { return this.m_inName; }
            set { this.m_inName = value; }
        }

        public double Elevation
        {
            get { return this.m_doElevation; }
            set { this.m_doElevation = value; }
        }

        public double Azimuth
        {
            get { return this.m_doAzimuth; }
            set { this.m_doAzimuth = value; }
        }
		
		public int dB
        {
            get { return this.m_inDB; }
            set { this.m_inDB = value; }
        }

        /// <summary>
        /// The constructor already copies every value, so the assignments below repeat it.
        /// </summary>
        public Satellite Clone()
        {
            Satellite Sat = new Satellite(this.Name, this.SatTyp, this.Elevation, this.Azimuth, this.dB);

            Sat.Name = this.Name;
            Sat.SatTyp = this.SatTyp;
            Sat.Elevation = this.Elevation;
            Sat.Azimuth = this.Azimuth;
			Sat.dB = this.dB;

            return Sat;
        }

        public Satellite ToRemove
        {
            get { return m_ToRemove; }
        }

        /// <summary>
        /// Treats two satellites as equal when number and type match. A match stores the argument
        /// in the static m_ToRemove, so Equals has a side effect that SetToSatellite_List depends
        /// on.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            Satellite Sat = obj as Satellite;
            if (Sat == null)
            {
                return false;
            }
            else if (this.m_inName == Sat.Name && this.m_eSatelliteTyp == Sat.SatTyp)
            {
                m_ToRemove = Sat;
                return true;
            }
            else return false;
        }
    }

    /// <summary>
    /// Several members share a numeric value, so those aliases compare equal to the matching system
    /// constant.
    /// </summary>
    public enum eSatelliteTyp
    {
        None = 0,
        GPS      = 1,
        GLONASS  = 2,
        SBAS     = 3,
        GALILEO  = 4,
        Beidou   = 5,
        QZSS     = 6,
        // names used by the GNSS parser (010) for the same systems
        unknown  = None,
        /// <summary>
        /// Glonass and GLONASS are the same value, as are Galileo and GALILEO, so a switch case on
        /// either spelling covers both.
        /// </summary>
        Glonass  = GLONASS,
        Galileo  = GALILEO
    }
}
