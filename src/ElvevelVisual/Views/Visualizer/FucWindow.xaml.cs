using System.Windows;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.Controls;
using System.Windows.Documents;

namespace SoltaRix.Views.Visualizer
{
    /// <summary>
    /// FucWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FucWindow : Window
    {
        private WindowResizeAdorner resizeAdorner = null;
        public FucWindow()
        {
            InitializeComponent();
        }

        public void SetResizeAdorner()
        {
            AdornerLayer a = AdornerLayer.GetAdornerLayer(this.Content as UIElement);
            switch (Application.Current.MainWindow.WindowState)
            {
                case WindowState.Maximized:
                    if (resizeAdorner != null)
                    {
                        a.Remove(resizeAdorner);
                    }
                    break;
                case WindowState.Normal:
                    if (resizeAdorner == null)
                    {
                        resizeAdorner = new WindowResizeAdorner(this.Content as UIElement);
                    }
                    a.Add(resizeAdorner);
                    break;
                default: break;
            }
        }

        public void EnableResizeAdorner(bool enable) 
        {
            if (resizeAdorner != null)
            {
                resizeAdorner.IsEnabled = enable;
            }
        }
    }
}
