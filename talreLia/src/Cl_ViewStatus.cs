using System;
using System.Collections.Generic;
using VectorDraw.Professional.vdObjects;
using System.Drawing;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
using aldenor.GEO;
using System.Xml.Serialization;
using aldenor.VDRAW;

namespace talreLia
{
    /// <summary>
    /// Zuordnung Ansichtsport zum den aktuellem Ansichtstyp
    /// </summary>
    public class CL_ViewStatusItem
    {
        /// <summary>
        /// Identnummer des Ansichtsports
        /// </summary>
        internal int m_nViewPortID = 0;
        /// <summary>
        /// Ansichtstyp
        /// </summary>
        internal eView m_eAktView = eView.Start_3D;

        /// <summary>
        /// Klasseninitialisierung
        /// </summary>
        public CL_ViewStatusItem()
        {
        }

        /// <summary>
        /// Klasseninitialisierung
        /// </summary>
        /// <param name="nViewPortID"></param>
        public CL_ViewStatusItem(int nViewPortID)
        {
            m_nViewPortID = nViewPortID;
        }
        /// <summary>
        /// Klasseninitialisierung
        /// </summary>
        /// <param name="nViewPortID">Identnummer des Ansichtsports</param>
        /// <param name="eAktView">Ansichtstyp</param>
        public CL_ViewStatusItem(int nViewPortID, eView eAktView)
        {
            m_nViewPortID = nViewPortID;
            m_eAktView = eAktView;
        }

        /// <summary>
        /// Identnummer des Ansichtsports
        /// </summary>
        public int ViewPortID
        {
            get { return m_nViewPortID; }
            set { m_nViewPortID = value; }
        }

        /// <summary>
        /// Ansichtstyp
        /// </summary>
        public eView AktView
        {
            get { return m_eAktView; }
            set { m_eAktView = value; }
        }
    }

    /// <summary>
    /// aktuellen Ansichtszustände der Zeichnung
    /// </summary>
    public class CL_ViewStatus
    {
        /// <summary>Maximal zulässige Ansichten</summary>
        internal const int m_nMaxViews = 5;
        /// <summary>Multiviewmode ist eingeschaltet</summary>
        internal bool m_bMultiViewIsOn = false;
        /// <summary>Anzahl der Ansichtsfenster - Mehrfachansicht</summary>
        internal int m_nCountViews = 1;
        /// <summary>Identnummer des aktiven Ansichtsfensters - Mehrfachansicht</summary>
        internal int m_nActiveViewportID = 0;
        /// <summary>Darstellungsart der Ansichtsfenster - Mehrfachdarstellung</summary>
        internal vdLayoutSplit.SplitStyleEnum m_eSplitStyle = vdLayoutSplit.SplitStyleEnum.FullScreen;
        /// <summary>Liste der Ansichtsports - Mehrfachansicht</summary>
        internal List<CL_ViewStatusItem> m_liViewStatus = null;
        /// <summary>Zuordnung Ansichtsport - Layerstatuus für die Sichtbarkeit relevanter DGM's</summary>
        internal Dictionary<Tuple<eDgm, eView>, bool> m_dicLayerStateOfView = null;
        /// <summary>Zuordnung Layerstatus für die Sichtbarkeit relevanter DGM's</summary>
        internal Dictionary<eDgm, string> m_dicLayerNames = null;

        /// <summary>
        /// Klassetninitialisierung
        /// </summary>
        public CL_ViewStatus()
        {
            // Always holds m_nMaxViews items with IDs 0..4, whatever the current split, so
            // indexing by view count never runs past the list.
            m_liViewStatus = new List<CL_ViewStatusItem>();
            for (int i = 0; i < m_nMaxViews; i++)
                m_liViewStatus.Add(new CL_ViewStatusItem(i));
        }

        /// <summary>
        /// Multiviewmode ist eingeschaltet
        /// </summary>
        public bool MultiViewIsOn
        {
            get { return m_bMultiViewIsOn; }
            set { m_bMultiViewIsOn = value; }
        }

