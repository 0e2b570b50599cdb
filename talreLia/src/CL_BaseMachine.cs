#region aldenor-Code
using aldenor.GEO;
using aldenor.VDRAW;
using aldenor.DGM;
using aldenor.DGM_VD;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using System.Drawing;
#endregion
using System.Xml.Serialization;

namespace talreLia
{
    /// <summary>
    /// Base for machine models: owns the reference-point choice, the drawing handles of the GPS,
    /// base and reference point markers, and the height and distance calculations against a terrain
    /// model or the selected figures.
    /// </summary>
    public class CL_BaseMachine : CL_BaseUnit
    {
        internal Point3D m_clGPS_Position = new Point3D();
        [XmlIgnore()]
        public Point3D GPS_Position
        {
            get { return m_clGPS_Position; }
            // Set copies the coordinates into the existing instance, so callers that hold a
            // reference to GPS_Position see the new values, and the value passed in is not stored
            // itself.
            set { m_clGPS_Position.Set(value); }
        }

        /// <summary>
        /// RP for Surface machines - user defined, the actual RP for crawlerexcavators. The RP is needed for
        /// 1) RP profile 
        /// 2) Distance to design calculation 
        /// 3) RP drawing 
        /// 4) virtual obstacle analysis
        /// Each equipment (=machine model) has a unique RP definition at construction time. For crawler excavators this RP is Auto and depends on the blade height. 
        /// Therefore this property is virtual and overwritten in derived machine classes (at least for CECs)
        /// </summary>
        [XmlIgnore()]
        public virtual eEquipmentReference EquipmentReferencePointPosition
        {
            get { return m_eEquipmentReference; }
            set { m_eEquipmentReference = value; }
        }

        /// <summary>
        /// Gets the equipment auto reference point position = reference point position which is configured by software (unique configuration per model of equipment)
        /// for CEC (this is the actual ref point!)
        /// </summary>
        [XmlIgnore()]
        public virtual eEquipmentReference EquipmentAutoReferencePointPosition
        {
            get { return m_eEquipmentAutoReference; }
        }

        /// <summary>
        /// Wenn true, dann sollte eine stimmige Maschinenmodellinfo vorhanden sein, da die Position des akt. RefPunktes richtig berechnet wird
        /// </summary>
        public virtual bool ActualEquipmentReferencePointDefinied
        {
            get { return false; }
        }

        /// <summary>
        /// Position des reference-Punktes. Die Reference Point Position ist ein Maschinenauswahlparameter. Bei "Automatikmaschinen" ist sie fix, bei der "CEC200FLAutoRL" kann sie eingestellt werden
        /// Wenn ActualEquipmentReferencePointDefinied = falsch, dann liegt die Referenzpunkt Position im Maschinen Ursprung
        /// </summary>
        /// <returns>Position des reference-Punktes</returns>
        public virtual Point3D ActualEquipmentReferencePoint
        {
            // The base class has no geometry of its own, so it returns the machine origin. This
            // matches ActualEquipmentReferencePointDefinied being false.
            get { return new Point3D(); }
        }

        /// <summary>
        /// Position des MidPoints Oberkante LH x RH.
        /// </summary>
        public virtual Point3D ActualEquipmentMidPoint
        {
            get { return new Point3D(); }
        }

        /// <summary>
        /// Get or set the radius of the equipment reference point
        /// </summary>
        public double RadiusOfEquipmentRefPoint
        {
            get { return m_dRadiusEquipmentRefPoint; }
            set { m_dRadiusEquipmentRefPoint = value; }

        }

        /// <summary>
        /// True/False = Anzeige in der Zeichnung muss/darf nicht ausgeführt werden
        /// Muss/Darf false auf True gesetzt werden, muss der Punkt in der Maschinenansicht angezeigt werden.
        /// Muss/Darf true auf false gesetzt werden, muss der Punkt in der Maschinenansicht gelöscht werden.
        /// </summary>
        [XmlIgnore()]
        public bool ShowGpsPointPosition
        {
            get { return m_bDrawGpsPointPosition; }
            set
            {
                m_bDrawGpsPointPosition = value;
                // Clearing the flag removes the marker at once. Setting it to true draws nothing
                // here; the marker shows up on the next draw.
                if (!m_bDrawGpsPointPosition)
                    DeleteGpsPointPosition();
            }
        }

