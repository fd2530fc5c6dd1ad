/*
 * Code-behind for a simple message window whose button closes it.
 */
using System.Windows;

namespace SoltaRix.VisualizerTool.Views
{
    /// <summary>
    /// MessageWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MessageWindow
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public MessageWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Any button wired to this handler closes the window.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
