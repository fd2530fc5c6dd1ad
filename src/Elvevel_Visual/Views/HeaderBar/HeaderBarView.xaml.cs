using SoltaRix.Conversions;
using SoltaRix.Controls;
using SoltaRix.ErrorCode;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.EventHandlers.VideoPanel;
using SoltaRix.Helpers;
using SoltaRix.Helpers.Cloud;
using SoltaRix.Infrastructure;
using SoltaRix.Infrastructure.Configurations;
using SoltaRix.Infrastructure.Logs;
using SoltaRix.Lang.Controllers;
using SoltaRix.Resources;
using SoltaRix.Scenes.Controllers;
using SoltaRix.Utils;
using SoltaRix.Views.Soltarix;
using Microsoft.Win32;
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Views
{
    /// <summary>
    /// HeaderBarView.xaml 的交互逻辑
    /// </summary>
    public partial class HeaderBarView : UserControl
    {
        public HeaderBarView()
        {
            InitializeComponent();

        }
    }
}
