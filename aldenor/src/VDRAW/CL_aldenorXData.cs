using System;
using VectorDraw.Professional.vdPrimaries;

namespace aldenor.VDRAW
{
    /// <summary>
    /// XDaten einer Figur nach Kennung: Applikationsname, Basisname und Kennung, wie bei
    /// CL_aldenorVDRAW.Add_XData_Standard
    /// </summary>
    public class CL_aldenorXData
    {
        public String m_csApplicationName;
        public String m_csBaseName;
        public int m_nXDataKennung;

        public CL_aldenorXData() { }
        public CL_aldenorXData(String csApplicationName, String csBaseName, int nXDataKennung)
        {
            m_csApplicationName = csApplicationName;
            m_csBaseName = csBaseName;
            m_nXDataKennung = nXDataKennung;
        }

        // haengt die XDaten an die Figur
        public void Add_Standard(vdFigure clFigure)
        {
            CL_aldenorVDRAW.Add_XData_Standard(clFigure, m_csApplicationName, m_csBaseName, m_nXDataKennung);
        }
    }
}
