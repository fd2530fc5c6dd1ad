namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 幕帘的类型的枚举
    /// </summary>
    public enum CurTainType
    {
        /// <summary>
        /// 黑幕
        /// </summary>
        Black,

        /// <summary>
        /// 70%幕帘
        /// </summary>
        PercentSeventy,

    } 
}
