// Stand-in for the VectorDraw CAD component (namespace VectorDraw.Professional.Constants): the enums that the
// drawing code sets. Names that the code spells two ways share a value.
namespace VectorDraw.Professional.Constants
{
    public enum VdConstPlineFlag
    {
        vdPLINE_OPEN = 0,
        PlFlagOPEN = 0,
        vdPLINE_CLOSED = 1,
        PlFlagCLOSE = 1,
    }

    public enum VdConstSplineFlag
    {
        SFlagSTANDARD = 0,
    }

    public enum VdConstFill
    {
        VdFillModeNone = 0,
        VdFillModeSolid = 1,
    }

    public enum VdConstLineWeight
    {
        LW_BYLAYER = -1,
        LW_0 = 0,
        LW_25 = 25,
        LW_50 = 50,
        LW_100 = 100,
    }

    public enum VdConstInters
    {
        VdIntExtendThis = 1,
    }
}
