/*
 * A CheckBox subclass whose constructor only loads its XAML-defined content, adding no behaviour
 * of its own.
 */
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// CommonCheckBox.xaml 的交互逻辑
    /// </summary>
    public partial class CommonCheckBox :  CheckBox
    {
        public CommonCheckBox()
        {
            InitializeComponent();
        }
    }
}
