/*
 * Computes the 3D positions of a bucket's pivot points and its two tip corners from measured
 * sensor angles and the position of the arm passed in as a Cl_Boom. SetPosition stores the raw
 * angles in degrees and radians and then runs SetPosition_V1 or SetPosition_V2, chosen by the
 * dimension version. Both start the corners at fixed offsets from Position1 and may rotate them
 * about X and Z through Position2 for the tilt. They then rotate the corners about Y by the
 * derived arm angle and, when not tilting, about X by the Oberwagen Y angle. SetPosition must run
 * before any computed point, ActualReferencePoint or ActualInclination is read, because those only
 * report the stored results.
 */
using System;
using System.Xml.Serialization;
using aldenor.GEO;
using aldenor.Matrix;

namespace talreLia
{
  /// <summary>
  /// Keeps the measured angles, the computed points, and the last finite results from earlier
  /// calls, which are reused when a later computation gives NaN or throws.
  /// </summary>
  public class Cl_Bucket
  {
    /// <summary>
    /// Pivot point. V1 takes it from the arm's m_clPosition2 and V2 takes it from the tilt rotator
    /// point GTR. The tip corners are built from it, and V1 rotates them about it.
    /// </summary>
    internal Point3D m_clPosition1 = null;
    /// <summary>
    /// Centre of the tilt rotations about X and Z. Without a tiltrotator it sits Distance_GG2 below
    /// Position1 in Z.
    /// </summary>
    internal Point3D m_clPosition2a = null;
    /// <summary>
    /// Position1 in a frame whose point G is at the origin. Only SetPosition_V2 writes it.
    /// </summary>
    internal Point3D m_clPosition1_0 = null;
    internal Point3D m_clPosition2a_0 = null;
    /// <summary>
    /// Right tip corner, which starts half the bucket width toward -Y before any rotation.
    /// </summary>
    internal Point3D m_clPosition3 = null;
    /// <summary>
    /// Left tip corner, which starts half the width toward +Y and is otherwise built like
    /// m_clPosition3.
    /// </summary>
    internal Point3D m_clPosition4 = null;
    /// <summary>
    /// The measured angles are kept in both units: the degree copies feed the arm calibrations and
    /// the radian copies feed the tilt calibration.
    /// </summary>
    internal double m_dStielMeasured_X_Degree;
    internal double m_dStielMeasured_X_Rad;
    internal double m_dLoeffelMeasured_X_Degree;
    internal double m_dLoeffelMeasured_Y_Degree;
    internal double m_dLoeffelMeasured_X_Rad;
    internal double m_dLoeffelMeasured_Y_Rad;
    /// <summary>
    /// Holds PI minus the derived arm angle in radians. When the tilt result is NaN it is reset to
    /// the last value together with the tilt.
    /// </summary>
    internal double m_dNormalizedRotationPos1Rad;
    internal double m_dNeigung_Y_NormNull_Degree;
    internal double m_dNeigung_Y_NormNull_Rad;

    internal double m_dTiltRotation_Degree;
    internal double m_dTiltRotation_Rad;

    internal double m_dRotationNeigungLast;
    internal double m_dNormalizedRotationPos1RadLast;
    /// <summary>
    /// Last angle from V1's cosine-law path, reused when that path throws.
    /// </summary>
    double m_dBetaVertLast;
    /// <summary>
    /// Last finite tilt, restored when asin gives NaN.
    /// </summary>
    internal double m_dNeigung_Y_NormNull_RadLast;
    /// <summary>
    /// When true, the calibrated tilt reading is corrected by the GJ vertical angle before use (see
    /// the asin step in both SetPosition variants).
    /// </summary>
    internal bool m_bTiltNormalizeNull = true;
    internal Cl_BucketDimensions m_clDimensions = null;
    internal Cl_AngleCalibrationContainer m_clTiltCalibration = null;

    eEquipmentReference m_eBucketReference = eEquipmentReference.Right;
    eEquipmentReference m_eBucketAutoReference = eEquipmentReference.Right;

    /// <summary>
    /// One target point for each of the three transform point pairs, added in the constructor.
    /// </summary>
    internal System.Collections.Generic.List<Point3D> m_liZielPkt = new System.Collections.Generic.List<Point3D>();

    internal Ebene m_clEbene = new Ebene();

    /// <summary>
    /// Three-point transformation whose source points the constructor fixes at the origin and at 10
    /// units along X and Y.
    /// </summary>
    internal aldenorTransformation m_clTransformation = new aldenorTransformation();
    internal CL_aldenorMatrix m_clZRotationMatrix = new CL_aldenorMatrix(3, 3);


    internal Cl_QuickHitch m_clQuickHitch = new Cl_QuickHitch();
    internal Cl_TiltRotator m_clTiltRotator = new Cl_TiltRotator();

