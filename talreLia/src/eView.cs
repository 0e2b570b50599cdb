/*
 * View orientations, where Start_3D is zero and so is the default, and the other views run from
 * one to six.
 */
namespace talreLia
{
    using System.Runtime.CompilerServices;

    public enum eView
    {
        Start_3D = 0,
        Top = 1,
        Top_Forward = 2,
        Lengthwise = 3,
        Crosswise = 4,
        LengthwiseBack = 5,
        CrosswiseRight = 6
    }

}
