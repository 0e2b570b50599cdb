namespace obmeno.Plan
{
    /// <summary>
    /// Gespeicherter Zustand eines Layers: Name, unsichtbar (Frozen) und gesperrt (Locked).
    /// </summary>
    public class CL_gV_LayerState
    {
        public CL_gV_LayerState()
        {
        }

        public CL_gV_LayerState(string csLayerName, bool bFrozen, bool bLocked)
        {
            LayerName = csLayerName;
            Frozen = bFrozen;
            Locked = bLocked;
        }

        public string LayerName { get; set; }
        public bool Frozen { get; set; }
        public bool Locked { get; set; }
    }
}
