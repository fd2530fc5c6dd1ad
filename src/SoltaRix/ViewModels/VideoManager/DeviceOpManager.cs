/*
 * Static helpers shared by the camera view models. A registry maps draw-type numbers to factories
 * for frame draw objects; RegisterDarwImageType fills it, and CreateDrawFrame also calls it when
 * it finds the registry empty, both under a lock on the dictionary. Thin wrappers check a
 * BaseDevice and its Key, then forward pause, focus, light and recording-stop requests to the
 * video service or the camera SDK. Focus publishes a focusing event before the service call and a
 * finished event after it. SetCGIForDevice sends an HTTP GET or POST to a network device and
 * copies the reply into a caller buffer.
 */
namespace SoltaRix.ViewModels.VideoManager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;

    using MToolKit.MVVM.Framework;
    using MToolkit.Log;
    using SoltaRix.Enums.VideoManager;
    using SoltaRix.EventHandlers.VideoManager;
    using SoltaRix.Helpers;
    using SoltaRix.Models.VideoManager;
    using SoltaRix.Services;
    using SoltaRix.Services.Windows;

    /// <summary>
    /// 设备操作(暂停, 对焦, 补光, 录像, 网络设备CGI)
    /// </summary>
    public static class DeviceOpManager
    {
        #region 成员变量
        /// <summary>
        /// 可用的帧绘制方式(0:BGR24, 1:YUY2, 2:I420, 3:YU12)
        /// </summary>
        private static readonly Dictionary<int, Func<IVideoManagerServiceDrawFrame>> drawFrameTypes = new Dictionary<int, Func<IVideoManagerServiceDrawFrame>>();

        /// <summary>
        /// 设备列表正在重新加载
        /// </summary>
        public static bool isUpdateVideoManager;
        #endregion

        #region 属性
        /// <summary>
        /// 设备列表模式
        /// </summary>
        public static DeviceListModelEnum DeviceListModel { get; set; }

        /// <summary>
        /// 是否在绘制视频
        /// </summary>
        public static bool IsDrawing { get; set; } = true;
        #endregion

        #region 帧绘制
        /// <summary>
        /// 登记可用的帧绘制方式
        /// </summary>
        public static void RegisterDarwImageType()
        {
            // CreateDrawFrame calls this while it already holds the same lock; Monitor locks are
            // re-entrant, so this does not deadlock.
            lock (drawFrameTypes)
            {
                // Cleared first, so re-registration reflects the current availability of each draw
                // class.
                drawFrameTypes.Clear();
                // Registered unconditionally because CreateDrawFrame falls back to key 0.
                drawFrameTypes[0] = () => new VideoManagerServiceDrawFrameBGR24();
                if (VideoManagerServiceDrawFrameYUV2.IsAvailable())
                {
                    drawFrameTypes[1] = () => new VideoManagerServiceDrawFrameYUV2();
                }
                if (VideoManagerServiceDrawFrameYUVI420.IsAvailable())
                {
                    drawFrameTypes[2] = () => new VideoManagerServiceDrawFrameYUVI420();
                }
                if (VideoManagerServiceDrawFrameYU12.IsAvailable())
                {
                    drawFrameTypes[3] = () => new VideoManagerServiceDrawFrameYU12();
                }
                // Re-registering also turns frame publishing back on.
                IsDrawing = true;
            }
        }

        /// <summary>
        /// 依绘制方式创建帧绘制对象
        /// </summary>
        internal static IVideoManagerServiceDrawFrame CreateDrawFrame(int drawType)
        {
            lock (drawFrameTypes)
            {
                // Lazy registration on the first request if nothing was registered before.
                if (drawFrameTypes.Count == 0)
                {
                    RegisterDarwImageType();
                }
                Func<IVideoManagerServiceDrawFrame> create;
                // An unknown or unavailable type is logged and served as BGR24. Example: drawType
                // 2 without I420 support yields a BGR24 draw object.
                if (!drawFrameTypes.TryGetValue(drawType, out create))
                {
                    LogHelper.LogError("Draw type not available: " + drawType);
                    create = drawFrameTypes[0];
                }
                // Each call builds a new instance; BaseDevice keeps one per frame size.
                return create();
            }
        }
        #endregion

        #region 设备操作
        /// <summary>
        /// 冻结/解冻视频(bPause: false 冻结, true 解冻)
        /// </summary>
        public static void PauseDevice(BaseDevice device, bool bPause)
        {
            // Null is ignored; otherwise the flag is passed unchanged to BaseDevice.PauseDevice.
            if (device == null)
            {
                return;
            }
            device.PauseDevice(bPause);
        }

        /// <summary>
        /// 自动对焦
        /// </summary>
        /// <param name="device">设备</param>
        /// <param name="formUid">预览窗口标识</param>
        public static bool Focus(BaseDevice device, string formUid)
        {
            // The same validity check as in the light helpers: a null or negative-Key device
            // returns false with no events published.
            if (device == null || device.CurrentDevice == null || device.CurrentDevice.Key < 0)
            {
                return false;
            }
            // Both events are published on the calling thread, with the blocking service call
            // between them; FormUid is carried in both so subscribers can match them to a preview
            // window.
            EventAggregator<VideoFocusStateChangedEventArg>.Instance.Publish(device, new VideoFocusStateChangedEventArg() { State = FocusStateEnum.Focusing, FormUid = formUid });
            bool result = IocContainer.Resolve<IVideoManagerService>().Focus(device.CurrentDevice);
            // The finished event is published whether the service reports success or failure.
            EventAggregator<VideoFocusStateChangedEventArg>.Instance.Publish(device, new VideoFocusStateChangedEventArg() { State = FocusStateEnum.FocusFinished, FormUid = formUid });
            return result;
        }

        /// <summary>
        /// 打开补光
        /// </summary>
        /// <param name="isWorkLight">true 工作补光, false 非工作补光</param>
        public static void OpenLight(BaseDevice device, bool isWorkLight)
        {
            if (device == null || device.CurrentDevice == null || device.CurrentDevice.Key < 0)
            {
                return;
            }
            // The level comes from the software settings: the work-light value or the normal
            // value. It is always applied to light channel 1.
            int level = isWorkLight ? App.SoftwareModel.DeviceWorkLight : App.SoftwareModel.DeviceNormalLight;
            CamSDKHelper.camSetLightCtrl(device.CurrentDevice.Key, 1, level);
        }

        /// <summary>
        /// 关闭补光
        /// </summary>
        /// <param name="isAll">true 关闭所有补光, false 只关闭补光1</param>
        public static void CloseLight(BaseDevice device, bool isAll)
        {
            if (device == null || device.CurrentDevice == null || device.CurrentDevice.Key < 0)
            {
                return;
            }
            // Level 0 switches off channel 0 when isAll is set, otherwise channel 1.
            CamSDKHelper.camSetLightCtrl(device.CurrentDevice.Key, isAll ? 0 : 1, 0);
        }

        /// <summary>
        /// 停止摄像头录像
        /// </summary>
        public static bool StopVideo(BaseDevice device)
        {
            if (device == null || device.CurrentDevice == null)
            {
                return false;
            }
            // Passes only the device Key to the service.
            return IocContainer.Resolve<IVideoManagerService>().StopVideo(device.CurrentDevice.Key);
        }

        /// <summary>
        /// 向网络设备发送CGI命令, 应答写入buffer
        /// </summary>
        /// <param name="device">网络设备</param>
        /// <param name="cgi">命令路径</param>
        /// <param name="content">POST内容, 空则GET</param>
        /// <param name="buffer">应答数据</param>
        /// <param name="timeout">超时(毫秒)</param>
        public static int SetCGIForDevice(DeviceModel device, string cgi, string content, ref byte[] buffer, int timeout)
        {
            // -1 is returned both for a missing device or IP and for any exception, so callers
            // cannot tell these cases apart by the result.
            if (device == null || string.IsNullOrEmpty(device.IP))
            {
                return -1;
            }
            try
            {
                // cgi is appended directly after the IP, so it must begin with the path separator.
                var request = (HttpWebRequest)WebRequest.Create("http://" + device.IP + cgi);
                // The same millisecond value limits connecting and each read or write.
                request.Timeout = timeout;
                request.ReadWriteTimeout = timeout;
                request.Credentials = new NetworkCredential(device.UserName, device.Password);
                // An empty or null content leaves the request as the default GET.
                if (!string.IsNullOrEmpty(content))
                {
                    byte[] body = Encoding.UTF8.GetBytes(content);
                    request.Method = "POST";
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                using (var response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (var memory = new MemoryStream())
                {
                    // The whole reply body is read into memory before it is copied.
                    stream.CopyTo(memory);
                    byte[] data = memory.ToArray();
                    // A large enough buffer is reused and only its first bytes are overwritten.
                    // Example: a 4096-byte buffer and a 300-byte reply return 300, and bytes 300
                    // onward keep their old contents.
                    if (buffer == null || buffer.Length < data.Length)
                    {
                        buffer = new byte[data.Length];
                    }
                    Array.Copy(data, buffer, data.Length);
                    return data.Length;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, with the command path.
                LogHelper.LogError("CGI " + cgi + ": " + ex.Message);
                return -1;
            }
        }
        #endregion
    }
}
