// Stand-in for the maker's MToolKit toolkit (MToolkit.Controls.Common): written from SoltaRix's callers.
namespace MToolkit.Controls.Common
{
    /// <summary>
    /// Edge or corner of a window being resized: the WMSZ codes, added to SC_SIZE (61440) in WM_SYSCOMMAND.
    /// </summary>
    public enum ResizeDirection
    {
        Left = 1,
        Right = 2,
        Top = 3,
        TopLeft = 4,
        TopRight = 5,
        Bottom = 6,
        BottomLeft = 7,
        BottomRight = 8,
    }
}
