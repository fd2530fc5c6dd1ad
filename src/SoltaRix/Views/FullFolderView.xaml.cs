/*
 * Code-behind for a folder file list that keeps the selected entry on screen.
 */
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

        /// <summary>
        /// 拍照加入的新文件(被选中)滚动到可见处
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbFiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection is skipped because ScrollIntoView needs an item. Otherwise the
            // newly selected file, such as one just added by a capture, is scrolled into view.
            if (lbFiles.SelectedItem != null)
                lbFiles.ScrollIntoView(lbFiles.SelectedItem);
        }

    }

}
