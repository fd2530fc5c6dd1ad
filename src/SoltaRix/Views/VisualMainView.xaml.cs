/*
 * Code-behind for the main visual user control. Its content and bindings are defined in XAML, and
 * the constructor only loads that markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.ViewModels;
using SoltaRix.Helpers.WindowsAPI;
using SoltaRix.Controls;
using System.Windows.Controls.Primitives;
using SoltaRix.Services;
using SoltaRix.Helpers;
using System.Windows.Interop;

namespace SoltaRix.Views
{
    /// <summary>
    /// VisualMainView.xaml 的交互逻辑
    /// </summary>
    public partial class VisualMainView : UserControl
    {
        public VisualMainView()
        {
            InitializeComponent();
        }
    }

}
