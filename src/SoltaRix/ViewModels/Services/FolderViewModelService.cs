/*
 * Runs the folder list behind FolderViewModel. LoadingFolder fills FileCollection from the current
 * folder, giving each file a fresh item key. Capture events from the event aggregator add
 * placeholder items, flag them as processing, swap in output paths, load sizes or remove them, and
 * each finds its item by that key through FindItem. The command handlers act on CurrentFiles, the
 * list selection. The static isCapturing flag, set by CaptureStatusChanged, blocks every file
 * operation through CanOperationFile, and CommandManager requeries keep button states current.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using SoltaRix.Enums;
using SoltaRix.EventHandlers;
using SoltaRix.EventHandlers.Folder;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.Helpers;
using SoltaRix.Models.FolderView;
using SoltaRix.Services.Print;

namespace SoltaRix.ViewModels.Services
{
    /// <summary>
    /// 文件夹列表服务:加载当前文件夹,打开、重命名、复制、删除、属性、导入、切换文件夹、打印,
    /// 以及拍照过程中列表条目的增加、处理中、更新和结束
    /// </summary>
    public static class FolderViewModelService
    {
        #region Fields

        /// <summary>
        /// 重命名时文件名的最大长度
        /// </summary>
        private const int MaxFileNameLength = 100;

        /// <summary>
        /// 是否正在拍照或录像(此时不能操作文件)
        /// </summary>
        private static bool isCapturing;

        #endregion

        #region Load

        /// <summary>
        /// 切换导航时,使用该导航的文件夹并加载
        /// </summary>
        public static void LoadCurrentFolder(object sender, NavigationSelectionChangedEventArgs e)
        {
            var vm = ViewModelLocator.GetInstance().FolderViewModel;
            // When the event carries no folder parameter, the folder list keeps its path but is
            // still reloaded.
            if (e.FolderParameter != null)
            {
                vm.FolderParameter.CurrentFolderPath = e.FolderParameter.CurrentFolderPath;
            }

            // true keeps the path just set instead of taking it from the visual navigation.
            LoadingFolder(vm, true);
        }

        /// <summary>
        /// 加载文件夹内的文件(按创建时间排序)
        /// </summary>
        /// <param name="vm">文件夹视图模型</param>
        /// <param name="isKeepPath">true:重新加载当前文件夹;false:先取当前导航的文件夹</param>
        public static void LoadingFolder(FolderViewModel vm, bool isKeepPath)
        {
            // With isKeepPath false, the folder comes from the visual main view's navigation, if
            // one is set. Otherwise the current path is kept.
            if (!isKeepPath)
            {
                var navigationVm = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel;
                if (navigationVm != null)
                {
                    vm.FolderParameter.CurrentFolderPath = navigationVm.FolderParameter.CurrentFolderPath;
                }
            }

            var folderPath = vm.FolderParameter.CurrentFolderPath;
            // A new collection replaces the old one. A null, empty or missing folder leaves the
            // list empty.
            var files = new ObservableCollection<FolderPreviewModel>();
            if (!string.IsNullOrEmpty(folderPath) && Directory.Exists(folderPath))
            {
                PathHelper.CreateDictByNavigationPath(folderPath);
                // Files are sorted oldest first by CreationTime, so the newest file comes last and
                // becomes CurrentFile below.
                foreach (var file in new DirectoryInfo(folderPath).GetFiles().OrderBy(f => f.CreationTime))
                {
                    // Hidden files are skipped. The mask test also matches combined attributes,
                    // such as Hidden with Archive.
                    if ((file.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) continue;

                    // Each reload generates new keys, so keys from earlier capture events no
                    // longer match these items.
                    files.Add(CreatePreviewModel(PathHelper.GetItemKey(), file.FullName));
                }
            }

            vm.FileCollection = files;
            // The selection is cleared because it still refers to models from the replaced
            // collection.
            vm.CurrentFiles.Clear();
            // This is null when the folder has no visible files.
            vm.CurrentFile = files.LastOrDefault();
        }

        private static FolderPreviewModel CreatePreviewModel(string itemKey, string path)
        {
            var model = new FolderPreviewModel
            {
                FolderPreviewItemKey = itemKey,
                Path = path,
                IsImage = FileTypeHelper.CheckFileType(path) == FileTypeEnum.Picture
            };

            // Size and description are filled only for an existing file. Otherwise Size keeps its
            // default.
            if (File.Exists(path))
            {
                model.Size = new FileInfo(path).Length;
                model.SetFileDescription();
            }

            return model;
        }

        #endregion

        #region Capture items

        /// <summary>
        /// 拍照开始:在列表末尾加入一个处理中的条目
        /// </summary>
        public static void FolderAddNewItem(object sender, FolderAddItemEventArg e)
        {
            // The work is wrapped in ApplicationHelper.Invoke, as in the other handlers that touch
            // the list or its models.
            ApplicationHelper.Invoke(() =>
            {
                var vm = ViewModelLocator.GetInstance().FolderViewModel;
                var model = new FolderPreviewModel
                {
                    FolderPreviewItemKey = e.ItemKey,
                    Path = e.ItemPath,
                    IsImage = e.IsImage,
                    ModelType = e.ModelType,
                    IsProcessing = e.IsProcess
                };
                // The placeholder is appended after the newest file, in keeping with the
                // creation-time order, and becomes the current item.
                vm.FileCollection.Add(model);
                vm.CurrentFile = model;
            });
        }

        /// <summary>
        /// 条目开始处理
        /// </summary>
        public static void FolderBeginItemProcess(object sender, FolderBeginItemProcessEventArg e)
        {
            ApplicationHelper.Invoke(() =>
            {
                var model = FindItem(e.ItemKey);
                // An unknown key is ignored, for example after a reload has replaced every key.
                if (model != null)
                {
                    model.IsProcessing = true;
                }
            });
        }

        /// <summary>
        /// 条目处理结束:显示输出的文件
        /// </summary>
        public static void FolderEndItemProcess(object sender, FolderEndItemProcessEventArg e)
        {
            ApplicationHelper.Invoke(() =>
            {
                var model = FindItem(e.ItemKey);
                if (model == null) return;

                model.IsProcessing = false;
                // ModelType is reset to 0 once processing ends.
                model.ModelType = 0;
                // PathHelper.UpdateNumber runs only when the event asks for it and the item has a
                // path.
                if (e.IsUpdateAndNumber && !string.IsNullOrEmpty(model.Path))
                {
                    PathHelper.UpdateNumber(model.Path);
                }

                // Path is raised unchanged so that bindings on it re-read the now finished file.
                model.RaisePropertyChanged("Path");
                // CanOperationFile depends on IsProcessing, so commands are requeried to re-enable
                // the file buttons.
                CommandManager.InvalidateRequerySuggested();
            });
        }

        /// <summary>
        /// 条目的文件换成输出的文件
        /// </summary>
        public static void FolderUpdateItem(object sender, FolderUpdateItemEventArg e)
        {
            ApplicationHelper.Invoke(() =>
            {
                var model = FindItem(e.ItemKey);
                // An empty output path leaves the item's old path in place.
                if (model == null || string.IsNullOrEmpty(e.ItemPath)) return;

                model.Path = e.ItemPath;
                // IsImage is recomputed from the new path's file type, since the output may differ
                // from the placeholder.
                model.IsImage = FileTypeHelper.CheckFileType(e.ItemPath) == FileTypeEnum.Picture;
            });
        }

        /// <summary>
        /// 读取条目文件的大小和尺寸
        /// </summary>
        public static void FolderLoadFileSize(object sender, FolderLoadFileSizeEventArg e)
        {
            ApplicationHelper.Invoke(() =>
            {
                var model = FindItem(e.ItemKey);
                // Items without a file on disk are skipped.
                if (model == null || !File.Exists(model.Path)) return;

                FileHelper.LoadAttribute(model.Path, model, LoadModeEnum.IgnoreZeroSize);
                model.SetFileDescription();
            });
        }

        /// <summary>
        /// 删除条目(输出失败或取消时)
        /// </summary>
        public static void FolderDeleteItem(object sender, FolderDeleteItemEventArg e)
        {
            ApplicationHelper.Invoke(() =>
            {
                var vm = ViewModelLocator.GetInstance().FolderViewModel;
                var model = FindItem(e.ItemKey);
                if (model == null) return;

                // The item is removed from both collections so the selection holds no stale item.
                vm.FileCollection.Remove(model);
                vm.CurrentFiles.Remove(model);
                // The file is deleted only when the event names a path. The item is removed either
                // way.
                if (!string.IsNullOrEmpty(e.ItemPath))
                {
                    FileHelper.DeleteFile(e.ItemPath);
                }
            });
        }

        /// <summary>
        /// 录像开始时记下录像文件夹,结束时重新加载
        /// </summary>
        public static void VideoRecordStatusChanged(object sender, VideoRecordStatusChangedEventArg e)
        {
            ApplicationHelper.Invoke(() =>
            {
                var vm = ViewModelLocator.GetInstance().FolderViewModel;
                // IsVideoShow follows IsBegin, so it is true for the whole recording.
                vm.IsVideoShow = e.IsBegin;
                if (e.IsBegin)
                {
                    vm.VideoRecordPath = e.VideoRecordingPath;
                }
                else
                {
                    // When recording ends, the same folder is reloaded so the recorded file is
                    // listed. Every item gets a new key.
                    LoadingFolder(vm, true);
                }
            });
        }

        /// <summary>
        /// 切换摄像头后刷新命令状态
        /// </summary>
        public static void VideoCuerrentDeviceChanged(object sender, VideoCuerrentDeviceChangedEventArg e)
        {
            ApplicationHelper.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        /// <summary>
        /// 拍照/录像开始时禁止操作文件,结束后允许
        /// </summary>
        public static void CaptureStatusChanged(object sender, CaptureStatusChangedEventArg e)
        {
            // Set outside the Invoke call as a plain static field. It is read by CanOperationFile
            // during the requery.
            isCapturing = e.IsBegin;
            ApplicationHelper.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        private static FolderPreviewModel FindItem(string itemKey)
        {
            var vm = ViewModelLocator.GetInstance().FolderViewModel;
            // This is a linear search. It returns null when there is no collection or no match,
            // and the first match if keys repeat.
            return vm.FileCollection == null ? null : vm.FileCollection.FirstOrDefault(x => x.FolderPreviewItemKey == itemKey);
        }

        #endregion

        #region Commands

        /// <summary>
        /// 列表选择改变:记下选中的文件,并判断能否打印
        /// </summary>
        public static void ListSelectedChanged(EventCommandParameter param)
        {
            var vm = ViewModelLocator.GetInstance().FolderViewModel;
            var listBox = param.Sender as ListBox;
            // A sender that is not a ListBox leaves the selection unchanged.
            if (listBox == null) return;

            // The selection is rebuilt from every selected FolderPreviewModel, in SelectedItems
            // order.
            vm.CurrentFiles = new ObservableCollection<FolderPreviewModel>(listBox.SelectedItems.OfType<FolderPreviewModel>());

            var print = IocContainer.Resolve<IPrint>();
            foreach (var file in vm.CurrentFiles)
            {
                // Each file is marked printable before print.CanPrint checks it. CanPrint below
                // then requires IsPrint on all selected files.
                file.IsPrint = true;
                print.CanPrint(file);
            }

            // Only CurrentFile is published, not the whole selection.
            EventAggregator<FolderSelectedChangedEventArg>.Instance.Publish(null, new FolderSelectedChangedEventArg { CurrentFile = vm.CurrentFile });
        }

        /// <summary>
        /// 按下列表项(选中与否)拖动即开始拖动文件：放在画视面板(ItemsGrid 的 Drop)上时放入图片
        /// </summary>
        public static void DragFile(EventCommandParameter param)
        {
            var listBox = param.Sender as ListBox;
            // 按下列表项时列表捕获鼠标(滚动条、重命名框不会)
            if (listBox == null || Mouse.LeftButton != MouseButtonState.Pressed || !listBox.IsMouseCaptured) return;

            var main = ViewModelLocator.GetInstance().CommonMainViewModel;
            // The cursor command runs before the drag starts.
            ViewModelLocator.GetInstance().FolderViewModel.SetCursorCommand.Execute(param);
            // DoDragDrop blocks until the drop ends, so IsMouseDown stays true for exactly the
            // duration of the drag.
            main.IsMouseDown = true;
            // Only paths from SelectedPaths are dragged, so processing or missing files are left
            // out. The array can be empty.
            DragDrop.DoDragDrop(listBox, new DataObject(DataFormats.FileDrop, SelectedPaths().ToArray()), DragDropEffects.Copy);
            main.IsMouseDown = false;
        }

        /// <summary>
        /// 双击:打开文件
        /// </summary>
        public static void MouseDouble(EventCommandParameter param)
        {
            // A double-click opens CurrentFile only, not the whole selection.
            OpenFile(param);
        }

        /// <summary>
        /// 用系统关联的程序打开当前文件
        /// </summary>
        public static void OpenFile(EventCommandParameter param)
        {
            var file = ViewModelLocator.GetInstance().FolderViewModel.CurrentFile;
            // Nothing opens for an item still processing or whose file is gone.
            if (file == null || file.IsProcessing || !File.Exists(file.Path)) return;

            StartProcess(file.Path, null);
        }

        /// <summary>
        /// 在资源管理器中打开当前文件夹
        /// </summary>
        public static void OpenPath(EventCommandParameter param)
        {
            var folderPath = ViewModelLocator.GetInstance().FolderViewModel.FolderParameter.CurrentFolderPath;
            if (!Directory.Exists(folderPath)) return;

            // Quoting keeps a path with spaces, such as C:\My Scans, as a single argument.
            StartProcess("explorer.exe", "\"" + folderPath + "\"");
        }

        /// <summary>
        /// 选择新的保存文件夹
        /// </summary>
        public static void SwitchPath(EventCommandParameter param)
        {
            var vm = ViewModelLocator.GetInstance().FolderViewModel;
            // The using block disposes the dialog. Cancelling returns with the path unchanged.
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.SelectedPath = vm.FolderParameter.CurrentFolderPath;
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                vm.FolderParameter.CurrentFolderPath = dialog.SelectedPath;
            }

            // Subscribers get the new path before the list reloads from it.
            PathHelper.CreateDictByNavigationPath(vm.FolderParameter.CurrentFolderPath);
            EventAggregator<FolderPathChangedEventArg>.Instance.Publish(null, new FolderPathChangedEventArg { NewPath = vm.FolderParameter.CurrentFolderPath });
            LoadingFolder(vm, true);
        }

        /// <summary>
        /// 隐藏文件夹列表
        /// </summary>
        public static void Hidden(EventCommandParameter param)
        {
            // Hides the list by unchecking the show-folder toggle on the visualizer.
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.IsShowFolderChecked = false;
        }

        /// <summary>
        /// 导入文件:复制到当前文件夹(同名时按重命名规则编号)
        /// </summary>
        public static void ImportFile(object param)
        {
            var vm = ViewModelLocator.GetInstance().FolderViewModel;
            var folderPath = vm.FolderParameter.CurrentFolderPath;
            // No dialog opens when the current folder does not exist.
            if (!Directory.Exists(folderPath)) return;

            var dialog = new Microsoft.Win32.OpenFileDialog { Multiselect = true };
            // ShowDialog returns a nullable bool, so both false and null cancel.
            if (dialog.ShowDialog() != true) return;

            foreach (var source in dialog.FileNames)
            {
                try
                {
                    // Each file is copied on its own. File.Copy without overwrite throws if the
                    // target exists; that error is logged and the loop goes on with the next file.
                    var target = FileHelper.CheckRenameRule(folderPath, Path.GetFileName(source));
                    File.Copy(source, Path.Combine(folderPath, target));
                }
                catch (Exception ex)
                {
                    LogHelper.LogError(ex);
                }
            }

            // The list reloads once after all copies, including when some of them failed.
            LoadingFolder(vm, true);
        }

        /// <summary>
        /// 复制选中的文件到剪贴板
        /// </summary>
        public static void CopyFile(EventCommandParameter param)
        {
            var files = new StringCollection();
            files.AddRange(SelectedPaths().ToArray());
            // With nothing copyable selected, the clipboard is left untouched.
            if (files.Count == 0) return;

            Clipboard.SetFileDropList(files);
        }

        /// <summary>
        /// 删除选中的文件
        /// </summary>
        public static void DeleteFile(EventCommandParameter param)
        {
            var vm = ViewModelLocator.GetInstance().FolderViewModel;
            // ToList takes a snapshot because the loop removes from CurrentFiles, and changing a
            // collection while enumerating it throws.
            foreach (var file in vm.CurrentFiles.ToList())
            {
                FileHelper.DeleteFile(file.Path);
                // Success is judged by the file being gone. A file that is still there stays
                // listed and selected, and no event is published for it.
                if (!File.Exists(file.Path))
                {
                    EventAggregator<DeleteFilesEvent>.Instance.Publish(null, new DeleteFilesEvent { File = file.Path });
                    vm.FileCollection.Remove(file);
                    vm.CurrentFiles.Remove(file);
                }
            }

            // The last item becomes current, or null when the list is empty.
            vm.CurrentFile = vm.FileCollection.LastOrDefault();
        }

        /// <summary>
        /// 显示选中文件的属性
        /// </summary>
        public static void Attribute(EventCommandParameter param)
        {
            var files = SelectedPaths().Select(p => new FileInfo(p)).ToArray();
            if (files.Length == 0) return;

            // Opens the shell "properties" verb for all the selected files at once.
            new ShellHelpers().ShowContextMenu(files, "properties", new System.Drawing.Point());
        }

        /// <summary>
        /// 开始重命名当前文件
        /// </summary>
        public static void RenameFile(EventCommandParameter param)
        {
            var file = ViewModelLocator.GetInstance().FolderViewModel.CurrentFile;
            if (file == null) return;

            // Editing starts from the name without its extension. The original extension is added
            // back on completion.
            file.NewName = Path.GetFileNameWithoutExtension(file.Path);
            file.IsEditable = true;
        }

        /// <summary>
        /// 回车结束重命名
        /// </summary>
        public static void EnterKeyCommand(EventCommandParameter param)
        {
            var keyArgs = param.EventArgs as KeyEventArgs;
            // Keys other than Enter are ignored.
            if (keyArgs != null && keyArgs.Key == Key.Enter)
            {
                RenameCompleted(param);
            }
        }

        /// <summary>
        /// 结束重命名:新名字合法且与原名不同时改名,已有同名文件时按重命名规则编号
        /// </summary>
        public static void RenameCompleted(EventCommandParameter param)
        {
            var file = ViewModelLocator.GetInstance().FolderViewModel.CurrentFile;
            // Returning when not editing stops a second completion, such as Enter followed by
            // another completion call, from renaming twice.
            if (file == null || !file.IsEditable) return;

            // Edit mode ends before validation, so a rejected name simply keeps the old name.
            file.IsEditable = false;
            var directory = Path.GetDirectoryName(file.Path);
            // For example, NewName " scan 2 " with path a.jpg gives "scan 2.jpg".
            var newFileName = (file.NewName ?? string.Empty).Trim() + Path.GetExtension(file.Path);
            // The emptiness test uses the untrimmed NewName, so an all-space name reaches
            // FileHelper.Valid as just the extension. The comparison ignores case, so "A.jpg"
            // against "a.jpg" is not renamed.
            if (string.IsNullOrEmpty(file.NewName) || !FileHelper.Valid(newFileName, MaxFileNameLength)
                || string.Equals(newFileName, Path.GetFileName(file.Path), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            try
            {
                // FileHelper.CheckRenameRule picks the final name in the same directory before the
                // move.
                var newPath = Path.Combine(directory, FileHelper.CheckRenameRule(directory, newFileName));
                File.Move(file.Path, newPath);
                // The event is built before file.Path changes, so OldPath still holds the original
                // path.
                EventAggregator<RenameFileEvent>.Instance.Publish(null, new RenameFileEvent { OldPath = file.Path, NewPath = newPath });
                file.Path = newPath;
                file.SetFileDescription();
            }
            catch (Exception ex)
            {
                // If the move fails, the error is logged and the item keeps its old path and
                // description.
                LogHelper.LogError(ex);
            }
        }

        /// <summary>
        /// 打印选中的文件
        /// </summary>
        public static void Print(EventCommandParameter param)
        {
            var paths = SelectedPaths();
            // Printing runs only with at least one existing, non-processing file selected.
            if (paths.Count == 0) return;

            IocContainer.Resolve<IPrint>().Print(paths);
        }

        /// <summary>
        /// 能否打印:有选中的文件且都可以打印
        /// </summary>
        public static bool CanPrint(EventCommandParameter param)
        {
            var vm = ViewModelLocator.GetInstance().FolderViewModel;
            // All returns true for an empty list, but CanOperationFile already requires a
            // selection.
            return CanOperationFile(param) && vm.CurrentFiles.All(x => x.IsPrint);
        }

        /// <summary>
        /// 能否操作文件:有选中的文件,且没有在拍照、没有在处理
        /// </summary>
        public static bool CanOperationFile(EventCommandParameter param)
        {
            var vm = ViewModelLocator.GetInstance().FolderViewModel;
            // No capture may be running, something must be selected, and no selected item may
            // still be processing.
            return !isCapturing && vm.CurrentFiles.Count > 0 && vm.CurrentFiles.All(x => !x.IsProcessing);
        }

        /// <summary>
        /// 能否重命名:只选中一个文件
        /// </summary>
        public static bool CanRenameFile(EventCommandParameter param)
        {
            var vm = ViewModelLocator.GetInstance().FolderViewModel;
            // Renaming works on CurrentFile, so it needs exactly one selected file.
            return CanOperationFile(param) && vm.CurrentFiles.Count == 1;
        }

        private static List<string> SelectedPaths()
        {
            var vm = ViewModelLocator.GetInstance().FolderViewModel;
            // Excludes items still processing or whose file no longer exists.
            return vm.CurrentFiles.Where(x => !x.IsProcessing && File.Exists(x.Path)).Select(x => x.Path).ToList();
        }

        private static void StartProcess(string fileName, string arguments)
        {
            try
            {
                // With UseShellExecute, a document path opens in its associated program. A null
                // argument becomes an empty string, and launch errors are logged, not rethrown.
                Process.Start(new ProcessStartInfo(fileName, arguments ?? string.Empty) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        #endregion
    }
}
