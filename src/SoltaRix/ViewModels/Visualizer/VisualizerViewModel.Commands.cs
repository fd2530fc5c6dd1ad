/*
 * Connects the visualizer view model to the rest of the application and to its view.
 * InitializedCommand subscribes handlers to the EventAggregator channels and to the Windows
 * session-switch event, then builds every DelegateCommand the view binds to. The video-filter pair
 * keeps CurrentFilter and the selected video item in step: OpenVideoFilters copies the item's
 * filter into CurrentFilter, and ChangedVideoFilter writes CurrentFilter back to the item, with
 * the canSetFilter flag stopping the first from feeding the second. File rename and delete events
 * update or remove image items whose ImagePath matches, and the multi-capture events keep
 * PageCount counting pages in the current session.
 */
namespace SoltaRix.ViewModels.Visualizer {
    #region

    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Input;
    using SoltaRix.Controls;
    using SoltaRix.EventHandlers;
    using SoltaRix.EventHandlers.NavigationBar;
    using SoltaRix.EventHandlers.ToolBar;
    using SoltaRix.EventHandlers.VideoManager;
    using SoltaRix.EventHandlers.VisualizerPanel;
    using SoltaRix.Helpers;
    using SoltaRix.Models.Visualizer;
    using MToolKit.MVVM.Framework;
    using System;
    using System.IO;
    using System.Collections.ObjectModel;
    using System.Windows.Interop;
    using System.Windows;
    using System.Linq.Expressions;
    using System.Windows.Threading;


    #endregion

    /// <summary>
    ///   The visualizer view model.
    /// </summary>
    public partial class VisualizerViewModel : BaseViewModel, ISizeOptionModel {
        #region Implemented Members

