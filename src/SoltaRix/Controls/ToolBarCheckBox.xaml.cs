/*
 * A toolbar CheckBox holding three image dependency properties for its normal, hovered and checked
 * looks, all defaulting to null. Once loaded, it keeps its tooltips on or off in step with a saved
 * setting and with tooltip-change events published through the event aggregator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MToolKit.MVVM.Framework;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;

namespace SoltaRix.Controls
{
    /// <summary>
    /// ToolBarCheckBox.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBarCheckBox :  CheckBox
    {
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(ToolBarCheckBox),
                                        new FrameworkPropertyMetadata(null));

        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
            DependencyProperty.Register("HoverSource", typeof(ImageSource), typeof(ToolBarCheckBox),
                                        new FrameworkPropertyMetadata(null));

        public ImageSource CheckedSource
        {
            get { return (ImageSource)GetValue(CheckedSourceProperty); }
            set { SetValue(CheckedSourceProperty, value); }
        }

        public static readonly DependencyProperty CheckedSourceProperty =
            DependencyProperty.Register("CheckedSource", typeof(ImageSource), typeof(ToolBarCheckBox),
                                        new FrameworkPropertyMetadata(null));

        public ToolBarCheckBox()
        {
            InitializeComponent();
        }

        private void UC_Loaded(object sender, RoutedEventArgs e)
        {
            EventAggregator<ToolTipsChangeEventArg>.Instance.Event += ToolTipsChanged;
            bool value = LastSettingHelper.ReadValue<bool>("Key_NavigationTooltipsEnabled");
            // The saved value goes through the same handler as later broadcasts, wrapped in a new
            // event argument with a null sender, so startup and runtime changes take one path.
            ToolTipsChanged(null, new ToolTipsChangeEventArg() { IsEnabled = value });
        }

        /// <summary>
        /// Enables or disables tooltips for this control only, following the IsEnabled flag of the
        /// event argument.
        /// </summary>
        private void ToolTipsChanged(object arg1, ToolTipsChangeEventArg arg2)
        {
            ToolTipService.SetIsEnabled(this, arg2.IsEnabled);
        }
    }
}