        /// <summary>
        /// True/False = Anzeige in der Zeichnung muss/darf nicht ausgeführt werden
        /// Muss/Darf false auf True gesetzt werden, muss der Punkt in der Maschinenansicht angezeigt werden.
        /// Muss/Darf true auf false gesetzt werden, muss der Punkt in der Maschinenansicht gelöscht werden.
        /// </summary>
        [XmlIgnore()]
        public bool ShowBasePointPosition
        {
            get { return m_bShowBasePointPosition; }
            set
            {
                m_bShowBasePointPosition = value;
                // Hiding the base point also removes the GPS marker through
                // DeleteBasePointPosition, but m_bDrawGpsPointPosition keeps its value.
                if (!m_bShowBasePointPosition)
                    DeleteBasePointPosition();
            }
        }

        /// <summary>
        /// Gets or sets a flag if the equipment reference point is visible
        /// </summary>
        [XmlIgnore()]
        public virtual bool ShowEquipmentReferencePoint
        {
            get { return m_bShowEquipmentReferencePoint; }
            set
            {
                m_bShowEquipmentReferencePoint = value;
                // Same rule as the other markers: false deletes the marker now, and true only
                // takes effect when it is drawn again.
                if (!m_bShowEquipmentReferencePoint)
                    DeleteEquipmentReferencePoint();
            }
        }

        /// <summary>
        /// True/False = Die Zeichnung wird vor jedem Zeichenvorgang komplett gelöscht / die Zeichnung wird vor dem Zeichenvorgang NICHT gelöscht
        /// </summary>
        [XmlIgnore()]
        public bool FastDocumentClearing
        {
            get { return m_nFastDocumentClearing; }
            set
            {
                m_nFastDocumentClearing = value;
                // The flag only selects a limit value: 100 in fast mode, 1000 otherwise. How the
                // limit is used is decided where m_nLimit_ClearDocument is read.
                if (m_nFastDocumentClearing) m_nLimit_ClearDocument = 100;
                else m_nLimit_ClearDocument = 1000;
            }
        }

        /// <summary>
        /// linke Clip-Distanz
        /// </summary>
        public double ClipDistanceLeft
        {
            get { return m_dClipDistLeft; }
            set { m_dClipDistLeft = value; }
        }

        /// <summary>
        /// rechte Clip-Distanz
        /// </summary>
        public double ClipDistanceRight
        {
            get { return m_dClipDistRight; }
            set { m_dClipDistRight = value; }
        }

        /// <summary>
        /// Transparenzeinstellung der 3D-Maschine
        /// </summary>
        [XmlIgnore()]
        public int Transparency
        {
            get { return m_nTransparency; }
            set { m_nTransparency = value; }
        }


        /// <summary>
        /// Gibt eine Punkt3D mit den Koordinaten einer gewünschten Referenzpunktposition zurück
        /// </summary>
        /// <returns>Punkt3D mit den Koordinaten einer gewünschten Referenzpunktposition</returns>
        public virtual Point3D EquipmentReferencePoint(eEquipmentReference eReference)
        {
            // Returns the origin for every reference choice until a derived model overrides it.
            return new Point3D();
        }

        /// <summary>
        /// Berechnet die Höhen ü. NN eine eingestellten/gewählten Reference-Punktes zurück
        /// </summary>
        /// <returns>Aktuelle Höhe ü. NN des Geräte-Reference-Punktes</returns>
        /// <param name="eRefPoint">Die Auswahl des gewünschten Referenzpunktes als Attribut</param>
        public double EquipmentHeightNN(eEquipmentReference eRefPoint)
        {
            // Auto is not a position of its own. It is resolved to the model's configured auto
            // reference before the point is looked up, so EquipmentReferencePoint is never asked
            // for Auto from here.
            if (eRefPoint == eEquipmentReference.Auto)
                return EquipmentReferencePoint(m_eEquipmentAutoReference).Z;
            else
                return EquipmentReferencePoint(eRefPoint).Z;
        }

