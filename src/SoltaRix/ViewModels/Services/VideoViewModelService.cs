/*
 * Static handlers that keep the shared VideoViewModel in step with events from the toolbar, the
 * navigation bar, the video manager and image import. Each handler fetches view models through
 * ViewModelLocator and writes visibility flags, scale, rotation, status texts or cropping state
 * onto vm.VideoParameter, vm.ToolBarParameter and vm.NavigationParameter. VideoParameterChanged
 * swaps those three objects in when the left navigation changes, then replays cropping, finger and
 * image settings against them. Cropping changes flow through CroppingChanged, which sets the video
 * manager's cropping style and hands the two book fitting modes to BookManualCroping. Outside
 * Visitor mode, both of these then decide whether the selected navigation shows its A3/A4 image.
 * Resolution changes recompute the barcode font scale and the A3/A4 marker sizes from vm.Scale,
 * whose zoom step is unitSize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SoltaRix.Controls;
using SoltaRix.Enums;
using SoltaRix.Enums.NavigationBar;
using SoltaRix.Enums.VideoManager;
using SoltaRix.EventHandlers;
using SoltaRix.EventHandlers.IVideoManagerService;
using SoltaRix.EventHandlers.Navigation;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.TempFile;
using SoltaRix.EventHandlers.ToolBar;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.Helpers;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Models;
using SoltaRix.ViewModels.VideoManager;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using MToolkit.Controls.Transforms.CurstomEventArgs;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SoltaRix.ViewModels.Services
{
    public static class VideoViewModelService
    {
        /// <summary>
        /// 缩放比例发生变化
        /// </summary>
        /// <param name="parameter"></param>
        public static void ScaleRateChanged(EventCommandParameter parameter)
        {
            ScaleRateChangedEventArgs args = parameter.Parameter as ScaleRateChangedEventArgs;
            double scale = args.Scale;
            if (scale > 300)
                scale = 0;
        }

        /// <summary>
        /// Only collapses the teaching image; ShowBookTeachingVideo is the handler that makes the
        /// same flag visible again.
        /// </summary>
        public static void CloseBookTeachingImage(EventCommandParameter parameter)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            vm.VideoParameter.BookTeachingImageVisibility = Visibility.Collapsed;
        }

        public static void VideoSizeChanged(object sender, VideoSizeChangedEventArgs videoSizeChangedEventArgs)
        {          
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            // Each event moves Scale by one unitSize step of 0.1, so two enlarge events starting
            // from 1.0 give 1.2 and one shrink event after that gives 1.1.
            if (videoSizeChangedEventArgs.IsEnlarge)
            {
                vm.Scale = vm.Scale + unitSize;
            }
            else //缩小
            {
                vm.Scale = vm.Scale - unitSize;
            }
        }

        public static void VideoRotateChanged(object sender, VideoRotateChangedEventArgs videoRotateChangedEventArgs)
        {
            MainViewModel mainVm = ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel;
            // The sub camera is set up before the new rotation is stored, and only when a
            // navigation is selected and its VideoParameter flags that setup is still needed; a
            // null SelectedNavigation skips this step.
            if (mainVm.SelectedNavigation != null && mainVm.SelectedNavigation.VideoParameter.isNeedInitilizationSubCamara)
            {
                mainVm.SelectedNavigation.VideoParameter.InitilizationSubCamera(
                    ViewModelLocator.GetInstance().VideoViewModel.VideoManagerViewModel, 0);
            }
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            vm.Rotate = videoRotateChangedEventArgs.Rotate;
        }

        public static void TempFileProcessValueChanged(object sender, TempFileProcessValueChangedEventArg eventArg)
        {
            // The body is queued on the application dispatcher with BeginInvoke, so the view-model
            // properties change on the UI thread and the publisher does not wait for it.
            System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() => 
            {
                VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
                if (eventArg.ProcessValue > 0)
                {
                    // ProcessValue counts down once per positive event and wraps back to Total
                    // after reaching 1. With Total 3, the first event sets 3 (from null), the next
                    // ones give 2 and then 1, and the event after that sets 3 again.
                    if (!vm.ProcessValue.HasValue || vm.ProcessValue == 1)
                        vm.ProcessValue = eventArg.Total;
                    else
                        vm.ProcessValue--;
                    vm.ProcessVisibility = Visibility.Visible;
                }
                else
                {
                    // A zero or negative ProcessValue ends the countdown, hiding it and clearing
                    // the stored value.
                    HiddenTimingTimer(vm);
                }
            }));
        }

        public static void VideoCuerrentDeviceChanged(object sender, VideoCuerrentDeviceChangedEventArg eventArg)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            // A device switch stops any countdown on screen and then announces TimingState false
            // to subscribers of the auto-capture timing event.
            HiddenTimingTimer(vm);
            EventAggregator<VideoAutoCaptureTimingStateChangedEventArg>.Instance.Publish(
                vm, new VideoAutoCaptureTimingStateChangedEventArg { TimingState = false });
        }

        private static void HiddenTimingTimer(VideoViewModel videoVm)
        {
            // Clearing to null makes the next positive progress event restart the countdown from
            // Total, because TempFileProcessValueChanged checks HasValue.
            videoVm.ProcessValue = null;
            videoVm.ProcessVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Applies book cropping overlays. In Normal capture mode, only CurveFitting and
        /// StraightFitting are handled, and StraightFitting returns before the shared A3/A4 step.
        /// In any other capture mode, the choice depends only on the toolbar's manual-cropping
        /// switch.
        /// </summary>
        private static void BookManualCroping(CroppingEnum croppingEnum, VideoViewModel videoVm,BookCaptureModeEnum bookCaptureMode)
        {
            if (bookCaptureMode == BookCaptureModeEnum.Normal)
            {
                switch (croppingEnum)
                {
                    case CroppingEnum.CurveFitting:
                        // Curve fitting shows the book manual overlay and hides the magazine
                        // rectangle. It also clears the manual-crop check and sets the device
                        // cropping to None, so the overlay alone defines the crop.
                        videoVm.VideoParameter.BookManualVisibility = Visibility.Visible;
                        videoVm.VideoParameter.MagazineManualCropingVisibility = Visibility.Collapsed;
                        videoVm.ToolBarParameter.BookManualCropingChecked = false;
                        videoVm.VideoManagerViewModel.SetCroppingStyle(CroppingEnum.None);
                        break;
                    case CroppingEnum.StraightFitting:
                        videoVm.VideoParameter.BookManualVisibility = Visibility.Collapsed;
                        // With manual cropping checked, the magazine rectangle is shown and device
                        // cropping is off. Unchecked, the device crops as BookCover and the
                        // rectangle is hidden.
                        if (videoVm.ToolBarParameter.BookManualCropingChecked)
                        {   
                            videoVm.VideoParameter.ShowMagazineCroppingRect(videoVm.VideoManagerViewModel);
                            videoVm.VideoManagerViewModel.SetCroppingStyle(CroppingEnum.None);
                            // Visitor navigation keeps its A3/A4 image state untouched in the
                            // checked case.
                            if (ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.Navigation != NavigationEnum.Visitor)
                            {
                                ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.
                                    VideoParameter.A3A4ImageVisible = Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            videoVm.VideoManagerViewModel.SetCroppingStyle(CroppingEnum.BookCover);
                            videoVm.VideoParameter.HiddenMagazineCroppingRect();
                            // In the unchecked case, A3/A4 visibility is set here without the
                            // Visitor test, because the return below skips the shared block at the
                            // end.
                            ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.
                                VideoParameter.A3A4ImageVisible = ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.IsDoubleCamera && (App.SoftwareModel.IsShowA3InTab == 0) ? Visibility.Visible : Visibility.Collapsed;
                        }
                        // The return keeps the trailing A3/A4 block from overwriting what this
                        // case just set.
                        return;
                }
            }
            else
            {
                // Non-Normal capture modes ignore croppingEnum. Manual cropping shows the free
                // quadrilateral seeded from the preview's detected corners, and otherwise overlays
                // are hidden and the device crops automatically.
                if (videoVm.ToolBarParameter.IsManualCropping)
                {
                    videoVm.VideoParameter.ShowManualFree();
                    SetManualCroppingPostion(videoVm, videoVm.VideoParameter);
                    videoVm.VideoManagerViewModel.SetCroppingStyle(CroppingEnum.None);
                }
                else
                {
                    videoVm.VideoParameter.HiddenAll();
                    videoVm.VideoManagerViewModel.SetCroppingStyle(CroppingEnum.Automatic);
                }
            }
            //Visitor模式对裁切模式进行判断
            if (ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.Navigation != NavigationEnum.Visitor)
            {
                // The A3/A4 image is hidden for SelfDefined and CurveFitting. For any other mode,
                // it is visible only on a double-camera scene when IsShowA3InTab equals 0.
                if (croppingEnum == CroppingEnum.SelfDefined || croppingEnum == CroppingEnum.CurveFitting)
                {
                    ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.
                    VideoParameter.A3A4ImageVisible = Visibility.Collapsed;
                }
                else
                    ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.
                        VideoParameter.A3A4ImageVisible = ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.IsDoubleCamera && (App.SoftwareModel.IsShowA3InTab == 0) ? Visibility.Visible : Visibility.Collapsed;
             }
        }

        public static void IDCardSupportChanged(RegionEnum regionEnum)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            // Only the China region hides the "ID card not supported" notice; every other region
            // shows it.
            if (regionEnum == RegionEnum.China)
            {
                vm.VideoParameter.NonSupportIDCardVisibility = Visibility.Collapsed;
            }
            else
            {
                vm.VideoParameter.NonSupportIDCardVisibility = Visibility.Visible;
            }
        }
        internal static void DeviceScaleValueChanged(EventCommandParameter obj)
        {
            MToolkit.Controls.Transforms.Models.CustomEventArgs.SoftScaleValueEventArgs result = obj.EventArgs as MToolkit.Controls.Transforms.Models.CustomEventArgs.SoftScaleValueEventArgs;

            // A positive ScaleValue maps to DeviceScaleZoomOut, and zero or a negative value maps
            // to DeviceScaleZoomIn.
            if (result.ScaleValue > 0.0)
            {
                ViewModelLocator.GetInstance().VideoManagerViewModel.DeviceScaleZoomOut();
            }
            else
            {
                ViewModelLocator.GetInstance().VideoManagerViewModel.DeviceScaleZoomIn();
            }
        }

        public static void ManualFreeCroppingChangedEventArg(object sender,ManualCropingChangedEventArgs eventArg)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            // The null check lets the event arrive before the video view model exists without
            // throwing.
            if (vm == null)
                return;
            CroppingChanged(eventArg.Cropping, vm);
        }

        /// <summary>
        /// 去除手指
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArg"></param>
        public static void RemoveFingerChanged(object sender, RemoveFingerChangedEventArg eventArg)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            if (vm == null)
                return;
            ShowFinger(eventArg.IsRemoveFinger, vm);
        }

        public static void ViewModeChanged(object sender, VideoViewModeChangedEventArgs viewModeChangedEventArgs)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            vm.ViewMode = viewModeChangedEventArgs.ViewMode;
        }

        public static void DetectTypeModelChanged(object obj, DetectTypeModelChangedEventArgs args)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            // Book navigation routes through BookManualCroping with the book capture mode. Other
            // navigations first seed the manual corners from the preview when manual cropping is
            // on, so that CroppingChanged then shows the quadrilateral at detected positions.
            if (vm.ToolBarParameter.Navigation == NavigationEnum.Book)
            {
                BookManualCroping(vm.NavigationParameter.Cropping.CroppingMode, vm,vm.NavigationParameter.BookCaptureMode);
            }
            else
            {
                if (vm.ToolBarParameter.IsManualCropping)
                {
                    SetManualCroppingPostion(vm, vm.VideoParameter);
                }
                CroppingChanged(vm.NavigationParameter.Cropping.CroppingMode, vm);
            }

            //Visitor模式对裁切模式进行判断
            if (ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.Navigation != NavigationEnum.Visitor)
            {
                // Here the A3/A4 rule depends on the detection type rather than the cropping mode:
                // NormalDetect and BookDetect hide the image, and other types use the
                // double-camera test.
                if (args.DetectTypeModel == DetectTypeModel.NormalDetect || args.DetectTypeModel == DetectTypeModel.BookDetect)
                {
                    ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.VideoParameter.A3A4ImageVisible = Visibility.Collapsed;
                }
                else
                {
                    ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.VideoParameter.A3A4ImageVisible = ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.IsDoubleCamera && (App.SoftwareModel.IsShowA3InTab == 0) ? Visibility.Visible : Visibility.Collapsed;
                   }
             }
             // Asks WPF to re-evaluate CanExecute on commands, since the cropping and detection
             // state that buttons depend on has just changed.
             CommandManager.InvalidateRequerySuggested();
        }

        internal static void VideoBeforeOption(object arg1, VideoBeforeOptionEventArgs arg2)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            Dictionary<string, string> package = LanguageHelper.CurrentModel.Package;
            // Each status sets the loading text, the device status, and whether the device-busy
            // retry button and the switch button are visible. Only DeviceBusy shows the retry
            // button, and only OnlySubDevice shows the switch button.
            switch (arg2.Status)
            {
                case VideoManagerStatus.NoDevice:
                    // The Dictionary indexer throws KeyNotFoundException if the current language
                    // package lacks the key.
                    vm.LoadText = package["LOADTEXT"];
                    vm.LoadDetailsText = "";
                    vm.DeviceStatus = VideoManagerStatus.NoDevice;
                    vm.IsShowSwitchBtn = Visibility.Collapsed;
                    vm.DeviceBusBtnVisible = Visibility.Collapsed;
                    break;
                case VideoManagerStatus.ChangingResolution:
                    // ChangingResolution keeps whatever LoadText was already showing.
                    vm.LoadDetailsText = "";
                    vm.DeviceStatus = VideoManagerStatus.ChangingResolution;
                    vm.IsShowSwitchBtn = Visibility.Collapsed;
                    vm.DeviceBusBtnVisible = Visibility.Collapsed;
                    break;
                case VideoManagerStatus.DeviceBusy:
                    vm.LoadText = package["DeviceBusyText"];
                    vm.LoadDetailsText = "";
                    vm.DeviceBusBtnVisible = Visibility.Visible;
                    vm.DeviceStatus = VideoManagerStatus.DeviceBusy;
                    vm.IsShowSwitchBtn = Visibility.Collapsed;
                    break;
                case VideoManagerStatus.OnlySubDevice:
                    vm.LoadText = package["OnlySubDeviceText"];
                    vm.LoadDetailsText = "";
                    vm.DeviceBusBtnVisible = Visibility.Collapsed;
                    vm.IsShowSwitchBtn = Visibility.Visible;
                    vm.DeviceStatus = VideoManagerStatus.OnlySubDevice;
                    break;
                default:
                    // Any status not listed above is treated as Normal.
                    vm.LoadText = package["LOADTEXT"];
                    vm.LoadDetailsText = "";
                    vm.DeviceStatus = VideoManagerStatus.Normal;
                    vm.IsShowSwitchBtn = Visibility.Collapsed;
                    vm.DeviceBusBtnVisible = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// 去除手指
        /// </summary>
        /// <param name="isRemoveFinger"></param>
        /// <param name="videoVm"></param>
        public static void ShowFinger(bool isRemoveFinger, VideoViewModel videoVm)
        {
            if (isRemoveFinger == true)
            {
                videoVm.VideoParameter.RemoveFingerVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                videoVm.VideoParameter.RemoveFingerVisibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>  
        /// 裁切方式改变
        /// </summary>
        /// <param name="cropping"></param>
        /// <param name="videoVm"></param>
        public static void CroppingChanged(CroppingEnum cropping, VideoViewModel videoVm)
        {
            VideoParameterModel videoParameter = videoVm.VideoParameter;
            // The style is set from the incoming mode first; the automatic branch below may
            // replace it with None when manual cropping is active.
            videoVm.VideoManagerViewModel.SetCroppingStyle(cropping);  //设置裁切方式
            switch (cropping)
            {
                case CroppingEnum.SelfDefined:
                    videoParameter.ShowManual();
                    break;
                case CroppingEnum.Automatic:
                case CroppingEnum.AutomaticDesktop:
                case CroppingEnum.AutomaticMultiDesktop:
                    // Returning here also skips the A3/A4 visibility step at the end.
                    if (videoVm.ToolBarParameter == null)
                        return;
                    // When the toolbar's manual cropping is on, an automatic mode shows the free
                    // quadrilateral and stops device cropping. Otherwise the overlays are hidden
                    // and the device crops with the chosen automatic style.
                    if (videoVm.ToolBarParameter.IsManualCropping)
                    {
                        videoParameter.ShowManualFree();
                        videoVm.VideoManagerViewModel.SetCroppingStyle(CroppingEnum.None);
                    }
                    else
                    {
                        videoParameter.HiddenAll();
                        videoVm.VideoManagerViewModel.SetCroppingStyle(cropping);
                    }
                    break;
                case CroppingEnum.CurveFitting:
                case CroppingEnum.StraightFitting:
                    // Book fitting modes are delegated. That method may set A3/A4 visibility
                    // itself, and the block below then sets it again, so the last assignment wins.
                    BookManualCroping(cropping, videoVm, videoVm.NavigationParameter.BookCaptureMode);
                    break;
                default:
                    videoParameter.HiddenAll();
                    break;
            }
            //Visitor模式对裁切模式进行判断
            if (ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.Navigation != NavigationEnum.Visitor)
            {
                // Same A3/A4 rule as in BookManualCroping, applied to every mode that reaches this
                // point outside Visitor navigation.
                if (cropping == CroppingEnum.SelfDefined || cropping == CroppingEnum.CurveFitting)
                {
					ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.
					VideoParameter.A3A4ImageVisible = Visibility.Collapsed;
                }
                else
                {
					ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.
					    VideoParameter.A3A4ImageVisible = ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.IsDoubleCamera && (App.SoftwareModel.IsShowA3InTab == 0) ? Visibility.Visible : Visibility.Collapsed;
				}
            }
        }

        internal static void SelectWordTypeChanged(object sender, SelectWordTypeChangedEventArg e)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            vm.VideoParameter.SelectWordType = e.SelectWordType;
        }

        internal static void AddMosaicChanged(object arg1, AddMosaicChangedEventArgs arg2)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            // This local is named Visibility and shadows the WPF type, which is why the enum
            // values are written fully qualified.
            var Visibility = arg2.IsAdd ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            // The event's ControlGUID picks one of five mosaic slots, and only the first matching
            // slot is changed. If no slot matches, only the mosaic check and the command requery
            // below run.
            if (vm.VideoParameter.MosaicModel1.GUID == arg2.ControlGUID)
            {
                // The slot is replaced with a fresh model carrying the same GUID, so earlier
                // mosaic settings are dropped. Rectangle sizes are re-initialised before the
                // visibility is applied.
                vm.VideoParameter.MosaicModel1 = new Models.MosaicModel() { GUID = arg2.ControlGUID };
                vm.VideoParameter.InitilizeMosaicRectSize();
                vm.VideoParameter.MosaicModel1.MosaicVisibility = Visibility;
            }
            else if (vm.VideoParameter.MosaicModel2.GUID == arg2.ControlGUID)
            {
                vm.VideoParameter.MosaicModel2 = new Models.MosaicModel() { GUID = arg2.ControlGUID };
                vm.VideoParameter.InitilizeMosaicRectSize();
                vm.VideoParameter.MosaicModel2.MosaicVisibility = Visibility;
            }
            else if (vm.VideoParameter.MosaicModel3.GUID == arg2.ControlGUID)
            {
                vm.VideoParameter.MosaicModel3 = new Models.MosaicModel() { GUID = arg2.ControlGUID };
                vm.VideoParameter.InitilizeMosaicRectSize();
                vm.VideoParameter.MosaicModel3.MosaicVisibility = Visibility;
            }
            else if (vm.VideoParameter.MosaicModel4.GUID == arg2.ControlGUID)
            {
                vm.VideoParameter.MosaicModel4 = new Models.MosaicModel() { GUID = arg2.ControlGUID };
                vm.VideoParameter.InitilizeMosaicRectSize();
                vm.VideoParameter.MosaicModel4.MosaicVisibility = Visibility;
            }
            else if (vm.VideoParameter.MosaicModel5.GUID == arg2.ControlGUID)
            {
                vm.VideoParameter.MosaicModel5 = new Models.MosaicModel() { GUID = arg2.ControlGUID };
                vm.VideoParameter.InitilizeMosaicRectSize();
                vm.VideoParameter.MosaicModel5.MosaicVisibility = Visibility;
            }

            // After the slot update, the toolbar's mosaic state is rechecked and command
            // availability is refreshed.
            ToolBar.ToolBarViewModelService.CheckMosaic();
            CommandManager.InvalidateRequerySuggested();

        }

        /// <summary>
        /// 工具栏打开/关闭副摄像头:视频区显示/隐藏副摄像头画面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void SubCameraChanged(object sender, SubCameraChangedEventArgs e)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            if (e.Visibility == Visibility.Visible)
            {
                // Showing the sub camera passes the toolbar's current angle; hiding only collapses
                // the view and leaves the sub device alone.
                vm.VideoParameter.ShowSubCamera(vm.VideoManagerViewModel, ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.Angle);
            }
            else
            {
                vm.VideoParameter.SubCameraVisibility = Visibility.Collapsed;
            }
        }

        public static void Loaded(EventCommandParameter obj)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            LoadingControl loadingControl = obj.Sender as LoadingControl;
            // Hidden rather than Collapsed keeps the loading control's layout space while the live
            // video is showing.
            if (vm.VideoManagerViewModel.MainDeviceScene.IsVideoShow)
            {
                loadingControl.Visibility = Visibility.Hidden;
            }
            else
            {
                loadingControl.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Zoom step shared by VideoSizeChanged and SetA3A4ImageSize; the latter divides Scale by
        /// it to count steps.
        /// </summary>
        private static Double unitSize = 0.1;

        private static ImageSource CreateImageSoure(string fileName)
        {
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            // OnLoad makes EndInit decode the whole image, so the stream can be disposed right
            // after it.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            // The file is read fully into memory first, so the bitmap does not keep a handle on
            // the file.
            using (Stream stream = new MemoryStream(File.ReadAllBytes(fileName)))
            {
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                // Freezing makes the bitmap read-only and usable from threads other than the one
                // that created it.
                bitmap.Freeze();
            }
            return bitmap;
        }

        internal static void TragImportImage()
        {
            // The mouse-down flag is checked and cleared so one press triggers at most one import,
            // filtering out repeated events.
            if (!ViewModelLocator.GetInstance().CommonMainViewModel.IsMouseDown) return; //增加 判断是否鼠标按着，解决Import的多余双击事件
            ViewModelLocator.GetInstance().CommonMainViewModel.IsMouseDown = false;
            FolderViewModel vm = ViewModelLocator.GetInstance().FolderViewModel;
            var fileItme = vm.FileCollection.FirstOrDefault(o => o.IsSelected);
            // If any selected item is not an image, a warning is shown and nothing is imported.
            if (vm.FileCollection.Any(o => o.IsSelected && !(o.IsImage)))
            {
                ShowDialogHelper.ShowAutoCloseWindow("", LanguageHelper.CurrentPackage["CLEARWARINGKEY"], "只允许拖拽图片!");
            }
            else
            {

                // Only the first selected file is imported; an empty path or a missing file ends
                // the call silently.
                string fileName = fileItme.Path;

                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                {
                    return;
                }
                ImportFile(fileName);
            }
        }

        internal static void ImportFile(string fileName)
        {
            try
            {
                VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
                // The image source is built first, so a load failure jumps to the catch before any
                // view state is changed.
                vm.VideoParameter.ImagePathSource = CreateImageSoure(fileName);
                System.Drawing.Size size = FileHelper.GetImageSize(fileName);
                // A new image starts unzoomed and unrotated, with OriginalWidth and OriginalHeight
                // taken from the file's pixel size.
                vm.Scale = 0;
                vm.Rotate = 0;
                vm.OriginalWidth = size.Width;
                vm.OriginalHeight = size.Height;
                vm.VideoParameter.ImagePath = fileName;
                vm.VideoParameter.IsAddImageTipVisible = false;
                vm.VideoParameter.IsMainHiTestVisible = true;
            }
            catch (Exception ex)
            {
                // Failures are logged with the stack trace and reported with the same "only
                // images" warning used for dragging.
                LogHelper.LogError($"import image by tranlator error;" + ex.StackTrace);
                ShowDialogHelper.ShowAutoCloseWindow("", LanguageHelper.CurrentPackage["CLEARWARINGKEY"], "只允许拖拽图片!");
            }
        }

        internal static void AddImage(VideoViewModel vm)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            // Several files may be picked, but only the first is passed to ImportFile.
            openFile.Multiselect = true;
            openFile.Filter = "jpg files (*.jpg)|*.jpg|jpeg files (*.jpeg)|*.jpeg";

            if (openFile.ShowDialog() == DialogResult.OK)
            {
                if (openFile.FileNames != null && openFile.FileNames.Count() > 0)
                {
                    string fileName = openFile.FileNames.FirstOrDefault();
                    ImportFile(fileName);
                }
            }
        }

        public static void ReTry(VideoViewModel vm)
        {
            Dictionary<string, string> package = LanguageHelper.CurrentModel.Package;
            // Before retrying, the loading text is reset and the busy button is hidden, so the
            // user sees a loading state.
            vm.LoadText = package["LOADTEXT"];
            vm.LoadDetailsText = "";
            vm.DeviceBusBtnVisible = Visibility.Collapsed;

            VideoManagerViewModel videoManageVm = ViewModelLocator.GetInstance().VideoManagerViewModel;

            // The device is reopened on a background task. The two-second sleep gives it time
            // before the continuation reads the error code.
            Task.Factory.StartNew(() => {
                videoManageVm.ReOpenCurrentDevice();
                System.Threading.Thread.Sleep(2000);
            }).ContinueWith((res) => {
                // The continuation runs whether or not the task faulted. Any code other than
                // ERR_NONE republishes a DeviceBusy VideoBeforeOptionEventArgs, the type
                // VideoBeforeOption maps to the busy text and retry button.
                if (videoManageVm.MainDeviceScene.ErrorCode != SoltaRix.Models.VideoManager.CmCaptureErrorCodeEnum.ERR_NONE)
                {
                    SoltaRix.EventHandlers.VideoManager.VideoBeforeOptionEventArgs args = new SoltaRix.EventHandlers.VideoManager.VideoBeforeOptionEventArgs { Status = VideoManagerStatus.DeviceBusy };
                    EventAggregator<VideoBeforeOptionEventArgs>.Instance.Publish(null, args);
                }
            });
        }

        public static void VideoRecordStatusChanged(object sender, VideoRecordStatusChangedEventArg arg)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            // While recording, the sub camera control is disabled; it is re-enabled when recording
            // ends.
            if (arg.IsBegin)
            {
                vm.VideoParameter.SubCameraIsEnabled = false;
            }
            else
            {
                vm.VideoParameter.SubCameraIsEnabled = true;
            }
        }

        private static void SetManualCroppingPostion(VideoViewModel videoVm, VideoParameterModel videoParameter)
        {
            // Only the first detected region from the preview is used. With no region, the manual
            // corners keep their previous values.
            List<MRectR> cropResults = videoVm.VideoManagerViewModel.GetCroppingPosFromPreview();
            if (cropResults.Count > 0)
            {
                MRectR result = cropResults[0];

                List<System.Windows.Point> points = new List<System.Windows.Point>();
                string json = string.Empty;
                foreach (var point in result.Points)
                {
                    // In A5 conversion, each point is shifted by a quarter of the preview size.
                    // For a 2000x1500 preview, (700,600) becomes (200,225).
                    if (videoVm.VideoManagerViewModel.MainDeviceScene.IsNeedConvertToA5 && points != null)
                    {
                        points.Add(new System.Windows.Point(point.X - (videoVm.VideoManagerViewModel.MainDeviceScene.CurrentPreviewResolution.Width / 4), point.Y - (videoVm.VideoManagerViewModel.MainDeviceScene.CurrentPreviewResolution.Height / 4)));
                    }
                    else
                        points.Add(new System.Windows.Point(point.X, point.Y));
                }
                // The two smallest-X points form the left edge and the two largest-X points form
                // the right edge; leftPoints[1] needs at least two points.
                List<System.Windows.Point> leftPoints = points.OrderBy(p => p.X).Take(2).ToList();
                List<System.Windows.Point> rightPoints = points.OrderByDescending(p => p.X).Take(2).ToList();

                System.Windows.Point lp1 = leftPoints[0];
                // Top and bottom are told apart by distance from (0,0). For left points (100,50)
                // at about 111.8 and (120,400) at about 417.6, (100,50) becomes left-top and
                // (120,400) left-bottom.
                double distance1 = Math.Sqrt(Math.Pow(lp1.X, 2) + Math.Pow(lp1.Y, 2));

                System.Windows.Point lp2 = leftPoints[1];
                double distance2 = Math.Sqrt(Math.Pow(lp2.X, 2) + Math.Pow(lp2.Y, 2));

                if (distance1 < distance2)
                {
                    videoParameter.ManualFreeLeftTopPointX = PointHelper.NotBelowZero(lp1.X);
                    videoParameter.ManualFreeLeftTopPointY = PointHelper.NotBelowZero(lp1.Y);
                    videoParameter.ManualFreeLeftBottomPointX = PointHelper.NotBelowZero(lp2.X);
                    videoParameter.ManualFreeLeftBottomPointY = PointHelper.NotBelowZero(lp2.Y);
                }
                else
                {
                    videoParameter.ManualFreeLeftBottomPointX = PointHelper.NotBelowZero(lp1.X);
                    videoParameter.ManualFreeLeftBottomPointY = PointHelper.NotBelowZero(lp1.Y);
                    videoParameter.ManualFreeLeftTopPointX = PointHelper.NotBelowZero(lp2.X);
                    videoParameter.ManualFreeLeftTopPointY = PointHelper.NotBelowZero(lp2.Y);
                }


                System.Windows.Point rp1 = rightPoints[0];
                double rDistance1 = Math.Sqrt(Math.Pow(rp1.X, 2) + Math.Pow(rp1.Y, 2));

                System.Windows.Point rp2 = rightPoints[1];
                double rDistance2 = Math.Sqrt(Math.Pow(rp2.X, 2) + Math.Pow(rp2.Y, 2));

                // The nearer right point becomes right-top. For (900,60) at about 902.0 and
                // (880,420) at about 975.1, (900,60) is top and (880,420) is bottom.
                if (rDistance1 < rDistance2)
                {
                    videoParameter.ManualFreeRightBottomPointX = PointHelper.NotBelowZero(rp2.X);
                    videoParameter.ManualFreeRightBottomPointY = PointHelper.NotBelowZero(rp2.Y);
                    videoParameter.ManualFreeRightTopPointX = PointHelper.NotBelowZero(rp1.X);
                    videoParameter.ManualFreeRightTopPointY = PointHelper.NotBelowZero(rp1.Y);
                }
                else
                {
                    videoParameter.ManualFreeRightBottomPointX = PointHelper.NotBelowZero(rp1.X);
                    videoParameter.ManualFreeRightBottomPointY = PointHelper.NotBelowZero(rp1.Y);
                    videoParameter.ManualFreeRightTopPointX = PointHelper.NotBelowZero(rp2.X);
                    videoParameter.ManualFreeRightTopPointY = PointHelper.NotBelowZero(rp2.Y);
                }
            }

        }

        public static void ShowBookTeachingVideo(object sender, ShowBookTeachingVideoEventArg arg)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            vm.VideoParameter.BookTeachingImageVisibility = Visibility.Visible;
        }

        /// <summary>
        /// 视频预览尺寸切换时改变视频显示尺寸
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArg"></param>
        public static void VideoResolutionChanged(object sender, VideoResolutionChangedEventArg eventArg)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            // The preview size becomes the original size that later zoom and marker calculations
            // work from.
            vm.OriginalHeight = eventArg.PreHeight;
            vm.OriginalWidth = eventArg.PreWidth;
            // The toolbar angle is normalised through the IRotateAngle service resolved from
            // IocContainer, and Rotate is updated only when it differs.
            if (vm.ToolBarParameter != null)
                vm.ToolBarParameter.Angle = IocContainer.Resolve<SoltaRix.Services.VideoView.IRotateAngle>().GetRotateAngleForA4(vm.ToolBarParameter.Angle);
            if (vm.ToolBarParameter != null && vm.Rotate != vm.ToolBarParameter.Angle)
                vm.Rotate = vm.ToolBarParameter.Angle;
            if (vm.NavigationParameter != null)
            {
                // Cropping is reapplied so overlays match the new preview size; a null
                // NavigationParameter skips it.
                CroppingChanged(vm.NavigationParameter.Cropping.CroppingMode, vm);
            }

            // Both helpers read vm.Scale, and the A3/A4 helper also uses the new preview
            // dimensions.
            SetBarcodeFontScale(vm);
            SetA3A4ImageSize(vm, eventArg.PreWidth, eventArg.PreHeight);
        }


        /// <summary>
        /// 规则切换分辨率时A3A4大小
        /// </summary>
        /// <param name="videoVm"></param>
        /// <param name="curResolutionWidth"></param>
        /// <param name="curResolutionHeight"></param>
        private static void SetA3A4ImageSize(VideoViewModel videoVm, double curResolutionWidth, double curResolutionHeight)
        {
            // Scale is turned into a count of 0.1 steps, so a Scale of 0.5 gives 5.
            double scale = videoVm.Scale / unitSize;
            // v is the pixel-area ratio to 1728x1296 (2,239,488 pixels). A 1920x1080 preview gives
            // about 0.926, and 3840x2160 gives about 3.70.
            double v = (curResolutionWidth * curResolutionHeight) / (1728 * 1296);//求当前预览分辨率与1728*1296的倍数

            // Outside the 0.5 to 2 range, the size is 100/(v*scale): 3840x2160 at Scale 0.5 gives
            // 100/(3.70*5), about 5.4. Inside the range, it is 260*v: 1920x1080 gives about 240.7.
            // All four width and height values are always equal.
            if (v < 0.5 || v > 2)
            {
                videoVm.A3ImageWidth = 100 / (v * scale);
                videoVm.A3ImageHeight = 100 / (v * scale);
                videoVm.A4ImageWidth = 100 / (v * scale);
                videoVm.A4ImageHeight = 100 / (v * scale);
            }
            else
            {
                videoVm.A3ImageWidth = 260 * v;
                videoVm.A3ImageHeight = 260 * v;
                videoVm.A4ImageWidth = 260 * v;
                videoVm.A4ImageHeight = 260 * v;
            }
        }

        /// <summary>
        ///规则切换分辨率时去除条形码失败提示字体大小
        /// </summary>
        /// <param name="videoVm"></param>
        private static void SetBarcodeFontScale(VideoViewModel videoVm)
        {
            // Checks run in order, and the first match wins: Scale 0.6 gives 2, 1.4 gives 0.8, 2.2
            // gives 0.2, and exactly 1.3 falls through to 1.
            if (videoVm.Scale < 0.5)
            {
                videoVm.BarcodeFontScale = 3;
            }
            else if (videoVm.Scale < 0.7)
            {
                videoVm.BarcodeFontScale = 2;
            }
            else if (videoVm.Scale > 2.5)
            {
                videoVm.BarcodeFontScale = 0.1;
            }
            else if (videoVm.Scale > 2)
            {
                videoVm.BarcodeFontScale = 0.2;
            }
            else if (videoVm.Scale > 1.5)
            {
                videoVm.BarcodeFontScale = 0.5;
            }
            else if (videoVm.Scale > 1.3)
            {
                videoVm.BarcodeFontScale = 0.8;
            }
            else
            {
                videoVm.BarcodeFontScale = 1;
            }
        }

        /// <summary>
        /// 视频对焦状态发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArg"></param>
        public static void VideoFocusStateChanged(object sender, VideoFocusStateChangedEventArg eventArg)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            // While focusing, the focus indicator and surface container are shown, and
            // MainViewModelService.IsCanCapture blocks capture until focus ends.
            if (eventArg.State == FocusStateEnum.Focusing)
            {
                vm.SurfaceContainerVisibility = Visibility.Visible;
                vm.FocusVisibility = Visibility.Visible;
                MainViewModelService.IsCanCapture = false;
            }
            else
            {
                // The surface container is collapsed again only in translation mode (IsFigTrans),
                // matching the Translator branch of VideoParameterChanged.
                if (vm.VideoParameter.IsFigTrans)
                {
                    vm.SurfaceContainerVisibility = Visibility.Collapsed;
                }
                vm.FocusVisibility = Visibility.Collapsed;
                MainViewModelService.IsCanCapture = true;
            }
          // The requery is dispatched with Invoke, so it runs on the UI thread and the caller
          // waits for it.
          System.Windows.Application.Current.Dispatcher.Invoke(()=> 
          { 
              CommandManager.InvalidateRequerySuggested();
          });

        }

        /// <summary>
        /// 白纸模式发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArg"></param>
        public static void ImageSettingChanged(object sender, ImageSettingChangedEventArg eventArg)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            if (vm == null)
                return;
            ImageSettingChanged(eventArg.ImageSetting, vm);
        }

        /// <summary>
        /// 白纸模式发生变化
        /// </summary>
        /// <param name="imageSetting"></param>
        /// <param name="videoVm"></param>
        private static void ImageSettingChanged(ImageSettingEnum imageSetting, VideoViewModel videoVm)
        {
            // Mosaic overlays are hidden on every image-setting change and shown again only when
            // the new setting is Mosaic, together with the toolbar's add-mosaic button.
            videoVm.VideoParameter.MosaicVisibility = Visibility.Collapsed; //打码不常驻
            ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.AddMosaicVisibility = Visibility.Collapsed;
            if (imageSetting == ImageSettingEnum.Mosaic)
            {
                videoVm.VideoParameter.ShowMosaio();
                ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.AddMosaicVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 左侧导航栏模式发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void VideoParameterChanged(object sender, NavigationSelectionChangedEventArgs e)
        {
            try
            {
                VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
                if (vm == null)
                    return;

                SetCureentNavigation(vm, e.Navigation);
                // Visitor navigation flags the sub camera as cancelled.
                vm.IsCancelSubCamera = e.Navigation == NavigationEnum.Visitor ? true : false;
                e.ToolBarParameter.SubCameraVisibility = ViewModelLocator.GetInstance().ISubCamaraEnable.GetSubCamaraVisibility(e.Navigation);
                // The current sub camera visibility is copied onto the incoming VideoParameter
                // before the swap, so an open sub view survives the navigation change.
                e.VideoParameter.SubCameraVisibility = vm.VideoParameter.SubCameraVisibility;
                // The navigation's own parameter objects replace the view model's. Everything
                // after this point, including CroppingChanged, reads the new objects.
                vm.VideoParameter = e.VideoParameter;
                vm.ToolBarParameter = e.ToolBarParameter;
                vm.NavigationParameter = e.NavigationParameter;
                CroppingChanged(e.NavigationParameter.Cropping.CroppingMode, vm);
                ShowFinger(e.NavigationParameter.RemoveFinger, vm);
                ImageSettingChanged(e.NavigationParameter.ImageSetting.ImageSettingMode, vm);
                // For HotKey navigation, video mode follows the hotkey's selected navigation;
                // otherwise it follows the navigation itself. The flag is set before
                // ChangedResolution is called.
                if (e.Navigation == NavigationEnum.HotKey)
                {
                    vm.VideoManagerViewModel.MainDeviceScene.IsVideoModel = e.SelectedHotkeyNavigation == NavigationEnum.Video ? true : false;
                }
                else
                {
                    vm.VideoManagerViewModel.MainDeviceScene.IsVideoModel = e.Navigation == NavigationEnum.Video;
                }
                vm.VideoManagerViewModel.ChangedResolution();

                // Rotation is reset to the toolbar angle only when live video is showing.
                if (vm.VideoManagerViewModel.MainDeviceScene.IsVideoShow)
                    vm.Rotate = e.ToolBarParameter.Angle;  //重置旋转

                //是否打开横平竖直功能
                if (e.Navigation == NavigationEnum.Book)
                {
                    // Book navigation collapses the vertical guide only when IsOpenLightCrt is on.
                    // Every other navigation always collapses it.
                    if (e.ToolBarParameter.IsOpenLightCrt)
                    {
                        vm.VideoParameter.BookVerticalVisibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    vm.VideoParameter.BookVerticalVisibility = Visibility.Collapsed;
                }

                //翻译模式处理
                if (e.Navigation == NavigationEnum.Translator)
                {
                    // Translator enables figure translation and canvas editing and hides the
                    // surface container. Other navigations reset these flags and the image-import
                    // tips.
                    vm.VideoParameter.IsFigTrans = true;
                    vm.VideoParameter.IsCanvasEdit = true;
                    vm.SurfaceContainerVisibility = Visibility.Collapsed;
                }
                else
                {
                    vm.VideoParameter.IsFigTrans = false;
                    vm.VideoParameter.IsCanvasEdit = false;
                    vm.SurfaceContainerVisibility = Visibility.Visible;
                    vm.VideoParameter.IsImageModel = false;
                    vm.VideoParameter.IsAddImageTipVisible = false;
                    vm.VideoParameter.IsMainHiTestVisible = true;
                }
                // Done last, after the new ToolBarParameter is in place; the sub camera is closed
                // if the selected navigation has it switched off.
                CloseSubCamera(vm);
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so a partial switch can leave some of the
                // steps above unapplied.
                LogHelper.LogError(ex);
            }

        }

        private static void SetCureentNavigation(VideoViewModel vm, NavigationEnum navigation)
        {
            // Only Visualizer changes vm.CureentNavigation; every other value leaves it as it was.
            switch (navigation)
            {
                case NavigationEnum.Barcode:
                    break;
                case NavigationEnum.Book:
                    break;
                case NavigationEnum.Document:
                    break;
                case NavigationEnum.Email:
                    break;
                case NavigationEnum.HotKey:
                    break;
                case NavigationEnum.IDCard:
                    break;
                case NavigationEnum.IDDocument:
                    break;
                case NavigationEnum.OCR:
                    break;
                case NavigationEnum.Photo:
                    break;
                case NavigationEnum.Photocopy:
                    break;
                case NavigationEnum.Video:
                    break;
                case NavigationEnum.Visualizer:
                    vm.CureentNavigation = ViewModelLocator.GetInstance().VisualizerNavigationViewModel;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 关闭副摄像头
        /// </summary>
        private static void CloseSubCamera(VideoViewModel videoVm)
        {
            // The check reads the selected navigation's toolbar, not the videoVm passed in.
            if (!ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.ToolBarParameter.IsOpenSubCamera)
            {
                videoVm.VideoManagerViewModel.SubDevice.CloseSubCamera(true);
            }
        }

        public static void ScanChanged(object sender, ScanChangedEventArg arg)
        {
            VideoViewModel vm = ViewModelLocator.GetInstance().VideoViewModel;
            // Double horizontal, double vertical and ID card scans close a sub camera that is
            // showing and collapse its view.
            if ((arg.Scan == ScanEnum.DoubleHorzontal || arg.Scan == ScanEnum.DoubleVertical) || arg.Scan == ScanEnum.ScanIdCard)
            {
                //双拍或身份证扫描时关闭副摄像头
                if (vm.VideoManagerViewModel.SubDevice.IsVideoShow)
                {
                    vm.VideoManagerViewModel.SubDevice.CloseSubCamera(true);
                    vm.VideoParameter.SubCameraVisibility = Visibility.Collapsed;
                }
            }
        }
    }
}
