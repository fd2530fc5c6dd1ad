/*
 * Handles the visualizer's annotation capture and PDF export, its aerial overview panel, panning
 * and zooming video items by mouse, touch and wheel, and rotation and digital-zoom settings sent
 * to the camera SDK. The pan handlers share prePoint and the static isStartMoving flag. A
 * button-down or touch-down records the start point and sets the flag. Each move passes the delta
 * from prePoint to SoftMove, and button-up or touch-up clears the flag. SoftMove and SoftZoom push
 * their results into AerialModel only in Normal preview with the aerial panel enabled and visible,
 * and SetAerialStatus and SetAerialVisible decide the panel's visibility from the device state,
 * device-scale support and the shared isOpmationSize flag.
 */
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Helpers.WindowsAPI;
using SoltaRix.Views;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Media;
using SoltaRix.Models.Visualizer;
using SoltaRix.Services.SubWindows;
using CmConvertService;
using CmConvertService.Enum;
using CmConvertService.ConvertProcessCallBack;
using System.IO;
using SoltaRix.Services.VisualizerNavigation;
using SoltaRix.Models;
using SoltaRix.Controls;
using System.Windows.Media.Effects;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.Enums.VP;
using SoltaRix.Enums;

namespace SoltaRix.ViewModels.Visualizer
{
    /// <summary>
    /// Visaulizer视图模型
    /// </summary>
    public partial class VisualizerViewModel : BaseViewModel, ISizeOptionModel
    {
        #region BarCommand

        #region 批注及抓图
        /// <summary>
        /// 获取当前支持批注的Canvas
        /// </summary>
        /// <returns></returns>
        private FrameworkElement GetCurrentWBCanvas()
        {
            //这里客制化批注的可见性是不一致的
            if (CustomInkCanvasVisibility == Visibility.Visible || SplitInkCanvasVisibility == Visibility.Visible)
            {
                // If either the custom or the split ink canvas is visible, the same
                // CustomInkCanvas is returned, whichever of the two flags is set.
                return this.view.CustomInkCanvas;
            }
            else
            {
                // Otherwise the first visible child of WhiteCanvasGrid wins, in child order;
                // children that are not FrameworkElements are skipped.
                foreach (var item in this.view.WhiteCanvasGrid.Children)
                {
                    if (item is FrameworkElement)
                    {
                        var obj = item as FrameworkElement;
                        if (obj.Visibility == Visibility.Visible)
                        {
                            return obj;
                        }
                    }
                }
            }
            // Null when no surface is visible; CaptureStroke treats that as nothing to save.
            return null;
        }

        /// <summary>
        /// Writes the current annotation surface to path as a PNG, and does nothing if there is no
        /// surface or it has not been laid out yet (zero size).
        /// </summary>
        public void CaptureStroke(string path)
        {
            var wbCanvas = GetCurrentWBCanvas();
            if (wbCanvas == null) return;
            if (wbCanvas.ActualWidth == 0 || wbCanvas.ActualHeight == 0) return;
            // Passing false makes SaveElement size the bitmap from the element's own ActualWidth
            // and ActualHeight rather than treating it as a Border.
            SaveElement(wbCanvas, path, false);
        }

        /// <summary>
        /// Renders view.SBD to a PNG at path, overwriting any existing file (FileMode.Create); a
        /// zero-size element writes nothing.
        /// </summary>
        public void CaputreSubCanvas(string path)
        {
            var wbCanvas = this.view.SBD;
            if (wbCanvas == null) return;
            if (wbCanvas.ActualWidth == 0 || wbCanvas.ActualHeight == 0) return;
            // The size is truncated to whole pixels at 96 DPI, where one device-independent unit
            // is one pixel, so an element of 800.6 x 600.2 gives an 800 x 600 bitmap.
            var rtb = new RenderTargetBitmap((int)wbCanvas.ActualWidth, (int)wbCanvas.ActualHeight, 96d, 96d,
                PixelFormats.Pbgra32);
            rtb.Render(wbCanvas);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(rtb));
            using (var stream = new System.IO.FileStream(path,
                System.IO.FileMode.Create))
            {
                encoder.Save(stream);
                stream.Close();
            }
        }
        #endregion


