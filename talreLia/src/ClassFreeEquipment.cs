/*
 * Positions and draws an equipment block that hangs below a quick hitch and an optional tilt
 * rotator at the end of a boom. The seven-argument SetPosition stores the measured angles in
 * degrees and radians, then calls the three-argument SetPosition. That overload builds the chain
 * of points from the boom's Position2 through the quick hitch and tilt rotator to Position1 to
 * Position4, and rotates them for tilt rotation, tilt, projection and upper-carriage tilt. Update
 * stores colour, transparency and view, deletes the previous drawing items and calls Insert, which
 * places the quick hitch, tilt rotator, tilt item and the scaled equipment block into the
 * VectorDraw document. The ...Last fields carry the most recent valid tilt result between calls,
 * for when the tilt formula yields NaN.
 */
using System;

namespace talreLia
{
	/// <summary>
	/// Das freie Equipment zeichnen
	/// =============================
	/// - Parameter wie Länge,Breite, Höhe, ect. von der Anlage zugewiesen
	///		
	/// - Geom. Grafik einfügen
	///   
	/// 
	/// </summary>
	public class Cl_FreeEquipment : talreLia.Cl_EquipmentBase_QuickHitch_TiltRotator 
	{



		#region "--- VARIABLEN   ---------------------------------------------------------------------------------"
		//Eingabewerte
		internal double m_dStielMeasured_X_Degree;	    //NeigungsWinkel vom Stiel (Profil)
		internal double m_dStielMeasured_X_Rad;			//NeigungsWinkel vom Stiel (Projektion)

		/// <summary>
		/// Last non-NaN tilt result in radians; SetPosition falls back to it when the normalised
		/// tilt formula produces NaN, and it is 0 until a valid value has been stored.
		/// </summary>
		internal double m_dNeigung_Y_NormNull_RadLast;

		//---- Instances 
		internal Cl_FreeEquipmentDimensions m_clDimensions = null;      //Maße des Equipments


		//---- BlockName
		internal string m_csBlockEquipment = string.Empty;
		/// <summary>
		/// Block name passed both to the quick hitch insert and to iInsert_TiltItem.
		/// </summary>
		internal string m_csBlockEquipmentWechsler = string.Empty;
		/// <summary>
		/// Outline block, inserted only when multi-view and the lengthwise view are both on.
		/// </summary>
		internal string m_csBlockEquipmentRect = string.Empty;


		//---- LayerName
		internal string m_csLayerEquipment = "OBMENO_Pilot_2";
		/// <summary>
		/// Layer of the tilt item inserted by iInsert_TiltItem.
		/// </summary>
		internal string m_csLayerEquipment2 = "OBMENO_Pilot_2A";
		/// <summary>
		/// Layer of the outline block inserted next to the equipment in multi-view.
		/// </summary>
		internal string m_csLayerEquipment3 = "OBMENO_Pilot_2B";



		#endregion



		#region "--- INITIALISATION -------------------------------------------------------------------------------"
			#region "--- CONSTRUCTER ---------------------------------------------------------------------------------"

				/// <summary>
				/// Creates a new <see cref="Cl_FreeEquipment"/> instance.
				/// </summary>
				public Cl_FreeEquipment()
				{
					//--- Winkel initialisieren
					this.m_dStielMeasured_X_Degree   = 0.0;
					this.m_dStielMeasured_X_Rad      = 0.0;
					// Zeroing the inherited rotation fields gives SetPosition a defined starting
					// state.
					this.m_dNormalizedRotationPos1_Rad    = 0.0;
					this.m_dNormalizedRotationPos1_Degree = 0.0;
					this.m_dRotationNeigungLast_Degree = 0.0;


					// Dimensions are created at once because the flag properties and both
					// SetPosition overloads read through them.
					this.m_clDimensions = new Cl_FreeEquipmentDimensions();
				}


			#endregion

		#endregion

		#region "--- PROPERTIES ---------------------------------------------------------------------------------------"

			/// <summary>
			/// Gets or sets the dimensions.
			/// </summary>
			/// <value>The dimensions.</value>
			public Cl_FreeEquipmentDimensions Dimensions
			{
				// A replaced value takes effect on the next SetPosition or Update; with null,
				// IsTilting and the other flags throw.
				get { return this.m_clDimensions; }
				set { this.m_clDimensions = value; }
			}

			/// <summary>
			/// The three flags are read from Dimensions, not from fields of this class.
			/// </summary>
			public override Boolean IsTilting
			{
				get { return Dimensions.IsTilting; }
			}

