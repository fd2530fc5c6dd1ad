/*
 * ThicknessSetBox is a CheckBox whose template holds a Popup named "pop" for choosing a line
 * thickness. It exposes the images, caption, placement, border brush and ThicknessValue as
 * dependency properties. A click or a touch opens the popup and forces IsChecked to true. Closing
 * the popup sets it back to false, so the checked state follows whether the popup is open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// ThicknessSetBox.xaml 的交互逻辑
    /// </summary>
    public partial class ThicknessSetBox : CheckBox
    {
        public ThicknessSetBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 背景图片路径
        /// </summary>
        public static readonly DependencyProperty BackSourceProperty =
           DependencyProperty.Register("BackGroudSource", typeof(ImageSource)
               , typeof(ThicknessSetBox), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public ImageSource BackGroudSource
        {
            get { return (ImageSource)GetValue(BackSourceProperty); }
            set { SetValue(BackSourceProperty, value); }
        }

        /// <summary>
        /// 背景禁用图片路径
        /// </summary>
        public static readonly DependencyProperty BackDisabledSourceProperty =
           DependencyProperty.Register("BackGroudDisabledSource", typeof(ImageSource)
               , typeof(ThicknessSetBox), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public ImageSource BackGroudDisabledSource
        {
            get { return (ImageSource)GetValue(BackDisabledSourceProperty); }
            set { SetValue(BackDisabledSourceProperty, value); }
        }

        /// <summary>
        /// 鼠标悬浮图片路径
        /// </summary>
        public static readonly DependencyProperty BackHoverSourceProperty =
            DependencyProperty.Register("BackGroudHoverSource", typeof(ImageSource)
                , typeof(ThicknessSetBox), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public ImageSource BackGroudHoverSource
        {
            get { return (ImageSource)GetValue(BackHoverSourceProperty); }
            set { SetValue(BackHoverSourceProperty, value); }
        }

        /// <summary>
        /// 选中图片路径
        /// </summary>
        public static readonly DependencyProperty CheckedSourceProperty =
          DependencyProperty.Register("CheckedSource", typeof(ImageSource)
              , typeof(ThicknessSetBox), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public ImageSource CheckedSource
        {
            get { return (ImageSource)GetValue(CheckedSourceProperty); }
            set { SetValue(CheckedSourceProperty, value); }
        }

        /// <summary>
        /// 线粗值
        /// </summary>
        public static readonly DependencyProperty ThicknessValueProperty =
            DependencyProperty.Register("ThicknessValue", typeof(double), typeof(ThicknessSetBox),
            new FrameworkPropertyMetadata(5.0));
        /// <summary>
        /// The default 5.0 must be a double literal. WPF checks that a metadata default matches the
        /// property type, so an int 5 would make Register throw.
        /// </summary>
        public double ThicknessValue
        {
            get { return (double)GetValue(ThicknessValueProperty); }
            set { SetValue(ThicknessValueProperty, value); }
        }

        /// <summary>
        /// Pop打开方向
        /// </summary>
        public static readonly DependencyProperty PopPlacementPropety =
            DependencyProperty.Register("PopPlacement", typeof(PlacementMode), typeof(ThicknessSetBox));
        /// <summary>
        /// With no metadata, this defaults to PlacementMode's zero value, Absolute.
        /// </summary>
        public PlacementMode PopPlacement
        {
            get { return (PlacementMode)GetValue(PopPlacementPropety); }
            set { SetValue(PopPlacementPropety, value); }
        }

        /// <summary>
        /// 边框背景色
        /// </summary>
        public static readonly DependencyProperty BorderBackBrushPropety =
            DependencyProperty.Register("BorderBackBrush", typeof(SolidColorBrush), typeof(ThicknessSetBox));
        /// <summary>
        /// Typed as SolidColorBrush, so only solid brushes can be assigned.
        /// </summary>
        public SolidColorBrush BorderBackBrush
        {
            get { return (SolidColorBrush)GetValue(BorderBackBrushPropety); }
            set { SetValue(BorderBackBrushPropety, value); }
        }

        /// <summary>
        /// 线粗文字
        /// </summary>
        public static readonly DependencyProperty ThicknessTextProperty =
            DependencyProperty.Register("ThicknessText", typeof(string), typeof(ThicknessSetBox));
        /// <summary>
        /// Caption text for the control. It defaults to null.
        /// </summary>
        public string ThicknessText
        {
            get { return (string)GetValue(ThicknessTextProperty); }
            set { SetValue(ThicknessTextProperty, value); }
        }

        /// <summary>
        /// Touch input opens the popup the same way UC_Click does. Both handlers need the template
        /// to be applied, or the null Popup throws.
        /// </summary>
        private void UC_TouchDown(object sender, TouchEventArgs e)
        {
            Popup pop = this.Template.FindName("pop", this) as Popup;
            pop.IsOpen = true;
            this.IsChecked = true;
        }

        /// <summary>
        /// A CheckBox toggles IsChecked before raising Click, so a click on a checked box would
        /// uncheck it. Setting IsChecked to true afterwards keeps the box checked while the popup
        /// is open.
        /// </summary>
        private void UC_Click(object sender, RoutedEventArgs e)
        {
            Popup pop = this.Template.FindName("pop", this) as Popup;
            pop.IsOpen = true;
            this.IsChecked = true;
        }

        /// <summary>
        /// Unchecking when the popup closes, however it closes, brings the box back to its resting
        /// state for the next click.
        /// </summary>
        private void Pop_Closed(object sender, EventArgs e)
        {
            this.IsChecked = false;
        }
    }
}
