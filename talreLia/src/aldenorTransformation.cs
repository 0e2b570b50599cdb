/*
 * Fits and applies a similarity transformation (rotation, one uniform scale, translation) between
 * paired source and target points in 2D or 3D, and also holds a set of default 3D offsets for
 * named shield, antenna and caterpillar points. Point pairs come from text files: a source-file
 * pass builds the list of aldenorPointTransform entries, then a target-file pass fills in targets
 * matched by point number. EstimateParameter fits the parameters over the points flagged for use,
 * stores the rotation matrix, translation vector and scale on the instance, derives the three
 * angles from the matrix, and can compute per-point residuals through Transform. Transform and
 * TransformR map points forward and back using those stored fields, and return ERR_NoTransData
 * while no fit or parameters are set. Cl_ShieldDimensions keeps its default geometry and derives
 * its base point from the two lower shield corners.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

using aldenor.GEO;
using aldenor.Matrix;

namespace talreLia
{
	/// <summary>
	/// Diese Klasse dient zur TrsformationsvorschriftenVerwaltung
	/// </summary>
	public class aldenorTransformation
	{
		#region Definitionen

		/// <summary>
		/// Chooses between 2D and 3D handling in Transform, TransformR and the angle derivation;
		/// every method here that sets it also sets m_nDimension to match.
		/// </summary>
		internal aldenorTransDimension m_eDimension = aldenorTransDimension.Trans_2D;
		internal List<aldenorPointTransform> m_liPoints = null;
		/// <summary>
		/// Size of the rotation matrix and translation vector, 2 or 3.
		/// </summary>
		internal Int32 m_nDimension = 2;
		internal Int32 m_nCountUnbekannte = 0;
		/// <summary>
		/// Together these define target = translation + scale · rotation · source; Transform and
		/// TransformR return ERR_NoTransData while the matrix or vector is null or the scale is
		/// zero.
		/// </summary>
		internal CL_aldenorMatrix m_RotationsMatrix = null;
		internal double[] m_TranslationsVektor = null;
		internal double m_dSaklierungsfaktor = 0.0;
		/// <summary>
		/// Angles expressed in m_eUnitAngle and filled only by RotationsWinkelFromRotationsMatrix;
		/// SetParameter_3D and SetParameter_2D leave them unchanged.
		/// </summary>
		internal double m_dRotationsWinkel_X = 0.0;
		internal double m_dRotationsWinkel_Y = 0.0;
		internal double m_dRotationsWinkel_Z = 0.0;
		/// <summary>
		/// Residual statistics filled by EstimateParameter when residuals are requested; every fit
		/// resets them to zero first.
		/// </summary>
		internal double m_dAvrgLageGenauigkeit = 0.0;
		internal double m_dMaxLageGenauigkeit = 0.0;
		internal double m_dHoehenGenauigkeit = 0.0;
		/// <summary>
		/// Unit in which the derived angles are stored; it starts as gon.
		/// </summary>
		internal eAldenorUnitAngle m_eUnitAngle = eAldenorUnitAngle.AldenorAngleGon;
		/// <summary>
		/// Set by EstimateParameter when it rejects a fit for having too few active points.
		/// </summary>
		internal aldenorTransResult m_eLastResult = aldenorTransResult.NONE;

		#endregion
		#region Konstruktoren/Destruktoren
		/// <summary>
		/// Konstruktor
		/// </summary>
		public aldenorTransformation()
		{
			// The constructor switches to 3D, overriding the 2D defaults of the fields.
			m_liPoints = new List<aldenorPointTransform>();
			m_eDimension = aldenorTransDimension.Trans_3D;
			m_nDimension = 3;
			m_nCountUnbekannte = 0;

		}
		#endregion
		#region interne Properties
		public Int32 CountActivePoints
		{
			get
			{
				// Recounted on every access by scanning all points for m_bUsePnt;
				// EstimateParameter uses this count to size its matrices and to average the
				// residuals.
				Int32 nCount = 0;
				for (Int32 i=0;i<m_liPoints.Count;i++)
				{
					if (m_liPoints[i].m_bUsePnt) nCount++;
				}
				return nCount;
			}
		}

		public List<aldenorPointTransform> Points {get {return m_liPoints;}}
		/// <summary>
		/// Die gesetzte Transformationsdimension
		/// </summary>
		public Int32 Dimension {get{return m_nDimension;}}
		/// <summary>
		/// Die Angulareinheit für alle Winkel
		/// </summary>
		public eAldenorUnitAngle UnitAngle {get{return m_eUnitAngle;}}
		/// <summary>
		/// die Rotationsmatrix (Länge und Breitendimension hängen von Dimenson ab)
		/// </summary>
		public CL_aldenorMatrix RotationsMatrix {get{return m_RotationsMatrix;}}
		/// <summary>
		/// Der Translationsvektor (hat nur die Länge Dimension)
		/// </summary>
		public double[] TranslationsVektor {get{return m_TranslationsVektor;}}
		/// <summary>
		/// Der Saklierungsfaktor
		/// </summary>
		public double Saklierungsfaktor {get{return m_dSaklierungsfaktor;}}
		/// <summary>
		/// Der Verdrehungswinkel um die X-Achse
		/// </summary>
		public double RotationsWinkel_X {get {return m_dRotationsWinkel_X;}}
		/// <summary>
		/// Der Verdrehungswinkel um die Y-Achse
		/// </summary>
		public double RotationsWinkel_Y {get {return m_dRotationsWinkel_Y;}}
		/// <summary>
		/// Der Verdrehungswinkel um die Z-Achse
		/// </summary>
		public double RotationsWinkel_Z {get {return m_dRotationsWinkel_Z;}}
		/// <summary>
		/// Die Durchschnittliche Lagegenauigkeit
		/// </summary>
		public double AvrgLageGenauigkeit {get {return m_dAvrgLageGenauigkeit;}}
		/// <summary>
		/// Die maximale Lagegenauigkeit
		/// </summary>
		public double MaxLageGenauigkeit {get {return m_dMaxLageGenauigkeit;}}
		/// <summary>
		/// Die durchschnittliche Höhengenauigkeit
		/// </summary>
		public double HoehenGenauigkeit {get {return m_dHoehenGenauigkeit;}}

		#endregion
		public aldenorPointTransform GetPoint(String csPointNo)
		{
			// Linear, case-sensitive ordinal search on the source point number; if numbers repeat
			// the first match wins, and null means no match.
			for (Int32 i=0; i<m_liPoints.Count;i++)
			{
				if (m_liPoints[i].m_csPntNoUrsprung.Equals(csPointNo)) return m_liPoints[i];
			}
			return null;
		}
		public Boolean LoadPoints(String csFilename, Boolean bReadOld)
		{
			StreamReader clFile;

			clFile = new StreamReader(csFilename);
			if (clFile == null) return false;

			// A source pass replaces the whole list; a target pass keeps it so that the targets
			// can be attached to the source points already loaded.
			if (bReadOld) m_liPoints.Clear();

			try
			{
				String csLine = String.Empty;
				String[] csField = null;
				// Only the space character separates fields and empty entries from repeated spaces
				// are dropped, so a tab-separated line yields fewer fields.
				Char[] splitChar = new Char[]{' '};
				aldenorPointTransform clPoint = null;

				// en-US parsing expects a dot as the decimal separator whatever the machine
				// culture.
				CultureInfo ci = new CultureInfo("en-US");
				while (!clFile.EndOfStream)
				{
					csLine = clFile.ReadLine();
					csField = csLine.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
					// Lines with fewer than seven fields, such as blank lines, are skipped; fields
					// after the seventh are ignored, so files written by SavePoints with their
					// trailing number still load.
					if (csField.Length < 7) continue;

					// Each record is number, X, Y, Z, then three weights for X, Y and Z.
					if (bReadOld)
					{
						clPoint = new aldenorPointTransform();

						clPoint.m_csPntNoUrsprung = csField[0];
						clPoint.m_clPntUrsprung.X = Double.Parse(csField[1],ci);
						clPoint.m_clPntUrsprung.Y = Double.Parse(csField[2],ci);
						clPoint.m_clPntUrsprung.Z = Double.Parse(csField[3],ci);

						clPoint.m_clWeightUrsprung.X = Double.Parse(csField[4],ci);
						clPoint.m_clWeightUrsprung.Y = Double.Parse(csField[5],ci);
						clPoint.m_clWeightUrsprung.Z = Double.Parse(csField[6],ci);

						m_liPoints.Add(clPoint);

					}
					else
					{
						// A target line attaches to the point with the same source number, and
						// numbers without a loaded source point are dropped, so the source file
						// must be read first.
						clPoint = this.GetPoint(csField[0]);

						if (clPoint == null) continue;

						clPoint.m_csPntNoZiel = csField[0];
						clPoint.m_clPntZiel.X = Double.Parse(csField[1],ci);
						clPoint.m_clPntZiel.Y = Double.Parse(csField[2],ci);
						clPoint.m_clPntZiel.Z = Double.Parse(csField[3],ci);

						clPoint.m_clWeightZiel.X = Double.Parse(csField[4],ci);
						clPoint.m_clWeightZiel.Y = Double.Parse(csField[5],ci);
						clPoint.m_clWeightZiel.Z = Double.Parse(csField[6],ci);
					}
				}
			}
			catch(Exception cle)
			{
				// A parse failure shows the message and returns false; points added or updated
				// before the bad line stay in the list.
				MessageBox.Show(cle.Message);
				return false;
			}
			finally
			{
				// Runs on every path, including the early return from the catch block.
				clFile.Close();
			}

			return true;
		}

		public Boolean SavePoints(String csFilename, Boolean bSaveOld)
		{
			StreamWriter clFile;

			clFile = new StreamWriter(csFilename);
			if (clFile == null) return false;

			try
			{
				String csLine = String.Empty;

				CultureInfo ci = new CultureInfo("en-US");
				// Every point is written in list order, whether it is used in the fit or not.
				for (Int32 i = 0;i<m_liPoints.Count; i++)
				{
					// Points are numbered by list position (i+1), not by their stored numbers, and
					// the weights are written as a fixed 1.0; the source format repeats the number
					// as an eighth field. Example: a third point with source (1.5, 2, 0) becomes
					// "3 1.5000 2.0000 0.0000  1.0  1.0  1.0 3".
					if (bSaveOld) csLine = String.Format(ci, "{0} {1:F4} {2:F4} {3:F4}  1.0  1.0  1.0 {0}", (i+1).ToString(),
						m_liPoints[i].m_clPntUrsprung.X, m_liPoints[i].m_clPntUrsprung.Y, m_liPoints[i].m_clPntUrsprung.Z,  
						(i+1).ToString());
					else csLine = String.Format(ci, "{0} {1:F4} {2:F4} {3:F4}  1.0  1.0  1.0", (i+1).ToString(),
						m_liPoints[i].m_clPntZiel.X, m_liPoints[i].m_clPntZiel.Y, m_liPoints[i].m_clPntZiel.Z);

					clFile.WriteLine(csLine);
				}
			}
			catch(Exception cle)
			{
				MessageBox.Show(cle.Message);
				return false;
			}
			finally
			{
				clFile.Close();
			}

			return true;
		}

		/// <summary>
		/// Setzt die Transformation direkt
		/// </summary>
		/// <param name="clTranslation">Der Translationsvektor</param>
		/// <param name="dScaling">Der Saklierungsfaktor</param>
		/// <param name="clU">1. Spalte der RotationsMatrix</param>
		/// <param name="clV">2. Spalte der RotationsMatrix</param>
		/// <param name="clKrProd">3. Spalte der RotationsMatrix</param>
		public void Set_3D(Point3D clTranslation, Double dScaling, Point3D clU, Point3D clV, Point3D clKrProd)
		{
			m_eDimension = aldenorTransDimension.Trans_3D;
			m_nDimension = 3;
			// The existing translation array is reused when it is long enough, so an array
			// obtained earlier from TranslationsVektor is overwritten in place.
			if (m_TranslationsVektor == null || m_TranslationsVektor.Length < m_nDimension) m_TranslationsVektor = new double[m_nDimension];
			m_RotationsMatrix = new CL_aldenorMatrix(m_nDimension, m_nDimension);
			
			m_dSaklierungsfaktor = dScaling;
			m_TranslationsVektor[0] = clTranslation.X;
			m_TranslationsVektor[1] = clTranslation.Y;
			m_TranslationsVektor[2] = clTranslation.Z;

			// The three points become the matrix columns in the given order; TransformR and the
			// angle derivation assume together they form an orthonormal matrix.
			m_RotationsMatrix[0,0] = clU.X;
			m_RotationsMatrix[1,0] = clU.Y;
			m_RotationsMatrix[2,0] = clU.Z;
			
			m_RotationsMatrix[0,1] = clV.X;
			m_RotationsMatrix[1,1] = clV.Y;
			m_RotationsMatrix[2,1] = clV.Z;

			m_RotationsMatrix[0,2] = clKrProd.X;
			m_RotationsMatrix[1,2] = clKrProd.Y;
			m_RotationsMatrix[2,2] = clKrProd.Z;
			
			// Unlike SetParameter_3D, this path also recomputes the three stored angles, converted
			// into m_eUnitAngle.
			this.RotationsWinkelFromRotationsMatrix();
		}
		/// <summary>
		/// Setzt die Transformation durch Vorgabe von Translation, Saklierung und 3 Rotationswinkeln
		/// </summary>
		/// <param name="clTranslation">Der Translationsvektor</param>
		/// <param name="dScaling">Der Saklierungsfaktor</param>
		/// <param name="clRotationAngle">Die 3 Rotationswinkel</param>
		/// <param name="eUnitAngle">Die Einheit der 3 Rotationswinkel, ausser bei AldenorAngleRad wird intern umgerechnet</param>
		public aldenorTransResult SetParameter_3D(Point3D clTranslation, Double dScaling, Point3D clRotationAngle, eAldenorUnitAngle eUnitAngle)
		{
			Double dSinAL, dCosAL, dSinBE, dCosBE, dSinGA, dCosGA;
			
			m_eDimension = aldenorTransDimension.Trans_3D;
			m_nDimension = 3; // immer 3D

			m_TranslationsVektor = clTranslation.Copy();
			m_RotationsMatrix = new CL_aldenorMatrix(m_nDimension, m_nDimension);
			
			m_dSaklierungsfaktor = dScaling;

			Double dAL = clRotationAngle.X;
			Double dBE = clRotationAngle.Y;
			Double dGA = clRotationAngle.Z;

			// Angles already in radians are used as given; any other unit goes through
			// aldenorGeo.Angle2Rad. eUnitAngle serves only this conversion, and m_eUnitAngle is
			// not changed.
			if (eUnitAngle != eAldenorUnitAngle.AldenorAngleRad)
			{
				dAL = aldenorGeo.Angle2Rad(clRotationAngle.X, eUnitAngle);
				dBE = aldenorGeo.Angle2Rad(clRotationAngle.Y, eUnitAngle);
				dGA = aldenorGeo.Angle2Rad(clRotationAngle.Z, eUnitAngle);
			}

			dSinAL = Math.Sin(dAL);
			dCosAL = Math.Cos(dAL);
			dSinBE = Math.Sin(dBE);
			dCosBE = Math.Cos(dBE);
			dSinGA = Math.Sin(dGA);
			dCosGA = Math.Cos(dGA);


			// The entries form Rz(gamma)·Ry(beta)·Rx(alpha) with X angle alpha, Y angle beta and Z
			// angle gamma, so a vector is turned about X first, then Y, then Z. Example: alpha =
			// beta = 0 leaves a plain Z rotation in the upper 2x2 block, zeros elsewhere and 1 at
			// [2,2].
			m_RotationsMatrix[0,0] =  dCosBE * dCosGA;
			m_RotationsMatrix[0,1] =  dSinAL * dSinBE * dCosGA - dCosAL * dSinGA;
			m_RotationsMatrix[0,2] =  dCosAL * dSinBE * dCosGA + dSinAL * dSinGA;

			m_RotationsMatrix[1,0] =  dCosBE * dSinGA;
			m_RotationsMatrix[1,1] =  dSinAL * dSinBE * dSinGA + dCosAL * dCosGA;
			m_RotationsMatrix[1,2] =  dCosAL * dSinBE * dSinGA - dSinAL * dCosGA;

			m_RotationsMatrix[2,0] =  -dSinBE;
			m_RotationsMatrix[2,1] =  dSinAL * dCosBE;
			m_RotationsMatrix[2,2] =  dCosAL * dCosBE;

			return aldenorTransResult.OK;
		}
		/// <summary>
		/// Setzt die 2D-Transformation durch Vorgabe von Translation, Saklierung und einem Rotationswinkel
		/// </summary>
		/// <param name="clTranslation">Der Translationsvektor (nur X und Y werden verwendet)</param>
		/// <param name="dScaling">Der Saklierungsfaktor</param>
		/// <param name="dRotationAngle">Der Rotationswinkel</param>
		/// <param name="eUnitAngle">Die Einheit des Rotationswinkels, ausser bei AldenorAngleRad wird intern umgerechnet</param>
		public aldenorTransResult SetParameter_2D(Point3D clTranslation, Double dScaling, Double dRotationAngle, eAldenorUnitAngle eUnitAngle)
		{
			Double dSinAL, dCosAL;

			m_eDimension = aldenorTransDimension.Trans_2D;
			m_nDimension = 2;		


			// Only X and Y of the translation are kept; Transform then writes Z = 0 into every 2D
			// result.
			m_TranslationsVektor = new Double[m_nDimension];
			m_TranslationsVektor[0] = clTranslation.X;
			m_TranslationsVektor[1] = clTranslation.Y;
	
			m_RotationsMatrix = new CL_aldenorMatrix(m_nDimension, m_nDimension);
			
			m_dSaklierungsfaktor = dScaling;

			Double dAL = dRotationAngle;

			if (eUnitAngle != eAldenorUnitAngle.AldenorAngleRad)
			{
				dAL = aldenorGeo.Angle2Rad(dRotationAngle, eUnitAngle);
			}

			dSinAL = Math.Sin(dAL);
			dCosAL = Math.Cos(dAL);

			// Counter-clockwise 2x2 rotation. Example: angle pi/2 rad, scale 2, translation (10,
			// 0): Transform turns (1, 0) into (0, 1), scales it to (0, 2) and shifts it to (10,
			// 2).
			m_RotationsMatrix[0, 0] = dCosAL;
			m_RotationsMatrix[0, 1] = -dSinAL;
			m_RotationsMatrix[1, 0] = dSinAL;
			m_RotationsMatrix[1, 1] = dCosAL;

			return aldenorTransResult.OK;
		}
		/// <summary>
		/// setzt die Rotationsangle aus der Rotationsmatrix
		/// </summary>
		internal void RotationsWinkelFromRotationsMatrix()
		{
			Double dCosBE;
			Double dSqrt;

			// For a matrix of the Rz·Ry·Rx form built by SetParameter_3D, this is |cos beta|,
			// because [0,0] = cos beta · cos gamma and [1,0] = cos beta · sin gamma.
			dSqrt = Math.Sqrt(m_RotationsMatrix[0,0]*m_RotationsMatrix[0,0] + 
				m_RotationsMatrix[1,0]*m_RotationsMatrix[1,0]);

			// Zero means beta is plus or minus 90 degrees, where gamma and alpha cannot be
			// separated, so gamma is fixed at 0 and the whole turn is given to the X angle.
			if (dSqrt == 0)
			{
				if (m_RotationsMatrix[2,0] < 0)
				{
					m_dRotationsWinkel_Y = Math.PI/2.0;
					m_dRotationsWinkel_Z = 0;
					m_dRotationsWinkel_X = Math.Atan2(m_RotationsMatrix[0,1], m_RotationsMatrix[1,1]);
				}
				else
				{
					m_dRotationsWinkel_Y = -Math.PI/2.0;
					m_dRotationsWinkel_Z = 0;
					m_dRotationsWinkel_X = -Math.Atan2(m_RotationsMatrix[0,1], m_RotationsMatrix[1,1]);
				}
			}
			else
			{
				if (m_eDimension == aldenorTransDimension.Trans_3D)
				{
					// General case: beta comes from [2,0] = -sin beta, then gamma from the first
					// column and alpha from the last row, each divided by cos beta. Example: the
					// identity matrix gives beta = atan2(0, 1) = 0, and gamma and alpha are 0 in
					// the same way.
					if (Math.Abs(m_RotationsMatrix[2,0]) != 1.0)
					{
						m_dRotationsWinkel_Y = Math.Atan2(-m_RotationsMatrix[2,0], Math.Sqrt(m_RotationsMatrix[0,0]*m_RotationsMatrix[0,0]+m_RotationsMatrix[1,0]*m_RotationsMatrix[1,0]));

						dCosBE = Math.Cos(m_dRotationsWinkel_Y);
						m_dRotationsWinkel_Z = Math.Atan2(m_RotationsMatrix[1,0]/dCosBE, m_RotationsMatrix[0,0]/dCosBE);
						m_dRotationsWinkel_X = Math.Atan2(m_RotationsMatrix[2,1]/dCosBE, m_RotationsMatrix[2,2]/dCosBE);
					}
					else
					{
						m_dRotationsWinkel_Z = 0;
						if (m_RotationsMatrix[2,0] < 0)
						{
							m_dRotationsWinkel_Y = Math.PI/2.0;
							m_dRotationsWinkel_X = m_dRotationsWinkel_Z + Math.Atan2(m_RotationsMatrix[0,1], m_RotationsMatrix[0,2]);
						}
						else
						{
							m_dRotationsWinkel_Y = -Math.PI/2.0;
							m_dRotationsWinkel_X = -m_dRotationsWinkel_Z + Math.Atan2(-m_RotationsMatrix[0,1], -m_RotationsMatrix[0,2]);
						}
					}
				}
				else
				{
					// In 2D the single angle is placed in Z. Atan2 gives the full turn range.
					m_dRotationsWinkel_X = 0;
					m_dRotationsWinkel_Y = 0;	
					m_dRotationsWinkel_Z = Math.Atan2(m_RotationsMatrix[1,0], m_RotationsMatrix[0,0]);
				}
			}

			// Each radian result is converted into m_eUnitAngle through
			// aldenorGeo.Rad2AngleRoundedGeZero with 8 as the last argument, so the stored angles
			// are in radians only when that unit is radians.
			m_dRotationsWinkel_X = aldenorGeo.Rad2AngleRoundedGeZero(m_dRotationsWinkel_X, m_eUnitAngle, 8);
			m_dRotationsWinkel_Y = aldenorGeo.Rad2AngleRoundedGeZero(m_dRotationsWinkel_Y, m_eUnitAngle, 8);
			m_dRotationsWinkel_Z = aldenorGeo.Rad2AngleRoundedGeZero(m_dRotationsWinkel_Z, m_eUnitAngle, 8);
		}

		/// <summary>
		/// Berechnet die Transformation
		/// </summary>
		/// <returns>Das Ergebnis</returns>
		public aldenorTransResult EstimateParameter(aldenorTransDimension eWhatToDo, Boolean bMitVerbesserungen)
		{
			// The requested dimension replaces the current one before any check, so even a
			// rejected call leaves the instance in that dimension with its parameters cleared.
			m_eDimension = eWhatToDo;
			m_nDimension = eWhatToDo == aldenorTransDimension.Trans_3D ? 3 : 2;
			Int32 nCountActivePoints = this.CountActivePoints;
			// After the point-count checks below, this always equals the active point count,
			// because 2D needs at least 2 points and 3D at least 3.
			Int32 nSizeLength = Math.Max(m_nDimension, nCountActivePoints); 

			// MatrizenVariablen
			CL_aldenorMatrix clUrsprungsMatrix = new CL_aldenorMatrix(nCountActivePoints, m_nDimension);  
			CL_aldenorMatrix clUrsprung_Tembo = new CL_aldenorMatrix(nCountActivePoints, m_nDimension);;
			CL_aldenorMatrix clCenterMatrixTo = new CL_aldenorMatrix(nCountActivePoints, m_nDimension); 
			CL_aldenorMatrix clCenter_ToTembo = new CL_aldenorMatrix(nCountActivePoints, m_nDimension);                                         
			CL_aldenorMatrix clCenterEinMatrix = new CL_aldenorMatrix(nCountActivePoints, nCountActivePoints); 
			CL_aldenorMatrix clA = null;
			CL_aldenorMatrix clA_tembo = null;
			CL_aldenorMatrix clQ = null;
			CL_aldenorMatrix clQ_tembo = null;
			CL_aldenorMatrix clT = null;
			CL_aldenorMatrix clCalc = null;
			CL_aldenorMatrix clMat3 = null;
			CL_aldenorMatrix clN = null;
			CL_aldenorMatrix clW = null;

			Double[] dDiag = new double[m_nDimension];
 
			// Clearing the results first means that Transform returns ERR_NoTransData if the fit
			// stops early.
			m_RotationsMatrix = null;
			m_TranslationsVektor = null;
			m_dSaklierungsfaktor = 0.0;
			m_dAvrgLageGenauigkeit = 0.0;
			m_dMaxLageGenauigkeit = 0.0;
			m_dHoehenGenauigkeit = 0.0;

			if (eWhatToDo == aldenorTransDimension.Trans_2D && nCountActivePoints < 2)
			{
				m_eLastResult = aldenorTransResult.ERR_2D_NotEnoughPoints;
				return m_eLastResult;
			}

			if (eWhatToDo == aldenorTransDimension.Trans_3D && nCountActivePoints < 3)
			{
				m_eLastResult = aldenorTransResult.ERR_3D_NotEnoughPoints;
				return m_eLastResult;
			}


			// die Daten nun eintragen
			Int32 nCount = 0;

			// Only points with m_bUsePnt set are copied, packed in list order into rows 0 to n-1,
			// with source coordinates in X and targets in Y; in 2D the Z column is absent.
			for (Int32 i=0;i<m_liPoints.Count;i++)
			{
				if (!m_liPoints[i].m_bUsePnt) continue;

				clUrsprungsMatrix[nCount,0] = m_liPoints[i].m_clPntUrsprung.X;
				clUrsprungsMatrix[nCount,1] = m_liPoints[i].m_clPntUrsprung.Y;
				if (m_eDimension == aldenorTransDimension.Trans_3D) clUrsprungsMatrix[nCount,2] = m_liPoints[i].m_clPntUrsprung.Z;

                
				clCenterMatrixTo[nCount,0] = m_liPoints[i].m_clPntZiel.X;
				clCenterMatrixTo[nCount,1] = m_liPoints[i].m_clPntZiel.Y;
				if (m_eDimension == aldenorTransDimension.Trans_3D) clCenterMatrixTo[nCount,2] = m_liPoints[i].m_clPntZiel.Z;

				nCount++;
			}


			clCenter_ToTembo = clCenterMatrixTo.Transpose();

			// Builds the centering matrix C = I - (1/n)·J, where J is all ones; multiplying by it
			// subtracts the centroid, which removes the translation from the rotation fit.
			// Example: n = 2 gives 0.5 on the diagonal and -0.5 off it.
			for (Int32 i=0; i<nCountActivePoints; i++)
			{
				for (Int32 j=0;j<nCountActivePoints;j++)
				{
					if (i != j) clCenterEinMatrix[i,j] =  - (1.0/nCountActivePoints);
					else clCenterEinMatrix[i,j] = 1.0- 1.0/nCountActivePoints;
				}
			}

			// A = Yᵀ·C·X is the dim x dim cross product of the centered target and source
			// coordinates.
			clMat3 = clCenter_ToTembo.Multiply(clCenterEinMatrix);
			clA = clMat3.Multiply(clUrsprungsMatrix);


			clA_tembo = clA.Copy();
			clQ = new CL_aldenorMatrix(m_nDimension, m_nDimension);
			// These Dump calls write the matrices before and after the decomposition to text files
			// in the application start-up folder on every fit.
			clA.Dump(Path.Combine(Application.StartupPath, "clMat_C_0.txt"));

			// The following lines read clA, clA_tembo and clQ as this call leaves them.
			CL_aldenorMatrix.Singulaerwertzerlegung(clA, clA_tembo, dDiag, clQ);
			clA.Dump(Path.Combine(Application.StartupPath, "clMat_C_1.txt"));
			clA_tembo.Dump(Path.Combine(Application.StartupPath, "clMat_P_1.txt"));
			clQ.Dump(Path.Combine(Application.StartupPath, "clMat_Q_1.txt"));

			clT = clA_tembo.Transpose();
			
			clN = new CL_aldenorMatrix(m_nDimension, m_nDimension);
			for (Int32 i=0; i<m_nDimension; i++)
			{
				for (Int32 j=0; j<m_nDimension; j++)
				{
					clN[i,j] = 0.0;
					clN[j,j] = dDiag[j];
				}
			}
			
			// Source rows multiplied by W approximate the centered target rows, so the stored
			// rotation matrix is the transpose of W for the column vectors used by Transform.
			clW = clQ.Multiply(clT);
			clMat3 = clA.Multiply(clW);

			Double  dTraceVT = clMat3.Trace();
                   
			clUrsprung_Tembo = clUrsprungsMatrix.Transpose();
			clMat3 = clUrsprung_Tembo.Multiply(clCenterEinMatrix);
			clA = clMat3.Multiply(clUrsprungsMatrix);
			Double dTraceTTU = clA.Trace();

			// The scale is trace(A·W) divided by trace(Xᵀ·C·X), which is the sum of squared source
			// offsets from their centroid. Example: 2D sources (0, 0) and (2, 0) have centroid (1,
			// 0), so the denominator is 1 + 1 = 2.
			Double dMs = dTraceVT/dTraceTTU; 

			Double dVerd = dMs - 1.0;

			// The translation is the mean of (target rows minus scale times source rows times W);
			// after the transpose, multiplying by a vector of ones sums the n columns into that
			// mean.
			clCalc = clUrsprungsMatrix.Multiply(clW);
			clMat3 = clCalc.Scale(dMs);
			clCalc = clCenterMatrixTo.Subtract(clMat3);
			clMat3 = clCalc.Scale(1.0/nCountActivePoints);
			clUrsprung_Tembo = clMat3.Transpose();

			m_dSaklierungsfaktor = dMs;
			m_TranslationsVektor = new double[m_nDimension];
			double[] dV = new Double[nSizeLength];
			m_RotationsMatrix = clW.Transpose();

			// dV holds a 1 for each active point; its length already equals that count here.
			for (Int32 i=0; i<nCountActivePoints; i++) dV[i] = 1;
			m_TranslationsVektor = clUrsprung_Tembo.Multiply(dV);
			this.RotationsWinkelFromRotationsMatrix();


			// Jetzt prüfen wie gut die Transformation ist
			if (bMitVerbesserungen)
			{
				Double dLageGen;
				for (Int32 i = 0; i < m_liPoints.Count; i++)
				{
					// Unused points get a zero transformed point and a zero residual; used points
					// get the transformed source minus the target.
					if (!m_liPoints[i].m_bUsePnt)
					{
						m_liPoints[i].m_clPntNeu.Set(0.0, 0.0, 0.0);
						m_liPoints[i].m_clVerbesserung.Set(0.0, 0.0, 0.0);
						continue;
					}
					this.Transform(m_liPoints[i].m_clPntUrsprung, m_liPoints[i].m_clPntNeu);
					m_liPoints[i].m_clVerbesserung.X = m_liPoints[i].m_clPntNeu.X - m_liPoints[i].m_clPntZiel.X;
					m_liPoints[i].m_clVerbesserung.Y = m_liPoints[i].m_clPntNeu.Y - m_liPoints[i].m_clPntZiel.Y;
					m_liPoints[i].m_clVerbesserung.Z = m_liPoints[i].m_clPntNeu.Z - m_liPoints[i].m_clPntZiel.Z;

					// The positional error is the XY length of the residual. The height figure is
					// the signed mean of the Z residuals, so errors of opposite sign cancel, and
					// in 2D each Z residual is minus the target Z because Transform writes Z = 0.
					dLageGen = Math.Sqrt(m_liPoints[i].m_clVerbesserung.X * m_liPoints[i].m_clVerbesserung.X +
						m_liPoints[i].m_clVerbesserung.Y * m_liPoints[i].m_clVerbesserung.Y);

					this.m_dMaxLageGenauigkeit = Math.Max(dLageGen, this.m_dMaxLageGenauigkeit);
					this.m_dAvrgLageGenauigkeit += dLageGen;
					this.m_dHoehenGenauigkeit += m_liPoints[i].m_clVerbesserung.Z;

				}

				if (this.CountActivePoints > 0)
				{
					this.m_dAvrgLageGenauigkeit /= this.CountActivePoints;
					this.m_dHoehenGenauigkeit /= this.CountActivePoints;
				}
			}
            
            // Fixed paths are written on every successful fit. Errors while writing them are
            // ignored here.
            try
            {
                this.SavePoints(@"C:\TD\Bagger_Test.UTD", true);

                this.SavePoints(@"C:\TD\Bagger_Test.ZTD", false);
            }
            catch (Exception)
            {
            }
			
			return aldenorTransResult.OK;
		}
		/// <summary>
		/// Computes translation + scale · R · source as a column vector. A null result from the
		/// matrix-vector product is treated as a size mismatch: the output point is zeroed and
		/// ERR_DimensionMismatch is returned.
		/// </summary>
		public aldenorTransResult Transform(Point3D clFromPoint, Point3D clToPoint)
		{
			if (!((m_TranslationsVektor != null && m_RotationsMatrix != null)) || m_dSaklierungsfaktor == 0.0) return aldenorTransResult.ERR_NoTransData;
			
			Double[]	dQuellKonst = new Double[m_nDimension];
			Double[]	dZielKonst = null;

			dQuellKonst[0] = clFromPoint.X;
			dQuellKonst[1] = clFromPoint.Y;
			// In 2D the source Z is ignored, and the output Z is set to 0 below.
			if (m_eDimension == aldenorTransDimension.Trans_3D) dQuellKonst[2] = clFromPoint.Z;

			dZielKonst = m_RotationsMatrix.Multiply(dQuellKonst);
			if (dZielKonst != null)
			{
				dZielKonst[0] = m_TranslationsVektor[0] + dZielKonst[0] * m_dSaklierungsfaktor;
				dZielKonst[1] = m_TranslationsVektor[1] + dZielKonst[1] * m_dSaklierungsfaktor;
				if (m_eDimension == aldenorTransDimension.Trans_3D)
				{
					dZielKonst[2] = m_TranslationsVektor[2] + dZielKonst[2] * m_dSaklierungsfaktor;
					clToPoint.Set(dZielKonst);
				}
				else clToPoint.Set(dZielKonst[0],dZielKonst[1], 0.0);
			}
			else
			{
				clToPoint.Set(0.0, 0.0, 0.0);
				return aldenorTransResult.ERR_DimensionMismatch;
			}
			return aldenorTransResult.OK;
		}
		/// <summary>
		/// Inverts Transform as source = Rᵀ·(target - translation)/scale, using the transpose as
		/// the inverse, which holds only for an orthonormal R. Example: reversing the 2D case
		/// above, (10, 2) minus (10, 0) is (0, 2), Rᵀ turns it into (2, 0), and dividing by 2 gives
		/// (1, 0).
		/// </summary>
		public aldenorTransResult TransformR(Point3D clFromPoint, Point3D clToPoint)
		{
			if (!((m_TranslationsVektor != null && m_RotationsMatrix != null)) || m_dSaklierungsfaktor == 0.0) return aldenorTransResult.ERR_NoTransData;
			
			Double[]	dZielKonst = new Double[m_nDimension];
			Double[]	dQuellKonst = null;

			// A new transposed matrix is built on each call.
			CL_aldenorMatrix clMatr = m_RotationsMatrix.Transpose();

			dZielKonst[0] = clFromPoint.X - m_TranslationsVektor[0];
			dZielKonst[1] = clFromPoint.Y - m_TranslationsVektor[1];
			if (m_eDimension == aldenorTransDimension.Trans_3D) dZielKonst[2] = clFromPoint.Z - m_TranslationsVektor[2];

			dQuellKonst = clMatr.Multiply(dZielKonst);
			if (dQuellKonst != null)
			{
				dQuellKonst[0] = dQuellKonst[0]/m_dSaklierungsfaktor;
				dQuellKonst[1] = dQuellKonst[1]/m_dSaklierungsfaktor;
				if (m_eDimension == aldenorTransDimension.Trans_3D)
				{
					dQuellKonst[2] = dQuellKonst[2]/m_dSaklierungsfaktor;
					clToPoint.Set(dQuellKonst);
				}
				else clToPoint.Set(dQuellKonst[0],dQuellKonst[1], 0.0);
			}
			else
			{
				clToPoint.Set(0.0, 0.0, 0.0);
				return aldenorTransResult.ERR_DimensionMismatch;
			}
			return aldenorTransResult.OK;
		}
	}

	/// <summary>
	/// Die Abmessungen von Schild und GPS-Antennen.
	/// </summary>
	public class Cl_ShieldDimensions
	{
		#region Prviate Member
		/// <summary>
		/// The base point is derived rather than set: Calibration recomputes it from the two lower
		/// shield corners.
		/// </summary>
		internal aldenor.GEO.Point3D m_cl_BasePoint;
		internal aldenor.GEO.Point3D m_cl_GPS_AntennaLeft;
		internal aldenor.GEO.Point3D m_cl_GPS_AntennaRight;
		internal aldenor.GEO.Point3D m_cl_Shield_BottomLeft;
		internal aldenor.GEO.Point3D m_cl_Shield_BottomRight;
		internal aldenor.GEO.Point3D m_cl_BasePoint_Caterpillar;
		internal aldenor.GEO.Point3D m_cl_BasePoint_CaterpillarTrack;
		internal Double m_dHight;
		internal Double m_dWidth;
		#endregion
		#region Konstruktoren/Destruktoren
		public Cl_ShieldDimensions()
		{
			m_cl_BasePoint						= new aldenor.GEO.Point3D();
			m_cl_GPS_AntennaLeft				= new aldenor.GEO.Point3D(0, 0, 0);
			m_cl_GPS_AntennaRight				= new aldenor.GEO.Point3D(0, -1.5, 0);
			m_cl_Shield_BottomLeft				= new aldenor.GEO.Point3D(0.3,	0.5, -1.8);
			m_cl_Shield_BottomRight				= new aldenor.GEO.Point3D(0.3,	-2.0, -1.8);
			m_cl_BasePoint_Caterpillar			= new aldenor.GEO.Point3D(-0.5, -0.75, -0.8);
			m_cl_BasePoint_CaterpillarTrack		= new aldenor.GEO.Point3D(-0.5, -0.75, -0.8);
			m_dHight							= 1.25;
			m_dWidth							= 2.5;
			// Calibration runs last so that the base point matches the default shield corners.
			this.Calibration();
		}
		#endregion
		#region Interne Properties
		/// <summary>
		/// Returns a new copy, so callers cannot change the stored base point; the other point
		/// getters return the stored instances themselves.
		/// </summary>
		public aldenor.GEO.Point3D BasePoint { get {return new aldenor.GEO.Point3D(m_cl_BasePoint);}}
		public aldenor.GEO.Point3D GPS_AntennaLeft 
		{ 
			get {return m_cl_GPS_AntennaLeft;}
			set
			{
				// The setters copy coordinates into the existing instance through Set, so a
				// reference taken from the getter sees the new values; a null field is first
				// replaced by a new point.
				if (m_cl_GPS_AntennaLeft == null)
					m_cl_GPS_AntennaLeft = new aldenor.GEO.Point3D();

				m_cl_GPS_AntennaLeft.Set(value);
			}
		}
		public aldenor.GEO.Point3D GPS_AntennaRight
		{ 
			get {return m_cl_GPS_AntennaRight;}
			set
			{
				if (m_cl_GPS_AntennaRight == null)
					m_cl_GPS_AntennaRight = new aldenor.GEO.Point3D();

				m_cl_GPS_AntennaRight.Set(value);
			}
		}
		public aldenor.GEO.Point3D Shield_BottomLeft
		{
			get {return m_cl_Shield_BottomLeft;}
			set
			{
				// Changing a shield corner does not update BasePoint; Calibration must be called
				// afterwards.
				if (m_cl_Shield_BottomLeft == null)
					m_cl_Shield_BottomLeft = new aldenor.GEO.Point3D();

				m_cl_Shield_BottomLeft.Set(value);
			}
		}
		public aldenor.GEO.Point3D Shield_BottomRight
		{
			get {return m_cl_Shield_BottomRight;}
			set
			{
				if (m_cl_Shield_BottomRight == null)
					m_cl_Shield_BottomRight = new aldenor.GEO.Point3D();

				m_cl_Shield_BottomRight.Set(value);
			}
		}
		public aldenor.GEO.Point3D BasePoint_Caterpillar
		{
			get {return m_cl_BasePoint_Caterpillar;}
			set
			{
				if (m_cl_BasePoint_Caterpillar == null)
					m_cl_BasePoint_Caterpillar = new aldenor.GEO.Point3D();

				m_cl_BasePoint_Caterpillar.Set(value);
			}
		}
		public aldenor.GEO.Point3D BasePoint_CaterpillarTrack
		{
			get {return m_cl_BasePoint_CaterpillarTrack;}
			set
			{
				if (m_cl_BasePoint_CaterpillarTrack == null)
					m_cl_BasePoint_CaterpillarTrack = new aldenor.GEO.Point3D();

				m_cl_BasePoint_CaterpillarTrack.Set(value);
			}
		}

		public Double Hight
		{
			get {return m_dHight;}
			set {m_dHight = value;}
		}
		public Double Width
		{
			get {return m_dWidth;}
			set {m_dWidth = value;}
		}
		#endregion
		public void CopyTo(Cl_ShieldDimensions clTargetDim)
		{
			// Each point is copied into a new Point3D, so the target shares no instance with this
			// object. The two caterpillar points are not copied, and the base point is taken over
			// as stored rather than recalculated.
			clTargetDim.m_cl_BasePoint						= new aldenor.GEO.Point3D(m_cl_BasePoint);
			clTargetDim.m_cl_GPS_AntennaLeft				= new aldenor.GEO.Point3D(m_cl_GPS_AntennaLeft);
			clTargetDim.m_cl_GPS_AntennaRight				= new aldenor.GEO.Point3D(m_cl_GPS_AntennaRight);	
			clTargetDim.m_cl_Shield_BottomLeft				= new aldenor.GEO.Point3D(m_cl_Shield_BottomLeft);	
			clTargetDim.m_cl_Shield_BottomRight				= new aldenor.GEO.Point3D(m_cl_Shield_BottomRight);
			clTargetDim.m_dHight							= m_dHight;
			clTargetDim.m_dWidth							= m_dWidth;	
		}
		public void Calibration()
		{
			// Sets the base point to the MidPoint of the two lower shield corners; call this after
			// either corner changes.
			m_cl_BasePoint.Set(m_cl_Shield_BottomLeft.MidPoint(m_cl_Shield_BottomRight));
		}
	}
}
