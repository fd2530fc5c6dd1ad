using System.Windows.Controls;

namespace SoltaRix.Views
{
    /// <summary>
    /// FullFolderView.xaml 的交互逻辑
    /// </summary>
    public partial class FullFolderView : UserControl
    {
        public FullFolderView()
        {
            InitializeComponent();
        }

    }

}
