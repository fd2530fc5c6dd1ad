namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 不同颜色的白边
    /// </summary>
    public enum WhiteBorderColorEnum
    {
        /// <summary>
        /// 黄色
        /// </summary>
        Yellow,

        /// <summary>
        /// 绿色
        /// </summary>
        Green
    };
}
