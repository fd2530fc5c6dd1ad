/*
 * Code-behind for the capture view user control. It loads its XAML layout and exposes one bindable
 * boolean, IsPopExport, which its summary describes as whether the export menu is open. The value
 * lives in the dependency property system, so markup can bind to it and toggle it.
 */
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using MToolKit.MVVM.Framework;
using SoltaRix.Helpers;
using DependencyObject = System.Windows.DependencyObject;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using System.Windows.Input;
using SoltaRix.EventHandlers.SubWindows;
using RadioButton = SoltaRix.Controls.ImageContentRadioBtn;
using MenuItem = System.Windows.Controls.MenuItem;
using Timer = System.Timers.Timer;
using System.Threading;
using System.Windows.Markup;
using Microsoft.Win32;
using Clipboard = System.Windows.Clipboard;
using DataFormats = System.Windows.DataFormats;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using Newtonsoft.Json;

namespace SoltaRix.Views
{
    /// <summary>
    /// MalCaptureView.xaml 的交互逻辑
    /// </summary>
    public partial class MalCaptureView : UserControl
    {
        #region IsPopExport

        /// <summary>
        /// 是否打开导出菜单
        /// </summary>
        public bool IsPopExport
        {
            // Reads from the dependency property store rather than a field, so bindings, styles
            // and animations can supply the value. The cast to bool holds because the property is
            // registered with type bool, and with no metadata its default is false.
            get { return (bool)GetValue(IsPopExportProperty); }
            set { SetValue(IsPopExportProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsPopExport.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsPopExportProperty =
            DependencyProperty.Register("IsPopExport", typeof(bool), typeof(MalCaptureView));

        #endregion
        public MalCaptureView()
        {
            // Must run before any named XAML element is used, because it is what creates them.
            InitializeComponent();
        }
    }
}
