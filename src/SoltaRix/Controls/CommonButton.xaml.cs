/*
 * A button that carries three image dependency properties, one each for the normal, hovered and
 * disabled look, all defaulting to null. The class only loads its XAML-defined content in the
 * constructor and holds these values, so which image shows in which state is decided wherever the
 * properties are consumed. It also declares the IHoverSource contract.
 */
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SoltaRix.Services;

namespace SoltaRix.Controls
{
    /// <summary>
    /// CommonButton.xaml 的交互逻辑
    /// </summary>
    public partial class CommonButton : Button,IHoverSource
    {
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Registered under the name "Source" with CommonButton as owner, so XAML setters and
        /// bindings must use that exact name; the null default means no image.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(CommonButton),
                                        new FrameworkPropertyMetadata(null));

        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
            DependencyProperty.Register("HoverSource", typeof(ImageSource), typeof(CommonButton),
                                        new FrameworkPropertyMetadata(null));

        public ImageSource DisabledSource
        {
            get { return (ImageSource)GetValue(DisabledSourceProperty); }
            set { SetValue(DisabledSourceProperty, value); }
        }

        public static readonly DependencyProperty DisabledSourceProperty =
            DependencyProperty.Register("DisabledSource", typeof(ImageSource), typeof(CommonButton),
                                        new FrameworkPropertyMetadata(null));

        public CommonButton()
        {
            InitializeComponent();
        }
    }
}
