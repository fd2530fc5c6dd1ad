/*
 * Toolbar button that stores normal, hover and disabled image sources as dependency properties and
 * loads its markup. It does not subscribe to any events or read any settings.
 */
using SoltaRix.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    public partial class ToolBarTransparentButton : Button, IHoverSource
    {
        /// <summary>
        /// Each image property is registered with a null default and no change callback, so setting
        /// one runs no code in this class.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register("Source", typeof(ImageSource),
             typeof(ToolBarTransparentButton), new FrameworkPropertyMetadata((object)null));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
        DependencyProperty.Register("HoverSource", typeof(ImageSource),
             typeof(ToolBarTransparentButton), new FrameworkPropertyMetadata((object)null));

        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }
        public static readonly DependencyProperty DisabledSourceProperty =
        DependencyProperty.Register("DisabledSource", typeof(ImageSource),
             typeof(ToolBarTransparentButton), new FrameworkPropertyMetadata((object)null));


        public ImageSource DisabledSource
        {
            get { return (ImageSource)GetValue(DisabledSourceProperty); }
            set { SetValue(DisabledSourceProperty, value); }
        }

        /// <summary>
        /// Only InitializeComponent runs here; the image properties keep their null defaults until
        /// something assigns them.
        /// </summary>
        public ToolBarTransparentButton()
        {
            InitializeComponent();
        }
    }
}
