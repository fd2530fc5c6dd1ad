/*
 * Extends RadioButton with four image dependency properties (normal, hover, disabled and checked)
 * and a corner radius, all settable from XAML and usable in bindings. The tooltip is switched on
 * or off by a shared setting. When UC_Loaded runs, it subscribes to ToolTipsChangeEventArg
 * messages from the EventAggregator and applies the last saved value once. After that, each
 * published message enables or disables the tooltip through ToolTipsChanged.
 */
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;
using SoltaRix.Services;
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace SoltaRix.Controls.CustomControls
{
    /// <summary>
    /// CustomRadioButton.xaml 的交互逻辑
    /// </summary>
    public partial class CustomRadioButton : RadioButton, ICheckedSource, IHoverSource
    {
        /// <summary>
        /// Each wrapper only calls GetValue or SetValue. Bindings, styles and animations set the
        /// dependency property directly and bypass these accessors, so any logic added here would
        /// not run for them.
        /// </summary>
        public ImageSource Source
        {
            get
            {
                return (ImageSource)GetValue(SourceProperty);
            }
            set
            {
                SetValue(SourceProperty, value);
            }
        }

        public ImageSource HoverSource
        {
            get
            {
                return (ImageSource)GetValue(HoverSourceProperty);
            }
            set
            {
                SetValue(HoverSourceProperty, value);
            }
        }

        public ImageSource DisabledSource
        {
            get
            {
                return (ImageSource)GetValue(DisabledSourceProperty);
            }
            set
            {
                SetValue(DisabledSourceProperty, value);
            }
        }

        public ImageSource CheckedSource
        {
            get
            {
                return (ImageSource)GetValue(CheckedSourceProperty);
            }
            set
            {
                SetValue(CheckedSourceProperty, value);
            }
        }

        /// <summary>
        /// Defaults to CornerRadius(0), meaning square corners, until a value is set.
        /// </summary>
        public CornerRadius Raduis
        {
            get
            {
                return (CornerRadius)GetValue(RaduisProperty);
            }
            set
            {
                SetValue(RaduisProperty, value);
            }
        }

        public CustomRadioButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The registered name must equal the wrapper's name, because XAML and bindings resolve the
        /// property by this string. The default value is null, so no image is shown until one is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source",
                                       typeof(ImageSource),
                                       typeof(CustomRadioButton),
                                       new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty HoverSourceProperty =
            DependencyProperty.Register("HoverSource",//属性名称
                                        typeof(ImageSource),//属性类型
                                        typeof(CustomRadioButton),//属性所有者类型
                                        new FrameworkPropertyMetadata(null));//默认值和回调函数

        public static readonly DependencyProperty DisabledSourceProperty =
        DependencyProperty.Register("DisabledSource",
                                       typeof(ImageSource),
                                       typeof(CustomRadioButton),
                                       new FrameworkPropertyMetadata((object)null));

        public static readonly DependencyProperty CheckedSourceProperty =
        DependencyProperty.Register("CheckedSource",//属性名称
                                        typeof(ImageSource),//属性类型
                                        typeof(CustomRadioButton),//属性所有者类型
                                        new FrameworkPropertyMetadata(null));//默认值和回调函数

        public static readonly DependencyProperty RaduisProperty =
        DependencyProperty.Register("Raduis",//属性名称
                                        typeof(CornerRadius),//属性类型
                                        typeof(CustomRadioButton),//属性所有者类型
                                        new FrameworkPropertyMetadata(new CornerRadius(0)));//默认值和回调函数

        /// <summary>
        /// The handler is added before the initial value is applied, so a change published
        /// afterwards still reaches this control. The stored setting is passed through the same
        /// method that the events use, so both paths behave identically.
        /// </summary>
        private void UC_Loaded(object sender, RoutedEventArgs e)
        {
            EventAggregator<ToolTipsChangeEventArg>.Instance.Event += new System.Action<object, ToolTipsChangeEventArg>(ToolTipsChanged);
            //初始化屏蔽提示
            var isEnabled = LastSettingHelper.ReadValue<bool>("Key_NavigationTooltipsEnabled");
            ToolTipsChanged(null, new ToolTipsChangeEventArg() { IsEnabled = isEnabled });
        }

        /// <summary>
        /// The sender argument is ignored and only IsEnabled matters. Setting the attached
        /// ToolTipService.IsEnabled property on this control shows its tooltip when true and
        /// suppresses it when false.
        /// </summary>
        private void ToolTipsChanged(object arg1, ToolTipsChangeEventArg arg2)
        {
            ToolTipService.SetIsEnabled(this, arg2.IsEnabled);
        }
    }
}
