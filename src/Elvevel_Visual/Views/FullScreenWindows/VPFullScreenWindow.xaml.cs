using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using SoltaRix.Components;
using SoltaRix.Controls;
using SoltaRix.Delegates;
using SoltaRix.Directshow;
using SoltaRix.ErrorCode;
using SoltaRix.HotKeys;
using SoltaRix.Lang;
using SoltaRix.Models;
using SoltaRix.Platform.MultiPoint;
using SoltaRix.Properties;
using SoltaRix.Utils;
using MToolKit.MVVM.Framework;
using SoltaRix.CustomToolForOCR;
using System.Windows.Input.StylusPlugIns;
using SoltaRix.EventHandlers.VideoPanel;
using SoltaRix.EventHandlers.CameraControl;
using SoltaRix.Helpers;
using SoltaRix.EventHandlers.MagnifierControl;
using SoltaRix.EventHandlers.ToolBar;
using SoltaRix.EventHandlers.MultiPntFine;
using SoltaRix.EventHandlers.CapturePanel;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Resources;
using SoltaRix.Logs;
using System.Windows.Ink;
using SoltaRix.Infrastructure.Files;
using SoltaRix.Infrastructure.Logs;
using SoltaRix.Helpers.MouseHookManager;
using SoltaRix.Lang.Controllers;
using SoltaRix.Scenes.Controllers;
using SoltaRix.Views.ViewModels;
using SoltaRix.Controls.Comm;
using SoltaRix.Helpers.CustomHook;
using SoltaRix.Infrastructure.Configurations;
using SoltaRix.Infrastructure.Events;
using SoltaRix.Infrastructure.Tools;
using SoltaRix.MediaProcess;
using SoltaRix.Views.Soltarix;
using SoltaRix.Win32;
using SoltaRix.Win32.CaptureSettings;
using Microsoft.Win32;
using MToolkit.Controls.Transforms.Tools;
using Image = System.Drawing.Image;
using Rectangle = System.Drawing.Rectangle;
using Color = System.Windows.Media.Color;
using Application = System.Windows.Application;
using ContextMenu = System.Windows.Controls.ContextMenu;
using DataFormats = System.Windows.DataFormats;
using MenuItem = System.Windows.Controls.MenuItem;
using Orientation = System.Windows.Controls.Orientation;
using Panel = System.Windows.Controls.Panel;
using Point = System.Windows.Point;
using Size = System.Drawing.Size;
using SystemColors = System.Windows.SystemColors;



namespace SoltaRix.Views
{
    /// <summary>
    /// FullScreenWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VPFullScreenWindow : Window
    {
        public VPFullScreenWindow()
        {
            InitializeComponent();
        }
    }
}
