/*
 * Drives a multi-page drawing panel: it keeps a 1-based page list (MWhiteBorders, with CurPage and
 * AllPageCount), switches between whiteboard, annotation and mouse modes, and starts screen
 * capture, recording, PDF saving and single-page image export. Little is drawn or written here.
 * Most actions update bound properties and then publish an event through EventAggregator that
 * carries zero-based page positions (CurPage - 1), and subscribers do the real work. Loaded must
 * run before the capture, video and mode commands, because it fills NavigationViewModel and
 * ToolBarViewModel from ViewModelLocator. Until then the can-execute checks return false and
 * StateSet cannot reach the tool bar. AddOneWhiteBorderModel, DeleteOne and SetCurWhiteBorder
 * share one rule: each item's Index equals its position plus one, and the item whose Index equals
 * CurPage is the one marked selected.
 */
using SoltaRix.Enums;
using SoltaRix.Enums.VP;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Models.Visualizer;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.ViewModels.ToolBar;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.Views;
using SoltaRix.ViewModels.Visualizer;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using MToolKit.MVVM.Framework;


namespace SoltaRix.ViewModels.Visualizer
{
    public class WhiteBorderPanelViewModel : BaseViewModel, ISizeOptionModel
    {
        #region property

        #region shadelayer
        /// <summary>
        /// True while the licence flag reported by VideoLecenseChangedArg is false;
        /// VideoLecenseChanged is the only writer.
        /// </summary>
        private bool shadeLayer = false;
        public bool ShadeLayer
        {
            get
            {
                return shadeLayer;
            }
            set
            {
                shadeLayer = value;
                RaisePropertyChanged("ShadeLayer");
            }
        }
        #endregion

        #region SmallBDVisiable
        /// <summary>
        /// Visible in whiteboard mode and collapsed in annotation and mouse modes; StateSet is the
        /// only writer.
        /// </summary>
        private Visibility smallBDVisiable;
        public Visibility SmallBDVisiable
        {
            get
            {
                return smallBDVisiable;
            }
            set
            {
                smallBDVisiable = value;
                RaisePropertyChanged("SmallBDVisiable");
            }
        }
        #endregion

        #region DisableSetWBState
        /// <summary>
        /// Set to true when an area capture starts in ClickAreaCapture, and set back to false only
        /// by FullScreenCapture; nothing in this class reads it, so it serves purely as a binding
        /// source.
        /// </summary>
        private bool disableSetWBState;
        public bool DisableSetWBState
        {
            get
            {
                return disableSetWBState;
            }
            set
            {
                disableSetWBState = value;
                RaisePropertyChanged("DisableSetWBState");
            }
        }
        #endregion

        #region NavigationViewModel
        /// <summary>
        /// Taken from ViewModelLocator in Loaded and null before that, which is why CanCapture,
        /// CanStartVideo and CanStopVideo return false at first and keep the commands that call
        /// into it disabled.
        /// </summary>
        private VisualizerNavigationViewModel navigationViewModel;
        public VisualizerNavigationViewModel NavigationViewModel
        {
            get
            {
                return navigationViewModel;
            }
            set
            {
                navigationViewModel = value;
                RaisePropertyChanged("NavigationViewModel");
            }
        }
        #endregion

        #region ToolBarViewModel
        /// <summary>
        /// Also filled in Loaded; StateSet writes the current mode into its ToolBarParameter at the
        /// end of every call.
        /// </summary>
        private ToolBarViewModel toolBarViewModel;
        public ToolBarViewModel ToolBarViewModel
        {
            get
            {
                return toolBarViewModel;
            }
            set
            {
                toolBarViewModel = value;
                RaisePropertyChanged("ToolBarViewModel");
            }
        }
        #endregion

        #region CallbackWhiteborderVisible
        /// <summary>
        /// CallbackWhiteborderVisible and DeskModelVisible are always set as an opposite pair by
        /// DeskModel and CallbackWhiteborder. deskModelVisible starts at the enum default, Visible,
        /// so the pair is opposite from the start as well.
        /// </summary>
        private Visibility callbackWhiteborderVisible = Visibility.Collapsed;

        public Visibility CallbackWhiteborderVisible
        {
            get { return callbackWhiteborderVisible; }
            set
            {
                callbackWhiteborderVisible = value;
                RaisePropertyChanged("CallbackWhiteborderVisible");
            }
        }
        private Visibility deskModelVisible;
        public Visibility DeskModelVisible
        {
            get { return deskModelVisible; }
            set
            {
                deskModelVisible = value;
                RaisePropertyChanged("DeskModelVisible");
            }
        }
        /// <summary>
        /// Start and stop visibilities are swapped together by StartVideo and StopVideo;
        /// startVideoVisibility starts at the enum default, Visible. StateSet reads it to tell
        /// whether recording is running before it enables area capture.
        /// </summary>
        private Visibility startVideoVisibility;
        public Visibility StartVideoVisibility
        {
            get { return startVideoVisibility; }
            set
            {
                startVideoVisibility = value;
                RaisePropertyChanged("StartVideoVisibility");
            }
        }

        private Visibility stopVideoVisibility = Visibility.Collapsed;
        public Visibility StopVideoVisibility
        {
            get { return stopVideoVisibility; }
            set
            {
                stopVideoVisibility = value;
                RaisePropertyChanged("StopVideoVisibility");
            }
        }
        public ICommand WhiteBorderColorCommand { get; set; }
        #endregion

        #region LoadedCommand
        public ICommand LoadedCommand { get; set; }
        #endregion