        /// <summary>
        ///   The initialized command.
        /// </summary>
        protected override void InitializedCommand() {
            // Register Events

            EventAggregator<ArialStatusChangedEventArg>.Instance.Event += ArialStatusChangedEvent;
            // Handlers are attached with +=, so a second call to InitializedCommand on the same
            // instance would attach each one again and every event would then run its handler
            // twice.
            EventAggregator<WBSaveEventArg>.Instance.Event += WBSaveEvent;
            EventAggregator<CurTainStatusChangedEventArg>.Instance.Event += CurTainStatusChangedEvent;
            EventAggregator<VideoRecordStatusChangedEventArg>.Instance.Event += VideoRecordStatusChangedEvent;
            EventAggregator<YNModelChangedEventArg>.Instance.Event += YNModelChangedEvent;
            EventAggregator<MaskStatusChangedEventArg>.Instance.Event += MaskStatusChangedEvent;
            EventAggregator<VideoFocusStateChangedEventArg>.Instance.Event += VideoFocusStateChangedEvent;
            EventAggregator<ListVideoResolutionChangedEventArg>.Instance.Event += ListVideoResolutionChangedEvent;
            EventAggregator<SplitStyleChangedEventArg>.Instance.Event += SplitStyleChangedEvent;
            EventAggregator<SplitStatusChangedEventArg>.Instance.Event += SplitStatusChangedEvent;
            EventAggregator<PIPChangedEventArg>.Instance.Event += PIPChangedEvent;
            EventAggregator<NavigationSelectionChangedEventArgs>.Instance.Event += NavigationSelectionChanged;
            EventAggregator<RefreshViewEventArg>.Instance.Event += RefreshView;
            EventAggregator<RemoveOneWhitePageEventArg>.Instance.Event += RemoveOneWhitePageEvent;
            EventAggregator<DarwTypeEventArg>.Instance.Event += DarwTypeEvent;
            EventAggregator<DrawBackEventArg>.Instance.Event += DrawBackEvent;
            EventAggregator<MagnifierEventArg>.Instance.Event += MagnifierEvent;
            EventAggregator<EraserWidthChangedArg>.Instance.Event += EraserWidthChanged;
            EventAggregator<VideoMagnifierScaleEventArg>.Instance.Event += MagnifierScaleChanged;
            EventAggregator<ReSetDevicesEventArg>.Instance.Event += ReSetDevicesEvent;
            EventAggregator<VPFullScreenEventArg>.Instance.Event += VPFullScreenEvent;
            EventAggregator<VPNavigationSelectedChangedArg>.Instance.Event += VPNavigationSelectedChanged;
            EventAggregator<SplitGridNumChangedEventArg>.Instance.Event += SplitGridNumChangedEvent;
            EventAggregator<SplitSreenHVChangedEventArg>.Instance.Event += SplitSreenHVChangedEvent;
            EventAggregator<DeviceStateChangedEventArg>.Instance.Event += DeviceStateChangedEvent;
            EventAggregator<WhiteBorderColorChangedEventArg>.Instance.Event += WhiteBorderColorChangedEvent;
            EventAggregator<WBPanelStateChangedEventArg>.Instance.Event += WBPanelStateChangedEvent;
            EventAggregator<AddOneWhitePageEventArg>.Instance.Event += AddOneWhitePageEvent;
            EventAggregator<WhitePageChangedEventArg>.Instance.Event += WhitePageChangedEvent;
            EventAggregator<SaveOneWhiteBorderEventArg>.Instance.Event += SaveOneWhiteBorderEvent;
            EventAggregator<SaveImageStrokesEventArg>.Instance.Event += SaveImageStrokesEvent;
            EventAggregator<FullScreenUCVitibilityArg>.Instance.Event += FullScreenUCVitibilityEvent;
            EventAggregator<VDeviceShowChangedEventArg>.Instance.Event += VDeviceShowChangedEvent;
            EventAggregator<FolderStateEventArg>.Instance.Event += FolderStateEvent;
            // SessionSwitch is a static event, so this subscription keeps the view model reachable
            // from the system event source for as long as the handler stays attached.
            Microsoft.Win32.SystemEvents.SessionSwitch += new Microsoft.Win32.SessionSwitchEventHandler(SystemEvents_SessionSwitch);
            EventAggregator<CaptureTypeChangedEventArg>.Instance.Event += CaptureTypeChangedEvent;
            EventAggregator<DevsAndResolutionsEnableEventArg>.Instance.Event += DevsAndResolutionsEnableEvent;
            EventAggregator<IsShowSoftwareRectEventArg>.Instance.Event += IsShowSofrwareRect_Event;
            EventAggregator<SwitchMultiCaptureEvent>.Instance.Event += SwitchMultiCapture_Event;
            EventAggregator<SwitchCropTypeEvent>.Instance.Event += SwitchCropType;
            EventAggregator<MultiCaptureAddItemEvent>.Instance.Event += MultiCaptureAddItem_Event;
            EventAggregator<MultiPageDialogCloseEvent>.Instance.Event += MultiPageDialogClose_Event;
            EventAggregator<DeleteFilesEvent>.Instance.Event += DeleteFiles_Event;
            EventAggregator<RenameFileEvent>.Instance.Event += RenameFile_Event;
            #region commands

            // The generic argument of each DelegateCommand sets what the bound method receives:
            // EventCommandParameter for commands fed by view events, plain object for commands
            // given a CommandParameter.
            this.OBDSelectedCommand = new DelegateCommand<EventCommandParameter>(this.OBDSelected);
            this.MouseUpForDargCommand = new DelegateCommand<EventCommandParameter>(this.MouseUpForDarg);
            this.DeleteOneCommad = new DelegateCommand<object>(this.DeleteOne);
            this.XChangeCommand = new DelegateCommand<object>(this.XChange);
            this.YChangeCommand = new DelegateCommand<object>(this.YChange);
            this.RightRateCommand = new DelegateCommand<object>(this.RightRate);
            this.LeftRateCommand = new DelegateCommand<object>(this.LeftRate);
            this.ZoomInCommand = new DelegateCommand<object>(this.ZoomIn);
            this.ZoomOutCommand = new DelegateCommand<object>(this.ZoomOut);
            this.FreeZeenVideoCommand = new DelegateCommand<object>(this.FreeZeenVideo);
            this.FitScreenCommand = new DelegateCommand<object>(this.FitScreen);
            this.FousCommand = new DelegateCommand<object>(this.Fous);
            this.FigureMaskCloseCommand = new DelegateCommand<object>(this.FigureMaskClose);
            this.EllispeMaskCloseCommand = new DelegateCommand<object>(this.EllispeMaskClose);
            this.SubCameraSelectChangedCommand = new DelegateCommand<EventCommandParameter>(this.SubCameraSelectChanged);
            this.QuitFullScreenCommand = new DelegateCommand<EventCommandParameter>(this.QuitFullScreen);
            this.ShowToolBarCommand = new DelegateCommand<EventCommandParameter>(this.ShowToolBar);
            this.HideToolBarCommand = new DelegateCommand<EventCommandParameter>(this.HideToolBar);
            this.LoadedCommand = new DelegateCommand<EventCommandParameter>(this.Loaded);
            this.ShowFolderCheckedCommand = new DelegateCommand<EventCommandParameter>(this.ShowFolderChecked);
            this.HideFolderCheckedCommad = new DelegateCommand<EventCommandParameter>(this.HideFolderChecked);
            this.SelectCameraCommand = new DelegateCommand<EventCommandParameter>(this.SelectCamera);
            this.SelectResolutionCommand = new DelegateCommand<EventCommandParameter>(this.SelectResolution);
            this.SwitchToVideoCommand = new DelegateCommand<object>(this.SwitchToVideo);


            this.CloseMagiferCommand = new DelegateCommand<object>(this.CloseMagifer);
            this.LampCommand = new DelegateCommand<object>(this.Lamp);
            this.ResetBrightnessCommand = new DelegateCommand<object>(this.ResetBrightness);
            this.BrightnessChangedCommand = new DelegateCommand<EventCommandParameter>(this.BrightnessChanged);
            this.OpenBrughtnessSetCommand = new DelegateCommand<EventCommandParameter>(this.OpenBrughtnessSet);
            this.OpenSubMenuCheckedCommand = new DelegateCommand<EventCommandParameter>(this.OpenSubMenuChecked);
            this.SelectRotateCommand = new DelegateCommand<EventCommandParameter>(this.SelectRotate);
            this.ScaleValueChangedCommand = new DelegateCommand<EventCommandParameter>(this.ScaleValueChanged);
            this.OpenScaleSetCommand = new DelegateCommand<EventCommandParameter>(this.OpenScaleSet);
            this.Mouse_ScaleChangedCommand = new DelegateCommand<EventCommandParameter>(this.Mouse_ScaleChanged);
            this.OpenRotateSetCommand = new DelegateCommand<EventCommandParameter>(this.OpenRotateSet);
            this.M_PreviewTouchDownCommand = new DelegateCommand<EventCommandParameter>(this.M_PreviewTouchDown);
            this.M_PreviewTouchMoveCommand = new DelegateCommand<EventCommandParameter>(this.M_PreviewTouchMove);
            this.M_PreviewTouchUpCommand = new DelegateCommand<EventCommandParameter>(this.M_PreviewTouchUp);

            this.Mouse_ButtonDownCommand = new DelegateCommand<EventCommandParameter>(this.Mouse_ButtonDown);
            this.Mouse_MoveCommand = new DelegateCommand<EventCommandParameter>(this.Mouse_Move);
            this.Mouse_UpCommand = new DelegateCommand<EventCommandParameter>(this.Mouse_Up);
            this.AerialLoadCommand = new DelegateCommand<EventCommandParameter>(this.AerialLoad);
            this.AreaCaptureCommand = new DelegateCommand<EventCommandParameter>(this.AreaCapture);
            this.CloseAreaCaptureCommand = new DelegateCommand<EventCommandParameter>(this.CloseAreaCapture);

            //触摸屏手势缩放移动命令
            this.ManipulationStartedCommand = new DelegateCommand<EventCommandParameter>(this.ManipulationStarted);
            this.ManipulationDeltaCommand = new DelegateCommand<EventCommandParameter>(this.ManipulationDelta);
            this.ManipulationCompletedCommand = new DelegateCommand<EventCommandParameter>(this.ManipulationCompleted);
            // Registration order here does not matter, since these lines only create commands; WPF
            // itself raises ManipulationStarting before ManipulationStarted, then Delta, then
            // Completed.
            this.ManipulationStartingCommand = new DelegateCommand<EventCommandParameter>(this.ManipulationStarting);

            this.HZChangedCommand = new DelegateCommand<EventCommandParameter>(this.HZChanged);

            this.OpenBacklightSetCommand = new DelegateCommand<EventCommandParameter>(this.OpenBacklightSet);
            this.BacklightChangedCommand = new DelegateCommand<EventCommandParameter>(this.BacklightChanged);
            this.ResetBacklightCommand = new DelegateCommand<object>(this.ResetBacklight);
            this.ChangedVideoFilterCommand = new DelegateCommand<object>(this.ChangedVideoFilter);
            this.OpenVideoFiltersCommand = new DelegateCommand<object>(this.OpenVideoFilters);
            #endregion
        }

