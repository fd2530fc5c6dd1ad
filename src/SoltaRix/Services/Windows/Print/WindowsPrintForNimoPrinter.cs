/*
 * Prints a list of files in one of two ways, chosen from the type of the first path alone. Text,
 * Word and Excel files are passed together to the shell print verb through ShellHelpers. Any other
 * type starts a bundled external executable with one quoted argument built by
 * ExtractParameterString, then waits for it to exit. CanPrint separately clears a file's IsPrint
 * flag when the file is a video or differs in type from another file in the current folder view.
 */
using MToolKit.MVVM.Framework;
using SoltaRix.Consts;
using SoltaRix.Enums;
using SoltaRix.Helpers;
using SoltaRix.Models.FolderView;
using SoltaRix.Services.Print;
using SoltaRix.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace SoltaRix.Services.Windows.Print
{
    public class WindowsPrintForNimoPrinter : IPrint
    {
        public void Print(List<string> printFolderPath)
        {
            // A null or empty list does nothing, which also keeps printFolderPath[0] below in
            // range.
            if (printFolderPath == null || printFolderPath.Count == 0) return;

            // Only the first file's type picks the route, so a list with a Word file first and an
            // image second goes entirely to the shell print verb.
            var fileType = FileTypeHelper.CheckFileType(printFolderPath[0]);
            if (fileType == FileTypeEnum.Text
                || fileType == FileTypeEnum.Word
                || fileType == FileTypeEnum.Excel
                )
            {
                List<System.IO.FileInfo> systemPrintFileList = new List<System.IO.FileInfo>();
                foreach (var v in printFolderPath)
                {
                    systemPrintFileList.Add(new System.IO.FileInfo(v));
                }
                ShellHelpers ShellHelper = new ShellHelpers();
                // A default Point is (0,0), so the menu call is given the origin as its position.
                Point p = new Point();
                ShellHelper.ShowContextMenu(systemPrintFileList.ToArray(), "print", new System.Drawing.Point(p.X, p.Y));
            }
            else
            {
                var param  = ExtractParameterString(printFolderPath);
                // The executable sits at a fixed path under the application base directory, and
                // its folder also becomes the working directory below.
                string printerPath = AppDomain.CurrentDomain.BaseDirectory + "Dynamics\\NimoPrint\\NimoPrinter 3.1.0.exe";
                Process pr = new Process();
                pr.EnableRaisingEvents = true;
                pr.SynchronizingObject = null;
                pr.StartInfo.FileName = printerPath;
                pr.StartInfo.Arguments = param;
                pr.StartInfo.WorkingDirectory = Directory.GetParent(printerPath).ToString();
                pr.Start();
                // Blocks the calling thread until the external process exits.
                pr.WaitForExit();
            }
        }

        /// <summary>
        /// Builds one semicolon-separated argument wrapped in double quotes: language code, the
        /// literal Doc, then each path with its extension lower-cased. For language de-DE and files
        /// C:\a\B.PDF and C:\a\c.txt the result is "DE;Doc;C:\a\B.pdf;C:\a\c.txt".
        /// </summary>
        private static string ExtractParameterString(IEnumerable<string> files)
        {
            var parameter = "\"";
            // The comparison uses the lower-cased language name, and any language other than the
            // five listed falls back to EN.
            parameter += (LanguageHelper.CurrentLanguage.ToLower() == "zh-cn" ? "CN;" :
                          LanguageHelper.CurrentLanguage.ToLower() == "zh-tw" ? "CNTW;" :
                          LanguageHelper.CurrentLanguage.ToLower() == "de-de" ? "DE;" :
                          LanguageHelper.CurrentLanguage.ToLower() == "fr-fr" ? "FR;" :
                          LanguageHelper.CurrentLanguage.ToLower() == "ru-ru" ? "RU;" :
                          "EN;");
            parameter += "Doc;";
            foreach (var source in files)
            {
                string dirName = System.IO.Path.GetDirectoryName(source);
                string exName = System.IO.Path.GetExtension(source);
                // GetExtension returns null only for a null path. A file without an extension
                // gives an empty string and is kept.
                if (exName == null) continue;
                string realExName = exName.ToLower();
                var filePath = dirName + "\\" +System.IO.Path.GetFileNameWithoutExtension(source) + realExName;
                parameter += filePath + ";";
            }
            // Drops the trailing semicolon; with no files this cuts the one after Doc.
            parameter = parameter.Substring(0, parameter.Length - 1);
            parameter += "\"";
            return parameter;
        }

        /// <summary>
        /// Only ever clears IsPrint and never sets it to true. If every file in the folder view is
        /// an image, non-video files are left unchanged. Otherwise one other file of a different
        /// type is enough to clear the flag, for example a Text file beside a Word file.
        /// </summary>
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
    }
}
