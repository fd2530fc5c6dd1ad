namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 录像的码率等级
    /// </summary>
    public enum RecordRateEnum
    {
        /// <summary>
        /// 低
        /// </summary>
        Low,

        /// <summary>
        /// 中
        /// </summary>
        Middle,

        /// <summary>
        /// 高
        /// </summary>
        High
    }; 
}