    /// <summary>
    /// Creates every point, the dimensions and the tilt calibration up front, so the getters return
    /// objects before the first SetPosition, with all corners at the origin.
    /// </summary>
    public Cl_Bucket()
    {
      m_dStielMeasured_X_Degree = 0;
      m_dLoeffelMeasured_X_Degree = 0;
      m_dLoeffelMeasured_Y_Degree = 0;
      m_dStielMeasured_X_Rad = 0;
      m_dLoeffelMeasured_X_Rad = 0;
      m_dLoeffelMeasured_Y_Rad = 0;
      m_dNormalizedRotationPos1Rad = 0;
      m_dNeigung_Y_NormNull_Degree = 0;
      m_dNeigung_Y_NormNull_Rad = 0;
      m_dTiltRotation_Degree = 0;
      m_dTiltRotation_Rad = 0;
      m_dRotationNeigungLast = 0;
      m_clDimensions = new Cl_BucketDimensions();
      m_clTiltCalibration = new Cl_AngleCalibrationContainer(true);
      m_clPosition1 = new Point3D();
      m_clPosition2a = new Point3D();
      m_clPosition1_0 = new Point3D();
      m_clPosition2a_0 = new Point3D();
      m_clPosition3 = new Point3D();
      m_clPosition4 = new Point3D();

      // Adds three point pairs named "1" to "3" in both source and target, so index n in
      // m_liPoints matches index n in m_liZielPkt.
      for (int nIndex = 0; nIndex < 3; nIndex++)
      {
        aldenorPointTransform clPointTransform = new aldenorPointTransform();
        clPointTransform.m_csPntNoUrsprung = (nIndex + 1).ToString();
        clPointTransform.m_csPntNoZiel = (nIndex + 1).ToString();
        m_clTransformation.m_liPoints.Add(clPointTransform);
        m_liZielPkt.Add(new Point3D());
      }
      // Source triad: origin, then 10 along X, then 10 along Y, spanning the XY plane.
      m_clTransformation.m_liPoints[0].m_clPntUrsprung.Set(0, 0, 0);
      m_clTransformation.m_liPoints[1].m_clPntUrsprung.Set(10, 0, 0);
      m_clTransformation.m_liPoints[2].m_clPntUrsprung.Set(0, 10, 0);
    }

    /**Returns the bucket dimensions. */
    public Cl_BucketDimensions Dimensions
    {
      get
      {
        return m_clDimensions;
      }
      set
      {
        m_clDimensions = value;
      }

    }

    /**Get/Set the tilt boom angle calibration. */
    public Cl_AngleCalibrationContainer TiltCalibration
    {
      get
      {
        return m_clTiltCalibration;
      }
      set
      {
        m_clTiltCalibration = value;
        // The setter switches the assigned container into tilt-sensor mode, so assigning null
        // throws here.
        m_clTiltCalibration.IsTiltBucketSensor = true;
      }
    }

    /**Normalize the tilt angle of bucket. If True, the tilt angle is normalized to current slope */
    public bool TiltNormalizeNull
    {
      get
      {
        return m_bTiltNormalizeNull;
      }
      set
      {
        m_bTiltNormalizeNull = value;
      }
    }

    /// <summary>
    /// XmlIgnore keeps this and the other runtime positions out of XmlSerializer output.
    /// Dimensions, TiltCalibration and TiltNormalizeNull carry no such attribute.
    /// </summary>
    [XmlIgnore]
    /**Returns the actual position of GG (see 2D sketch). If the excavator is tilting with quickhitch (180 Degrees), the axis GG is rotated around the GJ axis. */
    public Point3D Position1
    {
      get
      {
        return m_clPosition1;
      }
      set
      {
        m_clPosition1 = value;
      }
    }
    [XmlIgnore]
    /**Returns the actual position of GG2 (see 2D sketch). Axis GG2 is always perpedicular to the bucket. */
    public Point3D Position2
    {
      get
      {
        return m_clPosition2a;
      }
      set
      {
        m_clPosition2a = value;
      }
    }

    [XmlIgnore]
    /**The actual position of the bucket tip (Z = min) right side viewed from operator position (view from behind the excavator ) */
    public Point3D LoeffelSpitzeRechts
    {
      get
      {
        return m_clPosition3;
      }
      set
      {
        m_clPosition3 = value;
      }
    }


    [XmlIgnore]
    /**The reference point position of the equipment. */
    public eEquipmentReference ReferencePointPosition
    {
      get
      {
        return m_eBucketReference;
      }
      set
      {
        m_eBucketReference = value;
      }
    }
    [XmlIgnore]
    /** If reference point is set to 'Auto' and the excavator is tilting, the reference point is depending on the bucket tilting. When the bucket is tilting to the right, the reference point is right, otherwise the reference point is left. */
    public eEquipmentReference AutoReferencePointPosition
    {
      get
      {
        return m_eBucketAutoReference;
      }
      set
      {
        m_eBucketAutoReference = value;
      }

    }

