/*
 * Handles the per-pane zoom, rotate, mirror and memory-mode commands of the visualizer and
 * rebuilds the pane layout when the split style changes. Each command receives a pane Uid string,
 * and GetItemById finds that VisualizerModel among the SubItems of the VisualizerModels groups.
 * For video panes, zoom goes either to the model's SoftZoom on USB devices or to a CGI request
 * sent to the device on a background task. Switching preview type first saves the image paths,
 * then clears the panes, sets Row/Col and rebuilds the groups with a main camera pane followed by
 * image or empty panes. It then sets PreviewType, refreshes the popup backgrounds and reports the
 * pane-to-device-key map to the render service. The state these methods share is VisualizerModels,
 * PreviewType, AerialModel and DeviceListOps.Instance.DeviceList.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using SoltaRix.Enums.VP;
using SoltaRix.Enums;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Models.Visualizer;
using SoltaRix.Models.VideoManager;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.Views;
using Microsoft.VisualBasic;
using MToolKit.MVVM.Framework;
using System.Windows.Media.Animation;
using System.Windows.Forms;
using System.Security.Policy;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Application = System.Windows.Application;
using System.Windows.Interop;
using System.Windows.Input;
using Path = System.IO.Path;
using MToolkit.Controls.Draw;
using MToolkit.Controls.Transforms;
using System.Windows.Shapes;

namespace SoltaRix.ViewModels.Visualizer
{
    /// <summary>
    /// 可视化面板视图模型
    /// </summary>
    public partial class VisualizerViewModel : BaseViewModel, ISizeOptionModel
    {
        /// <summary>
        /// 设置内存模式
        /// </summary>
        /// <param name="item"></param>
        /// <param name="dv"></param>
        private void SetFreezen(VisualizerModel item, MainDevice dv)
        {
            //当前集合中没有相对应的设备，就直接返回
            if (dv == null)
                return;

            //获取当前的ViewModel
            var titleBarVM = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.TitleBarViewModel;

            //内存多副本模式
            if (item.IsFreenZeenVideo)
            {
                //记录原始值
                item.SetFreeZeen(dv, GetIndexById(item.Uid), true);

                //多副本模式，不允许最小最大化和还原
                titleBarVM.MinSizeDisabled = true;
                // In memory multi-copy mode, maximize and restore are locked on the title bar
                // along with minimize, so the window size cannot change while this pane is in that
                // mode.
                titleBarVM.MaxSizeDisabled = true;
                titleBarVM.NormalSizeDisabled = true;

                //摄像头设置不可用，和视频流模式分辨率设置也不可用
                item.CameraSetEnabled = false;
                // Resolution, soft zoom, rotation and one-to-one are locked here. The video filter
                // is the one control switched on (IsDisableVideoFilter false), which is the
                // reverse of the else branch.
                item.ResolutionEnabled = false;
                item.IsSoftZoomDisabled = true;

                item.IsDisableRotateSet = true;
                item.IsOneToOneDisable = true;
                item.IsDisableVideoFilter = false;
            }
            else
            {
                // Leaving memory mode re-enables one-to-one, camera settings, resolution and all
                // three title-bar size commands, and it disables the video filter again.
                item.IsOneToOneDisable = false;
                item.CameraSetEnabled = true;
                item.ResolutionEnabled = true;
                titleBarVM.MinSizeDisabled = false;
                titleBarVM.MaxSizeDisabled = false;
                titleBarVM.NormalSizeDisabled = false;
                item.IsDisableVideoFilter = true;
                // Soft zoom and rotation are unlocked only for VCOM capture or a split preview. In
                // normal preview with another capture type they keep their earlier values, such as
                // true left over from entering memory mode.
                if (CurrentCaptureType == CaptureType.VCOM || PreviewType != VisualPreviewEnum.Normal)
                {
                    item.IsSoftZoomDisabled = false;
                    item.IsDisableRotateSet = false;
                }
                // On the way out, SetFreeZeen is called after the flags are reset. On the way in
                // it is called before them. Both calls pass the pane index from GetIndexById.
                item.SetFreeZeen(dv, GetIndexById(item.Uid), false);
            }
        }

        /// <summary>
        /// 内存模式
        /// </summary>
        /// <param name="e"></param>
        private void FreeZeenVideo(object e)
        {
            //设备唯一值的传递
            var uid = e as string;

            //获取对应状态的模型对象
            var item = GetItemById(uid);
            // An unknown Uid does nothing. A known pane with no device of the same Key, or with a
            // null device list, still reaches SetFreezen with dv null, and SetFreezen returns at
            // once.
            if (item != null)
            {
                //获取当前集合中，Key和指定的Key相同的设备对象
                var dv = DeviceListOps.Instance.DeviceList?.Where(o => o.CurrentDevice.Key == item.Key).FirstOrDefault();

                //设置对于item的值
                SetFreezen(item, dv);
            }
        }

        /// <summary>
        /// 视频流分辨率变更事件
        /// </summary>
        private void ListVideoResolutionChangedEvent(object sender, ListVideoResolutionChangedEventArg e)
        {
            //如果当前可视化面板的数量大于0
            if (VisualizerModels.Count > 0)
            {
                //如果是正常模式
                if (IsNormalType)
                {
                    //获取当前选中的项
                    var visual = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();

                    //如果两个Key相同
                    if (visual.Key == e.Key)
                    {
                        // The camera is re-initialized only in normal single-pane preview, and
                        // only when the first group's first pane has the event's Key. It uses the
                        // device with that Key and the current IsOverScreen value. Other panes are
                        // left alone.
                        visual.InitilizationSubCamera(DeviceListOps.Instance.DeviceList?.Where(o => o.CurrentDevice.Key == e.Key).FirstOrDefault(), IsOverScreen);

                        if (double.IsNaN(e.PreWidth) || double.IsNaN(e.PreHeight))
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 缩小
        /// </summary>
        /// <param name="e"></param>
        private void ZoomOut(object e)
        {
            //设备唯一值的传递
            var uid = e as string;

            //获取对应状态的模型对象
            var item = GetItemById(uid);

            #region 摄像头&视频流

            // The guards run in order: the pane must exist and not be empty, and for video the
            // device list must be non-empty and Key must be a valid index (for example, three
            // devices allow Keys 0 to 2). A pane in one-to-one mode ignores zoom.
            if (item != null)
            {
                //如果当前控件为空
                if (item.IsEmpty)
                    return;
                //如果是视频流
                if (item.IsVideoModel)
                {
                    //当前设备集合不为空
                    if (DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count > 0)
                    {
                        //Key值不能超过集合总数
                        if (item.Key <= DeviceListOps.Instance.DeviceList.Count - 1)
                        {
                            //当前设置为OneToOne就取消设置
                            if (item.IsOneToOne)
                                return;

                            //如果是USB设备，要通过软缩放进行设置
                            if (App.DevieStateEnum == DevieStateEnum.USB)
                            {
                                // SoftZoom gets minScale by ref. ZoomOut passes a step of 2 where
                                // ZoomIn passes -2, and unlike ZoomIn it never reads minScale
                                // back.
                                var minScale = 1d;
                                var scale = item.SoftZoom(2, item.Key, ref minScale);

                                #region 设置鹰眼
                                
                                //如果是正常预览模式，且鹰眼可用并可见，就更新鹰眼的缩放比例
                                if (PreviewType == VisualPreviewEnum.Normal && AerialModel.IsDisableAerial == false && AerialModel.AerialVisible == Visibility.Visible)
                                {
                                    // The aerial scale is the inverse of the zoom, so a returned
                                    // scale of 2 gives AerialModel.Scale 0.5. IsScaleChanged flags
                                    // the update, and this happens only in normal preview with the
                                    // aerial view enabled and visible.
                                    AerialModel.Scale = 1/scale;
                                    AerialModel.IsScaleChanged = true;
                                }

                                // If the device scales on its own, the aerial view is hidden.
                                // Otherwise it is shown unless disabled, and isOpmationSize is
                                // cleared to mark the change as a zoom rather than a whole-size
                                // change.
                                if (item.IsDeviceScale)
                                {
                                    SetAerialVisible(false);
                                }
                                else
                                {
                                    //当前操作不是整体大小发生变化引起的
                                    isOpmationSize = false;
                                    SetAerialVisible(!AerialModel.IsDisableAerial);
                                }
                            
                                #endregion

                            }
                            else
                            {
                                #region VCOM&UVC

                                // Non-USB devices zoom through a CGI request on a thread-pool
                                // task, so the UI thread does not block on the send with its 2000
                                // timeout value. The device is looked up again by Key inside the
                                // task.
                                Task.Factory.StartNew(() =>
                                {
                                    var dc = DeviceListOps.Instance.DeviceList.FirstOrDefault(o => o.CurrentDevice.Key == item.Key)?.CurrentDevice;

                                    //发送指定指令进行缩小
                                    if (dc != null)
                                    {
                                        // A 100-byte buffer receives the reply by ref; the reply
                                        // is not read afterwards.
                                        byte[] getData = new byte[100];

                                        // ZoomOut and ZoomIn differ only in the fixed id and value
                                        // inside this request path.
                                        DeviceOpManager.SetCGIForDevice(dc, "/cgi-ctrl/user/cgiIoctlDcCtrl.cgi?id=1179648,value=131090", "", ref getData, 2000);
                                    }
                                });

                                #endregion
                            }
                        }
                    }
                }
                //如果是图片
                else
                {
                    // For image panes, ZoomOut raises Scale by 0.1 up to a cap of 3. For example,
                    // 2.95 would become 3.05, which is over the cap, so Scale is set to exactly 3.
                    if (item.Scale + 0.1 <= 3d) //item.Scale：当前的缩放比例，0.1：每次缩放的比例
                    {
                        item.Scale += 0.1;
                    }
                    else
                    {
                        item.Scale = 3d;
                    }
                }
                #endregion 
            }
        }

        /// <summary>
        /// 放大
        /// </summary>
        /// <param name="e"></param>
        private void ZoomIn(object e)
        {
            //设备唯一值的传递
            var uid = e as string;

            //获取对应状态的模型对象
            var item = GetItemById(uid);

            #region 摄像头&视频流

            // ZoomIn repeats ZoomOut's guards. It differs only in the -2 soft-zoom step, its own
            // CGI request, the minimum-scale check and how it handles images.
            if (item != null)
            {
                //如果当前控件为空
                if (item.IsEmpty)
                    return;
                //如果是视频流
                if (item.IsVideoModel)
                {
                    //当前设备集合不为空
                    if (DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count > 0)
                    {
                        //Key值不能超过集合总数
                        if (item.Key <= DeviceListOps.Instance.DeviceList.Count - 1)
                        {
                            //当前设置为OneToOne就取消设置
                            if (item.IsOneToOne)
                                return;

                            //如果是USB设备，要通过软缩放进行设置
                            if (App.DevieStateEnum == DevieStateEnum.USB)
                            {
                                var minScale = 1d;
                                // Here minScale is read back after SoftZoom. When it equals
                                // item.MinScale, the pane counts as fully reduced.
                                var scale = item.SoftZoom(-2, item.Key, ref minScale);

                                #region 鹰眼设置

                                //如果是正常预览模式，且鹰眼可用并可见，就更新鹰眼的缩放比例
                                if (PreviewType == VisualPreviewEnum.Normal && AerialModel.IsDisableAerial == false && AerialModel.AerialVisible == Visibility.Visible)
                                {
                                    AerialModel.Scale = 1/scale;
                                    AerialModel.IsScaleChanged = true;
                                }

                                //如果当前缩放为最小缩放
                                if (minScale == item.MinScale)
                                {
                                    // At minimum scale the aerial location is reset and
                                    // isOpmationSize is set true. The aerial view is then shown
                                    // unless it is disabled.
                                    AerialModel.IsResetLoaltion = true;
                                    isOpmationSize = true;
                                    SetAerialVisible(!AerialModel.IsDisableAerial);
                                }

                                #endregion

                            }
                            else
                            {
                                #region VCOM&UVC

                                Task.Factory.StartNew(() =>
                                {
                                    var dc = DeviceListOps.Instance.DeviceList.FirstOrDefault(o => o.CurrentDevice.Key == item.Key)?.CurrentDevice;

                                    //发送指定指令进行放大
                                    if (dc != null)
                                    {
                                        byte[] getData = new byte[100];

                                        DeviceOpManager.SetCGIForDevice(dc, "/cgi-ctrl/user/cgiIoctlDcCtrl.cgi?id=1245184,value=131091", "", ref getData, 2000);
                                    }
                                });

                                #endregion
                            }
                        }
                    }
                }
                //如果是图片
                else
                {
                    // Image panes shrink by 0.1 per call but never below MinScale. With MinScale
                    // 0.5 and Scale 0.55, 0.45 is not above 0.5, so Scale becomes exactly 0.5.
                    if (item.Scale - 0.1 > item.MinScale)
                    {
                        item.Scale -= 0.1;
                    }
                    else
                    {
                        item.Scale = item.MinScale;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 向左旋转
        /// </summary>
        /// <param name="e"></param>
        private void LeftRate(object e)
        {
            //设备唯一值的传递
            var uid = e as string;

            //获取对应状态的模型对象
            var item = GetItemById(uid);

            if (item == null)
                return;

            // C# % keeps the sign of the left operand, so from 0 repeated left turns give -90,
            // -180, -270 and then 0 again. Left turns never wrap into positive angles.
            item.Rotate = (item.Rotate - 90) % 360;   //%：取余
        }

        /// <summary>
        /// 向右旋转
        /// </summary>
        /// <param name="e"></param>
        private void RightRate(object e)
        {
            //设备唯一值的传递
            var uid = e as string;

            //获取对应状态的模型对象
            var item = GetItemById(uid);

            // From 0, repeated right turns give 90, 180, 270 and then 0, because 360 % 360 is 0.
            if (item == null)
                return;

            //旋转角度
            item.Rotate = (item.Rotate + 90) % 360;
        }

        /// <summary>
        /// y镜像
        /// </summary>
        /// <param name="e"></param>
        private void YChange(object e)
        {
            //设备唯一值的传递
            var uid = e as string;

            //获取对应状态的模型对象
            var item = GetItemById(uid);

            //如果模型存在
            if (item != null)
            {
                // This method only reads the mirror state from IsChangeY. The video and image Y
                // scales are always set together, to -1 for flipped or 1 for normal, so both
                // renderings match.
                if (item.IsChangeY)
                {
                    item.VideoScaleY = -1;
                    item.ImageScaleY = -1;
                }
                else
                {
                    item.VideoScaleY = 1;
                    item.ImageScaleY = 1;
                }
            }
        }

        /// <summary>
        /// X镜像
        /// </summary>
        /// <param name="e"></param>
        private void XChange(object e)
        {
            //设备唯一值的传递
            var uid = e as string;

            //获取对应状态的模型对象
            var item = GetItemById(uid);

            //如果模型存在
            if (item != null)
            {
                // Same as the Y mirror: IsChangeX decides, and the video and image X scales are
                // set together to -1 or 1.
                if (item.IsChangeX)
                {
                    item.VideoScaleX = -1;
                    item.ImageScaleX = -1;
                }
                else
                {
                    item.VideoScaleX = 1;
                    item.ImageScaleX = 1;
                }
            }
        }

        /// <summary>
        /// 通过唯一值获取对应项的模型对象
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        private VisualizerModel GetItemById(string uid)
        {
            // This is a linear search over every group's SubItems, and the first sub-item whose
            // Uid equals uid wins. Groups with null SubItems are skipped, and if nothing matches
            // the result is null.
            foreach (var item in VisualizerModels)
            {
                if (item.SubItems != null)
                {
                    foreach (var subItem in item.SubItems)
                    {
                        if (subItem.Uid == uid)
                            return subItem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 切换预览类型事件触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplitStyleChangedEvent(object sender, SplitStyleChangedEventArg e)
        {
            // The whole layout is rebuilt. Afterwards, if the view exists and ShowToolBarBtn is
            // checked, the toolbar margin is set to 60,20,20,20 again.
            SwitchPreviewType(e.Style);
            if (view != null && view.ShowToolBarBtn.IsChecked.Value)
            {
                SetToolBDMargin(new Thickness(60, 20, 20, 20));
            }
        }

        /// <summary>
        /// 左右分屏状态事件是否开启
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplitStatusChangedEvent(object sender, SplitStatusChangedEventArg e)
        {
            // Opening the split goes to the left/right layout, and closing it goes back to normal
            // preview.
            if (e.IsOpen)
                SwitchPreviewType(VisualPreviewEnum.LeftRightSplit);
            else
            {
                SwitchPreviewType(VisualPreviewEnum.Normal);
                // After returning to normal, canvas editing is turned on for every draw type
                // except Move and FigTrans.
                IsCanvasEdit = DrawType != DrawTypeEnum.Move && DrawType != DrawTypeEnum.FigTrans;
            }

            // The toolbar margin is reapplied here in the same way as after a split-style change.
            if (view != null && view.ShowToolBarBtn.IsChecked.Value)
            {
                SetToolBDMargin(new Thickness(60, 20, 20, 20));
            }
        }

        /// <summary>
        /// 获取现存的图片集合
        /// </summary>
        /// <returns></returns>
        private Queue<string> GetAllImages()
        {
            // Collects the ImagePath of every non-video sub-item in group order, so
            // SwitchPreviewType can put the images back into the new layout. With no groups it
            // returns null; with groups but no images it returns an empty queue.
            if (VisualizerModels != null && VisualizerModels.Count > 0)
            {
                var images = new Queue<string>();
                foreach (var item in VisualizerModels)
                {
                    if (item.SubItems != null && item.SubItems.Count > 0)
                    {
                        foreach (var subitem in item.SubItems)
                        {
                            if (subitem.IsVideoModel == false && !string.IsNullOrEmpty(subitem.ImagePath))
                            {
                                images.Enqueue(subitem.ImagePath);
                            }
                        }
                    }
                }
                return images;
            }
            return null;
        }

        /// <summary>
        /// 切换预览类型
        /// </summary>
        /// <param name="type"></param>
        private void SwitchPreviewType(VisualPreviewEnum type)
        {
            //获取当前所有项对应的图片集合
            var images = GetAllImages();

            //清空所有的索引，删除所有的设备
            ClearAllModes();

            //根据枚举类型更改预览的模式
            switch (type)
            {
                // Row and Col size the outer grid, and the number passed on is the pane count.
                // Left/right is 1×2 and top/bottom is 2×1, both with 2 panes; same-three is 1×3;
                // same-four is 2×2.
                case VisualPreviewEnum.LeftRightSplit:
                    {
                        Row = 1;
                        Col = 2;
                        UpdateToSameScreenType(2, images);
                        break;
                    }
                case VisualPreviewEnum.TopBottomSplit:
                    {
                        Row = 2;
                        Col = 1;
                        UpdateToSameScreenType(2, images);
                        break;
                    }
                case VisualPreviewEnum.SameThreeSplit:
                    {
                        Row = 1;
                        Col = 3;
                        UpdateToSameScreenType(3, images);
                        break;
                    }
                // The unequal splits use fewer outer cells than panes because the second group
                // holds the rest. Three panes use a 1×2 outer grid with a 2×1 nested group, and
                // four panes use a 2×1 outer grid with a 1×3 nested group.
                case VisualPreviewEnum.UnSameThreeSplit:
                    {
                        Row = 1;
                        Col = 2;
                        UpdateToUnSameScreenType(3, images);
                        break;
                    }
                case VisualPreviewEnum.SameFourSplit:
                    {
                        Row = 2;
                        Col = 2;
                        UpdateToSameScreenType(4, images);
                        break;
                    }
                case VisualPreviewEnum.UnSameFourSplit:
                    {
                        Row = 2;
                        Col = 1;
                        UpdateToUnSameScreenType(4, images);
                        break;
                    }
                // Normal preview is a single pane, and the saved images are not used.
                case VisualPreviewEnum.Normal:
                    {
                        Row = 1;
                        Col = 1;
                        AddOneMainFrame();
                        break;
                    }
            }
            // PreviewType is assigned only after the layout is built. SetMenuBackImage switches on
            // it, so that call must come after this line.
            PreviewType = type;

            //设置按钮的背景图
            SetMenuBackImage();

            //obtain the service
            var svc = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
            // The render service gets the new map of pane index to device key together with the
            // new preview type.
            svc.AddPreview(GetOpenKeys(), type);
        }

        /// <summary>
        /// 获取当前预览下的所有开启的摄像头Key集合
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, int> GetOpenKeys()
        {
            // Indexes run over all sub-items flattened in group order. For example, one group
            // holding a Key 0 camera followed by a group holding two images gives {0:0, 1:-1,
            // 2:-1}. A video pane with a negative Key also maps to -1.
            Dictionary<int, int> dict = new Dictionary<int, int>();
            int index = 0;
            //非空判断
            if (VisualizerModels != null)
            {
                foreach (var item in VisualizerModels)
                {
                    foreach (var subItem in item.SubItems)
                    {
                        if (subItem.IsVideoModel && subItem.Key >= 0)
                        {
                            dict.Add(index, subItem.Key);
                        }
                        else
                        {
                            dict.Add(index, -1);
                        }
                        index++;
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// 设置菜单背景图
        /// </summary>
        private void SetMenuBackImage()
        {
            //非空判断
            if (VisualizerModels != null)
            {
                // Panes in the lower part of a layout get UpMenuBackIamge and open their popup
                // above them with PlacementMode.Top. One-row layouts use MenuBackImage with
                // Bottom.
                switch (PreviewType)
                {
                    // Top/bottom changes only the first pane of the second group. Unequal-three
                    // changes the last pane of the second group, and unequal-four changes every
                    // pane of the second group. Same-four changes groups 2 and 3, and only when
                    // exactly four groups exist.
                    case VisualPreviewEnum.TopBottomSplit:
                        {
                            if (VisualizerModels.Count >= 2)
                            {
                                VisualizerModels[1].SubItems.FirstOrDefault().PopImageBrush.ImageSource = Application.Current.Resources["UpMenuBackIamge"] as BitmapImage;
                                VisualizerModels[1].SubItems.FirstOrDefault().Placement = PlacementMode.Top;
                            }
                            break;
                        }
                    case VisualPreviewEnum.UnSameThreeSplit:
                        {
                            if (VisualizerModels.Count >= 2)
                            {
                                VisualizerModels[1].SubItems.LastOrDefault().PopImageBrush.ImageSource = Application.Current.Resources["UpMenuBackIamge"] as BitmapImage;
                                VisualizerModels[1].SubItems.LastOrDefault().Placement = PlacementMode.Top;
                            }
                            break;
                        }
                    case VisualPreviewEnum.UnSameFourSplit:
                        {
                            if (VisualizerModels.Count >= 2)
                            {
                                foreach (var item in VisualizerModels[1].SubItems)
                                {
                                    item.PopImageBrush.ImageSource = Application.Current.Resources["UpMenuBackIamge"] as BitmapImage;
                                    item.Placement = PlacementMode.Top;
                                }
                            }
                            break;
                        }
                    case VisualPreviewEnum.SameFourSplit:
                        {
                            if (VisualizerModels.Count == 4)
                            {
                                for (int i = 2; i < 4; i++)
                                {
                                    VisualizerModels[i].SubItems.FirstOrDefault().PopImageBrush.ImageSource = Application.Current.Resources["UpMenuBackIamge"] as BitmapImage;
                                    VisualizerModels[i].SubItems.FirstOrDefault().Placement = PlacementMode.Top;
                                }
                            }
                            break;
                        }
                    // In these one-row layouts every sub-item gets the default image and Bottom
                    // placement. The multi-row cases change only the lower panes and leave the
                    // others as created.
                    case VisualPreviewEnum.Normal:
                    case VisualPreviewEnum.LeftRightSplit:
                    case VisualPreviewEnum.SameThreeSplit:
                        {
                            foreach (var item in VisualizerModels)
                            {
                                if (item.SubItems != null)
                                {
                                    foreach (var subItem in item.SubItems)
                                    {
                                        subItem.PopImageBrush.ImageSource = Application.Current.Resources["MenuBackImage"] as BitmapImage;
                                        subItem.Placement = PlacementMode.Bottom;
                                    }
                                }
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 创建可视化类型
        /// </summary>
        /// <returns></returns>
        private VisualizerModel CreateVisualizer(bool isVideo = false)
        {
            // The render service is resolved from the container on every call, and isVideo is
            // passed through unchanged.
            var svc = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
            return svc.CreateVisualizer(isVideo);
        }

        /// <summary>
        /// 添加一个摄像头或者视频流
        /// </summary>
        private void AddOneMainFrame()
        {
            // The first model added is the outer group, and the pane is a second model put into
            // the SubItems of VisualizerModels.FirstOrDefault(). That first entry is the new group
            // only if the list was empty beforehand.
            VisualizerModels.Add(CreateVisualizer(true));

            //获取当前的设备
            var dev = GetSelectedDev();
            //如果设备存在
            if (dev != null)
            {
                var item = CreateVisualizer(true);
                item.IsSelected = true;
                item.IsVideoModel = true;
                // If the device Key is negative, Key falls back to 0 and VID/PID to empty strings;
                // for example, device Key -1 gives item.Key 0 with blank ids. Lamp, brightness and
                // backlight visibility follow the device's support flags.
                item.Key = dev?.CurrentDevice.Key >= 0 ? dev.CurrentDevice.Key : 0;
                item.DeviceVid = dev.CurrentDevice.Key >= 0 ? dev.CurrentDevice.VID : "";
                item.DevicePid = dev.CurrentDevice.Key >= 0 ? dev.CurrentDevice.PID : "";
                item.LampVisible = dev.IsSupportLamp ? Visibility.Visible : Visibility.Collapsed;
                item.BrightnessVisible = dev.IsSupportBrightness ? Visibility.Visible : Visibility.Collapsed;
                item.BackLightVisible = dev.IsSupportBackLight ? Visibility.Visible : Visibility.Collapsed;
                item.IsDeviceScale = dev.IsDeviceScale;
                item.Resolutions = dev.ResolutionCollection;
                item.CurResolution = dev.CurrentResolution;
                item.IsShowFous = dev?.IsFocusAvailability ?? false;
                VisualizerModels.FirstOrDefault().SubItems.Add(item);
            }
            else
            {
                // With no selected device, the main pane becomes an empty, unselected, non-video
                // placeholder.
                var item = CreateVisualizer(false);
                item.IsSelected = false;
                item.IsVideoModel = false;
                item.IsEmpty = true;
                VisualizerModels.FirstOrDefault().SubItems.Add(item);
            }
        }

        /// <summary>
        /// 添加一个摄像头或者视频流
        /// </summary>
        private void AddOneMainFrame(string pid, string vid)
        {
            // Same as the overload above, except the device is matched in the device list by PID
            // and VID instead of being the selected device. This lets a rebuilt layout keep the
            // camera a pane already showed.
            VisualizerModels.Add(CreateVisualizer(true));

            //获取当前的设备
            var dev = DeviceListOps.Instance.DeviceList.FirstOrDefault(x => x.CurrentDevice.PID == pid && x.CurrentDevice.VID == vid);
            //如果设备存在
            if (dev != null)
            {
                var item = CreateVisualizer(true);
                item.IsSelected = true;
                item.IsVideoModel = true;
                item.Key = dev?.CurrentDevice.Key >= 0 ? dev.CurrentDevice.Key : 0;
                item.DeviceVid = dev.CurrentDevice.Key >= 0 ? dev.CurrentDevice.VID : "";
                item.DevicePid = dev.CurrentDevice.Key >= 0 ? dev.CurrentDevice.PID : "";
                item.LampVisible = dev.IsSupportLamp ? Visibility.Visible : Visibility.Collapsed;
                item.BrightnessVisible = dev.IsSupportBrightness ? Visibility.Visible : Visibility.Collapsed;
                item.BackLightVisible = dev.IsSupportBackLight ? Visibility.Visible : Visibility.Collapsed;
                item.IsDeviceScale = dev.IsDeviceScale;
                item.Resolutions = dev.ResolutionCollection;
                item.CurResolution = dev.CurrentResolution;
                item.IsShowFous = dev?.IsFocusAvailability ?? false;
                VisualizerModels.FirstOrDefault().SubItems.Add(item);
            }
            else
            {
                var item = CreateVisualizer(false);
                item.IsSelected = false;
                item.IsVideoModel = false;
                item.IsEmpty = true;
                VisualizerModels.FirstOrDefault().SubItems.Add(item);
            }
        }

        /// <summary>
        /// 克隆一个visualizer模型
        /// </summary>
        /// <param name="visualizer"></param>
        private VisualizerModel CloneVideoVisualizer(VisualizerModel visualizer)
        {
            // Builds a fresh video model that copies Key, VID/PID, lamp visibility, brightness and
            // backlight values, device-scale flag, resolutions and focus flag. Selection,
            // brightness visibility and backlight visibility are not copied.
            var item = CreateVisualizer(true);
            item.IsVideoModel = true;
            item.Key = visualizer.Key;
            item.DeviceVid = visualizer.DeviceVid;
            item.DevicePid = visualizer.DevicePid;
            item.LampVisible = visualizer.LampVisible;
            item.BrightnessValue = visualizer.BrightnessValue;
            item.BacklightValue = visualizer.BacklightValue;
            item.IsDeviceScale = visualizer.IsDeviceScale;
            item.Resolutions = visualizer.Resolutions;
            item.CurResolution = visualizer.CurResolution;
            item.IsShowFous = visualizer.IsShowFous;
            return item;
        }

        /// <summary>
        /// 更改为非同分屏,不增加新图
        /// </summary>
        /// <param name="items"></param>
        private void UpdateToUnSameScreenType(List<VisualizerModel> items)
        {
            // Rebuilds an unequal split from existing models, consuming the list from the front.
            // The first entry becomes the main camera pane, matched by PID/VID, and each later
            // entry fills one slot of the second group. The caller's list is emptied as entries
            // are removed.
            int count = items.Count;

            //推入第一项视频流
            if (items != null && items.Count > 0)
            {
                var firstItem = items.FirstOrDefault();
                items.RemoveAt(0);
                firstItem.IsImageDispose = false;
                // AddOneMainFrame creates the first group itself. When the list is empty, the
                // placeholder is instead added to the existing first group of VisualizerModels.
                AddOneMainFrame(firstItem.DevicePid, firstItem.DeviceVid);
            }
            else
            {
                var item = CreateVisualizer(false);
                item.IsSelected = false;
                item.IsVideoModel = false;
                item.IsEmpty = true;
                VisualizerModels.FirstOrDefault().SubItems.Add(item);
            }

            //如果是4分屏，代表有换行
            if (count == 4)
            {
                // A count of 4 gives a second group of 1 row by 3 columns. Any other count gives
                // count-1 rows by 1 column, so 3 gives 2×1 and 2 gives 1×1.
                var model = CreateVisualizer(false);
                model.Row = 1;
                model.Col = count - 1;
                VisualizerModels.Add(model);
            }
            else
            {
                var model = CreateVisualizer(false);
                model.Row = count - 1;
                model.Col = 1;
                VisualizerModels.Add(model);
            }

            // Slots 1 to count-1 take the remaining models. Images are recreated with their path
            // and original size, with IsOriginalSizeChanged set, and video models are cloned. Once
            // the list runs out, empty placeholders fill the remaining slots.
            for (int i = 1; i < count; i++)
            {
                if (items != null && items.Count > 0)
                {
                    var firstItem = items.FirstOrDefault();
                    items.RemoveAt(0);
                    firstItem.IsImageDispose = false;
                    //slave为图片
                    if (!firstItem.IsVideoModel)
                    {
                        var item = CreateVisualizer(false);
                        VisualizerModels.LastOrDefault().SubItems.Add(item);
                        item.OriginalWidth = firstItem.OriginalWidth;
                        item.OriginalHeight = firstItem.OriginalHeight;
                        item.ImagePath = firstItem.ImagePath;
                        item.IsVideoModel = false;
                        item.IsOriginalSizeChanged = true;
                    }
                    else
                    {
                        var item = CloneVideoVisualizer(firstItem);
                        VisualizerModels.LastOrDefault().SubItems.Add(item);
                    }
                }
                else
                {
                    var item = CreateVisualizer(false);
                    item.IsSelected = false;
                    item.IsVideoModel = false;
                    item.IsEmpty = true;
                    VisualizerModels.LastOrDefault().SubItems.Add(item);
                }
            }
        }

        /// <summary>
        /// 更改为非同分屏
        /// </summary>
        /// <param name="count"></param>
        private void UpdateToUnSameScreenType(int count,Queue<string> imgs)
        {
            // Here the main pane comes from the selected device, and saved images are dequeued in
            // order into the other slots. Images beyond count-1 stay in the queue unused; for
            // example, four saved images in a three-pane layout place only the first two.
            AddOneMainFrame();

            //如果是4分屏，代表有换行
            if (count == 4)
            {
                var model = CreateVisualizer(false);
                model.Row = 1;
                model.Col = count - 1;
                VisualizerModels.Add(model);
            }
            else
            {
                var model = CreateVisualizer(false);
                model.Row = count - 1;
                model.Col = 1;
                VisualizerModels.Add(model);
            }

            for (int i = 1; i < count;i++)
            {
                if (imgs != null && imgs.Count > 0)
                {
                    var img = imgs.Dequeue();
                    // The pixel size is read from the image file so the new pane starts with the
                    // picture's original width and height.
                    var size = FileHelper.GetImageSize(img);

                    var item = CreateVisualizer(false);
                    item.IsSelected = false;
                    item.IsVideoModel = false;
                    item.IsEmpty = false;
                    item.ImagePath = img;
                    item.OriginalWidth = size.Width;
                    item.OriginalHeight = size.Height;
                    VisualizerModels.LastOrDefault().SubItems.Add(item);
                }
                else
                {
                    var item = CreateVisualizer(false);
                    item.IsSelected = false;
                    item.IsVideoModel = false;
                    item.IsEmpty = true;
                    VisualizerModels.LastOrDefault().SubItems.Add(item);
                }
            }
        }
    }
}
