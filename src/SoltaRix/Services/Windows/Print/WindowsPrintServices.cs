/*
 * Prints files by handing all of them to the shell print verb through ShellHelpers, with no
 * branching on file type. CanPrint follows the same rule as the other IPrint implementation:
 * videos are never printable, and a file loses IsPrint when the folder holds a non-image and
 * another file of a different type.
 */
using SoltaRix.Consts;
using SoltaRix.Enums;
using SoltaRix.Helpers;
using SoltaRix.Models.FolderView;
using SoltaRix.Services.Print;
using SoltaRix.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SoltaRix.Services.Windows.Print
{
    public class WindowsPrintServices : IPrint
    {
        public void Print(List<string> printFolderPath)
        {
            // There is no null or empty check here; an empty list reaches the shell call as an
            // empty array.
            List<FileInfo> filelist = printFolderPath.Select(path => new FileInfo(path)).ToList();
            ExcutePrint(filelist);
        }

        public void CanPrint(FolderPreviewModel currentFile)
        {
            FileTypeEnum currentFileType = FileTypeHelper.CheckFileType(currentFile.Path);

            if (currentFileType == FileTypeEnum.Video)
            {
                currentFile.IsPrint = false;
            }
            else
            {
                var folderVm = ViewModelLocator.GetInstance().FolderViewModel;
                if (folderVm.CurrentFiles.Where(x => !x.IsImage).ToList().Count > 0)
                {
                    foreach (var folder in folderVm.CurrentFiles)
                    {
                        if (folder == currentFile) continue;

                        if (currentFileType == FileTypeHelper.CheckFileType(folder.Path)) continue;

                        currentFile.IsPrint = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Static, so it needs no instance, and the position passed is (0,0) from a default Point.
        /// </summary>
        public static void ExcutePrint(List<FileInfo> filelist)
        {
            ShellHelpers ShellHelper = new ShellHelpers();
            System.Drawing.Point p = new System.Drawing.Point();
            ShellHelper.ShowContextMenu(filelist.ToArray(), "print", new System.Drawing.Point(p.X, p.Y));
        }
    }
}
