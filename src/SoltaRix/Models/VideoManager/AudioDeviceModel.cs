/*
 * Microphone entry that pairs an index with a display name. Only DisplayName notifies bindings
 * when it changes.
 */
namespace SoltaRix.Models.VideoManager
{
    using MToolKit.MVVM.Framework;

    /// <summary>
    /// 音频设备(麦克风)
    /// </summary>
    public class AudioDeviceModel : ObservableObject
    {
        private string displayName;

        public AudioDeviceModel()
        {
        }

        /// <summary>
        /// The name goes straight into the field, so constructing the object raises no
        /// PropertyChanged. The parameterless constructor leaves Key at 0 and the name null.
        /// </summary>
        public AudioDeviceModel(int key, string displayName)
        {
            Key = key;
            this.displayName = displayName;
        }

        /// <summary>
        /// 设备下标(-2: 不录音)
        /// </summary>
        public int Key { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }
    }
}
