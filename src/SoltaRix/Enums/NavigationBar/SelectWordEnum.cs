namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// 选中文字的方式的枚举
    /// </summary>
    public enum SelectWordEnum
    {
        /// <summary>
        /// 鼠标点击
        /// </summary>
        MouseClick,

        /// <summary>
        /// 鼠标选中
        /// </summary>
        MousePoint,

        /// <summary>
        /// 手指选中
        /// </summary>
        AutoFinger,
    } 
}