        /// <summary>
        /// Darstellungsart der Ansichtsfenster - Mehrfachdarstellung
        /// </summary>
        public vdLayoutSplit.SplitStyleEnum SplitStyle
        {
            get { return m_eSplitStyle; }
            set 
            { 
                m_eSplitStyle = value; 

                // Styles not listed keep the previous view count.
                switch (m_eSplitStyle)
                {
                    case vdLayoutSplit.SplitStyleEnum.FullScreen:
                        {
                            m_nCountViews = 1;
                            break;
                        }
                    case vdLayoutSplit.SplitStyleEnum.TwoHorizontal:
                    case vdLayoutSplit.SplitStyleEnum.TwoVertical:
                        {
                            m_nCountViews = 2;
                            break;
                        }
                    case vdLayoutSplit.SplitStyleEnum.ThreeRight:
                    case vdLayoutSplit.SplitStyleEnum.ThreeLeft:
                    case vdLayoutSplit.SplitStyleEnum.ThreeAbove:
                        {
                            m_nCountViews = 3;
                            break;
                        }
                    case vdLayoutSplit.SplitStyleEnum.ThreeBelow:
                    case vdLayoutSplit.SplitStyleEnum.ThreeVertical:
                    case vdLayoutSplit.SplitStyleEnum.ThreeHorizontal:
                        {
                            m_nCountViews = 3;

                            break;
                        }
                    case vdLayoutSplit.SplitStyleEnum.FourEqual:
                    case vdLayoutSplit.SplitStyleEnum.FourLeft:
                    case vdLayoutSplit.SplitStyleEnum.FourRight:
                        {
                            m_nCountViews = 4;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Anzahl der Ansichtsfenster - Mehrfachansicht
        /// </summary>
        public int CountViews
        {
            get { return m_nCountViews; }
            set { m_nCountViews = value; }
        }



        /// <summary>
        /// Identnummer des aktiven Ansichtsfensters - Mehrfachansicht
        /// </summary>
        public int ActiveViewportID
        {
            get { return m_nActiveViewportID; }
            set { m_nActiveViewportID = value; }
        }

        /// <summary>
        /// Längenschnittansicht ist eingeschaltet
        /// </summary>
        public bool LengthwiseViewIsOn
        {
            get { return ViewIsOn(eView.Lengthwise); }
        }

        /// <summary>
        /// True only after SetLayerStateOfView has supplied both dictionaries.
        /// </summary>
        internal bool LayerDataDefinied
        {
            get { return ((m_dicLayerStateOfView != null) && (m_dicLayerNames != null)); }
        }

        /// <summary>
        /// prüft, ob die angefragte Ansichtsfenster angezeigt wird
        /// </summary>
        public bool ViewIsOn(eView eViewToCheck)
        {
            // Only the first m_nCountViews ports count as shown; higher ports may still keep an
            // older view type.
            for (int i = 0; i < m_nCountViews; i++)
            {
                if (m_liViewStatus[i].m_eAktView == eViewToCheck)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Ansichtsport - Layerstuatus für die Sichtbarkeit relevanter DGM's setzen
        /// </summary>
        /// <param name="dicLayerNames">A collection of LayerNames corresponding to the DGMs</param>
        /// <param name="dicLayerStateOfView">Layerstatus je DGM und Ansicht</param>
        public void SetLayerStateOfView(Dictionary<eDgm, string> dicLayerNames, Dictionary<Tuple<eDgm, eView>, bool> dicLayerStateOfView)
        {
            // Keeps the caller's dictionaries by reference; LayerFreeze later writes into the
            // passed state dictionary.
            m_dicLayerNames = dicLayerNames;
            m_dicLayerStateOfView = dicLayerStateOfView;
        }

        /// <summary>
        /// liefert die Ansichtsinformation des Ansichtsports
        /// </summary>
        public CL_ViewStatusItem ViewStatusItem(int nViewPortID)
        {
            // Returns null for a port ID outside the currently shown views.
            for (int i = 0; i < m_nCountViews; i++)
            {
                if (m_liViewStatus[i].m_nViewPortID == nViewPortID)
                    return m_liViewStatus[i];
            }
            return null;
        }

        /// <summary>
        /// Liefert die vdLayoutSplit-Information, wenn das Dokument eine enthällt
        /// Déliver l'information vdLayoutSplit si le document en contient une
        /// </summary>
        /// <param name="clVdDocument">Zeichnung</param>
        /// <returns>vdLayoutSplit-Information</returns>
        public vdLayoutSplit GetMultiViewLayout(vdDocument clVdDocument)
        {
            vdLayoutSplit clvdLayoutSplit = null;
            // The first split layout found is returned; null when the document has none.
            for (int i = 0; i < clVdDocument.LayOuts.Count; i++)
            {
                if (clVdDocument.LayOuts[i] is vdLayoutSplit)
                {
                    clvdLayoutSplit = (vdLayoutSplit)clVdDocument.LayOuts[i];
                    return clvdLayoutSplit;
                }
            }
            return clvdLayoutSplit;
        }

        /// <summary>
        /// Prüft, ob die Position (im pixel) zum aktiven Ansichtsport gehört
        /// </summary>
        /// <param name="clVdDocument">Zeichnung</param>
        /// <param name="vdBaseControl">Zeichenfläche</param>
        /// <param name="nX">X-Position im pixel</param>
        /// <param name="nY">Y-Position im pixel</param>
        /// <returns>Ist Position im Aktiven Ansichtsport</returns>
        public bool PositionInActiveViewport(vdDocument clVdDocument, VectorDrawBaseControl vdBaseControl, int nX, int nY, bool bOnScreen)
        {
            // Returns true when multiview is on but the document has no split layout, so any
            // position is accepted.
            bool bPositionIsInView = true;

            // Ansichtsrechteck in Pixelkoordinate aktuelle Documentansicht
            Rectangle rcClientRectangle = new Rectangle(Point.Empty, vdBaseControl.Size);

            if (m_bMultiViewIsOn)
            {
                vdLayoutSplit clvdLayoutSplit = GetMultiViewLayout(clVdDocument);
                if (clvdLayoutSplit == null)
                    return bPositionIsInView;

                // The active viewport ID is used as an index into the split layout's entities, so
                // ID and entity order must match.
                vdViewport clvdViewport = (vdViewport)clvdLayoutSplit.Entities[m_nActiveViewportID];
                Box boxViewport = clvdViewport.BoundingBox;
                gPoint ptLowerRight = boxViewport.LowerRight;
                gPoint ptUpperLeft = boxViewport.UpperLeft;

                // The viewport corners go world to view to pixel; the inverse of Pixel2View is
                // used to get from view to pixels.
                Matrix matInv = clVdDocument.ActiveLayOut.Pixel2ViewMatrix.GetInvertion();
                Matrix matWorld2View = clVdDocument.ActiveLayOut.World2ViewMatrix;
                ptUpperLeft = matWorld2View.Transform(ptUpperLeft);
                ptUpperLeft = matInv.Transform(ptUpperLeft);
                ptLowerRight = matWorld2View.Transform(ptLowerRight);
                ptLowerRight = matInv.Transform(ptLowerRight);

                // Ansichtsrechteck in Pixelkoordinate des aktive Ansichtsport
                rcClientRectangle = new Rectangle(new Point((int)ptUpperLeft.x, (int)ptUpperLeft.y), new Size((int)(ptLowerRight.x - ptUpperLeft.x), (int)(ptLowerRight.y - ptUpperLeft.y)));
            }

            Rectangle rcClientRectangle2;
            // Converts to screen coordinates when nX/nY are screen positions rather than client
            // positions.
            if (bOnScreen)
                rcClientRectangle2 = vdBaseControl.RectangleToScreen(rcClientRectangle);
            else
                rcClientRectangle2 = rcClientRectangle;

            // Edges are inclusive on all four sides.
            bPositionIsInView = (rcClientRectangle2.Location.X <= nX) && (nX <= rcClientRectangle2.Location.X + rcClientRectangle2.Width) && 
                                (rcClientRectangle2.Location.Y <= nY) && (nY <= rcClientRectangle2.Location.Y + rcClientRectangle2.Height);


            return bPositionIsInView;
        }

        /// <summary>
        /// liefert den Center des aktive Ansichtsport
        /// retourner le Center de l'aktive Ansichtsport
        /// </summary>
        /// <param name="clVdDocument">Zeichnung</param>
        /// <returns>Center of active ansichtsport</returns>
        public Point3D CenterPointOfActiveViewport(vdDocument clVdDocument)
        {
            // Returns null if multiview is on but no split layout exists.
            if (m_bMultiViewIsOn) //Multiviewport
            {
                vdLayoutSplit clvdLayoutSplit = GetMultiViewLayout(clVdDocument);
                if (clvdLayoutSplit != null)
                {
                    vdViewport clvdViewport = (vdViewport)clvdLayoutSplit.Entities[m_nActiveViewportID];
                    return CL_aldenorVDRAW.New_Point3D(clvdViewport.Center);
                }
                else
                    return null;
            }
            else
            {
                // Single view: the view centre is turned into world coordinates.
                gPoint ptCenter = clVdDocument.View2WorldMatrix.Transform(clVdDocument.ViewCenter);
                return CL_aldenorVDRAW.New_Point3D(ptCenter);
            }
        }


        /// <summary>
        /// Ändert die Freeze-Liste des Viewports entsprechend des Sichtbarkeitsstatus des Layers
        /// </summary>
        /// <param name="clViewPort">Viewport</param>
        /// <param name="csLayername">Layername</param>
        /// <param name="bVisible">Sichtbarkeitsstatus des Layers</param>
        public void UpdateFrozenLayerList(vdViewport clViewPort, string csLayername, bool bVisible)
        {
            // Hiding adds the layer to the viewport's frozen list; showing removes it.
            if (!bVisible)
                clViewPort.FrozenLayerList.Add((object)csLayername);
            else
                clViewPort.FrozenLayerList.RemoveItem(csLayername);
        }

        public void LayerFreeze(vdDocument clVdDocument, eDgm _eDgm, bool bFreeze)
        {
            if (!LayerDataDefinied) return;

            // DGM types with no layer name are ignored, and stored states stay unchanged.
            if (!m_dicLayerNames.ContainsKey(_eDgm)) return;

            string csLayerName = m_dicLayerNames[_eDgm];
            CL_aldenorVDRAW.LayerFreeze(csLayerName, bFreeze, clVdDocument);

            // The flag is written for every view type already in the map; no new entries are
            // added.
            foreach (eView _eView in Enum.GetValues(typeof(eView)))
            {
                Tuple<eDgm, eView> tupleDgmView = Tuple.Create<eDgm, eView>(_eDgm, _eView);
                if (m_dicLayerStateOfView.ContainsKey(tupleDgmView))
                    m_dicLayerStateOfView[tupleDgmView] = bFreeze;
            }
        }
    }
}
