namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 旋转角度
    /// </summary>
    public enum P4WRateEnum
    {
        /// <summary>
        /// 正常角度
        /// </summary>
        Zero=0,
        /// <summary>
        /// 旋转90度
        /// </summary>
        Ninety,
        /// <summary>
        /// 旋转180度
        /// </summary>
        HundredEighty,
        /// <summary>
        /// 旋转270度
        /// </summary>
        TwoHundredSeventy,
        //翻转
        Flip,
        //镜像
        Mirror
    }
}
