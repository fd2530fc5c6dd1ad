namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// 坐标点的位置枚举
    /// </summary>
    public enum PointPositionEnum
    {
        /// 左上点x坐标
        LeftTopX,
        /// 左上点y坐标
        LeftTopY,
        /// 右上点x坐标
        RightTopX,
        /// 右上点y坐标
        RightTopY,
        /// 左下点x坐标
        LeftBottomX,
        /// 左下点y坐标
        LeftBottomY,
        /// 右下点x坐标
        RightBottomX,
        /// 右下点y坐标
        RightBottomY
    }; 
}
