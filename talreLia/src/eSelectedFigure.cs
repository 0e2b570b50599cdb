/*
 * Internal kind of selected figure, where Unknown gets the implicit zero and so is the default.
 */
namespace talreLia
{
    using System.Runtime.CompilerServices;
    internal enum eSelectedFigure
    {
        Unknown,
        Line,
        Point
    }

}
