namespace SoltaRix.Models.VideoManager
{
    /// <summary>
    /// 连接摄像头的方式
    /// </summary>
    public enum CameraModeEnum
    {
        /// <summary>
        /// USB连接模式
        /// </summary>
        USB = 1,
        /// <summary>
        /// 网络拉取模式
        /// </summary>
        RTSP = 2,

        /// <summary>
        /// 推流功能
        /// </summary>
        RTMP = 3,

        /// <summary>
        /// Values start at one, so zero is not a defined camera mode.
        /// </summary>
        HTTP = 4
    }
}
