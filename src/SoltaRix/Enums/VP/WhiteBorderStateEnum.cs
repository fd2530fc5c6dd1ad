namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 白边状态
    /// </summary>
    public enum WhiteBorderStateEnum
    {
        /// <summary>
        /// 白边
        /// </summary>
        WhiteBorder,

        /// <summary>
        /// 注释图标白边
        /// </summary>
        Annotation,

        /// <summary>
        /// 鼠标状态的白边
        /// </summary>
        Mouse,

        /// <summary>
        /// 白板面板缩到最小
        /// </summary>
        MiniSize,

        /// <summary>
        /// 白板面板全屏
        /// </summary>
        FullscreenSize,

        /// <summary>
        /// 白板面板初始化完成
        /// </summary>
        InitFinish
    }
}