        /// <summary>
        /// Hochzähler des Reference-Punktes
        /// </summary>
        public virtual eEquipmentReference IncrementEquipmentReferencePoint()
        {
            // Auto is followed by Left; every other value steps to the next enum member. Nothing
            // here wraps the last member back, so the result after it depends on how the enum is
            // declared.
            if (m_eEquipmentReference == eEquipmentReference.Auto)
                m_eEquipmentReference = eEquipmentReference.Left;
            else
                m_eEquipmentReference = m_eEquipmentReference + 1;
            return m_eEquipmentReference;
        }

        /// <summary>
        /// Berechnung des Höhenversatzes zum Referenzpunkt und zum höchstgelegenen Punkt einer Menge von selektierten Dreiecken.
        /// </summary>
        /// <param name="dVerticalOffset">Vertikaler Versatz des Referenzpunktes im Verhältnis zum Basispunkt</param>
        /// <returns>Deltahöhe in Metern in Z-Richtung</returns>
        public double DeltaHeightToSelectedFigure(double dVerticalOffset)
        {
            // Always uses the actual reference point of the model, not the reference selected in
            // m_eEquipmentReference.
            return base.DeltaHeightToSelectedFigure(ActualEquipmentReferencePoint, dVerticalOffset);
        }

        /// <summary>
        /// Berechnung des Höhenversatzes zum Referenzpunkt (wahl weise Rechts-, Mitte, Links Referenzpunkte der Maschine) und zum höchstgelegenen Punkt einer Menge von selektierten Dreiecken.
        /// </summary>
        /// <param name="eRefPoint">
        /// eRefLeft = Der Referenzpunkt der Maschine auf der Linken Seite
        /// eRefMid = Der Referenzpunkt der Maschine in der Mitte
        /// eRefRight = Der Referenzpunkt der Maschine auf der rechten Seite
        /// </param>
        /// <param name="dVerticalOffset">Vertikaler Versatz des Referenzpunktes im Verhältnis zum Basispunkt</param>
        /// <returns>Deltahöhe in Metern in Z-Richtung</returns>
        public double DeltaHeightToSelectedFigure(eEquipmentReference eRefPoint, double dVerticalOffset)
        {
            Point3D clRefPunkt = EquipmentReferencePoint(eRefPoint == eEquipmentReference.Auto ? m_eEquipmentAutoReference : eRefPoint);
            return base.DeltaHeightToSelectedFigure(clRefPunkt, dVerticalOffset);
        }

        /// <summary>
        /// Berechnung des Netto Abstandes der Figur zum Reference-Punkt und den Koordinaten des signifikanten Punktes
        /// </summary>
        /// <param name="dRotation">Aktueller Drehwinkel im Bogenmaß (Position um Z-Achse)</param>
        /// <param name="clRefPunkt">Aktuelle Referenz Punkt</param>
        /// <param name="clLotPunkt">Return-Wert - Signifikanter Lotpunkt</param>
        /// <returns>Abstand Reference-Punkt zur figure in m</returns>
        public double DistanceToSelectedFigure(double dRotation, Point3D clRefPunkt, ref Point3D clLotPunkt)
        {
            // All distance overloads end up here. The selected figures decide which foot point is
            // returned in clLotPunkt.
            return m_liSelectedFigures.DistanceToSelectedFigure(dRotation, clRefPunkt, ref clLotPunkt);
        }

        /// <summary>
        /// Berechnung des Netto Abstandes der Figur zum Reference-Punkt
        /// </summary>
        /// <param name="dRotation">Aktueller Drehwinkel im Bogenmaß (Position um Z-Achse)</param>
        /// <returns>Abstand Reference-Punkt zur figure in m</returns>
        public double DistanceToSelectedFigure(double dRotation)
        {
            // Copied so that the reference point of the model is not changed by the distance
            // calculation.
            Point3D clRefPunkt = new Point3D(ActualEquipmentReferencePoint);
            Point3D clLotPunkt = new Point3D();
            return DistanceToSelectedFigure(dRotation, clRefPunkt, ref clLotPunkt);
        }

