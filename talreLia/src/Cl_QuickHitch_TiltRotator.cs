/*
 * Holds the dimensions of a quick hitch and a tiltrotator and draws both components into a
 * VectorDraw document. The two dimension classes keep Point3D offsets plus a width and length.
 * Their getters return the stored points, while their setters copy values into them. The component
 * classes hand out copies of their dimensions and points. Each tracked point is drawn as a debug
 * sphere that is created on the first call and moved by the change in position on later calls.
 * Insert places blocks scaled to the length and width, with heights taken from the Z offsets, and
 * tracks them so Delete_DrawingItems can erase them before the next Insert.
 */
using System.Drawing;
using System.Xml.Serialization;
using aldenor.GEO;
using aldenor.VDRAW;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace talreLia
{
    /// <summary>
    /// This class holds the dimensions for a quick hitch.
    /// </summary>
    public class Cl_QuickHitchDimensions
    {
        #region members  
        /// <summary>
        /// IsNullOrEmpty tests only this offset, and Insert uses its negated Z as the block's Z
        /// scale.
        /// </summary>
        internal Point3D m_clOffset_G_GS    = null;
        internal double  m_dWidth           = 0;
        internal double  m_dLength          = 0;
        /// <summary>
        /// Added to the insert point only when the block is drawn. IsNullOrEmpty does not look at
        /// it.
        /// </summary>
        internal Point3D m_clDrawingOffset_G = null;
        #endregion members
        #region constructor
        //constructor
        public Cl_QuickHitchDimensions()
        {
            m_clOffset_G_GS    = new Point3D();
            m_clDrawingOffset_G = new Point3D();
            // Width and length start at 0.3, the same values Clear restores.
            m_dWidth           = 0.3;
            m_dLength          = 0.3;
        }
        #endregion constructor
        #region public methods
        /// <summary>
        /// The clone gets its own Point3D objects, filled through Set, so no point is shared
        /// between the copy and the source.
        /// </summary>
        public Cl_QuickHitchDimensions Clone()
        { Cl_QuickHitchDimensions clClone = new Cl_QuickHitchDimensions();
          clClone.m_clOffset_G_GS.Set(this.m_clOffset_G_GS);
          clClone.m_clDrawingOffset_G.Set(this.m_clDrawingOffset_G);
          clClone.m_dWidth  = this.m_dWidth;
          clClone.m_dLength = this.m_dLength;
          return clClone;
        }//public Cl_QuickHitchDimensions Clone()
        /// <summary>
        /// Copies values into the existing Point3D objects instead of taking the source's
        /// references, so code already holding Offset_G_GS or DrawingOffset_G keeps seeing this
        /// instance. A null source throws NullReferenceException at the first member access.
        /// </summary>
        public void Set(Cl_QuickHitchDimensions clFromDimensions)
        { m_clOffset_G_GS.Set(clFromDimensions.m_clOffset_G_GS);
          m_clDrawingOffset_G.Set(clFromDimensions.m_clDrawingOffset_G);
          m_dWidth  = clFromDimensions.m_dWidth;
          m_dLength = clFromDimensions.m_dLength;
        }//public void Set(Cl_QuickHitchDimensions clFromDimensions)
        /// <summary>
        /// Restores the constructor state, including the 0.3 sizes rather than zero.
        /// </summary>
        public void Clear()
        { m_clOffset_G_GS.Set(0,0,0);
          m_clDrawingOffset_G.Set(0, 0, 0);
          m_dWidth       = 0.3;
          m_dLength      = 0.3;
        }//public void Clear()
        #endregion public methods
        #region public properties
        /// <summary>
        /// The getter returns the stored point itself, so changing the returned Point3D changes
        /// these dimensions. The setter copies into the stored point rather than replacing it.
        /// </summary>
        public Point3D Offset_G_GS
        { get { return m_clOffset_G_GS;  }
          set { m_clOffset_G_GS.Set(value); }
        }//public Point3D Offset_G_GS
        public Point3D DrawingOffset_G
        { get { return m_clDrawingOffset_G;  }
          set { m_clDrawingOffset_G.Set(value); }
        }//public Point3D DrawingOffset_G
        public double Width
        { get { return m_dWidth;  }
          set { m_dWidth = value; } 
        }//public double Width
        public double Length
        { get { return m_dLength;  }
          set { m_dLength = value; } 
        }//public double Length
        #endregion public properties
        #region static methodes
        /// <summary>
        /// Counts as empty when Offset_G_GS reports IsNull. Width, length and drawing offset are
        /// ignored, so dimensions with only sizes set still count as empty.
        /// </summary>
        static public bool IsNullOrEmpty(Cl_QuickHitchDimensions clDimensions)
        { if (clDimensions == null)         return(true);
          if (clDimensions.m_clOffset_G_GS.IsNull) return(true);
          return(false);
        }//static public bool IsNullOrEmpty(Cl_QuickHitchDimensions clDimensions)
        #endregion static methodes
    }//  public class Cl_QuickHitchDimensions

    public class Cl_QuickHitch
    {
        #region members
        internal Cl_QuickHitchDimensions m_clDimensions             = null;
        internal Point3D m_clPoint_G                          = null;
        internal Point3D m_clPoint_GS                         = null;
        internal Point3D m_clPoint_G_0                        = null;
        internal Point3D m_clPoint_GS_0                       = null;
        /// <summary>
        /// Base position for Insert. Insert reads it but never changes it.
        /// </summary>
        internal Point3D m_clInsertPoint                      = null;
        /// <summary>
        /// Each sphere handle is paired with the position it was last drawn at. The pair lets a
        /// redraw move the existing sphere by the difference instead of creating another one.
        /// </summary>
        internal vdHandle m_vdHDL_Point_G_Position              = null;
        internal Point3D m_clLastPoint_G_Position               = null;
        internal vdHandle m_vdHDL_Point_GS_Position             = null;
        internal Point3D m_clLastPoint_GS_Position              = null;
        /// <summary>
        /// Block inserted by Insert; Delete_DrawingItems erases it.
        /// </summary>
        internal VectorDraw.Professional.vdCollections.vdEntities m_vdEnts_QuickHitch = null;
        #endregion members
        #region constructor / destructor
        public Cl_QuickHitch()
        {
            m_clDimensions = new Cl_QuickHitchDimensions();
            m_clPoint_G    = new Point3D();
            m_clPoint_GS = new Point3D();
            m_clPoint_G_0  = new Point3D();
            m_clPoint_GS_0 = new Point3D();
            m_clInsertPoint = new Point3D();
        }
        #endregion constructor / destructor
        #region public properties
        public Cl_QuickHitchDimensions Dimensions
        {
            // Returns a clone, so edits to the returned object do not reach this hitch until they
            // are assigned back through the setter, which copies them in.
            get { return m_clDimensions.Clone(); }
            set { m_clDimensions.Set(value); }
        }//public Cl_QuickHitchDimensions Dimensions
        public Point3D Point_G
        {
            // Returns a new Point3D built from the stored point, unlike the dimension classes,
            // which return their stored points directly.
            get { return new Point3D(m_clPoint_G); }
            set { m_clPoint_G.Set(value); }
        }//public Point3D Point_G
        public Point3D Point_GS
        {
            get { return new Point3D(m_clPoint_GS); }
            set { m_clPoint_GS.Set(value); }
        }//public Point3D Point_GS

        #endregion public properties
        #region public methods
        /// <summary>
        /// The first call creates a sphere on layer Pilot_Debug at G and stores its handle. Later
        /// calls ignore dRadius and clColor and only move that sphere. Example: last drawn at (1,
        /// 2, 0) with G now at (1.5, 2, 0.2) gives a move of (0.5, 0, 0.2).
        /// </summary>
        internal void DrawPoint_G_Position(vdDocument clVdDocument, double dRadius, Color clColor)
        {
            Point3D clPoint = new Point3D(m_clPoint_G.X, m_clPoint_G.Y, m_clPoint_G.Z);
            if (m_vdHDL_Point_G_Position == null)
            {
                m_clLastPoint_G_Position = new Point3D(clPoint.X, clPoint.Y, clPoint.Z);
                m_vdHDL_Point_G_Position = CL_aldenorVDRAW.CreateSphere(clVdDocument, clPoint, dRadius, "Pilot_Debug", clColor, null);
            }//if (m_vdHandle_Point_G_Position == null)
            else
            {
                gPoint clDif           = new gPoint(clPoint.X - m_clLastPoint_G_Position.X, clPoint.Y - m_clLastPoint_G_Position.Y, clPoint.Z - m_clLastPoint_G_Position.Z);
                // The stored last position is updated right after the difference is taken, so the
                // next call measures from where the sphere is about to be.
                m_clLastPoint_G_Position.Set(clPoint);
                Matrix clMatrix        = new Matrix();
                // Starting from the identity matrix makes the transform a pure translation by
                // clDif.
                clMatrix.IdentityMatrix();
                clMatrix.Offset        = clDif;
                vdPolyface vdHandle    = (vdPolyface)clVdDocument.FindFromHandle(m_vdHDL_Point_G_Position, typeof(vdPolyface));
                vdHandle.Transformby(clMatrix);
                vdHandle.Update();
                vdHandle.Invalidate();
            }//else from of if (m_vdHandle_Point_G_Position == null)
        }//internal void DrawPoint_G_Position(vdDocument clVdDocument, double  dRadius, Color clColor)
        /// <summary>
        /// Same create-then-move pattern as DrawPoint_G_Position. It uses its own handle and last
        /// position, so the G and GS spheres move independently.
        /// </summary>
        internal void DrawPoint_GS_Position(vdDocument clVdDocument, double dRadius, Color clColor)
        {
            Point3D clPoint = new Point3D(m_clPoint_GS.X, m_clPoint_GS.Y, m_clPoint_GS.Z);
            if (m_vdHDL_Point_GS_Position == null)
            {
                m_clLastPoint_GS_Position = new Point3D(clPoint.X, clPoint.Y, clPoint.Z);
                m_vdHDL_Point_GS_Position = CL_aldenorVDRAW.CreateSphere(clVdDocument, clPoint, dRadius, "Pilot_Debug", clColor, null);
            }//if (m_vdHandle_Point_GS_Position == null)
            else
            {
                gPoint clDif           = new gPoint(clPoint.X - m_clLastPoint_GS_Position.X, clPoint.Y - m_clLastPoint_GS_Position.Y, clPoint.Z - m_clLastPoint_GS_Position.Z);
                m_clLastPoint_GS_Position.Set(clPoint);
                Matrix clMatrix        = new Matrix();
                clMatrix.IdentityMatrix();
                clMatrix.Offset        = clDif;
                vdPolyface vdHandle    = (vdPolyface)clVdDocument.FindFromHandle(m_vdHDL_Point_GS_Position, typeof(vdPolyface));
                vdHandle.Transformby(clMatrix);
                vdHandle.Update();
                vdHandle.Invalidate();
            }//else from of if (m_vdHandle_Point_GS_Position == null)
        }//internal void DrawPoint_GS_Position(vdDocument clVdDocument, double  dRadius, Color clColor)
        /// <summary>
        /// Inserts the hitch block at the insert point plus the drawing offset G. It is scaled to
        /// length and width and reaches up by the height from GS to G. A block that cannot be
        /// inserted is skipped.
        /// </summary>
        internal void Insert(vdDocument clVdDocument, Cl_QuickHitchDimensions clDimensions, string csBlock, string csLayer, int nTransparency)
        {
            // Works on a new Point3D so adding the drawing offset does not change m_clInsertPoint,
            // and repeated inserts do not accumulate the offset.
            Point3D clInsertPoint = new Point3D(m_clInsertPoint);
            clInsertPoint.Add(clDimensions.m_clDrawingOffset_G);
            // The Z scale is the negated Z of the G-to-GS offset: an offset Z of -0.25 gives a Z
            // scale of 0.25.
            vdInsert vdInsert = InsertBlock(clVdDocument, csBlock, clInsertPoint, clDimensions.m_dLength, clDimensions.m_dWidth, -clDimensions.m_clOffset_G_GS.Z, csLayer, nTransparency);
            // A missing block returns before the collection is touched, so the collection is
            // created only after a block has actually been inserted.
            if (vdInsert == null) return;
            if (m_vdEnts_QuickHitch == null)
                m_vdEnts_QuickHitch = new VectorDraw.Professional.vdCollections.vdEntities();
            // Each call appends. Two inserts without Delete_DrawingItems between them leave both
            // blocks tracked and drawn.
            m_vdEnts_QuickHitch.AddItem(vdInsert);
        }//internal void Insert(vdDocument clVdDocument, Cl_QuickHitchDimensions clDimensions, string csBlock, string csLayer, int nTransparency)
        /// <summary>
        /// Erases the inserted block; the collection is kept for the next Insert.
        /// </summary>
        internal void Delete_DrawingItems()
        {
            if (m_vdEnts_QuickHitch == null) return;
            // EraseAll runs while the inserts are still listed, and RemoveAll then empties the
            // list. In the reverse order EraseAll would find nothing to act on.
            m_vdEnts_QuickHitch.EraseAll();
            m_vdEnts_QuickHitch.RemoveAll();
        }//internal void Delete_DrawingItems()
        /// <summary>
        /// Block insert with transparency, as the free equipment inserts its own blocks. Returns
        /// null when the block is missing.
        /// </summary>
        static internal vdInsert InsertBlock(vdDocument clVdDocument, string csBlock, Point3D clInsertPoint, double dScaleX, double dScaleY, double dScaleZ, string csLayer, int nTransparency)
        {
            // A null handle means the block could not be inserted, and the null is passed on to
            // the caller.
            vdHandle vdHDL_Insert = CL_aldenorVDRAW.BlockInsert_HDL(clVdDocument, csBlock, clInsertPoint, dScaleX, dScaleY, dScaleZ, 0, csLayer, null);
            if (vdHDL_Insert == null) return(null);
            vdInsert vdInsert = (vdInsert)clVdDocument.FindFromHandle(vdHDL_Insert, typeof(vdInsert));
            // The int is narrowed to a byte. In the default unchecked context, values outside 0 to
            // 255 wrap, so 300 becomes 44.
            vdInsert.PenColor.AlphaBlending = (byte)nTransparency;
            // The transparency method is set along with the alpha value. Update and Invalidate
            // then follow the property changes, as after the sphere moves.
            vdInsert.TransparencyMethod = vdFigure.TransparencyMethodEnum.vdAlpha;
            vdInsert.Update();
            vdInsert.Invalidate();
            return(vdInsert);
        }//static internal vdInsert InsertBlock(...)
        #endregion public methods

    }

    /// <summary>
    /// This class holds the dimensions for a tiltrotator.
    /// </summary>
    public class Cl_TiltRotatorDimensions
    {
        #region members  
        /// <summary>
        /// IsNullOrEmpty treats the dimensions as set as soon as either of these two offsets is not
        /// IsNull.
        /// </summary>
        internal Point3D m_clOffset_GS_GTR    = null;
        internal Point3D m_clOffset_GS_GRP    = null;
        internal double  m_dWidth              = 0;
        internal double  m_dLength             = 0;
        internal Point3D m_clDrawingOffset_GS = null;
        #endregion members
        #region constructor
        //constructor
        public Cl_TiltRotatorDimensions()
        {
            m_clOffset_GS_GTR    = new Point3D();
            m_clOffset_GS_GRP    = new Point3D();
            m_clDrawingOffset_GS = new Point3D();
            // The 0.6 defaults, which Clear restores, differ from the quick hitch's 0.3.
            m_dWidth             = 0.6;
            m_dLength            = 0.6;
        }
        #endregion constructor
        #region public methods
        public Cl_TiltRotatorDimensions Clone()
        { Cl_TiltRotatorDimensions clClone = new Cl_TiltRotatorDimensions();
          clClone.m_clOffset_GS_GTR.Set(this.m_clOffset_GS_GTR);
          clClone.m_clOffset_GS_GRP.Set(this.m_clOffset_GS_GRP);
          clClone.m_clDrawingOffset_GS.Set(this.m_clDrawingOffset_GS);
          clClone.m_dWidth  = this.m_dWidth;
          clClone.m_dLength = this.m_dLength;
          return clClone;
        }//public Cl_TiltRotatorDimensions Clone()
        /// <summary>
        /// Copies values into the existing Point3D objects rather than sharing the source's points,
        /// as Cl_QuickHitchDimensions.Set does.
        /// </summary>
        public void Set(Cl_TiltRotatorDimensions clFromDimensions)
        { m_clOffset_GS_GTR.Set(clFromDimensions.m_clOffset_GS_GTR);
          m_clOffset_GS_GRP.Set(clFromDimensions.m_clOffset_GS_GRP);
          m_clDrawingOffset_GS.Set(clFromDimensions.m_clDrawingOffset_GS);
          m_dWidth  = clFromDimensions.m_dWidth;
          m_dLength = clFromDimensions.m_dLength;
        }//public void Set(Cl_TiltRotatorDimensions clFromDimensions)
        public void Clear()
        { m_clOffset_GS_GTR.Set(0,0,0);
          m_clOffset_GS_GRP.Set(0,0,0);
          m_clDrawingOffset_GS.Set(0, 0, 0);
          m_dWidth       = 0.6;
          m_dLength      = 0.6;
        }//public void Clear()
        #endregion public methods
        #region public properties
        /// <summary>
        /// Like the quick hitch offsets, the getter returns the stored point and the setter copies
        /// into it.
        /// </summary>
        public Point3D Offset_GS_GTR
        { get { return m_clOffset_GS_GTR;  }
          set { m_clOffset_GS_GTR.Set(value); }
        }//public Point3D Offset_GS_GTR
        public Point3D Offset_GS_RotationPoint
        { get { return m_clOffset_GS_GRP; }
          set { m_clOffset_GS_GRP.Set(value); }
        }//public Point3D Offset_GS_RotationPoint
        public Point3D DrawingOffset_GS
        { get { return m_clDrawingOffset_GS;  }
          set { m_clDrawingOffset_GS.Set(value); }
        }//public Point3D DrawingOffset_GS
        public double Width
        { get { return m_dWidth;  }
          set { m_dWidth = value; } 
        }//public double Width
        public double Length
        { get { return m_dLength;  }
          set { m_dLength = value; } 
        }//public double Length
        #endregion public properties
        #region static methodes
        static public bool IsNullOrEmpty(Cl_TiltRotatorDimensions clDimensions)
        { if (clDimensions == null)                return(true);
          // Empty only when both offsets report IsNull. Width, length and drawing offset are not
          // considered.
          if (clDimensions.m_clOffset_GS_GRP.IsNull && clDimensions.m_clOffset_GS_GTR.IsNull) return(true);
          return(false);
        }//static public bool IsNullOrEmpty(Cl_TiltRotatorDimensions clDimensions)
        #endregion static methodes
    }//  public class Cl_TiltRotatorDimensions

    public class Cl_TiltRotator
    {
        #region members
        internal Cl_TiltRotatorDimensions m_clDimensions             = null;
        internal Point3D m_clPoint_GS                          = null;
        internal Point3D m_clPoint_GTR                          = null;
        internal Point3D m_clPoint_GRP                          = null;
        internal Point3D m_clPoint_GS_0                         = null;
        internal Point3D m_clPoint_GTR_0                        = null;
        /// <summary>
        /// m_clPoint_GTR2_0 is only created here; GRP_0 and GTR_0 give the insert points that
        /// Insert sets.
        /// </summary>
        internal Point3D m_clPoint_GTR2_0                       = null;
        /// <summary>
        /// Insert reads GRP_0 and GTR_0 to build the insert points, while the DrawPoint methods
        /// show the current GS, GTR and GRP points.
        /// </summary>
        internal Point3D m_clPoint_GRP_0                        = null;
        /// <summary>
        /// Kept as fields and overwritten on every Insert, whereas Cl_QuickHitch builds a local
        /// copy.
        /// </summary>
        internal Point3D m_clInsertPoint_TiltRotator1           = null;
        internal Point3D m_clInsertPoint_TiltRotator2           = null;
        internal vdHandle m_vdHDL_Point_GS_Position             = null;
        internal Point3D m_clLastPoint_GS_Position              = null;
        internal vdHandle m_vdHDL_Point_GRP_Position            = null;
        internal Point3D m_clLastPoint_GRP_Position             = null;
        internal vdHandle m_vdHDL_Point_GTR_Position            = null;
        internal Point3D m_clLastPoint_GTR_Position             = null;
        /// <summary>
        /// Blocks inserted by Insert; Delete_DrawingItems erases them.
        /// </summary>
        internal VectorDraw.Professional.vdCollections.vdEntities m_vdEnts_TiltRotator = null;
        #endregion members
        #region constructor / destructor
        public Cl_TiltRotator()
        {
            m_clDimensions = new Cl_TiltRotatorDimensions();
            m_clPoint_GS    = new Point3D();
            m_clPoint_GTR    = new Point3D();
            m_clPoint_GRP  = new Point3D();
            m_clPoint_GS_0  = new Point3D();
            m_clPoint_GTR_0 = new Point3D();
            m_clPoint_GTR2_0 = new Point3D();
            m_clPoint_GRP_0 = new Point3D();
            m_clInsertPoint_TiltRotator1 = new Point3D();
            m_clInsertPoint_TiltRotator2 = new Point3D();
        }
        #endregion constructor / destructor
        #region public properties
        public Cl_TiltRotatorDimensions Dimensions
        {
            // Returns a clone, so edits reach this tiltrotator only when assigned back through the
            // setter.
            get { return m_clDimensions.Clone(); }
            set { m_clDimensions.Set(value); }
        }//public Cl_TiltRotatorDimensions Dimensions
        public Point3D Point_GS
        {
            get { return new Point3D(m_clPoint_GS); }
            set { m_clPoint_GS.Set(value); }
        }//public Point3D Point_GS
        public Point3D Point_GTR
        {
            get { return new Point3D(m_clPoint_GTR); }
            set { m_clPoint_GTR.Set(value); }
        }//public Point3D Point_GTR
        public Point3D RotationPoint_GRP
        {
            get { return new Point3D(m_clPoint_GRP); }
            set { m_clPoint_GRP.Set(value); }
        }//public Point3D RotationPoint_GRP
      #endregion public properties
        #region public methods
        /// <summary>
        /// One of three create-then-move spheres, one each for GS, GRP and GTR. Each has its own
        /// handle and last position, so they move independently.
        /// </summary>
        internal void DrawPoint_GS_Position(vdDocument clVdDocument, double dRadius, Color clColor)
        {
            Point3D clPoint = new Point3D(m_clPoint_GS);
            if (m_vdHDL_Point_GS_Position == null)
            {
                m_clLastPoint_GS_Position = new Point3D(clPoint);
                m_vdHDL_Point_GS_Position = CL_aldenorVDRAW.CreateSphere(clVdDocument, clPoint, dRadius, "Pilot_Debug", clColor, null);
            }//if (m_vdHandle_Point_GS_Position == null)
            else
            {
                // The move is the current point minus the last drawn position. For example, from
                // (0, 0, -0.2) to (0.1, 0, -0.2) the sphere moves 0.1 in X.
                gPoint clDif           = new gPoint(clPoint.X - m_clLastPoint_GS_Position.X, clPoint.Y - m_clLastPoint_GS_Position.Y, clPoint.Z - m_clLastPoint_GS_Position.Z);
                m_clLastPoint_GS_Position.Set(clPoint);
                Matrix clMatrix        = new Matrix();
                clMatrix.IdentityMatrix();
                clMatrix.Offset        = clDif;
                vdPolyface vdHandle    = (vdPolyface)clVdDocument.FindFromHandle(m_vdHDL_Point_GS_Position, typeof(vdPolyface));
                vdHandle.Transformby(clMatrix);
                vdHandle.Update();
                vdHandle.Invalidate();
            }//else from of if (m_vdHandle_Point_GS_Position == null)
        }//internal void DrawPoint_GS_Position(vdDocument clVdDocument, double  dRadius, Color clColor)
        /// <summary>
        /// Same pattern for the rotation point GRP. dRadius and clColor matter only on the first
        /// call.
        /// </summary>
        internal void DrawPoint_GRP_Position(vdDocument clVdDocument, double dRadius, Color clColor)
        {
            Point3D clPoint = new Point3D(m_clPoint_GRP);
            if (m_vdHDL_Point_GRP_Position == null)
            {
                m_clLastPoint_GRP_Position = new Point3D(clPoint);
                m_vdHDL_Point_GRP_Position = CL_aldenorVDRAW.CreateSphere(clVdDocument, clPoint, dRadius, "Pilot_Debug", clColor, null);
            }//if (m_vdHandle_Point_GRP_Position == null)
            else
            {
                gPoint clDif           = new gPoint(clPoint.X - m_clLastPoint_GRP_Position.X, clPoint.Y - m_clLastPoint_GRP_Position.Y, clPoint.Z - m_clLastPoint_GRP_Position.Z);
                m_clLastPoint_GRP_Position.Set(clPoint);
                Matrix clMatrix        = new Matrix();
                clMatrix.IdentityMatrix();
                clMatrix.Offset        = clDif;
                vdPolyface vdHandle    = (vdPolyface)clVdDocument.FindFromHandle(m_vdHDL_Point_GRP_Position, typeof(vdPolyface));
                vdHandle.Transformby(clMatrix);
                vdHandle.Update();
                vdHandle.Invalidate();
            }//else from of if (m_vdHandle_Point_GRP_Position == null)
        }//internal void DrawPoint_GRP_Position(vdDocument clVdDocument, double  dRadius, Color clColor)
        /// <summary>
        /// Same pattern for GTR. Once a sphere exists, only its position follows later calls.
        /// </summary>
        internal void DrawPoint_GTR_Position(vdDocument clVdDocument, double dRadius, Color clColor)
        {
            Point3D clPoint = new Point3D(m_clPoint_GTR);
            if (m_vdHDL_Point_GTR_Position == null)
            {
                m_clLastPoint_GTR_Position = new Point3D(clPoint);
                m_vdHDL_Point_GTR_Position = CL_aldenorVDRAW.CreateSphere(clVdDocument, clPoint, dRadius, "Pilot_Debug", clColor, null);
            }//if (m_vdHandle_Point_GTR_Position == null)
            else
            {
                gPoint clDif           = new gPoint(clPoint.X - m_clLastPoint_GTR_Position.X, clPoint.Y - m_clLastPoint_GTR_Position.Y, clPoint.Z - m_clLastPoint_GTR_Position.Z);
                m_clLastPoint_GTR_Position.Set(clPoint);
                Matrix clMatrix        = new Matrix();
                clMatrix.IdentityMatrix();
                clMatrix.Offset        = clDif;
                vdPolyface vdHandle    = (vdPolyface)clVdDocument.FindFromHandle(m_vdHDL_Point_GTR_Position, typeof(vdPolyface));
                vdHandle.Transformby(clMatrix);
                vdHandle.Update();
                vdHandle.Invalidate();
            }//else from of if (m_vdHandle_Point_GTR_Position == null)
        }//internal void DrawPoint_GTR_Position(vdDocument clVdDocument, double  dRadius, Color clColor)
        /// <summary>
        /// Inserts the two tiltrotator blocks, each reaching up from its insert point: block 1 (the
        /// rotator) from GRP to GS, block 2 (the tilt part) from GTR to GRP. Both insert points are
        /// the start points shifted by the drawing offset GS. Missing blocks are skipped.
        /// </summary>
        internal void Insert(vdDocument clVdDocument, Cl_TiltRotatorDimensions clDimensions, string csBlock1, string csBlock2, string csLayer, int nTransparency)
        {
            // Set followed by Add rebuilds each insert point from its start point on every call,
            // so drawing offsets do not build up.
            m_clInsertPoint_TiltRotator1.Set(m_clPoint_GRP_0);
            m_clInsertPoint_TiltRotator1.Add(clDimensions.m_clDrawingOffset_GS);
            m_clInsertPoint_TiltRotator2.Set(m_clPoint_GTR_0);
            m_clInsertPoint_TiltRotator2.Add(clDimensions.m_clDrawingOffset_GS);

            // Created before either insert, so the collection exists after Insert even when both
            // blocks are missing.
            if (m_vdEnts_TiltRotator == null)
                m_vdEnts_TiltRotator = new VectorDraw.Professional.vdCollections.vdEntities();
            // Block 1 uses -GRP.Z as its height and block 2 uses GRP.Z - GTR.Z. With GRP.Z = -0.2
            // and GTR.Z = -0.5 that gives 0.2 and 0.3, which add up to 0.5, the full drop from GS
            // to GTR. Both blocks use the same length and width.
            vdInsert vdInsert = Cl_QuickHitch.InsertBlock(clVdDocument, csBlock1, m_clInsertPoint_TiltRotator1, clDimensions.m_dLength, clDimensions.m_dWidth, -clDimensions.m_clOffset_GS_GRP.Z, csLayer, nTransparency);
            if (vdInsert != null)
                m_vdEnts_TiltRotator.AddItem(vdInsert);
            // Block 2 is inserted even when block 1 was missing, because each result is checked on
            // its own.
            vdInsert = Cl_QuickHitch.InsertBlock(clVdDocument, csBlock2, m_clInsertPoint_TiltRotator2, clDimensions.m_dLength, clDimensions.m_dWidth, clDimensions.m_clOffset_GS_GRP.Z - clDimensions.m_clOffset_GS_GTR.Z, csLayer, nTransparency);
            if (vdInsert != null)
                m_vdEnts_TiltRotator.AddItem(vdInsert);
        }//internal void Insert(vdDocument clVdDocument, Cl_TiltRotatorDimensions clDimensions, string csBlock1, string csBlock2, string csLayer, int nTransparency)
        /// <summary>
        /// Erases the inserted blocks; the collection is kept for the next Insert.
        /// </summary>
        internal void Delete_DrawingItems()
        {
            // Same erase-then-remove order as in Cl_QuickHitch.Delete_DrawingItems, and both
            // blocks go together.
            if (m_vdEnts_TiltRotator == null) return;
            m_vdEnts_TiltRotator.EraseAll();
            m_vdEnts_TiltRotator.RemoveAll();
        }//internal void Delete_DrawingItems()
        #endregion public methods

    }//  public class Cl_TiltRotator
}//namespace talreLia