        /// <summary>
        /// Pulls the filter stored on a video item into CurrentFilter so the filter picker shows
        /// that item's filter. Nothing happens while CurrentFilter is null, that is, until
        /// InitFilters has run with EnableVideoFilter on.
        /// </summary>
        public void OpenVideoFilters(object obj) 
        {
            if (CurrentFilter != null) 
            {
                // obj must not be null, because ToString is called on it directly; its text is the
                // item id passed to GetItemById.
                string tag = obj.ToString();
                VisualizerModel model = this.GetItemById(tag);
                if (model == null) 
                {
                    // With no matching id, the first sub-item of the first group is used, so
                    // VisualizerModels must hold at least one group with at least one sub-item, or
                    // this line or the next throws.
                    model = this.VisualizerModels.FirstOrDefault<VisualizerModel>().SubItems.FirstOrDefault<VisualizerModel>();
                }

                // Only a selected video item drives the picker; image items and unselected items
                // leave CurrentFilter as it is.
                if (model.IsVideoModel && model.IsSelected) 
                {
                    if (CurrentFilter.FilterType != model.GetVideoFilter()) 
                    {
                        // canSetFilter is cleared around the assignment so that
                        // ChangedVideoFilter, if it runs while CurrentFilter is being replaced,
                        // returns without writing the filter straight back to the item. For
                        // example, an item holding Grayscale while the picker shows Normal
                        // switches the picker to Grayscale without calling SetVideoFilter.
                        canSetFilter = false;
                        // If no entry in VideoFilters has the item's filter type, FirstOrDefault
                        // yields null and both filter methods then do nothing until CurrentFilter
                        // is set again.
                        CurrentFilter = VideoFilters.Where(x => x.FilterType == model.GetVideoFilter()).FirstOrDefault();
                        canSetFilter = true;
                    }
                }
                
            }            
        }
       
