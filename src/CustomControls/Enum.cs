/*
 * Two enums with implicit values, numbered from 0 upward in declaration order.
 */
namespace NorroRio.CustomControls
{
    public enum PaletteDrawBorders
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        TopBottomLeft,
        TopBottomRight,
        TopLeftRight,
        BottomLeftRight,
        All,
    }

    public enum TextPosition
    {
        Left,
        Right,
        Center,
        Sliding,
        /// <summary>
        /// None is last, so its value is 4 and default(TextPosition) is Left, not None.
        /// </summary>
        None
    }
}