    /**Returns the reference point of the bucket, depending of the 'ReferencePointPosition' value. */
    public Point3D ActualReferencePoint
    {
      get
      {
        // A fresh point is built for Left, Right and the fallback, so callers who change the
        // result do not move the stored corners.
        Point3D value = new Point3D();
        // Left gives the left corner, Middle gives the midpoint of both corners, and Right gives
        // the right corner.
        switch (m_eBucketReference)
        {
          case eEquipmentReference.Left:
            value.Set(m_clPosition4);
            break;
          case eEquipmentReference.Middle:
            value = m_clPosition3.MidPoint(m_clPosition4);
            break;
          case eEquipmentReference.Right:
            value.Set(m_clPosition3);
            break;
          default:
            // Any other enum value lands here. Only when Dimensions.IsTilting is the auto side
            // used; otherwise it falls back to the right corner.
            if (Dimensions.IsTilting && m_eBucketAutoReference == eEquipmentReference.Left)
              value.Set(m_clPosition4);
            else if (Dimensions.IsTilting && m_eBucketAutoReference == eEquipmentReference.Middle)
              value = m_clPosition3.MidPoint(m_clPosition4);
            else
              value.Set(m_clPosition3);
            break;
        }
        return value;
      }
    }
    /**Return the middle point between both planes which are defined with the bucket sensor values. */
    public Point3D ActualMidPoint
    {
      get
      {
        // Halfway between the right and left tip corners.
        Point3D value = m_clPosition3.MidPoint(m_clPosition4);
        return value;
      }
    }

    [XmlIgnore]
    /**The actual position of the bucket tip (Z = max) left side viewed from operator position (view from behind the excavator ) */
    public Point3D LoeffelSpitzeLinks
    {
      get
      {
        return m_clPosition4;
      }
      set
      {
        m_clPosition4 = value;
      }
    }

    [XmlIgnore]
    /**Return the actual measured angle in rad. */
    public double LoeffelMeasuredAngleRad
    {
      get
      {
        return m_dLoeffelMeasured_X_Rad;
      }
    }

    [XmlIgnore]
    /**Return the actual measured tilt rotation in rad. */
    public double TiltRotationRad
    {
      get
      {
        return m_dTiltRotation_Rad;
      }
    }

    /*Returns the actual tilting angle of the bucket. Please call RecalculateGeometry() first. */
    public double ActualInclination(eAldenorUnitAngle eUnitAngle)
    {
      // Bucket width is the 3D distance between the corners. A zero width returns 0 rather than
      // dividing by zero.
      double dBucketWidth = m_clPosition4.Distance3D(m_clPosition3);
      if (dBucketWidth == 0)
        return 0;
      double dOverheight = m_clPosition3.Z - m_clPosition4.Z;
      // Gives asin of the height difference over the width, which is positive when the right
      // corner is higher. Example: width 2 and right corner 1 higher gives asin(0.5), which is 30
      // degrees. The ratio cannot exceed 1 because the Z gap is never longer than the distance.
      double dTiltAngle = Math.Asin(dOverheight / dBucketWidth);
      if (eUnitAngle == eAldenorUnitAngle.Rad)
        return dTiltAngle;

      return aldenorGeo.Rad2Angle(dTiltAngle, eUnitAngle);
    }

    private double CheckAngleDegree(double dAngleToCheck)
    {
      double dAngle = dAngleToCheck;

      // Wraps the angle into [0, 360). For example -30 becomes 330 and 725 becomes 5.
      while (dAngle >= 360)
        dAngle -= 360;
      while (dAngle < 0)
        dAngle += 360;
      return dAngle;
    }

    public double SimulationTiltAngle(double dOberwagenNeigung_Y, double _dLoeffelNeigungX, double _dLoeffelNeigungY, double _dRotation, eAldenorUnitAngle _eUnitAngle)
    {
      double dTiltAngle = 0;
      // Gives 0 unless the bucket is tilting or carries a tiltrotator.
      if (!Dimensions.IsTilting && !Dimensions.WithTiltrotator)
        return dTiltAngle;

      // An input of exactly 90, compared in the caller's unit, is replaced by 89.9 before
      // conversion.
      double dLoeffelMeasured_X_Rad = aldenorGeo.Angle2Rad(_dLoeffelNeigungX == 90 ? 89.9 : _dLoeffelNeigungX, _eUnitAngle);
      double dLoeffelMeasured_Y_Rad = aldenorGeo.Angle2Rad(_dLoeffelNeigungY, _eUnitAngle);

      double cosX = Math.Cos(dLoeffelMeasured_X_Rad);
      double sinY = Math.Sin(dLoeffelMeasured_Y_Rad);

      // The tilt is asin(sin Y · cos X), returned in the caller's unit. Example: X = 60 and Y = 30
      // degrees gives 0.5 · 0.5 = 0.25, so about 14.48 degrees.
      dTiltAngle = sinY * cosX;
      dTiltAngle = Math.Asin(dTiltAngle);
      dTiltAngle = aldenorGeo.Rad2Angle(dTiltAngle, _eUnitAngle);
      return dTiltAngle;
    }