        /// <summary>
        /// Applies the picker's CurrentFilter to the selected video item. It uses the same id
        /// lookup and fallback rules as OpenVideoFilters, and is skipped while OpenVideoFilters has
        /// canSetFilter cleared.
        /// </summary>
        public void ChangedVideoFilter(object parameter) 
        {
            if (canSetFilter && CurrentFilter != null) 
            {
                string tag = parameter.ToString();
                VisualizerModel model = this.GetItemById(tag);
                if (model == null) 
                {
                    model = this.VisualizerModels.FirstOrDefault<VisualizerModel>().SubItems.FirstOrDefault<VisualizerModel>();
                }

                if (model.IsVideoModel && model.IsSelected)
                {
                    model.SetVideoFilter(CurrentFilter.FilterType);
                }
            }            
        }

        /// <summary>
        /// Renames every image item, in every group, whose ImagePath equals OldPath exactly. The
        /// comparison is an ordinal, case-sensitive string Equals, so a path that differs only in
        /// letter case is not updated. Video items are never touched.
        /// </summary>
        private void RenameFile_Event(object arg1, RenameFileEvent arg2)
        {
            foreach (var item in VisualizerModels)
            {
                foreach (var subitem in item.SubItems)
                {
                    if(!subitem.IsVideoModel && arg2.OldPath.Equals(subitem.ImagePath))
                    {
                        subitem.ImagePath = arg2.NewPath;
                    }
                }
            }
        }

