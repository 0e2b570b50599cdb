/*
 * Names the two transformation dimensions, with each value equal to its axis count.
 */
namespace talreLia
{
    using System.Runtime.CompilerServices;

    public enum aldenorTransDimension
    {
        Trans_2D = 2,
        Trans_3D = 3
    }

}
