/*
 * Switches the visualizer between split screen, single visualizer and whiteboard by toggling view,
 * toolbar and navigation visibility. When split screen is left, its layout is saved in SplitCache,
 * and it is replayed on return. UpdateSplitStatus opens the cameras that the restored tiles refer
 * to, sets Row and Col for the preview layout and rebuilds the tiles. SwitchToVideo binds a tile
 * to an opened device, or else the first device, and copies the device's identity and capabilities
 * onto the tile model. It then asks the render service to show video at the tile's flat index from
 * GetIndexById. SelectResolution pushes a tile's chosen resolution to its device and to every tile
 * on that device, then reapplies view settings.
 */
namespace SoltaRix.ViewModels.Visualizer
{
    using SoltaRix.EventHandlers.VisualizerPanel;
    using SoltaRix.ViewModels.VideoManager;
    using SoltaRix.Views;
    using MToolKit.MVVM.Framework;
    using MToolkit.Log;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;


    public partial class VisualizerViewModel : BaseViewModel, ISizeOptionModel
    {
        /// <summary>
        /// Works in two passes: a loop opens the cameras that video items need, then a switch turns
        /// the preview type into a grid size and rebuilds the tiles. Example: SameFourSplit gives
        /// Row 2, Col 2 through UpdateToSameScreenType. UnSameThreeSplit gives Row 1, Col 2 and
        /// goes through UpdateToUnSameScreenType instead.
        /// </summary>
        private void UpdateSplitStatus(SoltaRix.Enums.VP.VisualPreviewEnum visualPreviewm, System.Collections.Generic.List<SoltaRix.Models.Visualizer.VisualizerModel> items)
        {
            //分屏摄像头开启
            foreach (Models.Visualizer.VisualizerModel item in items)
            {
                // Only items flagged as video look for a camera; any other item is passed over.
                if (item.IsVideoModel)
                {
                    var currentMainDevice = DeviceListOps.Instance.CurSelectedDevice;
                    // An item whose PID and VID both equal the selected device's is skipped; a
                    // mismatch in either one leads to the lookup below.
                    if (item.DevicePid != currentMainDevice.CurrentDevice.PID || item.DeviceVid != currentMainDevice.CurrentDevice.VID)
                    {
                        // Takes the first listed device whose PID and VID both match; with no
                        // match FirstOrDefault yields null and nothing is opened.
                        var mainDevice = DeviceListOps.Instance.DeviceList.Where(x => x.CurrentDevice.PID == item.DevicePid && x.CurrentDevice.VID == item.DeviceVid).FirstOrDefault();
                        if (mainDevice != null && !mainDevice.IsDeviceOpened)
                        {
                            // Opens with zero for all three arguments, unlike SwitchToVideo, which
                            // passes the saved width and height.
                            mainDevice.OpenCamera(0, 0, 0);
                        }
                    }
                }
            }
            // In every case that rebuilds, Row and Col are assigned before the rebuild helper is
            // called.
            switch (visualPreviewm)
            {
                case Enums.VP.VisualPreviewEnum.LeftRightSplit:
                    this.Row = 1;
                    this.Col = 2;
                    UpdateToSameScreenType(items);
                    break;
                case Enums.VP.VisualPreviewEnum.TopBottomSplit:
                    this.Row = 2;
                    this.Col = 1;
                    UpdateToSameScreenType(items);
                    break;
                case Enums.VP.VisualPreviewEnum.SameThreeSplit:
                    this.Row = 1;
                    this.Col = 3;
                    UpdateToSameScreenType(items);
                    break;
                // The unequal layouts use a smaller grid than their tile count suggests: three
                // tiles on 1x2 here and four tiles on 2x1 below, both built by
                // UpdateToUnSameScreenType.
                case Enums.VP.VisualPreviewEnum.UnSameThreeSplit:
                    this.Row = 1;
                    this.Col = 2;
                    UpdateToUnSameScreenType(items);
                    break;
                case Enums.VP.VisualPreviewEnum.SameFourSplit:
                    this.Row = 2;
                    this.Col = 2;
                    UpdateToSameScreenType(items);
                    break;
                case Enums.VP.VisualPreviewEnum.UnSameFourSplit:
                    this.Row = 2;
                    this.Col = 1;
                    UpdateToUnSameScreenType(items);
                    break;
                // Normal resets to one cell and adds a single main frame, so here items matter
                // only for the camera-opening loop above.
                case Enums.VP.VisualPreviewEnum.Normal:
                    this.Row = 1;
                    this.Col = 1;
                    AddOneMainFrame();
                    break;
                // Any other preview value leaves Row, Col and the tiles untouched, although the
                // loop may already have opened cameras.
                default:
                    break;
            }
        }