        /// <summary>
        /// Removes at most one image item for a deleted file. If several items share the path, the
        /// loop keeps overwriting the id, so the last match found wins.
        /// </summary>
        private void DeleteFiles_Event(object arg1, DeleteFilesEvent arg2)
        {
            string deletdFileUid = string.Empty;
            foreach (var item in VisualizerModels)
            {
                foreach (var subitem in item.SubItems)
                {
                    if (!subitem.IsVideoModel && arg2.File.Equals(subitem.ImagePath))
                    {
                        deletdFileUid = subitem.Uid;
                    }
                }
            }
            // An empty id means no image item matched the deleted file, and nothing is changed.
            if(!string.IsNullOrWhiteSpace(deletdFileUid))
            {
                // Dispatcher.Invoke runs the block on the UI thread and blocks the caller until it
                // finishes, so the collection change happens on the thread that owns the bound
                // view.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    // The first sub-item of the first group is deselected before the matching item
                    // is removed by DeleteOne, which receives the stored Uid as its object
                    // parameter.
                    VisualizerModels[0].SubItems[0].IsSelected = false;
                    DeleteOne(deletdFileUid);
                });                
            }
        }

        /// <summary>
        /// Closing the multi-page dialog ends the session, so the page count starts again from
        /// zero.
        /// </summary>
        private void MultiPageDialogClose_Event(object arg1, MultiPageDialogCloseEvent arg2)
        {
            PageCount = 0;
        }

        private void MultiCaptureAddItem_Event(object arg1, MultiCaptureAddItemEvent arg2)
        {
            // Each item added during multi-capture counts as one page. For example, three add
            // events after a reset leave PageCount at 3.
            PageCount++;
        }

        private void SwitchMultiCapture_Event(object arg1, SwitchMultiCaptureEvent arg2)
        {
            // Entering multi-capture mode resets PageCount to 0. Leaving the mode keeps the last
            // count until the dialog-close event clears it.
            IsMultiCaptureMode = arg2.IsMultiMode;
            if (IsMultiCaptureMode)
                PageCount = 0;
        }

        private void IsShowSofrwareRect_Event(object arg1, IsShowSoftwareRectEventArg arg2)
        {
            // Copies the flag straight from the event; the view decides what showing the software
            // rectangle means.
            IsShowSoftwareRect = arg2.IsShow;
        }

        #endregion

        /// <summary>
        /// Builds the fixed list of video filters with localized names and icons. It does nothing
        /// when EnableVideoFilter is false, which leaves CurrentFilter null and disables both
        /// filter methods.
        /// </summary>
        private void InitFilters()
        {
            // Every call creates new VideoFilterModel objects, so an existing CurrentFilter is
            // kept as it is and is not one of the new instances in the list.
            if (EnableVideoFilter)
            {
                // Normal must stay at index 0, because it becomes the default when no filter has
                // been chosen yet. FindResource throws if an icon key is missing from the
                // application resources.
                VideoFilters = new ObservableCollection<VideoFilterModel>() { 
                    new VideoFilterModel{Name=LanguageHelper.CurrentPackage["Key_VideoFilter_Normal"],Icon= Application.Current.FindResource("Filter_Normal").ToString(), FilterType=Models.VideoManager.VideoFilterEnum.Normal },                   
                    new VideoFilterModel{Name=LanguageHelper.CurrentPackage["Key_VideoFilter_Grayscale"],Icon= Application.Current.FindResource("Filter_Gray").ToString(), FilterType=Models.VideoManager.VideoFilterEnum.Grayscale },
                    new VideoFilterModel{Name=LanguageHelper.CurrentPackage["Key_VideoFilter_Invert"],Icon= Application.Current.FindResource("Filter_Invert").ToString(), FilterType=Models.VideoManager.VideoFilterEnum.Invel },
                    new VideoFilterModel{Name=LanguageHelper.CurrentPackage["Key_VideoFilter_BW"],Icon= Application.Current.FindResource("Filter_BW").ToString(), FilterType=Models.VideoManager.VideoFilterEnum.BW },
                    new VideoFilterModel{Name=LanguageHelper.CurrentPackage["Key_VideoFilter_InvertBW"],Icon= Application.Current.FindResource("Filter_InvertBw").ToString(), FilterType=Models.VideoManager.VideoFilterEnum.InvelBW},
                    new VideoFilterModel{Name=LanguageHelper.CurrentPackage["Key_VideoFilter_YellowOnBlue"],Icon= Application.Current.FindResource("Filter_YellowOnBlue").ToString(), FilterType=Models.VideoManager.VideoFilterEnum.YellowOnBlue },
                    new VideoFilterModel{Name=LanguageHelper.CurrentPackage["Key_VideoFilter_GreenOnBlack"],Icon= Application.Current.FindResource("Filter_GreenOnBlack").ToString(), FilterType=Models.VideoManager.VideoFilterEnum.GreenOnBlack},
                    new VideoFilterModel{Name=LanguageHelper.CurrentPackage["Key_VideoFilter_YellowOnBlack"],Icon= Application.Current.FindResource("Filter_YellowOnBlack").ToString(), FilterType=Models.VideoManager.VideoFilterEnum.YellowOnBlack},
                };
                // A filter chosen earlier is kept; only the first build, or one after
                // CurrentFilter became null, falls back to Normal.
                if (CurrentFilter == null)
                {
                    CurrentFilter = VideoFilters[0];
                }                
            }
        }

        #region ISizeOptionModel
        /// <summary>
        /// 获取可视化仪面板展示类型
        /// </summary>
        /// <returns></returns>
        public Enums.VP.CaptureType GetCaptype() 
        {
            // Answers ISizeOptionModel with the current capture type held by this view model.
            return CurrentCaptureType;
        }


        /// <summary>
        /// 获取采集界面是否允许多图采集
        /// </summary>
        /// <returns></returns>
        public bool GetCheckMultiCrop() 
        {
            // Answers ISizeOptionModel with whether the capture view currently has multi-crop
            // checked.
            return IsCheckedMultiCrop;
        }
        #endregion
    }
}
