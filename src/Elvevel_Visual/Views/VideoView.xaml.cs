using System.Drawing;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SoltaRix.Controls;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;
using SoltaRix.Properties;
using MToolKit.MVVM.Framework;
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
