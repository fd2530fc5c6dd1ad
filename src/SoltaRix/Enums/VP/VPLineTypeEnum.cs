namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// VPShapeTypeEnum reuses these names with other numbers, so convert between the two by name.
    /// </summary>
    public enum VPLineTypeEnum 
    {
        /// <summary>
        /// 直线
        /// </summary>
        Line,

        /// <summary>
        /// 虚线
        /// </summary>
        VirtualLine,

        /// <summary>
        /// 单向箭头
        /// </summary>
        Arrow,

        /// <summary>
        /// 双向箭头
        /// </summary>
        TwoDirectionArrow
    }; 
}
