/*
 * Handles camera switching, picture-in-picture sub-camera switching, the full-screen layout,
 * drawing and mask tool state, and device-list resets for the visualizer view model. Most handlers
 * react to EventAggregator messages or view commands by updating bindable properties. Camera work
 * goes through the DeviceListOps singleton, whose DeviceList entries are opened, closed and
 * switched on or off for RGB drawing. SelectCamera and SubCameraSelectChanged close the outgoing
 * device before opening the incoming one. ReSetDevicesEvent rebuilds MainDevices and the
 * sub-camera list on the UI thread after the device list changes. Loaded captures the view that
 * DarwTypeEvent later reads.
 */
using System;
using System.Linq;
using System.Text;
using MToolKit.MVVM.Framework;
using SoltaRix.Models.Visualizer;
using System.Windows.Controls;
using SoltaRix.Views.Visualizer;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Enums;
using SoltaRix.ViewModels.Services.Visualizer;
using System.Windows;
using SoltaRix.Views;
using SoltaRix.Models;
using System.Windows.Input;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.ViewModels.ToolBar;
using SoltaRix.EventHandlers.ToolBar;
using MToolkit;
using SoltaRix.Enums.VP;
using SoltaRix.Models.VideoManager;
using SoltaRix.EventHandlers.VideoManager;
using MToolkit.Log;
using System.Drawing;
using System.Windows.Media;
using System.Drawing.Imaging;
using System.Windows.Automation;
using Point = System.Windows.Point;
using MToolkit.Controls.Draw;

