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
        }
    }
}
