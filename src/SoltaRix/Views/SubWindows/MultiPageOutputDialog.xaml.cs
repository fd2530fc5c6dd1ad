/*
 * Code-behind for an output-format dialog. The constructor only loads its XAML-defined content.
 */
using System.Windows;

namespace SoltaRix.Views.SubWindows
{
    /// <summary>
    /// 多页拍照结束时选择输出格式(PDF / 可搜索 PDF)的对话框
    /// </summary>
    public partial class MultiPageOutputDialog : Window
    {
        public MultiPageOutputDialog()
        {
            InitializeComponent();
        }
    }
}
