/*
 * Code-behind for the title bar control. The constructor only loads the XAML layout, and the
 * double-click handler has an empty body, so double-clicks routed to it do nothing.
 */
using System.Windows;
using System.Windows.Input;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.ViewModels;
using SoltaRix.Helpers.WindowsAPI;


namespace SoltaRix.Views
{
    /// <summary>
    /// TitleBarView.xaml 的交互逻辑
    /// </summary>
    public partial class TitleBarView : System.Windows.Controls.UserControl
    {
        public TitleBarView()
        {
            InitializeComponent();
        }

        private void Win_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }


    }
}
