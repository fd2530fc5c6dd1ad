/*
 * None is 0 and the default; LeftUp, RightUp, RightDown and LeftDown take 1 to 4.
 */
namespace SoltaRix.Enums.VP
{
    public enum VPDragMoveEnum
    {
        None,
        LeftUp,
        RightUp,
        RightDown,
        LeftDown
    }; 
}
