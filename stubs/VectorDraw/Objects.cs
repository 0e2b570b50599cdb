// Stand-in for the VectorDraw CAD component (namespace VectorDraw.Professional.vdObjects): an in-memory document
// with layers, blocks, layouts, named selections and a handle table. Redraw and screen drawing do nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VDrawBaseControl;
using VectorDraw.Actions;

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>Number that identifies an object inside its document.</summary>
    public class vdHandle
    {
        public ulong Value { get; set; }

        public vdHandle() { }
        public vdHandle(ulong nValue) { Value = nValue; }

        public override bool Equals(object obj) { return obj is vdHandle && ((vdHandle)obj).Value == Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString("X"); }
    }

    public class vdDocument
    {
        private ulong m_nLastHandle;
        private readonly Dictionary<ulong, vdPrimary> m_dictHandles = new Dictionary<ulong, vdPrimary>();

        public vdLayers Layers { get; private set; }
        public vdBlocks Blocks { get; private set; }
        public vdSelections Selections { get; private set; }
        public vdLineTypes LineTypes { get; } = new vdLineTypes();
        public vdLayout Model { get; private set; }
        public vdLayout ActiveLayOut { get; set; }
        public vdLayouts LayOuts { get; } = new vdLayouts();
        public VectorDraw.Professional.ActionCollection.vdRenderGlobalProperties GlobalRenderProperties { get; } = new VectorDraw.Professional.ActionCollection.vdRenderGlobalProperties();
        public VectorDraw.Render.vdRender.Mode RenderMode { get; set; }

        // view of the active layout
        public gPoint ViewCenter { get { return ActiveLayOut.ViewCenter; } set { ActiveLayOut.ViewCenter = value; } }
        public double ViewSize { get { return ActiveLayOut.ViewSize; } set { ActiveLayOut.ViewSize = value; } }
        public Matrix World2ViewMatrix { get { return ActiveLayOut.World2ViewMatrix; } }
        public Matrix View2WorldMatrix { get { return ActiveLayOut.World2ViewMatrix.GetInvertion(); } }
        public vdLayer ActiveLayer { get; set; }
        public vdColor ActivePenColor { get; set; } = new vdColor();
        public vdLineType ActiveLineType { get; set; }
        public VectorDraw.Professional.Constants.VdConstLineWeight ActiveLineWeight { get; set; }
        public vdPalette Palette { get; } = new vdPalette();
        public vdCommandAction CommandAction { get; private set; }

        public vdDocument()
        {
            Layers = new vdLayers(this);
            Blocks = new vdBlocks(this);
            Selections = new vdSelections(this);
            ActiveLayer = new vdLayer(this, "0");
            Layers.AddItem(ActiveLayer);
            Model = new vdLayout(this, "Model");
            ActiveLayOut = Model;
            CommandAction = new vdCommandAction(this);
        }

        /// <summary>Gives the object the next handle (once) and makes it findable.</summary>
        internal void Register(vdPrimary clObject)
        {
            if (clObject.Handle == null) clObject.Handle = new vdHandle(++m_nLastHandle);
            clObject.m_vdDocument = this;
            m_dictHandles[clObject.Handle.Value] = clObject;
        }

        /// <summary>The object with this handle if it is of the given type, else null.</summary>
        public vdPrimary FindFromHandle(vdHandle clHandle, Type tType)
        {
            vdPrimary clObject;
            if (clHandle == null || !m_dictHandles.TryGetValue(clHandle.Value, out clObject)) return null;
            return tType.IsInstanceOfType(clObject) ? clObject : null;
        }

        /// <summary>True when a figure that is not deleted lies on the layer.</summary>
        internal bool LayerInUse(vdLayer clLayer)
        {
            foreach (vdPrimary clObject in m_dictHandles.Values)
            {
                vdFigure clFigure = clObject as vdFigure;
                if (clFigure != null && !clFigure.Deleted && clFigure.Layer == clLayer) return true;
            }
            return false;
        }

        /// <summary>Removes the deleted figures from the layouts and blocks and forgets their handles.</summary>
        public void ClearEraseItems()
        {
            List<vdEntities> liEntities = new List<vdEntities> { Model.Entities };
            foreach (vdLayout clLayout in LayOuts) liEntities.Add(clLayout.Entities);
            foreach (vdBlock clBlock in Blocks) liEntities.Add(clBlock.Entities);
            foreach (vdEntities clEntities in liEntities) clEntities.m_liItems.RemoveAll(clFigure => clFigure.Deleted);
            foreach (vdPrimary clObject in new List<vdPrimary>(m_dictHandles.Values))
                if (clObject.Deleted && !(clObject is vdLayer)) m_dictHandles.Remove(clObject.Handle.Value);
        }

        /// <summary>Frees what nothing refers to any more (nothing to free in the stand-in).</summary>
        public void GarbageCollector() { }

        /// <summary>Draws the selection on the screen only (nothing to draw on in the stand-in).</summary>
        public void DrawScreenTemporary(vdSelection clSelection) { }
        public void Redraw(bool bRegen) { }
    }

    public class vdColor
    {
        private Color m_clColor = Color.Black;

        public vdColor() { ColorIndex = -1; AlphaBlending = 255; }
        public vdColor(Color clColor) : this() { FromSystemColor(clColor); }
        public vdColor(vdColor clColor) { m_clColor = clColor.m_clColor; ColorIndex = clColor.ColorIndex; AlphaBlending = clColor.AlphaBlending; }

        /// <summary>Palette index; -1 when the colour is a system colour.</summary>
        public short ColorIndex
        {
            get { return m_nColorIndex; }
            set { m_nColorIndex = value; if (value >= 0) m_clColor = vdPalette.StandardColor(value); }
        }
        private short m_nColorIndex;

        public byte AlphaBlending { get; set; }

        public Color SystemColor
        {
            get { return Color.FromArgb(AlphaBlending, m_clColor); }
            set { m_clColor = Color.FromArgb(value.R, value.G, value.B); m_nColorIndex = -1; }
        }

        public void FromSystemColor(Color clColor) { SystemColor = clColor; AlphaBlending = clColor.A; }

        public int Red { get { return m_clColor.R; } }
        public int Green { get { return m_clColor.G; } }
        public int Blue { get { return m_clColor.B; } }
    }

    public class vdHatchProperties
    {
        public VectorDraw.Professional.Constants.VdConstFill FillMode { get; set; }
        public vdColor FillColor { get; set; } = new vdColor();
    }

    public class vdLayer : vdPrimary
    {
        public string Name { get; set; }
        public bool Frozen { get; set; }
        public bool Lock { get; set; }
        public vdColor PenColor { get; set; } = new vdColor();
        public vdLineType LineType { get; set; }
        public VectorDraw.Professional.Constants.VdConstLineWeight LineWeight { get; set; }

        public vdLayer() { }
        public vdLayer(vdDocument clDocument, string csName) { m_vdDocument = clDocument; Name = csName; }

        /// <summary>A layer that figures still use cannot be deleted.</summary>
        public override bool Deleted
        {
            get { return base.Deleted; }
            set
            {
                if (value && m_vdDocument != null && m_vdDocument.LayerInUse(this))
                    throw new InvalidOperationException("Layer " + Name + " is used by figures.");
                base.Deleted = value;
            }
        }
    }

    public class vdLayers : vdArray<vdLayer>
    {
        private readonly vdDocument m_vdDocument;
        internal vdLayers(vdDocument clDocument) { m_vdDocument = clDocument; }

        public override void AddItem(vdLayer clLayer) { base.AddItem(clLayer); m_vdDocument.Register(clLayer); }

        /// <summary>The layer of that name (case ignored) that is not deleted; null for none, null or empty.</summary>
        public vdLayer FindName(string csName)
        {
            if (string.IsNullOrEmpty(csName)) return null;
            foreach (vdLayer clLayer in m_liItems)
                if (!clLayer.Deleted && string.Equals(clLayer.Name, csName, StringComparison.OrdinalIgnoreCase)) return clLayer;
            return null;
        }
    }

    /// <summary>A named group of figures that inserts draw.</summary>
    public class vdBlock : vdPrimary
    {
        public string Name { get; set; }
        public vdEntities Entities { get; } = new vdEntities();

        public vdBlock() { }
        public vdBlock(vdDocument clDocument, string csName) { m_vdDocument = clDocument; Name = csName; }
    }

    public class vdBlocks : vdArray<vdBlock>
    {
        private readonly vdDocument m_vdDocument;
        internal vdBlocks(vdDocument clDocument) { m_vdDocument = clDocument; }

        public override void AddItem(vdBlock clBlock) { base.AddItem(clBlock); m_vdDocument.Register(clBlock); }

        public vdBlock FindName(string csName)
        {
            if (string.IsNullOrEmpty(csName)) return null;
            foreach (vdBlock clBlock in m_liItems)
                if (!clBlock.Deleted && string.Equals(clBlock.Name, csName, StringComparison.OrdinalIgnoreCase)) return clBlock;
            return null;
        }

        /// <summary>
        /// Adds a block named after the file (without folder and extension). The stand-in reads no drawing
        /// format: the block stays empty. Null when the file does not exist.
        /// </summary>
        public vdBlock AddFromFile(string csFileName, bool bOverwrite)
        {
            if (!File.Exists(csFileName)) return null;
            string csName = Path.GetFileNameWithoutExtension(csFileName);
            vdBlock clBlock = FindName(csName);
            if (clBlock != null && !bOverwrite) return clBlock;
            if (clBlock != null) RemoveItem(clBlock);
            clBlock = new vdBlock(m_vdDocument, csName);
            AddItem(clBlock);
            return clBlock;
        }
    }

    /// <summary>A list of figures, named when kept in the document's selections.</summary>
    public class vdSelection : vdPrimary, IEnumerable<vdFigure>
    {
        public enum AddItemCheck { Nochecking, RemoveInVisibleEntities }

        private readonly List<vdFigure> m_liItems = new List<vdFigure>();

        public string Name { get; set; }
        public int Count { get { return m_liItems.Count; } }
        public vdFigure this[int nIndex] { get { return m_liItems[nIndex]; } }

        public vdSelection() { }
        public vdSelection(string csName) { Name = csName; }

        public void AddItem(vdFigure clFigure, bool bCheckExist) { AddItem(clFigure, bCheckExist, AddItemCheck.Nochecking); }
        /// <summary>
        /// eCheck is ignored in this stub, so RemoveInVisibleEntities still adds figures that are
        /// not visible, unlike VectorDraw, which leaves them out; only bCheckExist takes effect
        /// here, skipping a figure that is already in the list.
        /// </summary>
        public void AddItem(vdFigure clFigure, bool bCheckExist, AddItemCheck eCheck)
        {
            if (bCheckExist && m_liItems.Contains(clFigure)) return;
            m_liItems.Add(clFigure);
        }
        public void RemoveAll() { m_liItems.Clear(); }

        /// <summary>Adds the figures of the document's active layout that pass the filter.</summary>
        public void FilterSelect(VectorDraw.Professional.ActionUtilities.vdFilterObject clFilter)
        {
            foreach (vdFigure clFigure in m_vdDocument.ActiveLayOut.Entities)
                if (!clFigure.Deleted && clFilter.Matches(clFigure)) AddItem(clFigure, true);
        }

        public IEnumerator<vdFigure> GetEnumerator() { return m_liItems.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return m_liItems.GetEnumerator(); }
    }

    public class vdSelections : vdArray<vdSelection>
    {
        private readonly vdDocument m_vdDocument;
        internal vdSelections(vdDocument clDocument) { m_vdDocument = clDocument; }

        public override void AddItem(vdSelection clSelection) { clSelection.SetUnRegisterDocument(m_vdDocument); base.AddItem(clSelection); }

        public vdSelection FindName(string csName)
        {
            foreach (vdSelection clSelection in m_liItems)
                if (string.Equals(clSelection.Name, csName, StringComparison.OrdinalIgnoreCase)) return clSelection;
            return null;
        }

        public vdSelection Add(string csName)
        {
            vdSelection clSelection = new vdSelection(csName);
            AddItem(clSelection);
            return clSelection;
        }
    }

    /// <summary>A drawing space: the model or a paper layout with its figures and its view.</summary>
    public class vdLayout : vdPrimary
    {
        public string Name { get; set; }
        public vdEntities Entities { get; } = new vdEntities();

        public vdLayout() { }
        public vdLayout(vdDocument clDocument, string csName) { m_vdDocument = clDocument; Name = csName; }

        public gPoint ViewCenter { get; set; } = new gPoint();
        public double ViewSize { get; set; } = 100.0;
        public int DisplayWidth { get; set; } = 800;
        public int DisplayHeight { get; set; } = 600;
        public Matrix World2ViewMatrix { get; set; } = new Matrix();
        public Matrix World2UserMatrix { get; set; } = new Matrix();

        /// <summary>Pixels to view: the display centre is the view centre, ViewSize spans the display height.</summary>
        public Matrix Pixel2ViewMatrix
        {
            get
            {
                Matrix clMatrix = new Matrix();
                double dScale = ViewSize / DisplayHeight;
                clMatrix[0, 0] = dScale; clMatrix[1, 1] = -dScale;
                clMatrix.Offset = new gPoint(ViewCenter.x - dScale * DisplayWidth / 2, ViewCenter.y + dScale * DisplayHeight / 2, 0);
                return clMatrix;
            }
        }

        public VectorDraw.Professional.Actions.vdSectionClips Sections { get; } = new VectorDraw.Professional.Actions.vdSectionClips();
        public virtual VectorDraw.Professional.vdFigures.vdViewport ActiveViewPort { get; set; }

        /// <summary>Fits the view to the extents of the figures (the stand-in has no screen to fit).</summary>
        public void ZoomExtents() { }
    }

    public class vdLayouts : vdArray<vdLayout> { }

    public class vdLineType : vdPrimary
    {
        public string Name { get; set; }
    }

    public class vdLineTypes : vdArray<vdLineType>
    {
        public vdLineType FindName(string csName)
        {
            foreach (vdLineType clLineType in m_liItems)
                if (string.Equals(clLineType.Name, csName, StringComparison.OrdinalIgnoreCase)) return clLineType;
            return null;
        }
    }

    /// <summary>Extended data of an object: a named value.</summary>
    public class vdXProperty
    {
        public string Name { get; set; }
        public object PropValue { get; set; }
    }

    public class vdXProperties : vdArray<vdXProperty>
    {
        /// <summary>The property of that name, added when missing.</summary>
        public vdXProperty Add(string csName)
        {
            vdXProperty clProperty = FindName(csName);
            if (clProperty != null) return clProperty;
            clProperty = new vdXProperty { Name = csName };
            AddItem(clProperty);
            return clProperty;
        }

        public vdXProperty FindName(string csName)
        {
            foreach (vdXProperty clProperty in m_liItems)
                if (string.Equals(clProperty.Name, csName, StringComparison.OrdinalIgnoreCase)) return clProperty;
            return null;
        }
    }
}
