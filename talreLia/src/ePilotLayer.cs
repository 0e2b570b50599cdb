/*
 * Pilot layer identifiers numbered from one, with no zero member.
 */
namespace talreLia
{
    public enum ePilotLayer
    {
        OBMENO_Pilot_1 = 1,
        OBMENO_Pilot_2 = 2,
        /// <summary>
        /// 2A and 2B take 3 and 4, so Pilot_3 and Pilot_4 become 5 and 6.
        /// </summary>
        OBMENO_Pilot_2A = 3,
        OBMENO_Pilot_2B = 4,
        OBMENO_Pilot_3 = 5,
        OBMENO_Pilot_4 = 6,
        OBMENO_Pilot_DGM1 = 7,
        OBMENO_Pilot_DGM2 = 8,
        OBMENO_Pilot_Line = 9,
        OBMENO_Pilot_Grid = 10
    }
}