			public override Boolean WithQuickHitch
			{
				get { return Dimensions.WithQuickHitch; }
			}

			public override Boolean WithTiltrotator
			{
				get { return Dimensions.WithTiltrotator; }
			}

			/// <summary>
			/// Returns the raw measured equipment angle in radians, without the inclination shift
			/// applied to the degree field; XmlIgnore keeps it out of XML serialisation.
			/// </summary>
			[System.Xml.Serialization.XmlIgnore]
			public double EquipmentMeasuredAngleRad
			{
				get { return m_dEquipmentMeasured_X_Rad; }
			}

			/// <summary>
			/// Tilt rotation in radians as last passed to the seven-argument SetPosition, also
			/// excluded from XML serialisation.
			/// </summary>
			[System.Xml.Serialization.XmlIgnore]
			public double TiltRotationRad
			{
				get { return m_dTiltRotation_Rad; }
			}
		#endregion



		#region "--- METHODS ------------------------------------------------------------------------------------------"


			/// <summary>
			/// Simulations the tilt angle.
			/// </summary>
			/// <param name="dOberwagenNeigung_Y">The d oberwagen neigung Y.</param>
			/// <param name="_dEquipmentNeigungX">The _d equipment neigung X.</param>
			/// <param name="_dEquipmentNeigungY">The _d equipment neigung Y.</param>
			/// <param name="_dRotation">The _d rotation.</param>
			/// <param name="_eUnitAngle">The _e unit angle.</param>
			/// <returns></returns>
			public double SimulationTiltAngle(double dOberwagenNeigung_Y , double _dEquipmentNeigungX, double _dEquipmentNeigungY, double _dRotation, aldenor.GEO.eAldenorUnitAngle _eUnitAngle)
			{
				double  a=0;

				// Equipment that neither tilts nor has a tilt rotator gets no tilt, so 0 is
				// returned.
				if(!this.Dimensions.IsTilting && !this.Dimensions.WithTiltrotator ) return a;
				// Exactly 90 is replaced by 89.9 before conversion, which keeps the cosine below
				// from being zero; the test compares the raw value in the caller's unit.
				double f = aldenor.GEO.aldenorGeo.Angle2Rad(_dEquipmentNeigungX == 90 ? 89.9 : _dEquipmentNeigungX, _eUnitAngle);
				
				double rHoch = aldenor.GEO.aldenorGeo.Angle2Rad(_dEquipmentNeigungY, _eUnitAngle);

				double cos_b = Math.Cos(f);
				double sin_b = Math.Sin(rHoch);

				// The result is asin(sin(Y) * cos(X)): for X = 60 and Y = 30 degrees, 0.5 * 0.5 =
				// 0.25 and asin gives about 14.48 degrees. The product stays within -1 to 1, so
				// Asin cannot return NaN here.
				a = sin_b * cos_b;

				a = Math.Asin(a);
				// Converted back to the caller's unit.
				a = aldenor.GEO.aldenorGeo.Rad2Angle(a, _eUnitAngle);

				return a;
			}