        /// <summary>
        /// Netto Abstandberechnung der Figur zum REF-Punkt und den Koordinaten des signifikanten Punktes
        /// </summary>
        /// <param name="dRotation">Aktueller Drehwinkel im Bogenmaß (Position um Z-Achse)</param>
        /// <param name="clLotPunkt">Signifikanter Lotpunkt</param>
        /// <returns>Abstand Reference-Punkt zur figure in m</returns>
        public double DistanceToSelectedFigure(double dRotation, ref Point3D clLotPunkt)
        {
            Point3D clRefPunkt = new Point3D(ActualEquipmentReferencePoint);
            return DistanceToSelectedFigure(dRotation, clRefPunkt, ref clLotPunkt);
        }

        /// <summary>
        /// Netto Abstandberechnung der Figur zum REF-Punkt
        /// </summary>
        /// <param name="dRotation">Aktueller Drehwinkel im Bogenmaß (Position um Z-Achse)</param>
        /// <param name="eRefPoint">Die Auswahl des gewünschten Referenzpunktes</param>
        /// <returns>Abstand Reference-Punkt zur figure in m</returns>
        public double DistanceToSelectedFigure(double dRotation, eEquipmentReference eRefPoint)
        {
            Point3D clLotPunkt = new Point3D();
            Point3D clRefPunkt = new Point3D();
            // Copied into a fresh point for the same reason, so the result of
            // EquipmentReferencePoint is not handed on directly.
            clRefPunkt.Set(EquipmentReferencePoint(eRefPoint));
            return DistanceToSelectedFigure(dRotation, clRefPunkt, ref clLotPunkt);
        }

        /// <summary>
        /// Berechnung des Netto Abstandes der Figur zum REF-Punkt und den Koordinaten des signifikanten Punktes
        /// </summary>
        /// <param name="dRotation">Aktueller Drehwinkel im Bogenmaß (Position um Z-Achse)</param>
        /// <param name="eRefPoint">Die Auswahl des gewünschten Referenzpunktes</param>
        /// <param name="clLotPunkt">Return-Wert - Signifikanter Lotpunkt</param>
        /// <returns>Abstand Reference-Punkt zur figure in m</returns>
        public double DistanceToSelectedFigure(double dRotation, eEquipmentReference eRefPoint, ref Point3D clLotPunkt)
        {
            Point3D clRefPunkt = new Point3D();
            clRefPunkt.Set(EquipmentReferencePoint(eRefPoint));
            return DistanceToSelectedFigure(dRotation, clRefPunkt, ref clLotPunkt);
        }

        /// <summary>
        /// Berechnung des Höhenversatzes zum Referenzpunkt und zum höchstgelegenen Punkt der aktuellen DGM-Figur.
        /// </summary>
        /// <param name="clAldenorDGM_VD_Akt">Der zum dRotationswinkel passende DGM</param>
        /// <param name="dVerticalOffset">Vertikaler Versatz des Referenzpunktes im Verhältnis zum Basispunkt</param>
        /// <returns> Deltahöhe im Metern von NN aus in Z-Richtung</returns>
        public double EquipmentDeltaHeightToDgm(CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, double dVerticalOffset)
        {
            if (clAldenorDGM_VD_Akt == null)
                return double.NaN;

            // Copied so the lookup can write the surface height into pInterpolPkt while
            // pSchneidePkt keeps the machine's own Z.
            Point3D pSchneidePkt = new Point3D(ActualEquipmentReferencePoint);
            Point3D pInterpolPkt = new Point3D(pSchneidePkt);

            // The indexed dynamic model has its own height lookup. Every other model takes the
            // triangle search, which reuses m_nIndTriang as the start triangle and updates it for
            // the next call.
            if (clAldenorDGM_VD_Akt.IsDynDGM && (eDynDGM_Algorithmus)clAldenorDGM_VD_Akt.DynDGM_Algorithmus == eDynDGM_Algorithmus.bIndexed_SH_WithPt_A)// Dyn. 2.0
            {
                // NaN means no terrain height was found under the point, usually because it lies
                // outside the model. Callers have to test with double.IsNaN, since NaN never
                // compares equal to anything.
                if (!clAldenorDGM_VD_Akt.DynDGM_InterpolPktHoehe(pInterpolPkt)) return double.NaN;
            }
            else
                if (!clAldenorDGM_VD_Akt.InterpolPktHoehe(pInterpolPkt, ref m_nIndTriang)) return double.NaN;

            // Positive means the reference point lies above the terrain surface at its X/Y.
            // Example: point Z 101.20, surface Z 100.95, offset 0.05 gives 0.30 m.
            double dDelta = (pSchneidePkt.Z - pInterpolPkt.Z) + dVerticalOffset;
            return dDelta;
        }

