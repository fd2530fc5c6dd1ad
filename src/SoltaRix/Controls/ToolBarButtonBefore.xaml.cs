/*
 * Toolbar button that holds image sources for normal, hover, pressed and disabled looks as
 * dependency properties, and lets a shared setting turn its tooltip on or off. When UC_Loaded
 * runs, it subscribes ToolTipsChanged to the application-wide ToolTipsChangeEventArg aggregator.
 * It then calls ToolTipsChanged once with the value stored under Key_NavigationTooltipsEnabled.
 * The button therefore starts in the saved state and also follows later broadcasts.
 */
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;
using SoltaRix.Services;
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// ToolBarButtonBefore.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBarButtonBefore : Button, IHoverSource
    {
        public static readonly DependencyProperty SourceProperty =
       DependencyProperty.Register("Source", typeof(ImageSource),
            typeof(ToolBarButtonBefore), new FrameworkPropertyMetadata((object)null));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
        DependencyProperty.Register("HoverSource", typeof(ImageSource),
             typeof(ToolBarButtonBefore), new FrameworkPropertyMetadata((object)null));

        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty PressSourceProperty =
        DependencyProperty.Register("PressSource", typeof(ImageSource),
             typeof(ToolBarButtonBefore), new FrameworkPropertyMetadata((object)null));


        public ImageSource PressSource
        {
            get { return (ImageSource)GetValue(PressSourceProperty); }
            set { SetValue(PressSourceProperty, value); }
        }

        public static readonly DependencyProperty DisabledSourceProperty =
        DependencyProperty.Register("DisabledSource", typeof(ImageSource),
             typeof(ToolBarButtonBefore), new FrameworkPropertyMetadata((object)null));


        public ImageSource DisabledSource
        {
            get { return (ImageSource)GetValue(DisabledSourceProperty); }
            set { SetValue(DisabledSourceProperty, value); }
        }

        public ToolBarButtonBefore()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The saved value is applied by calling the handler directly, so the state is correct
        /// before any broadcast is published. The null first argument marks this local call.
        /// </summary>
        private void UC_Loaded(object sender, RoutedEventArgs e)
        {
            EventAggregator<ToolTipsChangeEventArg>.Instance.Event += ToolTipsChanged;

            bool isEnabled = LastSettingHelper.ReadValue<bool>("Key_NavigationTooltipsEnabled");
            ToolTipsChanged(null, new ToolTipsChangeEventArg { IsEnabled = isEnabled });
        }

        /// <summary>
        /// Shared by the aggregator and UC_Loaded, and only arg2.IsEnabled is used. Passing false
        /// turns off ToolTipService for this button and true turns it back on; arg1 is never read.
        /// </summary>
        void ToolTipsChanged(object arg1, ToolTipsChangeEventArg arg2)
        {
            ToolTipService.SetIsEnabled(this, arg2.IsEnabled);
        }
    }
}
