/*
 * Holds a bucket's flags, lengths and angles together with nested quick hitch and tiltrotator
 * dimension objects, and copies them between instances. Turning on the quick hitch or tiltrotator
 * flag also turns on other flags, so the order in which flags are assigned changes the result.
 * XmlSerializer works on the public read/write properties. Fields with no public property, such as
 * the version, the GvertJ angles and the nested dimension objects, are not written to XML, and
 * neither are the XmlIgnore properties. Clone and CopyTo carry every field.
 */
using System.Xml.Serialization;


namespace talreLia
{
    /// <summary>
    /// This class holds the dimensions for a bucket.
    /// </summary>
    public class Cl_BucketDimensions
    {
    #region members  
  
        /// <summary>
        /// The four flags are plain fields, but the WithQuickHitch and WithTiltrotator setters
        /// change DistinctSensorX and m_bWithQuickHitch, so setting flags through the properties is
        /// not the same as writing these fields.
        /// </summary>
        internal bool    m_bIsTilting;
        internal bool    m_bDistinctSensorX;
        internal bool    m_bWithQuickHitch;
        internal bool    m_bWithTiltrotator;
        internal double  m_dBreite;
        internal double  m_dLength_GH;
        internal double  m_dLength_GI;
        internal double  m_dLength_GJ;
        internal double  m_dLength_GF;
        internal double  m_dLength_BJ;
        internal double  m_dLength_G2J;
        internal double  m_dLength_KJ;
        internal double  m_dLength_IJ;
        internal double  m_dDist_GG2;
        internal double  m_dWinkel_HGJ_Delta_Degree;
        /// <summary>
        /// No property exposes the two GvertJ fields or m_nVersion, so they are reached only
        /// through internal access here, and CopyTo copies them.
        /// </summary>
        internal double  m_dWinkel_GvertJ_Degree;
        internal double  m_dWinkel_GvertJ_Rad;
        /// <summary>
        /// Set only by this initializer, not by the constructor body. Its only other write is in
        /// CopyTo.
        /// </summary>
        internal int     m_nVersion                   = 0;
        /// <summary>
        /// Created in the constructor and never replaced in this class. CopyTo fills them through
        /// Set, so references to them held elsewhere stay tied to this instance.
        /// </summary>
        internal Cl_QuickHitchDimensions m_clQuickHitchDimensions;
        internal Cl_TiltRotatorDimensions m_clTiltRotatorDimensions;
    #endregion members
    #region constructor

    //constructor
    public Cl_BucketDimensions()
    {
      m_bIsTilting    = false;
      m_bWithQuickHitch    = false;
      m_bWithTiltrotator    = false;
      m_bDistinctSensorX = false;
      // Width starts at 1 while every length and angle starts at 0.
      m_dBreite       = 1.0f;
      m_dLength_GH    = 0;
      m_dLength_GI    = 0;
      m_dLength_GJ    = 0;
      m_dLength_GF    = 0;
      m_dLength_BJ    = 0;
      m_dLength_KJ    = 0;
      m_dLength_IJ    = 0;
      m_dLength_G2J   = 0;
      m_dDist_GG2     = 0;
      m_dWinkel_HGJ_Delta_Degree = 0;
      m_dWinkel_GvertJ_Degree = 0;
      m_dWinkel_GvertJ_Rad    = 0;
      // The nested objects are allocated here so that CopyTo can call Set on a target's objects
      // without checking for null.
      m_clQuickHitchDimensions = new Cl_QuickHitchDimensions();
      m_clTiltRotatorDimensions = new Cl_TiltRotatorDimensions();
    }

  #endregion constructor
    #region public properties
    public bool IsTilting
    { get { return m_bIsTilting; }
      set { m_bIsTilting = value; }
    }//public bool IsTilting
    public bool WithQuickHitch
    {
      get { return m_bWithQuickHitch; }
      set 
      { m_bWithQuickHitch = value;
        // Turning the quick hitch on forces DistinctSensorX true. Turning it off leaves
        // DistinctSensorX as it was.
        if(m_bWithQuickHitch) DistinctSensorX = true;
      }
    }//public bool WithQuickHitch

