/*
 * A button exposing a single Source image dependency property, default null and owned by
 * HeaderCloseButton, for XAML to set or bind; it adds no logic beyond loading its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// HeaderCloseButton.xaml 的交互逻辑
    /// </summary>
    public partial class HeaderCloseButton : Button
    {
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(HeaderCloseButton),
                                        new FrameworkPropertyMetadata(null));

        public HeaderCloseButton()
        {
            InitializeComponent();
        }
    }
}