        #region AllPageCount
        /// <summary>
        /// Number of pages; raised by AddOneWhiteBorderModel, lowered by DeleteOne, and capped at
        /// 100 by AddWhiteBorderClick.
        /// </summary>
        private int allPageCount = 0;
        public int AllPageCount
        {
            get
            {
                return allPageCount;
            }
            set
            {
                allPageCount = value;
                RaisePropertyChanged("AllPageCount");
            }
        }
        #endregion

        #region CurPage
        /// <summary>
        /// 1-based number of the page being shown, matching MWhiteBorder.Index; it is 0 only while
        /// no page exists. Subscribers are sent CurPage - 1.
        /// </summary>
        private int curPage = 0;
        public int CurPage
        {
            get
            {
                return curPage;
            }
            set
            {
                curPage = value;
                RaisePropertyChanged("CurPage");
            }
        }

        #endregion

        #region CurrentWhiteBorder
        private MWhiteBorder currentWhiteBorder;

        public MWhiteBorder CurrentWhiteBorder
        {
            get { return currentWhiteBorder; }
            set
            {
                currentWhiteBorder = value;
                RaisePropertyChanged("CurrentWhiteBorder");
            }
        }
        #endregion

        #region MWhiteBorders
        /// <summary>
        /// Page list shown in the panel. An item's Index is its position plus one, and the
        /// renumbering in DeleteOne keeps it that way.
        /// </summary>
        private ObservableCollection<MWhiteBorder> mWhiteBorders = new ObservableCollection<MWhiteBorder>();
        public ObservableCollection<MWhiteBorder> MWhiteBorders
        {
            get { return mWhiteBorders; }
            set
            {
                mWhiteBorders = value;
                RaisePropertyChanged("MWhiteBorders");
            }
        }
        #endregion

        #region MulitleWhiteBorderGridVisible
        /// <summary>
        /// Made visible once a second page is added; nothing in this class collapses it again, even
        /// after deleting back down to one page.
        /// </summary>
        private Visibility mulitleWhiteBorderGridVisible = Visibility.Collapsed;
        public Visibility MulitleWhiteBorderGridVisible
        {
            get { return mulitleWhiteBorderGridVisible; }
            set
            {
                mulitleWhiteBorderGridVisible = value;
                RaisePropertyChanged("MulitleWhiteBorderGridVisible");
            }
        }
        #endregion

        #region AddWhiteBoderEnabled
        /// <summary>
        /// Enabled only in whiteboard mode; StateSet disables it for annotation and mouse modes.
        /// </summary>
        private bool addWhiteBoderEnabled = true;

        public bool AddWhiteBoderEnabled
        {
            get { return addWhiteBoderEnabled; }
            set
            {
                addWhiteBoderEnabled = value;
                RaisePropertyChanged("AddWhiteBoderEnabled");
            }
        }
        #endregion

        #region PageListChecked
        #region PageListChecked
        /// <summary>
        /// StateSet resets this to false whenever it leaves whiteboard mode, closing the page list
        /// together with PageListBoxVisible.
        /// </summary>
        private bool pageListChecked = false;
        public bool PageListChecked
        {
            get
            {
                return pageListChecked;
            }
            set
            {
                pageListChecked = value;
                RaisePropertyChanged("PageListChecked");
            }
        }
        #endregion
        #endregion


        #region PageListBoxVisible
        /// <summary>
        /// Starts at the enum default, Visible; collapsed by StateSet outside whiteboard mode.
        /// </summary>
        private Visibility pageListBoxVisible;

        public Visibility PageListBoxVisible
        {
            get { return pageListBoxVisible; }
            set
            {
                pageListBoxVisible = value;
                RaisePropertyChanged("PageListBoxVisible");
            }
        }
        #endregion

        #region CaptureCommand
        public ICommand CaptureCommand { get; set; }
        #endregion

        #region tooltip
        #region ScreenhostTip
        /// <summary>
        /// These tooltip and label texts are filled by key from the current language package in
        /// RegisterLanguageHandle.
        /// </summary>
        private string screenhostTip;
        public string ScreenhostTip
        {
            get
            {
                return screenhostTip;
            }
            set
            {
                screenhostTip = value;
                RaisePropertyChanged("ScreenhostTip");
            }
        }
        #endregion

        #region ScreenRecordTip
        private string screenRecordTip;
        public string ScreenRecordTip
        {
            get
            {
                return screenRecordTip;
            }
            set
            {
                screenRecordTip = value;
                RaisePropertyChanged("ScreenRecordTip");
            }
        }
        #endregion

        #region StopScreenRecordTip
        private string stopScreenRecordTip;
        public string StopScreenRecordTip
        {
            get
            {
                return stopScreenRecordTip;
            }
            set
            {
                stopScreenRecordTip = value;
                RaisePropertyChanged("StopScreenRecordTip");
            }
        }
        #endregion

        #region BackTip
        private string backTip;
        public string BackTip
        {
            get
            {
                return backTip;
            }
            set
            {
                backTip = value;
                RaisePropertyChanged("BackTip");
            }
        }
        #endregion

        #region NextTip
        private string nextTip;
        public string NextTip
        {
            get
            {
                return nextTip;
            }
            set
            {
                nextTip = value;
                RaisePropertyChanged("NextTip");
            }
        }
        #endregion

        #region AddPageTip
        private string addPageTip;
        public string AddPageTip
        {
            get
            {
                return addPageTip;
            }
            set
            {
                addPageTip = value;
                RaisePropertyChanged("AddPageTip");
            }
        }
        #endregion

        #region WhiteBorderModeTip
        private string whiteBorderModeTip;
        public string WhiteBorderModeTip
        {
            get
            {
                return whiteBorderModeTip;
            }
            set
            {
                whiteBorderModeTip = value;
                RaisePropertyChanged("WhiteBorderModeTip");
            }
        }
        #endregion

