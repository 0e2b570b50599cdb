using System;

using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using aldenor.VDRAW;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace talreLia
{
    /// <summary>
    /// Base class whose fields are internal, so deriving classes and other types in the assembly
    /// read and write them directly; the members that are empty here are the points where a
    /// deriving class adds machine-specific behaviour.
    /// </summary>
    public class CL_BaseUnit
    {
        #region Felder
        /// <summary>
        /// Angle unit passed to aldenorGeo.Angle2Rad when iDrawSchnitt and the four-argument
        /// SetView turn a rotation parameter into radians; the default is geu_rad.
        /// </summary>
        internal eAldenorUnitAngle m_eUnitAngles = eAldenorUnitAngle.geu_rad;

        /// <summary>
        /// Document on which every drawing, selection, layer and view call in this class works; it
        /// is dereferenced without a null check, so it has to be set before any of those methods
        /// run.
        /// </summary>
        internal vdDocument m_vdDocument = null;
        internal int m_nCount_ClearDocument = 0;
        internal int m_nLimit_ClearDocument = 100;
        internal bool m_nFastDocumentClearing = false;

        internal CL_aldenorDGM_VDRAW m_clAldenorDGM_VD_Akt = null;      // Digitales Gelaendemodell des Baggers bzw. Schuettlkippers bzw. des Subnetzes
        /// <summary>
        /// Clipped copy of the current model that CheckDGMsubset builds for the box around the base
        /// point; iDrawSchnitt cuts this copy instead of the full model when subsets are on and the
        /// copy is not null.
        /// </summary>
        internal CL_aldenorDGM_VDRAW m_clAldenorDGM_VD_AktSubNet = null;

        internal CL_aldenorDGM_VDRAW m_clAldenorDGM_VD_2 = null;
        /// <summary>
        /// Clipped copy of the second model, rebuilt in CheckDGMsubset at the same moment as the
        /// first one and for the same box.
        /// </summary>
        internal CL_aldenorDGM_VDRAW m_clAldenorDGM_VD_2SubNet = null;
        /// <summary>
        /// m_bDGM_On gates all terrain cuts in DrawSchnitt and drives the selection-layer rules;
        /// m_bDGM2_On gates the second model's cut and follows the DGM_2 setter unless DGM2on
        /// changes it later.
        /// </summary>
        internal bool m_bDGM_On = true;
        internal bool m_bDGM2_On = false;

        internal int m_nIndTriang = -1;

        /// <summary>
        /// Collection of highlighted figures; the Set and Add methods below feed it, and
        /// SetVisibilityOfSelectedFigure then decides per view which of the three layers named
        /// below are shown.
        /// </summary>
        internal CL_SelectedObjectCollection m_liSelectedFigures = new CL_SelectedObjectCollection();
        internal bool m_bShowRubberband = true;
        /// <summary>
        /// Offset applied to selected figures and cut profiles; when it is null or its vertical
        /// distance is zero, no offset copy of a cut is drawn.
        /// </summary>
        internal CL_aldenorPolyOffsetParameter m_clOffsetParameter = null;
        /// <summary>
        /// Layers for the plain selected figure, its offset copy and the rubber band; in multi-view
        /// their visibility is set per viewport from three separate flags.
        /// </summary>
        internal string m_csLayerOfSelectedFigure = "OBMENO_Pilot_4";
        internal string m_csLayerOfSelectedFigureWithOffset = "OBMENO_Pilot_4Offset";
        internal string m_csLayerOfSelectedFigureRubberband = "OBMENO_Pilot_RubberBand";

        internal double m_dRadiusOfPointWithOffset = 0.1;

        // Informationen ueber den aktuellen Betrachtungsstatus
        internal CL_ViewStatus m_clViewStatus = new CL_ViewStatus();
        /// <summary>Render-Zeichenmodus</summary>
        internal vdRender.Mode m_eRenderMode = vdRender.Mode.Render;

        /// <summary>
        /// View chosen last in single-view mode (DrawSchnitt stores it there); the Set/Add
        /// selection methods and the offset update use it when they recompute visibility.
        /// </summary>
        internal eView m_eAktView = eView.Start_3D;

        /// <summary>
        /// Corners of the zoom window, given as offsets from the reference point; with these
        /// defaults the window is 20 by 20 by 10 units centred on that point.
        /// </summary>
        internal Point3D m_clViewRangeMin = new Point3D(-10.0, -10.0, -5.0);
        internal Point3D m_clViewRangeMax = new Point3D(10.0, 10.0, 5.0);
        /// <summary>
        /// Only the Top and Start_3D branches of the four-argument SetView read this flag, to
        /// decide whether the view centre may follow the reference point.
        /// </summary>
        internal bool m_bAutoZoomCenter = true;
        /// <summary>
        /// Stored as the complement of RangeAutoZoom, so the default 0.8 reads back as 0.2; SetView
        /// multiplies half the view size by this value to get how far the reference point may drift
        /// before the view is re-centred.
        /// </summary>
        internal double m_dRangeAutoZoom = 0.8;

        internal bool m_bDrawOberwagen = true; // Soll der Oberwagen am Blick nach Vorn beim Ladevorgang dargstellt werden?

        // Polyline zur Digitalisierung
        internal PolyLine3D m_clDigiPolyLine = new PolyLine3D();
        /// <summary>
        /// Handle of the drawn digitized polyline; adding a point, closing or opening deletes the
        /// entity behind it and creates a new one, so only the latest handle is valid and the old
        /// one must not be kept.
        /// </summary>
        internal vdHandle m_vdHndlDigiPolyLine = null;
        internal string m_csDigiPolyLine_Layer = "OBMENO_Pilot_Line";
        internal double m_dDigiPolyLine_Width = 0.0;
        internal CL_aldenorColor m_clDigiPolyLine_Color = new CL_aldenorColor(System.Drawing.Color.Red);

        // Parameter Schnitt
        internal bool m_DoNotChangePoint = false;
        /// <summary>
        /// Signed lengths along the machine direction: iDrawSchnitt places the track from base +
        /// back·dir to base + front·dir, so the defaults give a track from 5 units behind to 10
        /// units ahead of the base point.
        /// </summary>
        internal double m_dCutLengthBack = -5.0;
        internal double m_dCutLengthFront = 10.0;
        /// <summary>
        /// Left and right replace front and back for the lengthwise cut, measured from the right
        /// reference point along the turned direction; the defaults 5 and -5 give a 10-unit track
        /// centred on that point.
        /// </summary>
        internal double m_dCutLengthLeft = 5;
        internal double m_dCutLengthRight = -5;
        internal double m_dInternalTopForwardOffsetY = 0.0;
        internal double m_dTopForwardOffsetY = 0.0;

        /// <summary>
        /// Handles of the straight debug tracks (LW lengthwise, CW crosswise) drawn when
        /// m_bDebugDrawSpur is set; ClearSchnitt and DrawSchnitt delete them through
        /// iClearSchnittItem.
        /// </summary>
        internal vdHandle m_vdHDL_PolyCutSpur1_LW = null;
        internal vdHandle m_vdHDL_PolyCutSpur1_CW = null;

        /// <summary>
        /// Handles of the interpolated terrain cut of the first model and of its vertically shifted
        /// copy, one pair per cut direction; iCreateDgmSchnitt deletes and replaces them through
        /// its ref parameters.
        /// </summary>
        internal vdHandle m_vdHDL_PolyCutDgm1_LW = null;
        internal vdHandle m_vdHDL_PolyCutDgm1WithOffset_LW = null;
        internal vdHandle m_vdHDL_PolyCutDgm1_CW = null;
        internal vdHandle m_vdHDL_PolyCutDgm1WithOffset_CW = null;

        internal double m_dWidthSpurInterpoliert1 = 0.0;
        internal CL_aldenorColor m_clColorSpurInterpoliert1 = new CL_aldenorColor(System.Drawing.Color.Magenta);
        /// <summary>
        /// m_bDebugDrawSpur draws the raw two-point track; m_bDebugDrawSpurInterpoliert gates every
        /// interpolated terrain cut in iDrawSchnitt and iCreateDgmSchnitt, so while it is false no
        /// terrain cut is drawn at all.
        /// </summary>
        internal bool m_bDebugDrawSpur = false;
        internal bool m_bDebugDrawSpurInterpoliert = false;

        /// <summary>
        /// Cut layers: 3A for the first model, 3B for the second, an O suffix for the offset copy,
        /// and CW or LW for the direction; iDrawSchnitt picks the pair that matches the view it is
        /// drawing.
        /// </summary>
        internal string m_csLayerOfCut_CW_DGM1 = "OBMENO_Pilot_3A_CW";
        internal string m_csLayerOfCutOffset_CW_DGM1 = "OBMENO_Pilot_3AO_CW";
        internal string m_csLayerOfCut_LW_DGM1 = "OBMENO_Pilot_3A_LW";
        internal string m_csLayerOfCutOffset_LW_DGM1 = "OBMENO_Pilot_3AO_LW";

        internal string m_csLayerOfCut_CW_DGM2 = "OBMENO_Pilot_3B_CW";
        internal string m_csLayerOfCutOffset_CW_DGM2 = "OBMENO_Pilot_3BO_CW";
        internal string m_csLayerOfCut_LW_DGM2 = "OBMENO_Pilot_3B_LW";
        internal string m_csLayerOfCutOffset_LW_DGM2 = "OBMENO_Pilot_3BO_LW";

        /// <summary>
        /// Second-model handles; iDrawSchnitt passes bWithOffset false for this model, so the
        /// offset handles here are only ever cleared, never filled, by the code in this class.
        /// </summary>
        internal vdHandle m_vdHDL_PolyCutDgm2_LW = null;
        internal vdHandle m_vdHDL_PolyCutDgm2WithOffset_LW = null;
        internal vdHandle m_vdHDL_PolyCutDgm2_CW = null;
        internal vdHandle m_vdHDL_PolyCutDgm2WithOffset_CW = null;

        internal double m_dWidthSpurInterpoliert2 = 0.0;
        internal CL_aldenorColor m_clColorSpurInterpoliert2 = new CL_aldenorColor(System.Drawing.Color.OrangeRed);

        /// <summary>
        /// Lower-left and upper-right corners of the current sub-net box, set by CheckDGMsubset to
        /// the centre minus and plus the range, with Z fixed at 0.
        /// </summary>
        internal Point3D m_clPktUL_DGM = new Point3D();
        internal Point3D m_clPktOR_DGM = new Point3D();
        /// <summary>
        /// m_bUseDGMsubset switches cuts to the clipped sub-nets; m_bDGMsubsetBoxDefined tells that
        /// the corners above are valid and is reset when the base point nears an edge of the box.
        /// </summary>
        internal bool m_bUseDGMsubset = false;
        internal bool m_bDGMsubsetBoxDefined = false;
        /// <summary>
        /// Half the edge length of the square sub-net box; the default 30 gives a box of 60 by 60
        /// units around the base point.
        /// </summary>
        internal double m_dSubNetRange = 30.0;

        #endregion

        #region Konstruktor
        /// <summary>
        /// Calls the virtual Initialize, so an override runs before the constructor body of the
        /// deriving class has run.
        /// </summary>
        public CL_BaseUnit()
        {
            Initialize();
        }
        #endregion

        #region Eigenschaften
        public vdDocument VDraw_Document
        {
            get
            {
                return m_vdDocument;
            }
        }

        /// <summary>
        /// Render-Zeichenmodus
        /// </summary>
        public vdRender.Mode RenderMode
        {
            set
            {
                m_eRenderMode = value;
            }

            get
            {
                return m_eRenderMode;
            }
        }

        /// <summary>
        /// Winkeleinheint bei Berechnungen
        /// </summary>
        public eAldenorUnitAngle UnitAngles
        {
            set
            {
                m_eUnitAngles = value;
            }

            get
            {
                return m_eUnitAngles;
            }
        }

        /// <summary>
        /// Aktueller Basispunkt im Gelände
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        virtual public Point3D AktBasisPkt
        {
            set
            {
            }

            get
            {
                // The base getter returns a new point at the origin and the setter discards its
                // value, so CheckDGMsubset centres the sub-net box on the origin unless a deriving
                // class overrides this property.
                return new Point3D();
            }
        }

        /// <summary>
        /// Informationen ueber den aktuellen Betrachtungsstatus
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public CL_ViewStatus ViewStatus
        {
            get
            {
                return m_clViewStatus;
            }
        }

        // Die aktuellen DGMs
        /// <summary>
        /// Aktuelles digitales Gelaendemodell
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public CL_aldenorDGM_VDRAW AktuellesDGM
        {
            set
            {
                m_clAldenorDGM_VD_Akt = value;
            }
            get
            {
                return m_clAldenorDGM_VD_Akt;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public CL_aldenorDGM_VDRAW DGM_2
        {
            set
            {
                m_clAldenorDGM_VD_2 = value;
                // Assigning a model switches its cut on and assigning null switches it off; a
                // later DGM2on set can still change the flag on its own.
                m_bDGM2_On = ( m_clAldenorDGM_VD_2 != null ); 
            }
            get
            {
                return m_clAldenorDGM_VD_2;
            }
        }

        /// <summary>
        /// Kann das Dynamische DGM ein- bzw. ausgeschalten werden?
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool DGMon
        {
            set
            {
                m_bDGM_On = value;
                // The new state is passed as the bOnlyHorizontalDisplacement argument when
                // m_clOffsetParameter is applied again; visibility has to be recomputed after that
                // because SetVisibilityOfSelectedFigure reads m_bDGM_On and the current figure's
                // offset.
                ChangeOffsetOfSelectedFigure( m_bDGM_On ); 
                SetVisibilityOfSelectedFigure( m_eAktView );
            }

            get
            {
                return m_bDGM_On;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool DGM2on
        {
            set
            {
                m_bDGM2_On = value;
            }
            get
            {
                return m_bDGM2_On;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool UseDGMsubset
        {
            set
            {
                m_bUseDGMsubset = value;
            }
            get
            {
                return m_bUseDGMsubset;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public double RangeOfDGMsubset
        {
            set
            {
                m_dSubNetRange = value;
            }
            get
            {
                return m_dSubNetRange;
            }
        }

        /// <summary>
        /// Oberwagen bei der Anzeige am Ladeort einblenden?
        /// </summary>
        public bool DrawOberwagen
        {
            get
            {
                return m_bDrawOberwagen;
            }
            set
            {
                m_bDrawOberwagen = value;
            }
        }

        /// <summary>
        /// Soll die Darstellung stets zukzentriert werden?
        /// </summary>
        public bool AutoZoomToCenter
        {
            set { m_bAutoZoomCenter = value; }
            get { return m_bAutoZoomCenter; }
        }

        /// <summary>
        /// Eingabe des prozentuelen Bereiches, in welchem die automatische Zentrierung nicht aktiviert wird
        /// </summary>
        public Double RangeAutoZoom
        {
            // Stored as 1 - value and read back the same way: setting 0.2 stores 0.8, the fraction
            // of half the view size that SetView allows before it re-centres the view.
            set { m_dRangeAutoZoom = 1 - value; }
            get { return 1 - m_dRangeAutoZoom; }
        }

        /// <summary>
        /// Welches ist der minimale Darstellungsbreich bezogen auf den Referenzpunkt?
        /// </summary>
        public Point3D ViewRangeMin
        {
            set
            {
                // Copies the coordinates into the held instance instead of keeping the caller's
                // point, so a reference taken from the getter follows later sets and later changes
                // to the caller's point do not reach this field.
                m_clViewRangeMin.Set(value.X, value.Y, value.Z);
            }

            get
            {
                return m_clViewRangeMin;
            }
        }

        /// <summary>
        /// Welches ist der maximale Darstellungsbreich bezogen auf den Referenzpunkt?
        /// </summary>
        public Point3D ViewRangeMax
        {
            set
            {
                m_clViewRangeMax.Set(value.X, value.Y, value.Z);
            }

            get
            {
                return m_clViewRangeMax;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool ShowRubberband
        {
            set { m_bShowRubberband = value; }
            get { return m_bShowRubberband; }
        }

        public CL_SelectedFigureParameter SelFigParameter
        {
            set 
            {
                // The parameters live on the selection collection itself, so this property reads
                // and writes m_liSelectedFigures directly.
                m_liSelectedFigures.m_clSelFigParameter = value;
            }
            get
            {
                return m_liSelectedFigures.m_clSelFigParameter;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public CL_aldenorPolyOffsetParameter OffsetParameter
        {
            set { m_clOffsetParameter = value; }
            get { return m_clOffsetParameter; }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string DigiPolyLine_Layer
        {
            set
            {
                m_csDigiPolyLine_Layer = value;
            }

            get
            {
                return m_csDigiPolyLine_Layer;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public double DigiPolyLine_Width
        {
            set
            {
                m_dDigiPolyLine_Width = value;
            }

            get
            {
                return m_dDigiPolyLine_Width;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public CL_aldenorColor DigiDigiPolyLine_Color
        {
            set
            {
                m_clDigiPolyLine_Color = value;
            }

            get
            {
                return m_clDigiPolyLine_Color;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public CL_aldenorColor ColorSpurInterpoliert
        {
            set
            {
                m_clColorSpurInterpoliert1 = value;
            }

            get
            {
                return m_clColorSpurInterpoliert1;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public CL_aldenorColor ColorSpurInterpoliert_DGM2
        {
            set
            {
                m_clColorSpurInterpoliert2 = value;
            }

            get
            {
                return m_clColorSpurInterpoliert2;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public double WidthSpurInterpoliert
        {
            set
            {
                m_dWidthSpurInterpoliert1 = value;
            }

            get
            {
                return m_dWidthSpurInterpoliert1;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public double WidthSpurInterpoliert_DGM2
        {
            set
            {
                m_dWidthSpurInterpoliert2 = value;
            }

            get
            {
                return m_dWidthSpurInterpoliert2;
            }
        }

        /// <summary>
        /// Laenge des Schnittes [m] vom Raeppelpunkt rueckwaerts gemessen
        /// </summary>
        public double CutLengthBack
        {
            set
            {
                m_dCutLengthBack = value;
            }

            get
            {
                return m_dCutLengthBack;
            }
        }

        /// <summary>
        /// Laenge des Schnittes [m] vom Raeppelpunkt vorwaerts gemessen
        /// </summary>
        public double CutLengthFront
        {
            set
            {
                m_dCutLengthFront = value;
            }

            get
            {
                return m_dCutLengthFront;
            }
        }

        /// <summary>
        /// Laenge des Schnittes [m] vom Raeppelpunkt links gemessen
        /// </summary>
        public double CutLengthLeft
        {
            set
            {
                m_dCutLengthLeft = value;
            }

            get
            {
                return m_dCutLengthLeft;
            }
        }

        /// <summary>
        /// Laenge des Schnittes [m] vom Raeppelpunkt rechts gemessen
        /// </summary>
        public double CutLengthRight
        {
            set
            {
                m_dCutLengthRight = value;
            }

            get
            {
                return m_dCutLengthRight;
            }
        }

        /// <summary>
        /// Verschiebung des Blockeinschubes fuer die Abschnitte - sozusagen ein Offset fuer die Achse 0
        /// </summary>
        public double TopForwardOffsetY
        {
            set
            {
                m_dTopForwardOffsetY = value;
            }

            get
            {
                return m_dTopForwardOffsetY;
            }
        }

        /// <summary>
        /// Sollen im Zeichenmodus die Schnitte fuer den Schaufelspitze sichtbar dargestellt werden?
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool DebugDrawSpur
        {
            set
            {
                m_bDebugDrawSpur = value;
            }

            get
            {
                return m_bDebugDrawSpur;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool DebugDrawSpurInterpoliert
        {
            set
            {
                m_bDebugDrawSpurInterpoliert = value;
            }

            get
            {
                return m_bDebugDrawSpurInterpoliert;
            }
        }


        #endregion

        #region Methoden

        /// <summary>
        /// Empty in the base class; the constructor calls it once.
        /// </summary>
        public virtual void Initialize()
        {
        }

        public virtual void SetFlag_DrawSpurInterpoliert( bool bDefaultValue ) // Spur im Oberwagen (Multiview) standardmaessig nicht anzeigen, sonst den uebergebenen Default-Wert uebernehmen
        {
			// In multi-view the argument is ignored: interpolated cuts are switched on exactly
			// when ViewIsOn reports a crosswise or a lengthwise view among the viewports.
			if( m_clViewStatus.MultiViewIsOn )
					DebugDrawSpurInterpoliert = m_clViewStatus.ViewIsOn( eView.Crosswise ) || m_clViewStatus.ViewIsOn( eView.Lengthwise );
			else
					DebugDrawSpurInterpoliert = bDefaultValue;
        }

        public virtual void SetVisibilityOfDgmCutSpurOn()
        {
            // Makes all eight terrain-cut polylines visible across the document; the two
            // debug-track handles are not touched. The multi-view pass calls this before it
            // narrows visibility per viewport.
            CL_SelectedFigure.SetVisibilityOfFigure( m_vdDocument, m_vdHDL_PolyCutDgm1_LW, true );
            CL_SelectedFigure.SetVisibilityOfFigure( m_vdDocument, m_vdHDL_PolyCutDgm1WithOffset_LW, true );

            CL_SelectedFigure.SetVisibilityOfFigure( m_vdDocument, m_vdHDL_PolyCutDgm2_LW, true );
            CL_SelectedFigure.SetVisibilityOfFigure( m_vdDocument, m_vdHDL_PolyCutDgm2WithOffset_LW, true );

            CL_SelectedFigure.SetVisibilityOfFigure( m_vdDocument, m_vdHDL_PolyCutDgm1_CW, true );
            CL_SelectedFigure.SetVisibilityOfFigure( m_vdDocument, m_vdHDL_PolyCutDgm1WithOffset_CW, true );

            CL_SelectedFigure.SetVisibilityOfFigure( m_vdDocument, m_vdHDL_PolyCutDgm2_CW, true );
            CL_SelectedFigure.SetVisibilityOfFigure( m_vdDocument, m_vdHDL_PolyCutDgm2WithOffset_CW, true );
        }

        /// <summary>
        /// Per-viewport hook, empty here; both the multi-view loop below and ChangeToView_MultiView
        /// call it for a viewport.
        /// </summary>
        public virtual void SetVisibilityOfDgmCutSpur( eView eNewView, vdViewport clViewPort )
        {
        }

        public virtual void SetVisibilityOfDgmCutSpur( eView eNewView )
        {
            // Only multi-view has work to do: every cut polyline is first made visible, then each
            // viewport, looked up by its stored id in the split layout's entities, gets the
            // per-viewport overload with that viewport's own view. In single view nothing changes.
            if( m_clViewStatus.MultiViewIsOn )
            {
                SetVisibilityOfDgmCutSpurOn();
                vdLayoutSplit clLay = m_clViewStatus.GetMultiViewLayout( m_vdDocument );
                for( int nI = 0; nI < m_clViewStatus.CountViews; nI++ )
                {
                    CL_ViewStatusItem clItem = m_clViewStatus.m_liViewStatus[nI];
                    vdViewport clViewPort = (vdViewport)clLay.Entities[clItem.m_nViewPortID];
                    SetVisibilityOfDgmCutSpur( clItem.m_eAktView, clViewPort );
                }
            }
        }

        public virtual void SetVisibilityOfSelectedFigure( eView eNewView, vdViewport clViewPort )
        {
            // Single-view visibility is handled by the collection in the other overload, so this
            // one acts only on a real viewport in multi-view.
            if( !m_clViewStatus.MultiViewIsOn || clViewPort == null )
                return;

            // Example: model on, Crosswise, current figure with horizontal distance 0 gives
            // bTestPar true and bTestOffset and bTestObj false, so only the plain and rubber-band
            // layers show; model off in Top gives bTestOffset true, so the offset and rubber-band
            // layers show and the plain one stays frozen.
            bool bDGM = m_bDGM_On;
            bool bTestPar = eNewView == eView.Crosswise || eNewView == eView.Lengthwise;
            bool bTestView = bTestPar || eNewView == eView.Start_3D;
            // The offset layer is shown when the terrain model is off, or when it is on and the
            // current selected figure has a horizontal offset. With no current figure and the
            // model on, it is frozen.
            bool bTestOffset = !bDGM || bDGM && m_liSelectedFigures.m_clAktSelectedFigure != null && m_liSelectedFigures.m_clAktSelectedFigure.m_clOffsetParameter.m_dHorizDist != 0.0;
            bool bTestObj = !bDGM & bTestView;

            // Plain selection figures are shown in the cross sections, the offset figure as
            // decided above, and the rubber band in any of these cases.
            bool bOn_1 = bTestPar;
            bool bOn_2 = bTestOffset || bTestObj;
            bool bOn_3 = bTestPar || bTestOffset || bTestObj;

            // The third argument is the wanted visibility (SetVisibilityOfSpecialLayer passes the
            // inverted frozen state to the same call), so a true flag thaws the layer in this
            // viewport only.
            m_clViewStatus.UpdateFrozenLayerList( clViewPort, m_csLayerOfSelectedFigure, bOn_1 );
            m_clViewStatus.UpdateFrozenLayerList( clViewPort, m_csLayerOfSelectedFigureWithOffset, bOn_2 );
            m_clViewStatus.UpdateFrozenLayerList( clViewPort, m_csLayerOfSelectedFigureRubberband, bOn_3 );
        }

        public virtual void SetVisibilityOfSelectedFigure( eView eNewView )
        {
			if( m_clViewStatus.MultiViewIsOn )
			{
				// Multi-view first turns all selection layers on for the document and then narrows
				// them viewport by viewport using each viewport's stored view rather than
				// eNewView; single view hands eNewView and the model state to the collection.
				m_liSelectedFigures.SetVisibilityOfSelectedFigureOn();
				vdLayoutSplit clLay = m_clViewStatus.GetMultiViewLayout( m_vdDocument );
				for( int nI = 0; nI < m_clViewStatus.CountViews; nI++ )
				{
					CL_ViewStatusItem clItem = m_clViewStatus.m_liViewStatus[nI];
					vdViewport clViewPort = ( vdViewport )clLay.Entities[clItem.m_nViewPortID];
					SetVisibilityOfSelectedFigure( clItem.m_eAktView, clViewPort );
				}
			}
			else
			{
				m_liSelectedFigures.SetVisibilityOfSelectedFigure( eNewView, m_bDGM_On );
			}

        }

        public void ClearSelectedFigure()
        {
            // Drops every selected figure from the collection.
            m_liSelectedFigures.Clear();
        }

        public void SetSelectedFigure( vdHandle vdHndlSelectedFigure, double dPenWidth, int nColorIndex, CL_aldenorPolyOffsetParameter clOffsetParameter )
        {
            // The Set overloads replace the selection by clearing it first, while the matching Add
            // overloads keep the figures already there; all of them recompute visibility for
            // m_eAktView afterwards because a new current figure can change the offset test.
            ClearSelectedFigure();
            m_liSelectedFigures.Add( vdHndlSelectedFigure, dPenWidth, nColorIndex, clOffsetParameter );
            SetVisibilityOfSelectedFigure( m_eAktView );
        }

        public void SetSelectedFigure( vdHandle vdHndlSelectedFigure, Point3D clPoint )
        {
            ClearSelectedFigure();
            m_liSelectedFigures.Add( vdHndlSelectedFigure, clPoint );
            SetVisibilityOfSelectedFigure( m_eAktView );
        }

        public void SetSelectedFigure( vdHandle vdHndlSelectedFigure, Point3D clPoint, double dRadius, CL_aldenorPolyOffsetParameter clOffsetParameter )
        {
            ClearSelectedFigure();
            m_liSelectedFigures.Add( vdHndlSelectedFigure, clPoint, dRadius, clOffsetParameter );
            SetVisibilityOfSelectedFigure( m_eAktView );
        }

        public void AddSelectedFigure( vdHandle vdHndlSelectedFigure, double dPenWidth, int nColorIndex, CL_aldenorPolyOffsetParameter clOffsetParameter )
        {
            m_liSelectedFigures.Add( vdHndlSelectedFigure, dPenWidth, nColorIndex, clOffsetParameter );
            SetVisibilityOfSelectedFigure( m_eAktView );
        }

        public void AddSelectedFigure( vdHandle vdHndlSelectedFigure, Point3D clPoint )
        {
            m_liSelectedFigures.Add( vdHndlSelectedFigure, clPoint );
            SetVisibilityOfSelectedFigure( m_eAktView );
        }

        public void AddSelectedFigure( vdHandle vdHndlSelectedFigure, Point3D clPoint, double dRadius, CL_aldenorPolyOffsetParameter clOffsetParameter )
        {
            m_liSelectedFigures.Add( vdHndlSelectedFigure, clPoint, dRadius, clOffsetParameter );
            SetVisibilityOfSelectedFigure( m_eAktView );
        }

        public void ChangeSideOfSelectedFigure( CL_aldenorPolyOffsetParameter clOffsetParameter )
        {
            // Uses the offset given by the caller rather than m_clOffsetParameter, together with
            // the current model state.
            m_liSelectedFigures.ChangeSideOfSelectedFigure( clOffsetParameter, m_bDGM_On );
        }

        public void ChangeOffsetOfSelectedFigure( CL_aldenorPolyOffsetParameter clOffsetParameter )
        {
            m_liSelectedFigures.ChangeOffsetOfSelectedFigure( clOffsetParameter, m_bDGM_On, m_eAktView );
        }

        internal void ChangeOffsetOfSelectedFigure( bool bOnlyHorizontalDisplacement )
        {
            // Reapplies the stored m_clOffsetParameter for m_eAktView; in this class only the
            // DGMon setter calls this overload.
            m_liSelectedFigures.ChangeOffsetOfSelectedFigure( m_clOffsetParameter, bOnlyHorizontalDisplacement, m_eAktView );
        }

        public double DeltaHeightToSelectedFigure( Point3D clAktPoint, double dVerticalOffset )
        {
            return m_liSelectedFigures.DeltaHeightToSelectedFigure( clAktPoint, dVerticalOffset );
        }

        public void DrawRubberband( Point3D clRefPoint )
        {
            // The rubber band is drawn by the collection, which also receives m_bShowRubberband
            // and so decides itself whether anything appears.
            m_liSelectedFigures.DrawRubberband( clRefPoint, m_bShowRubberband );
        }

        public void DrawRubberband( Point3D clRefPointLeft, Point3D clRefPointRight, ref eEquipmentReference _eEquipmentAutoReference )
        {
            // Two-point variant; through the ref parameter the collection can write a new
            // reference choice back to the caller.
            m_liSelectedFigures.DrawRubberband( clRefPointLeft, clRefPointRight, m_bShowRubberband, ref _eEquipmentAutoReference);
        }

        /// <summary>
        /// Berechnet den Lotpunkt eines Punktes aus einer 2D-Polylinie.
        /// Falls die Polylinie mehr als zwei Punkte enthaelt, so wird der dazugehoerige Z-Wert interpoliert.
        /// </summary>
        /// <param name="clAktPunkt">Ausgangspunkt zur Lotrechten</param>
        /// <param name="clPolyline">Polyline zum Bestimmen des Lotpunktes</param>
        /// <returns>Der Lotpunkt zu clAktPunkt in der angegebenen Polyline</returns>
        internal static Point3D LotPunkt2D( Point3D clAktPunkt, PolyLine3D clPolyline )
        {
            Point3D clSP = null;
            Point3D clEP = null;
            Point3D clLotPkt = null;
            Point3D clPktReturn = null;
            double dAbstand = double.MaxValue;
            // A closed polyline has as many segments as points (the last one wraps back to index
            // 0), an open one has one fewer; an empty polyline or a single open point gives no
            // segments and the method returns null.
            int nAnzahl = clPolyline.Closed ? clPolyline.Count : clPolyline.Count - 1;
            int nIndSegment = -1;
            for( int nI = 0; nI < nAnzahl; nI++ )
            {
                clSP = clPolyline[nI];
                if( nI < clPolyline.Count - 1 )
                    clEP = clPolyline[nI + 1];
                else
                    clEP = clPolyline[0];
                // LotPntLine2D gives the foot on this segment; segments for which it returns null
                // are skipped, and the foot nearest in plan wins, a tie keeping the earlier
                // segment.
                clLotPkt = aldenorGeo.LotPntLine2D( clAktPunkt, clSP, clEP, true );
                if( clLotPkt != null )
                {
                    if( clLotPkt.Distance2D( clAktPunkt ) < dAbstand )
                    {
                        clPktReturn = new Point3D( clLotPkt );
                        dAbstand = clLotPkt.Distance2D( clAktPunkt );
                        nIndSegment = nI;
                    }
                }
            }

            // The foot's Z is replaced by linear interpolation along the winning segment by plan
            // distance. Example: a segment from Z 100 to Z 110 that is 10 units long, with the
            // foot 4 units from its start, gives 100 + (10 / 10) · 4 = 104; a zero-length segment
            // takes the start point's Z.
            if( nIndSegment != -1 ) // Interpolation des Zwischenpunktes
            {
                // The end index wraps to 0 for the closing segment of a closed polyline, matching
                // the segment loop above.
                int nIndS1 = nIndSegment + 1;
                if( nIndS1 > clPolyline.Count - 1 )
                    nIndS1 = 0;
                double dDistP1P2 = clPolyline[nIndSegment].Distance2D( clPolyline[nIndS1] );
                double dDistP1LP = clPolyline[nIndSegment].Distance2D( clPktReturn );
                if( dDistP1P2 == 0.0 )
                    clPktReturn.Z = clPolyline[nIndSegment].Z;
                else
                {
                    double dDZ = clPolyline[nIndS1].Z - clPolyline[nIndSegment].Z;
                    clPktReturn.Z = clPolyline[nIndSegment].Z + ( dDZ / dDistP1P2 ) * dDistP1LP;
                }
            }

            return clPktReturn;
        }

        internal static Point3D LotPunkt2D_EX( Point3D clAktPunkt, PolyLine3D clPolyline )
        {
            // Compares the perpendicular foot with the point that PunktImTotenWinkel returns and
            // keeps whichever is nearer in plan; when there is no foot that other point is
            // returned, even if it is null as well.
            Point3D clPktFoot = LotPunkt2D( clAktPunkt, clPolyline );
            Point3D clPktEnd = clPolyline.PunktImTotenWinkel( clAktPunkt );

            if( clPktFoot != null )
            {
                if( clPktEnd != null && clPktEnd.Distance2D( clAktPunkt ) < clPktFoot.Distance2D( clAktPunkt ) )
                    return clPktEnd;
                else
                    return clPktFoot;
            }
            else
                return clPktEnd;
        }

        /// <summary>
        /// Berechnet den Lotpunkt eines Punktes aus einer 3D-Polylinie
        /// </summary>
        /// <param name="clAktPunkt">Ausgangspunkt zur Lotrechten</param>
        /// <param name="clPolyline">Polyline zum Bestimmen des Lotpunktes</param>
        /// <returns>Der Lotpunkt zu clAktPunkt in der angegebenen Polyline</returns>
        internal static Point3D LotPunkt3D( Point3D clAktPunkt, PolyLine3D clPolyline )
        {
            Point3D clSP = null;
            Point3D clEP = null;
            Point3D clLotPkt = null;
            Point3D clPktReturn = null;
            double dAbstand = double.MaxValue;

            // Same segment walk as LotPunkt2D but with the 3D foot from LotPntLine; the candidates
            // are still ranked by plan distance and keep the Z the helper gives them.
            int nAnzahl = clPolyline.Closed ? clPolyline.Count : clPolyline.Count - 1;
            for( int nI = 0; nI < nAnzahl; nI++ )
            {
                clSP = clPolyline[nI];
                if( nI < clPolyline.Count - 1 )
                    clEP = clPolyline[nI + 1];
                else
                    clEP = clPolyline[0];
                clLotPkt = aldenorGeo.LotPntLine( clAktPunkt, clSP, clEP, true );
                if( clLotPkt != null )
                {
                    if( clLotPkt.Distance2D( clAktPunkt ) < dAbstand )
                    {
                        clPktReturn = new Point3D( clLotPkt );
                        dAbstand = clLotPkt.Distance2D( clAktPunkt );
                    }
                }
            }

            // When no segment yields a 3D foot the 2D search with interpolated Z is used instead,
            // so a null result here can only come from that 2D search.
            if( clPktReturn != null )
            {
                return clPktReturn;
            }
            else
            {
                clPktReturn = LotPunkt2D( clAktPunkt, clPolyline );
                return clPktReturn;
            }
        }

        internal static Point3D LotPunkt3D_EX( Point3D clAktPunkt, PolyLine3D clPolyline )
        {
            // Same choice as LotPunkt2D_EX, applied to the 3D foot.
            Point3D clPktFoot = LotPunkt3D( clAktPunkt, clPolyline );
            Point3D clPktEnd = clPolyline.PunktImTotenWinkel( clAktPunkt );

            if( clPktFoot != null )
            {
                if( clPktEnd != null && clPktEnd.Distance2D( clAktPunkt ) < clPktFoot.Distance2D( clAktPunkt ) )
                    return clPktEnd;
                else
                    return clPktFoot;
            }
            else
                return clPktEnd;
        }

        /// <summary>
        /// Alle Schraffuren im angegebenen Dokument loeschen.
        /// </summary>
        /// <param name="vdDoc">Auszumerzendes VDrawDokument.</param>
        internal void DeleteAllHatches( vdDocument vdDoc )
        {
            // A temporary selection, unregistered from the document, is filtered to polyhatch
            // figures on every layer of vdDoc; listing every layer name makes the filter cover the
            // whole document.
            vdSelection clVdSelectionTemp = new vdSelection( "DelHatches" );
            clVdSelectionTemp.SetUnRegisterDocument( vdDoc );

            vdFilterObject clVdFilter = new vdFilterObject();
            foreach( vdLayer l in vdDoc.Layers )
            {
                clVdFilter.Layers.AddItem( l.Name );
            }
            clVdFilter.Types.AddItem( "vdPolyhatch" );
            clVdSelectionTemp.FilterSelect( clVdFilter );

            // Each hit is deleted by its handle through CL_aldenorVDRAW while the loop walks the
            // temporary selection, not the document's entity list.
            foreach( vdFigure lFigure in clVdSelectionTemp )
            {
                CL_aldenorVDRAW.DeleteEntity( vdDoc, lFigure.Handle );
            }
        }

        /// <summary>
        /// Rotiert eine Menge von Elementen um die X-Achse um einen aktuellen beruecksichtigenden Referenzpunkt
        /// </summary>
        /// <param name="dRotation">Winkel in GON</param>
        /// <param name="clRotationPoint">Punkt, welcher bei Rotation weiterhin an seiner Stelle verharrt.</param>
        /// <param name="Entities">Zu rotierende Menge</param>
        internal void RotateElements_X( double dRotation, Point3D clRotationPoint, vdEntities Entities )
        {
            // With nothing to rotate the method returns before the temporary selection is created,
            // so no named selection is left in the document.
            if( ( Entities == null ) || ( Entities.Count == 0 ) )
                return;

            // Temporary named selection passed to CmdRotate3d; it is emptied and removed from the
            // document's selections at the end, so repeated calls do not pile up selections.
            vdSelection clAktSelection = m_vdDocument.Selections.Add( "Rotation" );
            gPoints Pts = new gPoints( 4 );
            // Both axis points are passed through the active layout's World2UserMatrix before they
            // reach the rotate command.
            VectorDraw.Geometry.Matrix clAktMatrix = m_vdDocument.ActiveLayOut.World2UserMatrix;

            clAktSelection.RemoveAll();
            foreach( vdFigure LclFigure in Entities )
            {
                // Each figure is added without checks and updated and invalidated before the
                // rotation is applied.
                clAktSelection.AddItem( LclFigure, false, vdSelection.AddItemCheck.Nochecking );
                LclFigure.Update();
                LclFigure.Invalidate();
            }

            Pts.RemoveAll();
            // Axis through the rotation point parallel to X, given by two points 10 units either
            // side; CmdRotate3d with "2P" turns the selection by dRotation about the line through
            // these points.
            Pts.Add( clAktMatrix.Transform( clRotationPoint.X + 10, clRotationPoint.Y, clRotationPoint.Z ) );
            Pts.Add( clAktMatrix.Transform( clRotationPoint.X - 10, clRotationPoint.Y, clRotationPoint.Z ) );
            m_vdDocument.CommandAction.CmdRotate3d( "2P", clAktSelection, Pts, dRotation );

            Pts.RemoveAll();
            clAktSelection.RemoveAll();
            m_vdDocument.Selections.RemoveItem( clAktSelection );

            Pts = null;
            clAktMatrix = null;
        }

        /// <summary>
        /// Rotiert eine Menge von Elementen um die Y-Achse um einen aktuellen beruecksichtigenden Referenzpunkt
        /// </summary>
        /// <param name="dRotation">Winkel in GON</param>
        /// <param name="clRotationPoint">Punkt, welcher bei Rotation weiterhin an seiner Stelle verharrt.</param>
        /// <param name="Entities">Zu rotierende Menge</param>
        internal void RotateElements_Y( double dRotation, Point3D clRotationPoint, vdEntities Entities )
        {
            if( ( Entities == null ) || ( Entities.Count == 0 ) )
                return;

            vdSelection clAktSelection = m_vdDocument.Selections.Add( "Rotation" );
            gPoints Pts = new gPoints( 4 );
            VectorDraw.Geometry.Matrix clAktMatrix = m_vdDocument.ActiveLayOut.World2UserMatrix;

            clAktSelection.RemoveAll();
            foreach( vdFigure LclFigure in Entities )
            {
                clAktSelection.AddItem( LclFigure, false, vdSelection.AddItemCheck.Nochecking );
                LclFigure.Update();
                LclFigure.Invalidate();
            }

            Pts.RemoveAll();
            // Axis through the rotation point parallel to Y, again with one point 10 units either
            // side.
            Pts.Add( clAktMatrix.Transform( clRotationPoint.X, clRotationPoint.Y + 10, clRotationPoint.Z ) );
            Pts.Add( clAktMatrix.Transform( clRotationPoint.X, clRotationPoint.Y - 10, clRotationPoint.Z ) );
            m_vdDocument.CommandAction.CmdRotate3d( "2P", clAktSelection, Pts, dRotation );

            Pts.RemoveAll();
            clAktSelection.RemoveAll();
            m_vdDocument.Selections.RemoveItem( clAktSelection );

            Pts = null;
            clAktMatrix = null;
        }

        /// <summary>
        /// Rotiert eine Menge von Elementen um die Z-Achse um einen aktuellen beruecksichtigenden Referenzpunkt
        /// </summary>
        /// <param name="dRotation">Winkel in GON</param>
        /// <param name="clRotationPoint">Punkt, welcher bei Rotation weiterhin an seiner Stelle verharrt.</param>
        /// <param name="Entities">Zu rotierende Menge</param>
        internal void RotateElements_Z( double dRotation, Point3D clRotationPoint, vdEntities Entities )
        {
            if( ( Entities == null ) || ( Entities.Count == 0 ) )
                return;

            vdSelection clAktSelection = m_vdDocument.Selections.Add( "Rotation" );
            gPoints Pts = new gPoints( 4 );
            VectorDraw.Geometry.Matrix clAktMatrix = m_vdDocument.ActiveLayOut.World2UserMatrix;

            clAktSelection.RemoveAll();
            foreach( vdFigure LclFigure in Entities )
            {
                clAktSelection.AddItem( LclFigure, false, vdSelection.AddItemCheck.Nochecking );
                LclFigure.Update();
                LclFigure.Invalidate();
            }

            Pts.RemoveAll();
            // Vertical axis through the rotation point, from 10 units below to 10 units above it.
            Pts.Add( clAktMatrix.Transform( clRotationPoint.X, clRotationPoint.Y, clRotationPoint.Z - 10 ) );
            Pts.Add( clAktMatrix.Transform( clRotationPoint.X, clRotationPoint.Y, clRotationPoint.Z + 10 ) );
            m_vdDocument.CommandAction.CmdRotate3d( "2P", clAktSelection, Pts, dRotation );

            Pts.RemoveAll();
            clAktSelection.RemoveAll();
            m_vdDocument.Selections.RemoveItem( clAktSelection );

            Pts = null;
            clAktMatrix = null;
        }

        /// <summary>
        /// Rotiert eine Menge von Elementen um die Z-Achse um einen aktuellen beruecksichtigenden Referenzpunkt und dreht Alles um einen weiteren Winkel um Z
        /// </summary>
        /// <param name="dRotation">Winkel in GON um die Z-Axe, Winkel kann auch anders sein als dRotationUmZ (zB.um einen geometrischen Zusammenhang herzustellne)</param>
        /// <param name="dRotationUmZ">Winkel in GON um die Z-Axe, Drehung des Bagger-SRS bzw. Feldkoord.SRS von 0°</param>
        /// <param name="clRotationPoint">Punkt, welcher bei Rotation weiterhin an seiner Stelle verharrt.</param>
        /// <param name="Entities">Zu rotierende Menge</param>
        internal void RotateElements_XY( double dRotation, double dRotationUmZ, Point3D clRotationPoint, vdEntities Entities )
        {
            if( ( Entities == null ) || ( Entities.Count == 0 ) )
                return;

            vdSelection clAktSelection = m_vdDocument.Selections.Add( "Rotation" );
            gPoints Pts = new gPoints( 4 );
            VectorDraw.Geometry.Matrix clAktMatrix = m_vdDocument.ActiveLayOut.World2UserMatrix;

            clAktSelection.RemoveAll();
            foreach( vdFigure LclFigure in Entities )
            {
                clAktSelection.AddItem( LclFigure, false, vdSelection.AddItemCheck.Nochecking );
                LclFigure.Update();
                LclFigure.Invalidate();
            }

            // Horizontal axis through the rotation point in direction dRotationUmZ: the second
            // point lies 10 units along the cosine and sine of the converted angle, so a converted
            // angle of 0 puts it at (X + 10, Y, Z).
            double dAngleXY = aldenorGeo.Angle2Rad( dRotationUmZ );
            double dABC = 10 * Math.Cos( dAngleXY );
            double dDEF = 10 * Math.Sin( dAngleXY );
            gPoint p1_0 = clAktMatrix.Transform( clRotationPoint.X, clRotationPoint.Y, clRotationPoint.Z );
            gPoint p2_0 = clAktMatrix.Transform( clRotationPoint.X + dABC, clRotationPoint.Y + dDEF, clRotationPoint.Z );

            Pts.RemoveAll();
            Pts.Add( p1_0 );
            Pts.Add( p2_0 );
            m_vdDocument.CommandAction.CmdRotate3d( "2P", clAktSelection, Pts, dRotation );

            Pts.RemoveAll();
            clAktSelection.RemoveAll();
            m_vdDocument.Selections.RemoveItem( clAktSelection );

            Pts = null;
            clAktMatrix = null;
        }

        /// <summary>
        /// Rotiert eine Menge von Elementen um die Z-Achse um einen aktuellen beruecksichtigenden Referenzpunkt und dreht Alles um einen weiteren Winkel zur X-Achse um
        /// </summary>
        /// <param name="dRotation">Winkel in GON um die Z-Axe, Winkel kann auch anders sein als </param>
        /// <param name="clRotationPoint">Punkt, welcher bei Rotation weiterhin an seiner Stelle verharrt.</param>
        /// <param name="Entities">Zu rotierende Menge</param>
        internal void RotateElements_XZ( double dRotation, double dNeigung, Point3D clRotationPoint, vdEntities Entities )
        {
            if( ( Entities == null ) || ( Entities.Count == 0 ) )
                return;

            vdSelection clAktSelection = m_vdDocument.Selections.Add( "Rotation" );
            gPoints Pts = new gPoints( 4 );
            VectorDraw.Geometry.Matrix clAktMatrix = m_vdDocument.ActiveLayOut.World2UserMatrix;

            clAktSelection.RemoveAll();
            foreach( vdFigure LclFigure in Entities )
            {
                clAktSelection.AddItem( LclFigure, false, vdSelection.AddItemCheck.Nochecking );
                LclFigure.Update();
                LclFigure.Invalidate();
            }

            Pts.RemoveAll();

            // The axis lies in the vertical XZ plane through the rotation point, at the angle 90 +
            // dNeigung converted by Angle2Rad; its second point is 10 units away along that
            // direction.
            double dAngleXZ1 = aldenorGeo.Angle2Rad( 90 + dNeigung );

            gPoint p1_0 = clAktMatrix.Transform( clRotationPoint.X, clRotationPoint.Y, clRotationPoint.Z );
            gPoint p2_0 = clAktMatrix.Transform( clRotationPoint.X + 10 * Math.Cos( dAngleXZ1 ), clRotationPoint.Y, clRotationPoint.Z + 10 * Math.Sin( dAngleXZ1 ) );

            // The axis is also drawn as a red line: the static clVdLine is created and added on
            // the first call and only moved afterwards, so one line is shared by all instances and
            // belongs to the document it was first created in.
            if( clVdLine == null )
            {
                clVdLine = new vdLine( m_vdDocument );
                clVdLine.StartPoint = new gPoint( p1_0.x, p1_0.y, p1_0.z );
                clVdLine.EndPoint = new gPoint( p2_0.x, p2_0.y, p2_0.z );
                clVdLine.PenColor.SystemColor = System.Drawing.Color.Red;
                CL_aldenorVDRAW.AddToActiveLayoutEntities( m_vdDocument, clVdLine );
            }
            else
            {
                clVdLine.StartPoint.SetValue( p1_0.x, p1_0.y, p1_0.z );
                clVdLine.EndPoint.SetValue( p2_0.x, p2_0.y, p2_0.z );
                clVdLine.Update();
            }

            Pts.Add( p1_0 );
            Pts.Add( p2_0 );
            m_vdDocument.CommandAction.CmdRotate3d( "2P", clAktSelection, Pts, dRotation );

            Pts.RemoveAll();
            clAktSelection.RemoveAll();
            m_vdDocument.Selections.RemoveItem( clAktSelection );

            Pts = null;
            clAktMatrix = null;
        }

        private void CheckDGMsubset( Point3D clPktCenter, double dWidth )
        {
            // With subsets on, the box is kept while the centre stays clear of its edges; with
            // them off, the current model's sub-net is dropped.
            if( m_bUseDGMsubset )
            {
                if( m_bDGMsubsetBoxDefined )
                {
                    // The box is dropped when the centre comes within a quarter of dWidth of any
                    // of its four edge coordinates. Example: dWidth 30 around X = 100 gives edges
                    // at 70 and 130; a centre at X = 123 is 7 from the right edge, below 7.5, so a
                    // new box from 93 to 153 is built.
                    if( ( Math.Abs( clPktCenter.X - m_clPktUL_DGM.X ) < dWidth * 0.25 ) ||
                        ( Math.Abs( clPktCenter.X - m_clPktOR_DGM.X ) < dWidth * 0.25 ) ||
                        ( Math.Abs( clPktCenter.Y - m_clPktUL_DGM.Y ) < dWidth * 0.25 ) ||
                        ( Math.Abs( clPktCenter.Y - m_clPktOR_DGM.Y ) < dWidth * 0.25 ) )
                        m_bDGMsubsetBoxDefined = false;
                }

                if( !m_bDGMsubsetBoxDefined )
                {
                    m_clPktUL_DGM.Set( clPktCenter.X - dWidth, clPktCenter.Y - dWidth, 0.0 );
                    m_clPktOR_DGM.Set( clPktCenter.X + dWidth, clPktCenter.Y + dWidth, 0.0 );
                    m_bDGMsubsetBoxDefined = true;
                    // Both sub-nets are rebuilt from the full models for the new box, each only
                    // when its model exists; the old ones are dropped first, so an absent model
                    // leaves its sub-net null.
                    m_clAldenorDGM_VD_AktSubNet = null;
                    m_clAldenorDGM_VD_2SubNet = null;

                    if( m_clAldenorDGM_VD_Akt != null )
                        m_clAldenorDGM_VD_AktSubNet = (CL_aldenorDGM_VDRAW)m_clAldenorDGM_VD_Akt.CreateSubNet( m_clPktUL_DGM, m_clPktOR_DGM );

                    if( m_clAldenorDGM_VD_2 != null )
                        m_clAldenorDGM_VD_2SubNet = (CL_aldenorDGM_VDRAW)m_clAldenorDGM_VD_2.CreateSubNet( m_clPktUL_DGM, m_clPktOR_DGM );
                }
            }
            else
            {
                // With subsets off only the current model's sub-net is cleared; the second one and
                // the box flag keep their values.
                m_clAldenorDGM_VD_AktSubNet = null;
            }

        }

        internal vdHandle iClearSchnittItem( vdHandle clVdHandle )
        {
            // Marks the figure as deleted rather than removing it and always returns null, so
            // callers assign the result straight back to the handle field; a null handle is left
            // alone.
            if( clVdHandle != null )
            {
                vdFigure lFigure = (vdFigure)m_vdDocument.FindFromHandle( clVdHandle, typeof( vdFigure ) );
                lFigure.Deleted = true;
            }

            return null;
        }

        /// <summary>
        /// Alten Schnitt loeschen
        /// </summary>
        public virtual void ClearSchnitt()
        {
            // All ten cut handles, debug tracks included, are deleted and reset to null.
            m_vdHDL_PolyCutSpur1_LW = iClearSchnittItem( m_vdHDL_PolyCutSpur1_LW );
            m_vdHDL_PolyCutSpur1_CW = iClearSchnittItem( m_vdHDL_PolyCutSpur1_CW );

            m_vdHDL_PolyCutDgm1_LW = iClearSchnittItem( m_vdHDL_PolyCutDgm1_LW );
            m_vdHDL_PolyCutDgm1WithOffset_LW = iClearSchnittItem( m_vdHDL_PolyCutDgm1WithOffset_LW );
            m_vdHDL_PolyCutDgm2_LW = iClearSchnittItem( m_vdHDL_PolyCutDgm2_LW );
            m_vdHDL_PolyCutDgm2WithOffset_LW = iClearSchnittItem( m_vdHDL_PolyCutDgm2WithOffset_LW );

            m_vdHDL_PolyCutDgm1_CW = iClearSchnittItem( m_vdHDL_PolyCutDgm1_CW );
            m_vdHDL_PolyCutDgm1WithOffset_CW = iClearSchnittItem( m_vdHDL_PolyCutDgm1WithOffset_CW );
            m_vdHDL_PolyCutDgm2_CW = iClearSchnittItem( m_vdHDL_PolyCutDgm2_CW );
            m_vdHDL_PolyCutDgm2WithOffset_CW = iClearSchnittItem( m_vdHDL_PolyCutDgm2WithOffset_CW );
        }

        /// <summary>
        /// Schnitt anzeigen.
        /// Zum generierung des Schnitt-Primitvs wird "erweitertes" Gelanemodell benoetigt.
        /// Die Ausdehung des Schnittes wird durch die Mindestausdehung des DGM bestimmt.
        /// Die Position des Schnittes ergibt sich aus der Startposition.
        /// </summary>
        public virtual void DrawSchnitt( CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, Point3D clPoint1, Point3D clPoint2 )
        {
            // This overload touches only the crosswise handles, so a lengthwise cut drawn earlier
            // stays on screen.
            m_vdHDL_PolyCutSpur1_CW = iClearSchnittItem( m_vdHDL_PolyCutSpur1_CW );
            m_vdHDL_PolyCutDgm1_CW = iClearSchnittItem( m_vdHDL_PolyCutDgm1_CW );
            m_vdHDL_PolyCutDgm1WithOffset_CW = iClearSchnittItem( m_vdHDL_PolyCutDgm1WithOffset_CW );

            if( clAldenorDGM_VD_Akt == null )
                return;

            // Rectangle covering the model's R and H range at Z 0; the line through the two points
            // is extended (VdIntExtendThis) to meet it, so the track spans the whole model however
            // close the two points lie.
            vdRect vdR1 = new vdRect( m_vdDocument, new gPoint( clAldenorDGM_VD_Akt.R_min, clAldenorDGM_VD_Akt.H_min, 0.0 ), 
                                      clAldenorDGM_VD_Akt.R_max - clAldenorDGM_VD_Akt.R_min, clAldenorDGM_VD_Akt.H_max - clAldenorDGM_VD_Akt.H_min, 0.0 );

            vdLine vdLSchnittLinie = new vdLine( m_vdDocument, CL_aldenorVDRAW.New_gPoint( clPoint1 ), CL_aldenorVDRAW.New_gPoint( clPoint2 ) );

            gPoints vdPickPoints = new gPoints();
            vdLSchnittLinie.IntersectWith( vdR1, VdConstInters.VdIntExtendThis, vdPickPoints );

            PolyLine3D clNewPolySpur = new PolyLine3D();
            // An extended line crossing the rectangle gives two points; any other count, for
            // example a line passing beside it, falls back to the two given points unchanged.
            if( vdPickPoints.Count == 2 ) 
            {
                clNewPolySpur.Add( CL_aldenorVDRAW.New_Point3D( vdPickPoints[0] ) );
                clNewPolySpur.Add( CL_aldenorVDRAW.New_Point3D( vdPickPoints[1] ) );
            }
            else
            {
                clNewPolySpur.Add( new Point3D( clPoint1 ) );
                clNewPolySpur.Add( new Point3D( clPoint2 ) ); 
            }

            // Debugging Schnitt 
            if( m_bDebugDrawSpur )
                m_vdHDL_PolyCutSpur1_CW = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, clNewPolySpur, m_csLayerOfCut_CW_DGM1, 1 );

            // A null model has already returned before its bounds were read above.
            if( clAldenorDGM_VD_Akt == null )
                return;

            // Schnitt aus erweiterten DGM generieren
            double dH_min = 0.0;
            double dH_max = clAldenorDGM_VD_Akt.Punkte.m_dZ_max + 10.0;
            // Sentinel Z for track points without a terrain height; both end points are marked
            // with m_bOrgPkt and carry it, interpolation then fills heights, and Extrema, drawing
            // and the offset step are all given the sentinel so they can tell the unfilled points
            // apart.
            double dZinterpoliert = 99999.999;
            CL_aldenorProfilePoly clNewPolySpurInterpoliert = new CL_aldenorProfilePoly( clNewPolySpur );
            clNewPolySpurInterpoliert[0].m_bOrgPkt = true;
            clNewPolySpurInterpoliert[0].m_dZinterpoliert = dZinterpoliert;
            clNewPolySpurInterpoliert[1].m_bOrgPkt = true;
            clNewPolySpurInterpoliert[1].m_dZinterpoliert = dZinterpoliert;
            // Dynamic models using that algorithm have their own extend and interpolate pair; all
            // other models extend the track against the model and then interpolate. Extension
            // always runs before interpolation.
            if( clAldenorDGM_VD_Akt.IsDynDGM && clAldenorDGM_VD_Akt.DynDGM_Algorithmus == eDynDGM_Algorithmus.danielsHoehenvektor )
            {
                clAldenorDGM_VD_Akt.DynDGM_SchnittspurErweitern( clNewPolySpurInterpoliert, dZinterpoliert);
                clAldenorDGM_VD_Akt.DynDGM_SchnittspurInterpolieren( clNewPolySpurInterpoliert, dZinterpoliert);
            }
            else
            {
                clAldenorDGM_VD_Akt.SchnittspurErweitern( clNewPolySpurInterpoliert, false );
                clAldenorDGM_VD_Akt.SchnittspurInterpolieren( clNewPolySpurInterpoliert, dZinterpoliert);
            }
            clNewPolySpurInterpoliert.Extrema( ref dH_min, ref dH_max, dZinterpoliert );

            // Interpolierten Schnitt zeichnen
            m_vdHDL_PolyCutDgm1_CW = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, clNewPolySpurInterpoliert, false, dZinterpoliert, m_dWidthSpurInterpoliert1, m_csLayerOfCut_CW_DGM1,
                                                                   m_clColorSpurInterpoliert1.SysColor, null );

            // Acts on the last entity added, so it has to follow the polyline creation directly
            // with no other entity created in between.
            CL_aldenorVDRAW.ChangeDrawOrderOfLastEntity( m_vdDocument, false );

            // The offset copy is made by raising the same profile in place by m_dVertDist,
            // skipping sentinel points, so it has to come after the plain cut is drawn. Example: a
            // point at 102.3 with a vertical distance of 0.5 becomes 102.8.
            if( m_clOffsetParameter != null && m_clOffsetParameter.m_dVertDist != 0.0 )
            {
                for( int nI = 0; nI < clNewPolySpurInterpoliert.Count; nI++ )
                { 
                    if( clNewPolySpurInterpoliert[nI].m_dZinterpoliert != dZinterpoliert )
                        clNewPolySpurInterpoliert[nI].m_dZinterpoliert += m_clOffsetParameter.m_dVertDist;
                }

                // The offset copy takes its colour from the offset parameter's colour index,
                // resolved through the document's palette.
                System.Drawing.Color clOffsetColor = CL_aldenorVDRAW.ColorIndexToSysColor( m_vdDocument, m_clOffsetParameter.m_nColorIndex );
                m_vdHDL_PolyCutDgm1WithOffset_CW = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, clNewPolySpurInterpoliert, false, dZinterpoliert, m_dWidthSpurInterpoliert1,
                                                                                 m_csLayerOfCutOffset_CW_DGM1, clOffsetColor, null );

                CL_aldenorVDRAW.ChangeDrawOrderOfLastEntity( m_vdDocument, false );
            }
        }

        /// <summary>
        /// Schnitt-Primitv generieren
        /// Zum Generierung des Schnitt-Primitvs wird "erweitertes" Gelanemodell benoetigt,
        /// denn die Ausdehung des Schnittes wird durch die Mindestausdehung des DGM bestimmt.
        /// </summary>
        internal virtual void iCreateDgmSchnitt( eView eAktView, CL_aldenorDGM_VDRAW clAldenorDGM_VD, PolyLine3D clPolySpur, bool bWithOffset,
                                                 string csLayer, string csLayerOffset, CL_aldenorColor clColorSpurInterpoliert, double dWidthSpurInterpoliert, 
                                                 ref vdHandle vdHDL_PolyCutDgm, ref vdHandle vdHDL_PolyCutDgmWithOffset )
        {
            // Old polylines are deleted first even when nothing new is drawn (top view, debug flag
            // off, no model), so every call removes the previous cut held by these handles.
            if( vdHDL_PolyCutDgm != null ) // Entfernen alter Beste
            {
                vdFigure lFigure = (vdFigure)m_vdDocument.FindFromHandle( vdHDL_PolyCutDgm, typeof( vdFigure ) );
                lFigure.Deleted = true;
                vdHDL_PolyCutDgm = null;
            }
            if( vdHDL_PolyCutDgmWithOffset != null ) // Entfernen alter Beste
            {
                vdFigure lFigure = (vdFigure)m_vdDocument.FindFromHandle( vdHDL_PolyCutDgmWithOffset, typeof( vdFigure ) );
                lFigure.Deleted = true;
                vdHDL_PolyCutDgmWithOffset = null;
            }

            // Topsicht
            if( eAktView == eView.Top )
                return;

            // Schnitt aus erweiterten DGM generieren
            if( m_bDebugDrawSpurInterpoliert && clAldenorDGM_VD != null )
            {
                double dH_min = 0.0;
                // The height range is taken from the current model even when clAldenorDGM_VD is a
                // second model or a sub-net.
                double dH_max = m_clAldenorDGM_VD_Akt.Punkte.m_dZ_max + 10.0;
                double dZinterpoliert = 99999.999;
                CL_aldenorProfilePoly clNewPolySpurInterpoliert = new CL_aldenorProfilePoly( clPolySpur );
                clNewPolySpurInterpoliert[0].m_bOrgPkt = true;
                clNewPolySpurInterpoliert[0].m_dZinterpoliert = dZinterpoliert;
                clNewPolySpurInterpoliert[1].m_bOrgPkt = true;
                clNewPolySpurInterpoliert[1].m_dZinterpoliert = dZinterpoliert;
                // Same profile steps as DrawSchnitt(model, p1, p2), but on the model passed in,
                // which may be the full current model, its sub-net, the second model or that
                // model's sub-net.
                if( clAldenorDGM_VD.IsDynDGM && clAldenorDGM_VD.DynDGM_Algorithmus == eDynDGM_Algorithmus.danielsHoehenvektor )
                {
                    clAldenorDGM_VD.DynDGM_SchnittspurErweitern( clNewPolySpurInterpoliert, dZinterpoliert);
                    clAldenorDGM_VD.DynDGM_SchnittspurInterpolieren( clNewPolySpurInterpoliert, dZinterpoliert);
                }
                else
                {
                    clAldenorDGM_VD.SchnittspurErweitern( clNewPolySpurInterpoliert, false );
                    clAldenorDGM_VD.SchnittspurInterpolieren( clNewPolySpurInterpoliert, dZinterpoliert);
                }
                clNewPolySpurInterpoliert.Extrema( ref dH_min, ref dH_max, dZinterpoliert );

                vdHDL_PolyCutDgm = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, clNewPolySpurInterpoliert, false, dZinterpoliert, dWidthSpurInterpoliert, 
                                                                 csLayer, clColorSpurInterpoliert.SysColor, null );

                CL_aldenorVDRAW.ChangeDrawOrderOfLastEntity( m_vdDocument, false );

                // An offset copy needs the caller's bWithOffset as well as a non-zero vertical
                // distance; iDrawSchnitt passes false for the second model.
                if( bWithOffset && m_clOffsetParameter != null && m_clOffsetParameter.m_dVertDist != 0.0 )
                {
                    for( int nI = 0; nI < clNewPolySpurInterpoliert.Count; nI++ )
                    {
                        if( clNewPolySpurInterpoliert[nI].m_dZinterpoliert != dZinterpoliert )
                            clNewPolySpurInterpoliert[nI].m_dZinterpoliert += m_clOffsetParameter.m_dVertDist;
                    }

                    System.Drawing.Color clOffsetColor = CL_aldenorVDRAW.ColorIndexToSysColor( m_vdDocument, m_clOffsetParameter.m_nColorIndex );
                    vdHDL_PolyCutDgmWithOffset = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, clNewPolySpurInterpoliert, false, dZinterpoliert, dWidthSpurInterpoliert, 
                                                                               csLayerOffset, clOffsetColor, null );

                    CL_aldenorVDRAW.ChangeDrawOrderOfLastEntity( m_vdDocument, false );
                }
            }
        }

        /// <summary>
        /// Berechnet anhand der Parameter den aktuellen Schnitt 
        /// </summary>
        /// <param name="dParRotation">Drehwinkel des Anbauteils (Baggerunterwagen)</param>
        internal void iDrawSchnitt( double dParRotation, eView eAktView, Point3D clActualReferencePoint, Point3D clReferencePointRigth )
        {
            // Without a current model no track or cut is laid, not even the debug track.
            if( m_clAldenorDGM_VD_Akt == null )
                return;

            // Richtung ermitteln
            double dRad = aldenorGeo.Angle2Rad( dParRotation, UnitAngles );
            if( eAktView == eView.Lengthwise )
                dRad += Math.PI * 0.5;

            // Schnitt-Hilfspolyline anlegen
            Point3D clBasisPoint = new Point3D( clActualReferencePoint );
            // The lengthwise cut is anchored at the right reference point, every other cut at the
            // actual reference point.
            if( eAktView == eView.Lengthwise )
                clBasisPoint.Set( clReferencePointRigth );

            double dFront = m_dCutLengthFront;
            double dBack = m_dCutLengthBack;
            if( eAktView == eView.Lengthwise )
            {
                dFront = m_dCutLengthLeft;
                dBack = m_dCutLengthRight;
            }
            // Example: base (0, 0), crosswise, rotation 0 and default lengths give end (10, 0) and
            // begin (-5, 0); lengthwise with left 5 and right -5 runs from (0, 5) to (0, -5)
            // around the right reference point.
            Point3D clPointEnd = new Point3D( clBasisPoint.X + dFront * Math.Cos( dRad ), clBasisPoint.Y + dFront * Math.Sin( dRad ), clBasisPoint.Z );
            Point3D clPointBegin = new Point3D( clBasisPoint.X + dBack * Math.Cos( dRad ), clBasisPoint.Y + dBack * Math.Sin( dRad ), clBasisPoint.Z );

            // End point first, then begin point; these indices 0 and 1 are the two points
            // iCreateDgmSchnitt marks with m_bOrgPkt.
            PolyLine3D clNewPolySpur = new PolyLine3D();
            clNewPolySpur.Add( new Point3D( clPointEnd ) );
            clNewPolySpur.Add( new Point3D( clPointBegin ) );

            // Debugging Schnitt 
            if( m_bDebugDrawSpur )
            {
                // The debug track goes to the lengthwise or crosswise handle and layer, so each
                // direction keeps its own track.
                if( eAktView == eView.Lengthwise )
                    m_vdHDL_PolyCutSpur1_LW = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, clNewPolySpur, m_csLayerOfCut_LW_DGM1, 1 ); 
                else
                    m_vdHDL_PolyCutSpur1_CW = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, clNewPolySpur, m_csLayerOfCut_CW_DGM1, 1 );
            }

            // Topsicht
            if( eAktView == eView.Top )
                return;

            // Schnitt des Geländes erstellen
            if( m_bDebugDrawSpurInterpoliert && m_clAldenorDGM_VD_Akt != null )
            {
                // Starts with the full current model and switches to its sub-net when subsets are
                // on and one could be built; CheckDGMsubset runs here, centred on AktBasisPkt, so
                // the box follows the base point from cut to cut.
                CL_aldenorDGM_VDRAW clAldenorDGM_VD = m_clAldenorDGM_VD_Akt;
                if( m_bUseDGMsubset )
                {
                    CheckDGMsubset( AktBasisPkt, m_dSubNetRange );
                    if( m_clAldenorDGM_VD_AktSubNet != null )
                        clAldenorDGM_VD = (CL_aldenorDGM_VDRAW)m_clAldenorDGM_VD_AktSubNet;
                }

                // The lengthwise cut fills the LW handles and layers and every other view the CW
                // ones, each with an offset copy allowed.
                if( eAktView == eView.Lengthwise )
                    iCreateDgmSchnitt( eAktView, clAldenorDGM_VD, clNewPolySpur, true, m_csLayerOfCut_LW_DGM1, m_csLayerOfCutOffset_LW_DGM1, 
                                       m_clColorSpurInterpoliert1, m_dWidthSpurInterpoliert1, 
                                       ref m_vdHDL_PolyCutDgm1_LW, ref m_vdHDL_PolyCutDgm1WithOffset_LW );
                else
                    iCreateDgmSchnitt( eAktView, clAldenorDGM_VD, clNewPolySpur, true, m_csLayerOfCut_CW_DGM1, m_csLayerOfCutOffset_CW_DGM1, 
                                       m_clColorSpurInterpoliert1, m_dWidthSpurInterpoliert1, 
                                       ref m_vdHDL_PolyCutDgm1_CW, ref m_vdHDL_PolyCutDgm1WithOffset_CW );

                // The second model is cut along the same track, using its sub-net from the
                // CheckDGMsubset call above when subsets are on, and never with an offset copy.
                if( m_bDebugDrawSpurInterpoliert && m_clAldenorDGM_VD_2 != null && m_bDGM2_On )
                {
                    // DGM-2 darstellen
                    clAldenorDGM_VD = m_clAldenorDGM_VD_2;
                    if( m_bUseDGMsubset )
                    {
                        if( m_clAldenorDGM_VD_2SubNet != null )
                            clAldenorDGM_VD = (CL_aldenorDGM_VDRAW)m_clAldenorDGM_VD_2SubNet;
                    }

                    if( eAktView == eView.Lengthwise )
                        iCreateDgmSchnitt( eAktView, clAldenorDGM_VD, clNewPolySpur, false, m_csLayerOfCut_LW_DGM2, m_csLayerOfCutOffset_LW_DGM2, 
                                           m_clColorSpurInterpoliert2, m_dWidthSpurInterpoliert2, 
                                           ref m_vdHDL_PolyCutDgm2_LW, ref m_vdHDL_PolyCutDgm2WithOffset_LW );
                    else
                        iCreateDgmSchnitt( eAktView, clAldenorDGM_VD, clNewPolySpur, false, m_csLayerOfCut_CW_DGM2, m_csLayerOfCutOffset_CW_DGM2, 
                                           m_clColorSpurInterpoliert2, m_dWidthSpurInterpoliert2, 
                                           ref m_vdHDL_PolyCutDgm2_CW, ref m_vdHDL_PolyCutDgm2WithOffset_CW );
                }
            }
        }

        /// <summary>
        /// Berechnet anhand der Parameter den aktuellen Schnitt
        /// </summary>
        /// <param name="dParRotation">Drehwinkel des Anbauteils (Baggerunterwagen)</param>
        public virtual void DrawSchnitt( double dParRotation, eView eAktView, Point3D clActualReferencePoint, Point3D clReferencePointRigth )
        {
            // Schnitt neu berechnen
            ClearSchnitt();
            // Every call starts from ClearSchnitt, so switching the model off or removing it
            // leaves no cut on screen after the next call.
            if( m_clAldenorDGM_VD_Akt == null )
                return;
            bool bTest = m_bDGM_On;
			if( !bTest )
				return;

			// In multi-view both directions can be drawn in one call, one per cross-section view
			// present, and visibility is then set per viewport; the eAktView argument only reaches
			// SetVisibilityOfDgmCutSpur.
			if( m_clViewStatus.MultiViewIsOn )
			{
				if( m_clViewStatus.ViewIsOn( eView.Crosswise ) )
					iDrawSchnitt( dParRotation, eView.Crosswise, clActualReferencePoint, clReferencePointRigth );

				if( m_clViewStatus.ViewIsOn( eView.Lengthwise ) )
					iDrawSchnitt( dParRotation, eView.Lengthwise, clActualReferencePoint, clReferencePointRigth );

				SetVisibilityOfDgmCutSpur( eAktView );
			}
			else
			{
				// Single view records the view in m_eAktView and draws only for cross-section
				// views; Top, Top_Forward and Start_3D get no cut.
				m_eAktView = eAktView;
				bTest = m_eAktView != eView.Top && m_eAktView != eView.Top_Forward && m_eAktView != eView.Start_3D;
				if( bTest )
					iDrawSchnitt( dParRotation, eAktView, clActualReferencePoint, clReferencePointRigth );
			}
        }

        public virtual void SetVisibilityOfDynamicDGM( eView eAktView, CL_aldenorDGM_VDRAW clAldenorDGM_VD )
        {
            if( clAldenorDGM_VD == null )
                return;

            // Cross-section views switch a dynamic model to its reduced alpha blending and every
            // other view back to the default, each followed by a redraw; models of another kind
            // are left untouched in both branches.
            bool bTest = eAktView == eView.Crosswise || eAktView == eView.Lengthwise;
            if( bTest )
            {
                if( clAldenorDGM_VD.IsDynDGM && clAldenorDGM_VD.DynDGM_Algorithmus == eDynDGM_Algorithmus.danielsHoehenvektor )
                {
                    clAldenorDGM_VD.DynDGM_CurrentAlphaBlending = clAldenorDGM_VD.DynDGM_ReducedAlphaBlending;
                    clAldenorDGM_VD.DynDGM_Draw( true );
                }
            }
            else
            {
                if( clAldenorDGM_VD.IsDynDGM && clAldenorDGM_VD.DynDGM_Algorithmus == eDynDGM_Algorithmus.danielsHoehenvektor )
                {
                    clAldenorDGM_VD.DynDGM_CurrentAlphaBlending = clAldenorDGM_VD.DynDGM_DefaultAlphaBlending;
                    clAldenorDGM_VD.DynDGM_Draw( true );
                }
            }
        }

        /// <summary>
        /// Zeichnen der gesamten Basismaschine
        /// </summary>
        public virtual void Draw( bool bRegenView, eView eAktView, double dRichtung, bool _bDrawSchnitt )
        {
        }

        /// <summary>
        /// Loeschen des "Bloecke" mit dem angegebenen Namen.
        /// </summary>
        /// <param name="csBlockNameOrPath">Blockname / D.h. der Blockname bis auf die letzte "." ohne Dateiendung</param>
        internal void Delete_BlockEntity( string csBlockNameOrPath )
        {
            if( string.IsNullOrEmpty( csBlockNameOrPath ) )
                return;

            // Directory and last extension are stripped, so "dir/Bagger.vdml" looks up the block
            // "Bagger".
            string csBlockName = System.IO.Path.GetFileNameWithoutExtension( csBlockNameOrPath );
            vdBlock clVdBlockOfEquipment = m_vdDocument.Blocks.FindName( csBlockName );
            if( clVdBlockOfEquipment != null )
            {
                // The block definition is marked deleted and updated; a name that is not found is
                // ignored.
                clVdBlockOfEquipment.Deleted = true;
                clVdBlockOfEquipment.Update();
            }
        }

        /// <summary>
        /// Empty in the base class.
        /// </summary>
        public virtual void DeleteMe()
        {
        }
        #endregion

        #region IGTC_IOLI

        public Point3D InsertPoint( string csFilename, Point3D clNewPoint, double dScale, string csLayer )
        {
            // Returns a copy of the given point made before the insert, not the inserted block or
            // its handle.
            Point3D clDerSelbe = new Point3D( clNewPoint );
            CL_aldenorVDRAW.BlockInsert_HDL( m_vdDocument, csFilename, clNewPoint, dScale, 0.0, csLayer );
            return clDerSelbe;
        }

        public void StartLine()
        {
            // Resets the point list and forgets the handle without deleting the entity, so a line
            // drawn earlier stays in the document.
            m_clDigiPolyLine.Clear();
            m_clDigiPolyLine.Closed = false;
            m_vdHndlDigiPolyLine = null;
        }

        public void StartLine( double dWidth, int nColor, string csLayer, bool bAddActualPoint )
        {
            m_dDigiPolyLine_Width = dWidth;
            // The colour index is resolved through the document's palette; width, colour and layer
            // are stored before StartLine resets the list, and the current point is appended only
            // when requested and only as far as an override of AddPointToLine() does so.
            m_clDigiPolyLine_Color = new CL_aldenorColor( CL_aldenorVDRAW.ColorIndexToSysColor( m_vdDocument, nColor ) );
            m_csDigiPolyLine_Layer = csLayer;
            StartLine();
            if( bAddActualPoint )
                AddPointToLine();
        }

        public void StartLine( double dWidth, System.Drawing.Color clColor, string csLayer, bool bAddActualPoint )
        {
            m_dDigiPolyLine_Width = dWidth;
            m_clDigiPolyLine_Color = new CL_aldenorColor( clColor );
            m_csDigiPolyLine_Layer = csLayer;
            StartLine();
            if( bAddActualPoint )
                AddPointToLine();
        }

        public PolyLine3D_X EndLine( CL_aldenorXData clXData )
        {
            // The returned line is a copy of the points with the stored width, layer and colour;
            // XData goes to the drawn vdPolyline found through the current handle, and nothing is
            // attached when that lookup fails.
            PolyLine3D_X clNewPolyLine = new PolyLine3D_X( m_clDigiPolyLine );
            clNewPolyLine.Width = m_dDigiPolyLine_Width;
            clNewPolyLine.Layer = m_csDigiPolyLine_Layer;
            clNewPolyLine.aldenorColor.SysColor = m_clDigiPolyLine_Color.SysColor;

            if( clXData != null )
            {
                vdPolyline clPolyline = (vdPolyline)m_vdDocument.FindFromHandle( m_vdHndlDigiPolyLine, typeof(vdPolyline) );
                if( clPolyline != null )
                {
                    clXData.Add_Standard( clPolyline );
                    clPolyline.Update();
                    clPolyline.Invalidate();
                }
            }

            // The list and handle are reset after the copy, leaving the drawn entity in the
            // document.
            m_clDigiPolyLine.Clear();
            m_clDigiPolyLine.Closed = false;
            m_vdHndlDigiPolyLine = null;

            return clNewPolyLine;
        }

        public PolyLine3D_X EndLine()
        {
            return EndLine( null );
        }
        
        /// <summary>
        /// The base returns the origin without touching the line; StartLine(..., true) and
        /// AddPointToLine(string) depend on an override to add the current position.
        /// </summary>
        public virtual Point3D AddPointToLine()
        {
            return new Point3D();
        }

        public Point3D AddPointToLine( Point3D clAktNewPoint )
        {
            Point3D clDerSelbe = new Point3D( clAktNewPoint );

            m_DoNotChangePoint = true;
            m_clDigiPolyLine.Add( new Point3D( clDerSelbe ) );
            m_DoNotChangePoint = false;

            // Each point replaces the whole entity: the old polyline is deleted and a new one with
            // every point is created, so the handle changes on every call.
            if( m_vdHndlDigiPolyLine != null )
                CL_aldenorVDRAW.DeleteEntitiy( m_vdDocument, m_vdHndlDigiPolyLine );

            m_vdHndlDigiPolyLine = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, m_clDigiPolyLine, m_dDigiPolyLine_Width, 
                                                                 m_csDigiPolyLine_Layer, m_clDigiPolyLine_Color.SysColor, null );

            return clDerSelbe;
        }

        public Point3D AddPointToLine( string csLayer )
        {
            // The layer is stored, so it also applies to every later redraw of this line.
            m_csDigiPolyLine_Layer = csLayer;
            return AddPointToLine();
        }

        public void CloseLine()
        {
            if( m_vdHndlDigiPolyLine != null )
                CL_aldenorVDRAW.DeleteEntitiy( m_vdDocument, m_vdHndlDigiPolyLine );

            // Closed stays true until StartLine, EndLine or OpenLine resets it, so later point
            // adds keep drawing a closed line.
            m_clDigiPolyLine.Closed = true;

            m_vdHndlDigiPolyLine = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, m_clDigiPolyLine, m_dDigiPolyLine_Width, 
                                                                 m_csDigiPolyLine_Layer, m_clDigiPolyLine_Color.SysColor, null );
        }

        public void CloseLine( double dWidth, string csLayer, int nColorIndex, aldenor.VDRAW.CL_aldenorXData clXData )
        {
            if( m_vdHndlDigiPolyLine != null )
                CL_aldenorVDRAW.DeleteEntitiy( m_vdDocument, m_vdHndlDigiPolyLine );

            m_clDigiPolyLine.Closed = true;

            // Width, layer, colour index and XData given here apply to this drawing only; the
            // stored values stay as they were, so a later OpenLine or AddPointToLine redraws with
            // them.
            m_vdHndlDigiPolyLine = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, m_clDigiPolyLine, dWidth, csLayer, nColorIndex, clXData );
        }

        public void CloseLine( double dWidth, string csLayer, int nColorIndex )
        {
            CloseLine( dWidth, csLayer, nColorIndex, null );
        }

        public void CloseLineAsArea( double dWidth, string csLayer, int nColorIndex, aldenor.VDRAW.CL_aldenorXData clXData )
        {
            if( m_vdHndlDigiPolyLine != null )
                CL_aldenorVDRAW.DeleteEntitiy( m_vdDocument, m_vdHndlDigiPolyLine );

            m_clDigiPolyLine.Closed = true;
            // Drawn with solid fill, so the closed line becomes a filled area.
            m_vdHndlDigiPolyLine = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, m_clDigiPolyLine, VdConstFill.VdFillModeSolid, dWidth, csLayer, nColorIndex, clXData );
        }

        public void CloseLineAsArea( double dWidth, string csLayer, int nColorIndex )
        {
            CloseLineAsArea( dWidth, csLayer, nColorIndex, null );
        }

        public void CloseLine( string csLayer )
        {
            m_csDigiPolyLine_Layer = csLayer;
            CloseLine();
        }

        public void OpenLine()
        {
            if( m_vdHndlDigiPolyLine != null )
                CL_aldenorVDRAW.DeleteEntitiy( m_vdDocument, m_vdHndlDigiPolyLine );

            m_clDigiPolyLine.Closed = false;

            m_vdHndlDigiPolyLine = CL_aldenorVDRAW.CreatePolyline3D( m_vdDocument, m_clDigiPolyLine, m_dDigiPolyLine_Width, 
                                                                 m_csDigiPolyLine_Layer, m_clDigiPolyLine_Color.SysColor, null );
        }

        public void OpenLine( string csLayer )
        {
            m_csDigiPolyLine_Layer = csLayer;
            OpenLine();
        }

        public CL_aldenorDGM_VDRAW CreatePlane( Point3D clAktPosition, double dWidth, double dHeight, CL_aldenorDGM_App clDgmApp )
        {
            CL_aldenorDGM_VDRAW clDgm = new CL_aldenorDGM_VDRAW( clDgmApp, m_vdDocument );

            int nIndex = -1;
            // A square of side 2·dWidth centred on the position's X and Y, every corner at height
            // dHeight and the position's Z ignored; position (100, 200) with dWidth 5 gives
            // corners from (95, 195) to (105, 205).
            Point3D clP1 = new Point3D( clAktPosition.X - dWidth, clAktPosition.Y - dWidth, dHeight );
            Point3D clP2 = new Point3D( clAktPosition.X - dWidth, clAktPosition.Y + dWidth, dHeight );
            Point3D clP3 = new Point3D( clAktPosition.X + dWidth, clAktPosition.Y + dWidth, dHeight );
            Point3D clP4 = new Point3D( clAktPosition.X + dWidth, clAktPosition.Y - dWidth, dHeight );

            clDgm.Punkte.AddNewPunkt( clP1, "1", ref nIndex );
            clDgm.Punkte.AddNewPunkt( clP2, "2", ref nIndex );
            clDgm.Punkte.AddNewPunkt( clP3, "3", ref nIndex );
            clDgm.Punkte.AddNewPunkt( clP4, "4", ref nIndex );

            // Returns null when triangulation fails, so callers get either a triangulated model or
            // nothing.
            if( !clDgm.DoTriangulation( false ) )
                return null;

            return clDgm;
        }

        /// <summary>
        /// Autocad :: Die folgende Routine aus AutoCad hat gefehlt und wird halt &auch aus VDraw_AddOn_atgtcTools übertragen
        /// </summary>
        /// <param name="nViewPortID"></param>
        internal void ClipViewOff( int nViewPortID )
        {
            // In a split layout with a valid id the FRONT and BACK clips of that viewport are
            // disabled, otherwise those of the active layout; absent clips are skipped.
            if( m_vdDocument.ActiveLayOut is vdLayoutSplit && nViewPortID >= 0 )
            {
                vdLayoutSplit clLay = m_clViewStatus.GetMultiViewLayout( m_vdDocument );
                vdViewport clViewPort = (vdViewport)clLay.Entities[nViewPortID];
                vdSectionClip clNamedObject = (vdSectionClip)clViewPort.Sections.FindName( "FRONT" );
                if( clNamedObject != null )
                {
                    clNamedObject.Enable = false;
                }
                clNamedObject = (vdSectionClip)clViewPort.Sections.FindName( "BACK" );
                if( clNamedObject != null )
                {
                    clNamedObject.Enable = false;
                }
            }
            else
            {
                vdLayout clAkt = m_vdDocument.ActiveLayOut;
                vdSectionClip clNamedObject = (vdSectionClip)clAkt.Sections.FindName( "FRONT" );
                if( clNamedObject != null )
                    clNamedObject.Enable = false;
                clNamedObject = (vdSectionClip)clAkt.Sections.FindName( "BACK" );
                if( clNamedObject != null )
                    clNamedObject.Enable = false;
            }
        }

        /// <summary>
        /// Autocad :: Die folgende Routine aus AutoCad hat gefehlt und wird halt &auch aus VDraw_AddOn_atgtcTools übertragen
        /// </summary>
        internal void ClipView( Point3D clBasepoint, double dRotation, double dDistanceFront, double dDistanceBack, int nViewPortID )
        {
            gPoint clBasePoint = new gPoint();
            gPoint clWalkPoint = new gPoint();
            Vector clNormalF = new Vector();
            Vector clNormalB = new Vector();
            vdSectionClip clNamedObject;
            vdViewport clViewPort = null;
            vdLayout clAktLay = m_vdDocument.ActiveLayOut;

            // Clips go to the given viewport in a split layout with an id of 0 or more, otherwise
            // to the active layout; existing FRONT and BACK clips are reused and only created when
            // absent.
            bool bTest = m_vdDocument.ActiveLayOut is vdLayoutSplit && nViewPortID >= 0;
            if( bTest )
                clViewPort = (vdViewport)((vdLayoutSplit)m_vdDocument.ActiveLayOut).Entities[nViewPortID];
            
            clBasePoint = new gPoint( clBasepoint.X, clBasepoint.Y, clBasepoint.Z );
            // The front plane sits dDistanceFront along direction dRotation, which goes straight
            // into Math.Cos and Math.Sin as radians; its normal is computed from the front point
            // and the base point.
            clWalkPoint = new gPoint( clBasepoint.X + dDistanceFront * Math.Cos( dRotation ), clBasepoint.Y + dDistanceFront * Math.Sin( dRotation ), clBasepoint.Z );
            clNormalF.CalculateFrom2Points( clWalkPoint, clBasePoint );

            if( bTest )
            {
                clNamedObject = clViewPort.Sections.FindName( "FRONT" );
                if( clNamedObject == null )
                    clNamedObject = clViewPort.Sections.Add( "FRONT" );
            }
            else
            {
                clNamedObject = clAktLay.Sections.FindName( "FRONT" );
                if( clNamedObject == null )
                    clNamedObject = clAktLay.Sections.Add( "FRONT" );
            }
            clNamedObject.OriginPoint = clWalkPoint;
            clNamedObject.Direction = clNormalF;
            clNamedObject.Enable = true;

            // The back plane sits dDistanceBack the opposite way; the order of the two points
            // given for its normal is swapped when dDistanceBack is not positive.
            clWalkPoint = new gPoint( clBasepoint.X - dDistanceBack * Math.Cos( dRotation ), clBasepoint.Y - dDistanceBack * Math.Sin( dRotation ), clBasepoint.Z );
            if( dDistanceBack > 0.0 )
                clNormalB.CalculateFrom2Points( clWalkPoint, clBasePoint );
            else
                clNormalB.CalculateFrom2Points( clBasePoint, clWalkPoint );

            if( bTest )
            {
                clNamedObject = clViewPort.Sections.FindName( "BACK" );
                if( clNamedObject == null )
                    clNamedObject = clViewPort.Sections.Add( "BACK" );
            }
            else
            {
                clNamedObject = clAktLay.Sections.FindName( "BACK" );
                if( clNamedObject == null )
                    clNamedObject = clAktLay.Sections.Add( "BACK" );
            }
            clNamedObject.OriginPoint = clWalkPoint;
            clNamedObject.Direction = clNormalB;
            clNamedObject.Enable = true;
        }

        /// <summary>
        /// Hook that the ChangeToView variants call; it is empty here, so the cross-section camera
        /// of the four-argument overload is used only when an override calls it.
        /// </summary>
        public virtual void SetView( double dParRotation, eView eAktView )
        {
        }

        /// <summary>
        /// Setzen obere, vordere oder untere Ansicht
        /// </summary>
        /// <param name="eAktView">TOP = Oben, LengthwiseFront=Von vorn, CroetsiseFront= Von der Seite</param>
        internal void SetView( Point3D clAktBasePoint, Point3D clRefPoint, double dParRotation, eView eAktView )
        {
            gPoint Pkt1 = new gPoint();
            gPoint Pkt2 = new gPoint();
            gPoint Pkt3 = new gPoint();
            double dRad = 0.0;

            // Top and Start_3D keep the camera and at most move the view centre to the reference
            // point, then redraw.
            if( eAktView == eView.Top || eAktView == eView.Start_3D )
            {
                if( m_bAutoZoomCenter )
                {
                    double dDiffX = Math.Abs( m_vdDocument.ActiveLayOut.ViewCenter.x - clRefPoint.X );
                    double dDiffY = Math.Abs( m_vdDocument.ActiveLayOut.ViewCenter.y - clRefPoint.Y );
                    double dHalfSize = m_vdDocument.ActiveLayOut.ViewSize * 0.5;

                    double dDiffXMax = dHalfSize;
                    double dDiffYMax = dHalfSize;

                    // Example: view size 20 (half 10), stored range 0.8 and a display of 1600 by
                    // 800 give dDiffXMax = 8 and dDiffYMax = 10 · 2 - (10 - 8) = 18.
                    if( m_vdDocument.ActiveLayOut.DisplayWidth > m_vdDocument.ActiveLayOut.DisplayHeight )
                    {
                        dDiffXMax *= m_dRangeAutoZoom;
                        dDiffYMax *= (double)m_vdDocument.ActiveLayOut.DisplayWidth / (double)m_vdDocument.ActiveLayOut.DisplayHeight;
                        dDiffYMax -= dHalfSize - dDiffXMax;
                    }
                    else
                    {
                        dDiffYMax *= m_dRangeAutoZoom;
                        dDiffXMax *= (double)m_vdDocument.ActiveLayOut.DisplayHeight / (double)m_vdDocument.ActiveLayOut.DisplayWidth;
                        dDiffXMax -= dHalfSize - dDiffYMax;
                    }

                    // With those numbers the centre moves when the X distance exceeds 18 or the Y
                    // distance exceeds 8; only X and Y change, the view centre keeps its Z.
                    if( dDiffX > dDiffYMax || dDiffY > dDiffXMax )
                    {
                        gPoint Pkt4 = new gPoint( clRefPoint.X, clRefPoint.Y, m_vdDocument.ActiveLayOut.ViewCenter.z );
                        m_vdDocument.ActiveLayOut.ViewCenter = Pkt4;
                    }
                }

                m_vdDocument.Redraw( true );
            }
            else if( eAktView == eView.Top_Forward )
            {
                ClipViewOff( -1 );

                Point3D clNewBasePoint = new Point3D( clAktBasePoint );

                // Top_Forward builds the view axes from 90 - rotation and 180 - rotation through
                // Grad2Rad, so here dParRotation goes through a degree conversion and not through
                // UnitAngles.
                Vector clXDir = new Vector( aldenorGeo.Grad2Rad( 90 - dParRotation ) );
                Vector clYDir = new Vector( aldenorGeo.Grad2Rad( 180 - dParRotation ) );

                m_vdDocument.ActiveLayOut.World2ViewMatrix.Xdir = clXDir;
                m_vdDocument.ActiveLayOut.World2ViewMatrix.Ydir = clYDir;

                double dSizeL = m_vdDocument.ViewSize;

                // The base point moves half a view size along the machine direction; the degree
                // angle becomes gon by /180 · 200, so a rotation of 30 gives 60° = 66.67 gon. The
                // moved point, turned into view coordinates, becomes the view centre.
                clNewBasePoint.AddOffset2D_RiWklGon( ( 90 - dParRotation ) / 180 * 200, dSizeL * 0.5 );

                gPoint clRealCorrectViewCenter = new gPoint( clNewBasePoint.X, clNewBasePoint.Y, clNewBasePoint.Z );
                gPoint clRealCorrectViewCenterBack = m_vdDocument.ActiveLayOut.World2ViewMatrix.Transform( clRealCorrectViewCenter );
                m_vdDocument.ViewCenter = clRealCorrectViewCenterBack;

                m_vdDocument.Redraw( true );
            }
            else
            {
                // Cross sections build the world-to-view matrix from the base point, a horizontal
                // direction 10 units along the rotation (turned back a quarter turn for
                // lengthwise) and the vertical; no redraw is asked for here.
                dRad = aldenorGeo.Angle2Rad( dParRotation, UnitAngles );

                if( eAktView == eView.Lengthwise )
                    dRad -= Math.PI * 0.5;

                Pkt1.SetValue( clAktBasePoint.X, clAktBasePoint.Y, clAktBasePoint.Z );
                Pkt2.SetValue( clAktBasePoint.X + 10.0 * Math.Cos( dRad ), clAktBasePoint.Y + 10.0 * Math.Sin( dRad ), clAktBasePoint.Z );
                Pkt3.SetValue( clAktBasePoint.X, clAktBasePoint.Y, clAktBasePoint.Z + 10.0 );
                m_vdDocument.World2ViewMatrix.SetFrom( Pkt1, new Vector( Pkt1, Pkt2 ), new Vector( Pkt1, Pkt3 ) );
            }
        }

        internal void SetVisibilityOfSpecialLayer( eView eNewView, vdViewport clViewPort )
        {
            // Returns at once until the view status has layer data; layers without a name, without
            // a state for this view or absent from the document are skipped.
            if( !m_clViewStatus.LayerDataDefinied )
                return;

            foreach( eDgm eDgm in Enum.GetValues( typeof( eDgm ) ) )
            {
                if( !m_clViewStatus.m_dicLayerNames.ContainsKey( eDgm ) )       // Hier nur, falls nicht Alle Layer-Schluessel im Dict erhalten sind
                    continue;
                string csLayer = m_clViewStatus.m_dicLayerNames[eDgm];

                if( String.IsNullOrWhiteSpace( csLayer ) )      // Layer ist Nicht vergeben, kann in Physical NIcht aufgeloest werden
                {
                    continue;
                }

                Tuple<eDgm, eView> eKey = new Tuple<eDgm, eView>( eDgm, eNewView );
                if( !m_clViewStatus.m_dicLayerStateOfView.ContainsKey( eKey ) )
                {
                    continue;
                }

                if( CL_aldenorVDRAW.LayerExist( csLayer, m_vdDocument ) )
                {
                    bool bLayerFrozen = m_clViewStatus.m_dicLayerStateOfView[eKey];

                    // Without a viewport the layer is frozen or thawed in the whole document; with
                    // one, the viewport's list is updated with the inverted flag, because that
                    // call takes visibility rather than frozen state.
                    if( clViewPort == null )
                        CL_aldenorVDRAW.LayerFreeze( csLayer, bLayerFrozen, m_vdDocument );
                    else
                        m_clViewStatus.UpdateFrozenLayerList( clViewPort, csLayer, !bLayerFrozen );
                }
            }
        }
        
        /// <summary>
        /// Setzen obere, vordere oder untere Ansicht
        /// :: Diese Funktion berechnet den Namen der Ansicht aus vorgegebenen Parametern ::
        /// </summary>
        public virtual eView ChangeToView( eView eNewView, int nCurrentViewPortID, double dRotation, CL_VdView clOldView, bool bDGM_On )
        {
            // In a split layout the viewport with the given id is used and its status item records
            // the new view; otherwise the model's active viewport is used and the view is forced
            // to Top.
            vdViewport clViewPort = m_vdDocument.Model.ActiveViewPort;
            if( m_vdDocument.ActiveLayOut is vdLayoutSplit )
            {
                vdLayoutSplit vdActiveLayout = m_clViewStatus.GetMultiViewLayout( m_vdDocument );
                clViewPort = (vdViewport)vdActiveLayout.Entities[nCurrentViewPortID];
                m_clViewStatus.ViewStatusItem( nCurrentViewPortID ).m_eAktView = eNewView;
            }
            else
            {
                eNewView = eView.Top;
            }

            // Clears every clipping section of the viewport, zooms to extents and looks from the
            // top; a given old view is then applied last.
            clViewPort.Sections.RemoveAll();
            clViewPort.ZoomExtents();

            m_vdDocument.CommandAction.View3D( "TOP" );

            if( clOldView != null )
            {
                clOldView.SetActiveLayOut( m_vdDocument );
            }

            // The returned value tells the caller which view was actually set, Top when no split
            // layout is active.
            return eNewView;
        }

        /// <summary>
        /// Setzen obere, vordere oder untere Ansicht
        /// </summary>
        internal eView ChangeToView_SingleView( eView eNewView, Point3D clRefPoint, double dRotation, CL_VdView clOldView, bool bDGM_On )
        {
            double dOffsetY = 0.0;
            // Top_Forward extends the zoom window 7.5 units further in -Y; with default ranges and
            // reference (0, 0, 0) the window runs from (-10, -17.5, -5) to (10, 10, 5).
            if( eNewView == eView.Top_Forward )
                dOffsetY = 7.5;

            gPoint Pkt1 = new gPoint( clRefPoint.X + m_clViewRangeMin.X, clRefPoint.Y + m_clViewRangeMin.Y - dOffsetY, clRefPoint.Z + m_clViewRangeMin.Z );
            gPoint Pkt2 = new gPoint( clRefPoint.X + m_clViewRangeMax.X, clRefPoint.Y + m_clViewRangeMax.Y, clRefPoint.Z + m_clViewRangeMax.Z );

            // test
            CL_aldenorVDRAW.LayerFreeze( "OBMENO_Pilot", false, m_vdDocument );

            // Layer state is set before the camera: special layers for the whole document, then
            // selection figures through the single-view path.
            SetVisibilityOfSpecialLayer( eNewView, null );
            SetVisibilityOfSelectedFigure( eNewView );

            // Each case sets camera and zoom window and then applies clOldView when given;
            // Top_Forward and the cross sections also call the virtual SetView, and only
            // Lengthwise freezes OBMENO_Pilot again after it was thawed above.
            switch( eNewView )
            {
                case eView.Start_3D:
                case eView.Top:                    
                    // Top and Start_3D remove every clipping section of the model; the other cases
                    // leave the sections as they are.
                    m_vdDocument.Model.Sections.RemoveAll();
                    m_vdDocument.ActiveLayOut.ZoomExtents();
                    m_vdDocument.CommandAction.View3D( "TOP" );
                    m_vdDocument.CommandAction.Zoom( "W", Pkt1, Pkt2 );

                    if( clOldView != null )
                    {
                        clOldView.SetActiveLayOut( m_vdDocument );
                    }
                    
					m_vdDocument.Redraw(true);
                    break;
                case eView.Top_Forward:
                        m_vdDocument.ActiveLayOut.ZoomExtents();
                        m_vdDocument.CommandAction.View3D( "TOP" );
                        m_vdDocument.CommandAction.Zoom( "W", Pkt1, Pkt2 );

                    if( clOldView != null )
                        clOldView.SetActiveLayOut( m_vdDocument );
                    SetView( dRotation, eView.Top_Forward );
                    break;
                case eView.Crosswise:
                    SetView( dRotation, eNewView );
                    m_vdDocument.CommandAction.View3D( "VFront" );
                    m_vdDocument.CommandAction.Zoom( "W", Pkt1, Pkt2 );

                    if( clOldView != null )
                        clOldView.SetActiveLayOut( m_vdDocument );
                    break;
                case eView.Lengthwise:
                    SetView( dRotation, eNewView );
                    m_vdDocument.CommandAction.View3D( "VLeft" );
                    m_vdDocument.CommandAction.Zoom( "W", Pkt1, Pkt2 );

                    if( clOldView != null )
                        clOldView.SetActiveLayOut( m_vdDocument );

                    CL_aldenorVDRAW.LayerFreeze( "OBMENO_Pilot", true, m_vdDocument );
                    break;
            }

            return eNewView;
        }

        internal eView ChangeToView_MultiView( eView eNewView, int nCurrentViewPortID, Point3D clRefPoint, double dRotation, CL_VdView clOldView, bool bDGM_On )
        {
            double dOffsetY = 0.0;
            if( eNewView == eView.Top_Forward )
                dOffsetY = 7.5;

            // The viewport is chosen by nCurrentViewPortID, while the view is recorded on the
            // status item of the layout's active viewport id.
            vdLayoutSplit vdActiveLayout = m_clViewStatus.GetMultiViewLayout( m_vdDocument );
            vdViewport clViewPort = (vdViewport)vdActiveLayout.Entities[nCurrentViewPortID];
            m_clViewStatus.ViewStatusItem( vdActiveLayout.ActiveViewPortId ).m_eAktView = eNewView;

            gPoint Pkt1 = new gPoint( clRefPoint.X + m_clViewRangeMin.X, clRefPoint.Y + m_clViewRangeMin.Y - dOffsetY, clRefPoint.Z + m_clViewRangeMin.Z );
            gPoint Pkt2 = new gPoint( clRefPoint.X + m_clViewRangeMax.X, clRefPoint.Y + m_clViewRangeMax.Y, clRefPoint.Z + m_clViewRangeMax.Z );

            // The viewport's frozen list is emptied and rebuilt on every call: special layers,
            // selection figures and cut polylines first, then the fixed layers each view adds in
            // the switch below.
            clViewPort.FrozenLayerList.RemoveAll();
            SetVisibilityOfSpecialLayer( eNewView, clViewPort );
            SetVisibilityOfSelectedFigure( eNewView, clViewPort );
            SetVisibilityOfDgmCutSpur( eNewView, clViewPort );

            switch( eNewView )
            {
                case eView.Start_3D:
                case eView.Top:
                    clViewPort.FrozenLayerList.Add( "OBMENO_Pilot_2B" );
                    clViewPort.Sections.RemoveAll();
                    clViewPort.ZoomExtents();

                    m_vdDocument.CommandAction.View3D( "TOP" );
                    m_vdDocument.CommandAction.Zoom( "W", Pkt1, Pkt2 );

                    // For Start_3D the one-argument ZoomCenter3D is called, which is empty in this
                    // class.
                    if( eNewView == eView.Start_3D )
                        ZoomCenter3D( eView.Start_3D );

                    if( clOldView != null )
                    {
                        clOldView.SetActiveLayOut( m_vdDocument );
                    }

					m_vdDocument.Redraw(true);
                    break;
                case eView.Top_Forward:
                    clViewPort.FrozenLayerList.Add( "OBMENO_Pilot_2B" );
                    clViewPort.ZoomExtents();
                    m_vdDocument.CommandAction.View3D( "TOP" );
                    m_vdDocument.CommandAction.Zoom( "W", Pkt1, Pkt2 );

                    if( clOldView != null )
                        clOldView.SetActiveLayOut( m_vdDocument );

                    SetView( dRotation, eView.Top_Forward );
                    break;
                case eView.Crosswise:
                    clViewPort.FrozenLayerList.Add( "OBMENO_Pilot_2B" );
                    SetView( dRotation, eNewView );
                    m_vdDocument.CommandAction.View3D( "VFront" );
                    m_vdDocument.CommandAction.Zoom( "W", Pkt1, Pkt2 );

                    if( clOldView != null )
                        clOldView.SetActiveLayOut( m_vdDocument );
                    break;
                case eView.Lengthwise:
                    clViewPort.FrozenLayerList.Add( "OBMENO_Pilot" );
                    clViewPort.FrozenLayerList.Add( "OBMENO_Pilot_1" );
                    clViewPort.FrozenLayerList.Add( "OBMENO_Pilot_2" );
                    clViewPort.FrozenLayerList.Add( "OBMENO_Pilot_2A" );
                    
                    SetView( dRotation, eNewView );
                    m_vdDocument.CommandAction.View3D( "VLeft" );
                    m_vdDocument.CommandAction.Zoom( "W", Pkt1, Pkt2 );

                    if( clOldView != null )
                        clOldView.SetActiveLayOut( m_vdDocument );
                    break;
            }

            return eNewView;
        }

        /// <summary>
        /// Setzen obere, vordere oder untere Ansicht
        /// </summary>
        internal eView ChangeToView( eView eNewView, int nCurrentViewPortID, Point3D clRefPoint, double dRotation, CL_VdView clOldView, bool bDGM_On )
        {
            // Reads m_bMultiViewIsOn directly and returns eNewView as passed, not the helpers'
            // return values, which in both helpers equal it.
            if( m_clViewStatus.m_bMultiViewIsOn )
            {
                ChangeToView_MultiView( eNewView, nCurrentViewPortID, clRefPoint, dRotation, clOldView, bDGM_On );
            }
            else
            {
                ChangeToView_SingleView( eNewView, clRefPoint, dRotation, clOldView, bDGM_On );
            }

            return eNewView;
        }

        public virtual void ZoomCenter3D( eView eNewView, Point3D clRefPoint )
        {
            // Only Start_3D is handled. The window from ViewRangeMin and ViewRangeMax around
            // clRefPoint is zoomed once in top view and again after switching to VISW, and the
            // document is redrawn at the end.
            if( eNewView != eView.Start_3D )
                return;

            gPoint Pt1 = new gPoint( clRefPoint.X + m_clViewRangeMin.X, clRefPoint.Y + m_clViewRangeMin.Y, clRefPoint.Z + m_clViewRangeMin.Z );
            gPoint Pt2 = new gPoint( clRefPoint.X + m_clViewRangeMax.X, clRefPoint.Y + m_clViewRangeMax.Y, clRefPoint.Z + m_clViewRangeMax.Z );

            // Zooms to extents on the active viewport of a split layout, otherwise on the active
            // layout.
            if( m_vdDocument.ActiveLayOut is vdLayoutSplit )
            {
                vdLayoutSplit vdActiveLayout = m_clViewStatus.GetMultiViewLayout( m_vdDocument );
                vdViewport clViewPort = vdActiveLayout.ActiveViewPort;
                clViewPort.ZoomExtents();
            }
            else
            {
                m_vdDocument.ActiveLayOut.ZoomExtents();
            }

            m_vdDocument.CommandAction.View3D( "TOP" );
            m_vdDocument.CommandAction.Zoom( "W", Pt1, Pt2 );

            m_vdDocument.CommandAction.View3D( "VISW" );
            m_vdDocument.CommandAction.Zoom( "W",
                            new gPoint( clRefPoint.X + ViewRangeMin.X, clRefPoint.Y + ViewRangeMin.Y, clRefPoint.Z + ViewRangeMin.Z ),
                            new gPoint( clRefPoint.X + ViewRangeMax.X, clRefPoint.Y + ViewRangeMax.Y, clRefPoint.Z + ViewRangeMax.Z ) );
            m_vdDocument.Redraw( true );
        }

        /// <summary>
        /// Empty in the base class; ChangeToView_MultiView calls it for Start_3D.
        /// </summary>
        public virtual void ZoomCenter3D( eView eNewView )
        {
        }
        #endregion

        /// <summary>
        /// Static, so the axis line drawn by RotateElements_XZ is shared by every instance and
        /// survives across calls.
        /// </summary>
        private static vdLine clVdLine = null;
    }
}