        /// <summary>
        /// Sizes the split-line overlay. Index 1 gives 2 rows by 1 column, and Index 2 gives 1 row
        /// by 2 columns. Any other index gives a square grid whose side is the square root of Num
        /// truncated to int. Num 9 gives 3x3, and Num 6 gives 2x2 while six entries are still added
        /// below.
        /// </summary>
        private void SplitGridNumChangedEvent(object sender, SplitGridNumChangedEventArg e)
        {
            if (e.IsOpen)
            {
                if (e.Index == 1)
                {
                    this.SplitLineRows = 2;
                    this.SplitLineCols = 1;
                }
                else if (e.Index == 2)
                {
                    this.SplitLineCols = 2;
                    this.SplitLineRows = 1;
                }
                else
                {
                    this.SplitLineRows = (int)Math.Sqrt(e.Num);
                    this.SplitLineCols = (int)Math.Sqrt(e.Num);
                }
                // Clearing first makes the entry count equal e.Num instead of growing across
                // events; each entry is an empty-string placeholder.
                this.SplitLineModels.Clear();
                for (int i = 0; i < e.Num; i++)
                {
                    this.SplitLineModels.Add(string.Empty);
                }
            }
            else
            {
                // Closing removes every split line but leaves SplitLineRows and SplitLineCols at
                // their last values.
                this.SplitLineModels.Clear();
            }
        }

        /// <summary>
        /// 关闭放大镜
        /// </summary>
        public void CloseMagifer(object e)
        {
            // Clears the toolbar's magnifier flag, then publishes a MagnifierEventArg with IsOpen
            // false and a null sender so subscribers close the magnifier; the parameter e is not
            // read.
            var toolbarModel = ViewModelLocator.GetInstance().ToolBarViewModel;
            toolbarModel.ToolBarParameter.IsOpenMagnifier = false;
            EventAggregator<MagnifierEventArg>.Instance.Publish(
                  null,
                  new MagnifierEventArg()
                  {
                      IsOpen = false,
                  });
        }

