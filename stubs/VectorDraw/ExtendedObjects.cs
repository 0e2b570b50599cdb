// Stand-in for the VectorDraw CAD component (namespace VectorDraw.Professional.ExtendedObjects): block
// attributes (the definitions a block holds and the values an insert carries).
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.ExtendedObjects
{
    /// <summary>Attribute definition inside a block: tag and default text.</summary>
    public class vdAttribDef : vdFigure
    {
        public string TagString { get; set; }
        public string ValueString { get; set; }
    }

    /// <summary>Attribute value of an insert.</summary>
    public class vdAttrib : vdFigure
    {
        public string TagString { get; set; }
        public string ValueString { get; set; }
    }

    public class vdAttribs : vdArray<vdAttrib> { }
}