    /// <summary>
    /// Rotates clPoint in place about the line from start to end, using the matrix from
    /// CL_aldenorMatrix.RotationLine_3D.
    /// </summary>
    private void Rotation_2P_Achse(Point3D clPoint, Point3D clStartPunkt, Point3D clEndPunkt, double dRotation_Rad)
    {
      double dRotationWinkel = dRotation_Rad;

      CL_aldenorMatrix clMatrix;
      clMatrix = CL_aldenorMatrix.RotationLine_3D(clStartPunkt, clEndPunkt, dRotationWinkel);
      Point3D clErgebnis = clMatrix.Multiply(clPoint);
      clPoint.Set(clErgebnis);
    }

    internal void SetPosition_V1(Cl_Boom clStiel, double dOberwagenNeigung_Y, eAldenorUnitAngle _eUnitAngle)
    {
      double dStielWinkel = 0;
      double dStielWinkel_Gamma = 0;
      double dStielWinkel_Beta0 = 0;
      double dStielWinkel_Beta1 = 0;
      double dStielWinkel_Beta2 = 0;
      double dStielWinkel_GG2H = 0;
      double dStielWinkel_GG2FH = 0;
      double dStielWinkel_GG2H_G2FH = 0;
      double dStielWinkel_BGD_Beta3_Degree = 0;
      double dStielMeasured_Rad = 0;

      eAldenorUnitAngle eTempAngleUnit = eAldenorUnitAngle.Degree;

      try
      {
        //Calculate Angle GG2-H
        if (m_clDimensions.m_bDistinctSensorX)
        {
          // Example: a calibrated reading of 30 gives 60. With an HGJ delta of 10 that becomes 70
          // degrees, or 1.2217 rad, so m_dNormalizedRotationPos1Rad is about 1.920.
          dStielWinkel = 90 - clStiel.WinkelCalibration2.NormalizedAngleDegree(m_dLoeffelMeasured_X_Degree, dOberwagenNeigung_Y, eTempAngleUnit);
          dStielWinkel_BGD_Beta3_Degree = dStielWinkel + m_clDimensions.m_dWinkel_HGJ_Delta_Degree;
          dStielWinkel_GG2H_G2FH = aldenorGeo.Angle2Rad(dStielWinkel_BGD_Beta3_Degree, eTempAngleUnit);
          m_dNormalizedRotationPos1Rad = Math.PI - dStielWinkel_GG2H_G2FH;

        }
        else
        {
          try
          {
            // Otherwise the angle is the bucket reading minus the arm reading plus the arm's
            // Beta3. It is wrapped into [0, 360) and clamped to [0, 180] so the cosine-law steps
            // get a triangle angle.
            dStielWinkel_Beta0 = clStiel.WinkelCalibration2.NormalizedAngle(m_dLoeffelMeasured_X_Degree, dOberwagenNeigung_Y, eTempAngleUnit) - clStiel.WinkelCalibration.NormalizedAngle(m_dStielMeasured_X_Degree, dOberwagenNeigung_Y, eTempAngleUnit) + clStiel.m_clDimensions.m_dWinkel_BGD_Beta3_Degree;
            dStielWinkel_Beta0 = CheckAngleDegree(dStielWinkel_Beta0);

            if (dStielWinkel_Beta0 > 180)
              dStielWinkel_Beta0 = 180;
            if (dStielWinkel_Beta0 < 0)
              dStielWinkel_Beta0 = 0;

            //Calculate Sinus,...
            dStielWinkel_Gamma = aldenorGeo.Angle2Rad(dStielWinkel_Beta0, eTempAngleUnit);
            // The Cl_Boom.CosinusSatz helpers combine arm lengths DF, DG and FH and bucket length
            // GH with that angle. The two angles GG2H and GG2FH are then added together in
            // degrees.
            dStielWinkel_Beta1 = Cl_Boom.CosinusSatz2(clStiel.m_clDimensions.m_dLength_DF, clStiel.m_clDimensions.m_dLength_DG, dStielWinkel_Gamma);
            dStielWinkel_Beta2 = Cl_Boom.CosinusSatz1(clStiel.m_clDimensions.m_dLength_FH, m_clDimensions.m_dLength_GH, dStielWinkel_Beta1);
            dStielWinkel_GG2H = Cl_Boom.CosinusSatz1(clStiel.m_clDimensions.Length_DG, dStielWinkel_Beta1, clStiel.m_clDimensions.Length_DF);
            dStielWinkel_GG2FH = Cl_Boom.CosinusSatz1(m_clDimensions.m_dLength_GH, dStielWinkel_Beta1, clStiel.m_clDimensions.Length_FH);
            dStielWinkel_GG2H_G2FH = aldenorGeo.Rad2Angle(dStielWinkel_GG2H, eTempAngleUnit) + aldenorGeo.Rad2Angle(dStielWinkel_GG2FH, eTempAngleUnit);
            // Final angle is 270 minus the calibrated arm reading, plus Beta3, plus the GG2H and
            // GG2FH sum.
            dStielWinkel = 270 - clStiel.WinkelCalibration.NormalizedAngleDegree(m_dStielMeasured_X_Degree, dOberwagenNeigung_Y, eTempAngleUnit) + clStiel.m_clDimensions.m_dWinkel_BGD_Beta3_Degree + dStielWinkel_GG2H_G2FH;

          }

          catch (Exception)
          {
            // If anything in the chain throws, the previous angle is reused. Either way the result
            // is stored for the next call.
            dStielWinkel = m_dBetaVertLast;

          }
          m_dBetaVertLast = dStielWinkel;

          // The HGJ delta is added when the bucket sensor is on the right and subtracted
          // otherwise. The distinct-sensor path always adds it.
          dStielWinkel_BGD_Beta3_Degree = clStiel.BucketSensorRight ? dStielWinkel + m_clDimensions.m_dWinkel_HGJ_Delta_Degree : dStielWinkel - m_clDimensions.m_dWinkel_HGJ_Delta_Degree;

          dStielWinkel_GG2H_G2FH = aldenorGeo.Angle2Rad(dStielWinkel_BGD_Beta3_Degree, eTempAngleUnit);
          m_dNormalizedRotationPos1Rad = Math.PI - dStielWinkel_GG2H_G2FH;

        }

        m_clPosition1.Set(clStiel.m_clPosition2);
        m_clPosition2a.Set(clStiel.m_clPosition2);
        // Position2 hangs Distance_GG2 straight below Position1 before any rotation.
        m_clPosition2a.Z -= Dimensions.Distance_GG2;


        m_clPosition3.Set(m_clPosition1);
        m_clPosition4.Set(m_clPosition1);

        // Unrotated pose: both corners sit Length_GI back in X and Length_IJ down in Z from
        // Position1, and half the width apart on either side in Y.
        m_clPosition3.X -= m_clDimensions.Length_GI;
        m_clPosition3.Y -= m_clDimensions.m_dBreite * 0.5;
        m_clPosition3.Z -= m_clDimensions.Length_IJ;

        m_clPosition4.X -= m_clDimensions.Length_GI;
        m_clPosition4.Y += m_clDimensions.m_dBreite * 0.5;
        m_clPosition4.Z -= m_clDimensions.Length_IJ;

        // Z-Rotation Oberwagen
        double dStielWinkel_GJVert = dStielWinkel_BGD_Beta3_Degree - 180 - Dimensions.m_dWinkel_GvertJ_Degree;
        double dStielWinkel_GJVert_Rad = aldenorGeo.Angle2Rad(-dStielWinkel_GJVert, eAldenorUnitAngle.Degree);


        //Quickhitch
        if (Dimensions.IsTilting)
        {
          try
          {

            // With normalizing on, this is asin(sin t / cos a), where a is the GJ angle. For
            // example t = 30 and a = 45 degrees give 0.5 / 0.7071 = 0.7071, so 45 degrees. A ratio
            // above 1 gives NaN.
            double dTempTilt = m_clTiltCalibration.NormalizedAngleRad(m_dLoeffelMeasured_Y_Rad, eAldenorUnitAngle.Rad);
            if (m_bTiltNormalizeNull)
              m_dNeigung_Y_NormNull_Rad = Math.Asin(Math.Sin(dTempTilt) / Math.Sin(Math.PI / 2 - dStielWinkel_GJVert_Rad));
            else
              m_dNeigung_Y_NormNull_Rad = dTempTilt;

            // On NaN, both the tilt and the rotation angle go back to their last finite pair.
            // Otherwise the new pair is stored as the last one.
            if (double.IsNaN(m_dNeigung_Y_NormNull_Rad))
            {
              m_dNeigung_Y_NormNull_Rad = m_dNeigung_Y_NormNull_RadLast;
              m_dNormalizedRotationPos1Rad = m_dNormalizedRotationPos1RadLast;
            }
            else
            {
              m_dNeigung_Y_NormNull_RadLast = m_dNeigung_Y_NormNull_Rad;
              m_dNormalizedRotationPos1RadLast = m_dNormalizedRotationPos1Rad;
            }

            m_dNeigung_Y_NormNull_Degree = aldenorGeo.Rad2Angle(m_dNeigung_Y_NormNull_Rad, eAldenorUnitAngle.Degree);

            // In V1 the tilt about X through Position2 comes first, then any nonzero tilt rotation
            // about Z through the same point.
            m_clPosition3.Rotation_X_Axis(m_clPosition2a, m_dNeigung_Y_NormNull_Rad);
            m_clPosition4.Rotation_X_Axis(m_clPosition2a, m_dNeigung_Y_NormNull_Rad);

            if (m_dTiltRotation_Rad != 0)
            {
              m_clPosition3.Rotation_Z_Axis(m_clPosition2a, m_dTiltRotation_Rad);
              m_clPosition4.Rotation_Z_Axis(m_clPosition2a, m_dTiltRotation_Rad);
            }
          }
          catch { }
        }

        // The arm-angle rotation about Y through Position1 comes after the tilt, so the tilt acts
        // on the bucket's own pose before it is swung.
        m_clPosition3.Rotation_Y_Axis(m_clPosition1, dStielWinkel_GJVert_Rad);
        m_clPosition4.Rotation_Y_Axis(m_clPosition1, dStielWinkel_GJVert_Rad);

        // Without tilting, the Oberwagen Y angle in the caller's unit becomes an X rotation about
        // Position1. When tilting, this step is skipped.
        if (!Dimensions.IsTilting && dOberwagenNeigung_Y != 0)
        {

          double dOberwagenNeigungY_Rad = aldenorGeo.Angle2Rad(dOberwagenNeigung_Y, _eUnitAngle);
          m_clPosition3.Rotation_X_Axis(m_clPosition1, dOberwagenNeigungY_Rad);
          m_clPosition4.Rotation_X_Axis(m_clPosition1, dOberwagenNeigungY_Rad);
        }

      }
      catch { }
    }

