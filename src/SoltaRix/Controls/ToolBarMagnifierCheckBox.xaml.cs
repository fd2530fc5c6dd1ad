/*
 * Toolbar check box that carries normal, hover and checked image sources as dependency properties.
 * It switches its tooltip the same way as the toolbar button: once UC_Loaded runs, it listens on
 * the ToolTipsChangeEventArg aggregator and applies the saved Key_NavigationTooltipsEnabled value
 * right away.
 */
using SoltaRix.Controls;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;
using SoltaRix.Services;
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    public partial class ToolBarMagnifierCheckBox : CheckBox
    {
        /// <summary>
        /// The three image properties default to null and have no change callbacks. Nothing in this
        /// class reads them; they only store values for the markup.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register("Source", typeof(ImageSource),
             typeof(ToolBarMagnifierCheckBox), new FrameworkPropertyMetadata((object)null));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
        DependencyProperty.Register("HoverSource", typeof(ImageSource),
             typeof(ToolBarMagnifierCheckBox), new FrameworkPropertyMetadata((object)null));

        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty CheckedSourceProperty =
        DependencyProperty.Register("CheckedSource", typeof(ImageSource),
             typeof(ToolBarMagnifierCheckBox), new FrameworkPropertyMetadata((object)null));

        public ImageSource CheckedSource
        {
            get { return (ImageSource)GetValue(CheckedSourceProperty); }
            set { SetValue(CheckedSourceProperty, value); }
        }

        public ToolBarMagnifierCheckBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscribes first and then applies the stored flag through the same handler. The initial
        /// state and later broadcasts therefore go through one code path.
        /// </summary>
        private void UC_Loaded(object sender, RoutedEventArgs e)
        {
            EventAggregator<ToolTipsChangeEventArg>.Instance.Event += ToolTipsChanged;

            bool isEnabled = LastSettingHelper.ReadValue<bool>("Key_NavigationTooltipsEnabled");
            ToolTipsChanged(null, new ToolTipsChangeEventArg { IsEnabled = isEnabled });
        }

        /// <summary>
        /// Sets the attached ToolTipService.IsEnabled value on this check box. arg1 is ignored,
        /// which is why the direct call from UC_Loaded can pass null.
        /// </summary>
        void ToolTipsChanged(object arg1, ToolTipsChangeEventArg arg2)
        {
            ToolTipService.SetIsEnabled(this, arg2.IsEnabled);
        }
    }
}
