/*
 * Models a crawler machine with a blade (the shield) inside a VectorDraw document. DataChanged
 * passes GPS position, tilts and heading to the Cl_Shield, which provides the world points used
 * everywhere else: bottom corners, mid point, reference point and base points. Draw rebuilds the
 * shield and body inserts at those points, rotates them by the measured tilts and heading, moves
 * the marker spheres, sets the camera and tidies the document. The ShieldDeltaHeight methods
 * compare a shield point with a terrain model or a selected figure. Initialize must run before any
 * position update, and Initialize_VD must run before any drawing.
 */
using System;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
using VectorDraw.Render;
using obmeno.Util;

using aldenor;
using aldenor.GEO;
using aldenor.VDRAW;
using aldenor.DGM;
using aldenor.DGM_VD;

namespace talreLia
{
	//################################################################################################################
	// CL_Caterpillar
	//################################################################################################################
	public class Cl_Caterpillar : CL_BaseMachine
	{
		//**************************************************************
		internal talreLia.Cl_Shield m_clShield = new talreLia.Cl_Shield();
		/// <summary>
		/// Current base point. The AktBasisPkt setter copies into this instance with Set instead of
		/// replacing it, so it must exist; Initialize creates it, and DataChanged refreshes it from
		/// the shield base point after each update.
		/// </summary>
		internal Point3D m_clAktBasePnt;

		/// <summary>
		/// Each handle is set to null when its entity collection is erased in Update_Shield or
		/// Update_Caterpillar, and it is assigned again by the next insert.
		/// </summary>
		internal vdHandle m_vdHDL_Caterpillar = null;  // Handle of "Oberwagen" vdBlock
		internal vdHandle m_vdHDL_CaterpillarTrack = null;  // Handle of "Kette" vdBlock
		internal vdHandle m_vdHDL_Shield = null;      // Handle of Shield vdBlock
		internal vdHandle m_vdHDL_GpsStab = null;     // Handle of GPS-Stange

		/// <summary>
		/// Hold the inserts made for the body parts and for the shield. Draw empties and refills
		/// both on every call, and the RotateElements calls turn all members of a collection
		/// together.
		/// </summary>
		internal vdEntities m_vdEnts_Caterpillar = null;
		internal vdEntities m_vdEnts_Shield = null;
		/// <summary>
		/// Last drawn positions of the marker spheres. A later draw moves each sphere by the
		/// difference from these points instead of creating a new one, so each point must be
		/// updated whenever its sphere moves.
		/// </summary>
		internal Point3D m_clLastShieldRefPoint = null;
		internal Point3D m_clLastBasePointPosition = null;
		internal Point3D m_clLastGpsPointPosition = null;


		//**************************************************************
		internal Point3D m_clSizeOberwagen = new Point3D(3.2, 1.5, 1.5);
		/// <summary>
		/// X, Y and Z scale passed to BlockInsert_HDL for the track insert, exposed as
		/// Size_Crawler; the field above does the same for the body insert through
		/// Size_Superstructure.
		/// </summary>
		internal Point3D m_clSizeKette = new Point3D(3.2, 1.8, 0.75);

		/// <summary>
		/// Distances added in front of and behind the shield mid point when SetView clips the
		/// Lengthwise view.
		/// </summary>
		internal double m_dClipDistShieldBack = 1.0;
		internal double m_dClipDistShieldFront = 1.0;

		/// <summary>
		/// These stay empty until Initialize_VD sets them; the inserts and DeleteMe look up blocks
		/// by these names.
		/// </summary>
		internal string m_csBlockCaterpillar = string.Empty;
		internal string m_csBlockCaterpillarTrack = string.Empty;
		internal string m_csBlockShield = string.Empty;

		/// <summary>
		/// In the code shown, only the base point sphere uses the first layer. The shield, body,
		/// track, reference point marker and GPS marker all go on the second layer.
		/// </summary>
		internal string m_csLayerCaterpillar = "OBMENO_Pilot_1";
		internal string m_csLayerShield = "OBMENO_Pilot_2";
		//**************************************************************


		public Cl_Caterpillar()
			: base()
		{
			// The base constructor runs first, then the default offsets are set and the shield is
			// calibrated. XML deserialization also calls this constructor, so a loaded instance
			// gets these defaults too.
			Initialize();
		}


		//==============================================================
		// "Shield",-Eigenschaft
		[System.Xml.Serialization.XmlIgnore]
		public talreLia.Cl_Shield Shield
		{
			// Excluded from XML, so a loaded instance keeps the shield that the field initializer
			// created and Initialize configured.
			get { return m_clShield; }
			set { m_clShield = value; }
		}

		//==============================================================
		// "AktBasispunkt",-Eigenschaft
		[System.Xml.Serialization.XmlIgnore]
		public override Point3D AktBasisPkt
		{
			get { return m_clAktBasePnt; }
			// Copies the coordinates into the existing point, so references to AktBasisPkt
			// obtained earlier see the new values.
			set { m_clAktBasePnt.Set(value); }
		}


		//==============================================================
		// "ActualEquipmentReferencePointDefinied",-Eigenschaft
		public override bool ActualEquipmentReferencePointDefinied
		{
			get
			{
				// A NaN X on the shield's reference point counts as undefined, and a missing
				// shield also gives false.
				if (m_clShield != null)
					return !double.IsNaN(m_clShield.ActualReferencePoint.X);
				return false;
			}
		}
		//==============================================================
		// "ActualEquipmentReferencePoint",-Eigenschaft
		public override Point3D ActualEquipmentReferencePoint
		{
			get
			{
				// Builds a new Point3D from the shield's reference point. Without a shield a
				// default Point3D comes back, so callers should check
				// ActualEquipmentReferencePointDefinied first.
				if (m_clShield != null)
					return new Point3D(m_clShield.ActualReferencePoint);

				return new Point3D();
			}
		}


		//==============================================================
		#region "Superstructure",und "Crawler",-Eigenschaft

		public Point3D Size_Superstructure
		{
			get { return m_clSizeOberwagen; }
			set { m_clSizeOberwagen = value; }
		}

		//==============================================================
		public Point3D Size_Crawler
		{
			get { return m_clSizeKette; }
			set { m_clSizeKette = value; }
		}

		#endregion
		//==============================================================


		//==============================================================
		public double ClipDistanceShieldBack
		{
			get { return m_dClipDistShieldBack; }
			set { m_dClipDistShieldBack = value; }
		}
		//==============================================================
		public double ClipDistanceShieldFront
		{
			get { return m_dClipDistShieldFront; }
			set { m_dClipDistShieldFront = value; }
		}

