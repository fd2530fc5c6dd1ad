/*
 * Adjusts the auto-closing message dialog when it loads: it hides the grid row that the dialog's
 * mode does not use and shrinks the window.
 */
namespace SoltaRix.ViewModels.Services.SubWindows
{
    using SoltaRix.Enums.SubWindows;
    using SoltaRix.ViewModels.SubWindows.CustomMessage;
    using SoltaRix.Views.SubWindows.CustomMessage;
    using MToolKit.MVVM.Framework;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// 自动关闭消息窗体校正窗体
    /// </summary>
    public static class InfoViewModelService
    {
        /// <summary>
        /// 加载时命令操作。
        /// </summary>
        /// <param name="parameter">参数</param>
        public static void LoadedCommand(EventCommandParameter parameter)
        {
            var info = parameter.Parameter as AutoClosedDialog;
            var viewmodel = ViewModelLocator.GetInstance().AutoCloseViewModel;

            switch (viewmodel.AutoCloseType)
            {
                case AutoCloseEnum.OnlyInfo:
                    // OnlyInfo collapses the first row of GridWarnInfo to zero height and OnlyWarn
                    // collapses the last; any other AutoCloseType leaves both rows visible.
                    info.GridWarnInfo.RowDefinitions.FirstOrDefault().Height = new GridLength(0);
                    break;

                case AutoCloseEnum.OnlyWarn:
                    info.GridWarnInfo.RowDefinitions.LastOrDefault().Height = new GridLength(0);
                    break;
            }

            // The 10-unit height reduction applies in every mode, including when both rows stay
            // visible.
            info.Height = info.Height - 10;
        }

        /// <summary>
        /// The cancel command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public static void CancelCommand(EventCommandParameter parameter)
        {
        }
    }
}
