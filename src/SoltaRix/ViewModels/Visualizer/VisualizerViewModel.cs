/*
 * Keeps the preview grid in step with cameras, dropped pictures and split-screen changes.
 * VisualizerModels holds one container per grid cell, and each container's SubItems holds that
 * cell's content: a live device video, a still image or an empty placeholder. Layout changes
 * snapshot the current cells with GetTmps, clear the collection and rebuild it, while Row, Col and
 * PreviewType are set to match the new cell count. After a rebuild, most paths pass GetOpenKeys()
 * and PreviewType to the resolved IRenderVisulizerOptionSvc and copy PreviewType into
 * SplitCacheEnum, so rendering follows the new layout. Drag-and-drop from the folder view enters
 * through MouseUpForDarg and DropImage.
 */
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Models.FolderView;
using SoltaRix.Models.Visualizer;
using SoltaRix.Services;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.ViewModels.ToolBar;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.Views;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SoltaRix.Enums.VP;
using SoltaRix.Enums;
using SoltaRix.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using Newtonsoft.Json;
using SoltaRix.Models;
using MToolKit.MVVM;
using System.Windows.Controls;
using Application = System.Windows.Application;
using Size = System.Drawing.Size;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SoltaRix.ViewModels.Visualizer
{
    public partial class VisualizerViewModel : BaseViewModel, ISizeOptionModel
    {
        #region Private Method

        /// <summary>
        /// Rebuilds one container per entry of items, in order. Each pass takes the front entry off
        /// items, so container i receives the i-th original entry and items is left empty. Image
        /// entries become fresh visualizers that copy only the path and original size, with
        /// IsOriginalSizeChanged set to true. Video entries go through CloneVideoVisualizer.
        /// Indexing by i only reaches the newly added containers when VisualizerModels was empty on
        /// entry.
        /// </summary>
        private void UpdateToSameScreenType(List<VisualizerModel> items)
        {
            int newRowCount = items.Count;

            for (int i = 0; i < newRowCount; i++)
            {
                VisualizerModels.Add(CreateVisualizer());

                if (items != null && items.Count > 0)
                {
                    VisualizerModel cell = items.FirstOrDefault();
                    items.RemoveAt(0);
                    cell.IsImageDispose = false;
                    //Here need to consider video split switching, record the original data originally placed in the preview
                    if (!cell.IsVideoModel)
                    {
                        VisualizerModel model = CreateVisualizer();
                        VisualizerModels[i].SubItems.Add(model);
                        model.OriginalWidth = cell.OriginalWidth;
                        model.OriginalHeight = cell.OriginalHeight;
                        model.ImagePath = cell.ImagePath;
                        model.IsVideoModel = false;
                        model.IsOriginalSizeChanged = true;
                    }
                    else
                    {
                        VisualizerModel model = CloneVideoVisualizer(cell);
                        VisualizerModels[i].SubItems.Add(model);
                    }
                }
                else
                {
                    var model = CreateVisualizer();
                    model.IsSelected = false;
                    model.IsVideoModel = false;
                    model.IsEmpty = true;

                    VisualizerModels[i].SubItems.Add(model);
                }
            }
        }

        /// <summary>
        /// Maps a rotation angle in degrees to the int value of P4WRateEnum. A negative angle is
        /// shifted by 360 first, so -90 becomes 270 and yields TwoHundredSeventy. After that shift,
        /// only exactly 0, 90, 180 or 270 match. Any other value falls back to Zero, for example
        /// 45, 360, or -450 (which becomes -90).
        /// </summary>
        private int Rotate2P4WRateEnumValue(double angle)
        {
            if (angle < 0)
            {
                angle = 360 + angle;
            }
            P4WRateEnum rate = P4WRateEnum.Zero;

            switch (angle)
            {
                case 0:
                    rate = P4WRateEnum.Zero;
                    break;
                case 90:
                    rate = P4WRateEnum.Ninety;
                    break;
                case 180:
                    rate = P4WRateEnum.HundredEighty;
                    break;
                case 270:
                    rate = P4WRateEnum.TwoHundredSeventy;
                    break;
                default:
                    break;
            }

            return (int)rate;
        }

        /// <summary>
        /// Builds count containers for a fresh same-size layout. The first cell shows the selected
        /// device's live video when GetSelectedDev returns one. Every later cell, and also the
        /// first when no device is selected, takes the next path from imgs, or becomes an empty
        /// placeholder once imgs is null or used up. With count 3, a selected device and two queued
        /// paths, the result is video, image, image.
        /// </summary>
        private void UpdateToSameScreenType(int count, Queue<string> imgs)
        {
            for (int i = 0; i < count; i++)
            {
                VisualizerModels.Add(CreateVisualizer());

                // The selected device is looked up again on every pass, but only the first pass
                // uses it.
                var device = GetSelectedDev();

                if (i == 0 && device != null)
                {
                    VisualizerModel visual = CreateVisualizer(true);
                    visual.IsSelected = true;
                    visual.IsVideoModel = true;
                    // A negative device key is replaced by 0 and the VID and PID by empty strings,
                    // so a key of -1 gives Key 0 with no VID or PID.
                    visual.Key = device?.CurrentDevice.Key >= 0 ? device.CurrentDevice.Key : 0;
                    visual.DeviceVid = device?.CurrentDevice.Key >= 0 ? device.CurrentDevice.VID : "";
                    visual.DevicePid = device?.CurrentDevice.Key >= 0 ? device.CurrentDevice.PID : "";

                    #region Image Device Attributes
                    // The device's lamp, brightness and backlight support, focus availability,
                    // scaling and resolutions are copied onto the cell, so its controls show only
                    // what this device reports.
                    visual.LampVisible = device.IsSupportLamp ? Visibility.Visible : Visibility.Collapsed;
                    visual.BrightnessVisible = device.IsSupportBrightness ? Visibility.Visible : Visibility.Collapsed;
                    visual.BackLightVisible = device.IsSupportBackLight ? Visibility.Visible : Visibility.Collapsed;
                    visual.IsDeviceScale = device.IsDeviceScale;
                    visual.Resolutions = device?.ResolutionCollection;
                    visual.CurResolution = device?.CurrentResolution;
                    visual.IsShowFous = device != null ? device.IsFocusAvailability : false;
                    #endregion

                    VisualizerModels[i].SubItems.Add(visual);
                }
                else
                {
                    if (imgs != null && imgs.Count > 0)
                    {
                        string imagePath = imgs.Dequeue();
                        // The size read from the file by FileHelper.GetImageSize becomes the
                        // cell's original width and height.
                        Size size = FileHelper.GetImageSize(imagePath);
                        var model = CreateVisualizer();
                        model.IsSelected = false;
                        model.IsVideoModel = false;
                        model.IsEmpty = false;
                        model.ImagePath = imagePath;
                        model.OriginalWidth = size.Width;
                        model.OriginalHeight = size.Height;

                        VisualizerModels[i].SubItems.Add(model);
                    }

                    else
                    {
                        var model = CreateVisualizer();
                        model.IsSelected = false;
                        model.IsVideoModel = false;
                        model.IsEmpty = true;

                        VisualizerModels[i].SubItems.Add(model);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the cell whose Uid equals parameter; a null or empty uid does nothing. Outside
        /// split screen, the only remaining cell is never removed. In split screen with exactly two
        /// cells, the second container is replaced by an empty placeholder whatever uid was given,
        /// so the two-pane layout stays. In every other case the matching cell is removed, the
        /// remaining cells are rebuilt into one row, and the open devices are registered again with
        /// the render service.
        /// </summary>
        private void DeleteOne(object parameter)
        {
            string uid = parameter as string;
            if (string.IsNullOrEmpty(uid)) { return; }

            int itemsCount = GetSubItemCount();
            IRenderVisulizerOptionSvc renderBiz = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
            // In split screen with exactly two cells the special case below applies; with any
            // other cell count the general path further down runs.
            if (isSplitScreen)
            {
                if (itemsCount == 2)
                {
                    if (VisualizerModels.Count == 2)
                    {
                        // Only two containers holding one cell each are handled here; any other
                        // shape returns without change.
                        if (VisualizerModels[1].SubItems == null || VisualizerModels[1].SubItems.Count != 1)
                        {
                            return;
                        }
                        // A selected left cell blocks the removal with a warning.
                        if (VisualizerModels[0].SubItems != null && VisualizerModels[0].SubItems[0].IsSelected)
                        {
                            ShowDialogHelper.ShowAutoCloseWindow("", LanguageHelper.CurrentPackage["CLEARWARINGKEY"], LanguageHelper.CurrentPackage["Key_NoAllowDelete"]);
                            return;
                        }
                        VisualizerModel model = VisualizerModels[1];
                        int key = model.SubItems[0].Key;
                        // The second cell's device key and the index 1 are given to the render
                        // service before that container is disposed and dropped from the
                        // collection.
                        renderBiz.RemoveOnePreview(key, 1);
                        model.Dispose();
                        VisualizerModels.Remove(model);

                        // A new empty container with an empty placeholder cell keeps the
                        // left-right split at two panes.
                        VisualizerModel visual = CreateVisualizer();
                        visual.IsSelected = false;
                        visual.IsVideoModel = false;
                        visual.IsEmpty = true;
                        VisualizerModels.Add(visual);

                        VisualizerModel ima = CreateVisualizer();
                        ima.IsVideoModel = false;
                        ima.IsSelected = false;
                        ima.IsEmpty = true;
                        visual.SubItems.Add(ima);
                    }
                    return;
                }
            }
            else
            {
                if (itemsCount == 1) { return; }
            }

            // Besides removing the matching cell, every other video cell has IsOneToOne and
            // IsFreenZeenVideo cleared before the layout is rebuilt.
            for (int i = 0; i < VisualizerModels.Count; i++)
            {
                for (int j = 0; j < VisualizerModels[i].SubItems.Count; j++)
                {
                    if (VisualizerModels[i].SubItems[j].Uid == uid)
                    {
                        VisualizerModel model = VisualizerModels[i].SubItems[j];
                        model.Dispose();
                        VisualizerModels[i].SubItems.Remove(model);
                    }
                    else if(VisualizerModels[i].SubItems[j].IsVideoModel)
                    {
                        VisualizerModels[i].SubItems[j].IsOneToOne = false;
                        VisualizerModels[i].SubItems[j].IsFreenZeenVideo = false;
                    }
                }
            }

            // Snapshot the remaining cells and rebuild the grid as a single row with one column
            // per cell. For example, three cells left give Row 1 and Col 3.
            var tmps = GetTmps();
            ReSetModels(tmps);
            SetMenuBackImage();

            // The render service gets the open device keys for the current PreviewType, which
            // ReSetModels and AfterReset may have changed; SplitCacheEnum then records that type.
            renderBiz.AddPreview(GetOpenKeys(), PreviewType);
            SplitCacheEnum = PreviewType;
        }

        /// <summary>
        /// Rebuilds the grid after the device list changes. In split screen the layout is always a
        /// 1 x 2 left-right split. Its left cell shows the first listed device, or an empty
        /// placeholder when no device is listed, and its right cell is empty. Otherwise CreateData
        /// and IntoPreviewNormal build a single-pane layout for key 0.
        /// </summary>
        private void ResetForDeviceChange()
        {
            ClearAllModes();
            if (isSplitScreen)
            {
                Row = 1;
                Col = 2;
                VisualizerModels.Add(CreateVisualizer());
                VisualizerModels[0].SubItems.Add(CreateVisualizer(true));
                if (DeviceListOps.Instance.DeviceList.Count > 0)
                {
                    var device = DeviceListOps.Instance.DeviceList.FirstOrDefault();
                    VisualizerModel model = VisualizerModels[0].SubItems.FirstOrDefault();
                    model.IsVideoModel = true;
                    model.Key = device.CurrentDevice.Key;

                    model.LampVisible = device.IsSupportLamp ? Visibility.Visible : Visibility.Collapsed;
                    model.BrightnessVisible = device.IsSupportBrightness ? Visibility.Visible : Visibility.Collapsed;
                    model.BackLightVisible = device.IsSupportBackLight ? Visibility.Visible : Visibility.Collapsed;
                    model.IsShowFous = device.IsFocusAvailability;
                    model.IsDeviceScale = device.IsDeviceScale;
                    model.Resolutions = device.ResolutionCollection;
                    model.CurResolution = device.CurrentResolution;
                }
                else
                {
                    VisualizerModels[0].SubItems[0].IsEmpty = true;
                }

                VisualizerModels.Add(CreateVisualizer());
                var visual = CreateVisualizer();
                visual.IsEmpty = true;
                VisualizerModels[1].SubItems.Add(visual);
                PreviewType = VisualPreviewEnum.LeftRightSplit;
            }
            else
            {
                CreateData(DeviceListOps.Instance, 0);
                IntoPreviewNormal(DeviceListOps.Instance, 0);
                PreviewType = VisualPreviewEnum.Normal;
            }

            // Previews are registered with the render service only when at least one device is
            // listed.
            if (DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count() > 0)
            {
                IRenderVisulizerOptionSvc renderBiz = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
                renderBiz.AddPreview(GetOpenKeys(), PreviewType);
            }
        }

        /// <summary>
        /// Rebuilds VisualizerModels from snapshots, one container per snapshot laid out in a
        /// single row, so four snapshots give Row 1 and Col 4. Image snapshots are recreated from
        /// path and original size; video snapshots go through CloneVideoVisualizer. With no
        /// snapshots, CreateData builds the grid for the selected device's key, or key 0 when
        /// nothing is selected. AfterReset then sets the selection and preview type.
        /// </summary>
        private void ReSetModels(List<VisualizerModel> tmps)
        {
            VisualizerModels.Clear();
            if (tmps.Count > 0)
            {
                Row = 1;
                Col = tmps.Count;
                for (int i = 0; i < tmps.Count; i++)
                {
                    VisualizerModels.Add(CreateVisualizer());
                    VisualizerModel model = tmps[i];
                    if (!model.IsVideoModel)
                    {
                        VisualizerModel visualizer = CreateVisualizer();
                        VisualizerModels[i].SubItems.Add(visualizer);
                        visualizer.OriginalWidth = model.OriginalWidth;
                        visualizer.OriginalHeight = model.OriginalHeight;
                        visualizer.ImagePath = model.ImagePath;
                        visualizer.IsVideoModel = false;
                        visualizer.IsOriginalSizeChanged = true;
                    }
                    else
                    {
                        VisualizerModel visualizer = CloneVideoVisualizer(model);

                        VisualizerModels[i].SubItems.Add(visualizer);
                    }
                }
            }
            else
            {
                int key = 0;
                if (DeviceListOps.Instance.CurSelectedDevice != null)
                {
                    key = DeviceListOps.Instance.CurSelectedDevice.CurrentDevice.Key;
                }
                CreateData(DeviceListOps.Instance, key);
            }

            AfterReset();
        }

        /// <summary>
        /// Selects the first cell of the first container, which needs at least one container
        /// holding a cell, and derives PreviewType from the container count and grid shape. A
        /// single container returns to Normal, allows canvas editing unless DrawType is Move or
        /// FigTrans, and sets the quit button's top margin to 35. Each split branch also writes its
        /// type to the toolbar. A shape that matches no branch leaves PreviewType and the toolbar
        /// style unchanged.
        /// </summary>
        private void AfterReset()
        {
            VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault().IsSelected = true;
            ToolBarViewModel toolBar = ViewModelLocator.GetInstance().ToolBarViewModel;

            if (VisualizerModels.Count == 1)
            {
                this.PreviewType = VisualPreviewEnum.Normal;
                this.IsCanvasEdit = DrawType != DrawTypeEnum.Move && DrawType != DrawTypeEnum.FigTrans; ;
                this.QuitBtnMargin = new Thickness(0, 35, 0, 0);
            }
            else if (VisualizerModels.Count == 2 && Row == 1 && Col == 2)
            {
                this.PreviewType = VisualPreviewEnum.LeftRightSplit;
                toolBar.ToolBarParameter.LSVisualPreviewStyle = VisualPreviewEnum.LeftRightSplit;
            }
            else if (VisualizerModels.Count == 3 && Row == 1 && Col == 3)
            {
                this.PreviewType = VisualPreviewEnum.SameThreeSplit;
                toolBar.ToolBarParameter.LSVisualPreviewStyle = VisualPreviewEnum.SameThreeSplit;
            }
            else if (VisualizerModels.Count == 2 && Row == 2 && Col == 2)
            {
                this.PreviewType = VisualPreviewEnum.SameFourSplit;
                toolBar.ToolBarParameter.LSVisualPreviewStyle = VisualPreviewEnum.SameFourSplit;
            }
        }

        /// <summary>
        /// Flattens every cell of every container, in row order, into a list of clones, so callers
        /// can clear VisualizerModels and rebuild from the list.
        /// </summary>
        private List<VisualizerModel> GetTmps()
        {
            List<VisualizerModel> tmps = new List<VisualizerModel>();
            foreach (var item in VisualizerModels)
            {
                foreach (var subItem in item.SubItems)
                {
                    tmps.Add(subItem.Clone());
                }
            }

            return tmps;
        }

        #region Event
        /// <summary>
        /// Handle PIP camera opening and closing event.
        /// </summary>
        private void PIPChangedEvent(object arg1, PIPChangedEventArg arg2)
        {
            // When no usable sub device is set, sub cameras are reloaded and the first listed
            // device that is not yet opened becomes the PIP source. If every device is open, the
            // PIP view is hidden and the event ends.
            MainDevice device;
            if (PIPCamera.CurSubDevice == null || string.IsNullOrEmpty(PIPCamera.CurSubDevice.DeviceName)
                || string.IsNullOrEmpty(PIPCamera.CurSubDevice.VID))
            {
                LoadSubCameras();
                MainDevice subDevice = null;
                subDevice = DeviceListOps.Instance.DeviceList.FirstOrDefault((MainDevice x) => x.IsDeviceOpened == false);
                if (subDevice != null)
                {
                    PIPCamera.CurSubDevice = subDevice.CurrentDevice;
                }
                else
                {
                    PIPCamera.IsSubCameraVisible = false;
                    return;
                }
            }
            // Resolve the PIP source back to its listed device by key; this is null when that
            // device is no longer in the list.
            device = DeviceListOps.Instance.DeviceList?.Where((MainDevice o) => o.CurrentDevice.Key == PIPCamera.CurSubDevice.Key)?.FirstOrDefault();

            if (arg2.IsOpen)
            {
                if (device == null) return;
                // Opening turns on RGB drawing for the device's key, opens the camera at 640 x 480
                // and shows the PIP view.
                DeviceListOps.Instance.SetRGBDrawStatus(device.CurrentDevice.Key, true);
                bool success = device.OpenCamera(640, 480, 0);
                LogHelper.LogInfo("PIP to open camera");
                PIPCamera.IsSubCameraVisible = true;
            }
            else
            {
                // Closing always hides the PIP view. A device that is no longer listed clears the
                // PIP source and its frame.
                PIPCamera.IsSubCameraVisible = false;
                if (device == null)
                {
                    PIPCamera.CurSubDevice = null;
                    PIPCamera.SubCameraFrame = null;
                }
                else
                {
                    //If the PIP module opens the image of the same device in the main window.
                    if (this.CurVisualModel.Key != device.CurrentDevice.Key)
                    {

                        // The camera is closed only when no grid cell shows a device with the same
                        // PID and VID. If one does, the method returns and the last PIP frame is
                        // kept. When the main window's current cell is this same device, the
                        // camera stays open and only the frame is cleared.
                        foreach (var item in this.visualizerModels)
                        {
                            foreach (var childItem in item.SubItems)
                            {
                                if (childItem.DevicePid == device.CurrentDevice.PID
                                    && childItem.DeviceVid == device.CurrentDevice.VID)
                                {
                                    return;
                                }
                            }

                        }
                        // Close the camera and turn RGB drawing off for its key, undoing the open
                        // branch.
                        device.CloseCamera();
                        DeviceListOps.Instance.SetRGBDrawStatus(device.CurrentDevice.Key, false);
                    }
                    PIPCamera.SubCameraFrame = null;
                }
            }

        }

        /// <summary>
        /// Finishes a drag from the folder view. It acts only while CommonMainViewModel records a
        /// pressed mouse. It then clears that flag and re-enables the title bar's normal, minimise
        /// and maximise buttons. Selected images are checked and queued, then passed to DropImage.
        /// For example, selecting a.jpg, already shown, and b.jpg drops only b.jpg after the
        /// duplicate warning.
        /// </summary>
        public void MouseUpForDarg(EventCommandParameter parameter)
        {
            if(!ViewModelLocator.GetInstance().CommonMainViewModel.IsMouseDown)
            {
                return;
            }
            ViewModelLocator.GetInstance().CommonMainViewModel.IsMouseDown = false;
            TitleBarViewModel titleBarViewMode = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.TitleBarViewModel;
            if (titleBarViewMode!=null)
            {
                titleBarViewMode.NormalSizeDisabled = false;
                titleBarViewMode.MinSizeDisabled = false;
                titleBarViewMode.MaxSizeDisabled = false;
            }
            
            FolderViewModel model = ViewModelLocator.GetInstance().FolderViewModel;
            Queue<string> selectImageNames = new Queue<string>();
            bool isDouble = false;
            // A single selected non-image file rejects the whole selection before any path is
            // queued.
            if (model.FileCollection.Any(x => x.IsSelected && !x.IsImage))
            {
                ShowDialogHelper.ShowAutoCloseWindow("", LanguageHelper.CurrentPackage["CLEARWARINGKEY"], LanguageHelper.CurrentPackage["Key_OnlyAllowDragPicture"]);
                return;
            }
            foreach (FolderPreviewModel item in model.FileCollection.Where(x => x.IsSelected))
            {
                if (item.IsImage)
                {
                    // Paths already shown in an image cell set isDouble and are left out of the
                    // queue; one warning covers them all.
                    if (IsHasImagePath(item.Path))
                    {
                        isDouble = true;
                    }
                    else
                        selectImageNames.Enqueue(item.Path);
                }
            }
            if (isDouble)
            {
                ShowDialogHelper.ShowAutoCloseWindow("", LanguageHelper.CurrentPackage["CLEARWARINGKEY"], LanguageHelper.CurrentPackage["Key_RepeatInsert"]);
            }

            // Every queued path must exist on disk before anything is dropped; one missing file
            // cancels the whole batch.
            foreach (string path in selectImageNames)
            {
                if (!File.Exists(path))
                {
                    ShowDialogHelper.ShowAutoCloseWindow("", LanguageHelper.CurrentPackage["CLEARWARINGKEY"], LanguageHelper.CurrentPackage["Key_FileNoExists"]);
                    return;
                }
            }

            DropImage(selectImageNames);
        }
        #endregion

        /// <summary>
        /// Places dropped images either on the whiteboard or in the preview grid. In whiteboard
        /// mode only the first queued path is used and the queue is not consumed; that image is
        /// inserted into each visible ink canvas at the current mouse position. Otherwise the paths
        /// go through AddItems.
        /// </summary>
        public void DropImage(Queue<string> imagePaths)
        {
            if (IsWhiteBorder)
            {
                if (view != null && imagePaths.Count > 0)
                {
                    // Only Border children whose child is a CustomInkCanvas, with both visible,
                    // receive the image; other children are skipped.
                    for (int i = 0; i < view.WhiteCanvasGrid.Children.Count; i++)
                    {
                        if (!(view.WhiteCanvasGrid.Children[i] is Border))
                        {
                            continue;
                        }
                        CustomInkCanvas inkCanvas = (view.WhiteCanvasGrid.Children[i] as Border).Child as CustomInkCanvas;
                        var border = view.WhiteCanvasGrid.Children[i] as Border;
                        if (inkCanvas != null && inkCanvas.Visibility == System.Windows.Visibility.Visible && border.Visibility == System.Windows.Visibility.Visible)
                        {
                            // OnLoad decodes the whole image during EndInit, so the memory stream
                            // can be disposed right after. Freeze makes the bitmap read-only and
                            // usable from other threads.
                            BitmapImage bitmap = new BitmapImage();
                            bitmap.BeginInit();
                            bitmap.CacheOption = BitmapCacheOption.OnLoad;
                            using (Stream stream = new MemoryStream(File.ReadAllBytes(imagePaths.FirstOrDefault())))
                            {
                                bitmap.StreamSource = stream;
                                bitmap.EndInit();
                                bitmap.Freeze();
                            }

                            double newImageWidth = 0d;
                            double newImageHeight = 0d;
                            // Images wider than 400 are scaled to width 400 with the aspect ratio
                            // kept, so 1600 x 900 becomes 400 x 225. Narrower images keep their
                            // size. These are WPF Width and Height values, in device-independent
                            // units.
                            if (bitmap.Width > 400)
                            {
                                newImageWidth = 400;
                                newImageHeight = 400 * bitmap.Height / bitmap.Width;
                            }
                            else
                            {
                                newImageWidth = bitmap.Width;
                                newImageHeight = bitmap.Height;
                            }

                            ImageGrid imageGrid = new ImageGrid();
                            // The screen mouse position is converted into canvas coordinates so
                            // the image lands where it was dropped; both the scaled size and the
                            // full size are passed.
                            inkCanvas.AddImage(imageGrid, bitmap, newImageWidth, newImageHeight, bitmap.Width, bitmap.Height, inkCanvas.PointFromScreen(new System.Windows.Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y)), 0);
                            // The toolbar switches to selection and the new image is selected on
                            // the canvas.
                            ViewModelLocator.GetInstance().ToolBarViewModel.SetSelectType();
                            inkCanvas.SetSelectElement(imageGrid);
                        }
                    }
                }
            }
            else
            {
                // An empty queue skips AddItems; SetMenuBackImage and the title bar update below
                // run either way.
                if (imagePaths.Count > 0)
                {
                    AddItems(imagePaths);
                }

                SetMenuBackImage();
                // With at least one container, the whiteboard flag is cleared and the title bar's
                // NVIndex is set to 1.
                if(VisualizerModels.Count > 0)
                {
                    IsWhiteBorder = false;
                    ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.TitleBarViewModel.NVIndex = 1;
                }
                
            }
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison of path against image cells only; video cells are
        /// ignored even if they carry an ImagePath.
        /// </summary>
        public bool IsHasImagePath(string path)
        {
            foreach (var rowitem in VisualizerModels)
            {
                foreach (var item in rowitem.SubItems)
                {
                    if (!item.IsVideoModel && !string.IsNullOrEmpty(item.ImagePath) && item.ImagePath == path)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts cells across all containers, treating a null SubItems as zero. This can differ
        /// from VisualizerModels.Count, for example when a container has been left empty.
        /// </summary>
        private int GetSubItemCount()
        {
            int subitemCount = 0;
            foreach (var item in VisualizerModels)
            {
                if (item.SubItems != null && item.SubItems.Count > 0)
                {
                    foreach (var subItem in item.SubItems)
                    {
                        subitemCount++;
                    }
                }
            }

            return subitemCount;
        }

        /// <summary>
        /// Insert the dropped pictures into the preview
        /// </summary>
        /// <param name="imagePaths"></param>
        private void AddItems(Queue<string> imagePaths)
        {
            // In any split layout, existing empty image cells are filled first, in grid order,
            // from the front of the queue. Every other cell, video or image, has its freeze,
            // one-to-one, rotation and soft-zoom restrictions lifted and its resolution and camera
            // settings enabled.
            var toolBar = ViewModelLocator.GetInstance().ToolBarViewModel;
            if (PreviewType != VisualPreviewEnum.Normal)
            {
                foreach (var item in VisualizerModels)
                {
                    foreach (var subItem in item.SubItems)
                    {
                        if (string.IsNullOrEmpty(subItem.ImagePath) && subItem.IsVideoModel == false)
                        {
                            if (imagePaths.Count > 0)
                            {
                                string path = imagePaths.Dequeue();
                                Size size = FileHelper.GetImageSize(path);
                                subItem.OriginalWidth = size.Width;
                                subItem.OriginalHeight = size.Height;
                                subItem.ImagePath = path;
                                subItem.IsVideoModel = false;
                                subItem.IsOriginalSizeChanged = true;
                            }
                        }
                        else
                        {
                            subItem.IsFreenZeenVideo = false;
                            subItem.IsOneToOne = false;
                            subItem.ResolutionEnabled = true;
                            subItem.CameraSetEnabled = true;
                            subItem.IsSoftZoomDisabled = false;
                            subItem.IsDisableRotateSet = false;
                        }
                    }
                }
            }
            // count is the number of cells after the drop: cells already present plus paths still
            // queued, so one video and two dropped images give 3. Above MaxScreenCount the drop
            // stops with a warning and the toolbar style is set back to PreviewType. Images
            // already placed into empty cells above stay where they are.
            int curCount = GetSubItemCount();
            int imagePathsCount = imagePaths.Count;
            int count = curCount + imagePathsCount;
            if (count > MaxScreenCount)
            {
                ShowDialogHelper.ShowAutoCloseWindow("", LanguageHelper.CurrentPackage["CLEARWARINGKEY"], LanguageHelper.CurrentPackage["Key_OnlyFourSplitScreen"]);
                toolBar.ToolBarParameter.LSVisualPreviewStyle = PreviewType;
                return;
            }

            VisualPreviewEnum originalStyle = PreviewType;
            if (imagePathsCount > 0)
            {
                // For the regular layouts, the remaining images are appended as new containers and
                // the layout follows the new total.
                switch (PreviewType)
                {
                    case VisualPreviewEnum.Normal:
                    case VisualPreviewEnum.LeftRightSplit:
                    case VisualPreviewEnum.TopBottomSplit:
                    case VisualPreviewEnum.SameThreeSplit:
                    case VisualPreviewEnum.SameFourSplit:
                        {
                            AddItemsForNormal(curCount, count, imagePaths);
                            break;
                        }

                    // Unequal three-split: a total of 4 switches to a 2 x 2 same-size split. The
                    // existing cells are then rebuilt one per container from snapshots, and one
                    // path is taken from the queue for a new last container.
                    case VisualPreviewEnum.UnSameThreeSplit:
                        {
                            if (count == 4)
                            {
                                Row = 2;
                                Col = 2;
                                PreviewType = VisualPreviewEnum.SameFourSplit;
                            }
                            List<VisualizerModel> tmps = GetTmps();
                            VisualizerModels.Clear();
                            #region Old models data
                            foreach (var curModel in tmps)
                            {
                                VisualizerModels.Add(CreateVisualizer());
                                if (!curModel.IsVideoModel)
                                {
                                    VisualizerModel visualizer = CreateVisualizer();
                                    VisualizerModels.Last().SubItems.Add(visualizer);
                                    visualizer.OriginalWidth = curModel.OriginalWidth;
                                    visualizer.OriginalHeight = curModel.OriginalHeight;
                                    visualizer.ImagePath = curModel.ImagePath;
                                    visualizer.IsVideoModel = false;
                                    visualizer.IsOriginalSizeChanged = true;
                                }
                                else
                                {
                                    VisualizerModel visualizer = CloneVideoVisualizer(curModel);
                                    VisualizerModels.Last().SubItems.Add(visualizer);
                                }
                            }
                            #endregion

                            string path = imagePaths.Dequeue();
                            Size size = FileHelper.GetImageSize(path);

                            VisualizerModels.Add(CreateVisualizer());
                            VisualizerModel model = CreateVisualizer();
                            model.IsVideoModel = false;
                            model.ImagePath = path;
                            model.OriginalWidth = size.Width;
                            model.OriginalHeight = size.Height;
                            model.IsOriginalSizeChanged = true;
                            VisualizerModels.LastOrDefault().SubItems.Add(model);
                            break;
                        }
                }
            }
            // Whatever branch ran, the toolbar shows the resulting PreviewType and the render
            // service is given the open keys for it.
            toolBar.ToolBarParameter.LSVisualPreviewStyle = PreviewType;
            IRenderVisulizerOptionSvc renderBiz = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
            renderBiz.AddPreview(GetOpenKeys(), PreviewType);
            SplitCacheEnum = PreviewType;
        }

        /// <summary>
        /// Picks the layout from the new total: 2 gives a 1 x 2 left-right split, 3 gives 1 x 3 and
        /// 4 gives 2 x 2. Any other total leaves Row, Col and PreviewType as they are. Each queued
        /// path then becomes one new container holding one image cell.
        /// </summary>
        private void AddItemsForNormal(int curCount, int count, Queue<string> imagePaths)
        {
            if (count == 2)
            {
                Row = 1;
                Col = 2;
                PreviewType = VisualPreviewEnum.LeftRightSplit;
            }
            else if (count == 3)
            {
                Row = 1;
                Col = 3;
                PreviewType = VisualPreviewEnum.SameThreeSplit;
            }
            else if (count == 4)
            {
                Row = 2;
                Col = 2;
                PreviewType = VisualPreviewEnum.SameFourSplit;
            }
            // index starts one below curCount and is raised before use, so the first new image
            // goes into container curCount. With one existing cell and two images, they land in
            // containers 1 and 2. This lines up only when every existing container holds exactly
            // one cell, so that curCount equals VisualizerModels.Count.
            int index = curCount - 1;
            // The count is read before the loop because Dequeue shrinks the queue on each pass.
            int imageCount = imagePaths.Count;
            for (int i = 0; i < imageCount; i++)
            {
                string path = imagePaths.Dequeue();
                VisualizerModel visualizer = CreateVisualizer();
                // Each new container gets a fresh SubItems collection before it is added.
                visualizer.SubItems = new ObservableCollection<VisualizerModel>();
                VisualizerModels.Add(visualizer);

                Size size = FileHelper.GetImageSize(path);
                index++;

                VisualizerModel model = CreateVisualizer();
                model.IsVideoModel = false;
                model.ImagePath = path;
                model.OriginalWidth = size.Width;
                model.OriginalHeight = size.Height;
                model.IsOriginalSizeChanged = true;
                VisualizerModels[index].SubItems.Add(model);
            }
        }

        /// <summary>
        /// Makes the cell whose Uid equals the event parameter the only selected cell, clearing
        /// IsSelected on all others; an unknown uid leaves nothing selected.
        /// </summary>
        private void OBDSelected(EventCommandParameter parameter)
        {
            string uid = parameter.Parameter.ToString();
            if (string.IsNullOrEmpty(uid)) return;
            foreach (var item in VisualizerModels)
            {
                foreach (var subItem in item.SubItems)
                {
                    if (subItem.Uid == uid)
                    {
                        subItem.IsSelected = true;
                    }
                    else
                    {
                        subItem.IsSelected = false;
                    }
                }
            }

            // In split screen, with the folder-hide button checked and the full-screen control
            // visible, the quit button's top margin becomes 75; AfterReset uses 35 for a single
            // pane.
            if (isSplitScreen && view != null && view.HideFolderBtn.IsChecked.Value && FullSreenUCVisibility == Visibility.Visible)
            {
                QuitBtnMargin = new Thickness(0, 75, 0, 0);
            }
        }

        #endregion
    }
}