			/// <summary>
			/// Sets the position.
			/// </summary>
			/// <param name="clStiel">The CL stiel.</param>
			/// <param name="dOberwagenNeigung_Y">The d oberwagen neigung Y.</param>
			/// <param name="_eUnitAngle">The e unit angle.</param>
			internal  void SetPosition(Cl_Boom clStiel, double dOberwagenNeigung_Y, aldenor.GEO.eAldenorUnitAngle _eUnitAngle)
			{
				double a = 0;
				double a_alt = 0;
				double r = 0;

				// The angle math in this method is in degrees regardless of _eUnitAngle, which is
				// used only for the upper-carriage tilt at the end.
				aldenor.GEO.eAldenorUnitAngle eUnitAngle = aldenor.GEO.eAldenorUnitAngle.Degree;

				// Any exception is swallowed, leaving the points as far as they had been updated.
				try
				{
					//Winkel gmessen am Stiel-Profil normalisieren auf den Horizont ( Nullniveau)
					a = 90.0 - clStiel.WinkelCalibration2.NormalizedAngleDegree(m_dEquipmentMeasured_X_Degree, dOberwagenNeigung_Y, eUnitAngle);
					a_alt = a;
					//Y-Achse liefert immer den exakten Wert vom Hardware-Kalibrierten Neigungswinkel
					//In der Projektion kommt es durch den 3D-->2D Transformation zur Verzerrung und muss normalisiert werden

					r = aldenor.GEO.aldenorGeo.Angle2Rad(a_alt, eUnitAngle);

					// The normalised rotation is pi minus a in radians, so a = 60 gives 120
					// degrees; it equals x computed further down.
					m_dNormalizedRotationPos1_Rad =  Math.PI - r;
					m_dNormalizedRotationPos1_Degree = aldenor.GEO.aldenorGeo.Rad2Angle(m_dNormalizedRotationPos1_Rad, eUnitAngle);

				

					//-----------------------------------------------------------------------------------------------------
					//-- QuickHitch 
					//-----------------------------------------------------------------------------------------------------
					this.m_clQuickHitch.m_clPoint_G.Set(clStiel.m_clPosition2);
					// Quick hitch point G sits on the boom's Position2 and GS is G shifted by the
					// hitch offset; both tilt rotator points start from GS and add their own
					// offsets.
					this.m_clQuickHitch.m_clPoint_GS.Set(clStiel.m_clPosition2);
					this.m_clQuickHitch.m_clPoint_GS.Add(this.m_clQuickHitch.m_clDimensions.m_clOffset_G_GS);

					//------------------------------------------------------------------
					//-- TiltRotator
					//------------------------------------------------------------------
					//*** Basispunkt
					this.m_clTiltRotator.m_clPoint_GS.Set(this.m_clQuickHitch.m_clPoint_GS);

					//*** GRP
					this.m_clTiltRotator.m_clPoint_GRP.Set(this.m_clQuickHitch.m_clPoint_GS);
					this.m_clTiltRotator.m_clPoint_GTR.Set(this.m_clQuickHitch.m_clPoint_GS);
					this.m_clTiltRotator.m_clPoint_GRP.Add(this.m_clTiltRotator.m_clDimensions.m_clOffset_GS_GRP);

					//*** GTR
					this.m_clTiltRotator.m_clPoint_GTR.Add(this.m_clTiltRotator.m_clDimensions.m_clOffset_GS_GTR);
					//---------------------------------------------------------------------------
					//Nullpunkt-Positionen der EquipmentKomponenten
					//---------------------------------------------------------------------------
					//*** G
					this.m_clQuickHitch.m_clPoint_G_0.Set(0, 0, 0);
					//*** GS
					this.m_clQuickHitch.m_clPoint_GS_0.Set(this.m_clQuickHitch.m_clDimensions.m_clOffset_G_GS);
					//*** Basispunkt
					this.m_clTiltRotator.m_clPoint_GS_0.Set(this.m_clQuickHitch.m_clPoint_GS_0);
					//*** US
					this.m_clTiltRotator.m_clPoint_GRP_0.Set(this.m_clTiltRotator.m_clPoint_GS_0);
					// The _0 points repeat the same chain from the origin instead of the boom,
					// giving positions relative to G.
					this.m_clTiltRotator.m_clPoint_GTR_0.Set(this.m_clTiltRotator.m_clPoint_GS_0);
					this.m_clTiltRotator.m_clPoint_GRP_0.Add(this.m_clTiltRotator.m_clDimensions.m_clOffset_GS_GRP);
					this.m_clTiltRotator.m_clPoint_GTR_0.Add(this.m_clTiltRotator.m_clDimensions.m_clOffset_GS_GTR);


					//----------------------------------------------------
					//-- Position Equipment
					//----------------------------------------------------
					//*** Position 1
					this.m_clPosition1.Set(this.m_clTiltRotator.m_clPoint_GTR);
					// Position1 is the GTR point; only the absolute copy gets the drawing offset
					// in X, Position1_0 does not.
					this.m_clPosition1_0.Set(this.m_clTiltRotator.m_clPoint_GTR_0);
                    this.m_clPosition1.X += this.m_clDimensions.m_clDrawingOffset.X;

					// Position2 is the GRP point with a tilt rotator, else Position1 lowered by
					// Distance_GG2 for tilting equipment, else Position1 itself; the tilt rotator
					// branch wins when both flags are set.
					if (this.m_clDimensions.m_bWithTiltrotator == true)
					{
						//*** Position 2
						this.m_clPosition2.Set(this.m_clTiltRotator.m_clPoint_GRP);
						this.m_clPosition2_0.Set(this.m_clTiltRotator.m_clPoint_GRP_0);
                        this.m_clPosition2.X += this.m_clDimensions.m_clDrawingOffset.X;
                        // Unlike Position1_0, both copies of Position2 get the drawing offset
                        // here.
                        this.m_clPosition2_0.X += this.m_clDimensions.m_clDrawingOffset.X;
					}
					else 
					if (this.m_clDimensions.m_bIsTilting == true)
					{
						//*** Position 2
						//-- ohne Anschlagpunkt
						this.m_clPosition2.Set(this.m_clPosition1);
						this.m_clPosition2.Z = this.m_clPosition2.Z - this.Dimensions.Distance_GG2;

						this.m_clPosition2_0.Set(this.m_clPosition1_0);
						this.m_clPosition2_0.Z = this.m_clPosition2_0.Z - this.Dimensions.Distance_GG2;
					}
					else
					{
						this.m_clPosition2.Set(this.m_clPosition1);
					}

				
					//*** Position 3
					this.m_clPosition3.Set(this.m_clPosition1);

					//*** Position 4
					this.m_clPosition4.Set(this.m_clPosition1);


					//*** Versatz Tiltcalibration (Grafisch sonst ganz unten)
					if (this.m_clDimensions.m_bIsTilting == true)
					{
						// Tilting equipment hangs Distance_GG2 lower, so both lower corners start
						// from the lowered point.
						this.m_clPosition3.Z = this.m_clPosition3.Z - this.Dimensions.Distance_GG2;
						this.m_clPosition4.Z = this.m_clPosition4.Z - this.Dimensions.Distance_GG2;
					}

					//Position 3
					this.m_clPosition3.X += this.m_eEquipmentType == eEquipmentType.Cube ? 0.0 : this.m_clDimensions.m_dLength * .5;

					// Positions 3 and 4 are the lower corners on either side: half the length
					// ahead in X (none for Cube), half the width to each side in Y, full height
					// down in Z. Length 2, width 1, height 0.8 from the origin give (1, -0.5,
					// -0.8) and (1, 0.5, -0.8).
					this.m_clPosition3.Y  -= (this.m_clDimensions.m_dWidth * .5) ;
                    this.m_clPosition3.Z -= this.m_clDimensions.m_dHight;
                   


					//Position 4
                    this.m_clPosition4.X += this.m_eEquipmentType == eEquipmentType.Cube ? 0.0 : this.m_clDimensions.m_dLength * .5;

					// Mirror of Position3 on the other side in Y.
					this.m_clPosition4.Y  += (this.m_clDimensions.m_dWidth * .5) ;
					this.m_clPosition4.Z -= this.m_clDimensions.m_dHight;



					// x is 180 minus a in radians, used for the Y-axis rotation and the tilt
					// normalisation below; a = 60 gives x = 120 degrees.
					double d = a - 180.0;
					double x = aldenor.GEO.aldenorGeo.Angle2Rad(-d, eUnitAngle);

					//---------------------------------------------------------------------------
					//-Zeichnungsposition der EquipmentGrafiken berechnen
					//---------------------------------------------------------------------------
					if (this.m_clDimensions.m_bWithTiltrotator == true || this.m_clDimensions.m_bIsTilting == true)
					{
						// The nested catch blocks keep a failure in the tilt rotation from
						// skipping the tilt step, and a failure in either from skipping the Y-axis
						// rotations after this block.
						try
						{
							//**** Position 3 und 4
							//--------------------------------
							//-- EquipmentNeigung
							//--------------------------------
							try 
							{
								if (this.m_clDimensions.m_bWithTiltrotator == true)
								{
									// A tilt rotation of exactly zero skips turning positions 3
									// and 4 about the Z axis around Position2.
									if (this.m_dTiltRotation_Rad != 0.0)
									{
										try
										{
											this.m_clPosition3.Rotation_Z_Axis(this.m_clPosition2,this.m_dTiltRotation_Rad);
											this.m_clPosition4.Rotation_Z_Axis(this.m_clPosition2, this.m_dTiltRotation_Rad);
										}
										catch 
										{
											
										}
										
									}
								}
								
							}
							catch
							{ }



							//**** Position 3 und 4
							//--------------------------------
							//-- EquipmentNeigung
							//--------------------------------
							try 
							{
								double g = 0;
								// The measured Y angle is passed through the tilt calibration,
								// here in radians.
								g = this.m_clTiltCalibration.NormalizedAngleRad(this.m_dEquipmentMeasured_Y_Rad, aldenor.GEO.eAldenorUnitAngle.Rad);
								//Winkel auf den Quickhitch normalisieren

								if (this.m_bTiltNormalizeNull == true)
									this.m_dNeigung_Y_NormNull_Rad = Math.Asin(Math.Sin(g) / Math.Sin(Math.PI / 2 - x)) ;
								else
									this.m_dNeigung_Y_NormNull_Rad = g;


								// With normalisation on, the tilt is asin(sin g / cos x), as
								// sin(pi/2 - x) equals cos x: g = 10 and x = 60 degrees give
								// 0.1736 / 0.5 = 0.347, about 20.3 degrees. When the ratio leaves
								// -1 to 1, for instance with x near 90 degrees, Asin returns NaN
								// and the last valid tilt and rotation are restored; otherwise the
								// current values become the new fallback.
								if(double.IsNaN(this.m_dNeigung_Y_NormNull_Rad))
								{
									this.m_dNeigung_Y_NormNull_Rad = this.m_dNeigung_Y_NormNull_RadLast;
									this.m_dNormalizedRotationPos1_Rad = this.m_dNormalizedRotationPos1_RadLast;
									this.m_dNormalizedRotationPos1_Degree = this.m_dNormalizedRotationPos1_DegreeLast;
								}
								else
								{
									this.m_dNeigung_Y_NormNull_RadLast = this.m_dNeigung_Y_NormNull_Rad;
									this.m_dNormalizedRotationPos1_RadLast = this.m_dNormalizedRotationPos1_Rad ;
									this.m_dNormalizedRotationPos1_DegreeLast = this.m_dNormalizedRotationPos1_Degree;
								}


								// The degree copy uses the method's fixed degree unit.
								this.m_dNeigung_Y_NormNull_Degree = aldenor.GEO.aldenorGeo.Rad2Angle(this.m_dNeigung_Y_NormNull_Rad, eUnitAngle);

								// Positions 3 and 4 are turned about the X axis around Position2
								// by the resulting tilt.
								this.m_clPosition3.Rotation_X_Axis(this.m_clPosition2, this.m_dNeigung_Y_NormNull_Rad);
								this.m_clPosition4.Rotation_X_Axis(this.m_clPosition2, this.m_dNeigung_Y_NormNull_Rad);
							}
							catch
							{}
						}
						catch
						{}
					}		
				
					//------------------------------------------------
					//-Quickhitch u. Tiltrotator - NormPosition (Kompensation der Projektion)
					this.m_clQuickHitch.m_clPoint_GS.Rotation_Y_Axis(this.m_clQuickHitch.m_clPoint_G, x);
					// Like the quick hitch GS above, the tilt rotator points and positions 3 and 4
					// are turned about the Y axis around G by x; positions 1 and 2 and the _0
					// points stay unturned.
					this.m_clTiltRotator.m_clPoint_GS.Rotation_Y_Axis(this.m_clQuickHitch.m_clPoint_G, x);
					this.m_clTiltRotator.m_clPoint_GRP.Rotation_Y_Axis(this.m_clQuickHitch.m_clPoint_G, x);
					this.m_clTiltRotator.m_clPoint_GTR.Rotation_Y_Axis(this.m_clQuickHitch.m_clPoint_G, x);

					//-Position 3 und 4
					this.m_clPosition3.Rotation_Y_Axis(this.m_clQuickHitch.m_clPoint_G, x);
					this.m_clPosition4.Rotation_Y_Axis(this.m_clQuickHitch.m_clPoint_G, x);

					

					//------------------------------------------------
					//-Quickhitch u. Tiltrotator - OberwagenNeigung
					if (dOberwagenNeigung_Y != 0)
					{
						//Neigungswinkel für alle Winkeleingaben Radiant vorgesehen
						x = aldenor.GEO.aldenorGeo.Angle2Rad(dOberwagenNeigung_Y, _eUnitAngle); 

						// x is reused here for the upper-carriage tilt, converted from the
						// caller's _eUnitAngle rather than degrees, and the same points are turned
						// about the X axis around G; a tilt of zero skips this step.
						this.m_clQuickHitch.m_clPoint_GS.Rotation_X_Axis(this.m_clQuickHitch.m_clPoint_G, x);						
						this.m_clTiltRotator.m_clPoint_GS.Rotation_X_Axis(this.m_clQuickHitch.m_clPoint_G, x);
						this.m_clTiltRotator.m_clPoint_GRP.Rotation_X_Axis(this.m_clQuickHitch.m_clPoint_G, x);
						this.m_clTiltRotator.m_clPoint_GTR.Rotation_X_Axis(this.m_clQuickHitch.m_clPoint_G, x);

						//-Position 3 und 4
						this.m_clPosition3.Rotation_X_Axis(this.m_clQuickHitch.m_clPoint_G, x);
						this.m_clPosition4.Rotation_X_Axis(this.m_clQuickHitch.m_clPoint_G, x);




					}
				}
				catch 
				{ 
				}


			}