    /// <summary>
    /// Derives the bucket angle like V1's distinct-sensor path. It then builds the chain G to GS to
    /// GRP and GTR from dimension offsets, both in world coordinates and in a copy with G at the
    /// origin, and rotates the world chain and corners about G.
    /// </summary>
    internal void SetPosition_V2(Cl_Boom clStiel, double dOberwagenNeigung_Y, eAldenorUnitAngle _eUnitAngle)
    {
      double dStielWinkel = 0;
      double dStielWinkel_BGD_Beta3_Deg = 0;
      double dStielWinkel_GG2H_G2FH = 0;

      eAldenorUnitAngle eAngleUnit = eAldenorUnitAngle.Degree;

      try
      {
        // G
        dStielWinkel = 90 - clStiel.WinkelCalibration2.NormalizedAngleDegree(m_dLoeffelMeasured_X_Degree, dOberwagenNeigung_Y, eAngleUnit);
        dStielWinkel_BGD_Beta3_Deg = dStielWinkel + m_clDimensions.m_dWinkel_HGJ_Delta_Degree;
        dStielWinkel_GG2H_G2FH = aldenorGeo.Angle2Rad(dStielWinkel_BGD_Beta3_Deg, eAngleUnit);
        m_dNormalizedRotationPos1Rad = Math.PI - dStielWinkel_GG2H_G2FH;

        // G is the arm's m_clPosition2. GS is offset from G, and GRP and GTR are each offset from
        // GS.
        m_clQuickHitch.m_clPoint_G.Set(clStiel.m_clPosition2);

        m_clQuickHitch.m_clPoint_GS.Set(clStiel.m_clPosition2);
        m_clQuickHitch.m_clPoint_GS.Add(m_clDimensions.m_clQuickHitchDimensions.m_clOffset_G_GS);

        m_clTiltRotator.m_clPoint_GS.Set(m_clQuickHitch.m_clPoint_GS);
        m_clTiltRotator.m_clPoint_GRP.Set(m_clQuickHitch.m_clPoint_GS);
        m_clTiltRotator.m_clPoint_GTR.Set(m_clQuickHitch.m_clPoint_GS);

        m_clTiltRotator.m_clPoint_GRP.Add(m_clDimensions.m_clTiltRotatorDimensions.m_clOffset_GS_GRP);
        m_clTiltRotator.m_clPoint_GTR.Add(m_clDimensions.m_clTiltRotatorDimensions.m_clOffset_GS_GTR);

        // The _0 copies repeat the chain with G at the origin, and nothing below rotates them.
        m_clQuickHitch.m_clPoint_G_0.Set(0, 0, 0);
        m_clQuickHitch.m_clPoint_GS_0.Set(m_clDimensions.m_clQuickHitchDimensions.m_clOffset_G_GS);

        m_clTiltRotator.m_clPoint_GS_0.Set(m_clQuickHitch.m_clPoint_GS_0);
        m_clTiltRotator.m_clPoint_GRP_0.Set(m_clQuickHitch.m_clPoint_GS_0);
        m_clTiltRotator.m_clPoint_GTR_0.Set(m_clQuickHitch.m_clPoint_GS_0);
        m_clTiltRotator.m_clPoint_GRP_0.Add(m_clDimensions.m_clTiltRotatorDimensions.m_clOffset_GS_GRP);
        m_clTiltRotator.m_clPoint_GTR_0.Add(m_clDimensions.m_clTiltRotatorDimensions.m_clOffset_GS_GTR);

        m_clPosition1.Set(m_clTiltRotator.m_clPoint_GTR);
        m_clPosition1_0.Set(m_clTiltRotator.m_clPoint_GTR_0);
        // Position2 is GRP with a tiltrotator, Distance_GG2 below Position1 when only tilting, and
        // Position1 itself otherwise.
        if (m_clDimensions.m_bWithTiltrotator)
        {
          m_clPosition2a.Set(m_clTiltRotator.m_clPoint_GRP);
          m_clPosition2a_0.Set(m_clTiltRotator.m_clPoint_GRP_0);
        }
        else if (m_clDimensions.m_bIsTilting)
        {
          m_clPosition2a.Set(m_clPosition1);
          m_clPosition2a.Z -= Dimensions.Distance_GG2;
          m_clPosition2a_0.Set(m_clPosition1_0);
          m_clPosition2a_0.Z -= Dimensions.Distance_GG2;
        }
        else
          m_clPosition2a.Set(m_clPosition1);

        m_clPosition3.Set(m_clPosition1);
        m_clPosition4.Set(m_clPosition1);

        m_clPosition3.X -= m_clDimensions.Length_GI;
        m_clPosition3.Y -= m_clDimensions.m_dBreite * 0.5;
        m_clPosition3.Z -= m_clDimensions.Length_IJ;

        m_clPosition4.X -= m_clDimensions.Length_GI;
        m_clPosition4.Y += m_clDimensions.m_dBreite * 0.5;
        m_clPosition4.Z -= m_clDimensions.Length_IJ;

        // Z-Rotation Oberwagen
        double dStielWinkel_GJVert = dStielWinkel_BGD_Beta3_Deg - 180 - Dimensions.m_dWinkel_GvertJ_Degree;
        double dStielWinkel_GJVert_Rad = aldenorGeo.Angle2Rad(-dStielWinkel_GJVert, eAldenorUnitAngle.Degree);

        //Quickhitch
        if (m_clDimensions.m_bWithTiltrotator || m_clDimensions.m_bIsTilting)
        {
          try
          {
            // Unlike V1, the Z tilt rotation runs before the X tilt, and both turn about
            // Position2.
            if (m_dTiltRotation_Rad != 0)
            {
              try
              {
                m_clPosition3.Rotation_Z_Axis(m_clPosition2a, m_dTiltRotation_Rad);
                m_clPosition4.Rotation_Z_Axis(m_clPosition2a, m_dTiltRotation_Rad);
              }
              catch { }
            }
            // Same tilt correction and NaN fallback as in SetPosition_V1.
            double dTempTilt = m_clTiltCalibration.NormalizedAngleRad(m_dLoeffelMeasured_Y_Rad, eAldenorUnitAngle.Rad);
            if (m_bTiltNormalizeNull)
              m_dNeigung_Y_NormNull_Rad = Math.Asin(Math.Sin(dTempTilt) / Math.Sin(Math.PI / 2 - dStielWinkel_GJVert_Rad));
            else
              m_dNeigung_Y_NormNull_Rad = dTempTilt;

            if (double.IsNaN(m_dNeigung_Y_NormNull_Rad))
            {
              m_dNeigung_Y_NormNull_Rad = m_dNeigung_Y_NormNull_RadLast;
              m_dNormalizedRotationPos1Rad = m_dNormalizedRotationPos1RadLast;
            }
            else
            {
              m_dNeigung_Y_NormNull_RadLast = m_dNeigung_Y_NormNull_Rad;
              m_dNormalizedRotationPos1RadLast = m_dNormalizedRotationPos1Rad;
            }

            m_dNeigung_Y_NormNull_Degree = aldenorGeo.Rad2Angle(m_dNeigung_Y_NormNull_Rad, eAldenorUnitAngle.Degree);


            m_clPosition3.Rotation_X_Axis(m_clPosition2a, m_dNeigung_Y_NormNull_Rad);
            m_clPosition4.Rotation_X_Axis(m_clPosition2a, m_dNeigung_Y_NormNull_Rad);

          }
          catch { }

        }

        // The Y rotation turns about G rather than Position1 and also moves the hitch and tilt
        // rotator points, so the whole chain swings with the corners.
        m_clQuickHitch.m_clPoint_GS.Rotation_Y_Axis(m_clQuickHitch.m_clPoint_G, dStielWinkel_GJVert_Rad);
        m_clTiltRotator.m_clPoint_GS.Rotation_Y_Axis(m_clQuickHitch.m_clPoint_G, dStielWinkel_GJVert_Rad);
        m_clTiltRotator.m_clPoint_GRP.Rotation_Y_Axis(m_clQuickHitch.m_clPoint_G, dStielWinkel_GJVert_Rad);
        m_clTiltRotator.m_clPoint_GTR.Rotation_Y_Axis(m_clQuickHitch.m_clPoint_G, dStielWinkel_GJVert_Rad);
        m_clPosition3.Rotation_Y_Axis(m_clQuickHitch.m_clPoint_G, dStielWinkel_GJVert_Rad);
        m_clPosition4.Rotation_Y_Axis(m_clQuickHitch.m_clPoint_G, dStielWinkel_GJVert_Rad);


        // Without tilting, the Oberwagen angle is an X rotation about G, applied to every chain
        // point and both corners.
        if (!Dimensions.IsTilting && dOberwagenNeigung_Y != 0)
        {

          double dOberwagenNeigungY_Rad = aldenorGeo.Angle2Rad(dOberwagenNeigung_Y, _eUnitAngle);
          m_clQuickHitch.m_clPoint_GS.Rotation_X_Axis(m_clQuickHitch.m_clPoint_G, dOberwagenNeigungY_Rad);
          m_clTiltRotator.m_clPoint_GS.Rotation_X_Axis(m_clQuickHitch.m_clPoint_G, dOberwagenNeigungY_Rad);
          m_clTiltRotator.m_clPoint_GRP.Rotation_X_Axis(m_clQuickHitch.m_clPoint_G, dOberwagenNeigungY_Rad);
          m_clTiltRotator.m_clPoint_GTR.Rotation_X_Axis(m_clQuickHitch.m_clPoint_G, dOberwagenNeigungY_Rad);

          m_clPosition3.Rotation_X_Axis(m_clQuickHitch.m_clPoint_G, dOberwagenNeigungY_Rad);
          m_clPosition4.Rotation_X_Axis(m_clQuickHitch.m_clPoint_G, dOberwagenNeigungY_Rad);
        }

      }
      catch { }

    }
    /// <summary>
    /// Entry point: stores the measured angles in both units, then runs the versioned geometry. Any
    /// exception is swallowed, leaving the fields at whatever values were reached.
    /// </summary>
    internal void SetPosition(Cl_Boom clStiel, double _dStielNeigungX, double dOberwagenNeigung_Y, double _dLoeffelNeigungX, double _dLoeffelNeigungY, double _dTiltRotation, eAldenorUnitAngle _eUnitAngle)
    {

      //Setting the measured angles. Angles will be normalized in the next steps.
      try
      {
        m_dStielMeasured_X_Degree = _dStielNeigungX;
        m_dLoeffelMeasured_X_Degree = _dLoeffelNeigungX;
        m_dLoeffelMeasured_Y_Degree = _dLoeffelNeigungY;
        m_dTiltRotation_Degree = _dTiltRotation;
        // Each angle is converted from the caller's unit to radians. For a unit other than
        // degrees, the degree fields are rebuilt from the radians so they never hold values in a
        // foreign unit.
        m_dStielMeasured_X_Rad = aldenorGeo.Angle2Rad(_dStielNeigungX, _eUnitAngle);
        m_dLoeffelMeasured_X_Rad = aldenorGeo.Angle2Rad(_dLoeffelNeigungX, _eUnitAngle);
        m_dLoeffelMeasured_Y_Rad = aldenorGeo.Angle2Rad(_dLoeffelNeigungY, _eUnitAngle);
        m_dTiltRotation_Rad = aldenorGeo.Angle2Rad(_dTiltRotation, _eUnitAngle);

        if (_eUnitAngle != eAldenorUnitAngle.Degree)
        {
          m_dStielMeasured_X_Degree = aldenorGeo.Rad2Angle(m_dStielMeasured_X_Rad, eAldenorUnitAngle.Degree);
          m_dLoeffelMeasured_X_Degree = aldenorGeo.Rad2Angle(m_dLoeffelMeasured_X_Rad, eAldenorUnitAngle.Degree);
          m_dLoeffelMeasured_Y_Degree = aldenorGeo.Rad2Angle(m_dLoeffelMeasured_Y_Rad, eAldenorUnitAngle.Degree);
          m_dTiltRotation_Degree = aldenorGeo.Rad2Angle(m_dTiltRotation_Rad, eAldenorUnitAngle.Degree);

        }

        // Version 1 selects SetPosition_V1 and any other value selects SetPosition_V2. The
        // Oberwagen angle is passed on still in the caller's unit.
        if (m_clDimensions.m_nVersion == 1)
          SetPosition_V1(clStiel, dOberwagenNeigung_Y, _eUnitAngle);
        else
          SetPosition_V2(clStiel, dOberwagenNeigung_Y, _eUnitAngle);
      }
      catch
      {

      }
    }

  }
}
