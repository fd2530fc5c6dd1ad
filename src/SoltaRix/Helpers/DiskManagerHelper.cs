/*
 * Checks free space on the drive holding the navigation's current folder and keeps warning while
 * it is below 100 MiB. Static flags on DiskSpaceWarningViewModel carry state both ways: this code
 * sets IsDiskSpaceNotEnough, and the dialog's IsRetry decides whether another check follows.
 */
using System;
using System.IO;
using MToolkit.Log;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.ViewModels.SubWindows.CustomMessage;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 保存文件夹所在磁盘的空间检查
    /// </summary>
    public static class DiskManagerHelper
    {
        /// <summary>
        /// 可用空间低于此值(字节)时提示
        /// </summary>
        private const long MinFreeSpace = 100L * 1024 * 1024;

        /// <summary>
        /// 空间不足时提示,直到用户关闭提示或重试时空间已足够
        /// </summary>
        public static void DiskSpaceProc(BaseNavigationViewModel navigation)
        {
            string folder = navigation?.FolderParameter?.CurrentFolderPath;
            if (string.IsNullOrEmpty(folder))
                return;
            DiskSpaceWarningViewModel.IsDiskSpaceNotEnough = !HasEnoughSpace(folder);
            // The loop ends either when a retry finds enough space or when the dialog returns
            // without asking to retry.
            while (DiskSpaceWarningViewModel.IsDiskSpaceNotEnough)
            {
                ShowDialogHelper.ShowDiskSpaceWarn();
                if (!DiskSpaceWarningViewModel.IsRetry)
                    return;
                DiskSpaceWarningViewModel.IsDiskSpaceNotEnough = !HasEnoughSpace(folder);
            }
        }

        private static bool HasEnoughSpace(string folder)
        {
            try
            {
                // The folder is made absolute and reduced to its root, so a relative path is
                // measured on the drive it resolves to.
                return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder))).AvailableFreeSpace >= MinFreeSpace;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                // Any failure is logged and counted as enough space, so the warning loop cannot
                // spin on an unreadable drive.
                return true;
            }
        }
    }
}
