/*
 * Holds the address of a network device's built-in settings page for a view to bind to, notifying
 * the view when it changes later.
 */
namespace SoltaRix.ViewModels.Visualizer
{
    using MToolKit.MVVM.Framework;

    /// <summary>
    /// 网络设备SSID设置(设备自带的网页)
    /// </summary>
    public class SetDeviceSSIDViewModel : BaseViewModel
    {
        private string url;

        /// <param name="url">设备设置页地址 http://设备IP</param>
        public SetDeviceSSIDViewModel(string url)
        {
            // Sets the field directly, so no property-change notification is raised during
            // construction.
            this.url = url;
        }

        /// <summary>
        /// 设备设置页地址
        /// </summary>
        public string Url
        {
            get { return url; }
            set
            {
                url = value;
                RaisePropertyChanged("Url");
            }
        }
    }
}
