namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 遮罩模式枚举
    /// </summary>
    public enum MaskEnum
    {
        /// <summary>
        /// 矩形遮罩
        /// </summary>
        RectMask,

        /// <summary>
        /// 左遮罩
        /// </summary>
        LeftMask,

        /// <summary>
        /// 右遮罩
        /// </summary>
        RightMask,

        /// <summary>
        /// 上遮罩
        /// </summary>
        UpMask,

        /// <summary>
        /// 下遮罩
        /// </summary>
        DownMask,

        /// <summary>
        /// 椭圆遮罩
        /// </summary>
        EllispeMask
    } 
}
