namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// 分辨率类型
    /// </summary>
    public enum ResolutionTypeEnum
    {
        /// <summary>
        /// 普通分辨率
        /// </summary>
        Normal,

        /// <summary>
        /// 视频分辨率
        /// </summary>
        VideoCapture,

        /// <summary>
        /// 避免拍照时的掉电问题，去掉低分辨率的，高分辨率可以拍出低分辨率的照片
        /// </summary>
        VisualizerType
    } 
}
