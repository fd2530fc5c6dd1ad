/*
 * Code-behind for the full-screen toolbar control. It raises its close and left-rotate clicks as
 * bubbling routed events, so a host can handle them by attaching to WinClose or LeftRotateCommand.
 * It exposes one string dependency property per button (close, rotate, zoom, optimal, original,
 * full screen) so the host can bind the button texts. When loaded, it subscribes to tooltip-switch
 * events from the event aggregator and applies the stored setting once, turning tooltips on or off
 * for the capture, start and stop buttons.
 */
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Views
{
    /// <summary>
    /// FullScreenControlView.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenControlView : UserControl
    {
        /// <summary>
        /// A plain field, not a dependency property. It cannot be a binding target and has no link
        /// to the LeftRotateText property below.
        /// </summary>
        public string LeftRotateText1 = "123";

        #region Close Command
        /// <summary>
        /// Close Command相关代码
        /// </summary>
        public FullScreenControlView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The bubble strategy lets any ancestor, not only the direct parent, handle the close
        /// request. Handlers attach through the WinClose CLR event.
        /// </summary>
        public static readonly RoutedEvent WinCloseRoutedEvent =
           EventManager.RegisterRoutedEvent("WinClose", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FullScreenControlView));


        /// <summary>
        /// Occurs when close button click
        /// </summary>
        public event RoutedEventHandler WinClose
        {
            add { AddHandler(WinCloseRoutedEvent, value); }
            remove { RemoveHandler(WinCloseRoutedEvent, value); }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // The control itself is passed as the source, so handlers see this view rather than
            // the inner button.
            var newEventArgs = new RoutedEventArgs(WinCloseRoutedEvent, this);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// The default is null, so a button bound to CloseText shows nothing until the host sets a
        /// value. The other text properties below behave the same way.
        /// </summary>
        public static readonly DependencyProperty CloseTextProperty =
            DependencyProperty.Register("CloseText", typeof(string), typeof(FullScreenControlView), new UIPropertyMetadata(null));

        public string CloseText
        {
            get { return (string)GetValue(CloseTextProperty); }
            set { SetValue(CloseTextProperty, value); }
        }
        #endregion Close Command

        #region Left Rotate Command
        /// <summary>
        /// Left Rotate Command相关代码
        /// </summary>
        /// 
        public static readonly RoutedEvent LeftRotateEvent =
        EventManager.RegisterRoutedEvent("LeftRotateClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FullScreenControlView));

        /// <summary>
        /// Occurs when left rotate button click
        /// </summary>
        public event RoutedEventHandler LeftRotateCommand
        {
            // The event is registered under the name LeftRotateClick, but code and XAML subscribe
            // through this CLR event, LeftRotateCommand.
            add { AddHandler(LeftRotateEvent, value); }
            remove { RemoveHandler(LeftRotateEvent, value); }
        }

        private void LeftRotate_Click(object sender, RoutedEventArgs e)
        {
            // The click is raised again as this control's own routed event, so hosts handle a
            // rotate request from the toolbar instead of the inner button's Click.
            var newEventArgs = new RoutedEventArgs(LeftRotateEvent, this);
            RaiseEvent(newEventArgs);
        }

        public static readonly DependencyProperty LeftRotateTextProperty =
            DependencyProperty.Register("LeftRotateText", typeof(string), typeof(FullScreenControlView), new UIPropertyMetadata(null));

        public string LeftRotateText
        {
            get { return (string)GetValue(LeftRotateTextProperty); }
            set { SetValue(LeftRotateTextProperty, value); }
        }
        #endregion Left Rotate Command

        #region Right Rotate Command
        /// <summary>
        /// Right Rotate Command相关代码
        /// </summary>
        /// 
        public static readonly DependencyProperty RightRotateTextProperty =
            DependencyProperty.Register("RightRotateText", typeof(string), typeof(FullScreenControlView), new UIPropertyMetadata(null));

        /// <summary>
        /// RightRotate, ZoomOut, ZoomIn, Optimal, Original and FullScreenCommand only carry display
        /// text. This file raises no routed event for those buttons.
        /// </summary>
        public string RightRotateText
        {
            get { return (string)GetValue(RightRotateTextProperty); }
            set { SetValue(RightRotateTextProperty, value); }
        }
        #endregion Right Rotate Command

        #region Zoom Out Command
        /// <summary>
        /// Zoom Out Command相关代码
        /// </summary>
        /// 
        public static readonly DependencyProperty ZoomOutTextProperty =
            DependencyProperty.Register("ZoomOutText", typeof(string), typeof(FullScreenControlView), new UIPropertyMetadata(null));

        public string ZoomOutText
        {
            get { return (string)GetValue(ZoomOutTextProperty); }
            set { SetValue(ZoomOutTextProperty, value); }
        }
        #endregion Zoom Out Command

        #region Zoom In Command
        /// <summary>
        /// Zoom In Command相关代码
        /// </summary>
        /// 
        public static readonly DependencyProperty ZoomInTextProperty =
            DependencyProperty.Register("ZoomInText", typeof(string), typeof(FullScreenControlView), new UIPropertyMetadata(null));

        public string ZoomInText
        {
            get { return (string)GetValue(ZoomInTextProperty); }
            set { SetValue(ZoomInTextProperty, value); }
        }
        #endregion Zoom In Command

        #region Optimal Command
        /// <summary>
        /// Optimal Command相关代码
        /// </summary>
        /// 
        public static readonly DependencyProperty OptimalTextProperty =
            DependencyProperty.Register("OptimalText", typeof(string), typeof(FullScreenControlView), new UIPropertyMetadata(null));

        public string OptimalText
        {
            get { return (string)GetValue(OptimalTextProperty); }
            set { SetValue(OptimalTextProperty, value); }
        }
        #endregion Optimal Command

        #region Original Command
        /// <summary>
        /// Original Command相关代码
        /// </summary>
        /// 

        public static readonly DependencyProperty OriginalTextProperty =
            DependencyProperty.Register("OriginalText", typeof(string), typeof(FullScreenControlView), new UIPropertyMetadata(null));

        public string OriginalText
        {
            get { return (string)GetValue(OriginalTextProperty); }
            set { SetValue(OriginalTextProperty, value); }
        }
        #endregion Original Command

        #region Exist from full screen Command
        /// <summary>
        /// FullScreenCommand相关代码
        /// </summary>
        /// 

        public static readonly DependencyProperty FullScreenCommandTextProperty =
            DependencyProperty.Register("FullScreenCommandText", typeof(string), typeof(FullScreenControlView), new UIPropertyMetadata(null));

        public string FullScreenCommandText
        {
            get { return (string)GetValue(FullScreenCommandTextProperty); }
            set { SetValue(FullScreenCommandTextProperty, value); }
        }
        #endregion Exist from full screen Command

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // It subscribes first and then applies the saved value, so the buttons show the stored
            // setting at once and later toggles arrive through ToolTipsChanged.
            EventAggregator<ToolTipsChangeEventArg>.Instance.Event += ToolTipsChanged;
            //Show Tooltips On Screen
            bool isEnabled = LastSettingHelper.ReadValue<bool>("Key_NavigationTooltipsEnabled");
            // The stored value goes through the same handler the aggregator calls, so both paths
            // set the tooltips the same way. The sender is unused, so null is passed.
            this.ToolTipsChanged(null, new ToolTipsChangeEventArg() { IsEnabled = isEnabled });
        }
        /// <summary>
        /// 设置项的Tooltips是否显示
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void ToolTipsChanged(object arg1, ToolTipsChangeEventArg arg2)
        {
            // Only these three buttons are switched; tooltips on the other toolbar buttons keep
            // their XAML settings.
            ToolTipService.SetIsEnabled(btnCapture, arg2.IsEnabled);
            ToolTipService.SetIsEnabled(btnStart, arg2.IsEnabled);
            ToolTipService.SetIsEnabled(btnStop, arg2.IsEnabled);
        }
    }
}
