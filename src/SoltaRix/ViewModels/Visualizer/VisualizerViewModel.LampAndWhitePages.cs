/*
 * Handles camera controls for each device, the set of whiteboard pages, saving images, the
 * full-screen control window, and rebuilding the preview when devices or split layouts change.
 * Camera handlers find a VisualizerModel by id, or fall back to the first sub-item of the first
 * group. Most of them then use the item's Key as an index into DeviceListOps.Instance.DeviceList
 * before calling CamSDKHelper or the device. Whiteboard pages are the Border children of
 * view.WhiteCanvasGrid, where the child index is the page number. Only one page is visible at a
 * time, and CanvasGridBackground becomes White when the page brush is a VisualBrush and
 * Transparent otherwise. Preview rebuilds always dispose the old models with ClearAllModes before
 * new ones are built and registered through IRenderVisulizerOptionSvc.AddPreview.
 */
using System;
using System.Linq;
using System.Windows.Input;
using SoltaRix.Controls;
using SoltaRix.Enums;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Models.VideoManager;
using SoltaRix.Models.Visualizer;
using SoltaRix.Services;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.ViewModels.ToolBar;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.Views;
using SoltaRix.Enums.VP;
using SoltaRix.ViewModels.Visualizer;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System.Windows.Media.Imaging;
using System.IO;

