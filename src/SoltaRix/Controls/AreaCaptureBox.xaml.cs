/*
 * Each button checks its matching radio button, full-screen or area, so clicking the button
 * selects that capture mode.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// AreaCaptureBox.xaml 的交互逻辑
    /// </summary>
    public partial class AreaCaptureBox : UserControl
    {
        public AreaCaptureBox()
        {
            InitializeComponent();
        }

        private void FullScreenCaptureBtn_Click(object sender, RoutedEventArgs e)
        {
            FullScreenRBtn.IsChecked = true;
        }

        private void AreaCaptureBtn_Click(object sender, RoutedEventArgs e)
        {
            AreaCaptureRBtn.IsChecked = true;
        }
    }
}
