/*
 * Contract for creating progress windows that differ in owner, cancel action, indeterminate mode
 * and page count, and for updating their content text, page text and progress value.
 */
using System.Windows;

namespace SoltaRix.Services.SubWindows
{
    public interface IProcessWindowFactory
    {
        Window CreateOnlyProcessWindow(string showText, Window pWindow, bool isShowProPos);
        Window CreateProcessWindow(string showText, Window ownerWindow, string processText, System.Action cancelAction, bool isIndeterminate);
        Window CreateProcessOCRWindow(string showText, Window ownerWindow, string processText, System.Action cancelAction, bool isIndeterminate, int count);
        Window CreateProcessWindowNoCancel(string showText, Window ownerWindow, string processText);

        void UpdateContentText(string value);

        void UpdatePageText(string value);

        void UpdaetProcessValue(double processValue);
    }
}