namespace SoltaRix.ViewModels.Visualizer
{
    public partial class VisualizerViewModel : BaseViewModel, ISizeOptionModel
    {
        /// <summary>
        /// Switches a preview pane to the camera picked in a selection change. The pane is found by
        /// the key in the command parameter. A Wi-Fi login is required before the switch. The
        /// outgoing camera is closed unless it is still needed elsewhere, and the incoming one is
        /// opened at the pane's current resolution. Per-pane view state is reset once the open
        /// succeeds.
        /// </summary>
        private void SelectCamera(EventCommandParameter parameter)
        {
            var key = parameter.Parameter as string;
            var arg = parameter.EventArgs as SelectionChangedEventArgs;
            DeviceModel preDevice = null;
            DeviceModel curDevice = null;
            // Both a removed and an added device are required, so a change that only adds a
            // device, such as the first selection, is ignored.
            if (arg != null && arg.RemovedItems != null && arg.RemovedItems.Count > 0)
            {
                preDevice = arg.RemovedItems[0] as DeviceModel;
            }
            else
            {
                return;
            }
            if (arg != null && arg.AddedItems != null && arg.AddedItems.Count > 0)
            {
                curDevice = arg.AddedItems[0] as DeviceModel;
            }
            else
            {
                return;
            }

            // 获取实例
            var serviceModel = GetItemById(key);
            if (serviceModel == null)
            {
                // When the key matches no pane, the first sub-item of the first model is used.
                serviceModel = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
            }
            // Panes whose sub-menu is not checked ignore camera changes.
            if (!serviceModel.SubMenuChecked) return;
            // Selecting a device with the same key as before does nothing.
            if (preDevice != null && curDevice != null && curDevice.Key!= preDevice.Key)
            {
                // The pane points at the new device before login, which is why a refused login
                // below must restore the previous device and key.
                serviceModel.SDevie = curDevice;
                serviceModel.Key = curDevice.Key;
                var temdeviceList = DeviceListOps.Instance.DeviceList;
                // DeviceList is indexed by the device key here, so keys are treated as list
                // positions (FitScreen relies on the same thing).
                var item = temdeviceList[curDevice.Key];
                // Only non-USB connections show the login dialog.
                if (App.DevieStateEnum != DevieStateEnum.USB)
                {
                    if (!DeviceListOps.Instance.ShowLoginDialog(item.CurrentDevice))
                    {
                        serviceModel.SDevie = preDevice;
                        serviceModel.Key = preDevice.Key;
                        return;
                    }
                }

                var toolbar = ViewModelLocator.GetInstance().ToolBarViewModel;
                bool isPIP = false;
                // isPIP is true when PIP is on and the outgoing device is the current PIP
                // sub-camera. Such a device is not closed below.
                if (preDevice != null && toolbar.ToolBarParameter.IsOpenPIP && PIPCamera.CurSubDevice.Key == preDevice.Key)
                {
                    isPIP = true;
                }
                // The outgoing camera is closed only in single-view mode. In split-screen or
                // white-border mode, or while it feeds PIP, it stays open.
                if (!isSplitScreen && !isWhiteBorder && preDevice != null && !isPIP)
                {
                    var tempSelectedDevice = DeviceListOps.Instance.DeviceList?.FirstOrDefault(o => o.CurrentDevice.Key == preDevice.Key);
                    if (tempSelectedDevice != null)
                    {
                        tempSelectedDevice.CloseCamera();
                        if (PIPCamera != null && PIPCamera.CurSubDevice != null && tempSelectedDevice.CurrentDevice.Key == PIPCamera.CurSubDevice.Key)
                        {
                            // The PIP sub-view is hidden only when PIP is off; with PIP on its
                            // visibility is left alone.
                            if (!toolbar.ToolBarParameter.IsOpenPIP)
                            {
                                PIPCamera.IsSubCameraVisible = false;
                            }
                        }
                        // Stops drawing frames for the closed device.
                        DeviceListOps.Instance.SetRGBDrawStatus(tempSelectedDevice.CurrentDevice.Key, false);
                    }
                }

                int videoWidth = serviceModel.CurResolution.Width;
                int videoHeight = serviceModel.CurResolution.Height;
                // Format index 0 is the default. For USB recording on a main device, the index of
                // the first H.264 entry is used instead, compared in upper case.
                int videoformatkey = 0;
                if(App.DevieStateEnum == DevieStateEnum.USB)
                {
                    if ( CurrentCaptureType == CaptureType.Record)
                    {
                        if(item.VideoFormatCollection.Any(o => o.FormatName.ToUpper() == "H.264") && item.CurrentDevice.DeviceType == DeviceTypeEnum.Main)
                        {
                            var tempmodel = item.VideoFormatCollection.FirstOrDefault(o => o.FormatName.ToUpper() == "H.264");
                            videoformatkey = item.VideoFormatCollection.IndexOf(tempmodel);
                        }
                    }
                }
                // A failed open returns before any selection, drawing or layout state is updated
                // for the new camera.
                if (!item.OpenCamera(videoWidth, videoHeight, videoformatkey))
                {
                    return;
                }

                // Only the single-pane Normal preview makes this camera the globally selected
                // device and turns on its RGB drawing here.
                if (PreviewType == VisualPreviewEnum.Normal)
                {
                    CurVisualModel.Key = curDevice.Key;
                    DeviceListOps.Instance.SetRGBDrawStatus(curDevice.Key, true);
                    DeviceListOps.Instance.CurSelectedDevice = item;
                }
                SetSelectedFrame(curDevice.Key, item);
                var tempService = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
                tempService.UpdateViewToDev(curDevice.Key, GetIndexById(serviceModel.Uid));
                // After the switch the pane re-reads its frequency, clears 1:1 scale, and raises
                // isOpmationSize. Rotation is cleared and the aerial overlay follows the global
                // IsDisableAerial flag.
                serviceModel.GetFrequency();
                serviceModel.IsOneToOne = false;
                isOpmationSize = true;
                SetAerialVisible(!SoltaRix.Models.Visualizer.AerialModel.IsDisableAerial);
                isRotate = false;
            }
        }

        private void ShowFolderChecked(EventCommandParameter parameter)
        {
            // Column 1 shows the folder panel, and the quit button's top margin becomes 35.
            SHFolderCol = 1;
            QuitBtnMargin = new System.Windows.Thickness(0, 35, 0, 0);
        }

        private void HideFolderChecked(EventCommandParameter parameter)
        {
            // Hiding the folder moves the quit button to a top margin of 75 only in split-screen;
            // otherwise its margin is left unchanged.
            SHFolderCol = 0;
            if (isSplitScreen)
            {
                QuitBtnMargin = new Thickness(0, 75, 0, 0);
            }
        }

