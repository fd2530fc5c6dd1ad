/*
 * Static handlers for navigation, video-device, display and temp-file events that update the
 * shared MainViewModel and its navigation view models, reached through ViewModelLocator. Tab
 * changes pass through SelectedChanged into PushEvent, which sets the main view's mode flags and
 * panel visibility, publishes a NavigationSelectionChangedEventArgs carrying the new page's
 * parameter objects, and stops the auto-capture timer. Device start-up runs through
 * DeviceInitSucess once, guarded by the static IsLoad flag. Resolution changes and
 * CalVideoParameter both feed CalculationVideoParameter, which keeps each page's previous and
 * current preview sizes. The static IsCanCapture and IsLoad fields are shared state read across
 * these handlers.
 */
using SoltaRix.EventHandlers.IVideoManagerService;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.TempFile;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.Services;
using SoltaRix.Services.Navigation;
using MToolKit.MVVM.Framework;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using MToolkit.Log;
using SoltaRix.Enums;
using SoltaRix.Enums.VideoManager;
using SoltaRix.Helpers;
using System.Windows;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.ViewModels.SubWindows.CustomMessage;
using SoltaRix.ViewModels;
using SoltaRix.Models;
using SoltaRix.Models.VideoManager;

namespace SoltaRix.ViewModels.Services
{
    /// <summary>
    /// Holds no instance state: every member is static, and most handlers look up the main view
    /// model themselves and return early when it is null.
    /// </summary>
    public class MainViewModelService
    {
        public static bool IsTabelEditing { get; set; }
        /// <summary>
        /// Ignores selection changes with no removed items, because the list selects its first
        /// entry on load without any user action. Only a real switch from one page to another
        /// reaches PushEvent.
        /// </summary>
        public static void SelectedChanged(EventCommandParameter obj)
        {
            var mainVm = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel;
            if (mainVm == null)
                return;
            SelectionChangedEventArgs eventArg = obj.EventArgs as SelectionChangedEventArgs;
            //列表加载时自己选中第一项,不是用户切换模式
            if (eventArg == null || eventArg.RemovedItems.Count == 0)
                return;
            PushEvent(mainVm,eventArg);
        }

        /// <summary>
        /// For each navigation page flagged as image processing, marks the mouse event as handled
        /// so the click goes no further. Returns at once if the event args are not
        /// MouseButtonEventArgs. Any exception is logged, not rethrown.
        /// </summary>
        public static void MouseLeftButtonDown(EventCommandParameter obj)
        {
            try
            {
                var mainVm = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel;

                if (mainVm == null)
                    return;
                foreach (BaseNavigationViewModel item in mainVm.NavigationViewModels)
                {
                    if (!item.IsImageProcess)
                        continue;
                    MouseButtonEventArgs eventArg = obj.EventArgs as MouseButtonEventArgs;
                    if (eventArg == null)
                        return; eventArg.Handled = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);

            }
        }

