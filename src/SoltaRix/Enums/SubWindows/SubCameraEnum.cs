namespace SoltaRix.Enums.SubWindows
{
    /// <summary>
    /// The Place Of Sub Camera 
    /// </summary>
    public enum SubCameraEnum
    {
        None = 0,//No SubCamera
        TopLeft = 1,
        TopRight = 2,
        RightTop = 3,
        RightBottom = 4,
        /// <summary>
        /// The explicit values do not follow declaration order, so keep each number when reordering
        /// members.
        /// </summary>
        BottomLeft = 6,
        BottomRight = 5,
        LeftTop = 8,
        LeftBottom = 7,
    }; 
}
