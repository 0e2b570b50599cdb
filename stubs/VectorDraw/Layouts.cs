// Stand-in for the VectorDraw CAD component: split layouts with viewports, section clips, the filter of a
// selection, the global render properties and the WinForms control that shows a document.
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>A layout whose entities are its viewports, arranged by SplitStyle.</summary>
    public class vdLayoutSplit : vdLayout
    {
        public enum SplitStyleEnum { FullScreen, TwoHorizontal, TwoVertical, ThreeRight, ThreeLeft, ThreeAbove, ThreeBelow, ThreeVertical, ThreeHorizontal, FourEqual, FourLeft, FourRight }

        public SplitStyleEnum SplitStyle { get; set; }
        public int ActiveViewPortId { get; set; }
        public override vdViewport ActiveViewPort { get { return ActiveViewPortId < Entities.Count ? Entities[ActiveViewPortId] as vdViewport : null; } }
    }

    /// <summary>A clipping plane through OriginPoint, facing Direction.</summary>
    public class vdSectionClip : vdPrimary
    {
        public string Name { get; set; }
        public bool Enable { get; set; }
        public gPoint OriginPoint { get; set; } = new gPoint();
        public Vector Direction { get; set; } = new Vector(0, 0, 1);
    }
}

namespace VectorDraw.Professional.Actions
{
    public class vdSectionClips : vdArray<vdObjects.vdSectionClip>
    {
        public vdObjects.vdSectionClip FindName(string csName)
        {
            foreach (vdObjects.vdSectionClip clSection in m_liItems)
                if (clSection.Name == csName) return clSection;
            return null;
        }

        public vdObjects.vdSectionClip Add(string csName)
        {
            vdObjects.vdSectionClip clSection = new vdObjects.vdSectionClip { Name = csName };
            AddItem(clSection);
            return clSection;
        }
    }
}

namespace VectorDraw.Professional.ActionCollection
{
    public class vdRenderGlobalProperties
    {
        /// <summary>Size of the pick box in pixels.</summary>
        public int PickSize { get; set; } = 3;
    }
}

namespace VectorDraw.Professional.ActionUtilities
{
    /// <summary>Selects the figures that lie on one of the layers and are of one of the types (empty list: any).</summary>
    public class vdFilterObject
    {
        public vdStrings Layers { get; } = new vdStrings();
        public vdStrings Types { get; } = new vdStrings();

        internal bool Matches(vdFigure clFigure)
        {
            return (Layers.Count == 0 || (clFigure.Layer != null && Layers.m_liItems.Exists(cs => string.Equals(cs, clFigure.Layer.Name, System.StringComparison.OrdinalIgnoreCase))))
                && (Types.Count == 0 || Types.m_liItems.Contains(clFigure.GetType().Name));
        }
    }

    public class vdStrings : vdArray<string> { }
}

namespace VectorDraw.Professional.Control
{
    /// <summary>The control that shows a document (draws nothing in the stand-in).</summary>
    public class VectorDrawBaseControl : System.Windows.Forms.UserControl
    {
        public vdObjects.vdDocument ActiveDocument { get; } = new vdObjects.vdDocument();
    }
}
