/*
 * A UserControl that only loads its XAML; its mouse-down handler and ellipse size-changed handler
 * have empty bodies, so raising those events changes nothing.
 */
using System.Windows.Controls;
using System.Windows;
using SoltaRix.EventHandlers;
using MToolKit.MVVM.Framework;
using System.Windows.Input;
using System.Media;
using SoltaRix.Helpers;
using CmOcrService;
using SoltaRix.ViewModels;
using System.Windows.Media.Effects;

namespace SoltaRix.Controls
{
    /// <summary>
    /// CloseEllapse.xaml 的交互逻辑
    /// </summary>
    public partial class CloseEllapse : UserControl
    {
        public CloseEllapse()
        {
            InitializeComponent();
        }
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        private void RightTopEllipse_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
    }
}