        #region MouseControlTip
        private string mouseControlTip;
        public string MouseControlTip
        {
            get
            {
                return mouseControlTip;
            }
            set
            {
                mouseControlTip = value;
                RaisePropertyChanged("MouseControlTip");
            }
        }
        #endregion

        #region AnnotationTip
        private string annotationTip;
        public string AnnotationTip
        {
            get
            {
                return annotationTip;
            }
            set
            {
                annotationTip = value;
                RaisePropertyChanged("AnnotationTip");
            }
        }
        #endregion
        #endregion

        #region StartVideoCommand
        public ICommand StartVideoCommand { get; set; }
        #endregion

        #region StopVideoCommand
        public ICommand StopVideoCommand { get; set; }
        #endregion

        #region MouseEnterCommand
        public ICommand MouseEnterCommand { get; set; }
        #endregion

        #region MouseLeaveCommand
        public ICommand MouseLeaveCommand { get; set; }
        #endregion

        #region ShowUCCommand
        public ICommand ShowUCCommand { get; set; }
        #endregion

        #region HideUCCommand
        public ICommand HideUCCommand { get; set; }
        #endregion

        #region PrePageCommand
        public ICommand PrePageCommand { get; set; }
        #endregion

        #region NextPageCommand
        public ICommand NextPageCommand { get; set; }
        #endregion

        #region MWhiteBorderSelectionChangedCommmand
        public ICommand MWhiteBorderSelectionChangedCommmand { get; set; }
        #endregion

        #region DeleteOneCommand
        public ICommand DeleteOneCommand { get; set; }
        #endregion

        #region WhiteBorder state
        #region state
        /// <summary>
        /// Starts in whiteboard mode. Only StateSet changes it, and MouseLeave and StopVideo read
        /// it to decide what to hide or re-enable.
        /// </summary>
        private WhiteBorderStateEnum whiteBorderState = WhiteBorderStateEnum.WhiteBorder;
        public WhiteBorderStateEnum WhiteBorderState
        {
            get { return whiteBorderState; }
            set
            {
                whiteBorderState = value;
                RaisePropertyChanged("WhiteBorderState");
            }
        }
        #endregion

        #region StateCheckedCommand
        public ICommand StateCheckedCommand { get; set; }

        #endregion
        #endregion

        #region BackBtnEnabled
        /// <summary>
        /// The back and next buttons are enabled in whiteboard mode and disabled in the other two.
        /// PrePage and NextPage check only the page bounds, not these flags.
        /// </summary>
        private bool backBtnEnabled = true;

        public bool BackBtnEnabled
        {
            get { return backBtnEnabled; }
            set
            {
                backBtnEnabled = value;
                RaisePropertyChanged("BackBtnEnabled");
            }
        }
        #endregion

        #region NextBtnEnabled
        private bool nextBtnEnabled = true;

        public bool NextBtnEnabled
        {
            get { return nextBtnEnabled; }
            set
            {
                nextBtnEnabled = value;
                RaisePropertyChanged("NextBtnEnabled");
            }
        }
        #endregion

        #region isDeskModel
        /// <summary>
        /// True after DeskModel (annotation mode) and false after CallbackWhiteborder (whiteboard
        /// mode); mouse mode leaves it unchanged.
        /// </summary>
        private bool isDeskModel { get; set; }
        #endregion

        #region VBtnWidth
        /// <summary>
        /// The default of 40 for width and height is replaced by InitCtrSize with the sizes from
        /// CtrSizeSvc.
        /// </summary>
        private double vBtnWidth = 40;

        public double VBtnWidth
        {
            get { return vBtnWidth; }
            set
            {
                vBtnWidth = value;
                RaisePropertyChanged("VBtnWidth");
            }
        }
        #endregion

        #region VBtnHeight
        private double vBtnHeight = 40;

        public double VBtnHeight
        {
            get { return vBtnHeight; }
            set
            {
                vBtnHeight = value;
                RaisePropertyChanged("VBtnHeight");
            }
        }
        #endregion

        #region VCornerRadius
        /// <summary>
        /// Initial radius of 25.5 on every corner; InitCtrSize replaces it with half the button
        /// width.
        /// </summary>
        private CornerRadius vCornerRadius = new CornerRadius(25.5, 25.5, 25.5, 25.5);

        public CornerRadius VCornerRadius
        {
            get { return vCornerRadius; }
            set
            {
                vCornerRadius = value;
                RaisePropertyChanged("VCornerRadius");
            }
        }
        #endregion

        #region SaveCommand
        public ICommand SaveCommand { get; set; }
        #endregion

        #region SaveText

        private string saveText;
        public string SaveText
        {
            get
            {
                return saveText;
            }
            set
            {
                saveText = value;
                RaisePropertyChanged("SaveText");
            }
        }

        #endregion

        #region FullScreenCaptureCommand
        public ICommand FullScreenCaptureCommand { get; set; }
        #endregion

        #region SelectAreaCaptureCommand
        public ICommand SelectAreaCaptureCommand { get; set; }
        #endregion
        #region FullScreenText

        private string fullScreenText;
        public string FullScreenText
        {
            get
            {
                return fullScreenText;
            }
            set
            {
                fullScreenText = value;
                RaisePropertyChanged("FullScreenText");
            }
        }

        #endregion
        #region SelectAeraText

        private string selectAeraText;
        public string SelectAeraText
        {
            get
            {
                return selectAeraText;
            }
            set
            {
                selectAeraText = value;
                RaisePropertyChanged("SelectAeraText");
            }
        }