        /// <summary>
        /// Each navigation change first runs a shared reset: it clears the rotate flag, forces
        /// Normal capture, shows the PIP button only with more than one device on USB, and shows
        /// the sub camera when PIP is open. navigationCache holds the mode being left, so a move
        /// out of split screen can save its layout before the field is overwritten.
        /// </summary>
        private void VPNavigationSelectedChanged(object sender, VPNavigationSelectedChangedArg e)
        {
            var toolbarModel = ViewModelLocator.GetInstance().ToolBarViewModel;
            var navigationModel = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel;
            isRotate = false;
            this.SetCaptureType(Enums.VP.CaptureType.Normal);
            if (DeviceListOps.Instance.DeviceList.Count > 1 && App.DevieStateEnum == Enums.VP.DevieStateEnum.USB)
            {
                toolbarModel.ToolBarParameter.PIPBtnVisible = Visibility.Visible;
            }
            else
            {
                toolbarModel.ToolBarParameter.PIPBtnVisible = Visibility.Collapsed;
            }
            // The split-screen case below hides the sub camera again, so this only lasts for the
            // other modes.
            if (PIPCamera != null && toolbarModel.ToolBarParameter.IsOpenPIP)
            {
                PIPCamera.IsSubCameraVisible = true;
            }
            switch (e.NavigationEnum)
            {
                // Split screen turns off aerial, area capture and the split grid. It swaps the
                // custom ink canvas for the split ink canvas and stops hand detection and hand
                // writing. It resets the aerial angle and then restores a cached layout or
                // announces that split opened.
                case Enums.VP.VPNavigationEnum.SplitScreen:
                    navigationCache = Enums.VP.VPNavigationEnum.SplitScreen;
                    this.SetAerialStatus(false, CurVisualModel.Key);
                    this.isSplitScreen = true;
                    this.IsWhiteBorder = false;
                    this.XPopIsStaysOpen = true;
                    this.AreaCaptureVisible = Visibility.Collapsed;
                    this.SplitGirdVisible = Visibility.Collapsed;
                    this.view.SHToolBarGrid.Visibility = Visibility.Visible;
                    this.view.InnerSHFolderGrid.Visibility = Visibility.Visible;
                    this.WhiteCanvasVisible = Visibility.Collapsed;
                    this.view.LoadingControl.Visibility = Visibility.Visible;
                    this.MainGridBackground = new SolidColorBrush() { Color = Colors.Black, Opacity = 0.01 };
                    if (PIPCamera != null)
                    {
                        PIPCamera.IsSubCameraVisible = false;
                    }
                    toolbarModel.ToolBarParameter.PIPBtnVisible = Visibility.Collapsed;
                    toolbarModel.ToolBtnVisible = Visibility.Collapsed;
                    toolbarModel.ToolBarParameter.IsMoveChecked = true;
                    toolbarModel.ToolBarParameter.SplitGirdVisible = Visibility.Collapsed;
                    toolbarModel.SetMoveModel();
                    this.HideWhiteBorderCanvas();
                    navigationModel.FullViusalVisible = Visibility.Visible;
                    navigationModel.MalCaptureVisible = Visibility.Collapsed;
                    this.SwitchToNormalCapture();
                    /* 分屏状态下手写板添加 */
                    this.CustomInkCanvasVisibility = System.Windows.Visibility.Collapsed;
                    this.SplitInkCanvasVisibility = System.Windows.Visibility.Visible;
                    SoltaRix.Services.VisualizerNavigation.HandDetectSvc.Instance.StopDectect();
                    DeviceListOps.Instance.SetHandWrite(false);
                    isDisableSoftMove = false;
                    this.SetBtnSoftPTZDisable(false);
                    AerialModel.Angle = 0;
                    Dictionary<Enums.VP.VisualPreviewEnum, List<Models.Visualizer.VisualizerModel>> cache;
                    // A layout saved by AddSplitCache is dequeued and replayed, which empties the
                    // queue until the next save. With nothing cached, a SplitStatusChangedEventArg
                    // with IsOpen true is published instead, and its subscribers take over.
                    if (this.SplitCache.TryDequeue(out cache))
                    {
                        this.ClearAllModes();
                        // The cached dictionary is keyed by the preview type that was in effect
                        // when the layout was saved; FirstOrDefault takes that key.
                        var key = cache.Keys.FirstOrDefault();
                        List<SoltaRix.Models.Visualizer.VisualizerModel> items = cache[key];
                        UpdateSplitStatus(key, items);
                        // With the toolbar toggle checked, the toolbar margin becomes 60 on the
                        // left and 20 on the other sides.
                        if (this.view != null && this.view.ShowToolBarBtn.IsChecked.Value)
                        {
                            this.SetToolBDMargin(new Thickness(60, 20, 20, 20));
                        }
                        // SplitCacheEnum is the same value AddSplitCache used as the cache key, so
                        // PreviewType matches the restored layout.
                        this.PreviewType = this.SplitCacheEnum;
                    }
                    else
                    {
                        EventAggregator<SplitStatusChangedEventArg>.Instance.Publish(
                           this,
                           new SplitStatusChangedEventArg()
                           {
                               IsOpen = true
                           });
                    }
                    break;
                // Visualizer mode shows the split grid and the custom ink canvas again, saves the
                // split layout when leaving split screen and publishes that split closed. It makes
                // the first sub item of the first group current again.
                case Enums.VP.VPNavigationEnum.Visualizer:
                    this.isSplitScreen = false;
                    this.IsWhiteBorder = false;
                    this.XPopIsStaysOpen = true;
                    this.AreaCaptureVisible = Visibility.Collapsed;
                    this.SplitGirdVisible = Visibility.Visible;
                    this.CustomInkCanvasVisibility = System.Windows.Visibility.Visible;
                    this.SplitInkCanvasVisibility = System.Windows.Visibility.Collapsed;
                    this.view.SHToolBarGrid.Visibility = Visibility.Visible;
                    this.view.InnerSHFolderGrid.Visibility = Visibility.Visible;
                    this.WhiteCanvasVisible = Visibility.Collapsed;
                    this.view.LoadingControl.Visibility = Visibility.Visible;
                    this.MainGridBackground = new SolidColorBrush() { Color = Colors.Black, Opacity = 0.01 };
                    // This check has to come before navigationCache is overwritten on the next
                    // line; afterwards it could never see SplitScreen.
                    if (this.navigationCache == Enums.VP.VPNavigationEnum.SplitScreen)
                    {
                        this.AddSplitCache();
                    }
                    navigationCache = Enums.VP.VPNavigationEnum.Visualizer;
                    EventAggregator<SplitStatusChangedEventArg>.Instance.Publish(
                         this,
                         new SplitStatusChangedEventArg()
                         {
                             IsOpen = false
                         });
                    toolbarModel.ToolBtnVisible = Visibility.Visible;
                    toolbarModel.ToolBarParameter.IsVisualSplitChecked = false;
                     // An IsHideSwitchTool value of 1 collapses the switch tool; any other value
                     // shows it.
                     toolbarModel.SwitchToolVisible = App.SoftwareModel.IsHideSwitchTool == 1? Visibility.Collapsed: Visibility.Visible;
                    toolbarModel.ToolBarParameter.SplitGirdVisible = Visibility.Visible;
                    toolbarModel.ToolBarParameter.IsMoveChecked = true;
                    toolbarModel.SetMoveModel();
                    this.view.CustomInkCanvas.SetDrawTypeParameter(this.DrawType);
                    this.HideWhiteBorderCanvas();
                    // Takes the first sub item of the first group; CurVisualModel.Key is read
                    // right after, so this relies on at least one group holding a sub item.
                    Models.Visualizer.VisualizerModel hSourceModel = VisualizerModels.FirstOrDefault()?.SubItems.FirstOrDefault();
                    CurVisualModel = hSourceModel;
                    isOpmationSize = true;
                    // Aerial is turned on for the current key unless the static
                    // AerialModel.IsDisableAerial is set.
                    SetAerialStatus(!Models.Visualizer.AerialModel.IsDisableAerial, CurVisualModel.Key);
                    navigationModel.FullViusalVisible = Visibility.Collapsed;
                    navigationModel.MalCaptureVisible = Visibility.Visible;
                    // Restores the capture type kept in CurrentCaptureType, undoing the Normal set
                    // at the top of the method.
                    this.SetCaptureType(this.CurrentCaptureType);
                    break;
                // Whiteboard mode turns off capture aids, hand detection and aerial, and hides
                // both ink canvases and the toolbar grid. It shows the white canvas and selects
                // the pen, clearing mask and magnifier. The first page is built only if none
                // exists.
                case Enums.VP.VPNavigationEnum.Whiteboard:
                    navigationModel.FullViusalVisible = Visibility.Collapsed;
                    navigationModel.MalCaptureVisible = Visibility.Collapsed;
                    this.SwitchToNormalCapture();
                    SoltaRix.Services.VisualizerNavigation.HandDetectSvc.Instance.StopDectect();
                    DeviceListOps.Instance.SetHandWrite(false);
                    isDisableSoftMove = false;
                    this.SetAerialStatus(false, CurVisualModel.Key);
                    this.isSplitScreen = false;
                    this.IsWhiteBorder = true;
                    this.XPopIsStaysOpen = false;
                    this.SplitGirdVisible = Visibility.Collapsed;
                    this.CustomInkCanvasVisibility = System.Windows.Visibility.Collapsed;
                    this.SplitInkCanvasVisibility = System.Windows.Visibility.Collapsed;
                    this.view.SHToolBarGrid.Visibility = Visibility.Hidden;
                    this.WhiteCanvasVisible = Visibility.Visible;
                    this.view.LoadingControl.Visibility = Visibility.Hidden;
                    toolbarModel.ToolBtnVisible = Visibility.Collapsed;
                    toolbarModel.ToolBarParameter.SplitGirdVisible = Visibility.Collapsed;
                    toolbarModel.ToolBarParameter.IsPenChecked = true;
                    toolbarModel.ToolBarParameter.IsCheckedMask = false;
                    toolbarModel.ToolBarParameter.IsOpenMagnifier = false;
                    toolbarModel.SetPen();
                    this.view?.CustomInkCanvas.HideLasso();
                    // A page is built only when WhiteCanvasGrid has no children, so returning to
                    // the whiteboard keeps existing pages. The same grid-line brush backs both the
                    // new canvas and the white-border panel's model.
                    if (this.view != null && this.view.WhiteCanvasGrid.Children.Count <= 0)
                    {
                        var viewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
                        VisualBrush brush = new VisualBrush();
                        Image back = new Image();
                        back.Stretch = Stretch.None;
                        // The brush shows the application resource GridLineBack as an unstretched
                        // image.
                        back.Source = (System.Windows.Media.ImageSource)System.Windows.Application.Current.Resources["GridLineBack"];
                        brush.Visual = back;
                        this.AddOneCanvas(brush);
                        if (viewModel != null)
                        {
                            WhiteBorderPanelViewModel whiteModel = viewModel.VisualMainViewModel.WhiteBorderPanelViewModel;
                            whiteModel?.AddOneWhiteBorderModel(brush);
                        }
                    }
                    // Same save-on-leave as in the Visualizer case, done before navigationCache
                    // changes.
                    if (this.navigationCache == Enums.VP.VPNavigationEnum.SplitScreen)
                    {
                        this.AddSplitCache();
                    }
                    navigationCache = Enums.VP.VPNavigationEnum.Whiteboard;
                    break;
            }
        }