        /// <summary>
        /// Recomputes the preview sizes of every page from the sizes in the event. It then turns
        /// device scaling on only for visualizer-type pages, and only when the main device supports
        /// PTZ. All other pages get false. Command CanExecute states are requeried at the end so
        /// buttons reflect the new sizes.
        /// </summary>
        public static void VideoResolutionChanged(object sender, VideoResolutionChangedEventArg eventArg)
        {
            var mainVm = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel;
            if (mainVm == null)
                return;
            foreach (BaseNavigationViewModel nevagationVm in mainVm.NavigationViewModels)
            {
                // The event's PreHeight and PreWidth are passed as the new height and width.
                CalculationVideoParameter(nevagationVm, eventArg.PreHeight, eventArg.PreWidth);
                if (ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.IsSupportPTZ &&
                    nevagationVm.NavigationParameter.ResolutionType == SoltaRix.Enums.NavigationBar.ResolutionTypeEnum.VisualizerType)
                {
                    nevagationVm.VideoParameter.IsDeviceScale = true;
                }
                else
                {
                    nevagationVm.VideoParameter.IsDeviceScale = false;
                }
            }
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Saves the current preview size as the old size before overwriting it. A non-positive
        /// current value falls back to the new value. Example: on the first call with 1920x1080,
        /// Preview is 0, so Old and Preview both become 1920x1080. A later call with 1280x720
        /// leaves Old at 1920x1080 and Preview at 1280x720.
        /// </summary>
        private static void CalculationVideoParameter(BaseNavigationViewModel navigation, double height, double width)
        {

            if (navigation.VideoParameter.PreviewWidth>0)
            {
                navigation.VideoParameter.OldPreviewWidth = navigation.VideoParameter.PreviewWidth;
            }
            else
            {
                navigation.VideoParameter.OldPreviewWidth = width;
            }
            if (navigation.VideoParameter.PreviewHeight > 0)
            {
                navigation.VideoParameter.OldPreviewHeight = navigation.VideoParameter.PreviewHeight;
            }
            else
            {
                navigation.VideoParameter.OldPreviewHeight = height;
            }

            // The sub-camera rotate size is reset to the unrotated preview size before the border
            // sizes and the sub-camera area are recalculated from it.
            navigation.VideoParameter.SubCamaraRotateWidth = navigation.VideoParameter.PreviewWidth = width;//该页面原始摄像头的宽度
            navigation.VideoParameter.SubCamaraRotateHeight = navigation.VideoParameter.PreviewHeight = height;//该页面原始摄像头的高度
            navigation.VideoParameter.CalculationAllBorderSize();
            //更改SubWindow区域的大小
            navigation.VideoParameter.InitilizationSubCamera(navigation.VideoManager, Convert.ToInt32(navigation.ToolBarParameter.Angle));
        }

        /// <summary>
        /// Does nothing when no page is selected. The previous page comes from the first removed
        /// item of the selection change. It is logged and later used to decide whether the A5 crop
        /// mode must be switched.
        /// </summary>
        private static void PushEvent(MainViewModel mainVm, SelectionChangedEventArgs eventArg)
        {
            if (mainVm.SelectedNavigation == null)
                return;
            NavigationSelectionChangedEventArgs modelEventArg = new NavigationSelectionChangedEventArgs();
            if (eventArg != null
                &&eventArg.RemovedItems!=null
                && eventArg.RemovedItems.Count > 0)
            {
                BaseNavigationViewModel nv = eventArg.RemovedItems[0] as BaseNavigationViewModel;
                modelEventArg.PreNavigation = nv.Navigation;
                LogHelper.LogInfo("Navigation changed PreNavigation:" + nv.Navigation.ToString());


            }else
            {
                LogHelper.LogInfo("Navigation changed PreNavigation is null");

            }
            // The advert page hides both the detail and the navigation panels. Every other page
            // shows them.
            if (mainVm.SelectedNavigation.Navigation == NavigationEnum.ADVERT)
            {
                mainVm.IsShowDetail = false;
                mainVm.IsShowNavigation = false;
            }
            else
            {
                mainVm.IsShowDetail = true;
                mainVm.IsShowNavigation = true;
            }
            // Exactly one of IsVisitor, IsVisualizer and IsNormal ends up true. A5 cropping is
            // switched on only when entering Visitor from another page, and switched off only when
            // leaving Visitor. A Visitor-to-Visitor change makes no crop call.
            if (mainVm.SelectedNavigation.Navigation == NavigationEnum.Visitor)
            {
                mainVm.IsVisitor = true;
                mainVm.IsVisualizer = false;
                mainVm.IsNormal = false;

                if (!(modelEventArg.PreNavigation == NavigationEnum.Visitor))
                {
                    ViewModelLocator.GetInstance().VideoManagerViewModel.SetA5CropType(true, mainVm);
                }
            }else
            {
                if (mainVm.SelectedNavigation.Navigation == NavigationEnum.Visualizer)
                {
                    mainVm.IsVisitor = false;
                    mainVm.IsVisualizer = true;
                    mainVm.IsNormal = false;
                }
                else
                {
                    mainVm.IsVisitor = false;
                    mainVm.IsVisualizer = false;
                    mainVm.IsNormal = true;

                }
                if(modelEventArg.PreNavigation == NavigationEnum.Visitor)
                {
                    ViewModelLocator.GetInstance().VideoManagerViewModel.SetA5CropType(false, mainVm);

                }
            }
            // The translator page in the normal display type shows the new-word view in place of
            // the temp-file list. Every other case shows the temp-file list.
            if(mainVm.SelectedNavigation.Navigation== NavigationEnum.Translator &&  mainVm.DisplayType == SoltarixDisplayType.Normal)
            {
                mainVm.TempFileVisible = System.Windows.Visibility.Collapsed;
                mainVm.NewWordViewVisible = System.Windows.Visibility.Visible;
            }else
            {
                mainVm.TempFileVisible = System.Windows.Visibility.Visible;
                mainVm.NewWordViewVisible = System.Windows.Visibility.Collapsed;

            }
            // The event carries the selected page's own parameter objects, so subscribers work on
            // the same instances the page uses.
            modelEventArg.Navigation = mainVm.SelectedNavigation.Navigation;
            modelEventArg.VideoParameter = mainVm.SelectedNavigation.VideoParameter;
            modelEventArg.NavigationParameter = mainVm.SelectedNavigation.NavigationParameter;
            modelEventArg.FolderParameter = mainVm.SelectedNavigation.FolderParameter;
            modelEventArg.ToolBarParameter = mainVm.SelectedNavigation.ToolBarParameter;
            modelEventArg.TempFileParameter = mainVm.SelectedNavigation.TempFileParameter;
            EventAggregator<NavigationSelectionChangedEventArgs>.Instance.Publish(mainVm, modelEventArg);
            // The timer is stopped after subscribers have seen the new page. Timing is then set up
            // again for the page that was switched to.
            StopAutoCaptureTiming(); //将切换界面的时候将自动处理的定时器停掉
            if (mainVm.SelectedNavigation.IsAutoFigTranslating)
            {
                mainVm.SelectedNavigation.ToolBarParameter.IsOpenMouseByFigTrans = true;
            }

        }

        /// <summary>
        /// Stores the new folder path on the currently selected page only. Other pages keep their
        /// own paths.
        /// </summary>
        public static void FolderCurrentFilePathChanged(object sender, SoltaRix.EventHandlers.Folder.FolderPathChangedEventArg eventArg)
        {
            var mainVm = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel;
            if (mainVm == null)
                return;
            mainVm.SelectedNavigation.FolderParameter.CurrentFolderPath = eventArg.NewPath;

        }

        public static void Loaded(EventCommandParameter obj)
        {
        }

        /// <summary>
        /// Reads the main device's current preview resolution on each pass and applies it to every
        /// page. The loop stops at once when no resolution is known or its height is 0, so pages
        /// are then left unchanged.
        /// </summary>
        public static void CalVideoParameter()
        {
            foreach (BaseNavigationViewModel nevagationVm in ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.NavigationViewModels)
            {
                ResolutionModel resultion = ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.CurrentPreviewResolution;
                if (resultion == null)
                    break;
                if (resultion.Height == 0)
                {
                    break;
                }
                int height = resultion.Height;
                int width = resultion.Width;
                CalculationVideoParameter(nevagationVm, height, width);
            }
        }



        /// <summary>
        /// Returns without changing anything while the disk-space warning reports too little space.
        /// Otherwise it switches the capture mode for the selected page's timing mode. When
        /// enabled, it clears capture and progress state and stores the process counters as text.
        /// The device is paused when the flag is false and resumed when it is true.
        /// </summary>
        public static void IsEnableMaxProcess(object arg1, IsEnableMaxProcEvetArgs arg2)
        {
            MainViewModel mainViewModel = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel;
            if (DiskSpaceWarningViewModel.IsDiskSpaceNotEnough)
                return;
            mainViewModel.IsMaxEnabled = arg2.IsEnable;
            mainViewModel.VideoViewModel.VideoManagerViewModel.ChangeCaptureMode(arg2.IsEnable,mainViewModel.SelectedNavigation.NavigationParameter.Timing.TimingMode);
            if (arg2.IsEnable)
            {
                mainViewModel.VideoViewModel.VideoManagerViewModel.IsInCapture = false;
                mainViewModel.VideoViewModel.ProcessValue = null;
                mainViewModel.CurProcessNum = arg2.CurProcessNum.ToString();
                mainViewModel.AllProcessNum = arg2.AllProcessNum.ToString();
            }
            mainViewModel.VideoViewModel.VideoManagerViewModel.MainDeviceScene.PauseDevice(!arg2.IsEnable);
        }

        /// <summary>
        /// Passes the key-button presence on and logs the new state.
        /// </summary>
        public static void VideoKeyButtonChangeEvent(object arg1, VideoKeyButtonDeviceChangeEventArgs arg2)
        {
            ChangeBookNaviagtion(arg2.IsHaveKeyButton);
            LogHelper.LogInfo("Is key change to set KeyButton:"+arg2.IsHaveKeyButton.ToString());

        }
        private static void ChangeBookNaviagtion(bool isHaveKeyButton)
        {
        }

        /// <summary>
        /// Triggers a scan capture only when the selected page implements IScanCapture. Otherwise
        /// the event is ignored. DeviceInitSucess publishes this event from the device's key
        /// callback.
        /// </summary>
        public static void TempFileScanCapture(object sender, TempFileScanCaptureEventArg eventArg)
        {
            var mainViewModel = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel;
            IScanCapture scanCapture = mainViewModel.SelectedNavigation as IScanCapture;
            if(scanCapture!=null)
            {
                scanCapture.ScanCapture();
            }
        }
        /// <summary>
        /// With manual timing, runs the selected page's IFunction action using the given page's
        /// navigation, navigation parameters and toolbar parameters. With any other timing mode,
        /// starts that page's capture instead.
        /// </summary>
        private static void NotHotkeyNavigation(BaseNavigationViewModel baseNavigation, MainViewModel mainVm)
        {
            if (baseNavigation.NavigationParameter.Timing.TimingMode == TimingEnum.Manual)
            {
                IFunction Excuter = mainVm.SelectedNavigation as IFunction;
                if (Excuter != null)
                    Excuter.ExcuteAction(baseNavigation.Navigation, baseNavigation.NavigationParameter, baseNavigation.ToolBarParameter, null);
            }
            else
            {
                baseNavigation.StartCapture();
            }
        }

        /// <summary>
        /// 停止自动处理的定时器
        /// </summary>
        public static void StopAutoCaptureTiming()
        {
            EventAggregator<VideoAutoCaptureTimingStateChangedEventArg>.Instance.Publish(null,new VideoAutoCaptureTimingStateChangedEventArg()
            {
                TimingState = false
            });//当切换界面的时候将定时器停掉，重新根据切换到的界面进行定时设置
        }

        /// <summary>
        /// The open-window collection, the main window and the IScreen service are captured on the
        /// calling thread before the background task starts. The task hides the main border and
        /// resets the custom window to its minimum and normal sizes on the UI thread. It then waits
        /// two seconds off the UI thread, and on the UI thread shows the border again, makes the
        /// main window full screen and re-maximizes the other windows. Each UI step logs its own
        /// exceptions.
        /// </summary>
        public static void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            try
            {
                System.Windows.WindowCollection currentOpenWindows = System.Windows.Application.Current.Windows;
                System.Windows.Window mainWin = ViewModelLocator.MainViewInstance;
                IScreen screen = IocContainer.Resolve<IScreen>();
                
                System.Threading.Tasks.Task.Factory.StartNew(
                    () =>
                    {
                        ApplicationHelper.Invoke(() =>
                        {
                            try
                            {
                                ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.MainBorderVisibility = Visibility.Collapsed;
                                if (mainWin is SoltaRix.Controls.CustomControls.CustomResizeWindow)
                                {
                                    ((mainWin as SoltaRix.Controls.CustomControls.CustomResizeWindow)).SetMinSize();
                                    ((mainWin as SoltaRix.Controls.CustomControls.CustomResizeWindow)).SetNoramlSize();
                                }
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogError(ex);
                            }
                        });
                        // The sleep runs on the worker thread, so the UI stays responsive while
                        // the new display settings take effect.
                        System.Threading.Thread.Sleep(2000);
                        ApplicationHelper.Invoke(() =>
                        {
                            try
                            { 
                                ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.MainBorderVisibility = Visibility.Visible;
                                screen.SetWindowToFullScreen(mainWin);
                                SoltaRix.Controls.CustomControls.CustomResizeWindow.IsMaximized = true;
                                // Every window other than the main view is masked against the main
                                // window. Its state is set to Normal and then Maximized so it is
                                // laid out again at the new screen size.
                                foreach (object item in currentOpenWindows)
                                {
                                    if (item is SoltaRix.Views.MainView)
                                    {
                                        continue;
                                    }
                                    System.Windows.Window window = item as System.Windows.Window;
                                    if (window == null)
                                        return;
                                    RegionHelper.SetMaskWithWindow(ViewModelLocator.MainViewInstance, window);
                                    window.WindowState = WindowState.Normal;
                                    window.WindowState = WindowState.Maximized;
                                }
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogError(ex);
                            }
                        });
                    });

            }
            catch (Exception ex)
            {
                ApplicationHelper.Invoke(() =>
                {
                    ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.MainBorderVisibility = Visibility.Visible;
                });
                LogHelper.LogInfo(ex.Message);
            }
           
        }



