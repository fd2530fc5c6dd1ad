/*
 * Code-behind for a user control that only loads its XAML-defined layout in the constructor.
 */
using System.Windows;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.ViewModels;
using System.Windows.Controls;

namespace SoltaRix.Views.Visualizer
{
    /// <summary>
    /// FucView.xaml 的交互逻辑
    /// </summary>
    public partial class FucView : UserControl
    {
        public FucView()
        {
            InitializeComponent();
        }
    }
}
