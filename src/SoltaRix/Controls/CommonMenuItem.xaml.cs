/*
 * A menu item that paints its template's border by hand. Mouse enter sets a light grey hover
 * brush, pressing sets silver, and releasing restores the hover brush. Leaving clears the
 * background unless the item's popup is still open. The isInner flag is set on enter and cleared
 * on leave, so the popup-closed handler keeps the hover colour while the pointer is still over the
 * item. On Loaded the item also ties its tooltip switch to a saved setting and to later
 * tooltip-change events.
 */
using System;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using MToolKit.MVVM.Framework;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;

namespace SoltaRix.Controls
{
    /// <summary>
    /// CommonMenuItem.xaml 的交互逻辑
    /// </summary>
    public partial class CommonMenuItem : MenuItem
    {
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(CommonMenuItem),
                                        new FrameworkPropertyMetadata(null));

        public SolidColorBrush HoverSource
        {
            get { return (SolidColorBrush)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
            DependencyProperty.Register("HoverSource", typeof(SolidColorBrush), typeof(CommonMenuItem),
                                        new FrameworkPropertyMetadata(null));

        public SolidColorBrush PressSource
        {
            get { return (SolidColorBrush)GetValue(PressSourceProperty); }
            set { SetValue(PressSourceProperty, value); }
        }

        public static readonly DependencyProperty PressSourceProperty =
            DependencyProperty.Register("PressSource", typeof(SolidColorBrush), typeof(CommonMenuItem),
                                        new FrameworkPropertyMetadata(null));

        public bool RedEllipseVisible
        {
            get { return (bool)GetValue(RedEllipseVisibleProperty); }
            set { SetValue(RedEllipseVisibleProperty, value); }
        }

        public static readonly DependencyProperty RedEllipseVisibleProperty =
            DependencyProperty.Register("RedEllipseVisible", typeof(bool), typeof(CommonMenuItem), new FrameworkPropertyMetadata(false));


        #region 三种按钮背景色

        /// <summary>
        /// Shared by enter and mouse-up, so the item returns to the same hover shade after a click;
        /// the hex string is parsed once, when the item is built.
        /// </summary>
        SolidColorBrush hoverBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E5E5E5"));
        SolidColorBrush pressBrush = Brushes.Silver;
        /// <summary>
        /// True while the pointer is over the border; Popup_Closed reads it to decide whether to
        /// clear the background.
        /// </summary>
        bool isInner = false;
        #endregion


        public CommonMenuItem()
        {
            InitializeComponent();
        }

        private void Border_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Border temp = sender as Border;

            temp.Background = hoverBrush;
            isInner = true;
        }

        private void Border_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Border temp = sender as Border;

            temp.Background = pressBrush;
        }

        private void Border_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Border temp = sender as Border;

            temp.Background = hoverBrush;
        }

        private void Popup_Closed(object sender, EventArgs e)
        {
            // Finds the border by its template name "Border". When the popup closes with the
            // pointer outside, the item drops back to transparent; otherwise the hover shade set
            // on enter stays.
            Border border = this.Template.FindName("Border", this) as Border;
            if(!isInner)
            border.Background = Brushes.Transparent;
        }

        private void Border_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Border temp = sender as Border;
            Popup Popup = this.Template.FindName("Popup", this) as Popup;

            // Leaving while the submenu popup is open keeps the hover shade, so the open branch
            // stays highlighted; Popup_Closed clears it later, once isInner is false.
            if (Popup.IsOpen)
                temp.Background = hoverBrush;
            else
                temp.Background = Brushes.Transparent;

            isInner = false;
        }

        private void UC_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribes to tooltip-enable broadcasts, then applies the value saved under
            // Key_NavigationTooltipsEnabled, so the initial state matches the setting before any
            // broadcast arrives.
            EventAggregator<ToolTipsChangeEventArg>.Instance.Event += ToolTipsChanged;
            bool value = LastSettingHelper.ReadValue<bool>("Key_NavigationTooltipsEnabled");
            ToolTipService.SetIsEnabled(this, value);
        }

        private void ToolTipsChanged(object arg1, ToolTipsChangeEventArg arg2)
        {
            ToolTipService.SetIsEnabled(this,arg2.IsEnabled);
        }

    }

}