        private void VPFullScreenEvent(object sender, VPFullScreenEventArg e)
        {
            // Null-conditional access leaves subItem null when there are no models or sub-items,
            // and the sub-camera steps below are then skipped.
            var subItem = VisualizerModels?.FirstOrDefault()?.SubItems?.FirstOrDefault();
            switch (e.SoltarixDisplayType)
            {
                case Enums.SoltarixDisplayType.FullScreen:
                    FullSreenUCVisibility = Visibility.Visible;
                    AnglePathMargin = new Thickness(40, 0, 0, 0);
                    // In full screen the wider 60 left margin is used only while the view's
                    // toolbar button is checked; leaving full screen always resets to 20.
                    if (view != null && view.ShowToolBarBtn.IsChecked.Value)
                    {
                        SetToolBDMargin(new Thickness(60, 20, 20, 20));
                    }


                    IsOverScreen = true;

                    if (subItem != null && PIPCamera.IsSubCameraVisible)
                    {
                        // If the PIP sub-camera is visible, the first pane re-creates it from the
                        // first device, passing true for full screen; the Normal case passes
                        // false.
                        subItem.InitilizationSubCamera(DeviceListOps.Instance.DeviceList.FirstOrDefault(), true);
                    }

                    break;
                case Enums.SoltarixDisplayType.Normal:
                    FullSreenUCVisibility = Visibility.Collapsed;
                    AnglePathMargin = new Thickness(10, 0, 0, 0);
                    SetToolBDMargin(new Thickness(20, 20, 20, 20));
                    IsOverScreen = false;

                    if (subItem != null && PIPCamera.IsSubCameraVisible)
                    {
                        subItem.InitilizationSubCamera(DeviceListOps.Instance.DeviceList.FirstOrDefault(), false);
                    }

                    break;
            }
        }

