/*
 * Code-behind for the horizontal file list user control. Its constructor only loads the
 * XAML-defined layout through InitializeComponent, which creates the named elements declared in
 * the markup.
 */
using SoltaRix.Helpers;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using SoltaRix.Controls;
using MToolKit.MVVM.Framework;
using Timer = System.Timers.Timer;
using System.Windows.Media;
using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;

namespace SoltaRix.Views
{
    /// <summary>
    /// HorFileListView.xaml 的交互逻辑
    /// </summary>
    public partial class HorFileListView : UserControl
    {

        public HorFileListView()
        {
            InitializeComponent();
        }
    }
}
