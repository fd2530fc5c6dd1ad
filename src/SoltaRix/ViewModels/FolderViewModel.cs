/*
 * A WPF view model for the folder panel, which exposes bindable state for a list of file previews:
 * label texts, visibility flags, item and button sizes, the current file, and the current
 * selection. User actions reach it as commands, and most of them are handed straight to static
 * methods on FolderViewModelService. Changes from elsewhere in the app come in through
 * EventAggregator subscriptions, and those handlers reload the folder, update single items or move
 * the current file. The base class calls InitializedAttribute, InitializedCommand and
 * RegisterLanguageHandle to fill in the visibility flags, wire up the commands and subscriptions,
 * and load the label texts. Selection is kept in two places, the IsSelected flags on items in
 * FileCollection and the CurrentFiles list, and MouseUp brings the flags back in line with that
 * list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MToolKit.MVVM.Framework;
using SoltaRix.Models.FolderView;
using System.Windows.Input;
using SoltaRix.ViewModels.Services;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.Folder;
using System.Windows;
using SoltaRix.Models;
using SoltaRix.Models.TempFile;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.Enums.VP;
using SoltaRix.EventHandlers.VisualizerPanel;

namespace SoltaRix.ViewModels
{
    public class FolderViewModel: BaseViewModel, ISizeOptionModel
    {
        #region Properties
        private string fileOpenText;
        public string FileOpenText
        {
            get { return fileOpenText; }
            set
            {
                fileOpenText = value;
                this.RaisePropertyChanged("FileOpenText");
            }
        }

        /// <summary>
        /// Returns early when the value is unchanged, so bindings hear about real changes only.
        /// Setters without this guard raise PropertyChanged on every assignment, even when the
        /// value is the same.
        /// </summary>
        private bool shadeLayer;
        public bool ShadeLayer
        {
            get { return shadeLayer; }
            set
            {
                if (shadeLayer == value)
                    return;
                shadeLayer = value;
                this.RaisePropertyChanged("ShadeLayer");
            }
        }

        private string fileCopyText;
        public string FileCopyText
        {
            get { return fileCopyText; }
            set
            {
                fileCopyText = value;
                this.RaisePropertyChanged("FileCopyText");
            }
        }

        private string fileRenameText;
        public string FileRenameText
        {
            get { return fileRenameText; }
            set
            {
                fileRenameText = value;
                this.RaisePropertyChanged("FileRenameText");
            }
        }

        private string fileDeleteText;
        public string FileDeleteText
        {
            get { return fileDeleteText; }
            set
            {
                fileDeleteText = value;
                this.RaisePropertyChanged("FileDeleteText");
            }
        }

        private string processDeleteText;
        public string ProcessDeleteText
        {
            get { return processDeleteText; }
            set
            {
                processDeleteText = value;
                this.RaisePropertyChanged("ProcessDeleteText");
            }
        }

        private string attributeText;
        public string AttributeText
        {
            get { return attributeText; }
            set
            {
                attributeText = value;
                this.RaisePropertyChanged("AttributeText");
            }
        }

        private Visibility shareImageVisibility;
        public Visibility ShareImageVisibility
        {
            get { return shareImageVisibility; }
            set
            {
                if (shareImageVisibility == value)
                    return;
                shareImageVisibility = value;
                this.RaisePropertyChanged("ShareImageVisibility");
            }
        }

        private Visibility buttonShowTypeVisibility;
        public Visibility ButtonShowTypeVisibility
        {
            get { return buttonShowTypeVisibility; }
            set
            {
                if (buttonShowTypeVisibility == value)
                    return;
                buttonShowTypeVisibility = value;
                this.RaisePropertyChanged("ButtonShowTypeVisibility");
            }
        }

        /// <summary>
        /// This is the full list of previews shown in the panel. Each item carries its own
        /// IsSelected flag and SelectCount, and MouseUp and SetCursor rewrite both of them on every
        /// item.
        /// </summary>
        private ObservableCollection<FolderPreviewModel> fileCollection;
        public ObservableCollection<FolderPreviewModel> FileCollection
        {
            get { return fileCollection; }
            set
            {
                fileCollection = value;
                this.RaisePropertyChanged("FileCollection");
            }
        }

        private FolderPreviewModel currentFile;
        public FolderPreviewModel CurrentFile
        {
            get { return currentFile; }
            set
            {
                currentFile = value;
                this.RaisePropertyChanged("CurrentFile");
            }
        }

        public ICommand CompareCommand { get; set; }

        /// <summary>
        /// Starts as an empty collection, not null, because MouseUp loops over it. Assigning null
        /// here would make that loop throw. Its items have to be the same instances that
        /// FileCollection holds, or marking them selected will not show up in the count.
        /// </summary>
        private ObservableCollection<FolderPreviewModel> currentFiles = new ObservableCollection<FolderPreviewModel>();
        public ObservableCollection<FolderPreviewModel> CurrentFiles
        {
            get { return currentFiles; }
            set
            {
                currentFiles = value;
                this.RaisePropertyChanged("CurrentFiles");
            }
        }

        public ICommand ListSelectedChangedCommand { set; get; }
        public ICommand DragFileCommand { set; get; }
        public ICommand CopyFileCommand { set; get; }
        public ICommand MouseDoubleCommand { set; get; }
        public ICommand RenameFileCommand { get; set; }
        public ICommand RenameCompletedCommand { get; set; }
        public ICommand EnterKeyCommand { get; set; }
        public ICommand DeleteFileCommand { set; get; }
        public ICommand AttributeCommand { set; get; }

        /// <summary>
        /// Default size of a list item in device-independent units. ListItemMargin and
        /// ContentBtnMargin below start with a left inset of 36.
        /// </summary>
        private double listItemWidth = 156;
        public double ListItemWidth
        {
            get { return listItemWidth; }
            set
            {
                listItemWidth = value;
                RaisePropertyChanged("ListItemWidth");
            }
        }
        private double listItemHeight = 105;
        public double ListItemHeight
        {
            get { return listItemHeight; }
            set
            {
                listItemHeight = value;
                RaisePropertyChanged("ListItemHeight");
            }
        }
        private double contentBtnWidth = 80;
        public double ContentBtnWidth
        {
            get { return contentBtnWidth; }
            set
            {
                contentBtnWidth = value;
                RaisePropertyChanged("ContentBtnWidth");
            }
        }
        private double contentBtnHeight = 26;
        public double ContentBtnHeight
        {
            get { return contentBtnHeight; }
            set
            {
                contentBtnHeight = value;
                RaisePropertyChanged("ContentBtnHeight");
            }
        }

        private Thickness contentBtnMargin = new Thickness(36, 5, 5, 5);
        public Thickness ContentBtnMargin
        {
            get { return contentBtnMargin; }
            set { contentBtnMargin = value; RaisePropertyChanged("ContentBtnMargin"); }
        }

        private Thickness listItemMargin = new Thickness(36, 10, 0, 0);
        public Thickness ListItemMargin
        {
            get { return listItemMargin; }
            set { listItemMargin = value; RaisePropertyChanged("ListItemMargin"); }
        }

        public string VideoRecordPath { get; set; }
        /// <summary>
        /// XmlSerializer skips these command properties. VideoRecordPath, which has no such
        /// attribute, is still part of XML output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ICommand EmailCommand { set; get; }
        [System.Xml.Serialization.XmlIgnore]
        public ICommand PrintCommand { set; get; }
        [System.Xml.Serialization.XmlIgnore]
        public ICommand SelectAllCommand { set; get; }
        [System.Xml.Serialization.XmlIgnore]
        public ICommand SwitchPathCommand { set; get; }
        [System.Xml.Serialization.XmlIgnore]
        public ICommand OpenPathCommand { set; get; }
        [System.Xml.Serialization.XmlIgnore]
        public ICommand HiddenCommand { set; get; }
        public ICommand OpenFileCommand { set; get; }
        public ICommand SetCursorCommand { set; get; }
        public ICommand ImportCommand { set; get; }

        private Visibility visibility;
        public Visibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                RaisePropertyChanged("Visibility");
            }
        }

        private string choiceText;
        public string ChoiceText
        {
            get { return choiceText; }
            set
            {
                choiceText = value;
                RaisePropertyChanged("ChoiceText");
            }
        }

        private string openText;
        public string OpenText
        {
            get { return openText; }
            set
            {
                openText = value;
                RaisePropertyChanged("OpenText");
            }
        }

        private FolderParameterModel folderParameter = new FolderParameterModel();
        public FolderParameterModel FolderParameter
        {
            get { return folderParameter; }
            set
            {
                // Both sides are cast to object so the check is a reference comparison that no ==
                // overload can change. Assigning the same instance again raises nothing, but a
                // different instance with equal contents still raises a notification.
                if ((object)folderParameter == (object)value)
                    return;
                folderParameter = value;
                this.RaisePropertyChanged("FolderParameter");
            }
        }

        public bool IsVideoShow
        {
            get
            {
                return isVideoShow;
            }
            set
            {
                isVideoShow = value;
                RaisePropertyChanged("IsVideoShow");
            }
        }

        private bool isVideoShow = false;
        public Visibility IsShowEpubMenu
        {
            get
            {
                return isShowEpubMenu;
            }
            set
            {
                isShowEpubMenu = value;
                RaisePropertyChanged("IsShowEpubMenu");
            }
        }
        private Visibility isShowEpubMenu = Visibility.Collapsed;

        public bool IsOpenDrag
        {
            get
            {
                return isOpenDrag;
            }
            set
            {
                isOpenDrag = value;
                RaisePropertyChanged("IsOpenDrag");
            }
        }

        private bool isOpenDrag = false;

        public Visibility ImportVisible
        {
            get { return importVisible; }
            set
            {
                importVisible = value;
                RaisePropertyChanged("ImportVisible");
            }
        }

        private Visibility importVisible = Visibility.Collapsed;
        #endregion

        #region Method
        /// <summary>
        /// The field is assigned directly, so no PropertyChanged is raised for FileCollection here.
        /// Bindings pick up this new collection only if they read the property after this point.
        /// The share image is shown only when ShareImageBaseUrl is neither null nor empty. For
        /// example, FolderViewButtonStyle 1 shows the show-type button, and any other value such as
        /// 0 or 2 hides it.
        /// </summary>
        protected override void InitializedAttribute()
        {
            fileCollection = new ObservableCollection<FolderPreviewModel>();
            if (App.SoftwareModel.FolderViewButtonStyle == 1)
            {
                ButtonShowTypeVisibility = Visibility.Visible;
            }
            else
            {
                ButtonShowTypeVisibility = Visibility.Collapsed;
            }

            if (!string.IsNullOrEmpty(App.SoftwareModel.ShareImageBaseUrl))
            {
                ShareImageVisibility = Visibility.Visible;
            }
            else
            {
                ShareImageVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Copy, delete and attribute share the CanOperationFile predicate, while rename and print
        /// each have their own. WPF consults these predicates before running the command and when
        /// enabling the bound controls. Every += below stores a delegate in the aggregator, and the
        /// instance handlers keep this view model reachable through those delegates. Running this
        /// method a second time would add each subscription again, and every handler would then run
        /// twice per event.
        /// </summary>
        protected override void InitializedCommand()
        {
            ImportCommand = new DelegateCommand<object>(FolderViewModelService.ImportFile);
            SetCursorCommand = new DelegateCommand<EventCommandParameter>(SetCursor);
            SwitchPathCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.SwitchPath);
            OpenPathCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.OpenPath);
            HiddenCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.Hidden);
            RenameCompletedCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.RenameCompleted);
            EnterKeyCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.EnterKeyCommand);
            DeleteFileCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.DeleteFile, FolderViewModelService.CanOperationFile);
            ListSelectedChangedCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.ListSelectedChanged);
            DragFileCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.DragFile);
            MouseDoubleCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.MouseDouble);
            OpenFileCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.OpenFile);
            CopyFileCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.CopyFile, FolderViewModelService.CanOperationFile);
            RenameFileCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.RenameFile, FolderViewModelService.CanRenameFile);
            AttributeCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.Attribute, FolderViewModelService.CanOperationFile);
            PrintCommand = new DelegateCommand<EventCommandParameter>(FolderViewModelService.Print, FolderViewModelService.CanPrint);

            EventAggregator<NavigationSelectionChangedEventArgs>.Instance.Event +=FolderViewModelService.LoadCurrentFolder;
            EventAggregator<VideoRecordStatusChangedEventArg>.Instance.Event += FolderViewModelService.VideoRecordStatusChanged;

            EventAggregator<FolderAddItemEventArg>.Instance.Event += FolderViewModelService.FolderAddNewItem;
            EventAggregator<FolderBeginItemProcessEventArg>.Instance.Event += FolderViewModelService.FolderBeginItemProcess;
            EventAggregator<FolderEndItemProcessEventArg>.Instance.Event += FolderViewModelService.FolderEndItemProcess;
            EventAggregator<FolderUpdateItemEventArg>.Instance.Event += FolderViewModelService.FolderUpdateItem;
            EventAggregator<FolderLoadFileSizeEventArg>.Instance.Event += FolderViewModelService.FolderLoadFileSize;
            EventAggregator<FolderDeleteItemEventArg>.Instance.Event += FolderViewModelService.FolderDeleteItem;
            EventAggregator<FolderUpdateImageSrcEventArg>.Instance.Event += FolderUpdateImageSrc;
            EventAggregator<OCRFolderRefresh>.Instance.Event += OCRFolderRefresh;

            EventAggregator<VideoCuerrentDeviceChangedEventArg>.Instance.Event += FolderViewModelService.VideoCuerrentDeviceChanged;
            EventAggregator<CaptureStatusChangedEventArg>.Instance.Event += FolderViewModelService.CaptureStatusChanged;
            EventAggregator<VSetFolderChangedEventArg>.Instance.Event += VSetFolderChangedEvent;
            EventAggregator<WBPanelStateChangedEventArg>.Instance.Event += CallBackWhiteBoderEvent;
        }

        /// <summary>
        /// Copies control sizes from CtrSizeSvc into the bound properties. The button's left margin
        /// is SHBtnWidth plus 6, so an SHBtnWidth of 30 gives a left inset of 36, the same as the
        /// default margin.
        /// </summary>
        public void InitCtrSize()
        {
            ContentBtnWidth = SoltaRix.Services.VisualizerNavigation.CtrSizeSvc.ContentBtnWidth;
            ContentBtnHeight = SoltaRix.Services.VisualizerNavigation.CtrSizeSvc.ContentBtnHeight;
            ContentBtnMargin = new Thickness(SoltaRix.Services.VisualizerNavigation.CtrSizeSvc.SHBtnWidth + 6, 5, 5, 5);
        }

        /// <summary>
        /// MouseUp first rebuilds the item flags from CurrentFiles. Then the number of selected
        /// items that are images is counted and written into every item's SelectCount, so each
        /// preview can read the selection size from itself.
        /// </summary>
        private void SetCursor(EventCommandParameter param)
        {
            Views.MainView view = ViewModelLocator.MainViewInstance as SoltaRix.Views.MainView;

            MouseUp(param);
            int selectedImageCount = FileCollection.Count(x => x.IsSelected && x.IsImage);
            foreach (FolderPreviewModel model in FileCollection)
            {
                model.SelectCount = selectedImageCount;
            }
        }

        /// <summary>
        /// The order matters: every flag is cleared before the members of CurrentFiles are set, so
        /// only items currently in CurrentFiles end up selected. The count includes only items that
        /// are both selected and images. For example, with 5 items in FileCollection and 3 in
        /// CurrentFiles, 2 of which are images, SelectCount becomes 2 on all 5 items, including the
        /// ones that are not selected.
        /// </summary>
        private void MouseUp(EventCommandParameter obj)
        {
            foreach (FolderPreviewModel model in FileCollection)
            {
                model.IsSelected = false;
            }

            foreach (FolderPreviewModel model in CurrentFiles)
            {
                model.IsSelected = true;
            }

            int selectedCount = FileCollection.Count(x => x.IsSelected && x.IsImage);

            foreach (FolderPreviewModel model in FileCollection)
            {
                model.SelectCount = selectedCount;
            }
        }

        /// <summary>
        /// A null or empty key list does nothing. Each key is matched against FileCollection by
        /// FolderPreviewItemKey, and keys with no match are skipped. If several items share a key,
        /// only the first is updated. Raising PropertyChanged for Path makes bindings read the
        /// image path again, even though the path string has not changed.
        /// </summary>
        private void FolderUpdateImageSrc(object arg1, FolderUpdateImageSrcEventArg arg2)
        {
            if (arg2.ItemKeys != null && arg2.ItemKeys.Count > 0)
            {
                foreach (var item in arg2.ItemKeys)
                {
                    FolderPreviewModel model = FileCollection.FirstOrDefault(x => x.FolderPreviewItemKey == item);
                    if (model != null)
                        model.RaisePropertyChanged("Path");
                }
            }
        }

        protected override void RegisterLanguageHandle()
        {
            // Each lookup uses the dictionary indexer, so if the current language package lacks
            // one of these keys a KeyNotFoundException is thrown. Any labels that come after the
            // missing key are then left with their old text.
            Dictionary<string, string> dictionary = LanguageHelper.CurrentModel.Package;
            OpenText = dictionary["OPENFOLDERKEY"];
            ChoiceText = dictionary["CHOICEFOLDERKEY"];
            FileOpenText = dictionary["FILEOPENKEY"];
            FileCopyText = dictionary["FILECOPYKEY"];
            FileRenameText = dictionary["FILERENAMEKEY"];
            FileDeleteText = dictionary["FILEDELETEKEY"];
            AttributeText = dictionary["FILEATTRIBUTEKEY"];
            ProcessDeleteText = dictionary["Key_Remove"];
        }

        /// <summary>
        /// 这是给白板工具提供的方法
        /// </summary>
        private void CallBackWhiteBoderEvent(object sender, WBPanelStateChangedEventArg e)
        {
            // Only the WhiteBorder state is handled, and all other states are ignored. When
            // FileCollection is empty, LastOrDefault returns null and CurrentFile is cleared.
            if (e.State == WhiteBorderStateEnum.WhiteBorder)
            {
                CurrentFile = FileCollection.LastOrDefault();
            }
        }
        private void OCRFolderRefresh(object arg1, OCRFolderRefresh arg2)
        {
            // Reloads the current folder. The second argument is true here, while the
            // folder-change handler below passes false.
            FolderViewModelService.LoadingFolder(this,true);
        }

        private void VSetFolderChangedEvent(object sender, VSetFolderChangedEventArg e)
        {
            // An empty or null FolderPath is ignored. FolderParameter.CurrentFolderPath must not
            // be null here, or StartsWith throws. The test is a plain string prefix check, not a
            // path comparison. For example, if the current folder is D:\A\B and the event brings
            // D:\A, nothing happens. D:\X with D:\A triggers a reload. D:\AB also counts as
            // starting with D:\A and is left alone.
            if (!String.IsNullOrEmpty(e.FolderPath))
            {
                if (!FolderParameter.CurrentFolderPath.StartsWith(e.FolderPath))
                {
                    // The folder reload is called first, and CreateDictByNavigationPath is called
                    // after it with the new path.
                    FolderViewModelService.LoadingFolder(this, false);
                    SoltaRix.Helpers.PathHelper.CreateDictByNavigationPath(e.FolderPath);
                }
            }
        }
        #endregion
    }
}
