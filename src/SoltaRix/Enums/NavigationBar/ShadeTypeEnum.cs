namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    ///  遮光罩类型枚举
    /// </summary>
    public enum ShadeType
    {
        /// <summary>
        /// 遮光罩内
        /// </summary>
        RectIn,

        /// <summary>
        /// 遮光罩外
        /// </summary>
        RectOut,

        /// <summary>
        /// 无
        /// </summary>
        None,
    } 
}
