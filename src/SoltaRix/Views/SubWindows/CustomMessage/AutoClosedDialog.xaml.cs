/*
 * Shows a notice window that closes itself three seconds after it has loaded, using a
 * DispatcherTimer on the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace SoltaRix.Views.SubWindows.CustomMessage
{
    /// <summary>
    /// 自动关闭的提示窗口
    /// </summary>
    public partial class AutoClosedDialog : Window
    {
        private readonly DispatcherTimer closeTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };

        public AutoClosedDialog()
        {
            InitializeComponent();
            closeTimer.Tick += (s, e) =>
            {
                // Stopped before closing so that Tick cannot fire again on a closed window.
                closeTimer.Stop();
                Close();
            };
            // Started on Loaded, so the three seconds count from display rather than construction.
            Loaded += (s, e) => closeTimer.Start();
        }
    }
}