		//==============================================================
		// Get-Methode
		public override Point3D EquipmentReferencePoint(eEquipmentReference eReference)
		{
			// Left and Right give the shield's world bottom corners and Middle gives its mid
			// point. Auto and any other value are not handled, so the new default point is
			// returned for them.
			Point3D pktRes = new Point3D();
			switch (eReference)
			{
				case eEquipmentReference.Left:
					pktRes.Set(m_clShield.m_cl_Shield_WorldBottomLeft);
					break;
				case eEquipmentReference.Middle:
					pktRes.Set(m_clShield.ActualMidPoint);
					break;
				case eEquipmentReference.Right:
					pktRes.Set(m_clShield.m_cl_Shield_WorldBottomRight);
					break;
			}
			return pktRes;
		}




		//##############################################################
		public override void Initialize()
		{
			// Creates new point instances, replacing earlier ones, so the Set-based AktBasisPkt
			// setter and DataChanged have objects to write into.
			m_clGPS_Position = new Point3D();
			m_clAktBasePnt = new Point3D();

			// Antennehöhe relativ Schild -> alle Offsets werden automatisch neu berechnet
			m_clShield.m_clDimensions.m_cl_GPS_AntennaLeft.Set(0, 0, 0);	// Versatz Antenne von GPS-Messpunkt
			// The left antenna is the GPS measuring point itself (zero offset). The right antenna
			// lies 1.5 toward negative Y.
			m_clShield.m_clDimensions.m_cl_GPS_AntennaRight.Set(0, -1.500, 0);
			// ausgemessene Punkte: Unterkante Schild relativ zu GPS Messpunkt
			m_clShield.m_clDimensions.m_cl_Shield_BottomLeft.Set(0.300, 0.500, -1.800);
			// The two bottom corners differ only in Y (0.5 and -2.0), a span of 2.5. Both lie 1.8
			// below the GPS point.
			m_clShield.m_clDimensions.m_cl_Shield_BottomRight.Set(0.300, -2.000, -1.800);
			// Body and track get the same offset from the GPS point.
			m_clShield.m_clDimensions.m_cl_BasePoint_Caterpillar.Set(-0.600, -0.750, -0.800);
			m_clShield.m_clDimensions.m_cl_BasePoint_CaterpillarTrack.Set(-0.600, -0.750, -0.800);
			// ausgemessener Wert x: Länge, y: Breite, z: Höhe
			m_clShield.m_clDimensions.m_dHight = 1.250;
			// The width of 2.5 matches the Y span between the bottom corners. The Calibration call
			// that follows must come after all these values are set.
			m_clShield.m_clDimensions.m_dWidth = 2.500;

			// Kalibrierung durchführen
			m_clShield.m_clDimensions.Calibration();
		}


		//##############################################################
		// Rufen Sie diese Methode auf, wenn eine Änderung der Werte des GPS Systems zu melden ist
		public void DataChanged(Point3D clNewPosition, double dNewRichtung, double dNewNeigung_X, double dNewNeigung_Y)
		{
			// While m_DoNotChangePoint is set, incoming GPS data is dropped and no rubber band is
			// drawn.
			if (m_DoNotChangePoint) return;
			// Angles are passed in Gon. The base point is read back from the shield after
			// SetPosition so that it reflects this update. Any exception here is caught silently,
			// and the rubber band below is still drawn from whatever state was reached.
			try
			{
				m_clGPS_Position.Set(clNewPosition);
				m_clShield.SetPosition(clNewPosition, dNewNeigung_X, dNewNeigung_Y, dNewRichtung, eAldenorUnitAngle.Gon);
				m_clAktBasePnt.Set(m_clShield.m_cl_Shield_BasePoint);
			}
			catch
			{
			}
			// In Auto mode DrawRubberband receives both bottom corners and writes the chosen side
			// into m_eEquipmentAutoReference through ref, and the shield then takes that side as
			// its reference position. Otherwise only the current reference point is passed.
			if (m_eEquipmentReference == eEquipmentReference.Auto)
			{
				DrawRubberband(m_clShield.ShieldPosition_WorldBottomLeft, m_clShield.ShieldPosition_WorldBottomRight, ref m_eEquipmentAutoReference);
				m_clShield.ReferencePointPosition = m_eEquipmentAutoReference;
			}
			else
				DrawRubberband(m_clShield.ActualReferencePoint);
		}


		//##############################################################
		public double ShieldDeltaHeightToDgm(CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, double dVerticalOffset)
		{
			// Returns NaN without a terrain model or when interpolation fails, so callers must
			// test with double.IsNaN.
			if (clAldenorDGM_VD_Akt == null)
				return double.NaN;

			// ptRes starts at the reference point and is passed to InterpolPktHoehe; its Z is then
			// read as the terrain height. m_nIndTriang is passed by ref and shared with every
			// lookup in this class.
			Point3D pktRef = new Point3D(m_clShield.ActualReferencePoint);
			Point3D ptRes = new Point3D(pktRef);

			if (!clAldenorDGM_VD_Akt.InterpolPktHoehe(ptRes, ref m_nIndTriang))
				return double.NaN;

			// Positive means the shield is above the terrain. Example: shield Z 102.40, terrain
			// 102.10 and offset 0.05 give 0.35.
			double dDeltaH = pktRef.Z - ptRes.Z + dVerticalOffset;
			return dDeltaH;
		}

		//##############################################################
		public double ShieldDeltaHeightToDgm(CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, eEquipmentReference eRefPoint, double dVerticalOffset)
		{
			if (clAldenorDGM_VD_Akt == null)
				return double.NaN;

			Point3D pktRef = new Point3D();
			// For Auto the automatic side chosen by the rubber band is used. For any other value not
			// listed, pktRef stays a default Point3D, so the height is measured at that point.
			switch (eRefPoint)
			{
				case eEquipmentReference.Auto:
					pktRef.Set(EquipmentReferencePoint(m_eEquipmentAutoReference));
					break;
				case eEquipmentReference.Left:
					pktRef.Set(m_clShield.m_cl_Shield_WorldBottomLeft);
					break;
				case eEquipmentReference.Middle:
					pktRef.Set(m_clShield.ActualMidPoint);
					break;
				case eEquipmentReference.Right:
					pktRef.Set(m_clShield.m_cl_Shield_WorldBottomRight);
					break;
			}
			// Uses the same interpolation as the two-argument overload, but at the chosen point
			// instead of the actual reference point.
			Point3D ptRes = new Point3D(pktRef);

			if (!clAldenorDGM_VD_Akt.InterpolPktHoehe(ptRes, ref m_nIndTriang))
				return double.NaN;

			double dDeltaH = pktRef.Z - ptRes.Z + dVerticalOffset;
			return dDeltaH;
		}
		//##############################################################
		public double ShieldDeltaHeightToDgm(eEquipmentReference eRefPoint, double dVerticalOffset)
		{
			// Uses the terrain model held in m_clAldenorDGM_VD_Akt and returns NaN when none is
			// set.
			if (m_clAldenorDGM_VD_Akt == null)
				return double.NaN;

			return ShieldDeltaHeightToDgm(m_clAldenorDGM_VD_Akt, eRefPoint, dVerticalOffset);
		}

