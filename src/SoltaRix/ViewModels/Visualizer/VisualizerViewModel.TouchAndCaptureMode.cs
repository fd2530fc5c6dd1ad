/*
 * Runs the camera-item side of the visualizer: backlight get/set/reset through the camera SDK,
 * touch gestures turned into soft pan and zoom, switching between capture modes, and area or
 * canvas captures. A capture-type event goes to SetCaptureType. That method picks the resolution
 * list with SwitchResolutions, lays out the UI with SwitchToNormalCapture or SwitchToStopMotion,
 * and then sets soft PTZ, hand detection, desktop detection and the manual cropping box for that
 * mode. Touch handlers share the manipulationEnum field across one gesture, and SetCaptureType
 * sets isDisableSoftMove. The backlight handlers expect OpenBacklightSet to run first, because it
 * caches the range and default that the slider and reset use.
 */
using SoltaRix.Enums.VP;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.ViewModels.VideoManager;
using MToolKit.MVVM.Framework;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System;
using SoltaRix.EventHandlers;
using SoltaRix.Models.VideoManager;
using SoltaRix.Views.Visualizer;
using SoltaRix.Models.Visualizer;
using MToolkit.Log;
using System.Windows.Forms;
using SButton = System.Windows.Controls.Button;
using WinPosition = System.Windows.Point;
using WinKeyEventArgs = System.Windows.Input.KeyEventArgs;
using WinMouseEventArgs = System.Windows.Input.MouseEventArgs;
using WinMouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using WinControl = System.Windows.Controls.Control;
using SoltaRix.Helpers.ImageManager;
using PreViewControl;
using System.Threading.Tasks;
using SoltaRix.ViewModels.Visualizer;
using System.Net.Sockets;
using SoltaRix.Helpers;
using HttpService;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using SoltaRix.Enums;
using SoltaRix.Services.VisualizerNavigation;

namespace SoltaRix.ViewModels.Visualizer
{
    public partial class VisualizerViewModel : BaseViewModel, ISizeOptionModel
    {
        #region 撤销tips相关事件回调

        /// <summary>
        /// Puts the backlight back to the default that OpenBacklightSet cached. It acts only on a
        /// video item whose backlight is switched on and whose Key is a valid index into the device
        /// list.
        /// </summary>
        private void ResetBacklight(object e)
        {
            // The event payload is the item key, looked up as a string.
            string strKey = e.ToString();
            VisualizerModel item = GetItemById(strKey);
            if (item == null)
            {
                // When no item has this key, the first sub-item of the first group is used, so at
                // least one group with one sub-item must exist.
                item = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
            }

            if (item.IsVideoModel && item.IsOpenBacklight)
            {
                // Key is used as an index into DeviceList, so it must lie in 0..Count-1. For
                // example, Key 2 needs at least 3 devices.
                if (item.Key >= 0 && DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count >= item.Key + 1)
                {
                    item.BacklightValue = item.DefaultBacklightValue;
                }
            }
        }

        /// <summary>
        /// Writes the item's current BacklightValue to its camera, with the same gates as
        /// ResetBacklight.
        /// </summary>
        private void BacklightChanged(EventCommandParameter parameter)
        {
            string strKey = parameter.Parameter.ToString();
            VisualizerModel item = GetItemById(strKey);
            if (item == null)
            {
                item = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
            }

            if (item.IsVideoModel && item.IsOpenBacklight)
            {
                if (item.Key >= 0 && DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count >= item.Key + 1)
                {
                    var device = DeviceListOps.Instance.DeviceList[item.Key];

                    // This parameter pair is the same one OpenBacklightSet reads, so the read and
                    // the write address the same camera setting.
                    const int para1 = 0;
                    const int para2 = 8;
                    int flag = 0;

                    // The value is copied into a local before the task starts, so the background
                    // call sends the value from the moment of the event.
                    int toSetValue = (int)item.BacklightValue;
                    // The SDK call runs on a thread-pool task so the UI thread is not held. It is
                    // not awaited, so the method returns before the camera has the value.
                    Task.Factory.StartNew(() =>
                    {
                        CamSDKHelper.camSetVideoParameter(device.CurrentDevice.Key, para1, para2, toSetValue, flag);
                    });
                }
            }
        }

