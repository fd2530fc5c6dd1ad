namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 拿笔的枚举
    /// </summary>
    public enum PenStateEnum
    {
        /// <summary>
        /// 拿的笔是平滑笔
        /// </summary>
        SmoothPen,

        /// <summary>
        /// 拿的笔是高亮笔
        /// </summary>
        HighLightPen,

        /// <summary>
        /// 拿的笔是消逝笔
        /// </summary>
        DisaperingInk,
       
    }; 
}