			/// <summary>
			/// Sets the position.
			/// </summary>
			/// <param name="clStiel">The CL stiel.</param>
			/// <param name="_dStielNeigungX">The _d stiel neigung X.</param>
			/// <param name="dOberwagenNeigung_Y">The d oberwagen neigung Y.</param>
			/// <param name="_dEquipmentNeigungX">The _d equipment neigung X.</param>
			/// <param name="_dEquipmentNeigungY">The _d equipment neigung Y.</param>
			/// <param name="_dTiltRotation">The _d tilt rotation.</param>
			/// <param name="_eUnitAngle">The _e unit angle.</param>
			internal void SetPosition(Cl_Boom clStiel, double _dStielNeigungX, double dOberwagenNeigung_Y, double _dEquipmentNeigungX, double _dEquipmentNeigungY, double _dTiltRotation, aldenor.GEO.eAldenorUnitAngle _eUnitAngle)
			{
				try 
				{
					// The raw inputs are stored and converted to radians before the three-argument
					// SetPosition, which reads these fields, is run.
					this.m_dStielMeasured_X_Degree = _dStielNeigungX;
					// For degree input the equipment angle is shifted by 90 minus
					// InclinationOffset: input 100 with offset 5 gives 15. The radian field below
					// keeps the unshifted input.
					this.m_dEquipmentMeasured_X_Degree = _dEquipmentNeigungX - (aldenor.GEO.aldenorGeo.Rad2Angle(Math.PI / 2, _eUnitAngle) - this.Dimensions.InclinationOffset);
					this.m_dEquipmentMeasured_Y_Degree = _dEquipmentNeigungY;
					this.m_dTiltRotation_Degree  = _dTiltRotation;

					this.m_dStielMeasured_X_Rad = aldenor.GEO.aldenorGeo.Angle2Rad(_dStielNeigungX, _eUnitAngle);
					this.m_dEquipmentMeasured_X_Rad = aldenor.GEO.aldenorGeo.Angle2Rad(_dEquipmentNeigungX, _eUnitAngle);
					this.m_dEquipmentMeasured_Y_Rad  = aldenor.GEO.aldenorGeo.Angle2Rad(_dEquipmentNeigungY, _eUnitAngle);
					this.m_dTiltRotation_Rad = aldenor.GEO.aldenorGeo.Angle2Rad(_dTiltRotation, _eUnitAngle);


					// For non-degree input, the degree fields are re-derived from the radian
					// values computed above; the equipment angle gets the same shift by
					// (90 - InclinationOffset) in degrees.
					if (_eUnitAngle != aldenor.GEO.eAldenorUnitAngle.Degree)
					{
						this.m_dStielMeasured_X_Degree		= aldenor.GEO.aldenorGeo.Rad2Angle(this.m_dStielMeasured_X_Rad , aldenor.GEO.eAldenorUnitAngle.Degree);
						this.m_dEquipmentMeasured_X_Degree  = aldenor.GEO.aldenorGeo.Rad2Angle(this.m_dEquipmentMeasured_X_Rad , aldenor.GEO.eAldenorUnitAngle.Degree) - (90.0 - this.Dimensions.InclinationOffset);
						this.m_dEquipmentMeasured_Y_Degree  = aldenor.GEO.aldenorGeo.Rad2Angle(this.m_dEquipmentMeasured_Y_Rad , aldenor.GEO.eAldenorUnitAngle.Degree);
						this.m_dTiltRotation_Degree			= aldenor.GEO.aldenorGeo.Rad2Angle(this.m_dTiltRotation_Rad , aldenor.GEO.eAldenorUnitAngle.Degree);
					}
					
					// Called last because the positioning reads the equipment angles stored above;
					// exceptions from either overload are swallowed.
					this.SetPosition(clStiel ,dOberwagenNeigung_Y, _eUnitAngle);
				}
				catch
				{}
			}