        /// <summary>
        /// Reads the backlight range, current value and default from the camera synchronously and
        /// stores them on the item, so the slider and the reset match the device. Unlike the other
        /// backlight handlers, it does not require IsOpenBacklight.
        /// </summary>
        private void OpenBacklightSet(EventCommandParameter parameter)
        {
            string strKey = parameter.Parameter.ToString();
            VisualizerModel item = GetItemById(strKey);
            if (item == null)
            {
                item = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
            }
            if (item.IsVideoModel)
            {
                if (item.Key >= 0 && DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count >= item.Key + 1)
                {
                    var device = DeviceListOps.Instance.DeviceList[item.Key];

                    const int para1 = 0;
                    const int para2 = 8;
                    int minValue = 0;
                    int currValue = 0;
                    int maxValue = 0;
                    int defaultValue = 0;
                    int flag = 0;

                    // The out values come back in the order min, max, current, default. They are
                    // then spread onto the item's four properties.
                    CamSDKHelper.camGetVideoParameter(device.CurrentDevice.Key, para1, para2, ref minValue, ref maxValue, ref currValue, ref defaultValue, ref flag);

                    item.BacklightValue = currValue;
                    item.DefaultBacklightValue = defaultValue;
                    item.MinBacklight = minValue;
                    item.MaxBacklight = maxValue;
                }
            }
        }

        /// <summary>
        /// Passes the frequency from the event args to a video item. Args of any other type are
        /// ignored.
        /// </summary>
        private void HZChanged(EventCommandParameter parameter)
        {
            string strKey = parameter.Parameter.ToString();
            VisualizerModel item = GetItemById(strKey);
            if (item == null)
            {
                item = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
            }
            if (item.IsVideoModel)
            {
                var frequency = parameter.EventArgs as HZChangedEventArgs;
                if (frequency != null)
                    item.SetFrequency(frequency.Frequency);//设置赫兹
            }

        }

        #endregion

        #region  触屏事件

        /// <summary>
        /// Sets up touch manipulation for the sender. Pan on both axes and scale are allowed, and
        /// the sender is the container, so later positions and deltas are relative to it.
        /// Single-touch manipulation is turned off.
        /// </summary>
        private void ManipulationStarting(EventCommandParameter parameter)
        {
            FrameworkElement fe = parameter.Sender as FrameworkElement;
            ManipulationStartingEventArgs me = parameter.EventArgs as ManipulationStartingEventArgs;

            me.Mode =
                ManipulationModes.TranslateX | ManipulationModes.TranslateY | ManipulationModes.Scale;

            me.ManipulationContainer = fe;
            me.IsSingleTouchEnabled = false;
        }

        /// <summary>
        /// Records the gesture kind from the finger count at start: 2 gives Double and more than 2
        /// gives Manital. With one finger, manipulationEnum keeps its previous value.
        /// </summary>
        private void ManipulationStarted(EventCommandParameter parameter)
        {
            ManipulationStartedEventArgs args = parameter.EventArgs as ManipulationStartedEventArgs;
            if (args.Manipulators.Count() == 2)
            {
                manipulationEnum = ManipulationEnum.Double;
            }
            else if (args.Manipulators.Count() > 2)
            {
                manipulationEnum = ManipulationEnum.Manital;
            }
        }

        /// <summary>
        /// Applies each incremental gesture step to the item whose key is the command parameter.
        /// Two fingers zoom around their midpoint and then pan. Three or more fingers only pan. One
        /// finger only zooms; First and Last are then the same manipulator, so the zoom center is
        /// that finger.
        /// </summary>
        private void ManipulationDelta(EventCommandParameter parameter)
        {
            ManipulationDeltaEventArgs e = parameter.EventArgs as ManipulationDeltaEventArgs;

            var uc = parameter.Sender as FrameworkElement;
            //获取当前item
            var curItemKey = parameter.Parameter.ToString();
            var item = GetItemById(curItemKey);

            if (e.Manipulators.Count() == 2)
            {
                manipulationEnum = ManipulationEnum.Double;
                DoubleFScale(e, uc, item);
                DoubleFMove(e, item);
            }
            else if (e.Manipulators.Count() > 2)
            {
                manipulationEnum = ManipulationEnum.Manital;
                DoubleFMove(e, item);
            }
            else if (e.Manipulators.Count() == 1)
            {
                manipulationEnum = ManipulationEnum.Double;
                DoubleFScale(e, uc, item);
            }
        }

