/*
 * Code-behind for a full-screen control strip whose click handlers raise three bubbling routed
 * events, WinClose, WinMini and WinCapture, so a containing window can react without holding a
 * reference to the buttons. Each handler builds RoutedEventArgs with this control as source and
 * raises it from here, and the event climbs the element tree to any ancestor that attached a
 * handler. CloseText and MiniText are dependency properties carrying the side-button text. A
 * tooltip handler toggles the capture button's tooltip from a ToolTipsChangeEventArg.
 */
using System.Windows;
using System.Windows.Controls;
using SoltaRix.Controls;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;
using MToolKit.MVVM.Framework;
using Newtonsoft.Json.Converters;

namespace SoltaRix.Views
{
    /// <summary>
    /// VPFullScreenControlView.xaml 的交互逻辑
    /// </summary>
    public partial class VPFullScreenControlView : UserControl
    {
        #region WinClose define
        /// <summary>
        /// Registered once per type as a static field. Bubble routing sends the event from this
        /// control up through its ancestors, so a parent can handle it by name in XAML or through
        /// AddHandler.
        /// </summary>
        public static readonly RoutedEvent WinCloseRoutedEvent = EventManager.RegisterRoutedEvent("WinClose", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(VPFullScreenControlView));

        /// <summary>
        /// The CLR wrapper keeps handlers in the element's routed-event handler store instead of a
        /// delegate field, which is what lets RaiseEvent reach them.
        /// </summary>
        public event RoutedEventHandler WinClose
        {
            add { this.AddHandler(WinCloseRoutedEvent, value); }
            remove { this.RemoveHandler(WinCloseRoutedEvent, value); }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Using this as source means a shared handler higher up sees this control in e.Source,
            // whatever inner button was clicked.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(WinCloseRoutedEvent, this);
            RaiseEvent(newEventArgs);
        }

        #endregion

        #region CloseText define
        /// <summary>
        /// 边上按钮上的文字
        /// </summary>
        public string CloseText
        {
            // Stored through the dependency property system so the text can come from XAML, styles
            // or bindings. The registration's metadata makes the default null.
            get { return (string)GetValue(CloseTextProperty); }
            set { SetValue(CloseTextProperty, value); }
        }

        // Using a DependencyProperty as the backing store for CloseText.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CloseTextProperty =
            DependencyProperty.Register("CloseText", typeof(string), typeof(VPFullScreenControlView), new UIPropertyMetadata(null));

        #endregion

        #region WinMini define
        /// <summary>
        /// Same bubbling registration as WinClose, raised from the minimize click handler below.
        /// </summary>
        public static readonly RoutedEvent WinMiniRoutedEvent = EventManager.RegisterRoutedEvent("WinMini", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(VPFullScreenControlView));

        public event RoutedEventHandler WinMini
        {
            add { this.AddHandler(WinMiniRoutedEvent, value); }
            remove { this.RemoveHandler(WinMiniRoutedEvent, value); }
        }

        private void MiniButton_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(WinMiniRoutedEvent, this);
            // Raised on this control, not the button, so the event starts its bubble from here.
            RaiseEvent(newEventArgs);
        }

        #endregion

        #region MiniText define
        /// <summary>
        /// 边上按钮上的文字
        /// </summary>
        public string MiniText
        {
            get { return (string)GetValue(MiniTextProperty); }
            set { SetValue(MiniTextProperty, value); }
        }

        // Using a DependencyProperty as the backing store for MiniText.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MiniTextProperty =
            DependencyProperty.Register("MiniText", typeof(string), typeof(VPFullScreenControlView), new UIPropertyMetadata(null));

        #endregion

        #region WinCapture define
        /// <summary>
        /// Same bubbling registration as the other two events, raised from the capture button's
        /// click handler.
        /// </summary>
        public static readonly RoutedEvent WinCaptureRoutedEvent = EventManager.RegisterRoutedEvent("WinCapture", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(VPFullScreenControlView));

        public event RoutedEventHandler WinCapture
        {
            add { this.AddHandler(WinCaptureRoutedEvent, value); }
            remove { this.RemoveHandler(WinCaptureRoutedEvent, value); }
        }

        private void btnCapture_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(WinCaptureRoutedEvent, this);
            RaiseEvent(newEventArgs);
        }
        #endregion

        public VPFullScreenControlView()
        {
            // Builds the child elements, including btnCapture, which the tooltip handler below
            // relies on.
            InitializeComponent();

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ToolTipsChanged(object arg1, ToolTipsChangeEventArg arg2)
        {
            // Only the capture button's tooltip is toggled here. When IsEnabled is false the
            // tooltip is suppressed, but its content stays assigned.
            ToolTipService.SetIsEnabled(btnCapture, arg2.IsEnabled);
        }
    }
}
