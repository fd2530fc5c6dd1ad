/*
 * Settings window code-behind. The constructor only loads the XAML layout, and no other logic
 * lives here.
 */
using System.Windows;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.ViewModels;
using System.Windows.Controls;

namespace SoltaRix.Views.Visualizer
{
    /// <summary>
    /// VisualizerSetting.xaml 的交互逻辑
    /// </summary>
    public partial class VisualizerSetting : Window
    {
        public VisualizerSetting()
        {
            InitializeComponent();
        }
    }
}
