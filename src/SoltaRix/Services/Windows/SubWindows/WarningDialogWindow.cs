/*
 * Shows modal warning dialogs. Each method creates a new WarningDialog, binds it to a fresh
 * confirm or disk-space warning view model and calls ShowDialog. The text is set only when a
 * non-empty string is given; otherwise the view model keeps the WaringContent it starts with.
 */
using SoltaRix.Helpers;
using SoltaRix.Services.SubWindows;
using SoltaRix.ViewModels.SubWindows.CustomMessage;
using SoltaRix.Views.SubWindows.CustomMessage;

namespace SoltaRix.Services.Windows.SubWindows
{
    public class WarningDialogWindow : IWarningDialogFactory
    {
        public void CreateConfirmWarningDialog(string warningContent)
        {
            WarningDialog warningDialog = new WarningDialog();
            var confirmWarningViewModel = new ConfirmWaringViewModel();

            if (!string.IsNullOrEmpty(warningContent))
            {
                confirmWarningViewModel.WaringContent = warningContent;
            }

            warningDialog.DataContext = confirmWarningViewModel;

            // Shown as a dialog, so the call returns only once it closes.
            warningDialog.ShowDialog();
        }

        public void CreateDiskWarningDialog(string warningContent)
        {
            WarningDialog warningDialog = new WarningDialog();
            var diskSpaceWarningViewModel = new DiskSpaceWarningViewModel();

            if (!string.IsNullOrEmpty(warningContent))
            {
                diskSpaceWarningViewModel.WaringContent = warningContent;
            }

            warningDialog.DataContext = diskSpaceWarningViewModel;

            warningDialog.ShowDialog();
        }
    }
}