        /// <summary>
        /// Berechnung des Höhenversatzes zum Referenzpunkt und zum höchstgelegenen Punkt der aktuellen DGM-Figur.
        /// </summary>
        /// <param name="clAldenorDGM_VD_Akt">Der zum dRotationswinkel passende DGM</param>
        /// <param name="eRefPoint">Die Auswahl des gewünschten Referenzpunktes</param>
        /// <param name="dVerticalOffset">Vertikaler Versatz des Referenzpunktes im Verhältnis zum Basispunkt</param>
        /// <returns> Deltahöhe im Metern von NN aus in Z-Richtung</returns>
        public double EquipmentDeltaHeightToDgm(CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, eEquipmentReference eRefPoint, double dVerticalOffset)
        {
            if (clAldenorDGM_VD_Akt == null)
                return double.NaN;

            // EquipmentReferencePoint returns a new Point3D here, so the interpolated copy below
            // still leaves the reference Z untouched.
            Point3D pSchneidePkt = EquipmentReferencePoint(eRefPoint == eEquipmentReference.Auto ? m_eEquipmentAutoReference : eRefPoint);
            Point3D pInterpolPkt = new Point3D(pSchneidePkt);

            if (clAldenorDGM_VD_Akt.IsDynDGM && (eDynDGM_Algorithmus)clAldenorDGM_VD_Akt.DynDGM_Algorithmus == eDynDGM_Algorithmus.bIndexed_SH_WithPt_A)// Dyn. 2.0
            {
                if (!clAldenorDGM_VD_Akt.DynDGM_InterpolPktHoehe(pInterpolPkt)) return double.NaN;
            }
            else
                if (!clAldenorDGM_VD_Akt.InterpolPktHoehe(pInterpolPkt, ref m_nIndTriang)) return double.NaN;

            double dDelta = (pSchneidePkt.Z - pInterpolPkt.Z) + dVerticalOffset;
            return dDelta;
        }

        /// <summary>
        /// Berechnung des Höhenversatzes zum Referenzpunkt und zum Pkt am DGM, der sich in deren X,Y,Z Koordinanten befindet
        /// </summary>
        /// <param name="eRefPoint">Die Auswahl des gewünschten Referenzpunktes</param>
        /// <param name="dVerticalOffset">Vertikaler Versatz des Referenzpunktes im Verhältnis zum Basispunkt</param>
        /// <returns>Deltahöhe im Metern in Z-Richtung</returns>
        public double EquipmentDeltaHeightToDgm(eEquipmentReference eRefPoint, double dVerticalOffset)
        {
            // Uses the terrain model stored on the machine; NaN when none is assigned.
            if (m_clAldenorDGM_VD_Akt == null)
                return double.NaN;
            return EquipmentDeltaHeightToDgm(m_clAldenorDGM_VD_Akt, eRefPoint, dVerticalOffset);
        }

