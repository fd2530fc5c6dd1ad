using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SoltaRix.Controls.CustomControls
{
    /// <summary>
    /// 启动画面：显示设置中的启动图片
    /// </summary>
    public class SplashSrceenWindow : Window
    {
        public SplashSrceenWindow()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Topmost = true;
            Background = Brushes.Transparent;
            AllowsTransparency = true;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, App.SoftwareModel.SplashSrceenImage);
            if (File.Exists(path))
            {
                Content = new Image() { Source = new BitmapImage(new Uri(path)), Stretch = Stretch.None };
            }
        }
    }
}
