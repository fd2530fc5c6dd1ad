/*
 * Static handlers behind the toolbar commands for the video view. Most of them fetch the shared
 * ToolBarViewModel, VideoViewModel or VideoManagerViewModel from ViewModelLocator, change a value
 * on ToolBarParameter or VideoParameter, and then publish an EventAggregator event so the video
 * side reacts. A few read the view model from the DataContext of the control passed as the command
 * parameter instead. Light switching runs the device call on a background task and updates the
 * light flags in its continuation. The sub-camera checked and unchecked handlers keep the
 * per-navigation IsOpenSubCamera flags in line with the device state.
 */
using System.Windows;
using SoltaRix.EventHandlers;
using SoltaRix.ViewModels.ToolBar;
using SoltaRix.Views.SubWindows.CustomMessage;
using SoltaRix.Enums;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.ToolBar;

namespace SoltaRix.ViewModels.Services.ToolBar
{
    using MToolKit.MVVM.Framework;
    using MToolkit.Log;
    using System;
    using System.Threading.Tasks;
    using System.Windows.Controls;

    /// <summary>
    /// Defines the <see cref="ToolBarViewModelService" />
    /// </summary>
    internal static class ToolBarViewModelService
    {

        #region LeftRotate

        /// <summary>
        /// The LeftRotate
        /// </summary>
        /// <param name="parameter">The parameter<see cref="EventCommandParameter"/></param>
        public static void LeftRotate(EventCommandParameter parameter)
        {
            // Rotation state lives on the shared ToolBarViewModel, not on the clicked view, so
            // both rotate buttons step the same Angle.
            ToolBarViewModel model = ViewModelLocator.GetInstance().ToolBarViewModel;
            // C# % keeps the sign of the dividend, so counter-clockwise steps go negative: 0
            // becomes -90, then -180, then -270, and -270 - 90 = -360 wraps to 0. The published
            // Rotate is therefore in -270..0 after this handler and in 0..270 after RightRotate.
            model.ToolBarParameter.Angle = (model.ToolBarParameter.Angle - 90) % 360;
            EventAggregator<VideoRotateChangedEventArgs>.Instance.Publish(null, new VideoRotateChangedEventArgs() { Rotate = model.ToolBarParameter.Angle });
        }

        public static void MagnifierScale(object scale)
        {
            // The scale arrives as an object. Convert.ToInt16 turns null into 0 and throws for
            // text that is not a number or for a value outside the Int16 range.
            EventAggregator<VideoMagnifierScaleEventArg>.Instance.Publish(null, new VideoMagnifierScaleEventArg() { MagnifierScale = Convert.ToInt16(scale) });
        }

        #endregion

        #region RightRotate

        /// <summary>
        /// The RightRotate
        /// </summary>
        /// <param name="parameter">The parameter<see cref="EventCommandParameter"/></param>
        public static void RightRotate(EventCommandParameter parameter)
        {
            ToolBarViewModel model = ViewModelLocator.GetInstance().ToolBarViewModel;
            // Clockwise step: 180 + 90 = 270, and 270 + 90 = 360 wraps to 0. From a negative angle
            // left by LeftRotate, -90 + 90 gives 0.
            model.ToolBarParameter.Angle = (model.ToolBarParameter.Angle + 90) % 360;
            EventAggregator<VideoRotateChangedEventArgs>.Instance.Publish(null, new VideoRotateChangedEventArgs() { Rotate = model.ToolBarParameter.Angle });
        }

        #endregion

        #region ZoomOut

        /// <summary>
        /// The ZoomOut
        /// </summary>
        /// <param name="parameter">The parameter<see cref="EventCommandParameter"/></param>
        public static void ZoomOut(EventCommandParameter parameter)
        {
            // This handler sends IsEnlarge = true and ZoomIn sends false. The subscriber decides
            // what each value does to the video size, so the pairing must stay in step with it.
            EventAggregator<VideoSizeChangedEventArgs>.Instance.Publish(null, new VideoSizeChangedEventArgs()
            {
                IsEnlarge = true
            });
        }

        #endregion

        #region ZoomIn

        /// <summary>
        /// The ZoomIn
        /// </summary>
        /// <param name="parameter">The parameter<see cref="EventCommandParameter"/></param>
        public static void ZoomIn(EventCommandParameter parameter)
        {
            EventAggregator<VideoSizeChangedEventArgs>.Instance.Publish(null, new VideoSizeChangedEventArgs()
            {
                IsEnlarge = false,
            }
                );
        }

        #endregion

        #region Original

