/*
 * Pram status, where Undefinied is zero and so is the default for an unassigned value.
 */
namespace talreLia
{
    using System.Runtime.CompilerServices;


    public enum ePramStatus
    {
        Undefinied = 0,
        Anchored = 1,
        Moving = 2
    }

}
