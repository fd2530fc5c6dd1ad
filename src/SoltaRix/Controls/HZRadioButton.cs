/*
 * A RadioButton that carries a DeviceFrequency. Each click raises the bubbling HZChanged routed
 * event with HZChangedEventArgs holding this button's Frequency, so ancestors can handle it. The
 * event is raised after base.OnClick, so IsChecked is already updated, and it fires on every
 * click, even when the button was already checked.
 */
using System.Windows;
using System.Windows.Controls;
using SoltaRix.Enums.VideoManager;
using SoltaRix.EventHandlers.VisualizerPanel;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 电源频率单选按钮:用户点击时引发 HZChanged(HZChangedEventArgs),供 HZChangedCommand 使用
    /// </summary>
    public class HZRadioButton : RadioButton
    {
        #region 事件

        /// <summary>
        /// The handler type is RoutedEventHandler, so listeners cast the args to HZChangedEventArgs
        /// to read Frequency.
        /// </summary>
        public static readonly RoutedEvent HZChangedEvent =
            EventManager.RegisterRoutedEvent("HZChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HZRadioButton));

        /// <summary>
        /// 频率更改
        /// </summary>
        public event RoutedEventHandler HZChanged
        {
            add { AddHandler(HZChangedEvent, value); }
            remove { RemoveHandler(HZChangedEvent, value); }
        }

        #endregion

        #region 属性

        /// <summary>
        /// 本按钮代表的频率
        /// </summary>
        public DeviceFrequency Frequency { get; set; }

        #endregion

        protected override void OnClick()
        {
            base.OnClick();
            RaiseEvent(new HZChangedEventArgs() { RoutedEvent = HZChangedEvent, Frequency = this.Frequency });
        }
    }
}
