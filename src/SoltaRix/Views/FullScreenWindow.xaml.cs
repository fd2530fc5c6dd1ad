/*
 * Full-screen window whose toolbar takes its parameters from the first OpenFullScreenEventArg
 * published after the window is built. The window closes when the toolbar raises WinClose.
 */
using System.Windows;
using MToolKit.MVVM.Framework;
using SoltaRix.EventHandlers.FullScreenWindows;

namespace SoltaRix.Views
{

    public partial class FullScreenWindow : Window
    {
        public FullScreenWindow()
        {
            InitializeComponent();
            // Because the subscription happens in the constructor, the window must exist before
            // the event is published, or it misses the parameters.
            EventAggregator<OpenFullScreenEventArg>.Instance.Event += OpenFullScreen;
        }

        /// <summary>
        /// 控制栏按打开全屏时传入的参数显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenFullScreen(object sender, OpenFullScreenEventArg e)
        {
            // It unsubscribes on the first delivery, so only one event sets up this window. Later
            // publications leave it unchanged, and the aggregator no longer calls back into it.
            EventAggregator<OpenFullScreenEventArg>.Instance.Event -= OpenFullScreen;
            // The toolbar's bindings, such as the button visibilities, then resolve against
            // e.FullScreen.
            controlView.DataContext = e.FullScreen;
        }

        /// <summary>
        /// 关闭全屏窗口,回到常规模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlView_WinClose(object sender, RoutedEventArgs e)
        {
            // WinClose bubbles up from the toolbar, so closing here leaves full-screen mode.
            Close();
        }

    }
}
