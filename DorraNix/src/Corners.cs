/*
 * Defines two enums: Corners, a bit-flag set naming one or more corners of a rectangle, and
 * CustomButtonState, the drawing states of a button.
 */
using System;
using System.Windows.Forms;

namespace DorraNix
{
    [Flags]//shortcuts for multiple border applying
    public enum Corners
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        /// <summary>
        /// All is 1|2|4|8 = 15, so a test such as (value &amp; Corners.TopLeft) != 0 works for any
        /// mix.
        /// </summary>
        All = TopLeft | TopRight | BottomLeft | BottomRight
    }

    /// <summary>
    /// The first member is 1, so default(CustomButtonState), which is 0, matches no named state.
    /// </summary>
    public enum CustomButtonState
    {
        Normal = 1,
        Hot = 2,
        Pressed = 3,
        Disabled = 4,
        Focused = 5
    }
}
