using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace obmeno.PaL.VDTools
{
    public partial class CL_obmenoVDRAW
    {
        /// <summary>
        /// Blendet alle Schraffuren des Modells ein oder aus: jede Figur mit einer Füllung wird
        /// sichtbar oder unsichtbar geschaltet.
        /// </summary>
        public static void SetVisibilityOfAllHatches(vdDocument clVdDocument, bool bSichtbar)
        {
            foreach (vdFigure clFigure in clVdDocument.Model.Entities)
            {
                if (clFigure.HatchProperties != null && clFigure.HatchProperties.FillMode != VdConstFill.VdFillModeNone)
                {
                    clFigure.visibility = bSichtbar ? vdFigure.VisibilityEnum.Visible : vdFigure.VisibilityEnum.Invisible;
                }
            }
        }
    }
}
