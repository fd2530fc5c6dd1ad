// Stand-in for the maker's MToolKit toolkit (MToolkit.Controls.Common): written from SoltaRix's callers.
namespace MToolkit.Controls.Common
{
    /// <summary>
    /// Window edge being dragged; the caller sends WM_SYSCOMMAND with 61440 (SC_SIZE) + direction.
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
        BottomRight = 8
    }
}
