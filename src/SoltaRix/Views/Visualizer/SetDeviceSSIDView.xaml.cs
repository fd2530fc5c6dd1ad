/*
 * Window that hosts a web browser and, once loaded, navigates it to the Url of its
 * SetDeviceSSIDViewModel. The DataContext must be set to that view model before Loaded fires.
 */
using System.Windows;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.ViewModels;
using System.Windows.Controls;

namespace SoltaRix.Views.Visualizer
{
    /// <summary>
    /// SetDeviceSSIDView.xaml 的交互逻辑
    /// </summary>
    public partial class SetDeviceSSIDView : Window
    {
        public SetDeviceSSIDView()
        {
            InitializeComponent();
            //WebBrowser.Source 不是依赖属性,加载后按 ViewModel 的地址导航
            this.Loaded += (s, e) => this.Browser.Navigate((this.DataContext as SetDeviceSSIDViewModel).Url);
        }
    }
}
