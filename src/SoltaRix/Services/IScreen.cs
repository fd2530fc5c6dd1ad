using System.Windows;

namespace SoltaRix.Services
{
    /// <summary>
    /// Rect and Point are WPF types in device-independent double units.
    /// </summary>
    public interface IScreen
    {
        /// <summary>
        /// 获取第二屏幕中窗体最大化的方位
        /// </summary>
        Rect GetWindowInScreen(Window window);

        /// <summary>
        /// 设置窗体为全屏幕
        /// </summary>
        void SetWindowToFullScreen(Window window);

        /// <summary>
        /// 解决拖动窗体切换多个屏幕的问题
        /// </summary>
        /// <param name="window"></param>
        /// <param name="mousePoint"></param>
        void MultiDragMoveWhenMaximized(Window window, Point mousePoint);
    }
}
