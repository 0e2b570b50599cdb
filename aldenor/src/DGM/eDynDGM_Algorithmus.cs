namespace aldenor.DGM
{
    /// <summary>
    /// Verfahren eines dynamischen Geländemodells
    /// </summary>
    public enum eDynDGM_Algorithmus
    {
        danielsHoehenvektor = 0,
        bIndexed_SH_WithPt_A = 1
    }
}
