/*
 * The constructor loads the window's XAML markup. No other logic lives here.
 */
using System.Windows;

namespace SoltaRix.Views.SubWindows
{
    /// <summary>
    /// Wi-Fi设备登录/查找的提示窗口
    /// </summary>
    public partial class RemindTipView : Window
    {
        public RemindTipView()
        {
            InitializeComponent();
        }
    }
}