			/// <summary>
			/// I inserts the specified cs block equipment.
			/// </summary>
			/// <param name="csBlockEquipment">The cs block equipment.</param>
			/// <param name="csLayerEquipment">The cs layer equipment.</param>
			/// <param name="clInsertPoint">The cl insert point.</param>
			private void iInsert(string csBlockEquipment, string csLayerEquipment, aldenor.GEO.Point3D clInsertPoint)
			{
				// Inserts the block scaled by the equipment's length, width and height at the
				// given point and layer, then finds it by handle to set colour and alpha
				// transparency. Exceptions reach Insert, which logs them.
				VectorDraw.Professional.vdObjects.vdHandle vdHandle = aldenor.VDRAW.CL_aldenorVDRAW.BlockInsert_HDL(this.m_vdDocument,
																									 csBlockEquipment,
																									 clInsertPoint,
																							 this.m_clDimensions.Length,
																							 this.m_clDimensions.Width,
																							 this.m_clDimensions.Hight,
																									 0,
																									 csLayerEquipment,
																									 null);

				VectorDraw.Professional.vdFigures.vdInsert vdInsert = (VectorDraw.Professional.vdFigures.vdInsert)this.m_vdDocument.FindFromHandle(vdHandle, typeof(VectorDraw.Professional.vdFigures.vdInsert));
				vdInsert.PenColor.FromSystemColor(this.m_clEquipmentCurrentColor);
				vdInsert.PenColor.AlphaBlending = (byte)this.m_nTransparency;
				vdInsert.TransparencyMethod = VectorDraw.Professional.vdPrimaries.vdFigure.TransparencyMethodEnum.vdAlpha;
				vdInsert.Update();
				vdInsert.Invalidate();

				// The collection is created on first use and holds every equipment insert, so
				// Delete_DrawingItems can erase them together.
				if (this.m_vdEnts_Equipment1 == null)
					this.m_vdEnts_Equipment1 = new VectorDraw.Professional.vdCollections.vdEntities();

				this.m_vdEnts_Equipment1.AddItem(vdInsert);

			}