        /// <summary>
        /// The Original
        /// </summary>
        /// <param name="parameter">The parameter<see cref="EventCommandParameter"/></param>
        public static void Original(EventCommandParameter parameter)
        {
            Views.ToolBarView view = parameter.Parameter as Views.ToolBarView;
            ToolBarViewModel model = view.DataContext as ToolBarViewModel;


            // The fit-screen button's visibility serves as the mode state. When the button is
            // shown, the video switches to FitScreen and the button hides; otherwise the button
            // reappears and the video returns to Default.
            if (model.FitScreenVisibility == Visibility.Visible)
            {
                model.FitScreenVisibility = Visibility.Collapsed;
                EventAggregator<VideoViewModeChangedEventArgs>.Instance.Publish(null, new VideoViewModeChangedEventArgs() { ViewMode = MToolkit.Controls.Transforms.Models.ViewMode.FitScreen });
            }
            else
            {
                model.FitScreenVisibility = Visibility.Visible;
                EventAggregator<VideoViewModeChangedEventArgs>.Instance.Publish(null, new VideoViewModeChangedEventArgs() { ViewMode = MToolkit.Controls.Transforms.Models.ViewMode.Default });
            }
        }

        #endregion

        #region DetectCustom
        public static void DetectCustom(EventCommandParameter parameter)
        {
            // The view model comes from the DataContext of the UserControl passed as the command
            // parameter, not from ViewModelLocator.
            UserControl view = parameter.Parameter as UserControl;
            ToolBarViewModel model = view.DataContext as ToolBarViewModel;

            DetectTypeModel detectModel = DetectTypeModel.NoneDetect;
            // Manual cropping on selects NormalDetect and off selects NoneDetect; both branches
            // overwrite the initial value.
            if (model.ToolBarParameter.IsManualCropping)
            {
                detectModel = DetectTypeModel.NormalDetect;
            }
            else
            {
                detectModel = DetectTypeModel.NoneDetect;
            }

            EventAggregator<DetectTypeModelChangedEventArgs>.Instance.Publish(null, new DetectTypeModelChangedEventArgs() { DetectTypeModel = detectModel });
        }
        #endregion

        #region FullScreen

        public static void FullScreen(EventCommandParameter parameter)
        {
            //视频区还没有收到导航参数时只显示过画视导航
            var toolBarParameter = ViewModelLocator.GetInstance().VideoViewModel.ToolBarParameter;
            // Full screen is skipped until the video area has a toolbar parameter, and whenever
            // the current navigation is Visualizer.
            if(toolBarParameter == null || toolBarParameter.Navigation == NavigationEnum.Visualizer)
            {
                return;
            }
            Views.FullScreenWindow win = new Views.FullScreenWindow();
            win.Owner = ViewModelLocator.MainViewInstance;
            BaseNavigationViewModel baseNav = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation;
            // The prefix, name-format mode and output-format mode are copied from the selected
            // navigation's settings into its FullScreenParameter before that object is published.
            // The full-screen window therefore starts from the current naming and output choices.
            baseNav.FullScreenParameter.Prefix = baseNav.NavigationParameter.Prefix;
            baseNav.FullScreenParameter.NameFormat = baseNav.NavigationParameter.NameFormat.NameFormatMode;
            baseNav.FullScreenParameter.OutputFormat = baseNav.NavigationParameter.OutputFormat.OutputFormatMode;
            EventAggregator<EventHandlers.FullScreenWindows.OpenFullScreenEventArg>.Instance.Publish(null, new EventHandlers.FullScreenWindows.OpenFullScreenEventArg() { FullScreen = baseNav.FullScreenParameter });
            // ShowDialog blocks this handler until the full-screen window closes; with the main
            // view as Owner, the window stays above it.
            win.ShowDialog();
        }

        #endregion

        #region DeviceCollection

        public static void DeviceCollection(EventCommandParameter parameter)
        {
            UserControl view = parameter.Parameter as UserControl;
            ToolBarViewModel model = view.DataContext as ToolBarViewModel;

            // In visualizer mode the focus target is the device currently selected in the device
            // list; otherwise it is the main device scene cast to BaseDevice.
            ViewModels.VideoManager.DeviceOpManager.Focus(ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.IsVisualizer
                ? ViewModels.VideoManager.DeviceListOps.Instance.CurSelectedDevice
                : (ViewModels.VideoManager.BaseDevice)ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene, "");
        }

        #endregion

        #region SwitchDeputy

        public static void SwitchDeputy(EventCommandParameter parameter)
        {

        }