		//##############################################################
		public double ShieldDeltaHeight(CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, double dVerticalOffset)
		{
			// A terrain model takes priority. Selected figures are measured only when there is no
			// model, and with neither the result is NaN.
			if (clAldenorDGM_VD_Akt != null)
				return ShieldDeltaHeightToDgm(clAldenorDGM_VD_Akt, dVerticalOffset);

			if (m_liSelectedFigures.Count > 0)
				return DeltaHeightToSelectedFigure(dVerticalOffset);

			return double.NaN;
		}
		//##############################################################
		public double ShieldDeltaHeight(CL_aldenorDGM_VDRAW clAldenorDGM_VD_Akt, eEquipmentReference eRefPoint, double dVerticalOffset)
		{
			// Same priority as the overload above, with the chosen reference point passed on to
			// whichever target is used.
			if (clAldenorDGM_VD_Akt != null)
				return ShieldDeltaHeightToDgm(clAldenorDGM_VD_Akt, eRefPoint, dVerticalOffset);

			if (m_liSelectedFigures.Count > 0)
				return DeltaHeightToSelectedFigure(eRefPoint, dVerticalOffset);

			return double.NaN;
		}

		//##############################################################
		// Schildhöhe im NN
		public double ShieldHeightNN(eEquipmentReference eRefPoint)
		{
			// Returns the absolute shield height. Auto and any unlisted value fall back to the mid
			// point, whereas EquipmentReferencePoint returns a default point for them.
			switch (eRefPoint)
			{
				case eEquipmentReference.Left:
					return m_clShield.m_cl_Shield_WorldBottomLeft.Z;
				case eEquipmentReference.Middle:
					return m_clShield.ActualMidPoint.Z;
				case eEquipmentReference.Right:
					return m_clShield.m_cl_Shield_WorldBottomRight.Z;
				default:
					return m_clShield.ActualMidPoint.Z;
			}
		}

		//##############################################################
		public override eEquipmentReference IncrementEquipmentReferencePoint()
		{
			base.IncrementEquipmentReferencePoint();// this method must be called first, because it assignes the next value

			// Keeps the shield's own reference selection in step with the value the base class
			// just advanced.
			if (m_clShield != null)
				m_clShield.ReferencePointPosition = m_eEquipmentReference;

			return m_eEquipmentReference;
		}



		//##############################################################
		public void Initialize_VD(vdDocument vdDoc, string csBlockOberwagen, string csBlockKette, string csBlockShield, int nPickSize)
		{
			// Sets the document on both this object and the selected figures list. Every insert,
			// sphere and view call depends on the document and block names stored here.
			m_vdDocument = vdDoc;
			m_liSelectedFigures.m_vdDocument = vdDoc;

			m_csBlockCaterpillar = csBlockOberwagen;
			m_csBlockCaterpillarTrack = csBlockKette;
			m_csBlockShield = csBlockShield;
			m_vdDocument.GlobalRenderProperties.PickSize = nPickSize;
		}

		//##############################################################
		// Block einfügen
		private void Insert_Shield()
		{
			try
			{
				// Inserts the shield block at the shield base point, scaled from the measured
				// dimensions, on the shield layer. The returned handle is then used to look up the
				// insert again for styling.
				m_vdHDL_Shield = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockShield,
					m_clShield.m_cl_Shield_BasePoint,
					m_clShield.m_clDimensions.m_dWidth, m_clShield.m_clDimensions.m_dWidth, m_clShield.m_clDimensions.m_dHight, 0,
					m_csLayerShield, null);

				// If the insert or the lookup fails, the following member access throws and the
				// catch only logs. The collection then has no shield until the next Draw.
				vdInsert eIns = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_Shield, typeof(vdInsert));

				// Color
				eIns.PenColor.FromSystemColor(System.Drawing.Color.Black);
				eIns.PenColor.AlphaBlending = (byte)m_nTransparency;
				eIns.TransparencyMethod = vdFigure.TransparencyMethodEnum.IntensityMethod;

