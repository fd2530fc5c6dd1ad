using System.Timers;
using System.Windows;
using System.Windows.Controls;
using MToolKit.MVVM.Framework;
using SoltaRix.EventHandlers.VideoPanel;
using SoltaRix.Helpers;
using SoltaRix.Helpers.PDF;
using SoltaRix.Lang.Controllers;
using SoltaRix.Resources;
using SoltaRix.Scenes.Controllers;
using SoltaRix.Views.Soltarix;
using DependencyObject = System.Windows.DependencyObject;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using System.Windows.Input;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.EventHandlers.CapturePanel;
using RadioButton = SoltaRix.Controls.ImageContentRadioBtn;
using MenuItem = System.Windows.Controls.MenuItem;
using Timer = System.Timers.Timer;
using SoltaRix.Infrastructure.Configurations;
using System.Threading;
using System.Windows.Markup;
using SoltaRix.Helpers.Watermark;
using SoltaRix.Models.Param;
using SoltaRix.Helpers.MouseHookManager;
using SoltaRix.Infrastructure.Configurations.PDFViewOption;
using SoltaRix.Lang;
using SoltaRix.Win32.CaptureSettings;
using Microsoft.Win32;
using Clipboard = System.Windows.Clipboard;
using DataFormats = System.Windows.DataFormats;
using SoltaRix.ErrorCode;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using SoltaRix.Infrastructure.Configurations.OCR;
using SoltaRix.Conversions;
using SoltaRix.Reports;
using Newtonsoft.Json;
using SoltaRix.Helpers.Cloud;
using SoltaRix.Views.FloatingWindow;
using SoltaRix.CustomToolForOCR;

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
            get { return (bool)GetValue(IsPopExportProperty); }
            set { SetValue(IsPopExportProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsPopExport.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsPopExportProperty =
            DependencyProperty.Register("IsPopExport", typeof(bool), typeof(MalCaptureView));

        #endregion
        public MalCaptureView()
        {
            InitializeComponent();
        }
    }
}
