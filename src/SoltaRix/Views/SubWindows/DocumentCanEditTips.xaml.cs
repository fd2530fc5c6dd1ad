/*
 * Tip window whose title, body and checkbox label come from the constructor. After it closes, the
 * caller reads IsNotShowAgain.
 */
using System.Windows;

namespace SoltaRix.Views.SubWindows
{
    /// <summary>
    /// 带“不再显示”选项的提示窗口
    /// </summary>
    public partial class DocumentCanEditTips : Window
    {
        public DocumentCanEditTips(string title, string content, string showAgain)
        {
            InitializeComponent();
            TitleText.Text = title;
            ContentText.Text = content;
            NotShowAgainBox.Content = showAgain;
        }

        /// <summary>
        /// 是否勾选了不再显示
        /// </summary>
        public bool? IsNotShowAgain
        {
            // Nullable because CheckBox.IsChecked is bool?. It is null when the box is in its
            // indeterminate state.
            get { return NotShowAgainBox.IsChecked; }
        }
    }
}
