/*
 * A radio-button tool button for an eraser. It exposes dependency properties for its template to
 * bind: image sources for its normal, disabled, hover and checked looks, the eraser size and its
 * display text, a popup placement, and a border brush. Clicking it opens the template's popup
 * named pop and marks the button checked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace SoltaRix.Controls.CustomControls
{
    /// <summary>
    /// EraserSetBox.xaml 的交互逻辑
    /// </summary>
    public partial class EraserSetBox : RadioButton
    {
        public EraserSetBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Registered as BackGroudSource, which is the name XAML and bindings use, even though the
        /// field is named BackSourceProperty. The default is null, so no image shows until one is
        /// set; the other image properties follow the same pattern.
        /// </summary>
        public static readonly DependencyProperty BackSourceProperty =
            DependencyProperty.Register("BackGroudSource", typeof(ImageSource), typeof(EraserSetBox), new FrameworkPropertyMetadata(null));
        public ImageSource BackGroudSource
        {
            get { return (ImageSource)GetValue(BackSourceProperty); }
            set { SetValue(BackSourceProperty, value); }
        }

        public static readonly DependencyProperty BackDisabledSourceProperty =
            DependencyProperty.Register("BackGroudDisabledSource", typeof(ImageSource), typeof(EraserSetBox), new FrameworkPropertyMetadata(null));
        public ImageSource BackGroudDisabledSource
        {
            get { return (ImageSource)GetValue(BackDisabledSourceProperty); }
            set { SetValue(BackDisabledSourceProperty, value); }
        }

        public static readonly DependencyProperty BackHoverSourceProperty =
            DependencyProperty.Register("BackGroudHoverSource", typeof(ImageSource), typeof(EraserSetBox), new FrameworkPropertyMetadata(null));
        public ImageSource BackGroudHoverSource
        {
            get { return (ImageSource)GetValue(BackHoverSourceProperty); }
            set { SetValue(BackHoverSourceProperty, value); }
        }

        public static readonly DependencyProperty CheckedSourceProperty =
            DependencyProperty.Register("CheckedSource", typeof(ImageSource), typeof(EraserSetBox), new FrameworkPropertyMetadata(null));
        public ImageSource CheckedSource
        {
            get { return (ImageSource)GetValue(CheckedSourceProperty); }
            set { SetValue(CheckedSourceProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so it defaults to 0.0. PopPlacement likewise starts at its
        /// enum's default value, and the brush and text start as null.
        /// </summary>
        public static readonly DependencyProperty EraserSizeProperty =
            DependencyProperty.Register("EraserSize", typeof(double), typeof(EraserSetBox)
            );
        public double EraserSize
        {
            get { return (double)GetValue(EraserSizeProperty); }
            set { SetValue(EraserSizeProperty, value); }
        }

        public static readonly DependencyProperty PopPlacementPropety =
            DependencyProperty.Register("PopPlacement", typeof(PlacementMode), typeof(EraserSetBox)
            );
        public PlacementMode PopPlacement
        {
            get { return (PlacementMode)GetValue(PopPlacementPropety); }
            set { SetValue(PopPlacementPropety, value); }
        }

        public static readonly DependencyProperty BorderBackBrushPropety =
            DependencyProperty.Register("BorderBackBrush", typeof(SolidColorBrush), typeof(EraserSetBox)
            );
        public SolidColorBrush BorderBackBrush
        {
            get { return (SolidColorBrush)GetValue(BorderBackBrushPropety); }
            set { SetValue(BorderBackBrushPropety, value); }
        }

        public static readonly DependencyProperty EraserSizeTextProperty =
            DependencyProperty.Register("EraserSizeText", typeof(string), typeof(EraserSetBox)
            );
        public string EraserSizeText
        {
            get { return (string)GetValue(EraserSizeTextProperty); }
            set { SetValue(EraserSizeTextProperty, value); }
        }      

        #region Event 
        /// <summary>
        /// Looks up the popup in the applied template on every click, so the template must contain
        /// an element named pop. IsChecked is then set to true, so a click that opens the popup
        /// always leaves the button checked.
        /// </summary>
        private void UC_Click(object sender, RoutedEventArgs e)
        {
            Popup pop = Template.FindName("pop", this) as Popup;
            pop.IsOpen = true;
            IsChecked = true;
        }
        #endregion  Event
    }
}
