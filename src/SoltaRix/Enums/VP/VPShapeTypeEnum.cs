namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 形状类型
    /// </summary>
    public enum VPShapeTypeEnum
    {
        /// <summary>
        /// 矩形
        /// </summary>
        Rect,

        /// <summary>
        /// 实心矩形
        /// </summary>
        SolidRect,

        /// <summary>
        /// 三角形
        /// </summary>
        Triangle,

        /// <summary>
        /// 实心三角形
        /// </summary>
        SolidTriangle,

        /// <summary>
        /// 椭圆
        /// </summary>
        Ellipse,

        /// <summary>
        /// 实心椭圆
        /// </summary>
        SolidEllipse,

        /// <summary>
        /// 直线
        /// </summary>
        StraightLine,

        /// <summary>
        /// 箭头
        /// </summary>
        Arrow,

        /// <summary>
        /// 虚线
        /// </summary>
        VirtualLine,

        /// <summary>
        /// 双向箭头
        /// </summary>
        TwoDirectionArrow

    };
}