			/// <summary>
			/// Is the insert_ oberwagen tilt-item.
			/// </summary>
			/// <param name="clInsertPoint">The cl insert point.</param>
			internal void iInsert_TiltItem(aldenor.GEO.Point3D clInsertPoint)
			{
				// The tilt item is 0.30 by 0.30 and its third scale is the negated GG2 distance.
				double d = 0.30;
				try
				{
					// The handle is kept in m_vdHDL_Equipment0, which Delete_DrawingItems drops
					// together with this collection.
					this.m_vdHDL_Equipment0 = aldenor.VDRAW.CL_aldenorVDRAW.BlockInsert_HDL(this.m_vdDocument,
																							this.m_csBlockEquipmentWechsler,
																							clInsertPoint,
																					 d, d, -this.m_clDimensions.m_dDist_GG2,
																							0,
																							this.m_csLayerEquipment2,
																							null);

					VectorDraw.Professional.vdFigures.vdInsert vdInsert = (VectorDraw.Professional.vdFigures.vdInsert)this.m_vdDocument.FindFromHandle(this.m_vdHDL_Equipment0, typeof(VectorDraw.Professional.vdFigures.vdInsert));
					vdInsert.PenColor.FromSystemColor(System.Drawing.Color.Black);
					vdInsert.PenColor.AlphaBlending = (byte)this.m_nTransparency;
					vdInsert.TransparencyMethod = VectorDraw.Professional.vdPrimaries.vdFigure.TransparencyMethodEnum.vdAlpha;
					vdInsert.Update();
					vdInsert.Invalidate();


					if (this.m_vdEnts_Equipment0 == null)
						this.m_vdEnts_Equipment0 = new VectorDraw.Professional.vdCollections.vdEntities();

					this.m_vdEnts_Equipment0.AddItem(vdInsert);
				}
				catch 
				{
					// On failure the tilt item is skipped and only a log entry is written.
					obmeno.Util.Logger.writeToLogFile("Exception caught: Insert_Oberwagen Tilt-Item");
				}

			}

