using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.VideoManager
{
    /// <summary>
    /// 麦克风设备
    /// </summary>
    public class AudioDeviceModel : ObservableObject
    {
        /// <summary>
        /// 设备序号
        /// </summary>
        public int Key { get; set; }

        /// <summary>
        /// 显示的名字
        /// </summary>
        public string DisplayName { get; set; }
    }
}
