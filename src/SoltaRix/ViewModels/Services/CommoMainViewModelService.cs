/*
 * Handles the main window's events. Loaded hands the window to the title bar service and creates
 * each navigation's temp folder at once. It then starts a background task that deletes leftover
 * temp folders and creates them again. Close runs the window-closing path only when SoftClosing is
 * not already set. DragEnter offers a copy effect only for file drops that the main view model
 * allows.
 */
using System.Collections.Generic;
using System.Windows;
using MToolKit.MVVM.Framework;
using SoltaRix.Helpers;
using SoltaRix.Services.Navigation;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.ViewModels.Visualizer;

namespace SoltaRix.ViewModels.Services
{
    /// <summary>
    /// 主窗口(MainView)的事件处理
    /// </summary>
    public class CommoMainViewModelService
    {
        /// <summary>
        /// 软件正在关闭
        /// </summary>
        public static bool SoftClosing { get; set; }

        /// <summary>
        /// 主窗口加载完毕:设置窗口,建立临时文件夹,并在后台询问清除上次遗留的临时文件
        /// </summary>
        public static void Loaded(EventCommandParameter parameter)
        {
            Window win = parameter.Parameter as Window;
            // The title bar service and the temp-file recovery come from IocContainer, not from
            // the parameter.
            var titleBarSvc = IocContainer.Resolve<ITitleBarSvc>();
            titleBarSvc.MainWinLoad(win);

            var navigationViewModels = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.NavigationViewModels;
            var recoverTempFile = IocContainer.Resolve<IRecoverTempFile>();
            // The folders are created synchronously so they exist as soon as loading ends. The
            // cleanup below runs later.
            CreateTempPaths(navigationViewModels);
            // The task is not awaited, so Loaded returns before cleanup finishes. CreateTempPaths
            // runs again after DeleteTempDir so the folders exist whatever the delete removed.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                recoverTempFile.DeleteTempDir(navigationViewModels);
                CreateTempPaths(navigationViewModels);
            });
        }

        /// <summary>
        /// 各导航的临时文件夹(清除后重新建立)
        /// </summary>
        private static void CreateTempPaths(IEnumerable<BaseNavigationViewModel> navigationViewModels)
        {
            foreach (var navigationViewModel in navigationViewModels)
            {
                // Makes one PathHelper call for each navigation's Navigation value.
                PathHelper.CreateTemplePath(navigationViewModel.Navigation);
            }
        }

        /// <summary>
        /// 主窗口已关闭(未经标题栏关闭时也清理退出)
        /// </summary>
        public static void Close(EventCommandParameter parameter)
        {
            // When SoftClosing is already true, the closing path is skipped, so CloseWindow runs
            // only when the window closed without the flag set.
            if (SoftClosing)
                return;
            TitleBarViewModel.CloseWindow(parameter.Parameter as Window);
        }

        /// <summary>
        /// 鼠标左键抬起
        /// </summary>
        public static void MouseLeftButtonUp(EventCommandParameter parameter)
        {
            var titleBarSvc = IocContainer.Resolve<ITitleBarSvc>();
            titleBarSvc.MouseLeftButtonUp();
        }

        /// <summary>
        /// 拖入文件
        /// </summary>
        public static void DragEnter(EventCommandParameter parameter)
        {
            DragEventArgs e = parameter.EventArgs as DragEventArgs;
            // Drag events without DragEventArgs leave the effects unchanged.
            if (e == null)
                return;
            // Both conditions are required. For example, dragging plain text, or dropping files
            // while IsAllowDrap is false, sets None.
            bool isAllow = ViewModelLocator.GetInstance().CommonMainViewModel.IsAllowDrap && e.Data.GetDataPresent(DataFormats.FileDrop);
            e.Effects = isAllow ? DragDropEffects.Copy : DragDropEffects.None;
        }
    }
}
