/*
 * Splits showing a dialog into before, show and after hooks around a window.
 */
using System.Windows;

namespace SoltaRix.Services
{
    interface ISubWindowShowDialog
    {
        void BeforeShowDialog();

        void ShowDialog(Window win);

        void AfterShowDialog();
    }
}
