/*
 * A CheckBox that adds a TextDecorations dependency property, default null, so a decoration
 * collection such as an underline can be set or bound in XAML and styles; the constructor only
 * loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// FontStyleCheckBox.xaml 的交互逻辑
    /// </summary>
    public partial class FontStyleCheckBox : CheckBox
    {
        public TextDecorationCollection TextDecorations
        {
            get { return (TextDecorationCollection)this.GetValue(TextDecorationsProperty); }
            set { this.SetValue(TextDecorationsProperty, value); }
        }

        public static readonly DependencyProperty TextDecorationsProperty =
            DependencyProperty.Register("TextDecorations", typeof(TextDecorationCollection), typeof(FontStyleCheckBox), 
            new FrameworkPropertyMetadata(null));

        public FontStyleCheckBox()
        {
            InitializeComponent();
        }
    }
    
}
