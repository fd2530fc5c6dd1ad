/*
 * WPF user control whose code only loads its markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// SingleVideoView.xaml 的交互逻辑
    /// </summary>
    public partial class SingleVideoView : UserControl
    {
        public SingleVideoView()
        {
            InitializeComponent();
        }
    }
}
