using System;
using SoltaRix.Enums;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 图像设置改变事件参数
    /// </summary>
    public class ImageSettingChangedEventArg : EventArgs
    {
        /// <summary>
        /// 图像设置枚举
        /// </summary>
        public ImageSettingEnum ImageSetting { get; set; }
    }
}
