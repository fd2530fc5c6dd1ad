/*
 * Busy overlay that spins an image while IsLoading is true and hides itself otherwise. A true
 * value makes it visible and calls SetAnimation when the grid is empty. False collapses it and
 * empties the grid, so the next true builds a fresh spinner. The Loaded handler can also build the
 * spinner, and the shared empty-grid check keeps the two paths from stacking images. ShowText and
 * ShowDetails are copied into two text blocks; the other properties carry no logic here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SoltaRix.Controls
{
    /// <summary>
    /// LoadingControl.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingControl
    {
        #region 变量定义
        public static readonly DependencyProperty ConfirmTextProperty = DependencyProperty.Register("ConfirmText", typeof(string), typeof(LoadingControl));
        public static readonly DependencyProperty ClickSwitchTextProperty = DependencyProperty.Register("ClickSwitchText", typeof(string), typeof(LoadingControl));
        public static readonly DependencyProperty DeviceBusBtnVisibleProperty = DependencyProperty.Register("DeviceBusBtnVisible", typeof(Visibility), typeof(LoadingControl));

        public static readonly DependencyProperty IsShowSwitchBtnProperty = DependencyProperty.Register("IsShowSwitchBtn", typeof(Visibility), typeof(LoadingControl));
        public static readonly DependencyProperty IsLoadingProperty = DependencyProperty.Register("IsLoading", typeof(bool), typeof(LoadingControl), new PropertyMetadata(false, IsLoadingChanged));
        public static readonly DependencyProperty ShowTextProperty = DependencyProperty.Register("ShowText", typeof(string), typeof(LoadingControl), new PropertyMetadata(null, ShowTextChanged));
        public static readonly DependencyProperty ShowDetailsProperty = DependencyProperty.Register("ShowDetails", typeof(string), typeof(LoadingControl), new PropertyMetadata(null, ShowDetailsChanged));
        public bool IsMediaEnded = false;
        /// <summary>
        /// Every image SetAnimation builds shares this one transform; a new BeginAnimation call on
        /// it replaces the running rotation rather than adding a second one.
        /// </summary>
        public RotateTransform rt_FanRotate = new RotateTransform();
        public DoubleAnimation da_FanRotate = new DoubleAnimation();
        public Storyboard sb_FanRotate = new Storyboard();
        #endregion

        #region 构造
        public LoadingControl()
        {
            InitializeComponent();
            // Starts collapsed because IsLoadingChanged fires only when the value changes, and the
            // default false would never trigger it.
            Visibility = Visibility.Collapsed;
            Loaded += LoadingControl_Loaded;
        }
        #endregion

        #region 方法
        void LoadingControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree, so the count check
            // stops a second spinner from being added. The spinner is built here even while
            // IsLoading is false, and only the collapsed visibility hides it.
            if (AnimationGird.Children.Count == 0)
                SetAnimation();
        }

        public void SetAnimation()
        {
            var imgRotation = new Image();
            imgRotation.Width = 70;
            imgRotation.Height = 70;
            // Looked up by key in the application resources. A missing key gives null and a blank
            // image, while a value that is not an ImageSource makes the cast throw.
            imgRotation.Source = (ImageSource)Application.Current.Resources["Loading"];
            // Centering the render origin makes the rotation turn the image about its middle
            // instead of its top-left corner.
            imgRotation.RenderTransformOrigin = new Point(0.5, 0.5);
            AnimationGird.Children.Add(imgRotation);

            imgRotation.RenderTransform = rt_FanRotate;

            // From 0 to 360 degrees in 1000 ms, repeated forever, gives one full turn per second.
            da_FanRotate.Duration = new Duration(TimeSpan.FromMilliseconds(1000));
            da_FanRotate.From = 0;
            da_FanRotate.To = 360;
            da_FanRotate.RepeatBehavior = RepeatBehavior.Forever; //无限次旋转

            imgRotation.RenderTransform.BeginAnimation(RotateTransform.AngleProperty, da_FanRotate);
        }
        #endregion

        #region IsLoading 加载动画
        private static void IsLoadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as LoadingControl;
            var isloading = (bool)e.NewValue;
            if (isloading)
            {
                control.Visibility = Visibility.Visible;
                if (control.AnimationGird.Children.Count == 0)
                {
                    control.SetAnimation();
                }
            }
            else
            {
                control.Visibility = Visibility.Collapsed;
                // Removing the image drops the spinner, so a later true rebuilds it from scratch.
                control.AnimationGird.Children.Clear();
            }
        }
        #endregion
        #region ShowText 主文本
        private static void ShowTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as LoadingControl;
            // Convert.ToString turns a null value into an empty string, so clearing ShowText
            // blanks the text block.
            control.MainText.Text = Convert.ToString(e.NewValue);
        }
        #endregion

        #region ShowDetails 详细文本
        private static void ShowDetailsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as LoadingControl;
            control.DeatilsText.Text = Convert.ToString(e.NewValue);
        }
        #endregion

        #region 属性
        /// <summary>
        /// ConfirmText, ClickSwitchText, DeviceBusBtnVisible and IsShowSwitchBtn have no change
        /// callback; this code only stores them for bindings to read.
        /// </summary>
        public string ConfirmText
        {
            get { return (string)GetValue(ConfirmTextProperty); }
            set { SetValue(ConfirmTextProperty, value); }
        }
        public string ClickSwitchText
        {
            get { return (string)GetValue(ClickSwitchTextProperty); }
            set { SetValue(ClickSwitchTextProperty, value); }
        }
        public Visibility DeviceBusBtnVisible
        {
            get { return (Visibility)GetValue(DeviceBusBtnVisibleProperty); }
            set { SetValue(DeviceBusBtnVisibleProperty, value); }
        }
        public Visibility IsShowSwitchBtn
        {
            get { return (Visibility)GetValue(IsShowSwitchBtnProperty); }
            set { SetValue(IsShowSwitchBtnProperty, value); }
        }
        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }
        public string ShowText
        {
            get { return (string)GetValue(ShowTextProperty); }
            set { SetValue(ShowTextProperty, value); }
        }
        public string ShowDetails
        {
            get { return (string)GetValue(ShowDetailsProperty); }
            set { SetValue(ShowDetailsProperty, value); }
        }
        #endregion
    }
}