        #region 保存Word、PDF、PPT、图片
        /// <summary>
        /// 选择图片保存后的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WBSaveEvent(object sender, WBSaveEventArg e)
        {
            // Only the PDF file type is handled; any other FileType returns without doing
            // anything.
            if (e.FileType == FileTypeEnum.PDF)
            {
                IProcessWindowFactory processWindowFactory = null;
                Window processWindow = null;
                var langPack = LanguageHelper.CurrentPackage;
                processWindowFactory = IocContainer.Resolve<IProcessWindowFactory>();
                // The progress window is created here but shown only after the capture inside the
                // dispatcher call, so it is not on screen when the screen region is grabbed.
                processWindow = processWindowFactory.CreateOnlyProcessWindow(langPack["EXPORTTIPTITLEKEY"] + "...",
                    ViewModelLocator.MainViewInstance, false);

                // files is filled on the UI thread and then read by the background task and the
                // continuation; the synchronous Invoke ensures it is complete before the existence
                // check runs.
                List<string> files = new List<string>();
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(500);
                    Application.Current.Dispatcher.Invoke((Action) delegate
                    {
                        // With the annotation canvas collapsed, every child of WhiteCanvasGrid is
                        // rendered to its own temp PNG in child order, and that order becomes the
                        // PDF's page order; passing true means each child must be a Border.
                        if (this.view.AnnotationCanvas.Visibility == Visibility.Collapsed)
                        {
                            foreach (var item in this.view.WhiteCanvasGrid.Children)
                            {
                                // The temp name is the TEMP directory plus a new GUID, so each
                                // child gets its own file.
                                var tmp = Environment.GetEnvironmentVariable("TEMP") + "\\" +
                                          Guid.NewGuid().ToString() + ".png";
                                SaveElement(item as FrameworkElement, tmp, true);
                                files.Add(tmp);
                            }
                        }
                        else
                        {
                            var tempName = Environment.GetEnvironmentVariable("TEMP") + "\\" + Guid.NewGuid().ToString() + ".png";
                            // Otherwise a single screenshot of the view's screen area is used.
                            // PointToScreen gives the top-left in device pixels, and the size is
                            // scaled from 96-DPI units to pixels: a 1280 x 720 view at 144 DPI
                            // gives 1920 x 1080.
                            var p = this.view.PointToScreen(new Point(0, 0));
                            int width, height;
                            var dpi = DpiHelper.GetCurrentWindowsDPI();
                            width = (int)(this.view.ActualWidth * dpi.X / 96);
                            height = (int)(this.view.ActualHeight * dpi.Y / 96);
                            //这里生成全屏截图
                            var old = WindowsHelper.CaptureScreen((int)p.X, (int)p.Y, width, height);
                            old.Save(tempName);
                            // The captured bitmap is disposed right after it is written to disk.
                            old.Dispose();
                            files.Add(tempName);
                        }
                        processWindow.Show();
                    });
                    if (files.Count > 0)
                    {
                        // Paths whose file was never written (SaveElement returns early on zero
                        // size or logs an exception) are dropped; walking backwards keeps RemoveAt
                        // from shifting entries not yet checked.
                        for (var i = files.Count - 1; i >= 0; i--)
                        {
                            if (!System.IO.File.Exists(files[i])) files.RemoveAt(i);
                        }
                        // With no save path, conversion is skipped, but the continuation still
                        // deletes the temp files and closes the window.
                        if (!string.IsNullOrEmpty(e.SavePath))
                        {
                            //异步保存图像
                            IocContainer.Resolve<ICmConvertService>().ConvertToPdf(files, e.SavePath,
                                default(ImageCompressionEnum), null);
                        }
                    }
                }).ContinueWith(r =>
                {
                    // ContinueWith without options runs whether the task completed or faulted, so
                    // cleanup and closing the progress window happen either way, back on the UI
                    // thread.
                    Application.Current.Dispatcher.BeginInvoke((Action)delegate
                    {
                        if (files.Count > 0)
                        {
                            foreach (var item in files)
                            {
                                if (System.IO.File.Exists(item))
                                {
                                    System.IO.File.Delete(item);
                                }
                            }
                        }
                        processWindow.Close();
                    });
                });
            }
        }


        #endregion


        /// <summary>
        /// 保存Canvas
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="fileName"></param>
        private void SaveElement(FrameworkElement canvas, string fileName, bool isWhiteBorder)
        {
            double width = 0;
            double height = 0;
            // The element is forced to Visible and laid out again so that hidden children report
            // real sizes and render. The original visibility is restored on every path: the early
            // return and the finally.
            var visible = canvas.Visibility;
            canvas.Visibility = Visibility.Visible;
            canvas.UpdateLayout();
            if (isWhiteBorder)
            {
                //此处注意，保存画布的时候，统一大小所以width和Height可能会大于ActualWidth或者ActualHeight 这里一定要取一小;
                var child = ((Border)canvas).Child as FrameworkElement;
                // With isWhiteBorder, the canvas must be a Border, and each side is the smaller of
                // its child's actual size and the Border's set size. For example, a 1200 x 700
                // child in a Border with Width 1000 and Height 800 gives 1000 x 700.
                width = child.ActualWidth < canvas.Width ? child.ActualWidth : canvas.Width;
                height = child.ActualHeight < canvas.Height ? child.ActualHeight : canvas.Height;
            }
            else
            {
                width = canvas.ActualWidth;
                height = canvas.ActualHeight;
            }
            // A zero side means no file is written, which is why the PDF export checks for each
            // file's existence afterwards.
            if (width == 0 || height == 0)
            {
                canvas.Visibility = visible;
                return;
            }
            try
            {
                var rtb = new RenderTargetBitmap((int)width,
                    (int)height, 96d,
                    96d, PixelFormats.Pbgra32);
                rtb.Render(canvas);
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(rtb));
                using (var stream = new FileStream(fileName, FileMode.Create))
                {
                    encoder.Save(stream);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                // Render and write failures are only logged; a caller can only tell from the
                // missing file.
                LogHelper.LogError(ex);
            }
            finally
            {
                canvas.Visibility = visible;
            }
        }
        #endregion

        #region SystemEvent

        private void CurTainStatusChangedEvent(object sender, CurTainStatusChangedEventArg e)
        {
            // Opening shows the curtain and records its type; closing only hides it and keeps the
            // last CurTainType.
            if (e.IsOpen)
            {
                this.CurTainVisible = Visibility.Visible;
                this.CurTainType = e.CurTainType;
            }
            else
            {
                this.CurTainVisible = Visibility.Collapsed;
            }
        }


        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                switch (e.Reason)
                {
                    case SessionSwitchReason.SessionLock:
                        break;
                    case SessionSwitchReason.SessionUnlock:
                        break;
                }
            });
        }
        #endregion

        #region 鸟瞰视图
        private void VDeviceShowChangedEvent(object sender, VDeviceShowChangedEventArg e)
        {
            // Hiding the device collapses the aerial panel at once. Showing it reapplies the
            // aerial status only when aerial is not disabled and the device list is not empty.
            if (!e.IsShow)
            {
                this.AerialModel.AerialVisible = Visibility.Collapsed;
            }
            else
            {
                if (!AerialModel.IsDisableAerial)
                {
                    if (DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count > 0)
                    {
                        // The first device's key is used, not CurVisualModel's, so with several
                        // devices the status follows device 0.
                        SetAerialStatus(true, DeviceListOps.Instance.DeviceList[0].CurrentDevice.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the requested open state to the current item; the event is ignored while there
        /// is no current item.
        /// </summary>
        private void ArialStatusChangedEvent(object sender, ArialStatusChangedEventArg e)
        {
            if (this.CurVisualModel != null)
            {
                SetAerialStatus(e.IsOpen, this.CurVisualModel.Key);
            }
        }

        /// <summary>
        /// Closing always collapses the panel. Opening gives Hidden while isOpmationSize is set,
        /// which keeps the panel's layout space. Otherwise the panel is Visible only for a USB
        /// connection with aerial enabled in the navigation parameters and a Normal capture type,
        /// and Collapsed in every other case.
        /// </summary>
        private void SetAerialVisible(bool isOpen)
        {
            if (isOpen)
            {
                if (isOpmationSize)
                {
                    this.AerialModel.AerialVisible = Visibility.Hidden;
                }
                else
                {
                    if (App.DevieStateEnum == DevieStateEnum.USB && ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsEnableAerial && this.CurrentCaptureType==CaptureType.Normal)
                    {
                        this.AerialModel.AerialVisible = Visibility.Visible;
                    }
                    else
                    {
                        this.AerialModel.AerialVisible = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                this.AerialModel.AerialVisible = Visibility.Collapsed;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Looks up the device by key; an empty list or an unknown key changes nothing.
        /// </summary>
        private void SetAerialStatus(bool isOpen, int devKey)
        {
            if (DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count > 0)
            {
                var dev = DeviceListOps.Instance.DeviceList.FirstOrDefault(o => o.CurrentDevice.Key == devKey);
                if(dev!=null)
                {
                    // The condition reduces to: the device supports scaling, or the state is AP,
                    // or the state is STA. In any of those cases the aerial panel is forced off
                    // and RGB drawing is disabled, whatever isOpen is; for example, a USB device
                    // without IsDeviceScale takes the else branch.
                    if(!(!dev.IsDeviceScale && App.DevieStateEnum != DevieStateEnum.AP)||App.DevieStateEnum==DevieStateEnum.STA)
                    {
                        SetAerialVisible(false);
                        DeviceListOps.Instance.SetRGBDrawStatus(devKey, false);
                    }
                    else{
                        // Otherwise the aerial panel follows isOpen. RGB drawing is enabled on
                        // open, but on close it stays on while PIPCamera.IsSubCameraVisible is
                        // true.
                        SetAerialVisible(isOpen);
                        if(isOpen)
                            DeviceListOps.Instance.SetRGBDrawStatus(devKey, isOpen);
                        else
                        {
                            if (!PIPCamera.IsSubCameraVisible)
                                DeviceListOps.Instance.SetRGBDrawStatus(devKey, false);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 初始化OpStp
        /// </summary>
        private void InitStopMotion()
        {
            // Replaces any existing StopMotionViewModel with a fresh instance.
            this.StopMotionViewModel = new StopMotionViewModel();
        }

        private void InitAerial()
        {
            // The aerial border is a fraction of the main window's current actual size, so this
            // needs the window to have been laid out. If AerialPercent were 0.2, a 1600 x 900
            // window would give 320 x 180.
            var width = Application.Current.MainWindow.ActualWidth;
            var height = Application.Current.MainWindow.ActualHeight;
            AerialModel.AerialBorderWidth = SoltaRix.Services.ZoomService.AerialPercent * width;
            AerialModel.AerialBorderHeight = SoltaRix.Services.ZoomService.AerialPercent * height;
            // IsDisableAerial is set as the inverse of the navigation parameter's IsEnableAerial
            // at this moment and is not refreshed here later.
            if (ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsEnableAerial)
            {
                AerialModel.IsDisableAerial = false;
            }
            else
            {
                AerialModel.IsDisableAerial = true;
            }
            // While this is true, SetAerialVisible(true) gives Hidden; it stays that way until a
            // SoftZoom that does not end at the minimum scale clears it.
            isOpmationSize = true;
        }
        /// <summary>
        /// 多语言
        /// </summary>
        private void UpdateRotateText()
        {
            // Refreshes each rotation option's DisplayName from the current language package by
            // its DisplayKey. It walks the models, their SubItems and each WRateModels list, and
            // skips a null collection at any level.
            if (this.VisualizerModels != null && this.VisualizerModels.Count > 0)
            {
                foreach (var item in this.VisualizerModels)
                {
                    if (item.SubItems != null)
                    {
                        foreach (var sub in item.SubItems)
                        {
                            if (sub.WRateModels != null)
                            {
                                foreach (P4WRateModel rateItem in sub.WRateModels)
                                {
                                    rateItem.DisplayName =LanguageHelper.CurrentPackage[rateItem.DisplayKey];
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        public void OpenRotateSet(EventCommandParameter parameter)
        {
            // Re-reads the rotation before the rotate menu opens, so the selected option matches
            // the device.
            var cmdArg = parameter.Parameter.ToString();
            if (string.IsNullOrEmpty(cmdArg)) return;
            var item = this.GetItemById(cmdArg);
            if (item == null) return;
            if (item.IsVideoModel)
            {
                // Key is also an index into DeviceList, so it must lie in 0..Count-1; for example,
                // Key 2 needs a Count of at least 3.
                if (item.Key >= 0 && DeviceListOps.Instance.DeviceList != null &&
                    DeviceListOps.Instance.DeviceList.Count >= (item.Key + 1))
                {
                    var dev = DeviceListOps.Instance.DeviceList[item.Key];
                    if (dev.IsDeviceRotate)
                    {
                        // For devices with IsDeviceRotate, the SDK reports the angle as an int,
                        // which is matched against each option's numeric enum value; if no option
                        // matches, CurRotate becomes null.
                        var angle = CamSDKHelper.camGetRotate(item.Key);
                        item.CurRotate = item.WRateModels.FirstOrDefault(o => (int)o.RateEnum == angle);
                    }
                    else
                    {
                        // Devices without SDK rotation use the angle the model itself keeps for
                        // that key.
                        var angle = item.GetCurrentAngleByKey(item.Key);
                        item.CurRotate = item.WRateModels.FirstOrDefault(o => o.RateEnum == angle);
                    }
                }
            }
        }

        #region Mouse Drag and Zoom Logic

        /// <summary>
        /// Static, so the drag state is shared by every instance of this view model; down on a
        /// video item sets it, and up clears it.
        /// </summary>
        private static bool isStartMoving { get; set; }

        public void AerialLoad(EventCommandParameter parameter)
        {
            var control = parameter.Sender as AerialUc;
            // Forwards drags of the aerial panel's rectangle into the current item, and marks the
            // offset as changed.
            control.RectMouseMoveSize += AerialRectMouseMoveSize;
            AerialModel.IsOffsetChanged = true;
        }

        private void AerialRectMouseMoveSize(AerialViewActionModel model, object sender)
        {
            if (this.PreviewType == VisualPreviewEnum.Normal)
            {
                var offsetX = model.OffsetX;
                var offsetY = model.OffsetY;
                // Aerial-rectangle drags pass false to OffsetView, unlike SoftMove's true, and act
                // only in Normal preview; the offsets written back through ref are not used here.
                if (CurVisualModel != null)
                    CurVisualModel.OffsetView(false, ref offsetX, ref offsetY);
            }
        }

        private void M_PreviewTouchUp(EventCommandParameter parameter)
        {
            var cmdArg = parameter.Parameter.ToString();
            if (string.IsNullOrEmpty(cmdArg)) return;
            var item = this.GetItemById(cmdArg);
            if (item == null) return;
            if (!item.IsVideoModel) return;
            // Only an up on an existing video item ends the drag; an up on anything else leaves
            // isStartMoving set.
            isStartMoving = false;
        }

        public void Mouse_Up(EventCommandParameter parameter)
        {
            var cmdArg = parameter.Parameter.ToString();
            if (string.IsNullOrEmpty(cmdArg)) return;
            var item = this.GetItemById(cmdArg);
            if (item == null) return;
            if (!item.IsVideoModel) return;
            // Same rule as the touch-up handler: the drag is ended only for an existing video
            // item.
            isStartMoving = false;
        }

        /// <summary>
        /// 软件移动
        /// </summary>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        private void SoftMove(double offsetX, double offsetY, VisualizerModel item)
        {
            if (item == null)
                return;
            if (!item.IsVideoModel) return;
            // OffsetView can change the offsets through ref, and the aerial panel receives the
            // negated adjusted values. For example, a 10-unit drag to the right that is accepted
            // in full gives DeltaOffsetX = -10.
            if (!isDisableSoftMove)
            {
                item.OffsetView(true, ref offsetX, ref offsetY);
                if (this.PreviewType == VisualPreviewEnum.Normal && !AerialModel.IsDisableAerial 
                    && AerialModel.AerialVisible == Visibility.Visible)
                {
                    AerialModel.DeltaOffsetX = -offsetX;
                    AerialModel.DeltaOffsetY = -offsetY;
                    AerialModel.IsOffsetChanged = true;
                }
            }
        }

        private void M_PreviewTouchMove(EventCommandParameter parameter)
        {
            var cmdArg = parameter.Parameter.ToString();
            if (string.IsNullOrEmpty(cmdArg)) return;
            var args = parameter.EventArgs as TouchEventArgs;
            var item = this.GetItemById(cmdArg);
            // Unlike the mouse path, there is no button check. prePoint moves on after each step,
            // so the deltas are incremental: going from (100,50) to (104,47) moves the view by
            // (4,-3).
            if (isStartMoving)
            {
                var p = args.GetTouchPoint(view).Position;
                var offsetX = p.X - prePoint.X;
                var offsetY = p.Y - prePoint.Y;
                SoftMove(offsetX, offsetY, item);
                prePoint = p;
            }
        }

        public void Mouse_Move(EventCommandParameter parameter)
        {
            var cmdArg = parameter.Parameter.ToString();
            if (string.IsNullOrEmpty(cmdArg)) return;
            var args = parameter.EventArgs as MouseEventArgs;
            var item = this.GetItemById(cmdArg);
            // Moves count only while the left button is still held and a drag was started;
            // positions are relative to the view, so the deltas are in view units.
            if (args.LeftButton == MouseButtonState.Pressed && isStartMoving)
            {
                var p = args.GetPosition(view);

                var offsetX = p.X - prePoint.X;
                var offsetY = p.Y - prePoint.Y;
                SoftMove(offsetX, offsetY, item);
                prePoint = p;
            }
        }

        private void M_PreviewTouchDown(EventCommandParameter parameter)
        {
            var cmdArg = parameter.Parameter.ToString();
            if (string.IsNullOrEmpty(cmdArg)) return;
            var item = this.GetItemById(cmdArg);
            if (item == null) return;
            if (!item.IsVideoModel) return;
            var args = parameter.EventArgs as TouchEventArgs;
            // Records the start point in view coordinates; later touch moves measure from here.
            prePoint = args.GetTouchPoint(view).Position;
            isStartMoving = true;
        }

        public void Mouse_ButtonDown(EventCommandParameter parameter)
        {
            var cmdArg = parameter.Parameter.ToString();
            if (string.IsNullOrEmpty(cmdArg)) return;
            var item = this.GetItemById(cmdArg);
            if (item == null) return;
            if (!item.IsVideoModel) return;
            var args = parameter.EventArgs as MouseButtonEventArgs;
            // Only a left-button press starts a drag; other buttons leave isStartMoving unchanged.
            if (args.LeftButton == MouseButtonState.Pressed)
            {
                prePoint = args.GetPosition(view);
                isStartMoving = true;
            }
        }

        private void SoftZoom(bool isNeedReset, VisualizerModel item, int type, double scaleDelta, double centerX, double centerY)
        {
            if (item == null)
                return;
            if (!item.IsVideoModel) return;
            // Items with soft zoom disabled, items at one-to-one, and keys outside DeviceList are
            // ignored.
            if (item.IsSoftZoomDisabled) return;
            if (DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count > 0)
            {
                if (item.Key <= DeviceListOps.Instance.DeviceList.Count - 1)
                {
                    if (item.IsOneToOne) return;
                    var tmptScaleDelta = scaleDelta;
                    // type gives the zoom direction (+1 or -1). item.SoftZoom may rewrite the
                    // delta through ref and returns the resulting scale; the aerial panel gets its
                    // reciprocal, so a result of 2.0 sets AerialModel.Scale to 0.5.
                    var result = item.SoftZoom(type, item.Key, ref tmptScaleDelta);
                    if (this.PreviewType == VisualPreviewEnum.Normal && !AerialModel.IsDisableAerial 
                                                                     && AerialModel.AerialVisible == Visibility.Visible)
                    {
                        AerialModel.Scale = 1.0 / result;
                        AerialModel.IsScaleChanged = true;
                    }
                    // This is an exact equality test. Landing on MinScale with a reset requested
                    // re-centres the item, tells the aerial panel to reset, and sets
                    // isOpmationSize, so the next open shows the panel as Hidden; any other zoom
                    // clears isOpmationSize.
                    if (tmptScaleDelta == item.MinScale && isNeedReset)
                    {
                        item.ResetLocaltionByKey(item.Key);
                        AerialModel.IsResetLoaltion = true;
                        isOpmationSize = true;
                    }
                    else
                    {
                        isOpmationSize = false;
                    }
                    // Items that scale on the device never show the aerial panel; for the rest,
                    // visibility is re-evaluated after every zoom.
                    if (item.IsDeviceScale)
                    {
                        SetAerialVisible(false);
                    }
                    else
                    {
                        SetAerialVisible(!AerialModel.IsDisableAerial);
                    }
                }
            }
        }

        public void Mouse_ScaleChanged(EventCommandParameter parameter)
        {
            var cmdArg = parameter.Parameter.ToString();
            var args = parameter.EventArgs as MouseWheelEventArgs;
            if (args == null) return;
            // Only the sign of Delta/2000 is used. A standard notch of +120 zooms with direction 1
            // and factor 1.1, and -120 with -1 and 0.9; a zero delta counts as zooming out.
            var delta = (double)args.Delta / 2000;
            if (string.IsNullOrEmpty(cmdArg)) return;
            var item = this.GetItemById(cmdArg);
            SoftZoom(true, item, delta > 0 ? 1 : -1, delta > 0 ? 1.1 : 0.9, 0, 0);
        }
        #endregion

        public void InitCtrSize()
        {
            // Copies the toolbar and button sizes from CtrSizeSvc into the bound properties.
            this.LeftToolBarWidth = CtrSizeSvc.LeftToolBarWidth;
            this.SHBtnHeight = CtrSizeSvc.SHBtnHeight;
            this.SHBtnWidth = CtrSizeSvc.SHBtnWidth;
        }

        #region Method For Video Control
        public P4WRateEnum GetSDLRotate()
        {
            // Outside Normal preview, and for items that scale on the device, the rotation is
            // Zero; otherwise it is the current item's selected option, so in Normal preview
            // CurVisualModel and its CurRotate must be set.
            if (this.PreviewType == VisualPreviewEnum.Normal)
            {
                return CurVisualModel.IsDeviceScale ? P4WRateEnum.Zero : CurVisualModel.CurRotate.RateEnum;
            }
            return P4WRateEnum.Zero;
        }
        #endregion

        private void VideoRecordStatusChangedEvent(object sender, VideoRecordStatusChangedEventArg e)
        {
            // While recording (IsBegin), every sub item's menu is disabled, and it is re-enabled
            // when recording ends; in split-screen mode nothing changes, so the flags keep their
            // previous state.
            if (!isSplitScreen)
            {
                if (VisualizerModels != null)
                {
                    if (VisualizerModels.Count > 0)
                    {
                        foreach (var item in VisualizerModels)
                        {
                            foreach (var subItem in item.SubItems)
                            {
                                subItem.IsSubMenuDisabled = e.IsBegin;
                            }
                        }
                    }
                }
            }

        }

        private void OpenScaleSet(EventCommandParameter parameter)
        {
            var cmdArg = parameter.Parameter.ToString();
            var item = this.GetItemById(cmdArg);
            if (item == null)
            {
                // If the id matches nothing, the first sub item of the first model is used; if
                // VisualizerModels is empty, the method returns.
                item = VisualizerModels.FirstOrDefault()?.SubItems.FirstOrDefault();
            }
            if (item == null)
                return;
            if (item.IsVideoModel)
            {
                if (item.Key >= 0 && DeviceListOps.Instance.DeviceList != null &&
                    DeviceListOps.Instance.DeviceList.Count >= (item.Key + 1))
                {
                    var dev = DeviceListOps.Instance.DeviceList[item.Key];
                    int param = 1;
                    int flag = 3;
                    int digitalZoomMin = 0;
                    int digitalZoomMax = 0;
                    int digitalZoomDef = 0;
                    int digitalZoom = 0;
                    int digitalZoomStep = 0;
                    // Reads the digital-zoom range and default from the SDK using the device's own
                    // key; DeviceScale is set from the reported default, and the step value is not
                    // stored.
                    CamSDKHelper.camGetVideoParameter(dev.CurrentDevice.Key, param, flag, ref digitalZoomMin, ref digitalZoomMax, ref digitalZoomDef, ref digitalZoom, ref digitalZoomStep);
                    item.MaxDeviceScale = digitalZoomMax;
                    item.MinDeviceScale = digitalZoomMin;
                    item.DeviceScale = digitalZoomDef;
                }
            }
        }
       
        //调节数字变焦
        private void ScaleValueChanged(EventCommandParameter parameter)
        {
            var cmdArg = parameter.Parameter.ToString();
            var item = this.GetItemById(cmdArg);
            if (item == null)
            {
                item = VisualizerModels.FirstOrDefault()?.SubItems.FirstOrDefault();
            }
            if (item == null)
                return;
            if (item.IsVideoModel)
            {
                if (item.Key >= 0 && DeviceListOps.Instance.DeviceList != null &&
                    DeviceListOps.Instance.DeviceList.Count >= (item.Key + 1))
                {
                    var dev = DeviceListOps.Instance.DeviceList[item.Key];
                    int param = 1;
                    int flag = 3;
                    int mode = 0;
                    // The value is captured before the task starts, so later changes to
                    // DeviceScale do not affect this call; the SDK call runs off the UI thread
                    // with the same param and flag used for reading in OpenScaleSet.
                    int value = item.DeviceScale;
                    Task.Factory.StartNew(() =>
                    {
                        CamSDKHelper.camSetVideoParameter(dev.CurrentDevice.Key, param, flag, value, mode);
                    });
                }
            }
        }

        /// <summary>
        /// 设置镜像和翻转
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="type">0 0度 1 90度 2 180度 3 270度 4 翻转 5镜像</param>
        public void SetRotate(string uid, int type)
        {
            var item = GetItemById(uid);
            if (item != null)
            {
                // type is cast straight to the enum. WRateModels must contain that rate, because
                // First throws otherwise, and values outside the six cases leave CurRotate
                // unchanged.
                switch ((P4WRateEnum)type)
                {
                    case P4WRateEnum.Zero:
                        item.CurRotate = item.WRateModels.First(x => x.RateEnum == P4WRateEnum.Zero);
                        break;
                    case P4WRateEnum.Ninety:
                        item.CurRotate = item.WRateModels.First(x => x.RateEnum == P4WRateEnum.Ninety);
                        break;
                    case P4WRateEnum.HundredEighty:
                        item.CurRotate = item.WRateModels.First(x => x.RateEnum == P4WRateEnum.HundredEighty);
                        break;
                    case P4WRateEnum.TwoHundredSeventy:
                        item.CurRotate = item.WRateModels.First(x => x.RateEnum == P4WRateEnum.TwoHundredSeventy);
                        break;
                    case P4WRateEnum.Flip:
                        item.CurRotate = item.WRateModels.First(x => x.RateEnum == P4WRateEnum.Flip);
                        break;
                    case P4WRateEnum.Mirror:
                        item.CurRotate = item.WRateModels.First(x => x.RateEnum == P4WRateEnum.Mirror);
                        break;
                }
            }

            // The device rate is set with uid and type even when no item matches uid.
            SetDeviceRate(uid, type);
        }

        private void SelectRotate(EventCommandParameter parameter)
        {
            try
            {
                var uId = parameter.Parameter?.ToString();
                if (string.IsNullOrWhiteSpace(uId)) return;
                var item = GetItemById(uId);
                // As in the scale handlers, an unknown id falls back to the first sub item of the
                // first model.
                if (item == null)
                    if (VisualizerModels != null && VisualizerModels.Count > 0)
                    {
                        if (VisualizerModels.First().SubItems != null)
                        {
                            item = VisualizerModels.First().SubItems.FirstOrDefault();
                        }
                    }

                if (item == null)
                    return;
                int type = 0;
                // Maps the selected option back to the numeric code that SetRotate casts from; any
                // rate not listed keeps 0. A null CurRotate throws and ends in the catch below.
                switch (item.CurRotate.RateEnum)
                {
                    case P4WRateEnum.Zero:
                        type = 0;
                        break;
                    case P4WRateEnum.Ninety:
                        type = 1;
                        break;
                    case P4WRateEnum.HundredEighty:
                        type = 2;
                        break;
                    case P4WRateEnum.TwoHundredSeventy:
                        type = 3;
                        break;
                    case P4WRateEnum.Flip:
                        type = 4;
                        break;
                    case P4WRateEnum.Mirror:
                        type = 5;
                        break;
                }
                SetDeviceRate(parameter.Parameter, type);
            }
            catch (Exception ex)
            {
                // Any failure in the selection or the device call is only logged.
                LogHelper.LogError(ex);
            }
        }
    }
}