        /// <summary>
        /// Berechnung des Abstandes der Maschine zur Soll-Lage (aufgrund des aktuell ausgewählten Zeichenmodus)
        /// ACHTUNG: Für DGM reine Z-Höhen-Differenz
        /// </summary>
        /// <param name="clAldenorDGM_VD_Akt">Der zum dRotationswinkel passende DGM</param>
        /// <param name="dVerticalOffset">Vertikaler Versatz des Referenzpunktes im Verhältnis zum Basispunkt</param>
        /// <returns> Deltahöhe im Metern von NN aus in Z-Richtung</returns>
        public double EquipmentDeltaHeight(CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, double dVerticalOffset)
        {
            // The terrain model takes priority. Selected figures are used only when no model is
            // given, and NaN is returned when neither is available.
            if (clAldenorDGM_VD_Akt != null)
                return EquipmentDeltaHeightToDgm(clAldenorDGM_VD_Akt, dVerticalOffset);
            else if (m_liSelectedFigures.Count > 0)
                return DeltaHeightToSelectedFigure(dVerticalOffset);
            else
                return double.NaN;
        }

        /// <summary>
        /// Berechnung des Abstandes der Maschine zur Soll-Lage (aufgrund des aktuell ausgewählten Zeichenmodus)
        /// ACHTUNG: Für DGM reine Z-Höhen-Differenz
        /// </summary>
        /// <param name="clAldenorDGM_VD_Akt">Der zum dRotationswinkel passende DGM</param>
        /// <param name="eRefPoint">Die Auswahl des gewünschten Referenzpunktes</param>
        /// <param name="dVerticalOffset">Vertikaler Versatz des Referenzpunktes im Verhältnis zum Basispunkt</param>
        /// <returns> Deltahöhe im Metern von NN aus in Z-Richtung</returns>
        public double EquipmentDeltaHeight(CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, eEquipmentReference eRefPoint, double dVerticalOffset)
        {
            if (clAldenorDGM_VD_Akt != null)
                return EquipmentDeltaHeightToDgm(clAldenorDGM_VD_Akt, eRefPoint, dVerticalOffset);
            else if (m_liSelectedFigures.Count > 0)
                return DeltaHeightToSelectedFigure(eRefPoint, dVerticalOffset);
            else
                return double.NaN;
        }

        /// <summary>
        /// Löscht die invalidateports der GpsPointPosition
        /// </summary>
        internal virtual void DeleteGpsPointPosition()
        {
            if (m_vdHDL_GpsPointPosition != null)
            {
                // The handle is resolved to the polyface every time. The entity is marked deleted,
                // then updated and invalidated so the view redraws without it.
                vdPolyface newPolyFace = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_GpsPointPosition, typeof(vdPolyface));
                newPolyFace.Deleted = true;
                newPolyFace.Update();
                newPolyFace.Invalidate();
                // Clearing the handle makes a second call do nothing and tells the draw code that
                // it must create a new marker.
                m_vdHDL_GpsPointPosition = null;//extraordinary
            }
        }