        /// <summary>
        /// Keeps a single saved split layout instead of growing the queue. If an entry exists, its
        /// dictionary is dequeued, cleared, refilled with SplitCacheEnum mapped to GetTmps() and
        /// enqueued again. If the queue is empty, a new dictionary is created and enqueued.
        /// </summary>
        private void AddSplitCache()
        {
            if (this.SplitCache.Count > 0)
            {
                Dictionary<Enums.VP.VisualPreviewEnum, List<Models.Visualizer.VisualizerModel>> cache;
                this.SplitCache.TryDequeue(out cache);
                cache.Clear();
                cache.Add(SplitCacheEnum, GetTmps());
                this.SplitCache.Enqueue(cache);
            }
            else
            {
                Dictionary<Enums.VP.VisualPreviewEnum, List<Models.Visualizer.VisualizerModel>> cache = new Dictionary<Enums.VP.VisualPreviewEnum, List<Models.Visualizer.VisualizerModel>>();
                cache.Add(SplitCacheEnum, GetTmps());
                this.SplitCache.Enqueue(cache);
            }
        }

        /// <summary>
        /// Closes every opened device whose key differs from the key of the first sub item of the
        /// first group. First() requires at least one group and one sub item.
        /// </summary>
        private void CloseOtherDevice()
        {
            int key = VisualizerModels.First().SubItems.First().Key;
            foreach (var item in DeviceListOps.Instance.DeviceList)
            {
                if (item.IsDeviceOpened && item.CurrentDevice.Key != key)
                {
                    item.CloseCamera();
                }
            }
        }

