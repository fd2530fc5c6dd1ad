/*
 * Window code-behind whose constructor only loads the XAML layout.
 */
using System.Windows;

namespace SoltaRix.Views.Visualizer
{
    /// <summary>
    /// InstallView.xaml 的交互逻辑
    /// </summary>
    public partial class InstallView : Window
    {
        public InstallView()
        {
            InitializeComponent();
        }
    }
}
