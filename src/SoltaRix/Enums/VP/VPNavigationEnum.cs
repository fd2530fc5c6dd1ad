namespace SoltaRix.Enums.VP 
{
    /// <summary>
    /// Visualizer is zero, so an unset navigation target is the video view.
    /// </summary>
    public enum VPNavigationEnum
    {
        /// <summary>
        /// 视频界面
        /// </summary>
        Visualizer,

        /// <summary>
        /// 分屏模式
        /// </summary>
        SplitScreen,

        /// <summary>
        /// 白板模式
        /// </summary>
        Whiteboard
    }
}
