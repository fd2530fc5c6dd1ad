/*
 * Code-behind for the header bar user control. Its constructor only builds the XAML-defined layout
 * through InitializeComponent.
 */
using SoltaRix.Controls;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;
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
