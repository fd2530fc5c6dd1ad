/*
 * A Label whose Content is copied from the TextCopy string whenever that property changes. On
 * Loaded it sets its own alignment and reads the saved navigation tooltip setting to enable or
 * disable its tooltip. It also subscribes to tooltip-change events from the shared aggregator so
 * that the tooltip keeps following the setting later.
 */
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;
using MToolKit.MVVM.Framework;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    public class AutoFitWidthTextBlock : Label
    {
        public string TextCopy
        {
            get { return (string)GetValue(TextCopyProperty); }
            set { SetValue(TextCopyProperty, value); }
        }
        /// <summary>
        /// The default is string.Empty, and WPF does not call the change callback for a default
        /// value, so Content stays unset until TextCopy is assigned.
        /// </summary>
        public static readonly DependencyProperty TextCopyProperty =
          DependencyProperty.Register("TextCopy",
              typeof(string),
              typeof(AutoFitWidthTextBlock),
              new PropertyMetadata(string.Empty, TextCopyChanged));

        private static void TextCopyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The property is registered on this type, so the callback only receives instances of
            // it.
            AutoFitWidthTextBlock obj = d as AutoFitWidthTextBlock;
            obj.AutoFitWidth();
        }

        public AutoFitWidthTextBlock()
            : base()
        {
            this.Loaded += new RoutedEventHandler(AutoFitWidthTextBlock_Loaded);
        }
        private void AutoFitWidthTextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            EventAggregator<ToolTipsChangeEventArg>.Instance.Event += this.ToolTipsChanged;
            // These are local values, which take precedence over any style setters for the same
            // properties.
            this.VerticalAlignment = VerticalAlignment.Center;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.HorizontalContentAlignment = HorizontalAlignment.Left;
            var isToolTipEnabled = LastSettingHelper.ReadValue<bool>("Key_NavigationTooltipsEnabled");
            ToolTipService.SetIsEnabled(this, isToolTipEnabled);
        }

        private void ToolTipsChanged(Object arg1, ToolTipsChangeEventArg arg2)
        {
            ToolTipService.SetIsEnabled(this, arg2.IsEnabled);
        }

        /// <summary>
        /// Refreshes the content and also applies the tooltip setting carried by the width-change
        /// event.
        /// </summary>
        private void OptionWidthChanged(Object sender, NavigationOptionWidthChangedEventArg arg)
        {
            AutoFitWidth();
            ToolTipService.SetIsEnabled(this, arg.IsToolTipIsEnable);
        }
        private void AutoFitWidthTextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            AutoFitWidth();
        }
        /// <summary>
        /// No measuring or trimming happens here; the text is copied to Content unchanged.
        /// </summary>
        private void AutoFitWidth()
        {
            var text = TextCopy;
            Content = text;
        }
    }

}
