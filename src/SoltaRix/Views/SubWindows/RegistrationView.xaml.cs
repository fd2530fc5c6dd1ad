/*
 * Window code-behind whose constructor only builds the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;

namespace SoltaRix.Views.SubWindows
{
    /// <summary>
    /// 注册提醒窗口(IRIS/GALVALIX版本)
    /// </summary>
    public partial class RegistrationView : Window
    {
        public RegistrationView()
        {
            InitializeComponent();
        }
    }
}