        /// <summary>
        /// Ends the gesture. Single is the resting state that the start and delta handlers move
        /// away from.
        /// </summary>
        private void ManipulationCompleted(EventCommandParameter parameter)
        {
            manipulationEnum = ManipulationEnum.Single;
        }

        /// <summary>
        /// Passes the translation of this delta step alone, not the total since the gesture began,
        /// to SoftMove.
        /// </summary>
        public void DoubleFMove(ManipulationDeltaEventArgs e, VisualizerModel item)
        {
            ManipulationDelta delta = e.DeltaManipulation;
            SoftMove(delta.Translation.X, delta.Translation.Y, item);
        }

        /// <summary>
        /// Zooms around the finger midpoint. The point is rescaled from element coordinates to the
        /// render container's pixel size, and the per-step scale factor goes to SoftZoom.
        /// </summary>
        public void DoubleFScale(ManipulationDeltaEventArgs e, FrameworkElement uc, VisualizerModel item)
        {
            ManipulationDelta delta = e.DeltaManipulation;
            WinPosition point = new WinPosition();
            // The midpoint is the average of the first and last manipulators. For example, fingers
            // at (100,200) and (300,400) give (200,300).
            point.X = (e.Manipulators.First().GetPosition(uc).X + e.Manipulators.Last().GetPosition(uc).X) / 2;
            point.Y = (e.Manipulators.First().GetPosition(uc).Y + e.Manipulators.Last().GetPosition(uc).Y) / 2;
            // Only the X scale is used, so the zoom is uniform.
            var delScale = delta.Scale.X;
            var renderOption = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
            Rectangle rect = renderOption.GetFirstContainerRect(item.Key);
            // A factor of 1 leaves the point unchanged when the container rect is empty.
            double x = 1.0f;
            double y = 1.0f;
            if (rect.Width > 0 && rect.Height > 0)
            {
                // Maps element pixels to container pixels. For example, a rect width of 1920 on an
                // element 960 wide gives x = 2, so a midpoint X of 200 becomes 400.
                x = rect.Width / uc.ActualWidth;
                y = rect.Height / uc.ActualHeight;
            }
            SoftZoom(true, item, 0, delScale, point.X * x, point.Y * y);
        }

        #endregion
        #region 设备禁用 分辨率启用事件

        /// <summary>
        /// Sets the camera and resolution selectors of every sub-item to the inverse of
        /// IsDisableDevChange. IsDisableResolutionChange is not read, so both selectors follow the
        /// device flag.
        /// </summary>
        private void DevsAndResolutionsEnableEvent(object sender, DevsAndResolutionsEnableEventArg e)
        {
            if (VisualizerModels == null || VisualizerModels.Count < 0) return;

            foreach (var item in VisualizerModels)
            {
                if (item.SubItems != null)
                {
                    foreach (var subItem in item.SubItems)
                    {
                        subItem.CameraSetEnabled = !e.IsDisableDevChange;
                        subItem.ResolutionEnabled = !e.IsDisableDevChange;
                    }
                }
            }
        }


        #endregion

        #region 切换分辨率