        public virtual void DeleteBasePointPosition()
        {
            //löscht den InvalidatePort des Maschinenpunktes
            if (m_vdHDL_BasePointPosition != null)
            {
                vdPolyface newPolyFace = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_BasePointPosition, typeof(vdPolyface));
                newPolyFace.Deleted = true;
                newPolyFace.Update();
                newPolyFace.Invalidate();
                m_vdHDL_BasePointPosition = null;//extraordinary
            }
            // The GPS marker belongs to the base point drawing, so it is removed together with it.
            DeleteGpsPointPosition();
        }

        /// <summary>
        /// Gerät wird im Schnittbild als Referenzpunkt auf der Seite der Schildschneide gezeichnet, falls Punktgröße > 0
        /// </summary>
        public virtual void DrawEquipmentReferencePoint()
        {
        }

        public void ReDrawEquipmentReferencePoint()
        {
            if (m_vdHDL_EquipmentRefPoint != null)
            {
                // The old entity is removed and the handle cleared first, so the draw call that
                // follows creates the marker anew instead of keeping a second one.
                CL_aldenorVDRAW.DeleteEntitiy(m_vdDocument, m_vdHDL_EquipmentRefPoint);
                m_vdHDL_EquipmentRefPoint = null;
            }
            DrawEquipmentReferencePoint();
        }

        /// <summary>
        /// Löscht die invalidateports des GerätePunktes
        /// </summary>
        public void DeleteEquipmentReferencePoint()
        {
            if (m_vdHDL_EquipmentRefPoint != null)
            {
                vdFigure newPolyFace = (vdFigure)m_vdDocument.FindFromHandle(m_vdHDL_EquipmentRefPoint, typeof(vdFigure));
                newPolyFace.Deleted = true;
                newPolyFace.Update();
                newPolyFace.Invalidate();
                m_vdHDL_EquipmentRefPoint = null;//extraordinary
            }
        }

        public virtual void DrawSchnitt(double dParRotation, eView eAktView)
        {

        }

        public virtual void ReDrawSchnitt(bool bDGMon)
        {
            // The terrain flag is stored before redrawing so that DrawSchnitt sees it. The last
            // direction and view are reused.
            m_bDGM_On = bDGMon;
            DrawSchnitt(m_dMemLastRichtung, m_eAktView);
        }

        /// <summary>
        /// Position des Reference-Punktes. Die Reference Point Position ist ein Maschinenauswahlparameter. Bei "Automatikmaschinen" ist sie fix, bei der "CEC200FLAutoRL" kann sie eingestellt werden
        /// Wenn ActualReferencePoint = falsch, dann liegt die Referenzpunkt Position im Maschinen Ursprung
        /// </summary>
        internal eEquipmentReference m_eEquipmentReference = eEquipmentReference.Right;

        /// <summary>
        /// The reference that Auto resolves to in EquipmentHeightNN. Derived models configure it.
        /// </summary>
        internal eEquipmentReference m_eEquipmentAutoReference = eEquipmentReference.Right;

        /// <summary>
        /// Zur Überprüfung der X/Y-Richtung zur Anzeigeberechnung (hier wird nur der letzte Wert gehalten, so dass ein Wechsel zwischen den Werten erkannt wird)
        /// </summary>
        internal double m_dMemLastRichtung = -100;

        /// <summary>
        /// Position des Geräte-Reference-Punktes
        /// </summary>
        internal vdHandle m_vdHDL_EquipmentRefPoint = null;

        /// <summary>
        /// Position des Maschinen-Zeichenpunktes
        /// </summary>
        internal vdHandle m_vdHDL_BasePointPosition = null;

        /// <summary>
        /// Position des GPS-Punktes
        /// </summary>
        internal vdHandle m_vdHDL_GpsPointPosition = null;

        /// <summary>
        /// Radius des Device_Reference_Point
        /// </summary>
        internal double m_dRadiusEquipmentRefPoint = 0.1;   // Device/Machine, not Device/Stick !

        /// <summary>
        /// Soll der GPS-Punkt angezeigt werden?
        /// </summary>
        internal bool m_bDrawGpsPointPosition = true;

        internal bool m_bShowBasePointPosition = true;

        /// <summary>
        /// Soll der Geräte-Referenz-Punkt angezeigt werden?
        /// </summary>
        internal bool m_bShowEquipmentReferencePoint = true;

        /// <summary>
        /// Transparenz die die Maschine annehmen soll 255 = undurchsichtig, 0= ausgeblendet
        /// </summary>
        internal int m_nTransparency = 255;

        /// <summary>
        /// linker Clip-Abstand in Metern
        /// </summary>
        internal double m_dClipDistLeft = 5.0;

        /// <summary>
        /// rechte Clip-Abstand in Metern
        /// </summary>
        internal double m_dClipDistRight = 5.0;

        /// <summary>
        /// All defaults come from the field initialisers: Right reference, every marker shown, 5 m
        /// clip distances on each side, a radius of 0.1.
        /// </summary>
        public CL_BaseMachine()
            : base()
        {
        }
    }
}