        /// <summary>
        /// Walks WhiteCanvasGrid's children and hides the lasso on each Border whose child is a
        /// CustomInkCanvas; other children are skipped, and nothing happens without a view.
        /// </summary>
        private void HideWhiteBorderCanvas()
        {
            if (this.view != null)
            {
                foreach (var item in this.view.WhiteCanvasGrid.Children)
                {
                    Border border = item as Border;
                    if (border == null)
                    {
                        continue;
                    }
                    if (border.Child is Controls.CustomInkCanvas)
                    {
                        Controls.CustomInkCanvas v = border.Child as Controls.CustomInkCanvas;
                        v.HideLasso();
                    }
                }
            }
        }

        /// <summary>
        /// Builds one whiteboard page: a Border painted with the given brush that holds a
        /// transparent CustomInkCanvas, both sized to ItemsGrid by bindings. The header is
        /// collapsed and the main view laid out before building, and the saved header visibility is
        /// put back at the end.
        /// </summary>
        private void AddOneCanvas(object brush)
        {
            var viewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            Visibility bakVilible = viewModel.VisualMainViewModel.HeaderVisible;
            viewModel.VisualMainViewModel.HeaderVisible = Visibility.Collapsed;
            ViewModelLocator.MainViewInstance.UpdateLayout();

            Controls.CustomInkCanvas drawCanvas = new Controls.CustomInkCanvas();
            Border draw = new Border();
            // Only a SolidColorBrush or a VisualBrush becomes the background; any other object
            // leaves the Border's background unset.
            if (brush is SolidColorBrush)
            {
                draw.Background = (SolidColorBrush)brush;
            }
            else if (brush is VisualBrush)
            {
                draw.Background = (VisualBrush)brush;
            }
            drawCanvas.Background = Brushes.Transparent;//画布透明，显示页的底色
            draw.Child = drawCanvas;
            // ElementName bindings find ItemsGrid by name, so page width and height follow its
            // actual size as it changes.
            draw.SetBinding(Border.WidthProperty, new Binding("ActualWidth") { ElementName = "ItemsGrid" });
            draw.SetBinding(Border.HeightProperty, new Binding("ActualHeight") { ElementName = "ItemsGrid" });
            this.view.WhiteCanvasGrid.Children.Add(draw);
            // A PIPContorl is placed inside every new page canvas.
            drawCanvas.Children.Add(new Controls.CustomControls.PIPContorl());
            drawCanvas.IsHitTestVisible = true;
            drawCanvas.SetBinding(Controls.CustomInkCanvas.WidthProperty, new Binding("ActualWidth") { ElementName = "ItemsGrid" });
           drawCanvas.SetBinding(Controls.CustomInkCanvas.HeightProperty, new Binding("ActualHeight") { ElementName = "ItemsGrid" });
            // Path-only bindings resolve against the canvas's DataContext, so color, draw type,
            // width, font, eraser, count and disappear time follow whatever object supplies that
            // context.
            drawCanvas.SetBinding(Controls.CustomInkCanvas.DrawColorProperty, "DrawColor");
            drawCanvas.SetBinding(Controls.CustomInkCanvas.DrawTypeProperty, "DrawType");
            drawCanvas.SetBinding(Controls.CustomInkCanvas.DrawWidthProperty, "DrawWidth");
            drawCanvas.SetBinding(Controls.CustomInkCanvas.CurFontFamilyProperty, "CurFontFamily");
            drawCanvas.SetBinding(Controls.CustomInkCanvas.IsFontBoldProperty, "IsFontBold");
            drawCanvas.SetBinding(Controls.CustomInkCanvas.IsFontItalicsProperty, "IsFontItalics");
            drawCanvas.SetBinding(Controls.CustomInkCanvas.IsFontUnderLineProperty, "IsFontUnderLine");
            drawCanvas.SetBinding(Controls.CustomInkCanvas.EraserWidthProperty, "EraserWidth");
            drawCanvas.SetBinding(Controls.CustomInkCanvas.DrawCountProperty, "DrawCount");
            drawCanvas.SetBinding(Controls.CustomInkCanvas.DisappearTimeProperty, "DisappearTime");
            // Z-index 1 draws the page above siblings left at the default of 0.
            System.Windows.Controls.Panel.SetZIndex(draw, 1);
            viewModel.VisualMainViewModel.HeaderVisible = bakVilible;
        }


