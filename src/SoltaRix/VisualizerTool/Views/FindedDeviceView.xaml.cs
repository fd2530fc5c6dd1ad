using System.Windows;

namespace SoltaRix.VisualizerTool.Views
{
    /// <summary>
    /// FindedDeviceView.xaml 的交互逻辑
    /// </summary>
    public partial class FindedDeviceView
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public FindedDeviceView()
        {
            // No DataContext is set here; callers such as OpenHelpView assign it.
            this.InitializeComponent();
        }
    }
}
