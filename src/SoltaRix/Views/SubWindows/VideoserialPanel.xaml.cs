/*
 * Code-behind for a user control that builds its XAML view and binds it to a new
 * VideoserialPanelViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SoltaRix.Helpers;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.SubWindows;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.Enums.VP;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.VisualizerTool.ViewModels;
using MToolkit.Log;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Views.SubWindows
{
    /// <summary>
    /// VideoserialPanel.xaml 的交互逻辑
    /// </summary>
    public partial class VideoserialPanel : UserControl
    {
        public VideoserialPanel()
        {
            InitializeComponent();

            // Each panel gets its own view model instance, created after InitializeComponent has
            // loaded the components.
            VideoserialPanelViewModel controlModel = new VideoserialPanelViewModel();
            this.DataContext = controlModel;
        }
    }
}
