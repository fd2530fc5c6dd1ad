using System.Windows;

namespace SoltaRix.SubWindows.CustomMessage
{
    /// <summary>
    /// ProcessWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ProcessWindow : Window
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessWindow(Window owner)
        {
            // Owner must already have been shown; null leaves this window unowned.
            Owner = owner;
            InitializeComponent();
        }
    }
}
