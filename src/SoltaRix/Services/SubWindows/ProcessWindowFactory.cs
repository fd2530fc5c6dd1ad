/*
 * Creates progress dialogs over an owner window, all bound to the single ProcessWindowViewModel
 * held by ViewModelLocator. Each Create method sets only some of that model's fields, stores it in
 * _currentDialog and passes owner and dialog to RegionHelper.SetMaskWithWindow before returning
 * the window unshown. The Update methods then change the text and progress of whichever dialog was
 * created last, so they must follow a Create call.
 */
using System;
using SoltaRix.SubWindows.CustomMessage;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.SubWindows.CustomMessage;
using System.Windows;
using SoltaRix.Helpers;

namespace SoltaRix.Services.SubWindows
{
    public class ProcessWindowFactory : IProcessWindowFactory
    {
        /// <summary>
        /// No cancel button; ProgressValue is reset to 0 and PageContent cleared, but Cancel and
        /// the extra page lines keep their earlier values in the shared model.
        /// </summary>
        public Window CreateOnlyProcessWindow(string showText, Window pWindow, bool isShowProPos)
        {
            var processWindow = new ProcessWindow(pWindow);
            // Fetched from the locator on each call, so every dialog shares one model and a new
            // dialog overwrites the state of one still open.
            var processWindowViewModel = ViewModelLocator.GetInstance().ProcessWindowViewModel;
            processWindowViewModel.CancelVisibility = Visibility.Collapsed;
            processWindowViewModel.ProgressVisibility = Visibility.Visible;
            processWindowViewModel.ContentText = showText;
            processWindowViewModel.IsShowProPos = isShowProPos;
            processWindowViewModel.PageContent = string.Empty;
            processWindowViewModel.ProgressValue = 0;
            processWindowViewModel.CancelIsEnabled = true;
            _currentDialog = processWindowViewModel;
            RegionHelper.SetMaskWithWindow(pWindow, processWindow);
            return processWindow;
        }
        public Window CreateProcessOCRWindow(string showText,Window ownerWindow,
            string processText,Action cancelAction,bool isIndeterminate,int count)
        {
            Window customMsgBox = new ProcessWindow(ownerWindow);
            var processWindowViewModel = ViewModelLocator.GetInstance().ProcessWindowViewModel;
            processWindowViewModel.CancelVisibility = System.Windows.Visibility.Visible;
            // count sets how many page lines show, each with the same processText: 4 or more shows
            // all four, 3 hides the fourth, 2 hides the third and fourth, and 1, 0 or a negative
            // count shows only the first.
            if (count >= 4)
            {
                processWindowViewModel.ProgressVisibility = Visibility.Visible;
                processWindowViewModel.PageContent = processText;
                processWindowViewModel.SecondVisible = Visibility.Visible;
                processWindowViewModel.SecondPageContent = processText;
                processWindowViewModel.ThreeVisible = Visibility.Visible;
                processWindowViewModel.ThreePageContent = processText;
                processWindowViewModel.FourVisible = Visibility.Visible;
                processWindowViewModel.FourPageContent = processText;
            }
            else if (count == 3)
            {
                processWindowViewModel.ProgressVisibility = Visibility.Visible;
                processWindowViewModel.PageContent = processText;
                processWindowViewModel.SecondVisible = Visibility.Visible;
                processWindowViewModel.SecondPageContent = processText;
                processWindowViewModel.ThreeVisible = Visibility.Visible;
                processWindowViewModel.ThreePageContent = processText;
                processWindowViewModel.FourVisible = Visibility.Collapsed;
            }
            else if (count == 2)
            {
                processWindowViewModel.ProgressVisibility = Visibility.Visible;
                processWindowViewModel.PageContent = processText;
                processWindowViewModel.SecondVisible = Visibility.Visible;
                processWindowViewModel.SecondPageContent = processText;
                processWindowViewModel.ThreeVisible = Visibility.Collapsed;
                processWindowViewModel.FourVisible = Visibility.Collapsed;
            }
            else
            {
                processWindowViewModel.ProgressVisibility = Visibility.Visible;
                processWindowViewModel.PageContent = processText;
                processWindowViewModel.SecondVisible = Visibility.Collapsed;
                processWindowViewModel.ThreeVisible = Visibility.Collapsed;
                processWindowViewModel.FourVisible = Visibility.Collapsed;
            }
            processWindowViewModel.Cancel = cancelAction;
            processWindowViewModel.IsShowProPos = isIndeterminate;
            processWindowViewModel.ContentText = showText;
            processWindowViewModel.CancelIsEnabled = true;
            _currentDialog = processWindowViewModel;
            RegionHelper.SetMaskWithWindow(ownerWindow,customMsgBox);
            return customMsgBox;
        }

        /// <summary>
        /// Unlike the OCR variant, this leaves the Second, Three and Four visibilities and
        /// ProgressValue as the shared model last had them.
        /// </summary>
        public Window CreateProcessWindow(string showText,Window ownerWindow,
            string processText,Action cancelAction,bool isIndeterminate)
        {
            Window customMsgBox = new ProcessWindow(ownerWindow);
            var processWindowViewModel = ViewModelLocator.GetInstance().ProcessWindowViewModel;
            processWindowViewModel.CancelVisibility = Visibility.Visible;
            processWindowViewModel.ProgressVisibility = Visibility.Visible;
            processWindowViewModel.Cancel = cancelAction;
            processWindowViewModel.IsShowProPos = isIndeterminate;
            processWindowViewModel.ContentText = showText;
            processWindowViewModel.PageContent = processText;
            processWindowViewModel.CancelIsEnabled = true;
            _currentDialog = processWindowViewModel;
            RegionHelper.SetMaskWithWindow(ownerWindow,customMsgBox);
            return customMsgBox;
        }

        public Window CreateProcessWindowNoCancel(string showText, Window ownerWindow, string processText)
        {
            Window customMsgBox = new ProcessWindow(ownerWindow);
            var processWindowViewModel = ViewModelLocator.GetInstance().ProcessWindowViewModel;
            processWindowViewModel.CancelVisibility = Visibility.Collapsed;
            // Cancel is set to a no-op so an action left from an earlier dialog cannot run from
            // this one; IsShowProPos is fixed to true here.
            processWindowViewModel.Cancel = () => { };
            processWindowViewModel.ProgressVisibility = Visibility.Visible;
            processWindowViewModel.IsShowProPos = true;
            processWindowViewModel.ContentText = showText;
            processWindowViewModel.PageContent = processText;
            processWindowViewModel.CancelIsEnabled = true;
            _currentDialog = processWindowViewModel;
            RegionHelper.SetMaskWithWindow(ownerWindow, customMsgBox);
            return customMsgBox;
        }
        
        /// <summary>
        /// The model configured by the most recent Create call; it is null until one runs, so the
        /// Update methods throw NullReferenceException before that.
        /// </summary>
        private ProcessWindowViewModel _currentDialog;
      
        //更新进度
        public void UpdateContentText(string progress)
        {
            _currentDialog.ContentText = progress;
        }
        //用于更新页数
        public void UpdatePageText(string value)
        {
            _currentDialog.PageContent = value;
        }
        //用来更新条状进度
        public void UpdaetProcessValue(double processValue)
        {
            // Sets the bar position on the last-created dialog; Create methods other than
            // CreateOnlyProcessWindow do not reset it, so a new dialog can open showing the
            // previous value until this is called.
            _currentDialog.ProgressValue = processValue;
        }
    }
}