        /// <summary>
        /// Points the current item at the resolution list of its device: VideoResolutionCollection
        /// when recording, ResolutionCollection otherwise. It keeps the current size when the new
        /// list contains it and otherwise falls back to the first entry. Any exception is logged
        /// and swallowed, so the mode switch goes on.
        /// </summary>
        private void SwitchResolutions(bool isRecord)
        {

            try
            {
                if (VisualizerModels == null || !(VisualizerModels.Count > 0)) return;

                // Side effect: CurVisualModel becomes the first sub-item of the first group.
                // SetCaptureType reads CurVisualModel.Key after this call.
                CurVisualModel = VisualizerModels[0].SubItems.FirstOrDefault();


                // A negative key means no camera is bound, so there is nothing to switch.
                if (CurVisualModel.Key < 0) return;
                var mainDevice = DeviceListOps.Instance.DeviceList.FirstOrDefault(o => o.CurrentDevice.Key == CurVisualModel.Key);
                if (mainDevice == null) return;

                if (mainDevice.VideoResolutionCollection == null || mainDevice.VideoResolutionCollection.Count > 0)
                {
                    ResolutionModel curResolution;

                    if (isRecord)
                    {
                        // Nothing happens when the item already holds this collection.
                        if (!CurVisualModel.Resolutions.Equals(mainDevice.VideoResolutionCollection))
                        {
                            curResolution = CurVisualModel.CurResolution;

                            // 标定判断
                            curResolution = mainDevice.VideoResolutionCollection.Any(x => (x.Width == curResolution.Width && x.Height == curResolution.Height && x.IsReal == true))
                                ? mainDevice.VideoResolutionCollection.First(x => (x.Width == curResolution.Width && x.Height == curResolution.Height))
                                : curResolution = mainDevice.VideoResolutionCollection.FirstOrDefault();

                            CurVisualModel.Resolutions = mainDevice.VideoResolutionCollection;
                            CurVisualModel.CurResolution = curResolution;

                            // 为了设置分辨率
                            if (DeviceListOps.Instance.CurSelectedDevice is null)
                            {
                                DeviceListOps.Instance.CurSelectedDevice = mainDevice;
                            }

                            // A closed camera is opened at the chosen size first. SetResolution is
                            // then applied in either case.
                            if (!DeviceListOps.Instance.CurSelectedDevice.IsDeviceOpened)
                            {
                                DeviceListOps.Instance.CurSelectedDevice.OpenCamera(CurVisualModel.CurResolution.Width, CurVisualModel.CurResolution.Height);
                            }
                            DeviceListOps.Instance.CurSelectedDevice.SetResolution(CurVisualModel.CurResolution);
                        }
                    }
                    else
                    {
                        if (!CurVisualModel.Resolutions.Equals(mainDevice.ResolutionCollection))
                        {
                            // The list is replaced before the match, but the match below still
                            // reads the old CurResolution, which is the size being carried over.
                            CurVisualModel.Resolutions = mainDevice.ResolutionCollection;
                            // 标定判断
                            curResolution = (mainDevice.ResolutionCollection.Any(
                                x => (x.Width == CurVisualModel.CurResolution.Width && x.Height == CurVisualModel.CurResolution.Height)))
                                ? mainDevice.ResolutionCollection.FirstOrDefault(
                                    x => (x.Width == CurVisualModel.CurResolution.Width && x.Height == CurVisualModel.CurResolution.Height))
                                : curResolution = mainDevice.ResolutionCollection.FirstOrDefault();

                            CurVisualModel.CurResolution = curResolution;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }



        #endregion

        #region 设置采集模式

        /// <summary>
        /// Reconfigures the view and services for a capture mode. Multi-capture is left unless the
        /// target is ManualDetect or DesktopDetect. Every mode except DesktopDetect clears the
        /// cropping style and stops desktop detection before its case runs.
        /// </summary>
        private void SetCaptureType(CaptureType type)
        {
            if (IsMultiCaptureMode && type != CaptureType.ManualDetect && type != CaptureType.DesktopDetect)
            {
                ViewModelLocator.GetInstance().VisualizerNavigationViewModel.SetMultipleCapture(false);
            }
            if (type != CaptureType.DesktopDetect)
            {
                ViewModelLocator.GetInstance().VideoManagerViewModel.SetCroppingStyle(curVisualModel.Key, CroppingEnum.None);
                DesktopDetectSvcs.Instance.StopDetect();
            }
            switch (type)
            {
                // Stop motion uses the normal resolution list and the stop-motion layout. Hand
                // writing and hand detection are off, and soft zoom and rotation are disabled.
                case CaptureType.StopMotion:
                    SwitchResolutions(false);
                    SwitchToStopMotion();
                    DeviceListOps.Instance.SetHandWrite(false);
                    HandDetectSvc.Instance.StopDectect();
                    SetBtnSoftPTZDisable(true);
                    isDisableSoftMove = false;
                    SetManualCropping(false);
                    break;
                // Normal keeps soft zoom and rotation enabled and shows the aerial view.
                case CaptureType.Normal:
                    SwitchResolutions(false);
                    SwitchToNormalCapture();
                    SetAerialStatus(true, CurVisualModel.Key);
                    DeviceListOps.Instance.SetHandWrite(false);
                    HandDetectSvc.Instance.StopDectect();
                    SetBtnSoftPTZDisable(false);
                    isDisableSoftMove = false;
                    SetManualCropping(false);

                    break;
                // Recording switches to the video resolution list, disables soft zoom, rotation
                // and soft move, and resets PTZ so the recording starts unzoomed.
                case CaptureType.Record:
                    SwitchResolutions(true);
                    SwitchToNormalCapture();
                    SetAerialStatus(false, CurVisualModel.Key);
                    DeviceListOps.Instance.SetHandWrite(false);
                    HandDetectSvc.Instance.StopDectect();
                    SetBtnSoftPTZDisable(true);
                    isDisableSoftMove = true;
                    ResetPTZ(CurVisualModel);
                    SetManualCropping(false);
                    break;
                // Magic writing does not call SwitchResolutions, so the current list stays. It
                // shows the ink canvas and turns hand writing on.
                case CaptureType.MagicWriting:
                    SwitchToNormalCapture();
                    CustomInkCanvasVisibility = Visibility.Visible;
                    SetAerialStatus(true, CurVisualModel.Key);
                    HandDetectSvc.Instance.StopDectect();
                    DeviceListOps.Instance.SetHandWrite(true);
                    SetBtnSoftPTZDisable(true);
                    isDisableSoftMove = false;
                    SetManualCropping(false);
                    break;
                // Desktop detection first sets the crop style from the navigation multi-mode flag,
                // resets PTZ and turns on RGB drawing. Detection starts last, after all of that is
                // in place.
                case CaptureType.DesktopDetect:
                    SwitchResolutions(false);
                    SwitchToNormalCapture();
                    SetAerialStatus(false, CurVisualModel.Key);
                    DeviceListOps.Instance.SetHandWrite(false);
                    var _cropStyle = (ViewModelLocator.GetInstance().VisualizerNavigationViewModel.VisualizerParameter.IsMultiMode) ? CroppingEnum.VideoMultiCropping : CroppingEnum.Videocropping;
                    ViewModelLocator.GetInstance().VideoManagerViewModel.SetCroppingStyle(curVisualModel.Key, _cropStyle);
                    HandDetectSvc.Instance.StopDectect();
                    SetBtnSoftPTZDisable(true);
                    isDisableSoftMove = true;
                    ResetPTZ(CurVisualModel);
                    SetManualCropping(false);
                    DeviceListOps.Instance.SetRGBDrawStatus(this.CurVisualModel.Key, true);
                    DesktopDetectSvcs.Instance.StartDetect(this.CurVisualModel.Key);
                    break;
                // Manual detection resizes the SDL window and sets rotation to 0 before the
                // resolution switch. It then resets PTZ, forces the toolbar into move mode, hides
                // all overlays and the toolbar, and shows the manual crop box.
                case CaptureType.ManualDetect:
                    SDLRenderSvc.SDL2_WindowResize();
                    SetRotate(CurVisualModel.Uid, 0);
                    SwitchResolutions(false);
                    SwitchToNormalCapture();
                    SetAerialStatus(false, CurVisualModel.Key);
                    DeviceListOps.Instance.SetHandWrite(false);
                    HandDetectSvc.Instance.StopDectect();
                    SetBtnSoftPTZDisable(false);
                    isDisableSoftMove = false;
                    ResetPTZ(CurVisualModel);
                    ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsMoveChecked = true;
                    ViewModelLocator.GetInstance().ToolBarViewModel.SetMoveModel();
                    FigureMaskVisible = Visibility.Collapsed;
                    EllispeMaskVisible = Visibility.Collapsed;
                    CurTainVisible = Visibility.Collapsed;
                    ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsCurTain = false;
                    ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsCheckedMask = false;
                    ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsOpenGridLines = false;
                    AerialModel.AerialVisible = Visibility.Hidden;
                    CustomInkCanvasVisibility = Visibility.Collapsed;
                    IsShowToolBar = false;
                    SetManualCropping(true);
                    break;
                // Two-finger zoom is the only mode that starts hand detection. Every other case
                // stops it.
                case CaptureType.TwoFingerZoom:
                    SwitchToNormalCapture();
                    SetAerialStatus(true, CurVisualModel.Key);
                    DeviceListOps.Instance.SetHandWrite(false);
                    HandDetectSvc.Instance.StartDectect(CurVisualModel.Key);
                    SetBtnSoftPTZDisable(true);
                    isDisableSoftMove = false;
                    SetManualCropping(false);
                    break;
            }
        }

        /// <summary>
        /// Resets pan, tilt and zoom of the given model using CurVisualModel's rotation, copies
        /// that rotation to the aerial view, and asks the aerial view to reset its location.
        /// </summary>
        private void ResetPTZ(VisualizerModel model)
        {
            model.ResetAllPTZ(model.Key, CurVisualModel.Rotate);
            AerialModel.Angle = CurVisualModel.Rotate;
            AerialModel.IsResetLoaltion = true;
            isOpmationSize = true;
        }
        #region 手动裁剪
        /// <summary>
        /// Shows or hides the manual crop box of the current item. When shown, the box is set to
        /// the middle 4/5 of the original frame. For example, 1920×1080 gives X from 192 to 1728
        /// and Y from 108 to 972.
        /// </summary>
        private void SetManualCropping(bool isShow)
        {
            if (CurVisualModel == null) return;
            CurVisualModel.CroppingModel.IsShow = isShow;
            if (isShow)
            {
                //裁切框初始为画面中间的 4/5
                VisualCroppingModel crop = CurVisualModel.CroppingModel;
                crop.LeftTopPointX = crop.LeftBottomPointX = CurVisualModel.OriginalWidth / 10;
                crop.RightTopPointX = crop.RightBottomPointX = CurVisualModel.OriginalWidth * 9 / 10;
                crop.LeftTopPointY = crop.RightTopPointY = CurVisualModel.OriginalHeight / 10;
                crop.LeftBottomPointY = crop.RightBottomPointY = CurVisualModel.OriginalHeight * 9 / 10;
            }
        }
        #endregion
        /// <summary>
        /// Ignored when no item is current. CurrentCaptureType is updated only after SetCaptureType
        /// has finished.
        /// </summary>
        private void CaptureTypeChangedEvent(object sender, CaptureTypeChangedEventArg e)
        {
            if (CurVisualModel == null) return;
            SetCaptureType(e.CaptureType);
            CurrentCaptureType = e.CaptureType;
        }
        /// <summary>
        /// Stores the multi-crop choice. It is applied at once only while desktop detection is
        /// active; in other modes only the flag changes.
        /// </summary>
        private void SwitchCropType(object sender, SwitchCropTypeEvent e)
        {
            IsCheckedMultiCrop = e.IsMulti;
            if (CurrentCaptureType == CaptureType.DesktopDetect)//桌面检测状态
            {
                CroppingEnum _cropStyle = (IsCheckedMultiCrop) ? CroppingEnum.VideoMultiCropping : CroppingEnum.Videocropping;
                ViewModelLocator.GetInstance().VideoManagerViewModel.SetCroppingStyle(curVisualModel.Key, _cropStyle);
            }
        }

        /// <summary>
        /// Sets soft zoom and rotation to disabled or enabled together on every sub-item of every
        /// group.
        /// </summary>
        private void SetBtnSoftPTZDisable(bool isDisable)
        {
            if (VisualizerModels == null || !(VisualizerModels.Count > 0)) return;
            foreach (var visualModel in VisualizerModels)
            {
                if (visualModel.SubItems != null)
                {
                    foreach (var innerModle in visualModel.SubItems)
                    {
                        if (isDisable)
                        {
                            innerModle.IsSoftZoomDisabled = true;
                            innerModle.IsDisableRotateSet = true;
                        }
                        else
                        {
                            innerModle.IsSoftZoomDisabled = false;
                            innerModle.IsDisableRotateSet = false;
                        }
                    }
                }
            }
        }
        #region 界面展示工具
        /// <summary>
        /// Shows the normal layout: header, folder panel, toolbar and ink canvas, with the
        /// stop-motion panel and its file list hidden. In normal type it unfreezes every sub-item
        /// and re-enables its freeze box. It then publishes an event that enables device and
        /// resolution changes when any device exists.
        /// </summary>
        private void SwitchToNormalCapture()
        {
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.HeaderGridVisible = Visibility.Visible;
            StopMotionViewModel.Visible = Visibility.Collapsed;
            FullSreenUCVisibility = Visibility.Visible;
            view.SHFolderGrid.Visibility = Visibility.Visible;
            IsShowFolderChecked = true;
            view.SHToolBarGrid.Visibility = Visibility.Visible;
            IsShowToolBar = true;
            CustomInkCanvasVisibility = Visibility.Visible;
            if (IsNormalType)
            {
                // mainDevice is null when no device matches the current key, and it is passed to
                // SetFreezen as it is.
                var mainDevice = DeviceListOps.Instance.DeviceList.FirstOrDefault(O => O.CurrentDevice.Key == CurVisualModel.Key);
                //文件功能时，需恢复自由放大功能
                if (VisualizerModels != null && VisualizerModels.Count > 0)
                {
                    foreach (var visualModel in VisualizerModels)
                    {
                        if (visualModel.SubItems != null)
                        {
                            foreach (var innerModle in visualModel.SubItems)
                            {
                                innerModle.IsFreenZeenVideo = false;
                                SetFreezen(innerModle, mainDevice);
                                innerModle.IsDisableFreeZeenBox = false;
                            }
                        }
                    }
                }
            }
            StopMotionViewModel.FileListViewModel.Visible = Visibility.Collapsed;
            if (DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count > 0) EventAggregator<DevsAndResolutionsEnableEventArg>.Instance.Publish(this, new DevsAndResolutionsEnableEventArg() { IsDisableDevChange = false, IsDisableResolutionChange = false });
        }
        /// <summary>
        /// Shows the stop-motion layout and hides the header, folder panel, toolbar, aerial view,
        /// ink canvas and every overlay. The toolbar is forced into move mode. The stop-motion
        /// image is sized to the first container rect, and its temporary files are cleared.
        /// </summary>
        private void SwitchToStopMotion()
        {
            SetAerialStatus(false, CurVisualModel.Key);
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.HeaderGridVisible = Visibility.Collapsed;
            StopMotionViewModel.Visible = Visibility.Visible;
            FullSreenUCVisibility = Visibility.Collapsed;
            view.SHFolderGrid.Visibility = Visibility.Collapsed;
            IsShowFolderChecked = false;
            view.SHToolBarGrid.Visibility = Visibility.Collapsed;
            IsShowToolBar = false;

            if (IsNormalType)
            {
                //stopmotion时，需禁用自由放大功能
                var mainDevice = DeviceListOps.Instance.DeviceList.FirstOrDefault(O => O.CurrentDevice.Key == CurVisualModel.Key);
                if (VisualizerModels != null && VisualizerModels.Count > 0)
                {
                    foreach (var visualModel in VisualizerModels)
                    {
                        if (visualModel.SubItems != null)
                        {
                            foreach (var innerModle in visualModel.SubItems)
                            {
                                // Each sub-item is unfrozen, its freeze box is disabled, and its
                                // 1:1 view is turned off and locked while stop motion is shown.
                                innerModle.IsFreenZeenVideo = false;
                                SetFreezen(innerModle, mainDevice);
                                innerModle.IsDisableFreeZeenBox = true;

                                //禁用完自由放大后，需要恢复1：1
                                innerModle.IsOneToOne = false;
                                // The original view is restored only when a device for the current
                                // key exists.
                                if (mainDevice != null)
                                    innerModle.SetViewOrignal(mainDevice.CurrentDevice.Key, false);
                                innerModle.IsOneToOneDisable = true;
                            }
                        }
                    }
                }
            }


            // Device and resolution changes are locked only when stop motion already has captured
            // files. An empty list leaves them as they were.
            if (StopMotionViewModel.FileListViewModel.FileCollection.Count > 0)
            {
                StopMotionViewModel.FileListViewModel.Visible = Visibility.Visible;
                EventAggregator<DevsAndResolutionsEnableEventArg>.Instance.Publish(this, new DevsAndResolutionsEnableEventArg() { IsDisableDevChange = true, IsDisableResolutionChange = true });
            }
            CustomInkCanvasVisibility = Visibility.Collapsed;
            ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsMoveChecked = true;
            ViewModelLocator.GetInstance().ToolBarViewModel.SetMoveModel();
            FigureMaskVisible = Visibility.Collapsed;
            EllispeMaskVisible = Visibility.Collapsed;
            CurTainVisible = Visibility.Collapsed;
            ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsCurTain = false;
            ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsCheckedMask = false;
            ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsOpenGridLines = false;
            SetStopMotionWinSize(0);
            StopMotionViewModel.ClearStopMotionTempFiles();
        }

        /// <summary>
        /// Sizes the stop-motion image from one of three rects. Mode 0 uses the first container
        /// rect, 1 the render rect, and 2 the destination rect for the current resolution. Any
        /// other mode leaves an empty Rectangle, giving 0×0. The size is written only when it
        /// differs.
        /// </summary>
        public void SetStopMotionWinSize(int mode)
        {
            Rectangle rect = new Rectangle();
            switch (mode)
            {
                case 0:
                    rect = IocContainer.Resolve<IRenderVisulizerOptionSvc>().GetFirstContainerRect(CurVisualModel.Key);
                    break;
                case 1:
                    rect = PreViewControl.SDLRenderSvc.GetRenderRect(CurVisualModel.Key);
                    break;
                case 2:
                    rect = PreViewControl.SDLRenderSvc.GetFirstDstRect(CurVisualModel.Key, CurVisualModel.CurResolution.Width, CurVisualModel.CurResolution.Height);
                    break;
            }

            if (this.StopMotionViewModel.ImageWidth != rect.Width || this.StopMotionViewModel.ImageHeight != rect.Height)
            {
                this.StopMotionViewModel.ImageWidth = rect.Width;
                this.StopMotionViewModel.ImageHeight = rect.Height;
            }
        }
        #endregion
        #endregion
        #region  区域截图
        /// <summary>
        /// Hides the area-capture frame and allows white-border state changes again.
        /// </summary>
        private void CloseAreaCapture(EventCommandParameter parameter)
        {
            AreaCaptureVisible = Visibility.Collapsed;
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.WhiteBorderPanelViewModel.DisableSetWBState = false;
        }

        /// <summary>
        /// Captures the selected rectangle through the navigation view model and then closes the
        /// frame. Args of another type return early and leave the frame open.
        /// </summary>
        private void AreaCapture(EventCommandParameter parameter)
        {
            AreaCaptureRoutEventArg areaCapture = parameter.EventArgs as AreaCaptureRoutEventArg;
            if (areaCapture is null) return;
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.Capture(CaptureType.AeraCapture, areaCapture.Rect);
            CloseAreaCapture(parameter);//截图后关闭区域框
        }

        /// <summary>
        /// Renders the current whiteboard canvas to a temporary PNG and crops it into imgPath. It
        /// returns without output when there is no canvas or when the canvas has zero size.
        /// </summary>
        public void CaptureCanvas(Int32Rect rect, bool isAreaCapture, string imgPath)
        {
            LogHelper.LogInfo("Capture element");
            //处理实时画板
            FrameworkElement fe = GetCurrentWBCanvas();
            if (fe == null) return;
            if (fe.ActualWidth == 0 || fe.ActualHeight == 0) return;
            // A new GUID names each temporary file, so captures do not overwrite each other. The
            // file is not deleted here.
            string path = Environment.GetEnvironmentVariable("TEMP") + "\\" + Guid.NewGuid().ToString() + ".png";
            SaveElement(fe, path, false);

            // A full capture ignores the passed rect and covers the whole canvas. Its width is
            // rounded down to a multiple of 8, so 1023 becomes 1016, while the height is kept as
            // it is.
            if (!isAreaCapture)
            {
                rect.X = 0;
                rect.Y = 0;
                rect.Width = ((int)fe.ActualWidth) / 8 * 8;
                rect.Height = (int)fe.ActualHeight;
            }
            BitmapHelper.CutImage(path, imgPath, rect);
        }
        #endregion
    }
}