			/// <summary>
			/// Inserts this instance.
			/// </summary>
			private void Insert()
			{
				//***************************************
				//--Grafische Darstellung des Equipments
				//---------------------------------------
				string csBlockEquipment = this.m_csBlockEquipment;

				if (this.m_eAktView == eView.Lengthwise && !m_clViewStatus.MultiViewIsOn )
					csBlockEquipment = this.m_csBlockEquipment;

				//--Equipment
				//******************************
				if(this.Dimensions.m_bWithQuickHitch == true)
				{
					// The quick hitch is drawn with the same block name as the tilt item, on the
					// excavator layer.
					m_clQuickHitch.Insert(m_vdDocument ,m_clQuickHitch.m_clDimensions, m_csBlockEquipmentWechsler, this.m_csLayerExcavator ,this.m_nTransparency);
				}

				// The tilt item is inserted at Position1_0 for tilting equipment, with or without
				// a tilt rotator.
				if (this.Dimensions.m_bWithTiltrotator == true)
				{
					m_clTiltRotator.Insert(m_vdDocument, m_clTiltRotator.m_clDimensions, this.m_csBlockTiltRotator1, this.m_csBlockTiltRotator2, this.m_csLayerExcavator, this.m_nTransparency);
					if (this.Dimensions.IsTilting == true)
					{
						iInsert_TiltItem(this.m_clPosition1_0);
					}
				}
				else
				if (this.Dimensions.IsTilting == true)
				{
					iInsert_TiltItem(this.m_clPosition1_0);
				}

				try 
				{					
					// The equipment goes in at Position2_0 when tilting, else Position1_0, shifted
					// by the drawing offset in X; the quick hitch insert point is set to the same
					// point.
					aldenor.GEO.Point3D clInsert = new aldenor.GEO.Point3D(this.Dimensions.IsTilting ? this.m_clPosition2_0 : this.m_clPosition1_0);
					clInsert.X = clInsert.X + this.Dimensions.m_clDrawingOffset.X;

					this.m_clQuickHitch.m_clInsertPoint.Set(clInsert);
					// With both a tilt rotator and tilt, Position1, which already carries the
					// drawing offset, lowered by Distance_GG2 is used instead.
					if (this.Dimensions.m_bWithTiltrotator == true && this.Dimensions.IsTilting == true)
					{
						clInsert.Set(this.m_clPosition1);
						clInsert.Z = clInsert.Z - this.m_clDimensions.Distance_GG2;
						this.m_clQuickHitch.m_clInsertPoint.Set(this.m_clPosition1);
                        this.m_clQuickHitch.m_clInsertPoint.Z = this.m_clQuickHitch.m_clInsertPoint.Z - this.m_clDimensions.Distance_GG2;
					}

                   

					//*** Equipment
					this.iInsert(csBlockEquipment, this.m_csLayerEquipment, clInsert);


					// In multi-view with the lengthwise view on, the outline block is inserted at
					// the same point on its own layer.
					if (this.m_clViewStatus.MultiViewIsOn == true && this.m_clViewStatus.LengthwiseViewIsOn == true)
						iInsert(this.m_csBlockEquipmentRect, this.m_csLayerEquipment3, clInsert);
				}
				catch
				{
					// Failures are logged and the remaining inserts of this block are skipped.
					obmeno.Util.Logger.writeToLogFile("Exception caught: Insert_Oberwagen FreeEquipment");
				}

			}

