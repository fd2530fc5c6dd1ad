/*
 * Code-behind for a warning window. Its constructor only loads the XAML-defined layout.
 */
using System.Windows;

namespace SoltaRix.Views.SubWindows.CustomMessage
{
    /// <summary>
    /// 确认/警告窗口,结果在 BaseWaringViewModel.ConfirmClick
    /// </summary>
    public partial class WarningDialog : Window
    {
        public WarningDialog()
        {
            InitializeComponent();
        }
    }
}
