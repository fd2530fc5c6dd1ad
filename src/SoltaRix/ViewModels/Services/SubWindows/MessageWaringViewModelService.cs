/*
 * Closes the warning window from its confirm and cancel buttons. It records which button was used
 * in the static BaseWaringViewModel.ConfirmClick before calling Close, so the choice can still be
 * read after the window is gone.
 */
namespace SoltaRix.ViewModels.Services.SubWindows
{
    using SoltaRix.ViewModels.SubWindows.CustomMessage;
    using MToolKit.MVVM.Framework;
    using System.Windows;

    /// <summary>
    /// 消息警告处理服务。
    /// </summary>
    public static class MessageWaringViewModelService
    {
        /// <summary>
        /// 确认处理。
        /// </summary>
        /// <param name="parameter">参数。</param>
        public static void Confirm(EventCommandParameter parameter)
        {
            var win = parameter.Parameter as Window;
            // The flag is static, so it holds the answer from the most recently answered warning
            // window.
            BaseWaringViewModel.ConfirmClick = true;
            win.Close();
        }

        /// <summary>
        /// 取消处理。
        /// </summary>
        /// <param name="parameter">参数。</param>
        public static void Cancel(EventCommandParameter parameter)
        {
            var win = parameter.Parameter as Window;
            BaseWaringViewModel.ConfirmClick = false;
            win.Close();
        }
    }
}