        /// <summary>
        /// Removes the given path from the wait list only when the selected page implements
        /// IDeleteImageFromWaitProcessList.
        /// </summary>
        public static void TempFileDeleteImage(object sender, TempFileDeleteImageEventArg arg)
        {
            var mainViewModel = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel;
            IDeleteImageFromWaitProcessList deleteImage = mainViewModel.SelectedNavigation as IDeleteImageFromWaitProcessList;
            if(deleteImage!=null)deleteImage.DeleteImage(arg.DeletePath);
        }

        /// <summary>
        /// Status is chosen in priority order. A start-video failure gives DeviceBusy. With no main
        /// device, the result is OnlySubDevice if sub devices exist and IsUseOnlySubCamera is 1,
        /// otherwise NoDevice. Anything else is Normal. The status event is published only when
        /// this differs from the current DeviceStatus.
        /// </summary>
        private static void SetDeviceStatus(VideoManagerViewModel videoManageVm, MainViewModel mainVm)
        {
            var status = VideoManagerStatus.Normal;
            if (videoManageVm.MainDeviceScene.ErrorCode == CmCaptureErrorCodeEnum.ERR_STARTVIDEOFAILD)
            {
                status = VideoManagerStatus.DeviceBusy;

            }
            else if (videoManageVm.MainDeviceScene.DeviceCollection.Count <= 0)
            {
                if (videoManageVm.SubDevice.DeviceCollection != null &&
                    videoManageVm.SubDevice.DeviceCollection.Count > 0 &&
                    App.SoftwareModel.IsUseOnlySubCamera == 1)
                {
                    status = VideoManagerStatus.OnlySubDevice;

                }
                else
                {
                    status = VideoManagerStatus.NoDevice;
                }
            }
            if (mainVm.VideoViewModel.DeviceStatus != status)
            {
                EventAggregator<VideoBeforeOptionEventArgs>.Instance.Publish(null, new VideoBeforeOptionEventArgs()
                {
                    Status = status
                });
            }
        }

