/*
 * Status of a DGM, where zero means no status is set, which is distinct from Inactive.
 */
namespace talreLia
{
    using System.Runtime.CompilerServices;

    public enum eDgmStatus
    {
        None = 0,
        Active = 1,
        Inactive = 2
    }

}
