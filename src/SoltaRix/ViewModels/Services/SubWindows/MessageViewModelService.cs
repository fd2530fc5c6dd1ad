/*
 * Handles the lifecycle of the progress message window. Loading blocks capturing; cancelling runs
 * the process view model's Cancel callback and closes the window; closing resets the progress
 * display and allows capturing again. Because IsCanCapture feeds the video page's CanVideo check,
 * recording cannot start while this window is open.
 */
namespace SoltaRix.ViewModels.Services.SubWindows
{
    using SoltaRix.ViewModels.SubWindows.CustomMessage;
    using MToolKit.MVVM.Framework;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// 消息处理服务。
    /// </summary>
    public static class MessageViewModelService
    {
        /// <summary>
        /// Loadeds the command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public static void LoadedCommand(EventCommandParameter parameter)
        {
            MainViewModelService.IsCanCapture = false;
        }

        /// <summary>
        /// 取消消息处理的命令。
        /// </summary>
        /// <param name="parameter">参数。</param>
        public static void CancelCommand(EventCommandParameter parameter)
        {
            var win = parameter.Parameter as Window;

            var process = ViewModelLocator.GetInstance().ProcessWindowViewModel;

            // Cancel is optional; when it is unset, only the reset and the close happen.
            if (process.Cancel != null)
            {
                process.Cancel();
            }

            if (win != null)
            {
                SwitchToNormal(process);

                // An inactive window is left open here, although its progress display has already
                // been reset.
                if (win.IsActive)
                {
                    win.Close();
                }
            }
        }

        /// <summary>
        /// Closings the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public static void Closing(EventCommandParameter parameter)
        {
            var win = parameter.Parameter as Window;
            var process = ViewModelLocator.GetInstance().ProcessWindowViewModel;

            SwitchToNormal(process);

            // Clearing Owner detaches the window from its owner before it finishes closing.
            if (win.Owner != null)
            {
                win.Owner = null;
            }

            MainViewModelService.IsCanCapture = true;

            // Re-querying makes command states such as CanVideo pick up the restored IsCanCapture
            // at once.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// 切换为正常状态。
        /// </summary>
        /// <param name="vm">视图模型。</param>
        public static void SwitchToNormal(ProcessWindowViewModel vm)
        {
            vm.SecondVisible = Visibility.Collapsed;
            vm.ThreeVisible = Visibility.Collapsed;
            vm.FourVisible = Visibility.Collapsed;

            // All four progress values are set to 1 and the extra bars are collapsed, whichever of
            // them were shown.
            vm.ProgressValue = 1;
            vm.SecondProgressValue = 1;
            vm.ThreeProgressValue = 1;
            vm.FourProgressValue = 1;
        }
    }
}