        /// <summary>
        /// After the first full run, IsLoad makes later calls return at once. IsLoad is set only at
        /// the end of the try block, so an exception there leaves it false and the next event runs
        /// the whole method again, including the registrations above the try.
        /// </summary>
        public static void DeviceInitSucess(object sender, DeviceInitSucessEventArg eventArg)
        {
            VideoManagerViewModel videoManageVm = ViewModelLocator.GetInstance().VideoManagerViewModel;
            MainViewModel mainVm = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel;
            if (IsLoad)
                return;
            videoManageVm.RegisterDeviceChanged();
            videoManageVm.InitAudio(true);
            videoManageVm.RegisterKeyRecept();
            // Key presses are marshalled to the UI thread and published as a temp-file scan
            // capture, which TempFileScanCapture handles.
            videoManageVm.RegisterKeyRecept(state => ApplicationHelper.BeginInvoke(() => EventAggregator<TempFileScanCaptureEventArg>.Instance.Publish(null, new TempFileScanCaptureEventArg())));
            try
            {
                SetDeviceStatus(videoManageVm, mainVm);
                CalVideoParameter();
                // When IsRotateAngleForA4 is 1, the selected page's sub-camera area is recomputed
                // at 90 degrees after CalVideoParameter has laid it out with no rotation.
                if (App.SoftwareModel.IsRotateAngleForA4 == 1)
                {
                    mainVm.SelectedNavigation.VideoParameter.InitilizationSubCamera(videoManageVm, 90);
                }

                // A book device or key button enables the BookScan group. The group is selected
                // only when model groups are shown, groups exist, the saved group index is 2, and
                // the current group is not already at index 2.
                if (videoManageVm.MainDeviceScene.IsHaveBookDevice == true || videoManageVm.IsHasKeyButton == true)
                {
                    var bookBuildingGroupModel = mainVm.GroupModels.FirstOrDefault(o => o.GroupType == NavigationGroupType.BookScan);
                    if (bookBuildingGroupModel != null)
                    {
                        bookBuildingGroupModel.ItemIsEnable = true;
                        var groupTypeIndex = LastSettingHelper.ReadValue<int>("Key_GroupTypeIndex");
                        if (App.SoftwareModel.IsShowModelGroup == 1 && mainVm.GroupModels.Count > 0 && groupTypeIndex == 2 && groupTypeIndex != mainVm.GroupModels.IndexOf(mainVm.CurGroupModel))
                        {
                            mainVm.CurGroupModel = bookBuildingGroupModel;
                        }
                    }
                }
                // The video is shown at load for every page except Visualizer.
                if (mainVm.SelectedNavigation.Navigation != NavigationEnum.Visualizer)
                {
                    //在加载设备的时候初始化视频，使其正常播放
                    EventAggregator<VideoShowChangedArg>.Instance.Publish(null, new VideoShowChangedArg()
                    {
                        IsShow = true
                    });
                }
                // Capture is turned off while the disk-space check runs on the selected page, then
                // turned back on.
                IsCanCapture = false;
                DiskManagerHelper.DiskSpaceProc(mainVm.SelectedNavigation);
                IsCanCapture = true;
                IsLoad = true;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
         
        }

        /// <summary>
        /// With a double camera, every page that is not visualizer-type gets the A3/A4 switch.
        /// IsShowA3InTab equal to 0 shows it in the toolbar and video area, and 1 shows it in the
        /// tab. Such pages start in A3. Otherwise the switch is hidden on each page. The video
        /// view's A3 and A4 visibility is changed only for a double camera.
        /// </summary>
        internal static void IsDoubleCamera(object arg1, IsDoubleCameraEventArgs arg2)
        {
            MainViewModel mainViewModel = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel;
            foreach (BaseNavigationViewModel item in mainViewModel.NavigationViewModels)
            {
                if (arg2.IsDoubleCamera && item.NavigationParameter.ResolutionType != SoltaRix.Enums.NavigationBar.ResolutionTypeEnum.VisualizerType)
                {
                    item.ToolBarParameter.ChangA3A4Visibility = SoltaRix.App.SoftwareModel.IsShowA3InTab == 0 ? Visibility.Visible : Visibility.Collapsed;
                    item.VideoParameter.A3A4ImageVisible = SoltaRix.App.SoftwareModel.IsShowA3InTab == 0 ? Visibility.Visible : Visibility.Collapsed;
                    item.IsShowA3InTab = SoltaRix.App.SoftwareModel.IsShowA3InTab == 1;
                    item.ToolBarParameter.IsA3OrA4 = true;
                    item.IsShowA3 = true;
                    item.IsShowA4 = false;
                }
                else
                {
                    item.ToolBarParameter.ChangA3A4Visibility = Visibility.Collapsed;
                    item.VideoParameter.A3A4ImageVisible = Visibility.Collapsed;
                    item.IsShowA3InTab = false;
                }
            }
            if (arg2.IsDoubleCamera)
            {
                ViewModelLocator.GetInstance().VideoViewModel.A3Visible = Visibility.Visible;
                ViewModelLocator.GetInstance().VideoViewModel.A4Visible = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Cleared only while DeviceInitSucess runs the disk-space check, and set true again
        /// afterwards.
        /// </summary>
        public static bool IsCanCapture = true;

        /// <summary>
        /// Set once DeviceInitSucess completes without an exception. It makes that method run its
        /// set-up only once.
        /// </summary>
        public static bool IsLoad = false;
    }
}