        /// <summary>
        /// Returns the position of a sub item counted across all groups in order, skipping groups
        /// whose SubItems is null. Example: with groups of 2 and 3 sub items, the second item of
        /// the second group returns 3. It returns -1 when no Uid matches or VisualizerModels is
        /// null.
        /// </summary>
        private int GetIndexById(string id)
        {
            int res = -1;
            int i = 0;
            if (this.VisualizerModels != null)
            {
                for (int j = 0; j < this.VisualizerModels.Count; j++)
                {
                    if (this.VisualizerModels[j].SubItems != null)
                    {
                        foreach (var item in this.VisualizerModels[j].SubItems)
                        {
                            if (item.Uid == id)
                            {
                                return i;
                            }
                            i++;
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Treats the parameter's string form as a tile Uid. Returns early with no devices, no
        /// first sub item or no matching tile. Otherwise it binds the tile to a device and starts
        /// video there.
        /// </summary>
        private void SwitchToVideo(object e)
        {
            isRotate = false;
            string selectedID = e.ToString();
            SoltaRix.Models.Visualizer.VisualizerModel model = this.GetItemById(selectedID);
            System.Collections.ObjectModel.ObservableCollection<MainDevice> devicelist = DeviceListOps.Instance.DeviceList;
            if (devicelist == null || devicelist.Count <= 0) return;
            Models.Visualizer.VisualizerModel hSourceModel = VisualizerModels?.FirstOrDefault().SubItems?.FirstOrDefault();
            if (hSourceModel == null) return;
            if (model == null) return;
            // An already opened device is preferred so a running stream is reused; otherwise the
            // first device in the list is taken.
            MainDevice tdevice = devicelist.FirstOrDefault<MainDevice>(x => x.IsDeviceOpened) ?? devicelist.First();
            if (!tdevice.IsDeviceOpened)
            {
                // Opens the camera at the width and height stored under Key_PreWidth and
                // Key_PreHeight by LastSettingHelper.
                int with = Helpers.LastSettingHelper.ReadValue<int>("Key_PreWidth");
                int height = Helpers.LastSettingHelper.ReadValue<int>("Key_PreHeight");
                tdevice.OpenCamera(with, height, 0);
            }
            var render = IocContainer.Resolve<ViewModels.Services.Visualizer.IRenderVisulizerOptionSvc>();
            Models.Visualizer.VisualizerModel itemModel = null;

            // With the SDL2 render service, the tile is replaced in its group by an
            // SDLRenderVisualModel built from a clone, at the same index. The inner break stops
            // iterating that group right after it is modified. Any other render service keeps the
            // original model.
            if (render is ViewModels.Services.Visualizer.SDL2RenderVisualizerSvc)
            {
                itemModel = Models.Visualizer.SDLRenderVisualModel.CreateByParent(model.Clone());
                foreach (var item in this.VisualizerModels)
                {
                    if (item.SubItems != null)
                    {
                        foreach (var unitem in item.SubItems)
                        {
                            if (unitem.Uid == model.Uid)
                            {
                                int index = item.SubItems.IndexOf(unitem);
                                // Removing by the original reference and inserting at its recorded
                                // index keeps the tile's place in the group.
                                item.SubItems.Remove(model);
                                item.SubItems.Insert(index, itemModel);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                itemModel = model;
            }

            if (itemModel == null) return;

            // The copied PID and VID are what UpdateSplitStatus and SelectResolution later match
            // on; each support flag becomes Visible when true and Collapsed when false.
            itemModel.DevicePid = tdevice.CurrentDevice.PID;
            itemModel.DeviceVid = tdevice.CurrentDevice.VID;
            itemModel.LampVisible = tdevice.IsSupportLamp ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            itemModel.BackLightVisible = tdevice.IsSupportBackLight ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            itemModel.BrightnessVisible = tdevice.IsSupportBrightness ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            itemModel.IsDeviceScale = tdevice.IsDeviceScale;
            itemModel.Key = tdevice.CurrentDevice.Key;
            itemModel.SDevie = tdevice.CurrentDevice;
            itemModel.IsShowFous = tdevice.IsFocusAvailability;
            itemModel.Resolutions = tdevice.ResolutionCollection;
            itemModel.CurResolution = tdevice.CurrentResolution;
            itemModel.IsVideoModel = true;
            itemModel.IsSupportFrequency = tdevice.IsSupportFrequency;
            itemModel.IsEmpty = false;
            // A device Frequency of 1 maps to FiveTiHZ; every other value maps to SixTiHZ.
            if (tdevice.Frequency == 1)
            {
                itemModel.Frequency = Enums.VideoManager.DeviceFrequency.FiveTiHZ;
            }
            else
            {
                itemModel.Frequency = Enums.VideoManager.DeviceFrequency.SixTiHZ;
            }
            SetMenuBackImage();
            // The index is computed after any replacement above, so it reflects where the tile
            // sits now in the flat ordering.
            render.SetEmptyViewToVideo(itemModel.Key, GetIndexById(itemModel.Uid));
        }

        /// <summary>
        /// Takes the tile from the parameter's id, or else the first sub item of the first group,
        /// and finds its device by Key. It returns early when the device already has the tile's
        /// width and height. Any exception is caught and only its stack trace is logged.
        /// </summary>
        private void SelectResolution(EventCommandParameter parameter)
        {
            try
            {
                string id = parameter.Parameter as string;
                SoltaRix.Models.Visualizer.VisualizerModel model = this.GetItemById(id);
                if (model == null)
                {
                    model = this.VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
                }
                if (model == null) return;
                MainDevice deivce = DeviceListOps.Instance.DeviceList?.Where(o => o.CurrentDevice.Key == model.Key).FirstOrDefault();
                if (deivce == null) return;
                if (deivce.CurrentResolution.Width == model.CurResolution.Width && deivce.CurrentResolution.Height == model.CurResolution.Height) return;
                LogHelper.LogInfo("SelectResolution");
                int with = model.CurResolution.Width;
                int height = model.CurResolution.Height;

                // A rotated tile has its PTZ state reset before the device changes resolution.
                if (model.Rotate != 0)
                {
                    ResetPTZ(model);
                }
                deivce.SetResolution(model.CurResolution);
                foreach (var item in VisualizerModels)
                {
                    if (item.SubItems != null)
                    {
                        foreach (var unitem in item.SubItems)
                        {
                            /* 单独重设每个View视图device */
                            if (unitem.DevicePid == model.DevicePid && unitem.DeviceVid == model.DeviceVid && unitem.CurResolution != model.CurResolution)
                            {
                                // Every tile on the same device, matched by PID and VID, takes the
                                // new resolution; tiles already holding the model's value are left
                                // as they are.
                                unitem.CurResolution = model.CurResolution;
                            }
                        }
                    }
                }
                // After the change, view settings and rotation angle are reapplied for the device
                // key, and isOpmationSize is set along with aerial visibility.
                model.SetViewOpmation(model.Key);
                model.SetAngle(model.Key, model.Rotate);
                isOpmationSize = true;
                SetAerialVisible(!Models.Visualizer.AerialModel.IsDisableAerial);
                // The stop-motion window is resized as the last step once the new resolution is
                // applied.
                this.SetStopMotionWinSize(2);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs the same reapply sequence as the end of SelectResolution and also does two more
        /// things. CurRotate is reset to the first WRateModels entry, or null when there is none.
        /// AerialModel.IsOriginalSizeChanged is set.
        /// </summary>
        public void SetOpmation(SoltaRix.Models.Visualizer.VisualizerModel model)
        {
            model.SetViewOpmation(model.Key);
            model.SetAngle(model.Key, model.Rotate);
            model.CurRotate = model.WRateModels.FirstOrDefault();
            this.AerialModel.IsOriginalSizeChanged = true;
            this.isOpmationSize = true;
            this.SetAerialVisible(!Models.Visualizer.AerialModel.IsDisableAerial);
        }

        private bool isSelectCamera { get; set; }
    }
}