        public static void SwitchDeputyChecked(EventCommandParameter parameter)
        {
            UserControl view = parameter.Parameter as UserControl;
            ToolBarViewModel model = view.DataContext as ToolBarViewModel;
            BaseNavigationViewModel vm = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation;
            //另一个工具栏(常规模式下隐藏的画视工具栏)已打开副摄像头
            if (model.VideoManagerViewModel.SubDevice.IsDeviceOpened) return;

            // The sub camera opens at 640x480 with 0 as the third argument. On failure, the error
            // is logged, the selected navigation's IsOpenSubCamera is cleared, a modal
            // WarningDialog bound to SubDeviceWaringViewModel blocks until it is dismissed, and no
            // visibility event is sent.
            if (!model.VideoManagerViewModel.SubDevice.OpenCamera(640, 480, 0))
            {
                LogHelper.LogError("error: open subcamera fail");
                vm.ToolBarParameter.IsOpenSubCamera = false;
                ViewModels.SubWindows.CustomMessage.SubDeviceWaringViewModel subs = new ViewModels.SubWindows.CustomMessage.SubDeviceWaringViewModel();
                WarningDialog diag = new WarningDialog();
                diag.DataContext = subs;
                diag.ShowDialog();
            }
            else
            {
                // Only a successful open sets the flag on the selected navigation and shows the
                // sub-camera view through SubCameraChangedEventArgs.
                vm.ToolBarParameter.IsOpenSubCamera = true;
                EventAggregator<SubCameraChangedEventArgs>.Instance.Publish(null, new SubCameraChangedEventArgs() { Visibility = Visibility.Visible });
            }
        }

        public static void SwitchDeputyUnChecked(EventCommandParameter parameter)
        {
            UserControl view = parameter.Parameter as UserControl;
            ToolBarViewModel model = view.DataContext as ToolBarViewModel;
            BaseNavigationViewModel vm = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation;

            // The sub camera closes before any flag is cleared, and the loop below clears
            // IsOpenSubCamera on every navigation view model, not only on the selected one.
            model.VideoManagerViewModel.SubDevice.CloseSubCamera(false);
            //切换导航后工具栏已换成另一导航的参数:所有导航的副摄像头标志都清除
            foreach (var nav in ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.NavigationViewModels)
                nav.ToolBarParameter.IsOpenSubCamera = false;

            // Collapsed here pairs with the Visible event sent by SwitchDeputyChecked.
            EventAggregator<SubCameraChangedEventArgs>.Instance.Publish(null, new SubCameraChangedEventArgs() { Visibility = Visibility.Collapsed });
        }

        #endregion

        #region VideoResolutionChanged

        public static void VideoResolutionChanged(ToolBarViewModel viewModel, EventHandlers.IVideoManagerService.VideoResolutionChangedEventArg e)
        {
            double height = e.PreHeight;
            double width = e.PreWidth;
            // The barcode feature is disabled only when both dimensions are below 1280x960. For
            // example, 1024x768 disables it, while 1280x720 enables it because the width is not
            // below 1280.
            if (width < 1280 && height < 960)
            {
                viewModel.BarcodeCanEnable = false;
            }
            else
            {
                viewModel.BarcodeCanEnable = true;
            }
        }

        #endregion

        #region Mosaic

        internal static void AddMosaicCommand(EventCommandParameter obj)
        {
            VideoViewModel videoModel = ViewModelLocator.GetInstance().VideoViewModel;
            // The GUID comes from the first mosaic among 2 to 5 whose visibility is Collapsed,
            // with mosaic 1 as the fallback; mosaic 1's own visibility is not checked. Example: 2
            // Visible and 3 Collapsed yields 3's GUID, and 2 to 5 all Visible yields 1's GUID.
            var guid = videoModel.VideoParameter.MosaicModel1.GUID;
            if (videoModel.VideoParameter.MosaicModel2.MosaicVisibility == Visibility.Collapsed)
            {
                guid = videoModel.VideoParameter.MosaicModel2.GUID;
            }
            else if (videoModel.VideoParameter.MosaicModel3.MosaicVisibility == Visibility.Collapsed)
            {
                guid = videoModel.VideoParameter.MosaicModel3.GUID;
            }
            else if (videoModel.VideoParameter.MosaicModel4.MosaicVisibility == Visibility.Collapsed)
            {
                guid = videoModel.VideoParameter.MosaicModel4.GUID;
            }
            else if (videoModel.VideoParameter.MosaicModel5.MosaicVisibility == Visibility.Collapsed)
            {
                guid = videoModel.VideoParameter.MosaicModel5.GUID;
            }
            EventAggregator<AddMosaicChangedEventArgs>.Instance.Publish(null, new AddMosaicChangedEventArgs { ControlGUID = guid, IsAdd = true });
        }

