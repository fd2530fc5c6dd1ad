/*
 * Confirmation window. Confirm_Click sets DialogResult to true, which closes a window opened with
 * ShowDialog and makes that call return true.
 */
using System.Windows;

namespace SoltaRix.Views.SubWindows.CustomMessage
{
    /// <summary>
    /// 确认窗口:确定时 ShowDialog 返回 true
    /// </summary>
    public partial class CheckedDialog : Window
    {
        public CheckedDialog()
        {
            InitializeComponent();
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