			/// <summary>
			/// Deletes the drawing items.
			/// </summary>
			internal override void Delete_DrawingItems()
			{

				// Nothing is erased unless the equipment collection exists; the tilt item
				// collection is cleared only inside this check.
				if (this.m_vdEnts_Equipment1 != null)
				{
					this.m_vdEnts_Equipment1.Update(true);
					this.m_vdEnts_Equipment1.EraseAll();
					this.m_vdEnts_Equipment1.RemoveAll();


					// The tilt item collection is cleared when there is no tilt rotator or when it
					// holds items, and its handle is then dropped.
					if (this.m_vdEnts_Equipment0 != null && (!this.Dimensions.m_bWithTiltrotator || this.m_vdEnts_Equipment0.Count > 0))
					{
						this.m_vdEnts_Equipment0.Update(true);
						this.m_vdEnts_Equipment0.EraseAll();
						this.m_vdEnts_Equipment0.RemoveAll();
						this.m_vdHDL_Equipment0 = null;
                        
					}
					
				}

				
			}

			/// <summary>
			/// Deletes me.
			/// </summary>
			internal override void Delete_Me()
			{
				// The quick hitch and tilt rotator drawings are removed before this equipment's
				// own items.
				this.m_clQuickHitch.Delete_DrawingItems();
				this.m_clTiltRotator.Delete_DrawingItems();
				this.Delete_DrawingItems();

			}

			/// <summary>
			/// Updates the specified cl equipment current color.
			/// </summary>
			/// <param name="clEquipmentCurrentColor">Color of the cl equipment current.</param>
			/// <param name="nTransparency">The n transparency.</param>
			internal override void Update(System.Drawing.Color clEquipmentCurrentColor, int nTransparency ,eView eAktView, CL_ViewStatus clViewStatus)
			{
				// Colour, transparency and view are stored first because Insert and iInsert read
				// them.
				m_clEquipmentCurrentColor = clEquipmentCurrentColor;
				m_nTransparency = nTransparency;
				m_eAktView = eAktView;
				m_clViewStatus = clViewStatus;

				// Deleting before inserting keeps the entity collections from piling up inserts
				// across updates.
				Delete_Me();
				Insert();
			}




		#endregion


	}

	/// <summary>
	/// Only Cube is tested in this class: it drops the half-length X shift of positions 3 and 4.
	/// </summary>
	public enum eEquipmentType
	{
        Unkown         = 0,
		Bucket         = 1,
		LoadingShovel  = 2,
        Cube           = 3,
        Cylinder       = 4
	}
}
