using System.Drawing;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SoltaRix.Components;
using SoltaRix.Controls;
using SoltaRix.Directshow;
using SoltaRix.EventHandlers.Annotation;
using SoltaRix.EventHandlers.MultiPntFine;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.EventHandlers.VideoPanel;
using SoltaRix.Helpers;
using SoltaRix.Infrastructure.Configurations;
using SoltaRix.Infrastructure.Configurations.CapturePanel;
using SoltaRix.Infrastructure.Configurations.GridStudents;
using SoltaRix.Lang.Controllers;
using SoltaRix.Properties;
using SoltaRix.Resources;
using SoltaRix.Scenes.Controllers;
using SoltaRix.Utils;
using SoltaRix.Win32;
using SoltaRix.Win32.CaptureSettings;
using MToolKit.MVVM.Framework;
using MToolkit.Controls.Transforms.Behaviors;
using SoltaRix.ErrorCode;
using Image = System.Windows.Controls.Image;


namespace SoltaRix.Views
{
    /// <summary>
    /// VideoView.xaml 的交互逻辑
    /// </summary>
    public partial class VideoView : UserControl
    {
        public VideoView()
        {
            InitializeComponent();
        }
    }
}
