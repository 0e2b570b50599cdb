using System.Collections.Generic;

namespace obmeno.Plan
{
    /// <summary>
    /// Die gespeicherten Zustände der Layer eines Plans, in der Reihenfolge, in der sie dazukamen.
    /// </summary>
    public class CL_gV_LayerSettings : List<CL_gV_LayerState>
    {
    }
}
