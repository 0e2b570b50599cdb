using System.ComponentModel;
using System.Drawing.Design;

namespace DorraNix
{
    /// <summary>
    /// The OBMENO touch button with this part's corner flags; RoundCornersEditor edits them in the
    /// designer.
    /// </summary>
    public class CustomButton : OBMENO_Controls.CustomButton
    {
        [Editor(typeof(RoundCornersEditor), typeof(UITypeEditor))]
        public new Corners RoundCorners
        {
            get { return (Corners)base.RoundCorners; }
            set { base.RoundCorners = (OBMENO_Controls.Corners)value; }
        }
    }
}
