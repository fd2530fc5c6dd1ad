namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 画视功能
    /// </summary>
    public enum VisualPreviewEnum
    {
        /// <summary>
        /// 正常撇屏的效果
        /// </summary>
        Normal,

        /// <summary>
        /// 左右分屏的效果
        /// </summary>
        LeftRightSplit,

        /// <summary>
        /// 上下分屏的效果
        /// </summary>
        TopBottomSplit,

        /// <summary>
        /// 3等分屏的效果
        /// </summary>
        SameThreeSplit,

        /// <summary>
        /// 不等分屏的效果
        /// </summary>
        UnSameThreeSplit,

        /// <summary>
        /// 相同的4分屏
        /// </summary>
        SameFourSplit,

        /// <summary>
        /// 不相同的4分屏
        /// </summary>
        UnSameFourSplit
    };
}