        public static void CheckMosaic()
        {
            VideoViewModel videoModel = ViewModelLocator.GetInstance().VideoViewModel;
            ToolBarViewModel toolViewModel = ViewModelLocator.GetInstance().ToolBarViewModel;

            // Adding a mosaic is disabled only when all five mosaic regions are visible; any
            // collapsed region enables it.
            if (videoModel.VideoParameter.MosaicModel1.MosaicVisibility == Visibility.Visible //左上
                && videoModel.VideoParameter.MosaicModel2.MosaicVisibility == Visibility.Visible //右上
                && videoModel.VideoParameter.MosaicModel3.MosaicVisibility == Visibility.Visible //左下
                && videoModel.VideoParameter.MosaicModel4.MosaicVisibility == Visibility.Visible //右下
                && videoModel.VideoParameter.MosaicModel5.MosaicVisibility == Visibility.Visible)
            {
                toolViewModel.ToolBarParameter.IsMosaicEnabled = false;
            }
            else
            {
                toolViewModel.ToolBarParameter.IsMosaicEnabled = true;
            }
        }

        #endregion

        #region LightControl

        private static bool isHasChangeLight { get; set; }

        internal static void LightControlOff(EventCommandParameter obj)
        {
            try
            {
                // Nothing happens unless the main device scene reports a book device.
                if (ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.IsHaveBookDevice)
                {
                    ToolBarViewModel model = ViewModelLocator.GetInstance().ToolBarViewModel;
                    // CloseLight runs on a background task. The continuation clears IsOpenLight
                    // and the selected navigation's IsOpenLightCrt once that task finishes,
                    // whether or not CloseLight threw, and the catch below only sees exceptions
                    // raised before the task is scheduled.
                    Task.Factory.StartNew(() =>
                    {
                        ViewModels.VideoManager.DeviceOpManager.CloseLight(ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene, true);
                    }).ContinueWith(task =>
                    {
                        ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.IsOpenLight = false;
                        ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.ToolBarParameter.IsOpenLightCrt = false;
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        internal static void LightControlOn(EventCommandParameter obj)
        {
            try
            {
                if (ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.IsHaveBookDevice)
                {
                    ToolBarViewModel toolBarVm = ViewModelLocator.GetInstance().ToolBarViewModel;
                    // Logs whether the main device scene supports light control before the light
                    // is switched on.
                    LogHelper.LogInfo(toolBarVm.VideoManagerViewModel.MainDeviceScene.IsSupportLightCtrl.ToString());
                    // This mirrors LightControlOff: OpenLight runs on a background task, and the
                    // continuation sets IsOpenLight and IsOpenLightCrt once it completes. In Book
                    // navigation, the continuation also collapses BookVerticalVisibility.
                    Task.Factory.StartNew(() =>
                    {
                        ViewModels.VideoManager.DeviceOpManager.OpenLight(toolBarVm.VideoManagerViewModel.MainDeviceScene, true);
                    }).ContinueWith(task =>
                    {
                        ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.IsOpenLight = true;
                        if (toolBarVm.ToolBarParameter.Navigation == NavigationEnum.Book)
                        {
                            ViewModelLocator.GetInstance().VideoViewModel.VideoParameter.BookVerticalVisibility = Visibility.Collapsed;
                        }
                        ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.ToolBarParameter.IsOpenLightCrt = true;
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        #endregion

        #region ChangA3A4

        internal static void ChangA3A4(EventCommandParameter obj)
        {
            ChangA3A4();
        }

        private static void ChangA3A4()
        {
            ToolBarViewModel model = ViewModelLocator.GetInstance().ToolBarViewModel;
            // IsA3OrA4 flips on each call, and the other settings follow the old value. When it
            // was true, it becomes false, SetA3OrA4 receives true, and A4 is shown with A3 hidden;
            // false gives the reverse. The device call and both visibilities change together, so
            // the markers match the device.
            if (model.ToolBarParameter.IsA3OrA4)
            {
                model.ToolBarParameter.IsA3OrA4 = false;
                model.VideoManagerViewModel.SetA3OrA4(true);
                ViewModelLocator.GetInstance().VideoViewModel.A3Visible = Visibility.Collapsed;
                ViewModelLocator.GetInstance().VideoViewModel.A4Visible = Visibility.Visible;
            }
            else
            {
                model.ToolBarParameter.IsA3OrA4 = true;
                model.VideoManagerViewModel.SetA3OrA4(false);
                ViewModelLocator.GetInstance().VideoViewModel.A3Visible = Visibility.Visible;
                ViewModelLocator.GetInstance().VideoViewModel.A4Visible = Visibility.Collapsed;
            }
        }

        #endregion
    }
}
