/*
 * Loads the window's XAML first, so that SplashImage exists, then sets its picture from the
 * configured image path.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace SoltaRix.Controls.CustomControls
{
    /// <summary>
    /// 启动画面:显示 SoftwareModel.SplashSrceenImage
    /// </summary>
    public partial class SplashSrceenWindow : Window
    {
        public SplashSrceenWindow()
        {
            InitializeComponent();
            SplashImage.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,{0}", App.SoftwareModel.SplashSrceenImage), UriKind.RelativeOrAbsolute));
        }
    }
}