    public bool WithTiltrotator
    {
      get { return m_bWithTiltrotator; }
      set
      {
        // Turning the tiltrotator off clears only this flag. Example: WithTiltrotator = true, then
        // WithTiltrotator = false, leaves WithQuickHitch and DistinctSensorX both true.
        m_bWithTiltrotator = value;
        if (m_bWithTiltrotator)
        { DistinctSensorX   = true;
          // Writes the field directly, so the WithQuickHitch setter does not run. Its one side
          // effect, DistinctSensorX = true, is already done on the line above.
          m_bWithQuickHitch = true;
        }
      }
    }//public bool WithTiltrotator
    public bool DistinctSensorX
    { get { return m_bDistinctSensorX;  }
      set { m_bDistinctSensorX = value; } 
    }//public bool DistinctSensorX
    public double Width
    {
      get { return m_dBreite; }
      set { m_dBreite = value; }
    }//public double Width
    public double Length_GH
    {
      get { return m_dLength_GH; }
      set { m_dLength_GH = value;  }
    }//public double Length_GH
    public double Length_GI
    {
      get { return m_dLength_GI; }
      set { m_dLength_GI = value; }
    }//public double Length_GI
    public double Length_GJ
    {
      get { return m_dLength_GJ; }
      set { m_dLength_GJ = value; }
    }//public double Length_GJ
    public double Length_GF
    {
      get { return m_dLength_GF; }
      set { m_dLength_GF = value; }
    }//public double Length_GF
    public double Length_BJ
    {
      get { return m_dLength_BJ; }
      set { m_dLength_BJ = value; }
    }//public double Length_BJ
    public double Length_KJ
    {
      get { return m_dLength_KJ; }
      set { m_dLength_KJ = value; }
    }//public double Length_KJ
    /// <summary>
    /// XmlIgnore keeps this and the next three properties out of XML. After deserialization they
    /// hold the constructor's 0.
    /// </summary>
    [XmlIgnore]
    public double Length_IJ
    {
      get { return m_dLength_IJ; }
      set { m_dLength_IJ = value; }
    }//public double Length_IJ
    [XmlIgnore]
    public double Length_G2J
    {
      get { return m_dLength_G2J; }
      set { m_dLength_G2J = value; }
    }//public double Length_G2J
    [XmlIgnore]
    public double Distance_GG2
    {
      get { return m_dDist_GG2; }
      set { m_dDist_GG2 = value; }
    }//public double Distance_GG2
    [XmlIgnore]
    public double Angle_HGJ_Delta
    {
      get { return m_dWinkel_HGJ_Delta_Degree; }
      set { m_dWinkel_HGJ_Delta_Degree = value; }
    }//public double Angle_HGJ_Delta
  #endregion public properties
  #region public method

    /// <summary>
    /// Starts from a constructed instance so the clone has its own nested dimension objects, which
    /// CopyTo then fills.
    /// </summary>
    public Cl_BucketDimensions Clone()
  {
    Cl_BucketDimensions clClone = new Cl_BucketDimensions();
  
    CopyTo(clClone);
    return(clClone);
  }//public Cl_BucketDimensions Clone()
  
  public void CopyTo(Cl_BucketDimensions clTargetDim)
  {
    // A null target throws NullReferenceException here, before any field is written.
    clTargetDim.m_nVersion      = m_nVersion;
    clTargetDim.m_bIsTilting    = m_bIsTilting;
    clTargetDim.m_bWithQuickHitch    = m_bWithQuickHitch;
    clTargetDim.m_bWithTiltrotator    = m_bWithTiltrotator; 
    clTargetDim.m_bDistinctSensorX    = m_bDistinctSensorX;
    clTargetDim.m_dBreite       = m_dBreite;
    clTargetDim.m_dLength_GH    = m_dLength_GH;
    clTargetDim.m_dLength_GI    = m_dLength_GI;
    clTargetDim.m_dLength_GJ    = m_dLength_GJ;
    clTargetDim.m_dLength_GF    = m_dLength_GF;
    clTargetDim.m_dLength_BJ    = m_dLength_BJ;
    clTargetDim.m_dLength_KJ    = m_dLength_KJ;
    clTargetDim.m_dLength_IJ    = m_dLength_IJ;
    clTargetDim.m_dLength_G2J   = m_dLength_G2J;
    clTargetDim.m_dDist_GG2     = m_dDist_GG2;
    clTargetDim.m_dWinkel_HGJ_Delta_Degree = m_dWinkel_HGJ_Delta_Degree;
    clTargetDim.m_dWinkel_GvertJ_Degree = m_dWinkel_GvertJ_Degree;
    clTargetDim.m_dWinkel_GvertJ_Rad= m_dWinkel_GvertJ_Rad;
    // Set copies values into the target's existing nested objects instead of sharing this
    // instance's objects, so later changes to either side do not reach the other.
    clTargetDim.m_clQuickHitchDimensions.Set(m_clQuickHitchDimensions);
    clTargetDim.m_clTiltRotatorDimensions.Set(m_clTiltRotatorDimensions);
  }//public void CopyTo(Cl_BucketDimensions clTargetDim)
  #endregion public method
  }//public class Cl_BucketDimensions
}//namespace talreLia