namespace SoltaRix.ViewModels.Visualizer
{
    public partial class VisualizerViewModel : BaseViewModel, ISizeOptionModel
    {
        /// <summary>
        /// Applies a rotate, flip or mirror code to one item. Codes 0–3 mean 0/90/180/270 degrees,
        /// 4 is flip and 5 is mirror. If the device can rotate in hardware, the raw code goes to
        /// camSetRotate on a worker task and no model state changes. Otherwise the item's own
        /// transform is updated, and in Normal preview the aerial image is updated too. For
        /// example, type 2 on a device without hardware rotation gives SetAngle(devkey, 180),
        /// Rotate = 180, and AerialModel scales 1,1 with Angle 180.
        /// </summary>
        private void SetDeviceRate(object e, int type)
        {
            try
            {
                // A null argument and an empty id string both take the fallback branch below.
                string idstr = e != null ? e.ToString() : null;
                VisualizerModel item;
                if (string.IsNullOrEmpty(idstr))
                {
                    // Fallback target is the first sub-item of the first group. If
                    // VisualizerModels has no entries, the exception goes to the catch at the end,
                    // which only logs.
                    item = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
                }
                else
                {
                    item = GetItemById(idstr);
                }

                if (null == item) return;
                if (item.IsVideoModel)
                {
                    // item.Key is used directly as a list index, so it must satisfy 0 <= Key <
                    // Count. For example, Key 2 needs at least three devices, or the call does
                    // nothing.
                    if (item.Key < 0 || DeviceListOps.Instance.DeviceList == null ||
                        DeviceListOps.Instance.DeviceList.Count < (item.Key + 1))
                        return;
                    var device = DeviceListOps.Instance.DeviceList[item.Key];
                    // devkey is the SDK key of the device. It is not item.Key, which is only the
                    // position in DeviceList.
                    var devkey = device.CurrentDevice.Key;
                    if (device.IsDeviceRotate)
                    {
                        // devkey and type are captured, so the SDK call runs off the UI thread
                        // with the values from this moment.
                        Task.Factory.StartNew(() =>
                        {
                            CamSDKHelper.camSetRotate(devkey, type);
                        });
                    }
                    else
                    {
                        // For a type outside 0–5, no transform call is made and angle stays 0, so
                        // Rotate is still reset to 0 below.
                        var angle = 0;
                        if (type == 0)
                        {
                            angle = 0;
                            item.SetAngle(devkey, angle);
                        }
                        else if (type == 1)
                        {
                            angle = 90;
                            item.SetAngle(devkey, angle);
                        }
                        else if (type == 2)
                        {
                            angle = 180;
                            item.SetAngle(devkey, angle);
                        }
                        else if (type == 3)
                        {
                            angle = 270;
                            item.SetAngle(devkey, angle);
                        }
                        else if (type == 4)
                        {
                            // Flip and mirror set angle back to 0, so any earlier rotation in
                            // Rotate and in the aerial view is dropped.
                            angle = 0;
                            item.Flip(devkey);
                        }
                        else if (type == 5)
                        {
                            angle = 0;
                            item.Mirror(devkey);
                        }

                        // Rotate and the position reset run for every type, after the per-type
                        // transform call has been made.
                        item.Rotate = angle;
                        item.ResetLocaltionByKey(item.Key);
                        // The aerial copy only follows these changes in Normal preview. A Y scale
                        // of -1 flips vertically, an X scale of -1 mirrors horizontally, and every
                        // other code resets both scales to 1 and uses the angle.
                        if (PreviewType == VisualPreviewEnum.Normal)
                        {
                            if (type == 4)
                            {
                                AerialModel.ImageScaleX = 1;
                                AerialModel.ImageScaleY = -1;
                                AerialModel.Angle = 0;
                            }
                            else if (type == 5)
                            {
                                AerialModel.ImageScaleX = -1;
                                AerialModel.ImageScaleY = 1;
                                AerialModel.Angle = 0;
                            }
                            else
                            {
                                AerialModel.ImageScaleX = 1;
                                AerialModel.ImageScaleY = 1;
                                AerialModel.Angle = angle;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Only the stack trace is logged, without the exception message.
                LogHelper.LogError(exp.StackTrace);
            }


        }

        /// <summary>
        /// 打开二级菜单
        /// </summary>
        /// <param name="parameter"></param>
        private void OpenSubMenuChecked(EventCommandParameter parameter)
        {
            // With no devices, every sub-item loses its camera and resolution options and its
            // lamp, brightness, backlight, focus and device-scale controls. With devices, the
            // camera options are enabled first, and then the selected item's capability flags are
            // copied from its device.
            if (DeviceListOps.Instance.DeviceList == null || DeviceListOps.Instance.DeviceList.Count <= 0)
            {
                if (VisualizerModels != null)
                {
                    foreach (VisualizerModel item in VisualizerModels)
                    {
                        if (item.SubItems == null) continue;
                        foreach (VisualizerModel subitem in item.SubItems)
                        {
                            subitem.CameraSetEnabled = false;
                            subitem.ResolutionEnabled = false;
                            subitem.LampVisible = Visibility.Collapsed;
                            subitem.BrightnessVisible = Visibility.Collapsed;
                            subitem.BackLightVisible = Visibility.Collapsed;
                            subitem.IsShowFous = false;
                            subitem.IsDeviceScale = false;
                        }
                    }
                }
            }
            else
            {
                if (VisualizerModels != null)
                {
                    foreach (VisualizerModel item in VisualizerModels)
                    {
                        if (item.SubItems == null) continue;
                        foreach (VisualizerModel subitem in item.SubItems)
                        {
                            if (!subitem.IsFreenZeenVideo)
                            {
                                // While stop-motion has taken shots, these items are skipped. They
                                // keep their current enabled state rather than being disabled.
                                if (CurrentCaptureType == CaptureType.StopMotion
                                  && StopMotionViewModel.ShotCount > 0) continue;
                                subitem.CameraSetEnabled = true;
                                subitem.ResolutionEnabled = true;
                            }
                        }
                    }
                }

                // Lamp state, frequency and the lamp label are refreshed only for the selected
                // item, not for every sub-item.
                var sitem = GetSelectedItem();
                if (null == sitem) return;
                sitem.SetLampState();
                sitem.GetFrequency();
                sitem.LampLevelText = GetLevelTextById(sitem.LampState);
                // Here the device is matched by its SDK key equal to sitem.Key, unlike the other
                // handlers, which use Key as a list index. If no device matches, the capability
                // flags below stay unchanged.
                var curDevice = DeviceListOps.Instance.DeviceList.FirstOrDefault<MainDevice>(o => o.CurrentDevice.Key == sitem.Key);
                if (curDevice == null || curDevice.CurrentDevice == null) return;
                sitem.SDevie = curDevice.CurrentDevice;
                sitem.IsSupportFrequency = curDevice.IsSupportFrequency;
                // With a single group the selected item also becomes CurVisualModel. Fit-to-screen
                // is shown only while the aerial view is hidden.
                if (VisualizerModels.Count == 1)
                {
                    CurVisualModel = sitem;
                    CurVisualModel.IsDeviceScale = curDevice.IsDeviceScale;
                    CurVisualModel.LampVisible = curDevice.IsSupportLamp ? Visibility.Visible : Visibility.Collapsed;
                    CurVisualModel.BackLightVisible = curDevice.IsSupportBackLight ? Visibility.Visible : Visibility.Collapsed;
                    CurVisualModel.BrightnessVisible = curDevice.IsSupportBrightness ? Visibility.Visible : Visibility.Collapsed;

                    CurVisualModel.IsShowFous = curDevice.IsFocusAvailability;
                    if (AerialModel.AerialVisible == Visibility.Visible)
                    {
                        CurVisualModel.FitScreenVisible = Visibility.Collapsed;
                    }
                    else
                    {
                        CurVisualModel.FitScreenVisible = Visibility.Visible; ;
                    }
                }
                else
                {
                    // With several groups only sitem is updated, and CurVisualModel and
                    // FitScreenVisible are left as they are.
                    sitem.LampVisible = curDevice.IsSupportLamp ? Visibility.Visible : Visibility.Collapsed;
                    sitem.BrightnessVisible = curDevice.IsSupportBrightness ? Visibility.Visible : Visibility.Collapsed;
                    sitem.BackLightVisible = curDevice.IsSupportBackLight ? Visibility.Visible : Visibility.Collapsed;
                    sitem.IsDeviceScale = curDevice.IsDeviceScale;
                    sitem.IsShowFous = curDevice.IsFocusAvailability;
                }
            }
        }

        #region brower
        /// <summary>
        /// 子菜单亮度显示
        /// </summary>
        /// <param name="parameter"></param>
        private void OpenBrughtnessSet(EventCommandParameter parameter)
        {
            // Reads the device's current, default, minimum and maximum brightness into the
            // sub-menu model when the brightness sub-menu opens. These values are what
            // ResetBrightness and the slider later work with.
            var id = parameter.Parameter.ToString();
            var subMenu = GetItemById(id);
            if (null == subMenu)
            {
                // An id that matches no item falls back to the first sub-item of the first group.
                subMenu = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
            }
            if (subMenu.IsVideoModel)
            {
                if (subMenu.Key >= 0 && DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count >= (subMenu.Key + 1))
                {
                    var device = DeviceListOps.Instance.DeviceList[subMenu.Key];
                    int min = 0, max = 0, def = 0, val = 0, valupdown = 0, defautoval = 0, defautoupdown = 0;
                    // Both leading inputs are passed as 0. min, max, val, def and valupdown are
                    // filled through ref.
                    CamSDKHelper.camGetVideoParameter(device.CurrentDevice.Key, defautoval, defautoupdown, ref min, ref max,
                        ref val, ref def, ref valupdown);
                    subMenu.BrightnessValue = val;
                    subMenu.DefaultBrightness = def;
                    subMenu.MinBrightness = min;
                    subMenu.MaxBrightness = max;
                }
            }
        }

        /// <summary>
        /// Only moves the model value back to DefaultBrightness and sends nothing to the device
        /// here. DefaultBrightness holds what OpenBrughtnessSet last read, so that method has to
        /// run first for the reset to match the device.
        /// </summary>
        private void ResetBrightness(object e)
        {
            var id = e.ToString();
            var subMenu = GetItemById(id);
            if (null == subMenu)
            {
                subMenu = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
            }
            // Nothing happens unless the brightness panel is open on a video item with a device
            // index in range.
            if (subMenu.IsVideoModel && subMenu.IsOpenBrightness)
            {
                if (subMenu.Key >= 0 && DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count >= (subMenu.Key + 1))
                {
                    subMenu.BrightnessValue = subMenu.DefaultBrightness;
                }
            }
        }

        /// <summary>
        /// 亮度修改
        /// </summary>
        /// <param name="parameter"></param>
        private void BrightnessChanged(EventCommandParameter parameter)
        {
            // Sends the slider's current brightness to the device. It follows the same id lookup
            // and index checks as ResetBrightness.
            var id = parameter.Parameter.ToString();
            var subMenu = GetItemById(id);
            if (null == subMenu)
            {
                subMenu = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
            }
            if (subMenu.IsVideoModel && subMenu.IsOpenBrightness)
            {
                if (subMenu.Key >= 0 && DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count >= (subMenu.Key + 1))
                {
                    var device = DeviceListOps.Instance.DeviceList[subMenu.Key];
                    var para1 = 0;
                    var para2 = 0;
                    int flag = 0;
                    // The value is cut to an int on the UI thread before the task starts, so 57.8
                    // is sent as 57. A later slider move does not change what this task sends.
                    int toSetValue = (int)subMenu.BrightnessValue;
                    Task.Factory.StartNew(() =>
                    {
                        CamSDKHelper.camSetVideoParameter(device.CurrentDevice.Key, para1, para2,
                           toSetValue, flag);
                    });
                }
            }
        }
        #endregion

        #region lamp
        /// <summary>
        /// 子菜单灯状态
        /// </summary>
        /// <param name="e"></param>
        private void Lamp(object e)
        {
            // Steps the lamp to the next level, 0→1→2→3→0, using the integer value of the current
            // LampState. After the device call, the model re-reads its state and the label is
            // rebuilt from it.
            var id = e.ToString();
            var subMenu = GetItemById(id);
            if (null == subMenu)
            {
                subMenu = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
            }
            if (subMenu.IsVideoModel)
            {
                if (subMenu.Key >= 0 && DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count >= (subMenu.Key + 1))
                {
                    var device = DeviceListOps.Instance.DeviceList[subMenu.Key];
                    // For example, a state whose value is 3 becomes 4, and the check below wraps
                    // it to 0.
                    int lamp = (int)subMenu.LampState + 1;
                    if (lamp == 4) lamp = 0;
                    device.SetLamp(lamp);
                    // State is read back from the device, not taken from the computed lamp, so the
                    // label shows what the device reports.
                    subMenu.SetLampState();
                    subMenu.LampLevelText = GetLevelTextById(subMenu.LampState);
                }
            }
        }


        /// <summary>
        /// Maps a lamp state to its display label. Any value other than the four listed gives an
        /// empty string.
        /// </summary>
        private string GetLevelTextById(LampState state)
        {
            var ret = "";
            switch (state)
            {
                case LampState.OFF:
                    ret = "Off";
                    break;
                case LampState.LEVEL1:
                    ret = "Level-1";
                    break;
                case LampState.LEVEL2:
                    ret = "Level-2";
                    break;
                case LampState.LEVEL3:
                    ret = "Level-3";
                    break;
            }
            return ret;
        }
        #endregion

        /// <summary>
        ///  删除一个
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveOneWhitePageEvent(object sender, RemoveOneWhitePageEventArg e)
        {
            // Passes the removed page's index and the page to show afterwards to
            // RemoveOneWhiteBorder.
            RemoveOneWhiteBorder(e.Index, e.ShowIndex);
        }

        /// <summary>
        /// Saves the page at e.Index as a PNG of the Border's current on-screen size. The index
        /// counts every child of the grid, including children that are not Borders.
        /// </summary>
        private void SaveOneWhiteBorderEvent(object sender, SaveOneWhiteBorderEventArg e)
        {
            if (view != null)
            {
                for (int i = 0; i < view.WhiteCanvasGrid.Children.Count; i++)
                {
                    var border = view.WhiteCanvasGrid.Children[i] as Border;
                    if (border == null)
                    {
                        continue;
                    }
                    if (border != null)
                    {
                        if (i == e.Index)
                        {
                            // An existing file is left untouched, and the method returns without
                            // saving or checking other pages.
                            if (File.Exists(e.SavePath)) return;
                            var tmp = new Size(border.ActualWidth, border.ActualHeight);
                            // Pixel size comes from the rendered size cut to whole pixels at 96
                            // dpi, so 800.6×600.2 gives 800×600. Pbgra32 keeps transparency.
                            var rtb = new RenderTargetBitmap((int)tmp.Width, (int)tmp.Height, 96, 96, PixelFormats.Pbgra32);
                            rtb.Render(border);
                            var pbe = new PngBitmapEncoder();
                            pbe.Frames.Add(BitmapFrame.Create(rtb));
                            // Because an existing path already returned above, OpenOrCreate only
                            // ever creates a new file here.
                            using (var stream = File.Open(e.SavePath, FileMode.OpenOrCreate))
                            {
                                pbe.Save(stream);
                            }

                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 图片渲染模式下保存当前画面(拍照)：把选中格的画面按扩展名编码写到 e.Path
        /// </summary>
        private void SaveImageStrokesEvent(object sender, SaveImageStrokesEventArg e)
        {
            // The model falls back to the selected item when CurVisualModel is null. Nothing is
            // written if there is no BitmapSource frame or no path.
            var model = CurVisualModel ?? GetSelectedItem();
            var frame = model?.FrameSource as BitmapSource;
            if (frame == null || string.IsNullOrEmpty(e.Path)) return;
            BitmapEncoder encoder;
            // The extension is lower-cased, so ".PNG" and ".png" match. Any other extension,
            // including ".jpg" or none, is saved as JPEG.
            switch (Path.GetExtension(e.Path).ToLower())
            {
                case ".png":
                    encoder = new PngBitmapEncoder();
                    break;
                case ".bmp":
                    encoder = new BmpBitmapEncoder();
                    break;
                case ".tif":
                case ".tiff":
                    encoder = new TiffBitmapEncoder();
                    break;
                default:
                    encoder = new JpegBitmapEncoder();
                    break;
            }
            encoder.Frames.Add(BitmapFrame.Create(frame));
            string folder = Path.GetDirectoryName(e.Path);
            // Missing folders on the path are created before the file is opened.
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder)) Directory.CreateDirectory(folder);
            // FileMode.Create overwrites an existing file, unlike the page save above, which skips
            // existing files.
            using (var stream = File.Open(e.Path, FileMode.Create))
            {
                encoder.Save(stream);
            }
        }

        /// <summary>
        /// 全屏时的控制条窗口
        /// </summary>
        private VPFullScreenWindow vpFullScreenWindow;

        /// <summary>
        /// 进入全屏时打开控制条窗口(拍照、最小化、退出全屏)，退出全屏时关闭
        /// </summary>
        private void FullScreenUCVitibilityEvent(object sender, FullScreenUCVitibilityArg e)
        {
            if (e.IsShow)
            {
                // Only one control window exists at a time, and a repeated show request is
                // ignored.
                if (vpFullScreenWindow != null) return;
                // The window binds to this view model and is owned by the main window, so it stays
                // above the main window.
                vpFullScreenWindow = new VPFullScreenWindow() { DataContext = this, Owner = Application.Current.MainWindow };
                vpFullScreenWindow.Loaded += (s, arg) =>
                {
                    // Centered horizontally on the primary screen after Loaded, because
                    // ActualWidth is only known after layout. Top is left as the window defines
                    // it.
                    vpFullScreenWindow.Left = (SystemParameters.PrimaryScreenWidth - vpFullScreenWindow.ActualWidth) / 2;
                };
                // Clears the field when the window closes by any route, so the next full-screen
                // entry can open a new one.
                vpFullScreenWindow.Closed += (s, arg) => vpFullScreenWindow = null;
                vpFullScreenWindow.Show();
            }
            else if (vpFullScreenWindow != null)
            {
                vpFullScreenWindow.Close();
                vpFullScreenWindow = null;
            }
        }

        /// <summary>
        /// 删除one canv
        /// </summary>
        /// <param name="index"></param>
        /// <param name="showIndex">显示index</param>
        private void RemoveOneWhiteBorder(int index, int showIndex)
        {
            // Removes the page at index, then shows only the page at showIndex and gives it the
            // toolbar's current draw type. Any index greater than the last index is ignored.
            if (view != null && view.WhiteCanvasGrid.Children != null)
            {
                ToolBarViewModel toolBarViewModel =
                    ViewModelLocator.GetInstance().ToolBarViewModel;
                var count = view.WhiteCanvasGrid.Children.Count;
                if (index > count - 1) return;
                // showIndex counts positions after this removal. With three pages, removing index
                // 1 and showing 1 displays the page that used to be index 2.
                view.WhiteCanvasGrid.Children.RemoveAt(index);
                //刷新一遍显示的对象
                for (int i = 0; i < view.WhiteCanvasGrid.Children.Count; i++)
                {
                    var temBorder = view.WhiteCanvasGrid.Children[i] as Border;
                    if (temBorder == null)
                    {
                        continue;
                    }

                    CustomInkCanvas canvas = temBorder.Child as CustomInkCanvas;
                    if (canvas != null)
                    {
                        if (i == showIndex)
                        {
                            temBorder.Visibility = Visibility.Visible;
                            // Both the DrawType property and SetDrawTypeParameter are set, so the
                            // newly shown canvas uses the tool selected in the toolbar.
                            canvas.DrawType = toolBarViewModel.ToolBarParameter.DrawType;
                            canvas.SetDrawTypeParameter(toolBarViewModel.ToolBarParameter.DrawType);
                            //修复背景bug
                            if (canvas.Background is VisualBrush)
                            {
                                // The same background rule is used by every page handler here. A
                                // VisualBrush page gets a white grid behind it, and any other
                                // brush gets a transparent one.
                                CanvasGridBackground = Brushes.White;
                            }
                            else
                            {
                                CanvasGridBackground = Brushes.Transparent;
                            }
                        }
                        else
                        {
                            // Unlike WhitePageChangedEvent, hidden pages here keep their lasso.
                            temBorder.Visibility = Visibility.Collapsed;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// WhitePageChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WhitePageChangedEvent(object sender, WhitePageChangedEventArg e)
        {
            // Switches to page e.Index. It shows that page with the toolbar's draw type and hides
            // every other page, clearing its lasso so no selection stays on a hidden page.
            if (view != null)
            {
                ToolBarViewModel toolBarViewModel =
                    ViewModelLocator.GetInstance().ToolBarViewModel;
                for (int i = 0; i < view.WhiteCanvasGrid.Children.Count; i++)
                {
                    var border = view.WhiteCanvasGrid.Children[i] as Border;
                    if (border == null)
                    {
                        continue;
                    }
                    CustomInkCanvas canvas = border.Child as CustomInkCanvas;
                    if (canvas != null)
                    {
                        if (i == e.Index)
                        {
                            border.Visibility = Visibility.Visible;
                            canvas.DrawType = toolBarViewModel.ToolBarParameter.DrawType;
                            canvas.SetDrawTypeParameter(toolBarViewModel.ToolBarParameter.DrawType);
                            //修复背景bug
                            if (canvas.Background is VisualBrush)
                            {
                                CanvasGridBackground = Brushes.White;
                            }
                            else
                            {
                                CanvasGridBackground = Brushes.Transparent;
                            }
                        }
                        else
                        {
                            border.Visibility = Visibility.Collapsed;
                            canvas.HideLasso();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// AddOneWhitePageEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddOneWhitePageEvent(object sender, AddOneWhitePageEventArg e)
        {
            // AddOneCanvas runs before the loop, so the new page is already among the children
            // when visibility is applied. The visible page is e.CurPage, and no draw type is
            // applied to it here.
            AddOneCanvas(e.WhiteBackColor);
            if (view != null)
            {
                for (int i = 0; i < view.WhiteCanvasGrid.Children.Count; i++)
                {
                    var border = view.WhiteCanvasGrid.Children[i] as Border;
                    if (border == null)
                    {
                        continue;
                    }
                    CustomInkCanvas canvas = border.Child as CustomInkCanvas;
                    if (canvas != null)
                    {
                        if (i == e.CurPage)
                        {
                            border.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            border.Visibility = Visibility.Collapsed;
                            canvas.HideLasso();
                        }
                    }
                }
                //修复背景bug
                if (e.WhiteBackColor is VisualBrush)
                {
                    // Here the grid background follows the new page's colour from the event, not
                    // the visible canvas's Background.
                    CanvasGridBackground = Brushes.White;
                }
                else
                {
                    CanvasGridBackground = Brushes.Transparent;
                }
            }
        }
        #region render method
        /// <summary>
        /// Returns null when no visualizer models exist. Otherwise it returns the stored selected
        /// device, or the first device in the list.
        /// </summary>
        public MainDevice GetSelectedDev()
        {
            if (VisualizerModels != null && VisualizerModels.Count > 0)
            {
                if (DeviceListOps.Instance.CurSelectedDevice != null)
                {
                    return DeviceListOps.Instance.CurSelectedDevice;
                }
                else
                {
                    return DeviceListOps.Instance.DeviceList.FirstOrDefault();
                }
            }
            return null;
        }
        /// <summary>
        /// Without a picture-in-picture camera the offset is 0, and the Y version below does the
        /// same.
        /// </summary>
        public double GetSubCameraTopx()
        {
            if (PIPCamera != null)
            {
                return PIPCamera.SubCameraTopX;
            }
            return 0;
        }
        public double GetSubCameraTopY()
        {
            if (PIPCamera != null)
            {
                return PIPCamera.SubCameraTopY;
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Chooses the device a capture will use and stores it as CurSelectedDevice. Only the first
        /// call also opens the folder panel, plus the toolbar for picture or record capture.
        /// </summary>
        public void PreCapture()
        {
            if (isFirstClick)
            {
                IsShowFolderChecked = true;
                if (CurrentCaptureType == CaptureType.Picture || CurrentCaptureType == CaptureType.Record) IsShowToolBar = true;
            }
            // isFirstClick is cleared on every call, whatever the capture type, so the first-click
            // setup never repeats.
            isFirstClick = false;
            var devListOps = DeviceListOps.Instance;
            if (!isSplitScreen)
            {
                devListOps.CurSelectedDevice = GetSelectedDev();
            }
            else
            {
                LogHelper.LogInfo("GetSelectedItem");
                var item = GetSelectedItem();
                LogHelper.LogInfo("Set CurDev");
                // In split screen, the selected item's Key is used as an index when it is in
                // range, and otherwise the first device is used. With two devices, Key 1 gives
                // DeviceList[1] and Key 2 gives the first device.
                devListOps.CurSelectedDevice = (item != null && item.Key >= 0 && (devListOps.DeviceList != null) && ((item.Key + 1) <= devListOps.DeviceList.Count)) ? devListOps.DeviceList[item.Key] : devListOps.DeviceList?.FirstOrDefault();
            }
        }
        /// <summary>
        /// 桌面模式
        /// </summary>
        private void SetDeskModel()
        {
            // Puts the pages into desktop mode by hiding the whiteboard backing and the folder
            // grid and dropping every page background to 0.01 opacity. Pages with a VisualBrush
            // also get a white grid brush at 0.01 opacity.
            isDeskModel = true;
            if (view != null)
            {
                view.WhiteBorder.Visibility = Visibility.Collapsed;//白板底色隐藏，显示画布
                view.RightFolderGrid.Visibility = Visibility.Collapsed;
                foreach (var item in view.WhiteCanvasGrid.Children)
                {
                    var border = item as Border;
                    if (border == null)
                    {
                        continue;
                    }
                    // The existing brush on each Border is changed in place, so its opacity stays
                    // at 0.01 until the WhiteBorder state sets it back to 1.
                    border.Background.Opacity = 0.01;
                    if (border.Background is VisualBrush)
                    {
                        SolidColorBrush solid = new SolidColorBrush();
                        solid.Opacity = 0.01;
                        solid.Color = Colors.White;
                        CanvasGridBackground = solid;
                    }
                }
            }
        }
        /// <summary>
        /// Switches between annotation over the desktop, mouse mode and the whiteboard. The first
        /// two both go through SetDeskModel, and WhiteBorder undoes it by restoring visibility and
        /// full background opacity.
        /// </summary>
        private void WBPanelStateChangedEvent(object sender, WBPanelStateChangedEventArg e)
        {
            switch (e.State)
            {
                case WhiteBorderStateEnum.Annotation:
                    WhiteCanvasVisible = Visibility.Collapsed;
                    MainGridBackground = Brushes.Transparent;
                    SetDeskModel();
                    IsShowAnnotationInkCanvas = true;
                    IsShowMouseModeCanvas = false;
                    // The current tool is saved, Clear is published, and then the saved tool is
                    // published again, so the clear runs and the tool in use is applied again.
                    DrawTypeEnum tmpDraw = DrawType;
                    EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg { DrawType = DrawTypeEnum.Clear });
                    EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg { DrawType = tmpDraw });
                    break;
                case WhiteBorderStateEnum.Mouse:
                    WhiteCanvasVisible = Visibility.Collapsed;
                    MainGridBackground = Brushes.Transparent;
                    SetDeskModel();
                    IsShowAnnotationInkCanvas = false;
                    IsShowMouseModeCanvas = true;
                    if (view != null)
                    {
                        // Every child is treated as a Border holding a CustomInkCanvas, with no
                        // type check here.
                        foreach (var item in view.WhiteCanvasGrid.Children)
                        {
                            var border = item as Border;
                            var canvas = border.Child as CustomInkCanvas;
                            // Sets opacity to 0, lower than the 0.01 that SetDeskModel just
                            // applied.
                            border.Background.Opacity = 0;
                            canvas.HideLasso();
                        }
                        CanvasGridBackground = Brushes.Transparent;
                    }
                    break;
                case WhiteBorderStateEnum.WhiteBorder:
                    WhiteCanvasVisible = Visibility.Visible;
                    isDeskModel = false;
                    IsShowAnnotationInkCanvas = false;
                    IsShowMouseModeCanvas = false;
                    if (view != null)
                    {
                        // A black brush at 0.01 opacity is used instead of Transparent for the
                        // main grid in whiteboard mode.
                        MainGridBackground = new SolidColorBrush { Color = Colors.Black, Opacity = 0.01 };
                        view.WhiteBorder.Visibility = Visibility.Visible;
                        view.RightFolderGrid.Visibility = Visibility.Visible;
                        foreach (var item in view.WhiteCanvasGrid.Children)
                        {
                            var border = item as Border;
                            if (border == null)
                            {
                                continue;
                            }
                            border.Background.Opacity = 1;
                            // Only the visible page decides CanvasGridBackground, but every page
                            // gets its opacity back to 1.
                            if (border.Visibility == Visibility.Visible)
                            {
                                if (border.Background is VisualBrush)
                                {
                                    CanvasGridBackground = Brushes.White;
                                }
                                else
                                {
                                    CanvasGridBackground = Brushes.Transparent;
                                }
                            }
                        }
                    }
                    break;
            }
        }

        private void FolderStateEvent(object sender, FolderStateEventArg e)
        {
            // The folder grid is shown only when e.IsShow is true, yet IsShowFolderChecked becomes
            // true in every case.
            if (e.IsShow && view != null) view.InnerSHFolderGrid.Visibility = Visibility.Visible;
            IsShowFolderChecked = true;
        }
        /// <summary>
        /// Rebuilds the whole Normal preview after the device list changes. The order is: publish
        /// video visibility, dispose the old models, clear the aerial frame, rebuild for the
        /// previously selected key, copy the device list into MainDevices, then register the
        /// preview.
        /// </summary>
        private void DeviceStateChangedEvent(object sender, DeviceStateChangedEventArg e)
        {
            DeviceListOps deviceListOps = DeviceListOps.Instance;
            if (e.IsVideoShow)
            {
                EventAggregator<VDeviceShowChangedEventArg>.Instance.Publish(this, new VDeviceShowChangedEventArg { IsShow = true });
                IsVideoShowing = true;
            }
            else
            {
                IsVideoShowing = false;
                EventAggregator<VDeviceShowChangedEventArg>.Instance.Publish(this, new VDeviceShowChangedEventArg { IsShow = false });
            }
            // openKey is the selected device's SDK key, or 0 when nothing is selected.
            int openKey = 0;
            if (deviceListOps.CurSelectedDevice != null)
                openKey = deviceListOps.CurSelectedDevice.CurrentDevice.Key;
            ClearAllModes();
            // The aerial frame is cleared so an image from the old models is not shown while new
            // ones are built.
            AerialModel.FrameSource = null;
            CreateData(deviceListOps, openKey);
            IntoPreviewNormal(deviceListOps, openKey);
            // CurVisualModel becomes the first sub-item of the first rebuilt group, whichever
            // device was selected before.
            CurVisualModel = VisualizerModels?.FirstOrDefault().SubItems.FirstOrDefault();
            MainDevices.Clear();
            foreach (MainDevice info in deviceListOps.DeviceList)
            {
                MainDevices.Add(info.CurrentDevice);
            }
            var svc = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
            // The preview is registered only after CreateData and IntoPreviewNormal, so
            // GetOpenKeys sees the new models.
            svc.AddPreview(GetOpenKeys(), VisualPreviewEnum.Normal);
        }
        private void WhiteBorderColorChangedEvent(object t1, WhiteBorderColorChangedEventArg t2)
        {
        }
        /// <summary>
        /// Disposes every model before emptying the collection. It then runs a full collection,
        /// waits for finalizers, and collects again, so objects released by finalizers are also
        /// reclaimed before new models are made.
        /// </summary>
        private void ClearAllModes()
        {
            if (VisualizerModels == null || VisualizerModels.Count <= 0) return;
            for (int i = 0; i < VisualizerModels.Count; i++)
            {
                VisualizerModels[i].Dispose();
            }
            VisualizerModels.Clear();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Toggles the split between its two variants: left/right and top/bottom, equal and unequal
        /// three-way, and equal and unequal four-way. From Normal it goes to LeftRightSplit, so
        /// TopBottomSplit becomes LeftRightSplit and SameThreeSplit becomes UnSameThreeSplit.
        /// </summary>
        private void SplitSreenHVChangedEvent(object sender, SplitSreenHVChangedEventArg e)
        {
            var tarPrevPanel = VisualPreviewEnum.LeftRightSplit;
            switch (PreviewType)
            {
                case VisualPreviewEnum.Normal:
                    break;
                case VisualPreviewEnum.LeftRightSplit:
                    tarPrevPanel = VisualPreviewEnum.TopBottomSplit;
                    break;
                case VisualPreviewEnum.TopBottomSplit:
                    tarPrevPanel = VisualPreviewEnum.LeftRightSplit;
                    break;
                case VisualPreviewEnum.SameThreeSplit:
                    tarPrevPanel = VisualPreviewEnum.UnSameThreeSplit;
                    break;
                case VisualPreviewEnum.UnSameThreeSplit:
                    tarPrevPanel = VisualPreviewEnum.SameThreeSplit;
                    break;
                case VisualPreviewEnum.SameFourSplit:
                    tarPrevPanel = VisualPreviewEnum.UnSameFourSplit;
                    break;
                case VisualPreviewEnum.UnSameFourSplit:
                    tarPrevPanel = VisualPreviewEnum.SameFourSplit;
                    break;
            }

            // The items are taken before ClearAllModes empties VisualizerModels, and are passed to
            // UpdateSplitStatus after it. Each item has its one-to-one, freeze, camera,
            // resolution, rotation and soft-zoom restrictions lifted.
            var items = GetTmps();
            if (items != null && items.Count > 0)
            {
                foreach (VisualizerModel item in items)
                {
                    item.IsOneToOne = false;
                    item.IsFreenZeenVideo = false;
                    item.CameraSetEnabled = true;
                    item.ResolutionEnabled = true;
                    item.IsDisableRotateSet = false;
                    item.IsSoftZoomDisabled = false;
                }
            }
            // The title bar's maximize, minimize and normal-size buttons are enabled again for the
            // new layout.
            var tvm = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.TitleBarViewModel;
            if (tvm != null)
            {
                tvm.MaxSizeDisabled = false;
                tvm.MinSizeDisabled = false;
                tvm.NormalSizeDisabled = false;
            }
            ClearAllModes();
            UpdateSplitStatus(tarPrevPanel, items);
            PreviewType = tarPrevPanel;
            // The new layout is stored both as the current PreviewType and in SplitCacheEnum, and
            // then the menu image and the render service are updated to match it.
            SplitCacheEnum = tarPrevPanel;
            SetMenuBackImage();
            var svc = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
            svc.AddPreview(GetOpenKeys(), tarPrevPanel);
        }
    }
}
