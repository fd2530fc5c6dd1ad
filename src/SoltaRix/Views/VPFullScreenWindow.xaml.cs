/*
 * Code-behind for a full-screen WPF window. Its constructor builds the window's content from the
 * XAML markup through InitializeComponent, which creates the named elements and attaches any event
 * handlers declared there. Until that call has run, none of those elements exist, so any later
 * setup added to the constructor has to come after it.
 */
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using SoltaRix.Controls;
using SoltaRix.Models;
using MToolKit.MVVM.Framework;
using System.Windows.Input.StylusPlugIns;
using SoltaRix.Helpers;
using SoltaRix.EventHandlers.ToolBar;
using SoltaRix.EventHandlers.SubWindows;
using System.Windows.Ink;
using Microsoft.Win32;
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
