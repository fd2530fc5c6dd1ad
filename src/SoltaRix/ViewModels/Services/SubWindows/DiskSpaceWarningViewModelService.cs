/*
 * Drives a disk-space warning dialog through two static flags on DiskSpaceWarningViewModel: Loaded
 * clears both, Confirm sets IsExit and Cancel sets IsRetry. Confirm and Cancel then close the
 * Window passed as the command parameter, so the flags outlive the window and must be reset on
 * every load.
 */
using SoltaRix.ViewModels.SubWindows.CustomMessage;
using MToolKit.MVVM.Framework;
using System.Windows;


namespace SoltaRix.ViewModels.Services.SubWindows
{
    using System.Windows.Controls;

    public static class DiskSpaceWarningViewModelService
    {
        public static void Confirm(EventCommandParameter parameter)
        {
            Window win = parameter.Parameter as Window;
            DiskSpaceWarningViewModel.IsExit = true;
            win.Close();
        }

        public static void Cancel(EventCommandParameter parameter)
        {
            Window win = parameter.Parameter as Window;
            DiskSpaceWarningViewModel.IsRetry = true;
            win.Close();
        }

        #region Loaded
        internal static void Loaded(EventCommandParameter obj)
        {
            DiskSpaceWarningViewModel.IsExit = false;
            DiskSpaceWarningViewModel.IsRetry = false;
        }
        #endregion
    }
}
