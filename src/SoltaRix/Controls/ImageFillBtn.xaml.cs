/*
 * Gives a button four image slots (normal, hover, pressed and disabled) as dependency properties.
 * Styles, templates and bindings can set and read them. The code-behind only registers and exposes
 * these values; nothing here chooses an image from the button's state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// ImageFillBtn.xaml 的互操作逻辑
    /// </summary>
    public partial class ImageFillBtn : Button
    {
        /// <summary>
        /// InitializeComponent loads the companion XAML. The dependency properties need no
        /// per-instance setup.
        /// </summary>
        public ImageFillBtn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The null default means Source reads as null until a local value, style setter or binding
        /// supplies one. The empty metadata initializer adds no options.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
           DependencyProperty.Register("Source",
                                       typeof(ImageSource),
                                       typeof(ImageFillBtn),
                                       new FrameworkPropertyMetadata(null)
                                       {
                                       }
                                       );

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
        DependencyProperty.Register("HoverSource",
                                    typeof(ImageSource),
                                    typeof(ImageFillBtn),
                                    new FrameworkPropertyMetadata(null)
                                    {
                                    }
                                    );

        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }


        /// <summary>
        /// The pressed state itself comes from ButtonBase.IsPressed. This property only holds the
        /// image for that state and is null until set.
        /// </summary>
        public static readonly DependencyProperty PressSourceProperty =
         DependencyProperty.Register("PressSource",
                                     typeof(ImageSource),
                                     typeof(ImageFillBtn),
                                     new FrameworkPropertyMetadata(null)
                                     {
                                     }
                                     );

        public ImageSource PressSource
        {
            get { return (ImageSource)GetValue(PressSourceProperty); }
            set { SetValue(PressSourceProperty, value); }
        }



        /// <summary>
        /// Like the other slots, this defaults to null. The disabled state comes from IsEnabled,
        /// not from this property.
        /// </summary>
        public static readonly DependencyProperty DisabledSourceProperty =
         DependencyProperty.Register("DisabledSource",
                                     typeof(ImageSource),
                                     typeof(ImageFillBtn),
                                     new FrameworkPropertyMetadata(null)
                                     {
                                     }
                                     );

        public ImageSource DisabledSource
        {
            get { return (ImageSource)GetValue(DisabledSourceProperty); }
            set { SetValue(DisabledSourceProperty, value); }
        }
    }
}
