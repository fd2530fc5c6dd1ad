using System.Windows;

namespace SoltaRix.Views.SubWindows
{
    /// <summary>
    /// 网络设备登录/连接提醒
    /// </summary>
    public partial class RemindTipView : Window
    {
        public RemindTipView()
        {
            InitializeComponent();
        }
    }
}
