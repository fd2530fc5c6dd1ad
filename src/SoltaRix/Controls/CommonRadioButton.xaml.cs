/*
 * A WPF radio button subclass whose markup comes from its paired XAML file.
 */
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// CommonRadioButton.xaml 的交互逻辑
    /// </summary>
    public partial class CommonRadioButton : RadioButton
    {
        public CommonRadioButton()
        {
            // Loads that XAML markup into this instance.
            InitializeComponent();
        }
    }
}
