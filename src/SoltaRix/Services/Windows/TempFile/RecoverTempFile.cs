/*
 * Saves page models as JSON text files in per-feature process directories and reads them back to
 * recover earlier work. The read methods parse each matching file, keep only models whose
 * referenced files still exist and delete the rest. They report progress through
 * TempFileLoadingProcessEventArg events. Multi-page and book-page files are named by page index,
 * so deleting a page rewrites each later file one index lower, and moving pages deletes both files
 * before writing them again. Merge pages are named by merge type and come back as exactly two
 * slots, A then B.
 */
using SoltaRix.Consts;
using SoltaRix.EventHandlers.TempFile;
using SoltaRix.Enums;
using SoltaRix.Helpers;
using SoltaRix.Models.TempFile;
using SoltaRix.Services.Navigation;
using SoltaRix.Views.SubWindows.CustomMessage;
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using MToolKit.MVVM.Framework;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.SubWindows.CustomMessage;
using System.Collections.ObjectModel;
using SoltaRix.ViewModels.NavigationBar;

namespace SoltaRix.Services.Windows.TempFile
{
    public class RecoverTempFile : IRecoverTempFile
    {
        /// <summary>
        /// Looks only at the top level of the directory, and any .txt file counts whatever its
        /// kind.
        /// </summary>
        public bool IsHaveTempFiles(NavigationEnum navigation)
        {
            string processDir = PathHelper.GetProcessDirByNavigationEnum(navigation);

            if (string.IsNullOrEmpty(processDir) || !Directory.Exists(processDir)) return false;

            DirectoryInfo rootDir = new DirectoryInfo(processDir);
            if (rootDir.GetFiles("*.txt").Any())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only files whose full name contains the multi-file marker are parsed. The progress total
        /// counts every .txt file, so with three .txt files of which two match, the events read 1/3
        /// and 2/3. A file that fails to parse or points at missing files is deleted at once. The
        /// result is sorted by PageIndex, so directory order does not matter.
        /// </summary>
        public List<MultiPageModel> ReadMultiPageListFormDir(string dir)
        {
            DirectoryInfo rootDir = new DirectoryInfo(dir);
            FileInfo[] files = rootDir.GetFiles("*.txt");
            var multiPages = new List<MultiPageModel>();
            int fileIndex = 0;
            foreach (var file in files)
            {
                if (file.FullName.Contains(ShopConsts.TempFileMultiFileEx))
                {
                    ApplicationHelper.Invoke(() =>
                   {
                       EventAggregator<TempFileLoadingProcessEventArg>.Instance.Publish(null
                       , new TempFileLoadingProcessEventArg() { ProcessText = (++fileIndex) + "/" +files.Count() });
                       var multiPageModel = ReadMultiPageFormFiles(Path.Combine(rootDir.FullName, file.Name));
                       if (multiPageModel != null && CheckFileIsValid(multiPageModel))
                       {
                           multiPages.Add(multiPageModel);
                       }
                       else
                       {
                           file.Delete();
                       }
                   });
                    // Waits 100 ms after each matched file, so ten matches add at least one
                    // second.
                    Thread.Sleep(100);
                }

            }

            return multiPages.OrderBy(x => x.PageIndex).ToList();
        }

        /// <summary>
        /// Returns two entries: index 0 for type A and index 1 for type B. Each starts as a
        /// placeholder whose path is that type's constant, and a valid file on disk replaces its
        /// slot. Any type other than A goes to slot 1, and with several valid files of one type the
        /// last one read wins. Both progress events are sent before any file is read.
        /// </summary>
        public List<MergePageModel> ReadMergePageListFormDir(string dir)
        {
            DirectoryInfo rootDir = new DirectoryInfo(dir);
            // Lists all files, not only .txt ones; the marker check below does the filtering.
            FileInfo[] files = rootDir.GetFiles();
            var mergePages = new List<MergePageModel>();

            ApplicationHelper.Invoke(() =>
            {
                EventAggregator<TempFileLoadingProcessEventArg>.Instance.Publish(null
                   , new TempFileLoadingProcessEventArg() { ProcessText = 1 + "/" + 2 });

                mergePages.Add(new MergePageModel() { MergePageType = MergePageTypeEnum.MergePageType_A, FileInfo = new FileModel() { Path = ShopConsts.MergePageTypeA } });
                EventAggregator<TempFileLoadingProcessEventArg>.Instance.Publish(null
                , new TempFileLoadingProcessEventArg() { ProcessText = 2 + "/" + 2 });
                mergePages.Add(new MergePageModel() { MergePageType = MergePageTypeEnum.MergePageType_B, FileInfo = new FileModel() { Path = ShopConsts.MergePageTypeB } });

                foreach (var file in files)
                {
                    if (file.FullName.Contains(ShopConsts.TempFileMergeFileEx))
                    {
                        var mergePage = ReadMergePageFormFiles(Path.Combine(rootDir.FullName, file.Name));
                        if (mergePage != null && CheckFileIsValid(mergePage))
                        {
                            if (mergePage.MergePageType == MergePageTypeEnum.MergePageType_A)
                            {
                                mergePages[0] = mergePage;
                            }
                            else
                            {
                                mergePages[1] = mergePage;
                            }
                        }
                        else
                        {
                            file.Delete();
                        }
                    }
                }
            });

            return mergePages;
        }

        /// <summary>
        /// A page is valid when it has FileInfo and both its SrcPath and FileInfo.Path exist on
        /// disk.
        /// </summary>
        private bool CheckFileIsValid(BasePageModel basePage)
        {
            return basePage.FileInfo != null
                && File.Exists(basePage.SrcPath)
                && File.Exists(basePage.FileInfo.Path);
        }

        /// <summary>
        /// Returns null when the file is missing or any step throws; the exception is only logged
        /// with its stack trace. A null parse result also ends as null, because setting BeamChecked
        /// then throws into the catch. Recovered models are reset to unchecked and enabled.
        /// </summary>
        public MultiPageModel ReadMultiPageFormFiles(string jsonFilePath)
        {
            MultiPageModel multiPageModel = null;
            try
            {
                if (File.Exists(jsonFilePath))
                {
                    var content = FileHelper.ReadFile(jsonFilePath);
                    multiPageModel = JsonHelper.ReadFileFromJson<MultiPageModel>(content);
                    multiPageModel.BeamChecked = false;
                    multiPageModel.IsEnabled = true;
                }
            }
            catch (Exception e)
            {
                LogHelper.LogError(e.StackTrace);
            }

            return multiPageModel;
        }

        /// <summary>
        /// There is no catch here, so read or parse exceptions reach the caller; only a null parse
        /// result returns null.
        /// </summary>
        public MergePageModel ReadMergePageFormFiles(string jsonFilePath)
        {
            var content = FileHelper.ReadFile(jsonFilePath);
            var mergePageModel = JsonHelper.ReadFileFromJson<MergePageModel>(content);
            if (mergePageModel == null) return null;
            mergePageModel.BeamChecked = false;
            mergePageModel.IsEnabled = true;

            return mergePageModel;
        }

        /// <summary>
        /// Returns false and writes nothing in these cases: no ServiceDataContext, a disabled page,
        /// a first destination path with no directory, or a page that is none of the three handled
        /// kinds. Otherwise the file goes into the folder of DstPathList[0], named by kind. A multi
        /// page with index 3 becomes 3 plus the multi-file suffix. A merge page uses its
        /// MergePageType name, such as MergePageType_A, plus the merge suffix. A book single page
        /// uses its PageType name plus the cover suffix.
        /// </summary>
        public bool WriteBasePageToFiles(BasePageModel basePage)
        {
            string writeContent = string.Empty;

            if (basePage.ServiceDataContext == null || !basePage.IsEnabled) return false;

            string saveDir = Path.GetDirectoryName(basePage.ServiceDataContext.DstPathList[0]);

            if (string.IsNullOrEmpty(saveDir)) return false;


            string saveName = null;
            if (basePage is MultiPageModel)
            {
                writeContent = JsonHelper.WriteFileUseJson<MultiPageModel>(basePage as MultiPageModel);
                saveName = basePage.PageIndex + ShopConsts.TempFileMultiFileEx;
            }
            else if (basePage is MergePageModel)
            {
                writeContent = JsonHelper.WriteFileUseJson<MergePageModel>(basePage as MergePageModel);
                saveName = (basePage as MergePageModel).MergePageType + ShopConsts.TempFileMergeFileEx;
            }
            else if (basePage is BookSinglePageModel)
            {
                writeContent = JsonHelper.WriteFileUseJson<BookSinglePageModel>(basePage as BookSinglePageModel);
                // 封面
                saveName = basePage.PageType.ToString() + ShopConsts.TempFileBookCover;
            }
            if (saveName == null) return false;
            var fileFullPath = Path.Combine(saveDir, saveName);

            FileHelper.WriteFile(fileFullPath, writeContent);

            return true;
        }

        /// <summary>
        /// Book pages go to the Book process directory as index plus .txt, so page 4 is stored in
        /// 4.txt; DeleteBookPageTempFile and MoveBookPage rebuild these same names.
        /// </summary>
        public bool WriteBookBasePageToFiles(BookPageModel bookPage)
        {
            string saveDir = PathHelper.GetProcessDirByNavigationEnum(NavigationEnum.Book);
            if (string.IsNullOrEmpty(saveDir)) return false;

            string writeContent = JsonHelper.WriteFileUseJson<BookPageModel>(bookPage);

            string saveName = bookPage.PageIndex + ".txt";

            var fileFullPath = Path.Combine(saveDir, saveName);

            FileHelper.WriteFile(fileFullPath, writeContent);

            return true;
        }

        /// <summary>
        /// Reads every cover file without validation, so a file that parses to null is added as
        /// null.
        /// </summary>
        public List<BookSinglePageModel> ReadCoverPageFormFiles(string dir)
        {
            DirectoryInfo dicInfo = new DirectoryInfo(dir);

            FileInfo[] files = dicInfo.GetFiles("*" + ShopConsts.TempFileBookCover);

            var singlePages = new List<BookSinglePageModel>();

            foreach (var file in files)
            {
                var content = FileHelper.ReadFile(Path.Combine(dicInfo.FullName, file.Name));
                var singlePageModel = JsonHelper.ReadFileFromJson<BookSinglePageModel>(content);
                singlePages.Add(singlePageModel);
            }

            return singlePages;
        }

        /// <summary>
        /// Book page files are .txt files whose name contains the book marker but not the cover
        /// marker. A page is kept only when its left and right pages are present and both pass
        /// CheckFileIsValid. Otherwise, or when reading throws, the file is deleted. The progress
        /// total again counts all .txt files, and the result is sorted by PageIndex.
        /// </summary>
        public List<BookPageModel> ReadBookBasePageFormFiles(string dir)
        {
            DirectoryInfo rootDir = new DirectoryInfo(dir);
            FileInfo[] files = rootDir.GetFiles("*.txt");
            var bookPageModels = new List<BookPageModel>();
            int fileIndex = 0;
            foreach (var file in files)
            {
                if (file.FullName.Contains(ShopConsts.TempFileBook) && !file.FullName.Contains(ShopConsts.TempFileBookCover))
                {
                    ApplicationHelper.Invoke(() =>
                    {
                        EventAggregator<TempFileLoadingProcessEventArg>.Instance.Publish(null
                        , new TempFileLoadingProcessEventArg() { ProcessText = ++fileIndex + "/" + files.Count() });
                        BookPageModel bookPage = null;
                        try
                        {
                            bookPage = ReadBookPageFormFiles(Path.Combine(rootDir.FullName, file.Name));
                        }
                        catch (Exception e)
                        {
                            LogHelper.LogError(e.StackTrace);
                        }
                        if (bookPage != null && bookPage.LeftPage != null && bookPage.RightPage != null
                            && CheckFileIsValid(bookPage.LeftPage) && CheckFileIsValid(bookPage.RightPage))
                        {
                            bookPage.BeamChecked = false;
                            bookPageModels.Add(bookPage);
                        }
                        else
                        {
                            file.Delete();
                        }
                    });
                    // The same 100 ms pause per matched file as in the multi-page reader.
                    Thread.Sleep(100);
                }

            }

            return bookPageModels.OrderBy(x => x.PageIndex).ToList();
        }

        public BookPageModel ReadBookPageFormFiles(string jsonFilePath)
        {
            var content = FileHelper.ReadFile(jsonFilePath);
            var bookPageModel = JsonHelper.ReadFileFromJson<BookPageModel>(content);

            return bookPageModel;
        }

        /// <summary>
        /// Deletes the page's own file at FileInfo.Path and its JSON file, which BuildDeletePath
        /// expects in that same folder. The returned flag reflects only the JSON delete and is
        /// false only when no path could be built. With isNeedUpdateIndex false the method stops
        /// here and returns true.
        /// </summary>
        public bool DeleteMultiTempFile(MultiPageModel multiPage, bool isNeedUpdateIndex)
        {
            string delMultiPagePath = BuildDeletePath(multiPage, ShopConsts.TempFileMultiFileEx);
            DeleteTempFile(multiPage.FileInfo.Path);

            bool flag = DeleteTempFile(delMultiPagePath);

            if (!isNeedUpdateIndex) return true;

            string directoryName = Path.GetDirectoryName(multiPage.FileInfo.Path);

            if (string.IsNullOrEmpty(directoryName)) return flag;

            //找到后面文件，之后页码依次减一
            DirectoryInfo dicInfo = new DirectoryInfo(directoryName);
            // Ascending numeric order matters. After page 5 is deleted, the file for 6 is
            // rewritten as 5 and removed before 7 is rewritten as 6, so a rewrite never lands on a
            // file still waiting to be renumbered. Names without a numeric part before the first
            // '_' sort last and are skipped by the TryParse below.
            FileInfo[] files = OrderByFileIndex(dicInfo.GetFiles("*.txt"), '_');
            foreach (var curFile in files)
            {
                var curFileName = curFile.Name;
                var splitNames = curFileName.Split('_');

                if (!splitNames.Any())
                {
                    continue;
                }

                var indexNameString = splitNames[0];

                int index = 0;
                if (int.TryParse(indexNameString, out index))
                {
                    if (index > multiPage.PageIndex)
                    {
                        var filePath = Path.Combine(curFile.DirectoryName, curFileName);

                        var tempCurMultiPage = ReadMultiPageFormFiles(filePath);
                        if (tempCurMultiPage != null)
                        {
                            tempCurMultiPage.PageIndex--;
                            // The rewrite lands wherever WriteBasePageToFiles puts it, named by
                            // the new index, and nothing is written if that method's conditions
                            // fail.
                            WriteBasePageToFiles(tempCurMultiPage);
                        }

                        // The old file is removed whether or not it could be read and rewritten.
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// Removes only the files directly inside dir, leaving subfolders and the folder itself. A
        /// null, empty or missing dir does nothing.
        /// </summary>
        public void DeleteTempFileByDir(string dir)
        {
            if (string.IsNullOrEmpty(dir)) return;

            DeleteFilesInDirectory(dir);
        }

        /// <summary>
        /// The JSON file sits beside oldPath and is named after the merge type, for example
        /// MergePageType_B plus the merge suffix. The page's own file is deleted too. The return
        /// value comes from the JSON delete and is true even when nothing existed there.
        /// </summary>
        public bool DeleteMegerTempFile(MergePageModel mergePage, string oldPath)
        {
            if (string.IsNullOrEmpty(oldPath)) return false;

            string directoryName = Path.GetDirectoryName(oldPath);
            if (string.IsNullOrEmpty(directoryName)) return false;
            string delMultiPagePath = Path.Combine(directoryName
                       , mergePage.MergePageType + ShopConsts.TempFileMergeFileEx);

            DeleteTempFile(mergePage.FileInfo.Path);

            return DeleteTempFile(delMultiPagePath);
        }

        /// <summary>
        /// Deletes bookPage.txt in the Book process directory, then renumbers each later numeric
        /// file down by one in ascending order. The number is the part before the first '.', so
        /// deleting 2 turns 3.txt into 2.txt and then 4.txt into 3.txt.
        /// </summary>
        public void DeleteBookPageTempFile(int bookPage)
        {
            string processDir = PathHelper.GetProcessDirByNavigationEnum(NavigationEnum.Book);
            string delMultiPagePath = Path.Combine(processDir, bookPage + ".txt");

            if (File.Exists(delMultiPagePath)) File.Delete(delMultiPagePath);

            DirectoryInfo rootDir = new DirectoryInfo(processDir);
            FileInfo[] files = OrderByFileIndex(rootDir.GetFiles("*.txt"), '.');
            foreach (var curFile in files)
            {
                var curFileName = curFile.Name;
                var splitNames = curFileName.Split('.');

                if (!splitNames.Any())
                {
                    continue;
                }

                var indexNameString = splitNames[0];

                int index = 0;
                if (int.TryParse(indexNameString, out index))
                {
                    if (index > bookPage)
                    {
                        var filePath = Path.Combine(curFile.DirectoryName, curFileName);

                        // Each later file is read, has its PageIndex lowered, is written under the
                        // new name, and only then is deleted.
                        var tempCurBookPage = ReadBookPageFormFiles(filePath);
                        tempCurBookPage.PageIndex--;
                        WriteBookBasePageToFiles(tempCurBookPage);

                        File.Delete(filePath);
                    }
                }
            }
        }

        #region 辅助方法

        /// <summary>
        /// 删除文件夹內的所有文件
        /// </summary>
        /// <param name="dirPath"></param>
        private static void DeleteFilesInDirectory(string dirPath)
        {
            if (!Directory.Exists(dirPath)) return;

            DirectoryInfo rootDir = new DirectoryInfo(dirPath);
            FileInfo[] files = rootDir.GetFiles();

            foreach (FileInfo f in files)
            {
                f.Delete();
            }
        }

        #endregion

        /// <summary>
        /// 移动后都删除，然后再重新生成，这样才能保证多页文件和编辑图形的统一性
        /// 这样简单点，不用修改数据格式
        /// 移动的时候覆盖
        /// </summary>
        /// <param name="upPage"></param>
        /// <param name="downPage"></param>
        public void MoveBookPage(BookPageModel upPage, BookPageModel downPage)
        {
            // Both old files are deleted before either is written. When the two pages' indexes
            // name the same files, the second delete therefore cannot remove a file the first
            // write just produced.
            string processDir = PathHelper.GetProcessDirByNavigationEnum(NavigationEnum.Book);

            string delUpPath = Path.Combine(processDir, upPage.PageIndex + ".txt");
            DeleteTempFile(delUpPath);

            string delMultiPagePath = Path.Combine(processDir, downPage.PageIndex + ".txt");
            DeleteTempFile(delMultiPagePath);

            WriteBookBasePageToFiles(upPage);
            WriteBookBasePageToFiles(downPage);
        }

        /// <summary>
        /// Multi pages delete and rewrite both JSON files named by PageIndex. Merge pages take
        /// their folder from whichever page has a real path, preferring upBasePage; a real path is
        /// non-empty and not one of the two placeholder constants. Both type-named files are
        /// deleted, the real page is written, and the other page is written only if it is real too,
        /// so a placeholder never gets a file.
        /// </summary>
        public void MoveBasePage(BasePageModel upBasePage, BasePageModel downBasePage)
        {
            string upDelPath, downBasePath;
            if (upBasePage is MultiPageModel)
            {
                upDelPath = BuildDeletePath(upBasePage, ShopConsts.TempFileMultiFileEx);
                downBasePath = BuildDeletePath(downBasePage, ShopConsts.TempFileMultiFileEx);

                DeleteTempFile(upDelPath);
                DeleteTempFile(downBasePath);

                WriteBasePageToFiles(upBasePage);
                WriteBasePageToFiles(downBasePage);
            }
            else
            {
                string directory;
                MergePageModel mergePage;
                if (upBasePage.FileInfo.Path != ShopConsts.MergePageTypeA
                    && upBasePage.FileInfo.Path != ShopConsts.MergePageTypeB
                    && !string.IsNullOrEmpty(upBasePage.FileInfo.Path))
                {
                    directory = Path.GetDirectoryName(upBasePage.FileInfo.Path);
                    mergePage = upBasePage as MergePageModel;
                }
                else
                {
                    directory = Path.GetDirectoryName(downBasePage.FileInfo.Path);
                    mergePage = downBasePage as MergePageModel;
                }

                // Nothing is deleted when no folder is found or the chosen page is not a
                // MergePageModel.
                if (string.IsNullOrEmpty(directory) || mergePage == null) return;


                upDelPath = Path.Combine(directory
                  , (upBasePage as MergePageModel).MergePageType + ShopConsts.TempFileMergeFileEx);
                downBasePath = Path.Combine(directory
                        , (downBasePage as MergePageModel).MergePageType + ShopConsts.TempFileMergeFileEx);

                DeleteTempFile(upDelPath);
                DeleteTempFile(downBasePath);

                WriteBasePageToFiles(mergePage);

                BasePageModel otherPage = ReferenceEquals(mergePage, upBasePage) ? downBasePage : upBasePage;
                if (otherPage.FileInfo.Path != ShopConsts.MergePageTypeA
                    && otherPage.FileInfo.Path != ShopConsts.MergePageTypeB
                    && !string.IsNullOrEmpty(otherPage.FileInfo.Path))
                {
                    WriteBasePageToFiles(otherPage);
                }
            }
        }

        /// <summary>
        /// Asks the resolved IRecoverTempFile about each navigation entry and stops at the first
        /// one that has .txt files. With none, or with an empty collection, no dialog appears.
        /// Otherwise the clear warning is shown modally through the WPF dispatcher, whose Invoke
        /// waits for it. The temp path is deleted only when the static ConfirmClick flag is set
        /// afterwards.
        /// </summary>
        public void DeleteTempDir(ObservableCollection<BaseNavigationViewModel> navigationVmObc)
        {
            bool isHaveFiles = false;

            foreach (var navigationVm in navigationVmObc)
            {
                isHaveFiles = MToolKit.MVVM.Framework.IocContainer.Resolve<IRecoverTempFile>().IsHaveTempFiles(navigationVm.Navigation);
                if (isHaveFiles)
                {
                    break;
                }
            }

            if (!isHaveFiles) return;

            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    WarningDialog clearWarning = new WarningDialog();
                    ClearWaringViewModel clearVm = ViewModelLocator.GetInstance().ClearWaringViewModel;
                    clearWarning.DataContext = clearVm;
                    clearWarning.ShowDialog();

                    if (BaseWaringViewModel.ConfirmClick)
                    {
                        PathHelper.DeleteTemplePath();
                    }
                }));
        }

        #region 辅助方法

        /// <summary>
        /// Returns an empty string when FileInfo.Path has no folder, which makes DeleteTempFile
        /// return false. Merge pages are named by MergePageType and all others by PageIndex, each
        /// followed by pathEx.
        /// </summary>
        private string BuildDeletePath(BasePageModel basePage, string pathEx)
        {
            string directoryName = Path.GetDirectoryName(basePage.FileInfo.Path);
            if (string.IsNullOrEmpty(directoryName)) return string.Empty;

            if (basePage is MergePageModel) return Path.Combine(directoryName, (basePage as MergePageModel).MergePageType + pathEx);
            else return Path.Combine(directoryName, basePage.PageIndex + pathEx);
        }

        /// <summary>
        /// Sorts by the integer before the first separator, so names starting 2_, 10_ and a_ come
        /// out as 2, 10, a rather than in string order. Unparsable names get int.MaxValue and go
        /// last.
        /// </summary>
        private static FileInfo[] OrderByFileIndex(FileInfo[] files, char separator)
        {
            return files.OrderBy(f =>
            {
                int index;
                return int.TryParse(f.Name.Split(separator)[0], out index) ? index : int.MaxValue;
            }).ToArray();
        }

        /// <summary>
        /// Returns false only for a null or empty path; a path that does not exist still returns
        /// true.
        /// </summary>
        private bool DeleteTempFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return false;

            if (File.Exists(filePath)) File.Delete(filePath);

            return true;
        }

        #endregion
    }
}
