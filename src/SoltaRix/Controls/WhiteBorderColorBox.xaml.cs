/*
 * Code-behind for a UserControl that only loads its XAML markup in the constructor and defines no
 * behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// WhiteBorderColorBox.xaml 的交互逻辑
    /// </summary>
    public partial class WhiteBorderColorBox : System.Windows.Controls.UserControl
    {
        public WhiteBorderColorBox()
        {
            InitializeComponent();
        }
    }
}