        #endregion
        #region IsAreaCaptureEnabled
        /// <summary>
        /// Cleared while recording and outside whiteboard mode; StateSet and StopVideo turn it back
        /// on only in whiteboard mode with recording stopped.
        /// </summary>
        private bool isAreaCaptureEnabled=true;
        public bool IsAreaCaptureEnabled
        {
            get
            {
                return isAreaCaptureEnabled;
            }
            set
            {
                isAreaCaptureEnabled = value;
                RaisePropertyChanged("IsAreaCaptureEnabled");
            }
        }

        #endregion

        #region
        private string pIPToolTip;
        public string PIPToolTip
        {
            get
            {
                return pIPToolTip;
            }
            set
            {
                pIPToolTip = value;
                RaisePropertyChanged("PIPToolTip");
            }
        }

        #endregion
        #endregion

        #region Command

        protected override void InitializedAttribute()
        {
        }

        /// <summary>
        /// Creates every command. The capture and video commands get a can-execute delegate that
        /// consults NavigationViewModel, and the licence subscription at the end keeps ShadeLayer
        /// in step with licence changes.
        /// </summary>
        protected override void InitializedCommand()
        {
            WhiteBorderColorCommand = new DelegateCommand<object>(AddWhiteBorderClick);
            LoadedCommand = new DelegateCommand<EventCommandParameter>(Loaded);

            // FullScreenCaptureCommand, SelectAreaCaptureCommand and CaptureCommand share
            // CanCapture, so all three are enabled or disabled together.
            FullScreenCaptureCommand = new DelegateCommand<object>(FullScreenCapture, CanCapture);
            SelectAreaCaptureCommand = new DelegateCommand<object>(ClickAreaCapture,CanCapture);

            StopVideoCommand = new DelegateCommand<object>(StopVideo, CanStopVideo);
            StartVideoCommand = new DelegateCommand<object>(StartVideo, CanStartVideo);
            MouseEnterCommand = new DelegateCommand<EventCommandParameter>(MouseEnter);
            MouseLeaveCommand = new DelegateCommand<EventCommandParameter>(MouseLeave);

            ShowUCCommand = new DelegateCommand<EventCommandParameter>(ShowUC);
            HideUCCommand = new DelegateCommand<EventCommandParameter>(HideUC);
            PrePageCommand = new DelegateCommand<object>(PrePage);
            NextPageCommand = new DelegateCommand<object>(NextPage);
            MWhiteBorderSelectionChangedCommmand = new DelegateCommand<EventCommandParameter>(MWhiteBorderSelectionChanged);
            DeleteOneCommand = new DelegateCommand<object>(DeleteOne);

            StateCheckedCommand = new DelegateCommand<EventCommandParameter>(StateSet);
            SaveCommand = new DelegateCommand<object>(Save);
            CaptureCommand = new DelegateCommand<object>(CaptureOnePage, CanCapture);
            EventAggregator<VideoLecenseChangedArg>.Instance.Event += VideoLecenseChanged;
        }

        /// <summary>
        /// Reloads every tooltip and label from LanguageHelper.CurrentPackage by key. Each setter
        /// raises PropertyChanged, so bound text updates whenever this runs.
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            ScreenhostTip = LanguageHelper.CurrentPackage["Key_ScreenhostTip"];
            ScreenRecordTip = LanguageHelper.CurrentPackage["Key_ScreenRecord"];
            StopScreenRecordTip = LanguageHelper.CurrentPackage["Key_StopScreenRecord"];
            BackTip = LanguageHelper.CurrentPackage["Key_BackTip"];
            NextTip = LanguageHelper.CurrentPackage["Key_NextTip"];
            AddPageTip = LanguageHelper.CurrentPackage["Key_AddPageTip"];
            AnnotationTip = LanguageHelper.CurrentPackage["Key_AnnotationTip"];
            WhiteBorderModeTip = LanguageHelper.CurrentPackage["Key_WhiteBorderModeTip"];
            MouseControlTip = LanguageHelper.CurrentPackage["Key_MouseControlTip"];
            SaveText = LanguageHelper.CurrentPackage["SAVEKEY"];
            FullScreenText = LanguageHelper.CurrentPackage["Key_FullScreenText"];
            SelectAeraText= LanguageHelper.CurrentPackage["Key_SelectAeraText"];
            PIPToolTip= LanguageHelper.CurrentPackage["Key_PIPToolTip"];
        }

        /// <summary>
        /// A false licence flag turns the shade layer on; a true flag turns it off.
        /// </summary>
        private void VideoLecenseChanged(object sender, VideoLecenseChangedArg e)
        {
            ShadeLayer = !e.IsLencense;
        }
        /// <summary>
        /// Shows the area-capture overlay on the visualizer view model and sets DisableSetWBState,
        /// which stays set until FullScreenCapture clears it.
        /// </summary>
        private void ClickAreaCapture(object e)
        {
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.AreaCaptureVisible = Visibility.Visible;
            DisableSetWBState = true;
        }
        /// <summary>
        /// Asks for a PDF path and publishes WBSaveEventArg with it; the document itself is written
        /// by whoever handles that event.
        /// </summary>
        private void Save(object e)
        {
            var saveDialog = new System.Windows.Forms.SaveFileDialog()
            {
                DefaultExt = "PDF",
                Filter = "PDF files (*.PDF)|*.PDF",
            };

            // Cancelling or closing the dialog leaves the method without publishing anything.
            System.Windows.Forms.DialogResult result = saveDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {

                #region 判断当前Pdf是打开状态

                string docPath = saveDialog.FileName;
                // Only an existing target file is checked. When FileIsLockedHelper reports it as
                // occupied, an auto-closing message is shown and the save is dropped.
                if (System.IO.File.Exists(docPath))
                {
                    if (FileIsLockedHelper.IsFileOccupied(docPath))
                    {
                        ShowDialogHelper.ShowAutoCloseWindow(LanguageHelper.CurrentPackage["Key_FileSavingLocationText"],
                            LanguageHelper.CurrentPackage["Key_ErrorText"],
                            LanguageHelper.CurrentPackage["Key_InfoDialog_InfoTitle"]);
                        return;
                    }
                }

                #endregion

                EventAggregator<WBSaveEventArg>.Instance.Publish(this, new WBSaveEventArg()
                {
                    SavePath = docPath,
                    FileType = FileTypeEnum.PDF
                });

            }
        }


