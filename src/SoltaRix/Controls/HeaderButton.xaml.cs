/*
 * A button with one ImageSource dependency property, Source, default null, registered with
 * HeaderButton as owner so XAML can set or bind it; the constructor only loads the XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// HeaderButton.xaml 的交互逻辑
    /// </summary>
    public partial class HeaderButton : Button
    {
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(HeaderButton),
                                        new FrameworkPropertyMetadata(null));

        public HeaderButton()
        {
            InitializeComponent();
        }
    }
}
