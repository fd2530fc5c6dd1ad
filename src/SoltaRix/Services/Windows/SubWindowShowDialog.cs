/*
 * Shows a window modally over the main window. The modal ShowDialog call is bracketed by
 * PauseDevice on the main device scene, called with false before and true after, plus a memory
 * clear on each side.
 */
using SoltaRix.Helpers;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.VideoManager;
using System.Windows;

namespace SoltaRix.Services.Windows
{
    internal class SubWindowShowDialog : ISubWindowShowDialog
    {
        public void BeforeShowDialog()
        {
            ViewModelLocator viewModelLocator = ViewModelLocator.GetInstance();
            DeviceOpManager.PauseDevice(viewModelLocator.VideoManagerViewModel.MainDeviceScene, false);

            User32Helper.ClearMemory();

        }
        public void ShowDialog(System.Windows.Window win)
        {
            if (win == null)
                return;

            BeforeShowDialog();

            // The maximum size is the work area plus 7 units on each axis. For example, a
            // 1920×1040 work area gives 1927×1047.
            win.MaxHeight = System.Windows.SystemParameters.WorkArea.Height + 7;
            win.MaxWidth = System.Windows.SystemParameters.WorkArea.Width + 7;

            //获取主窗口对象。
            Window mainView = ViewModelLocator.MainViewInstance;
            // Owner is set only when a main view exists; otherwise the dialog opens without an
            // owner.
            if (mainView != null)
                win.Owner = mainView;

            // ShowDialog blocks until the window closes, so AfterShowDialog runs only afterwards.
            // An exception from the dialog skips that second PauseDevice call.
            win.ShowDialog();

            AfterShowDialog();
        }
        public void AfterShowDialog()
        {
            ViewModelLocator viewModelLocator = ViewModelLocator.GetInstance();
            DeviceOpManager.PauseDevice(viewModelLocator.VideoManagerViewModel.MainDeviceScene, true);

            User32Helper.ClearMemory();

        }
    }
}