				eIns.Update();  // redraw
				eIns.Invalidate();
				// The collection is created on the first insert, which is why Update_Shield checks
				// it for null.
				if (m_vdEnts_Shield == null)
					m_vdEnts_Shield = new vdEntities();
				m_vdEnts_Shield.AddItem(eIns);
			}
			catch
			{
				Logger.writeToLogFile("Exception caught: Insert_Shield");
			}
		}

		//##############################################################
		private void Update_Shield()
		{
			// Old inserts are erased and removed before reinserting, so after each Draw the
			// collection holds at most one shield insert.
			if (m_vdEnts_Shield != null)
			{
				// delete all entities
				m_vdEnts_Shield.EraseAll();
				m_vdEnts_Shield.RemoveAll();
				m_vdHDL_Shield = null;
			}
			Insert_Shield();               // insert entities
		}




		//##############################################################
		// Block einfügen
		private void Insert_Caterpillar()
		{
			// Body and track go into the same collection, so Draw turns both by the heading around
			// the body base point.
			if (m_vdEnts_Caterpillar == null)
				m_vdEnts_Caterpillar = new vdEntities();

			vdInsert eIns;
			// The body and the track are inserted in separate try blocks, so a failure with one
			// block name still lets the other be drawn.
			try
			{
				// Oberwagen
				// Blocksize(1,1,1)
				m_vdHDL_Caterpillar = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockCaterpillar,
					m_clShield.m_cl_Caterpillar_WorldBasePoint,
					m_clSizeOberwagen.X, m_clSizeOberwagen.Y, m_clSizeOberwagen.Z, 0.0, m_csLayerShield, null);

				eIns = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_Caterpillar, typeof(vdInsert));

				// Color
				eIns.PenColor.FromSystemColor(System.Drawing.Color.Black);
				eIns.PenColor.AlphaBlending = (byte)m_nTransparency;
				eIns.TransparencyMethod = vdFigure.TransparencyMethodEnum.IntensityMethod;

				eIns.Update();  // redraw
				eIns.Invalidate();
				m_vdEnts_Caterpillar.AddItem(eIns);
			}
			catch
			{
				Logger.writeToLogFile("Exception caught: Insert_Caterpillar");
			}

			try
			{
				// Kette
				// Blocksize(1,1,1) -> Muss selbst umgerechnet werden
				m_vdHDL_CaterpillarTrack = CL_aldenorVDRAW.BlockInsert_HDL(m_vdDocument, m_csBlockCaterpillarTrack,
					m_clShield.m_cl_CaterpillarTrack_WorldBasePoint,
					m_clSizeKette.X, m_clSizeKette.Y, m_clSizeKette.Z, 0.0, m_csLayerShield, null);

				eIns = (vdInsert)m_vdDocument.FindFromHandle(m_vdHDL_CaterpillarTrack, typeof(vdInsert));

				// Color
				eIns.PenColor.FromSystemColor(System.Drawing.Color.Black);
				eIns.PenColor.AlphaBlending = (byte)m_nTransparency;
				eIns.TransparencyMethod = vdFigure.TransparencyMethodEnum.IntensityMethod;

				eIns.Update();  // redraw
				eIns.Invalidate();
				m_vdEnts_Caterpillar.AddItem(eIns);
			}
			catch
			{
				Logger.writeToLogFile("Exception caught: Insert_Caterpillar");
			}
		}

		//##############################################################
		private void Update_Caterpillar()
		{
			// Both handles are cleared with the collection. The body and track are reinserted only
			// when DrawOberwagen is on and the view is not Lengthwise, so they disappear in that
			// view.
			if (m_vdEnts_Caterpillar != null)
			{
				// delete all entities
				m_vdEnts_Caterpillar.EraseAll();
				m_vdEnts_Caterpillar.RemoveAll();
				m_vdHDL_Caterpillar = null;
				m_vdHDL_CaterpillarTrack = null;
			}
			if (DrawOberwagen && (m_eAktView != eView.Lengthwise))
				Insert_Caterpillar();               // insert entities
		}


		//##############################################################
		public void DrawBasePointPosition()
		{
			// On the first call a sphere is created at the base point; after that it is moved by
			// the difference from the last drawn position. Example: last position (10, 5, 2) and
			// current (10.4, 5, 2.1) give a move of (0.4, 0, 0.1).
			double dHeightFactor = 0.0;
			Point3D pktAkt = new Point3D(AktBasisPkt.X, AktBasisPkt.Y, AktBasisPkt.Z + dHeightFactor);

			if (m_vdHDL_BasePointPosition == null)
			{
				m_clLastBasePointPosition = new Point3D(pktAkt.X, pktAkt.Y, pktAkt.Z + dHeightFactor);
				m_vdHDL_BasePointPosition = CL_aldenorVDRAW.CreateSphere(m_vdDocument, m_clLastBasePointPosition, m_dRadiusEquipmentRefPoint, m_csLayerCaterpillar, System.Drawing.Color.Red);
			}
			else
			{
				gPoint pktDif = new gPoint(pktAkt.X - m_clLastBasePointPosition.X, pktAkt.Y - m_clLastBasePointPosition.Y, pktAkt.Z - m_clLastBasePointPosition.Z);
				m_clLastBasePointPosition.Set(pktAkt);
				Matrix Move = new Matrix();
				Move.IdentityMatrix();
				Move.Offset = pktDif;
				vdPolyface plOld = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_BasePointPosition, typeof(vdPolyface));
				plOld.Transformby(Move);
				plOld.Update();  // redraw
				plOld.Invalidate();
			}
			// The GPS marker is updated together with the base point marker, but only when
			// m_bDrawGpsPointPosition is set.
			if (m_bDrawGpsPointPosition) DrawGpsPointPosition();
		}

		//##############################################################
		public void DeleteBasePointPosition()
		{
			// The sphere is flagged as deleted and its handle cleared, so the next
			// DrawBasePointPosition creates a new one.
			if (m_vdHDL_BasePointPosition != null)
			{
				vdPolyface eEntAkt = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_BasePointPosition, typeof(vdPolyface));
				eEntAkt.Deleted = true;
				eEntAkt.Update();
				eEntAkt.Invalidate();
				m_vdHDL_BasePointPosition = null;
			}

			// The GPS marker and its line are removed whenever the base point marker is removed.
			DeleteGpsPointPosition();
		}



		//##############################################################
		public override void DrawEquipmentReferencePoint()
		{
			// Nothing happens while the display is off or any coordinate is NaN, so an undefined
			// reference point leaves the old sphere where it was.
			if (!m_bShowEquipmentReferencePoint) return;

			try
			{
				Point3D clPos = m_clShield.ActualReferencePoint;

				if (double.IsNaN(clPos.X) || double.IsNaN(clPos.Y) || double.IsNaN(clPos.Z))
					return;

				// The sphere is created at the current point and later shifted by the difference
				// from m_clLastShieldRefPoint, which is updated on every move so the next
				// difference stays correct.
				if (m_vdHDL_EquipmentRefPoint == null)
				{
					m_clLastShieldRefPoint = new Point3D(m_clShield.ActualReferencePoint);
					m_vdHDL_EquipmentRefPoint = CL_aldenorVDRAW.CreateSphere(m_vdDocument, clPos, m_dRadiusEquipmentRefPoint, m_csLayerShield, System.Drawing.Color.Red);
				}
				else
				{
					gPoint pktDif = new gPoint(clPos.X - m_clLastShieldRefPoint.X, clPos.Y - m_clLastShieldRefPoint.Y, clPos.Z - m_clLastShieldRefPoint.Z);
					m_clLastShieldRefPoint.Set(m_clShield.ActualReferencePoint);
					Matrix Move = new Matrix();
					Move.IdentityMatrix();
					Move.Offset = pktDif;
					vdPolyface plOld = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_EquipmentRefPoint, typeof(vdPolyface));
					plOld.Transformby(Move);
					plOld.Update();  // redraw
					plOld.Invalidate();
				}
			}
			catch
			{
			}
		}


		//##############################################################
		public void DrawShieldReferencePoint_Circle()
		{
			// Marks the reference point with a red circle of radius 0.5, stored in the same handle
			// field as the sphere. Once the handle exists, that entity is cast to vdCircle and
			// only its center is moved.
			vdCircle vdCircleAkt = null;

			Point3D pktAkt = m_clShield.ActualReferencePoint;
			gPoint insertPoint = new gPoint(pktAkt.X, pktAkt.Y, pktAkt.Z);
			vdLayer clLayer = CL_aldenorVDRAW.GetOrCreateLayer(m_vdDocument, m_csLayerShield);

			if (m_vdHDL_EquipmentRefPoint == null)
			{
				vdCircleAkt = new vdCircle();
				// Document defaults are applied before the layer, center, radius and color, so
				// those values override them. The handle is read after AddToActiveLayoutEntities
				// adds the circle to the active layout.
				vdCircleAkt.SetUnRegisterDocument(m_vdDocument);
				vdCircleAkt.setDocumentDefaults();

				vdCircleAkt.Layer = clLayer;
				vdCircleAkt.Center = new gPoint(insertPoint);
				vdCircleAkt.Radius = 0.5;
				vdCircleAkt.ExtrusionVector = new VectorDraw.Geometry.Vector(0.4826, 0.4735, 0.7368); // Erzeugungsebene
				vdCircleAkt.PenColor.FromSystemColor(System.Drawing.Color.Red);

				CL_aldenorVDRAW.AddToActiveLayoutEntities(m_vdDocument, vdCircleAkt);
				m_vdHDL_EquipmentRefPoint = vdCircleAkt.Handle;
			}
			else
			{
				vdCircleAkt = (vdCircle)m_vdDocument.FindFromHandle(m_vdHDL_EquipmentRefPoint, typeof(vdCircle));

				vdCircleAkt.Center.SetValue(insertPoint.x, insertPoint.y, insertPoint.z);
				vdCircleAkt.Update();
				vdCircleAkt.Invalidate();
			}
		}

		//##############################################################
		private void DrawGpsPointPosition()
		{
			// The GPS marker is a blue sphere at the GPS position plus a blue line to the shield's
			// left antenna bottom point. Later calls move the sphere by the difference from the
			// last position and set both ends of the line again.
			double dHeightFactor = 0.0;
			Point3D pktAkt = new Point3D(m_clGPS_Position.X, m_clGPS_Position.Y, m_clGPS_Position.Z + dHeightFactor);
			Point3D AntennePoint = new Point3D(Shield.m_cl_Shield_WorldAntennaLeftBottom.X, Shield.m_cl_Shield_WorldAntennaLeftBottom.Y, Shield.m_cl_Shield_WorldAntennaLeftBottom.Z);

			if (m_vdHDL_GpsPointPosition == null)
			{
				m_clLastGpsPointPosition = new Point3D(pktAkt);
				m_vdHDL_GpsPointPosition = CL_aldenorVDRAW.CreateSphere(m_vdDocument, m_clLastGpsPointPosition, m_dRadiusEquipmentRefPoint, m_csLayerShield, System.Drawing.Color.Blue);
				m_vdHDL_GpsStab = CL_aldenorVDRAW.CreateLine(m_vdDocument, pktAkt, AntennePoint, m_csLayerShield, System.Drawing.Color.Blue);
			}
			else
			{
				gPoint pktDif = new gPoint(pktAkt.X - m_clLastGpsPointPosition.X, pktAkt.Y - m_clLastGpsPointPosition.Y, pktAkt.Z - m_clLastGpsPointPosition.Z);
				m_clLastGpsPointPosition.Set(pktAkt);
				Matrix Move = new Matrix();
				Move.IdentityMatrix();
				Move.Offset = pktDif;
				vdPolyface plOld = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_GpsPointPosition, typeof(vdPolyface));
				plOld.Transformby(Move);
				plOld.Update();  // redraw
				plOld.Invalidate();

				vdLine lnOld = null;
				lnOld = (vdLine)m_vdDocument.FindFromHandle(m_vdHDL_GpsStab, typeof(vdLine));
				lnOld.StartPoint.SetValue(pktAkt.X, pktAkt.Y, pktAkt.Z);
				lnOld.EndPoint.SetValue(AntennePoint.X, AntennePoint.Y, AntennePoint.Z);

				lnOld.Update();
				lnOld.Invalidate();
			}
		}

		//##############################################################
		internal override void DeleteGpsPointPosition()
		{
			// The sphere and the line are deleted independently, so a missing handle for one does
			// not stop removal of the other.
			if (m_vdHDL_GpsPointPosition != null)
			{
				vdPolyface eEntAkt = (vdPolyface)m_vdDocument.FindFromHandle(m_vdHDL_GpsPointPosition, typeof(vdPolyface));
				eEntAkt.Deleted = true;
				eEntAkt.Update();
				eEntAkt.Invalidate();
				m_vdHDL_GpsPointPosition = null;
			}

			if (m_vdHDL_GpsStab != null)
			{
				vdLine eEntAkt = (vdLine)m_vdDocument.FindFromHandle(m_vdHDL_GpsStab, typeof(vdLine));
				eEntAkt.Deleted = true;
				eEntAkt.Update();
				eEntAkt.Invalidate();
				m_vdHDL_GpsStab = null;
			}
		}

		//##############################################################
		public override void DrawSchnitt(double dParRotation, eView eAktView)
		{
			// Passes the shield's reference point and world bottom right corner to the base
			// overload.
			DrawSchnitt(dParRotation, eAktView, m_clShield.ActualReferencePoint, m_clShield.m_cl_Shield_WorldBottomRight);
		}


		//##############################################################
		public override void Draw(bool bRegenView, eView eAktView, double dRichtung, bool _bDrawSchnitt)
		{
			// The view is stored first because Update_Caterpillar reads m_eAktView to decide
			// whether the body is drawn.
			m_eAktView = eAktView;
			bool bDrawSchnitt = _bDrawSchnitt && m_bDGM_On;

			// The shield is reinserted unrotated on each Draw and then turned about its base
			// point: the calibrated X tilt about Y, the negated calibrated Y tilt about X, then
			// the heading about Z. Rotations do not commute, so this order matters.
			Update_Shield();
			RotateElements_Y(m_clShield.m_clTiltCalibrationX.NormalizedAngle(m_clShield.m_dMeasured_X_Degree, eAldenorUnitAngle.Gon), m_clShield.m_cl_Shield_BasePoint, m_vdEnts_Shield);
			// note: positive rotation around -Y-Axis: x: positive, y: negative
			RotateElements_X(-m_clShield.m_clTiltCalibrationY.NormalizedAngle(m_clShield.m_dMeasured_Y_Degree, eAldenorUnitAngle.Gon), m_clShield.m_cl_Shield_BasePoint, m_vdEnts_Shield);
			RotateElements_Z(m_clShield.m_dMeasured_Rotation_Degree, m_clShield.m_cl_Shield_BasePoint, m_vdEnts_Shield);

			// The body and track are turned only by the heading, around the body base point, so
			// they stay level whatever the shield tilt.
			Update_Caterpillar();
			RotateElements_Z(m_clShield.m_dMeasured_Rotation_Degree, m_clShield.m_cl_Caterpillar_WorldBasePoint, m_vdEnts_Caterpillar);
			

			DrawEquipmentReferencePoint();

			if (m_bShowBasePointPosition) DrawBasePointPosition();

			// Absolutes Setzen der Blickrichtung
			SetView(dRichtung, eAktView);

			// ClearEraseItems runs on every call. The garbage collector runs only when the counter
			// reaches a multiple of ten times m_nLimit_ClearDocument, after which the counter
			// restarts. For example, a limit of 5 means every 50th call.
			m_nCount_ClearDocument++;
			m_vdDocument.ClearEraseItems();
			if (m_nCount_ClearDocument % (m_nLimit_ClearDocument * 10) == 0)
			{
				m_vdDocument.GarbageCollector();
				m_vdDocument.GarbageCollector();
				m_nCount_ClearDocument = 0;
			}
			m_vdDocument.Redraw(true);
		}

		//##############################################################
		public override void DeleteMe()
		{
			// Erases both inserted collections, deletes the body and shield blocks by name, and
			// removes the reference point and base point markers.
			if (m_vdEnts_Caterpillar != null)
			{
				m_vdEnts_Caterpillar.EraseAll();
				m_vdEnts_Caterpillar.RemoveAll();
			}
			if (m_vdEnts_Shield != null)
			{
				m_vdEnts_Shield.EraseAll();
				m_vdEnts_Shield.RemoveAll();
			}
			Delete_BlockEntity(m_csBlockCaterpillar);
			Delete_BlockEntity(m_csBlockShield);
			DeleteEquipmentReferencePoint();
			DeleteBasePointPosition();
			if (m_vdDocument != null)
				m_vdDocument.ClearEraseItems();
		}


		//##############################################################
		//##############################################################
		//##############################################################
		//##############################################################
		//##############################################################
		public override void SetVisibilityOfDgmCutSpur(eView eNewView, vdViewport clViewPort)
		{
			// Applies only when several views are on and a viewport is given. Each viewport gets
			// its own visibility for the cut layers through UpdateFrozenLayerList.
			if (!m_clViewStatus.MultiViewIsOn || clViewPort == null)
				return;

			// The cut shows only with the terrain model on and a Crosswise, Lengthwise or Start_3D
			// view. The offset cut also needs a nonzero vertical distance.
			bool bDGM_on =
				m_bDGM_On
				&& (
					eNewView == eView.Crosswise
					|| eNewView == eView.Lengthwise
					|| eNewView == eView.Start_3D
					);
			bool bDGM_Offset_on = bDGM_on && (m_clOffsetParameter.m_dVertDist != 0.0);
			// Lengthwise uses the LW layers; every other view, including Start_3D, uses the CW
			// layers.
			string csLayerOfCutDgm1 = (eNewView == eView.Lengthwise) ? m_csLayerOfCut_LW_DGM1 : m_csLayerOfCut_CW_DGM1;
			string csLayerOfCutDgm1Offset = (eNewView == eView.Lengthwise) ? m_csLayerOfCutOffset_LW_DGM1 : m_csLayerOfCutOffset_CW_DGM1;

			m_clViewStatus.UpdateFrozenLayerList(clViewPort, csLayerOfCutDgm1, bDGM_on);
			m_clViewStatus.UpdateFrozenLayerList(clViewPort, csLayerOfCutDgm1Offset, bDGM_Offset_on);
		}

		//##############################################################
		public override void SetVisibilityOfDgmCutSpur(eView eNewView)
		{
			// In multi-view mode each view status item is matched to its viewport through
			// m_nViewPortID in the split layout and handled by the overload above. Otherwise the
			// cut polylines of the single view are shown or hidden directly.
			if (m_clViewStatus.MultiViewIsOn)
			{
				SetVisibilityOfDgmCutSpurOn();

				vdLayoutSplit theSplitLayout = m_clViewStatus.GetMultiViewLayout(m_vdDocument);

				for (int i = 0; i < m_clViewStatus.CountViews; i++)
				{
					CL_ViewStatusItem VS = m_clViewStatus.m_liViewStatus[i];
					vdViewport vp = (vdViewport)theSplitLayout.Entities[VS.m_nViewPortID];

					SetVisibilityOfDgmCutSpur(VS.m_eAktView, vp);
				}
			}
			else
			{

				bool bDGM_on =
					m_bDGM_On
					&& (
						eNewView == eView.Crosswise
						|| eNewView == eView.Lengthwise
						|| eNewView == eView.Start_3D
						);
				bool bDGM_Offset_on = bDGM_on && (m_clOffsetParameter.m_dVertDist != 0.0);
				// Only the cut set for the current direction can be visible; the other direction's
				// polylines are always hidden.
				if (eNewView == eView.Lengthwise)
				{
					CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1_LW, bDGM_on);
					CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1WithOffset_LW, bDGM_Offset_on);

					CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1_CW, false);
					CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1WithOffset_CW, false);
				}
				else
				{
					CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1_CW, bDGM_on);
					CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1WithOffset_CW, bDGM_Offset_on);

					CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1_LW, false);
					CL_SelectedFigure.SetVisibilityOfFigure(m_vdDocument, m_vdHDL_PolyCutDgm1WithOffset_LW, false);
				}
			}
		}
		//##############################################################
		public override void SetVisibilityOfSelectedFigure(eView eNewView)
		{
			// Base visibility is applied first, and the terrain cut visibility is applied after
			// it.
			base.SetVisibilityOfSelectedFigure(eNewView);

			SetVisibilityOfDgmCutSpur(eNewView);
		}



		//##############################################################
		// Rotiert den Blick
		public override void SetView(double dParRotation, eView eAktView)
		{
			gPoint pt1 = new gPoint();
			gPoint pt2 = new gPoint();
			gPoint pt3 = new gPoint();
			double dAngleRad = 0.0;

			// The orientation line of the selected figures is kept only in the Crosswise and
			// Lengthwise views.
			if ((eAktView != eView.Crosswise) && (eAktView != eView.Lengthwise))
				m_liSelectedFigures.DeleteOrientationLine();


			if (m_vdDocument.RenderMode != m_eRenderMode)
				m_vdDocument.RenderMode = m_eRenderMode;


			// Start_3D leaves the camera as it is.
			if (eAktView == eView.Start_3D)
			{
			}
			else if (eAktView == eView.Top)
			{
				ClipViewOff(-1);

				// Recenters on the reference point only when it leaves an inner box. Example:
				// ViewSize 100 gives a half size of 50; with a 1600x900 display and
				// m_dRangeAutoZoom 0.8, the Y limit is 40 and the X limit is 50 × 1.78 − 10 ≈
				// 78.9.
				if (m_bAutoZoomCenter)
				{
					double dViewCenterDeltaX = Math.Abs(m_vdDocument.ActiveLayOut.ViewCenter.x - m_clShield.ActualReferencePoint.X);
					double dViewCenterDeltaY = Math.Abs(m_vdDocument.ActiveLayOut.ViewCenter.y - m_clShield.ActualReferencePoint.Y);
					double dVs = m_vdDocument.ActiveLayOut.ViewSize * 0.5;
					double dMaxViewCenterDeltaY = dVs;
					double dMaxViewCenterDeltaX = dVs;
					if (m_vdDocument.ActiveLayOut.DisplayWidth > m_vdDocument.ActiveLayOut.DisplayHeight)
					{
						dMaxViewCenterDeltaY *= m_dRangeAutoZoom;
						dMaxViewCenterDeltaX *= (double)m_vdDocument.ActiveLayOut.DisplayWidth / (double)m_vdDocument.ActiveLayOut.DisplayHeight;
						dMaxViewCenterDeltaX -= dVs - dMaxViewCenterDeltaY;
					}
					else
					{
						dMaxViewCenterDeltaX *= m_dRangeAutoZoom;
						dMaxViewCenterDeltaY *= (double)m_vdDocument.ActiveLayOut.DisplayHeight / (double)m_vdDocument.ActiveLayOut.DisplayWidth;
						dMaxViewCenterDeltaY -= dVs - dMaxViewCenterDeltaX;
					}

					if ((dViewCenterDeltaX > dMaxViewCenterDeltaX) || (dViewCenterDeltaY > dMaxViewCenterDeltaY))
					{
						gPoint ptCenter = new gPoint(m_clShield.ActualReferencePoint.X, m_clShield.ActualReferencePoint.Y, m_vdDocument.ActiveLayOut.ViewCenter.z);
						m_vdDocument.ActiveLayOut.ViewCenter = ptCenter;
					}
				}

				m_vdDocument.ActiveLayOut.World2ViewMatrix.Offset.SetValue(0, 0, 0);
				m_vdDocument.Redraw(true);
			}
			else if (eAktView == eView.Top_Forward)
			{
				ClipViewOff(-1);

				// The view axes follow the rotation in degrees. The center is placed ahead of the
				// base point by half the view size, plus the internal offset, minus the user
				// offset.
				Point3D clPointAkt = new Point3D(AktBasisPkt);

				VectorDraw.Geometry.Vector DirX = new VectorDraw.Geometry.Vector(aldenor.GEO.aldenorGeo.Grad2Rad(90 - dParRotation));
				VectorDraw.Geometry.Vector DirY = new VectorDraw.Geometry.Vector(aldenor.GEO.aldenorGeo.Grad2Rad(180 - dParRotation));
				m_vdDocument.ActiveLayOut.World2ViewMatrix.Xdir = DirX;
				m_vdDocument.ActiveLayOut.World2ViewMatrix.Ydir = DirY;

				gPoint ViewCenter = m_vdDocument.ViewCenter;
				double dViewSize = m_vdDocument.ViewSize;
				// The direction is converted from degrees to Gon for AddOffset2D_RiWklGon; a
				// rotation of 30 gives (90 − 30) / 180 × 200 ≈ 66.67.
				clPointAkt.AddOffset2D_RiWklGon((90 - dParRotation) / 180.0 * 200.0, dViewSize * 0.5 + m_dInternalTopForwardOffsetY - m_dTopForwardOffsetY);

				gPoint ViewCenter2 = new gPoint(clPointAkt.X, clPointAkt.Y, clPointAkt.Z);

				gPoint ViewCenter3 =  m_vdDocument.ActiveLayOut.World2ViewMatrix.Transform(ViewCenter2);

				
				if (m_bAutoZoomCenter)
				{

					gPoint pktRefPoin = new gPoint(m_clShield.ActualReferencePoint.X, m_clShield.ActualReferencePoint.Y, m_clShield.ActualReferencePoint.Z);
					gPoint pktRefPoin2 = m_vdDocument.ActiveLayOut.World2ViewMatrix.Transform(pktRefPoin);
					// dViewSize is reused here for the view-space Y distance between the planned
					// center and the reference point.
					dViewSize = ViewCenter3.y - pktRefPoin2.y;

					double dVs = m_vdDocument.ActiveLayOut.ViewSize * 0.5;
					double dMaxViewCenterDeltaY = dVs;
					double dMaxViewCenterDeltaX = dVs;

					if (m_vdDocument.ActiveLayOut.DisplayWidth > m_vdDocument.ActiveLayOut.DisplayHeight)
					{
						dMaxViewCenterDeltaY *= m_dRangeAutoZoom;
						dMaxViewCenterDeltaX *= (double)m_vdDocument.ActiveLayOut.DisplayWidth / (double)m_vdDocument.ActiveLayOut.DisplayHeight;
						dMaxViewCenterDeltaX -= dVs - dMaxViewCenterDeltaY;
					}
					else
					{
						dMaxViewCenterDeltaX *= m_dRangeAutoZoom;
						dMaxViewCenterDeltaY *= (double)m_vdDocument.ActiveLayOut.DisplayHeight / (double)m_vdDocument.ActiveLayOut.DisplayWidth;
						dMaxViewCenterDeltaY -= dVs - dMaxViewCenterDeltaX;
					}

					// If that distance exceeds the Y limit, the internal offset moves 2 toward the
					// reference point and the center is recomputed. Only one step is taken per
					// call, so the view catches up over several draws.
					if (Math.Abs(dViewSize) > dMaxViewCenterDeltaY)
					{
						m_dInternalTopForwardOffsetY -= 2 * Math.Sign(dViewSize);

						clPointAkt.Set(AktBasisPkt);
						dViewSize = m_vdDocument.ViewSize;
						clPointAkt.AddOffset2D_RiWklGon((90 - dParRotation) / 180.0 * 200.0, dViewSize * 0.5 + m_dInternalTopForwardOffsetY - m_dTopForwardOffsetY);

						ViewCenter2 = new gPoint(clPointAkt.X, clPointAkt.Y, clPointAkt.Z);
						ViewCenter3 = m_vdDocument.ActiveLayOut.World2ViewMatrix.Transform(ViewCenter2);
					}
				}


				m_vdDocument.ViewCenter = ViewCenter3;

				m_vdDocument.Redraw(true);
			}
			else
			{
				// The camera sits at the base point, looking along the rotation (turned by −90°
				// for Lengthwise) with Z up. SetFrom builds this from two 10-unit vectors.
				dAngleRad = aldenor.GEO.aldenorGeo.Angle2Rad(dParRotation, UnitAngles);
				if (eAktView == eView.Lengthwise)
					dAngleRad = dAngleRad - (0.5 * Math.PI);
				pt1.SetValue(AktBasisPkt.X, AktBasisPkt.Y, AktBasisPkt.Z);
				pt2.SetValue(AktBasisPkt.X + (10 * Math.Cos(dAngleRad)), AktBasisPkt.Y + (10 * Math.Sin(dAngleRad)), AktBasisPkt.Z);
				pt3.SetValue(AktBasisPkt.X, AktBasisPkt.Y, AktBasisPkt.Z + 10);
				m_vdDocument.World2ViewMatrix.SetFrom(pt1, new VectorDraw.Geometry.Vector(pt1, pt2), new VectorDraw.Geometry.Vector(pt1, pt3));


				// Clipebene aktivieren

				dAngleRad = aldenor.GEO.aldenorGeo.Angle2Rad(dParRotation, UnitAngles);
				// For Crosswise the clip direction is turned by 90° and wrapped above 2π; for
				// example, 350° becomes 80°, in radians.
				if (eAktView == eView.Crosswise)
				{
					dAngleRad += 0.5 * Math.PI;
					if (dAngleRad > 2.0 * Math.PI)
						dAngleRad -= 2.0 * Math.PI;
				}

				// Lengthwise clips around the shield. The mid point is rotated into the view frame
				// about the base point, and its X distance d gives the limits d + front distance
				// and −(d − back distance). Other views use the fixed left and right distances.
				if (eAktView == eView.Lengthwise)
				{
					Point3D clPointMov = new Point3D(m_clShield.ActualMidPoint);
					aldenorGeo.Rotate(clPointMov, AktBasisPkt, -dAngleRad);
					double dDist = clPointMov.X - AktBasisPkt.X;
					ClipView(AktBasisPkt, dAngleRad, dDist + m_dClipDistShieldFront, -(dDist - m_dClipDistShieldBack), -1);
				}
				else
					ClipView(AktBasisPkt, dAngleRad, m_dClipDistLeft, m_dClipDistRight, -1);

				m_vdDocument.Redraw(true);
			}
		}


		//==============================================================
		public override eView ChangeToView(eView _eNewView, int nCurrentViewPortID, double dRotation, CL_VdView clOldView, bool bDGM_On)
		{
			// Passes AktBasisPkt to the base overload. Entering Top_Forward resets the internal
			// offset that SetView adjusts, and the cut is redrawn for the new view.
			eView eNewView = base.ChangeToView(_eNewView, nCurrentViewPortID, AktBasisPkt, dRotation, clOldView, bDGM_On);
			if (_eNewView == eView.Top_Forward)
				m_dInternalTopForwardOffsetY = 0.0;
			DrawSchnitt(dRotation, _eNewView);
			return eNewView;
		}


		//==============================================================
		public override void ZoomCenter3D(eView eNewView)
		{
			// Only Start_3D zooms, centered on the base point.
			if ((eNewView != eView.Start_3D))
				return;
			ZoomCenter3D(eNewView, AktBasisPkt);
		}





		//==============================================================
		public bool SerializeXML(string strFileName)
		{
			// Writes all members not marked XmlIgnore. Returns false for an empty name or on any
			// error; errors are logged together with the inner exception message.
			System.IO.TextWriter writer = null;
			bool bRet = false;

			if (string.IsNullOrEmpty(strFileName))
				return bRet;
			try
			{
				// StreamWriter overwrites an existing file, and the finally block closes it even
				// when serialization fails.
				writer = new System.IO.StreamWriter(strFileName);
				System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(talreLia.Cl_Caterpillar));
				ser.Serialize(writer, this);
				bRet = true;
			}
			catch (Exception ex)
			{
				string strMessage = ex.Message;
				if (ex.InnerException != null)
				{
					strMessage += "\n" + ex.InnerException.Message;
				}
				Logger.writeToLogFile("Exception in Cl_Caterpillar.SerializeXML : " + strMessage);
			}
			finally
			{
				if (writer != null)
					writer.Close();
			}
			return bRet;
		}

		//==============================================================
		public static talreLia.Cl_Caterpillar DeserializeXML(string strFileName)
		{
			// Returns null for an empty name, a file that cannot be opened, or content that does
			// not deserialize. A loaded object keeps its constructor defaults for every member not
			// in the XML.
			talreLia.Cl_Caterpillar mych = null;

			if (string.IsNullOrEmpty(strFileName))
			{
				mych = null;
				return mych;
			}
			try
			{
				System.Xml.Serialization.XmlSerializer ser2 = new System.Xml.Serialization.XmlSerializer(typeof(talreLia.Cl_Caterpillar));
				// A failure to open the file reaches the outer catch. Parse errors reach the inner
				// catch, which traces them, logs each nested message and closes the stream.
				System.IO.FileStream fs = new System.IO.FileStream(strFileName, System.IO.FileMode.Open);
				try
				{
					mych = (talreLia.Cl_Caterpillar)ser2.Deserialize(fs);
					fs.Close();
					return mych;
				}
				catch (Exception exInner)
				{
					Cl_Trace.Trace("Inner Exception in Cl_Caterpillar-Deserialisierung \r\n" + exInner.Message);
					for (Exception e = exInner.InnerException; e != null; e = e.InnerException)
					{
						Logger.writeToLogFile(e.Message);
					}
					if (fs != null)
						fs.Close();
					mych = null;
					return mych;
				}
			}
			catch (Exception ex)
			{
				Logger.writeToLogFile("Outer Exception in Cl_Caterpillar-Deserialisierung \r\n" + ex.Message);
				for (Exception e = ex.InnerException; e != null; e = e.InnerException)
				{
					Logger.writeToLogFile(e.Message);
				}
				mych = null;
				return mych;
			}
		}


	}
}
