/*
 * Contract for showing confirmation and disk warning dialogs with a given text.
 */
namespace SoltaRix.Services.SubWindows
{
    public interface IWarningDialogFactory
    {
        void CreateConfirmWarningDialog(string warningText);
        void CreateDiskWarningDialog(string warningText);
    }
}
