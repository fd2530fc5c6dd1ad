/*
 * Keeps a masked PasswordBox and a plain TextBox holding the same password by copying each edit
 * from one to the other.
 */
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.VisualizerTool.Views
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public LoginWindow()
        {
            this.InitializeComponent();
        }
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox2.Text = PasswordBox.Password;
        }

        private void PasswordBox2_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This guard stops the two handlers from passing the same value back and forth once
            // both boxes already agree.
            if (PasswordBox.Password != PasswordBox2.Text)
            {
                PasswordBox.Password = PasswordBox2.Text;
            }
        }
    }
}
