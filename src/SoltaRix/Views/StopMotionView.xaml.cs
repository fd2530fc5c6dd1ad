/*
 * Code-behind for the stop-motion user control. Its constructor only builds the XAML-defined
 * layout through InitializeComponent, which creates the elements declared in the markup.
 */
using System.Drawing.Imaging;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using SoltaRix.Helpers;
using MToolKit.MVVM.Framework;
using Image = System.Windows.Controls.Image;
using Timer = System.Timers.Timer;
using Point = System.Windows.Point;

namespace SoltaRix.Views
{
    /// <summary>
    /// StopMotionView.xaml 的交互逻辑
    /// </summary>
    public partial class StopMotionView : UserControl
    {
        
        public StopMotionView()
        {
            InitializeComponent();
        }
    }
}
