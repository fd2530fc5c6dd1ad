/*
 * Window that adds or removes a resize adorner over its content, choosing by the application main
 * window's state rather than its own, and can switch that adorner's input on or off.
 */
using System.Windows;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace SoltaRix.Views.Visualizer
{
    /// <summary>
    /// FucWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FucWindow : Window
    {
        /// <summary>
        /// Created the first time SetResizeAdorner runs in the Normal state, then reused, so later
        /// calls detach or re-attach this one instance.
        /// </summary>
        private WindowResizeAdorner resizeAdorner = null;
        public FucWindow()
        {
            InitializeComponent();
        }

        public void SetResizeAdorner()
        {
            // The adorner layer that hosts the window's content; adding to it and removing from it
            // both go through this layer.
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
                    // A parent means the adorner is already attached, so repeated Normal-state
                    // calls do not add it a second time.
                    if (VisualTreeHelper.GetParent(resizeAdorner) == null)
                    {
                        a.Add(resizeAdorner);
                    }
                    break;
                // Minimized leaves the adorner as it is.
                default: break;
            }
        }

        /// <summary>
        /// Has no effect until SetResizeAdorner has created the adorner.
        /// </summary>
        public void EnableResizeAdorner(bool enable) 
        {
            if (resizeAdorner != null)
            {
                resizeAdorner.IsEnabled = enable;
            }
        }
    }
}
