namespace ZendeTra
{
    /// <summary>
    /// Ein gespeicherter Layer, der (noch) nicht im Dokument ist, mit seinem gespeicherten Zustand.
    /// </summary>
    class LayerSicher
    {
        public LayerSicher(obmeno.Plan.CL_gV_LayerState Zustand)
        {
            Frozen = Zustand.Frozen;
            Locked = Zustand.Locked;
        }

        /// <summary>
        /// der Layer ist im Dokument angekommen
        /// </summary>
        public bool InDXF { get; set; }
        public bool Frozen { get; private set; }
        public bool Locked { get; private set; }
    }
}
