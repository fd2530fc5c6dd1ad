/*
 * Adds or removes a resize adorner on the window's content depending on WindowState, so the
 * window's edges can be dragged only while it is restored.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using SoltaRix.Controls;

namespace SoltaRix.Views.Visualizer
{
    /// <summary>
    /// 图像渲染模式下的主窗口:还原大小时可拉伸四边
    /// </summary>
    public class VisualPreviewWin : Window
    {
        /// <summary>
        /// Created once and then reused across state changes.
        /// </summary>
        private WindowResizeAdorner resizeAdorner = null;

        public void SetResizeAdorner()
        {
            AdornerLayer a = AdornerLayer.GetAdornerLayer(this.Content as UIElement);
            switch (WindowState)
            {
                case WindowState.Maximized:
                    if (resizeAdorner != null)
                    {
                        // The field keeps the adorner after removal, so restoring the window
                        // re-adds the same instance.
                        a.Remove(resizeAdorner);
                    }
                    break;
                case WindowState.Normal:
                    if (resizeAdorner == null)
                    {
                        resizeAdorner = new WindowResizeAdorner(this.Content as UIElement);
                    }
                    // A parent means the adorner is already in a layer, which prevents adding it
                    // twice.
                    if (VisualTreeHelper.GetParent(resizeAdorner) == null)
                    {
                        a.Add(resizeAdorner);
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Does nothing until SetResizeAdorner has created the adorner in the Normal state.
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
