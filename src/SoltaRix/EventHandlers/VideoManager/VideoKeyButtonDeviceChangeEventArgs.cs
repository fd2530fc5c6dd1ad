using System;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 含有快速拍摄按钮的摄像头改变前交给前台的事件参数
    /// </summary>
    public class VideoKeyButtonDeviceChangeEventArgs:EventArgs
    {
        #region 属性
        /// <summary>
        /// 更换的设备是否为含有快速拍摄按钮的摄像头
        /// </summary>
        public bool IsHaveKeyButton { get; set; }
        #endregion
    }
}
