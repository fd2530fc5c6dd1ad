/*
 * Focusing is 0 and so the default; FocusFinished is 1.
 */
namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 焦点的状态
    /// </summary>
    public enum FocusStateEnum
    {
        Focusing,
        FocusFinished
    }; 
}
