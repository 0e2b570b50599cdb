/*
 * Result codes for transformations, where NONE is zero, OK is one and errors start at 100.
 */
namespace talreLia
{
    public enum aldenorTransResult
    {
        NONE = 0,
        OK = 1,
        ERR_NoTransData = 100,
        ERR_DimensionMismatch = 101,
        /// <summary>
        /// 0x3e8 is 1000 and 0x7d0 is 2000, which keeps the 2D and 3D point-count errors apart.
        /// </summary>
        ERR_2D_NotEnoughPoints = 0x3e8,
        ERR_3D_NotEnoughPoints = 0x7d0
    }
}
