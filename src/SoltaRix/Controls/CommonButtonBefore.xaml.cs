/*
 * A Button that implements IHoverSource and exposes three image properties, for the normal, hover
 * and disabled appearance, for its XAML template to display. It has no code beyond these
 * properties and the XAML initialisation.
 */
using SoltaRix.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// CommonButtonBefore.xaml 的交互逻辑
    /// </summary>
    public partial class CommonButtonBefore : Button, IHoverSource
    {
        /// <summary>
        /// None of the three registrations supplies a default or a change callback, so each image
        /// is null until set, and changing it triggers no code in this class.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
         DependencyProperty.Register("Source", typeof(ImageSource), typeof(CommonButtonBefore),
         new FrameworkPropertyMetadata());

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
        DependencyProperty.Register("HoverSource", typeof(ImageSource), typeof(CommonButtonBefore),
        new FrameworkPropertyMetadata());

        /// <summary>
        /// Implements the hover image member of IHoverSource through the dependency property, so it
        /// can be set by binding or style.
        /// </summary>
        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty DisabledSourceProperty =
        DependencyProperty.Register("DisabledSource", typeof(ImageSource), typeof(CommonButtonBefore), new FrameworkPropertyMetadata());

        public ImageSource DisabledSource
        {
            get { return (ImageSource)GetValue(DisabledSourceProperty); }
            set { SetValue(DisabledSourceProperty, value); }
        }

        public CommonButtonBefore()
        {
            InitializeComponent();
        }
    }
}
