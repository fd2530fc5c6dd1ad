/*
 * Builds an auto-closing dialog owned by the main window and binds it to the shared
 * AutoCloseViewModel from ViewModelLocator, choosing the dialog mode from how many strings are
 * passed.
 */
using System.Windows.Threading;
using SoltaRix.Enums.SubWindows;
using SoltaRix.SubWindows.CustomMessage;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.SubWindows.CustomMessage;
using SoltaRix.Views.SubWindows.CustomMessage;
using System.Windows;

namespace SoltaRix.Services.SubWindows
{
    public class AutoCloseDialogFactory : IAutoCloseDialogFactory
    {
        public Window CreateAutoCloseWindow(params string[] args)
        {
            AutoClosedDialog autoCloseDialog = new AutoClosedDialog();
            AutoCloseViewModel model = ViewModelLocator.GetInstance().AutoCloseViewModel;
            // One arg is the info text, two are type and title, three are type, title and info;
            // any other count leaves DataContext unset. Fields a mode does not set keep whatever
            // an earlier call put in the shared model.
            if (args.Length == 1)
            {
                model.AutoCloseType = AutoCloseEnum.OnlyInfo;
                model.WarnInfo = args[0];
                autoCloseDialog.DataContext = model;
            }
            else if (args.Length == 2)
            {
                model.AutoCloseType = AutoCloseEnum.OnlyWarn;
                model.WarnType = args[0];
                model.WarnTitle = args[1];
                autoCloseDialog.DataContext = model;
            }
            else if (args.Length == 3)
            {
                model.AutoCloseType = AutoCloseEnum.WarnInfo;
                model.WarnType = args[0];
                model.WarnTitle = args[1];
                model.WarnInfo = args[2];
                autoCloseDialog.DataContext = model;
            }
            autoCloseDialog.Owner = Application.Current.MainWindow;
            return autoCloseDialog;
        }
    }
}
