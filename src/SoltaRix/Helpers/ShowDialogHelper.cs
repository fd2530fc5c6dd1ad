/*
 * Shows the application's modal message windows. Most methods take localized text from
 * LanguageHelper.CurrentPackage, pass it to a factory from ViewModelLocator.GetInstance() and call
 * ShowDialog, so the caller waits until the window is closed. The auto-close window gets a
 * three-string array. Only ShowAutoCloseWindow wraps its work in ApplicationHelper.BeginInvoke;
 * the other methods run on the calling thread.
 */
using System;
using System.Windows;
using SoltaRix.ViewModels.SubWindows.CustomMessage;
using SoltaRix.Views.SubWindows.CustomMessage;
using MToolKit.MVVM.Framework;
using SoltaRix.ViewModels;
using SoltaRix;

namespace SoltaRix.Helpers
{
    public class ShowDialogHelper
    {
        /// <summary>
        /// 带关闭时间的提示窗口
        /// </summary>
        /// <param name="errorString"></param>
        public static void ShowAutoCloseWindow(string errorString, string errorType, string errorEx)
        {
            ApplicationHelper.BeginInvoke(() =>
            {
                // The array order is type, message, detail, which differs from the parameter order
                // (message, type, detail).
                ViewModelLocator.GetInstance().IAutoCloseFactory.CreateAutoCloseWindow(new string[] { errorType, errorString, errorEx }).ShowDialog();
            });
        }
        /// <summary>
        /// 显示清除非法文件提示
        /// </summary>
        public static void ShowValidWarn()
        {
            string title = LanguageHelper.CurrentPackage["CLEARWARINGKEY"];
            // Title, then an empty second slot, then the localized body text; ShowFileNameWarn
            // builds the same array.
            ViewModelLocator.GetInstance().IAutoCloseFactory.CreateAutoCloseWindow(new string[] { title, string.Empty, LanguageHelper.CurrentPackage["FILENAMETOOLONGORNOTVALIDKEY"] }).ShowDialog();
        }

        /// <summary>
        /// 显示清除非法文件提示
        /// </summary>
        public static void ShowFileNameWarn()
        {
            string title = LanguageHelper.CurrentPackage["CLEARWARINGKEY"];
            ViewModelLocator.GetInstance().IAutoCloseFactory.CreateAutoCloseWindow(new string[] { title, string.Empty, LanguageHelper.CurrentPackage["FILENAMETOOLONGORNOTVALIDKEY"] }).ShowDialog();
        }


        /// <summary>
        /// 显示文件清除失败窗口
        /// </summary>
        public static void ShowDeleteWarn(string deleteErorInfo)
        {
            // The body is the localized "Key_InfoDialog_InfoTitle" text, then a colon, a line
            // break and the given delete info.
            ViewModelLocator.GetInstance().IAutoCloseFactory.CreateAutoCloseWindow(new string[] { LanguageHelper.CurrentPackage["CLEARWARINGKEY"], string.Empty,
                LanguageHelper.CurrentPackage["Key_InfoDialog_InfoTitle"] + ":" + Environment.NewLine + deleteErorInfo }).ShowDialog();
        }

        /// <summary>
        /// 显示临时文件未还原窗口
        /// </summary>
        public static void ShowRecTempWarn()
        {
            // Unlike the auto-close methods, no ShowDialog call is made here.
            ViewModelLocator.GetInstance().IWarnFactory.CreateConfirmWarningDialog(LanguageHelper.CurrentPackage["Key_TempFile_Recover"]);

        }

        /// <summary>
        /// 显示磁盘空间不足提示
        /// </summary>
        public static void ShowDiskSpaceWarn()
        {
            ViewModelLocator.GetInstance().IWarnFactory.CreateDiskWarningDialog(LanguageHelper.CurrentPackage["Key_Warning_DiskSpaceInfo"]);
        }

        public static void ShowWarningDialog(string waringContent = "")
        {
            Views.SubWindows.CustomMessage.WarningDialog dialog = new WarningDialog();
            // The view model is shared through the locator, so an empty argument leaves whatever
            // WaringContent was set last time.
            ClearWaringViewModel viewmodel = ViewModelLocator.GetInstance().ClearWaringViewModel;
            if (!string.IsNullOrEmpty(waringContent))
            {
                viewmodel.WaringContent = waringContent;
            }
            dialog.DataContext = viewmodel;
            dialog.ShowDialog();
        }

        public static bool ShowTipsWindowWithNotShowAgain(string title, string content, string showAagin)
        {
            SoltaRix.Views.SubWindows.DocumentCanEditTips tips = new SoltaRix.Views.SubWindows.DocumentCanEditTips(title, content, showAagin);
            tips.ShowDialog();

            // This is read after ShowDialog returns, so it holds the choice the user left when
            // closing.
            return tips.IsNotShowAgain.Value;
        }
    }
}