        private void Loaded(EventCommandParameter parameter)
        {
            // Stores the VisualizerView from the command parameter; DarwTypeEvent later reads its
            // WhiteCanvasGrid.
            view = parameter.Parameter as VisualizerView;
            XPopIsStaysOpen = true;
            InitAerial();
            InitStopMotion();
        }
        /// <summary>
        /// Applies the margin to the first pane of the first model. Depending on the layout and
        /// model count, one more pane is also set: model 1 for top/bottom split with 2 models and
        /// for the unequal four-way split with 2 models, and model 2 for the equal four-way split
        /// with 4 models. Other combinations touch only the first pane. Exceptions are logged and
        /// swallowed.
        /// </summary>
        public void SetToolBDMargin(Thickness margin)
        {
            try
            {
                if (VisualizerModels != null && VisualizerModels.Count > 0)
                {
                    if (VisualizerModels[0].SubItems != null && VisualizerModels[0].SubItems.Count > 0)
                        VisualizerModels[0].SubItems.FirstOrDefault().ToolBDMargin = margin;

                    if (PreviewType == VisualPreviewEnum.TopBottomSplit && VisualizerModels.Count == 2)
                    {
                        VisualizerModels[1].SubItems.FirstOrDefault().ToolBDMargin = margin;
                    }
                    else if (PreviewType == VisualPreviewEnum.SameFourSplit && VisualizerModels.Count == 4)
                    {
                        VisualizerModels[2].SubItems.FirstOrDefault().ToolBDMargin = margin;
                    }
                    else if (PreviewType == VisualPreviewEnum.UnSameFourSplit && VisualizerModels.Count == 2)
                    {
                        VisualizerModels[1].SubItems.FirstOrDefault().ToolBDMargin = margin;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError("SetToolBDMargin eror:" + ex.Message + "\r\n" + ex.StackTrace);
            }

        }

        private void HideToolBar(EventCommandParameter parameter)
        {
            // Uses the same margins as VPFullScreenEvent: left 20 with the toolbar hidden, 60 with
            // it shown.
            SetToolBDMargin(new Thickness(20, 20, 20, 20));
        }

        private void ShowToolBar(EventCommandParameter parameter)
        {
            SetToolBDMargin(new Thickness(60, 20, 20, 20));
        }

        private void QuitFullScreen(EventCommandParameter parameter)
        {
            // Hides the quit button and restores the header. It then publishes a Normal display
            // type and a message hiding the full-screen control.
            QuitBtnVisible = Visibility.Collapsed;
            var visual = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel;
            visual.HeaderVisible = Visibility.Visible;
            EventAggregator<VPFullScreenEventArg>.Instance.Publish(this, new VPFullScreenEventArg { SoltarixDisplayType = Enums.SoltarixDisplayType.Normal });
            EventAggregator<FullScreenUCVitibilityArg>.Instance.Publish(this, new FullScreenUCVitibilityArg { IsShow = false });
        }

        /// <summary>
        /// Clears IsSelected on every sub-item, skipping a null model list or null SubItems.
        /// </summary>
        public void SetAllUnSelected()
        {
            if (VisualizerModels == null) return;
            foreach (var item in VisualizerModels)
            {
                if (item.SubItems != null)
                {
                    foreach (var sub in item.SubItems)
                    {
                        sub.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Switches the PIP sub-camera, but only while PIP is on and the change has both a removed
        /// and an added device. Devices are matched by VID and PID rather than key, so the first
        /// list entry with the same pair is taken.
        /// </summary>
        private void SubCameraSelectChanged(EventCommandParameter parameter)
        {
            var args = parameter.EventArgs as SelectionChangedEventArgs;
            if (args.RemovedItems.Count > 0 && args.AddedItems.Count > 0 &&
                ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsOpenPIP)
            {
                var preDev = args.RemovedItems[0] as DeviceModel;
                var curDev = args.AddedItems[0] as DeviceModel;

                var devices = DeviceListOps.Instance;
                //切换之前一定要关闭摄像头
                var tempPreMainDevice = devices.DeviceList?.Where(o => o.CurrentDevice.VID == preDev.VID && o.CurrentDevice.PID == preDev.PID).FirstOrDefault();
                var tempCurMainDevice = devices.DeviceList?.Where(o => o.CurrentDevice.VID == curDev.VID && o.CurrentDevice.PID == curDev.PID).FirstOrDefault();

                // Selecting a device equal to the previous one returns before any camera is
                // touched.
                if (preDev.Equals(curDev)) return;
                if (tempCurMainDevice == null) return;
                // The old sub-camera is closed only if it has a video frame and is not the main
                // camera of the current pane, which must keep running.
                if (tempPreMainDevice != null && tempPreMainDevice.VideoFrame != null && tempPreMainDevice.CurrentDevice.Key != CurVisualModel.Key)
                {
                    tempPreMainDevice.CloseCamera();
                    DeviceListOps.Instance.SetRGBDrawStatus(tempPreMainDevice.CurrentDevice.Key, false);
                }
                // Clears the last sub-camera frame before the new camera starts.
                PIPCamera.SubCameraFrame = null;
                if (tempCurMainDevice != null)
                {
                    // Sub-cameras always open at a fixed 640x480 with format index 0; a failed
                    // open is only logged.
                    if (!tempCurMainDevice.OpenCamera(640, 480, 0))
                    {
                        LogHelper.LogInfo("Visual switch subcamera to open");
                    }
                }

                if (tempCurMainDevice != null)
                {
                    DeviceListOps.Instance.SetRGBDrawStatus(tempCurMainDevice.CurrentDevice.Key, true);
                }
            }
        }

        public string byte2HexString(byte[] bytes)
        {
            var result = new StringBuilder();
            foreach (var item in bytes)
            {
                // Each byte becomes two lowercase hex digits, for example {0x0A, 0xFF} gives
                // "0aff". An empty array gives an empty string.
                result.AppendFormat("{0:x2}", item);

            }
            return result.ToString();
        }

        private void ReSetDevicesEvent(object sender, ReSetDevicesEventArg e)
        {
            //刷新间歇信息
            DeviceListOps.Instance.FrequencyCache = DeviceListOps.Instance.CurSelectedDevice.Frequency;
            // Copies the selected device's frequency into the cache on the calling thread;
            // everything after runs synchronously on the UI thread.
            var tempsender = sender as VideoManagerViewModel;


            Application.Current.Dispatcher.Invoke(() =>
            {
                // Non-USB connections return here, so for them only the frequency cache copy above
                // takes effect.
                if (App.DevieStateEnum != DevieStateEnum.USB)
                    return;
                //加载音频
                var setvm = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.SetViewModel;
                if (setvm != null)
                {
                    setvm.InitAudios();
                }


                //窗体大小自适应
                if (PreviewType == VisualPreviewEnum.Normal)
                {
                    isOpmationSize = true;
                    if (CurVisualModel != null)
                        SetAerialStatus(!SoltaRix.Models.Visualizer.AerialModel.IsDisableAerial, CurVisualModel.Key);
                }

                if (e.IsVideoShowing)
                {

                    // Per-device state is reset before MainDevices and the sub-camera list are
                    // rebuilt from the new devices.
                    ResetForDeviceChange();

                    MainDevices.Clear();
                    
                    if (e.Devices != null)
                    {
                        foreach (var item in e.Devices)
                        {
                            MainDevices.Add(item.CurrentDevice);
                        }
                    }
                  
                    // 画中画
                    PIPCamera.SubCameras.Clear();
                    // The list was just cleared, so LoadSubCameras adds every device in DeviceList
                    // in order, skipping only duplicates that compare equal.
                    LoadSubCameras();

                    var toolbar = ViewModelLocator.GetInstance().ToolBarViewModel;
                    //加载工具栏按钮
                    if (e.Devices != null && e.Devices.Count > 0)
                    {
                        toolbar.IsVisualToolEnabled = true;
                    }
                    //用于界面监听画中画开关
                    if (PIPCamera.SubCameras != null && PIPCamera.SubCameras.Count > 0)
                    {
                        // With sub-cameras present, the PIP-opened event is republished only if
                        // PIP was already on. With none, the PIP button is hidden.
                        if (toolbar.ToolBarParameter.IsOpenPIP)
                        {
                            EventAggregator<PIPChangedEventArg>.Instance.Publish(this, new PIPChangedEventArg() { IsOpen = true });
                        }
                    }
                    else
                    {
                        toolbar.ToolBarParameter.PIPBtnVisible = Visibility.Collapsed;
                    }



                    //用于界面显示相机
                    if (DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count > 0)
                    {
                        EventAggregator<VDeviceShowChangedEventArg>.Instance.Publish(this, new VDeviceShowChangedEventArg() { IsShow = true });
                        // IsVideoShowing becomes true only when DeviceList actually has devices,
                        // even if e.IsVideoShowing was set.
                        IsVideoShowing = true;
                    }


                    //工具栏使用可用模式
                    var commonMain = ViewModelLocator.GetInstance().CommonMainViewModel;
                    // A missing main view model returns early, which also skips the Normal-preview
                    // pane reset and the isRotate clear at the end of this lambda.
                    if (commonMain == null)
                        return;
                    var mainview = commonMain.MainViewModel;
                    if (mainview == null)
                        return;
                    mainview.IsGroupModelsEnabled = true;
                    mainview.IsTabEnabled = true;
                }
                else
                {
                    EventAggregator<VDeviceShowChangedEventArg>.Instance.Publish(this, new VDeviceShowChangedEventArg() { IsShow = false });
                    IsVideoShowing = false;
                }

                if (PreviewType == VisualPreviewEnum.Normal && VisualizerModels.Count > 0)
                {
                    // In Normal preview the first pane of the first model becomes the current pane
                    // again.
                    CurVisualModel = VisualizerModels[0].SubItems.FirstOrDefault();
                }


                isRotate = false;
            });
        }

        private void LoadSubCameras()
        {
            var ins = DeviceListOps.Instance;
            // A null or empty DeviceList adds nothing. Otherwise each device's CurrentDevice is
            // added unless an equal entry is already present.
            if (ins.DeviceList != null && ins.DeviceList.Count > 0)
            {
                foreach (var dev in ins.DeviceList)
                {
                    if (PIPCamera.SubCameras.Any(o => o.Equals(dev.CurrentDevice)))
                        continue;
                    PIPCamera.SubCameras.Add(dev.CurrentDevice);
                }
            }
        }


        private void MagnifierScaleChanged(object sender, VideoMagnifierScaleEventArg e)
        {
            MagnifierScale = e.MagnifierScale;
        }

        private void EraserWidthChanged(object sender, EraserWidthChangedArg e)
        {
            if (e != null)
                EraserWidth = e.EraserWidth;
        }

        private void MagnifierEvent(object sender, MagnifierEventArg e)
        {
            MagnifierVisibility = e.IsOpen ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }


        private void DrawBackEvent(object sender, DrawBackEventArg e)
        {
            // DrawCount never drops below zero.
            if (DrawCount > 0)
            {
                DrawCount--;
            }
        }

        private void DarwTypeEvent(object sender, DarwTypeEventArg e)
        {
            if (e != null)
            {
                // Colour and font family are replaced only when given, and size only when
                // non-zero, so a partial update keeps the other current values.
                if (e.DrawColor != null)
                {
                    DrawColor = e.DrawColor;
                }
                if (e.DrawSize != 0)
                {
                    DrawWidth = e.DrawSize;
                }
                if (e.CurFontFamily != null)
                {
                    CurFontFamily = e.CurFontFamily;
                }

                UIElement lastElement = null;
                // When the whiteboard is not shown, the visible canvases are hidden while the
                // settings change and shown again afterwards. With several children, all visible
                // ones are hidden but only the last one found is restored. With a single child,
                // that child ends up visible.
                if (WhiteCanvasVisible != Visibility.Visible)
                {
                    if (view.WhiteCanvasGrid.Children.Count > 1)
                    {
                        foreach (var item in view.WhiteCanvasGrid.Children)
                        {
                            if (((UIElement)item).Visibility == Visibility.Visible)
                            {
                                ((UIElement)item).Visibility = Visibility.Hidden;
                                lastElement = (UIElement)item;
                            }
                        }
                    }
                    else
                    {
                        if (view.WhiteCanvasGrid.Children.Count > 0)
                        {
                            view.WhiteCanvasGrid.Children[0].Visibility = Visibility.Hidden;
                        }
                    }
                }


                IsFontBold = e.IsBold;
                IsFontItalics = e.IsItalics;
                IsFontUnderLine = e.IsUnderLine;
                DrawType = e.DrawType;
                DisappearTime = e.DisappearTime;
                // Move turns canvas editing off; every other draw type turns it on.
                if (e.DrawType == DrawTypeEnum.Move)
                {
                    IsCanvasEdit = false;
                }
                else
                {
                    IsCanvasEdit = true;
                }



                if (WhiteCanvasVisible != Visibility.Visible)
                {
                    if (lastElement != null)
                    {
                        lastElement.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        if (view.WhiteCanvasGrid.Children.Count > 0)
                        {
                            view.WhiteCanvasGrid.Children[0].Visibility = Visibility.Visible;
                        }
                    }
                }
            }
        }


        private void EllispeMaskClose(object e)
        {
            // Both mask close handlers only uncheck the toolbar mask button.
            var model = ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter;
            model.IsCheckedMask = false;
        }

        private void FigureMaskClose(object e)
        {
            var model = ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter;
            model.IsCheckedMask = false;
        }


        private void MaskStatusChangedEvent(object sender, MaskStatusChangedEventArg e)
        {
            // Opening any mask turns canvas editing off, even for an unlisted type. Each listed
            // type shows exactly its own overlay and collapses the other five.
            if (e.IsOpen)
            {
                IsCanvasEdit = false;
                #region
                switch (e.MaskType)
                {
                    case Enums.VP.MaskEnum.RectMask:
                        FigureMaskVisible = System.Windows.Visibility.Visible;
                        LeftMaskVisible = System.Windows.Visibility.Collapsed;
                        RightMaskVisible = System.Windows.Visibility.Collapsed;
                        UpMaskVisible = System.Windows.Visibility.Collapsed;
                        DownMaskVisible = System.Windows.Visibility.Collapsed;
                        EllispeMaskVisible = System.Windows.Visibility.Collapsed;
                        break;
                    case Enums.VP.MaskEnum.UpMask:
                        FigureMaskVisible = System.Windows.Visibility.Collapsed;
                        LeftMaskVisible = System.Windows.Visibility.Collapsed;
                        RightMaskVisible = System.Windows.Visibility.Collapsed;
                        UpMaskVisible = System.Windows.Visibility.Visible;
                        DownMaskVisible = System.Windows.Visibility.Collapsed;
                        EllispeMaskVisible = System.Windows.Visibility.Collapsed;
                        break;
                    case Enums.VP.MaskEnum.DownMask:
                        FigureMaskVisible = System.Windows.Visibility.Collapsed;
                        LeftMaskVisible = System.Windows.Visibility.Collapsed;
                        RightMaskVisible = System.Windows.Visibility.Collapsed;
                        UpMaskVisible = System.Windows.Visibility.Collapsed;
                        DownMaskVisible = System.Windows.Visibility.Visible;
                        EllispeMaskVisible = System.Windows.Visibility.Collapsed;
                        break;
                    case Enums.VP.MaskEnum.LeftMask:
                        FigureMaskVisible = System.Windows.Visibility.Collapsed;
                        LeftMaskVisible = System.Windows.Visibility.Visible;
                        RightMaskVisible = System.Windows.Visibility.Collapsed;
                        UpMaskVisible = System.Windows.Visibility.Collapsed;
                        DownMaskVisible = System.Windows.Visibility.Collapsed;
                        EllispeMaskVisible = System.Windows.Visibility.Collapsed;
                        break;
                    case Enums.VP.MaskEnum.RightMask:
                        FigureMaskVisible = System.Windows.Visibility.Collapsed;
                        LeftMaskVisible = System.Windows.Visibility.Collapsed;
                        RightMaskVisible = System.Windows.Visibility.Visible;
                        UpMaskVisible = System.Windows.Visibility.Collapsed;
                        DownMaskVisible = System.Windows.Visibility.Collapsed;
                        EllispeMaskVisible = System.Windows.Visibility.Collapsed;
                        break;
                    case Enums.VP.MaskEnum.EllispeMask:
                        FigureMaskVisible = System.Windows.Visibility.Collapsed;
                        LeftMaskVisible = System.Windows.Visibility.Collapsed;
                        RightMaskVisible = System.Windows.Visibility.Collapsed;
                        UpMaskVisible = System.Windows.Visibility.Collapsed;
                        DownMaskVisible = System.Windows.Visibility.Collapsed;
                        EllispeMaskVisible = System.Windows.Visibility.Visible;
                        break;
                    // An unlisted mask type leaves every overlay visibility unchanged.
                    default:
                        break;
                }
                #endregion
            }
            else
            {
                #region
                // Closing collapses all six mask overlays.
                FigureMaskVisible = System.Windows.Visibility.Collapsed;
                LeftMaskVisible = System.Windows.Visibility.Collapsed;
                RightMaskVisible = System.Windows.Visibility.Collapsed;
                UpMaskVisible = System.Windows.Visibility.Collapsed;
                DownMaskVisible = System.Windows.Visibility.Collapsed;
                EllispeMaskVisible = System.Windows.Visibility.Collapsed;
                #endregion
            }

        }

        

        private void VideoFocusStateChangedEvent(object sender, VideoFocusStateChangedEventArg e)
        {
            var item = GetItemById(e.FormUid);

            if (item != null)
            {
                // The focus indicator shows only while the state is Focusing.
                if (e.State == FocusStateEnum.Focusing)
                {
                    item.FocusVisibility = Visibility.Visible;
                }
                else
                {
                    item.FocusVisibility = Visibility.Collapsed;
                }

                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Asks WPF on the UI thread to re-evaluate command CanExecute, so buttons that
                    // depend on the focus state refresh.
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }

        private void Fous(object e)
        {
            var key = e as string;
            var item = GetItemById(key);
            if (item != null)
            {
                // Focuses the device whose key matches the pane's key; if none matches, null is
                // passed to Focus.
                SoltaRix.ViewModels.VideoManager.DeviceOpManager.Focus(DeviceListOps.Instance.DeviceList?.Where(o => o.CurrentDevice.Key == item.Key).FirstOrDefault(), key);
            }
        }

        private void FitScreen(object e)
        {
            var key = e as string;
            var item = GetItemById(key);
            if (item != null)
            {
                // item.Key must be a valid index into DeviceList, for example Key 2 needs at least
                // 3 devices; otherwise nothing happens.
                if (item.Key >= 0 && DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count >= (item.Key + 1))
                {
                    var tempmain = DeviceListOps.Instance.DeviceList[item.Key];
                    // In 1:1 mode the view is set to its original size. Otherwise the
                    // original-size flag is cleared and the fitted size is applied.
                    if (item.IsOneToOne)
                    {
                        item.SetViewOrignal(tempmain.CurrentDevice.Key, true);
                    }
                    else
                    {
                        item.SetViewOrignal(tempmain.CurrentDevice.Key, false);
                        item.SetViewOpmation(tempmain.CurrentDevice.Key);
                    }
                }
            }
        }

    }
}