        /// <summary>
        /// 把当前白板页保存为图片，放到当前文件夹
        /// </summary>
        private void CaptureOnePage(object e)
        {
            // Without a current folder path no capture is made.
            string folder = ViewModelLocator.GetInstance().FolderViewModel.FolderParameter.CurrentFolderPath;
            if (string.IsNullOrEmpty(folder)) return;
            try
            {
                // Creating the folder can throw, for example on a bad path or missing rights. The
                // exception is logged and no event is published.
                if (!System.IO.Directory.Exists(folder)) System.IO.Directory.CreateDirectory(folder);
            }
            catch (System.Exception ex)
            {
                MToolkit.Log.LogHelper.LogError(ex);
                return;
            }
            // The handler receives the zero-based page (CurPage 3 gives Index 2) and a PNG path
            // named by the local time down to milliseconds, a 17-digit stamp followed by .png.
            EventAggregator<SaveOneWhiteBorderEventArg>.Instance.Publish(this, new SaveOneWhiteBorderEventArg()
            {
                Index = CurPage - 1,
                SavePath = System.IO.Path.Combine(folder, System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png")
            });
        }

        /// <summary>
        /// Using half the width for every corner radius makes a square button round: with width and
        /// height of 40, the radius is 20.
        /// </summary>
        public void InitCtrSize()
        {
            VBtnWidth = SoltaRix.Services.VisualizerNavigation.CtrSizeSvc.BootomFucBtnWidth;
            VBtnHeight = SoltaRix.Services.VisualizerNavigation.CtrSizeSvc.BootomFucBtnHeight;

            double val = VBtnWidth / 2;
            //left top right bottom
            VCornerRadius = new CornerRadius(val, val, val, val);
        }

        /// <summary>
        /// Switches the panel mode from the command parameter's text, which must not be null. The
        /// text is compared with the enum names, so only an exact WhiteBorder or Annotation match
        /// picks those branches, and any other value falls through to mouse mode. Each branch sets
        /// the button flags, publishes WBPanelStateChangedEventArg and passes the raw string to the
        /// title bar service. The last line copies the mode to the tool bar, which needs Loaded to
        /// have set ToolBarViewModel.
        /// </summary>
        private void StateSet(EventCommandParameter e)
        {


            string state = e.Parameter.ToString();
            
            // Resolved from the container on every call rather than cached.
            ITitleBarSvc titleBarSvc = IocContainer.Resolve<ITitleBarSvc>();
            if (state == WhiteBorderStateEnum.WhiteBorder.ToString())
            {
                #region
                // Area capture comes back only if recording is not running, judged by the
                // start-video button being visible.
                IsAreaCaptureEnabled = StartVideoVisibility == Visibility.Visible;
                BackBtnEnabled = true;
                NextBtnEnabled = true;
                PageListBoxVisible = Visibility.Visible;
                AddWhiteBoderEnabled = true;
                WhiteBorderState = WhiteBorderStateEnum.WhiteBorder;
                // Restores the desk-model state before subscribers hear about the mode change.
                CallbackWhiteborder();
                EventAggregator<WBPanelStateChangedEventArg>.Instance.Publish(this,
                new WBPanelStateChangedEventArg()
                {
                    State = WhiteBorderStateEnum.WhiteBorder
                });

                titleBarSvc.SetWiteBorderState(state);
                #endregion
                SmallBDVisiable = Visibility.Visible;


                // Whiteboard mode collapses the title bar's disable grid; the other two modes make
                // it visible.
                ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.TitleBarViewModel.DisableGridVisible = Visibility.Collapsed;
            }
            else if (state == WhiteBorderStateEnum.Annotation.ToString())
            {
                #region
                // Annotation and mouse modes maximize the main window first.
                SetMaxWin();
                IsAreaCaptureEnabled = false;
                BackBtnEnabled = false;
                NextBtnEnabled = false;
                AddWhiteBoderEnabled = false;
                WhiteBorderState = WhiteBorderStateEnum.Annotation;
                // Unchecking the page list and collapsing its box together keeps the list closed
                // in this mode.
                PageListChecked = false;
                PageListBoxVisible = Visibility.Collapsed;
                // Only annotation mode switches to the desk-model state; mouse mode leaves
                // isDeskModel as it was.
                DeskModel();
                EventAggregator<WBPanelStateChangedEventArg>.Instance.Publish(this,
                new WBPanelStateChangedEventArg()
                {
                    State = WhiteBorderStateEnum.Annotation
                });
                #endregion

                titleBarSvc.SetWiteBorderState(state);
                SmallBDVisiable = Visibility.Collapsed;

                ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.TitleBarViewModel.DisableGridVisible = Visibility.Visible;
            }
            else
            {
                #region
                SetMaxWin();
                IsAreaCaptureEnabled = false;
                BackBtnEnabled = false;
                NextBtnEnabled = false;
                AddWhiteBoderEnabled = false;
                WhiteBorderState = WhiteBorderStateEnum.Mouse;
                PageListChecked = false;
                PageListBoxVisible = Visibility.Collapsed;
                EventAggregator<WBPanelStateChangedEventArg>.Instance.Publish(this,
                new WBPanelStateChangedEventArg()
                {
                    State = WhiteBorderStateEnum.Mouse
                });
                #endregion
                titleBarSvc.SetWiteBorderState(state);
                SmallBDVisiable = Visibility.Collapsed;


                ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.TitleBarViewModel.DisableGridVisible = Visibility.Visible;
            }

            ToolBarViewModel.ToolBarParameter.WhiteBorderState = WhiteBorderState;
        }

        /// <summary>
        /// Maximizes through the title bar's MaxSize, but only when Application.Current.MainWindow
        /// is not already maximized and CommonMainViewModel holds a window; otherwise it does
        /// nothing.
        /// </summary>
        private void SetMaxWin()
        {
            #region

            if (System.Windows.Application.Current.MainWindow.WindowState != WindowState.Maximized)
            {
                var mainWin = ViewModelLocator.GetInstance().CommonMainViewModel.mainWin;
                if (mainWin != null)
                {
                    ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.TitleBarViewModel.MaxSize(mainWin);
                }
            }

            #endregion
        }

        /// <summary>
        /// Removes the page whose 1-based number is passed in, then renumbers the rest, moves the
        /// selection if needed, adjusts the counters and publishes RemoveOneWhitePageEventArg.
        /// Nothing happens when only one page is left, so this method never removes the last
        /// remaining page.
        /// </summary>
        private void DeleteOne(object e)
        {
            #region

            // The parameter must be a boxed int, or the cast throws; 1 means the first page.
            int index = (int)e;
            // Decides whether CurPage drops by one after the removal.
            bool forward = false;
            #region delete whiteboard selected
            if (MWhiteBorders.Count > 1)
            {
                for (int i = 0; i < MWhiteBorders.Count; i++)
                {


                    // Only the item at position index - 1 matches. After RemoveAt, the later items
                    // shift left by one.
                    if (index - 1 == i)
                    {

                        // Deleting the selected page selects the next item, which takes over the
                        // same page number after renumbering, so CurPage stays the same. If it was
                        // the last item, the previous one is selected and forward lowers CurPage.
                        // Example: with three pages, deleting page 3 while it is shown gives
                        // CurPage 2.
                        if (MWhiteBorders[i].IsSelected)
                        {
                            MWhiteBorders[i].IsSelected = false;
                            if (!(i + 1 > MWhiteBorders.Count - 1))
                            {
                                MWhiteBorders[i + 1].IsSelected = true;
                            }
                            else if (!(i - 1 < 0))
                            {
                                MWhiteBorders[i - 1].IsSelected = true;
                                forward = true;
                            }
                        }
                        else
                        {
                            //当删除非选中时如果已选中的Index小于被删除的Index则不移动
                            //否则会自动跳到上一张白板
                            var mWhiteBorder =
                             MWhiteBorders.Where(o => o.IsSelected == true).FirstOrDefault();
                            // With no selected item, FirstOrDefault gives null and forward is set
                            // as well. Example: five pages with page 4 shown and page 2 deleted; 4
                            // is not below 2, so forward is true and CurPage becomes 3, the new
                            // number of the same page.
                            if (mWhiteBorder != null && mWhiteBorder.Index < index)
                            {
                                forward = false;
                            }
                            else
                            {
                                forward = true;
                            }
                        }

                        MWhiteBorders.RemoveAt(i);
                    }
                }

                // Renumbers every item from the removed position on, so Index again equals
                // position plus one. For example, pages 3, 4 and 5 become 2, 3 and 4 after page 2
                // is removed.
                for (int i = 0; i < MWhiteBorders.Count; i++)
                {


                    if (i >= index - 1)
                    {
                        MWhiteBorders[i].Index = MWhiteBorders[i].Index - 1;
                    }
                }


                // The count and page number are updated before publishing, so ShowIndex already
                // reflects the new CurPage.
                AllPageCount = AllPageCount - 1;
                if (forward)
                {
                    CurPage = CurPage - 1;
                }

                // Index is the zero-based slot removed and ShowIndex the zero-based page to show
                // next; in the five-page example above they are 1 and 2.
                EventAggregator<RemoveOneWhitePageEventArg>.Instance.Publish(this, new RemoveOneWhitePageEventArg()
                {
                    Index = index - 1,
                    ShowIndex = CurPage - 1
                });
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// Handles a selection change in the page list. It scrolls the newest added item into view
        /// and, when the selected page differs from CurPage, makes it current and publishes
        /// WhitePageChangedEventArg. The sender must be a ListView and the event args
        /// SelectionChangedEventArgs; an empty AddedItems, as when a selection is only cleared,
        /// changes nothing.
        /// </summary>
        private void MWhiteBorderSelectionChanged(EventCommandParameter parameter)
        {
            #region

            var args = parameter.EventArgs as SelectionChangedEventArgs;
            if (args.AddedItems == null)
                return;

            if (args.AddedItems.Count > 0)
            {
                System.Collections.IList addItems = args.AddedItems;

                // The first added item decides the page, while the scroll uses the last one.
                MWhiteBorder mWhiteBorder = args.AddedItems[0] as MWhiteBorder;
                ListView selectionList = parameter.Sender as ListView;
                if (selectionList.Items.Count > 0 && addItems.Count > 0)
                {
                    var lastItem = addItems[addItems.Count - 1];
                    // IndexOf returns -1 when the item is no longer in the list, and then no
                    // scrolling happens.
                    var index = selectionList.Items.IndexOf(lastItem);

                    if (index >= 0)
                    {
                        selectionList.ScrollIntoView(selectionList.Items[index]);
                    }
                }

                // Comparing first avoids publishing a page change when the list selects the page
                // that is already current.
                if (CurPage != mWhiteBorder.Index)
                {
                    CurPage = mWhiteBorder.Index;
                    EventAggregator<WhitePageChangedEventArg>.Instance.Publish(this, new WhitePageChangedEventArg()
                    {
                        Index = CurPage - 1
                    });
                    SetCurWhiteBorder();
                }

            }

            #endregion
        }

        /// <summary>
        /// Moves forward only while CurPage is below AllPageCount; on the last page, or with no
        /// pages (both 0), it does nothing. Example: page 2 of 3 becomes page 3 and subscribers get
        /// Index 2.
        /// </summary>
        private void NextPage(object e)
        {
            #region

            if (CurPage < AllPageCount)
            {
                CurPage = CurPage + 1;
                EventAggregator<WhitePageChangedEventArg>.Instance.Publish(this, new WhitePageChangedEventArg()
                {
                    Index = CurPage - 1
                });
                // Marks the matching list item selected and stores it as CurrentWhiteBorder.
                SetCurWhiteBorder();
            }

            #endregion
        }

        /// <summary>
        /// Stops at page 1; from page 2 it moves to page 1 and publishes Index 0.
        /// </summary>
        private void PrePage(object e)
        {
            #region

            if (CurPage > 1)
            {
                CurPage = CurPage - 1;
                EventAggregator<WhitePageChangedEventArg>.Instance.Publish(this, new WhitePageChangedEventArg()
                {
                    Index = CurPage - 1
                });
                SetCurWhiteBorder();
            }

            #endregion
        }

        /// <summary>
        /// Bound to HideUCCommand but performs no action; ShowUC below is the same.
        /// </summary>
        private void HideUC(EventCommandParameter parameter)
        {
        }

        private void ShowUC(EventCommandParameter parameter)
        {
        }

        /// <summary>
        /// The parameter must be the WhiteBorderPanel view itself. SHGrid is hidden on leave only
        /// in whiteboard mode, so in annotation or mouse mode it stays visible once MouseEnter has
        /// shown it.
        /// </summary>
        private void MouseLeave(EventCommandParameter e)
        {
            #region

            WhiteBorderPanel whiteBorderPanel = e.Parameter as WhiteBorderPanel;
            if (WhiteBorderState == WhiteBorderStateEnum.WhiteBorder)
            {
                whiteBorderPanel.SHGrid.Visibility = Visibility.Hidden;
            }

            #endregion
        }

        /// <summary>
        /// Shows SHGrid on the WhiteBorderPanel passed as the parameter, in every mode.
        /// </summary>
        private void MouseEnter(EventCommandParameter e)
        {
            #region

            WhiteBorderPanel whiteBorderPanel = e.Parameter as WhiteBorderPanel;
            whiteBorderPanel.SHGrid.Visibility = Visibility.Visible;
            #endregion
        }

        /// <summary>
        /// Swaps the start and stop buttons, blocks area capture while recording, and hands the
        /// actual start to NavigationViewModel.
        /// </summary>
        private void StartVideo(object e)
        {
            #region

            StartVideoVisibility = Visibility.Collapsed;
            StopVideoVisibility = Visibility.Visible;
            IsAreaCaptureEnabled = false;
            NavigationViewModel.StartVideoClick(e);
            #endregion
        }
        /// <summary>
        /// Reverses StartVideo. Area capture returns only if the panel is still in whiteboard mode,
        /// since the other modes keep it disabled.
        /// </summary>
        public void StopVideo(object e)
        {
            #region

            if (WhiteBorderState == WhiteBorderStateEnum.WhiteBorder)
            {
                IsAreaCaptureEnabled = true;
            }
            StartVideoVisibility = Visibility.Visible;
            StopVideoVisibility = Visibility.Collapsed;
            NavigationViewModel.StopVideoClick(e);
            #endregion
        }

        /// <summary>
        /// Clears DisableSetWBState and hides the area overlay before asking the navigation view
        /// model for a UICapture with an empty Int32Rect, whose fields are all zero.
        /// </summary>
        private void FullScreenCapture(object e)
        {
            #region            
            var  visualViewModel= ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel;
            DisableSetWBState = false;
            visualViewModel.VisualizerViewModel.AreaCaptureVisible = Visibility.Collapsed;
           
            visualViewModel.NavigationViewModel.Capture(CaptureType.UICapture, new Int32Rect());
            #endregion
        }

        /// <summary>
        /// Returns false until Loaded has set NavigationViewModel; after that, the navigation view
        /// model alone decides.
        /// </summary>
        private bool CanCapture(object e)
        {
            if (NavigationViewModel == null)
                return false;

            return NavigationViewModel.CanCapture(e);
        }

        /// <summary>
        /// Uses the navigation view model's IsCanStop flag; the argument is not consulted.
        /// </summary>
        internal bool CanStopVideo(object e)
        {
            #region
            if (NavigationViewModel == null)
                return false;

            return NavigationViewModel.IsCanStop;
            #endregion
        }
        /// <summary>
        /// Returns false before Loaded; afterwards it defers to the navigation view model with the
        /// same argument.
        /// </summary>
        internal bool CanStartVideo(object e)
        {
            #region
            if (NavigationViewModel == null)
                return false;

            return NavigationViewModel.CanStartVideo(e);
            #endregion
        }

        /// <summary>
        /// Undoes DeskModel; called when StateSet enters whiteboard mode.
        /// </summary>
        private void CallbackWhiteborder()
        {
            isDeskModel = false;
            CallbackWhiteborderVisible = Visibility.Collapsed;
            DeskModelVisible = Visibility.Visible;
        }

        /// <summary>
        /// Picks up the shared tool bar and navigation view models from ViewModelLocator.
        /// Everything that reads NavigationViewModel or ToolBarViewModel relies on this having run
        /// first.
        /// </summary>
        private void Loaded(EventCommandParameter parameter)
        {
            #region
            ToolBarViewModel = ViewModelLocator.GetInstance().ToolBarViewModel;
            NavigationViewModel = ViewModelLocator.GetInstance().VisualizerNavigationViewModel;
            #endregion
        }

        /// <summary>
        /// Called only from the annotation branch of StateSet.
        /// </summary>
        private void DeskModel()
        {
            isDeskModel = true;
            DeskModelVisible = Visibility.Collapsed;
            CallbackWhiteborderVisible = Visibility.Visible;
        }

        /// <summary>
        /// Builds the new page's background from the command parameter. The exact strings GridLine
        /// and BlackGirdLine select an image from application resources, and any other string is
        /// parsed by ColorConverter as a colour, such as a named colour or a #RRGGBB value. A
        /// string the converter cannot parse throws here, before any page is added.
        /// </summary>
        private void AddWhiteBorderClick(object e)
        {
            var brushStr = e.ToString();
            Brush finalBrush = null;
            #region

            if (brushStr.Equals("GridLine"))
            {
                // The image resource is wrapped in an unstretched Image inside a VisualBrush. The
                // VisualBrush type is what later marks a page as grid-lined.
                VisualBrush visualBrush = new VisualBrush();
                Image image = new Image();
                image.Stretch = Stretch.None;
                image.Source = (ImageSource)Application.Current.Resources["GridLineBack"];
                visualBrush.Visual = image;
                finalBrush = visualBrush;
            }
            else if (brushStr.Equals("BlackGirdLine"))
            {
                VisualBrush visualBrush = new VisualBrush();
                Image image = new Image();
                image.Stretch = Stretch.None;
                image.Source = (ImageSource)Application.Current.Resources["BlackGridLineBack"];
                visualBrush.Visual = image;
                finalBrush = visualBrush;
            }
            else
            {
                SolidColorBrush solidColorBrush = new SolidColorBrush();
                Color color = (Color)ColorConverter.ConvertFromString(brushStr);
                solidColorBrush.Color = color;
                finalBrush = solidColorBrush;
            }


            // At most 100 pages: with 100 already present, a warning is shown and nothing is added
            // or published.
            if (AllPageCount >= 100)
            {
                ShowDialogHelper.ShowAutoCloseWindow(
                    "",
                    LanguageHelper.CurrentPackage["CLEARWARINGKEY"],
                    LanguageHelper.CurrentPackage["Key_MaxWhiteBorderTip"]);
            }
            else
            {
                // The model is updated first, so CurPage - 1 in the event is the zero-based slot
                // of the page just added; page 4 gives 3.
                AddOneWhiteBorderModel(finalBrush);
                EventAggregator<AddOneWhitePageEventArg>.
                Instance.Publish(this, new AddOneWhitePageEventArg()
                {
                    CurPage = CurPage - 1,
                    WhiteBackColor = finalBrush
                });

                // The multi-page grid appears once a second page exists.
                if (AllPageCount > 1)
                {
                    MulitleWhiteBorderGridVisible = Visibility.Visible;
                }
            }

            #endregion
        }

        /// <summary>
        /// Appends a page numbered AllPageCount + 1, makes it current, and resets the selection and
        /// IsGridLine across the whole list. Unlike AddWhiteBorderClick, it publishes nothing and
        /// does not check the 100-page cap.
        /// </summary>
        public void AddOneWhiteBorderModel(object brush)
        {
            #region

            AllPageCount = AllPageCount + 1;
            // The new page becomes current: with 2 pages, the count goes to 3 and CurPage to 3.
            CurPage = AllPageCount;
            MWhiteBorders.Add(new MWhiteBorder()
            {
                Index = AllPageCount,
                CanvasBrush = brush
            });

            for (int i = 0; i < MWhiteBorders.Count; i++)
            {
                if (MWhiteBorders[i].Index == CurPage)
                {
                    MWhiteBorders[i].IsSelected = true;
                    CurrentWhiteBorder = MWhiteBorders[i];
                }
                else
                {
                    MWhiteBorders[i].IsSelected = false;
                }


                // A page counts as grid-lined exactly when its brush is a VisualBrush, which only
                // the GridLine options create in this class.
                if (MWhiteBorders[i].CanvasBrush is VisualBrush)
                {
                    MWhiteBorders[i].IsGridLine = true;
                }
                else
                {
                    MWhiteBorders[i].IsGridLine = false;
                }
            }

            #endregion
        }

        /// <summary>
        /// Selects the item whose Index equals CurPage, deselects the rest, and stores the match in
        /// CurrentWhiteBorder. If no item matches, every item ends up deselected and
        /// CurrentWhiteBorder keeps its old value; an empty list is skipped entirely.
        /// </summary>
        public void SetCurWhiteBorder()
        {
            #region

            if (MWhiteBorders.Count > 0)
            {
                for (int i = 0; i < MWhiteBorders.Count; i++)
                {
                    if (MWhiteBorders[i].Index == CurPage)
                    {
                        MWhiteBorders[i].IsSelected = true;
                        CurrentWhiteBorder = MWhiteBorders[i];
                    }
                    else
                    {
                        MWhiteBorders[i].IsSelected = false;
                    }
                }
            }

            #endregion
        }
        #endregion
    }
}
