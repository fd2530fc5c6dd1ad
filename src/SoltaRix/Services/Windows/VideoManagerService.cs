/*
 * Wraps a native camera library behind IVideoManagerService: library start-up and shutdown, device
 * discovery, building observable collections of devices, formats, resolutions and audio inputs,
 * opening and pausing devices, still capture, timed capture, cropping, recording and capability
 * queries. The static _isInit flag is set by OperateInitResult after InitService or ReloadSDK and
 * cleared by UnInitService; the capture methods and StartVideo check it first. Discovery runs
 * through the _backDeviceDiscovered delegate, which the constructor wires to DiscoverType; that
 * callback fills _cacheDeviceList until it receives index -1. Each VideoFormatModel keeps its
 * DeviceModel and each ResolutionModel keeps its format, so later calls reach the device key
 * through that chain. Paths sent to native code are copied as UTF-8 into unmanaged buffers by
 * Str2UTF8, and each caller frees them after the call. The second class copies BGR24 frames into a
 * WriteableBitmap that InitFrame sizes and DrawFrame fills.
 */
using SoltaRix.Enums;
using SoltaRix.Helpers;
using CmImage = SoltaRix.Helpers.CmImage;
using SoltaRix.Models.VideoManager;
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace SoltaRix.Services.Windows

{
    public class VideoManagerService : IVideoManagerService
    {
        #region SDK初始化及操作相关

        /// <summary>
        /// The discovery callback is attached before anything else, so DiscoverDevices always has a
        /// target to pass to the library. A nonzero result from setting the image key is only
        /// logged and construction still completes.
        /// </summary>
        public VideoManagerService()
        {
            // Holding the delegate in an instance field keeps it referenced while this service
            // lives, which a delegate handed to native code needs so the garbage collector does
            // not reclaim it.
            this._backDeviceDiscovered += this.DiscoverType;
            int result = CamSDKHelper.camSetCmImageKeyStr("YOUR_IMAGE_KEY");
            if (result != 0)
            {
                LogHelper.LogError("Set Key Result :" + result);
            }
        }
        BackDeviceDiscovered _backDeviceDiscovered;
        /// <summary>
        /// volatile makes each read in DiscoverDevices' wait loop fetch the current value, so the
        /// write made in DiscoverType is seen. It starts true, meaning no discovery is pending.
        /// </summary>
        volatile bool _isDiscoverOver = true;
        /// <summary>
        /// Static, so all instances share one view of whether the library is initialized.
        /// </summary>
        static bool _isInit = false;
        /// <summary>
        /// Device indices reported by the discovery callback during the current round only;
        /// DiscoverDevices clears it before each round.
        /// </summary>
        List<int> _cacheDeviceList = new List<int>();

        /// <summary>
        /// These two delegates let DissimilateSameNmae4Collection read and write names by index
        /// without knowing the collection's element type.
        /// </summary>
        public delegate string GetName4Collection(int indedx);
        public delegate void SetName2Collection(int indedx, string name);

        /// <summary>
        /// Sdk初始化
        /// </summary>
        /// <param name="discoverType"></param>
        /// <returns></returns>
        public int InitService(int discoverType)
        {
            LogHelper.LogInfo("Init SDK");
            int errCode = CamSDKHelper.camInitCameraLib(discoverType);
            // Clearing IsUnit marks the library as live, which is the condition UnInitService
            // checks before calling camUnInitCameraLib.
            CamSDKHelper.IsUnit = false;
            return OperateInitResult(errCode);
        }

        /// <summary>
        /// SDK重新加载
        /// </summary>
        /// <param name="discoverType"></param>
        /// <returns></returns>
        public int ReloadSDK(int discoverType)
        {
            // Reload shuts the library down and starts it again with the new discovery type;
            // IsUnit is left as it was and _isInit is recomputed from the new start-up code.
            CamSDKHelper.camUnInitCameraLib();
            int errCode = CamSDKHelper.camInitCameraLib(discoverType);
            LogHelper.LogInfo("camUpdateCameraLib invoke");
            return OperateInitResult(errCode);
        }
        /// <summary>
        /// Maps the library's start-up code to 0, 1 or 2: 0 gives 0, 263 gives 1, and any other
        /// code gives 2. Results 0 and 1 both count as initialized, so err 263 returns 1 with
        /// _isInit true, while err 5 returns 2 with _isInit false.
        /// </summary>
        private int OperateInitResult(int err)
        {
            int result = 2;

            if (err == 0)
            {
                result = 0;
            }
            else if (err == 263)
            {
                result = 1;
            }
            else
            {
                result = 2;
            }

            if (result != 2)
            {
                _isInit = true;
            }
            else
            {
                _isInit = false;
            }
            return result;
        }

        /// <summary>
        /// Sdk关闭
        /// </summary>
        /// <returns></returns>
        public bool UnInitService()
        {
            LogHelper.LogInfo("Uninit");
            // Both flags must say the library is live, so a second call, or a call after a failed
            // start-up, does not shut it down again. _isInit is cleared in every case and the
            // method always returns true.
            if (!CamSDKHelper.IsUnit && _isInit)
            {
                CamSDKHelper.camUnInitCameraLib();
                CamSDKHelper.IsUnit = true;
                LogHelper.LogInfo("camUnInitCameraLib invoke");
            }
            _isInit = false;
            return true;
        }

        public bool CheckLicense()
        {
            return CamSDKHelper.camCheckLicense();
        }

        public void DoDllProcessDetach()
        {
            CamSDKHelper.doDllProcessDetach();
        }

        /// <summary>
        /// 注册相关回调接口
        /// </summary>
        /// <param name="deviceChangedHandle"></param>
        /// <param name="callBackDeviceDiscovered"></param>
        /// <returns></returns>
        public bool RegisterDeviceChanged(DeviceChangedHandle deviceChangedHandle, CallBackDeviceDiscovered callBackDeviceDiscovered)
        {
            // Both callbacks are registered without checking a result, so this always returns
            // true.
            CamSDKHelper.camRegCallBackDeviceChange(deviceChangedHandle);
            CamSDKHelper.camRegCallBackDiscoverDevice(callBackDeviceDiscovered);
            return true;
        }

        /// <summary>
        /// 依类型进行设备发现(0:超拍，1:超高拍，2:EPSON，4:Book，5:智能投影)
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool DiscoverDevices(int type)
        {
            // Clearing first keeps indices from an earlier round out of this round's filter.
            _cacheDeviceList.Clear();
            _isDiscoverOver = false;
            CamSDKHelper.camDiscoverByType(type, _backDeviceDiscovered);
            // The calling thread spins here until DiscoverType receives index -1 and sets the
            // flag.
            while (!_isDiscoverOver) { }
            List<int> TypeDevList = new List<int>();
            foreach (int devIndex in _cacheDeviceList)
            {
                int devtype = 0;
                CamSDKHelper.camGetDevType(devIndex, ref devtype);
                // Keeps devices whose type number is at least the requested one; for a request of
                // 1 and devices of type 0, 1 and 5, only the last two count. Only whether any
                // matched is returned; the filtered list is not kept.
                if (devtype >= type)
                {
                    //添加搜索的设备
                    TypeDevList.Add(devIndex);
                }
            }
            return TypeDevList.Count > 0;
        }
        private void DiscoverType(int deviceIndex, IntPtr deviceName)
        {
            string name = Marshal.PtrToStringAnsi(deviceName);
            // Index -1 is the end-of-discovery marker; every other index is a found device and
            // goes into the cache.
            if (deviceIndex == -1)
            {
                _isDiscoverOver = true;
            }
            else
            {
                _cacheDeviceList.Add(deviceIndex);
            }
        }

        /// <summary>
        /// 注册自动裁切检查
        /// </summary>
        /// <param name="devIndex">当前设备Key</param>
        /// <param name="cb">检测结果回调</param>
        public void RegCallBackAutoCrop(int devIndex, callBackAutoCropTargetChange cb)
        {
            CamSDKHelper.camRegCallBackAutoCrop(devIndex, cb);
        }

        /// <summary>
        /// 依已有设备初始化设备集合(验证各设备是否已创建)
        /// </summary>
        public ObservableCollection<DeviceModel> InitDeviceCollection()
        {
            // Each device's position i in the library's list becomes the DeviceModel key that
            // later calls pass back to the library.
            ObservableCollection<DeviceModel> deviceCollection = new ObservableCollection<DeviceModel>();
            int count = 0;
            CamSDKHelper.camGetDevCount(ref count);

            for (int i = 0; i < count; i++)
            {
                string name = Marshal.PtrToStringAnsi(CamSDKHelper.camGetDevName(i));
                int type = 0;
                // The value from camGetCamMode is cast to DeviceTypeEnum and the one from
                // camGetDevType to CameraModeEnum, matching the order of the DeviceModel
                // constructor arguments below.
                CamSDKHelper.camGetCamMode(i, ref type);
                int mode = 0;
                CamSDKHelper.camGetDevType(i, ref mode);
                int wlanType = 0;
                CamSDKHelper.camGetWlanMode(i, ref wlanType);
                // Pre-filling with 256 NUL characters sizes the StringBuilder so the native call
                // has a 256-character buffer to write into; ToString then returns the text written
                // there. The same pattern repeats for PID, firmware, serial, lens and camera
                // model.
                string strVid = new string('\0', 256);
                StringBuilder sbVid = new StringBuilder(strVid);
                CamSDKHelper.camGetDevVid(i, sbVid);
                strVid = sbVid.ToString();
                string strPid = new string('\0', 256);
                StringBuilder sbPid = new StringBuilder(strPid);
                CamSDKHelper.camGetDevPid(i, sbPid);
                strPid = sbPid.ToString();

                string strFwVersion = new string('\0', 256);
                StringBuilder sbFWVersion = new StringBuilder(strFwVersion);
                CamSDKHelper.camGetFwVersion(i, sbFWVersion);
                strFwVersion = sbFWVersion.ToString();

                string strDevSNEx = new string('\0', 256);
                StringBuilder sbDevSNEx = new StringBuilder(strDevSNEx);
                CamSDKHelper.camGetDevSNEx(i, sbDevSNEx);
                strDevSNEx = sbDevSNEx.ToString();

                string strLensModel = new string('\0', 256);
                StringBuilder sbLensModel = new StringBuilder(strLensModel);
                CamSDKHelper.camGetLensModel(i, sbLensModel);
                strLensModel = sbLensModel.ToString();

                string strCameraModel = new string('\0', 256);
                StringBuilder sbCameraModel = new StringBuilder(strCameraModel);
                CamSDKHelper.camGetCameraModel(i, sbCameraModel);
                strCameraModel = sbCameraModel.ToString();


                // The account and password are fixed for every device rather than read from it;
                // OpenDevice later sends them to the library when the device has an IP address.
                string strUserName = "admin";
                string strPassword = "9999";

                IntPtr ptrIP = CamSDKHelper.camGetDevIpAddress(i);
                string strIP = string.Empty;
                // A zero pointer leaves the IP empty, which OpenDevice treats as a non-network
                // device and skips authentication.
                if (ptrIP != IntPtr.Zero)
                {
                    strIP = Marshal.PtrToStringAnsi(ptrIP);
                }

                IntPtr ptrMac = CamSDKHelper.camGetDevMacAddress(i);
                string strMac = string.Empty;
                if (ptrMac != IntPtr.Zero)
                {
                    strMac = Marshal.PtrToStringAnsi(ptrMac);
                }


                deviceCollection.Add(new DeviceModel(
                    i,
                    name,
                    (DeviceTypeEnum)type,
                    (CameraModeEnum)mode,
                    strVid,
                    strPid,
                    strDevSNEx,
                    strCameraModel,
                    strLensModel,
                    strFwVersion,
                    strUserName,
                    strPassword,
                    strIP,
                    strMac,
                    (WlanTypeEnum)wlanType
                    ));
            }

            // After every device is added, repeated names are given " #n" suffixes in place so
            // each entry shows a distinct name.
            DissimilateSameNmae4Collection(deviceCollection.Count, (int index) =>
            {
                return deviceCollection[index].DeviceName;
            },
            (int index, string name2) =>
            {
                deviceCollection[index].DeviceName = name2;
            });

            return deviceCollection;
        }
        public bool CheckNetDevAuthentication(int deviceIndex, string deviceAccount, string devicePassword)
        {
            // True only when the library returns 0 for these credentials.
            return CamSDKHelper.camSetAuthentication(deviceIndex, deviceAccount, devicePassword) == 0;
        }

        /// <summary>
        /// 打开设备
        /// </summary>
        /// <param name="curDevKey"></param>
        /// <param name="device"></param>
        /// <param name="videoFormat"></param>
        /// <param name="resolution"></param>
        /// <returns></returns>
        public bool OpenDevice(DeviceModel curDevice, int curVideoFormat, ResolutionModel curResolution, ref CmCaptureErrorCodeEnum err, FrameReceivedHandle funHandle)
        {
            int curDevKey = 0;
            if (curDevice != null) { curDevKey = curDevice.Key; }

            // The steps run in a fixed order: authenticate network devices, open at the chosen
            // size and maximum frame rate, register the preview callback, then query focus
            // support. The IP check and the open call read curDevice and curResolution directly,
            // so callers pass both non-null.
            int videoFormat = curVideoFormat;

            int width = 0;
            int height = 0;
            if (curResolution != null)
            {
                width = curResolution.Width;
                height = curResolution.Height;
            }
            if (!string.IsNullOrWhiteSpace(curDevice.IP))
            {
                bool authenticationResult = CheckNetDevAuthentication(curDevice.Key, curDevice.UserName, curDevice.Password);
                // A failed authentication returns false before any open call, and err is left
                // unchanged.
                if (authenticationResult == false)
                {
                    LogHelper.LogError("Net Device authentication Error");
                    return false;
                }
            }

            int result = CamSDKHelper.camOpenDevFPS(curDevKey, videoFormat, width, height, curResolution.MaxFps);
            // The preview callback is registered whatever the open result; a registration failure
            // is logged but does not change the return value.
            int callBackResult = CamSDKHelper.camRegCallBackPreviewImage(curDevKey, funHandle);
            if (callBackResult != (int)CmCaptureErrorCodeEnum.ERR_NONE)
            {
                LogHelper.LogError("camRegCallBackPreviewImage errorCode:" + callBackResult);
            }
            if (result == (int)CmCaptureErrorCodeEnum.ERR_NONE)
            {
                int value = 0;
                // IsFocusAvailability is updated only when the config query succeeds; otherwise
                // the model keeps its previous value.
                CmCaptureErrorCodeEnum Code = (CmCaptureErrorCodeEnum)CamSDKHelper.camGetDevModelIntConfig(curDevKey, "FocusAtOnce", ref value);
                if (Code == CmCaptureErrorCodeEnum.ERR_NONE)
                {
                    curDevice.IsFocusAvailability = (value == 1);
                }
                return true;
            }
            else
            {
                // err is written only here, so callers see a library error code only when the open
                // call itself failed.
                err = (CmCaptureErrorCodeEnum)result;
                return false;
            }
        }

        /// <summary>
        /// 关闭设备
        /// </summary>
        /// <param name="curDevKey"></param>
        /// <returns></returns>
        public bool CloseDevice(DeviceModel curDevice)
        {
            // With a null device no call is made, result stays 0 and the method reports success.
            int result = 0;
            if (curDevice != null)
            {
                result = CamSDKHelper.camCloseDev(curDevice.Key);
            }
            if (result == 0)
                return true;
            else
                return false;
        }

        public bool PauseDevice(DeviceModel curDevice, bool bPause)
        {
            if (curDevice != null)
            {
                // camPause receives the opposite of bPause: true gives pause 0 and passes false,
                // false gives 1 and passes true. The method always returns true.
                int pause = 1;
                if (bPause)
                {
                    pause = 0;
                }
                CamSDKHelper.camPause(curDevice.Key, pause == 1);
            }
            return true;
        }

        public bool PauseSubDevice(DeviceModel subDevice, bool bPause)
        {
            if (subDevice != null)
            {
                // Same inversion as PauseDevice: camPause receives the opposite of bPause, and the
                // result is always true.
                int pause = 1;
                if (bPause)
                {
                    pause = 0;
                }
                CamSDKHelper.camPause(subDevice.Key, pause == 1);
            }
            return true;
        }
        #endregion

        #region 摄像格式及分辨率处理
        /// <summary>
        /// 依设备初始化摄像格式集合
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public ObservableCollection<VideoFormatModel> InitVideoFormatCollection(DeviceModel device)
        {

            ObservableCollection<VideoFormatModel> formatCollection = new ObservableCollection<VideoFormatModel>();

            int curDevKey = 0;
            if (device != null)
            {
                curDevKey = device.Key;
            }
            else
            {
                // A null device returns an empty collection, not null, so bindings still get a
                // list.
                return formatCollection;
            }

            int count = 0;
            CamSDKHelper.camGetMediaTypeCount(curDevKey, ref count);
            for (int i = 0; i < count; i++)
            {
                string name = Marshal.PtrToStringAnsi(CamSDKHelper.camGetMediaTypeName(curDevKey, i));
                // The format's position i is its key, and the device reference lets
                // SetCurrentVideoFormat find which device to configure.
                formatCollection.Add(new VideoFormatModel(i, name, device));
            }

            return formatCollection;
        }

        /// <summary>
        /// 选择格式
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public bool SetCurrentVideoFormat(VideoFormatModel format)
        {
            if (format != null)
            {
                // A null format makes no call; either way the method returns true.
                CamSDKHelper.camSetMediaType(format.Device.Key, format.Key);
            }
            return true;
        }

        /// <summary>
        /// 依格式初始化分辨率集合
        /// </summary>
        /// <param name="device"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public ObservableCollection<ResolutionModel> InitResolutionCollection(DeviceModel device, VideoFormatModel format)
        {
            ObservableCollection<ResolutionModel> resolutionCollection = new ObservableCollection<ResolutionModel>();
            int deviceKey = 0;
            if (device != null)
            {
                deviceKey = device.Key;
            }
            else
            {
                // A null device or a null format gives an empty collection.
                return resolutionCollection;
            }

            int formatKey = 0;
            if (format != null)
            {
                formatKey = format.Key;
            }
            else
            {
                return resolutionCollection;
            }

            int count = 0;
            CamSDKHelper.camGetResolutionCount(deviceKey, formatKey, ref count);

            for (int i = 0; i < count; i++)
            {
                int width = 0;
                int height = 0;
                int min = 0;
                int max = 0;
                bool isEqualSpace = true;
                // The library overwrites all five ref values; the initial true for isEqualSpace
                // only matters if the call leaves it untouched.
                CamSDKHelper.camGetResolutionFPS(deviceKey, formatKey, i, ref width, ref height, ref min, ref max, ref isEqualSpace);
                // Position i becomes the resolution's key, and the format link lets
                // SetCurrentResolution reach the device through Format.Device.
                resolutionCollection.Add(new ResolutionModel(i, width, height, min, max, isEqualSpace, format));
            }
            return resolutionCollection;
        }

        /// <summary>
        /// 分辨率选择
        /// </summary>
        /// <returns></returns>
        public bool SetCurrentResolution(ResolutionModel resolution)
        {
            // A null resolution makes no call and returns true; otherwise the result is true only
            // when the library returns 0.
            int result = 0;
            if (resolution != null)
            {
                result = CamSDKHelper.camSetResolutionFPS(resolution.Format.Device.Key, resolution.Width, resolution.Height, resolution.MaxFps);
                if (result == 0)
                    return true;
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 获取当前分辨率
        /// </summary>
        /// <param name="curDevice"></param>
        /// <param name="collection"></param>
        /// <returns></returns>
        public ResolutionModel GetCurrentResolution(DeviceModel curDevice, ObservableCollection<ResolutionModel> collection)
        {
            int formatKey = 0;
            int width = 0;
            int height = 0;
            // Only width and height are used to find the match; the format key the library returns
            // is not compared.
            CamSDKHelper.camGetCurResolution(curDevice.Key, ref formatKey, ref width, ref height);
            // With no match a fresh default ResolutionModel is returned, never null; when several
            // entries share a size, the first one wins.
            ResolutionModel curResolution = new ResolutionModel();
            foreach (ResolutionModel item in collection)
            {
                if (item.Width == width && item.Height == height)
                {
                    curResolution = item;
                    break;
                }
            }
            return curResolution;
        }
        #endregion

        /// <summary>
        ///  获取dpi
        /// </summary>
        /// <param name="deviceKey"></param>
        /// <returns></returns>
        public int GetCurrentDPI(DeviceModel curDevice)
        {
            //默认为96
            int dpix = 96;
            // Both values start at 96 and stay there for a null device; only the horizontal value
            // is returned.
            int dpiy = 96;
            if (curDevice != null)
            {
                CamSDKHelper.camGetImageDPI(curDevice.Key, ref dpix, ref dpiy);
            }
            return dpix;
        }

        /// <summary>
        /// 加分辨率
        /// </summary>
        /// <param name="curDevice"></param>
        /// <returns></returns>
        public int GetDimension(DeviceModel curDevice)
        {
            string strDimension = new string('\0', 256);
            StringBuilder sbDimension = new StringBuilder(strDimension);
            CamSDKHelper.camGetDevDimension(curDevice.Key, sbDimension);
            strDimension = sbDimension.ToString();
            // Exact text match: "A3" gives 0, "A3/A4" gives 3, and anything else, including an
            // empty result, gives 1.
            int dimension = 1;
            if (strDimension == "A3")
            {
                dimension = 0;
            }
            else if (strDimension == "A3/A4")
            {
                dimension = 3;
            }
            return dimension;
        }

        /// <summary>
        /// 对设备集合显示名称列表中的同名项进行区分(多个同名的,增加序号)
        /// </summary>
        /// <param name="count"></param>
        /// <param name="funGetName"></param>
        /// <param name="funSetName"></param>
        public void DissimilateSameNmae4Collection(int count, GetName4Collection funGetName, SetName2Collection funSetName)
        {
            // Renames are written back as the loop runs, so later passes compare the suffixed
            // names. For [A, B, A, A], i = 0 gathers 0, 2 and 3 and sets "A #1", "A #2", "A #3"; i
            // = 1 finds only B; i = 2 compares "A #2" with "A #3", which differ, so nothing more
            // changes.
            for (int i = 0; i < count; i++)
            {
                string name1 = funGetName(i);
                List<int> sameIndexList = new List<int>();
                sameIndexList.Add(i);
                for (int j = i + 1; j < count; j++)
                {
                    string name2 = funGetName(j);
                    if (name1 == name2)
                    {
                        sameIndexList.Add(j);
                    }
                }
                // A name that appears once keeps its text with no suffix.
                if (sameIndexList.Count > 1)
                {
                    for (int index = 0; index < sameIndexList.Count; index++)
                    {
                        int indexItem = sameIndexList[index];
                        funSetName(indexItem, funGetName(indexItem) + " #" + (index + 1).ToString());
                    }
                }
            }
        }
        /// <summary>
        /// 初始化音频设备集合
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<AudioDeviceModel> InitAudioDeviceCollection()
        {
            ObservableCollection<AudioDeviceModel> audioDeviceCollection = new ObservableCollection<AudioDeviceModel>();

            int audioDeviceCount = 0;
            CamSDKHelper.camGetAudioDevCount(ref audioDeviceCount);

            for (int i = 0; i < audioDeviceCount; i++)
            {
                // The display name is taken from the buffer the library fills, sized to 256
                // characters as in InitDeviceCollection.
                StringBuilder sb = new StringBuilder(new string('\0', 256));
                IntPtr ptrName = CamSDKHelper.camGetAudioDevName(i, sb);
                audioDeviceCollection.Add(new AudioDeviceModel(i, sb.ToString()));
            }
            // Duplicate audio device names get the same " #n" suffixes as video devices.
            DissimilateSameNmae4Collection(audioDeviceCollection.Count, (int index) =>
            {
                return audioDeviceCollection[index].DisplayName;
            },
            (int index, string name2) =>
            {
                audioDeviceCollection[index].DisplayName = name2;
            });
            return audioDeviceCollection;
        }
        #region 拍照相关

        /// <summary>
        /// 拍摄
        /// </summary>
        /// <param name="device"></param>
        /// <param name="focus"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool Capture(DeviceModel curDevice, string path)
        {
            // Capture runs only when the library is initialized, the device is set and the path is
            // not empty. Once it runs, the method returns true even if the library reports a
            // failure, which is only logged.
            if (_isInit && curDevice != null && !string.IsNullOrEmpty(path))
            {
                IntPtr filePath = Str2UTF8(path);
                int result = CamSDKHelper.camCaptureImageFile(curDevice.Key, filePath);
                // The unmanaged UTF-8 copy is freed right after the call returns.
                Marshal.FreeHGlobal(filePath);
                if (result != (int)CmCaptureErrorCodeEnum.ERR_NONE)
                {
                    LogHelper.LogInfo("SubCamera capture failed,return message:" + result);
                }
                return true;
            }
            else
                return false;
        }
        public bool CaptureM(DeviceModel curDevice, string srcPath)
        {
            if (_isInit && curDevice != null)
            {


                // An existing file at srcPath skips capture entirely and only logs; the method
                // still returns true.
                if (File.Exists(srcPath))
                {

                    LogHelper.LogInfo("AI capture");
                }
                else
                {
                    LogHelper.LogInfo("begin capture..");
                    IntPtr filePath = Str2UTF8(srcPath);
                    int result = CamSDKHelper.camCaptureImageFile(curDevice.Key, filePath);
                    Marshal.FreeHGlobal(filePath);
                    // The capture result is logged but not returned; any call that passes the init
                    // and device check returns true.
                    if (result == 0)
                    {
                        LogHelper.LogInfo("capture sucess..");
                    }
                    else
                    {
                        LogHelper.LogInfo("capture failed,return message:" + result);
                    }

                    LogHelper.LogInfo("end capture..");
                }
                return true;
            }
            else
                return false;


        }
        /// <summary>
        ///  截图供桌面检测
        /// </summary>
        /// <param name="dev"></param>
        /// <param name="path"></param>
        /// <returns></returns>

        public bool CaptureToDesktopDetect(DeviceModel device, StringBuilder srcPath)
        {
            // Stays false when the library is not initialized or the device is null; in that case
            // srcPath is left unchanged.
            bool result1 = false;
            if (_isInit && device != null)
            {

                IntPtr filePath = Str2UTF8(srcPath.ToString());
                result1 = (CamSDKHelper.camCaptureImageFile(device.Key, filePath) == 0);
                // After capture the same buffer is read back as UTF-8, and srcPath is replaced
                // with that text, so the caller gets whatever path the buffer holds after the
                // library returns.
                string path = UTF_8MarshalerHelper.GetInstance(string.Empty).MarshalNativeToManaged(filePath).ToString();
                srcPath.Clear();
                srcPath.Append(path);
                Marshal.FreeHGlobal(filePath);
            }
            return result1;


        }
        /// <summary>
        /// Allocates a fixed 2560-byte unmanaged block, copies the UTF-8 bytes in and writes a zero
        /// byte after them. For "C:\a.jpg", bytes 0–7 hold the text and byte 8 the terminator. The
        /// encoded text plus its terminator must fit in 2560 bytes, and every caller must free the
        /// block with FreeHGlobal.
        /// </summary>
        private IntPtr Str2UTF8(string str)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            IntPtr charPtr = Marshal.AllocHGlobal(2560);
            Marshal.Copy(bytes, 0, charPtr, bytes.Length);
            Marshal.WriteByte(charPtr, bytes.Length, 0);
            return charPtr;
        }
        #endregion

        #region 定时拍摄

        /// <summary>
        /// 开启自动拍照
        /// </summary>
        /// <param name="type">拍照方式[0,时间]</param>
        /// <param name="totalValue">时间间隔总持续时间[Key_0 为拍照间隔,单位秒 最小2秒：间隔时间]</param>
        /// <param name="handler">回调函数</param>
        /// <returns></returns>
        public bool StartAutoCaptureTiming(DeviceModel curDevice, int type, int totalValue, AutoCaptureHandler handler, bool detection)
        {


            // The arguments pass straight to the library; only ERR_NONE counts as success.
            // curDevice must be non-null.
            CmCaptureErrorCodeEnum result = (CmCaptureErrorCodeEnum)CamSDKHelper.camStartAutoCapture(curDevice.Key, type, totalValue, handler, detection);

            if (result == CmCaptureErrorCodeEnum.ERR_NONE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 停止一次自动拍照
        /// </summary>
        /// <param name="curDevice"></param>
        /// <returns></returns>
        public bool StopAutoCaptureTiming(DeviceModel curDevice)
        {
            // True only when the library reports ERR_NONE; curDevice must be non-null.
            CmCaptureErrorCodeEnum result = (CmCaptureErrorCodeEnum)CamSDKHelper.camStopAutoCapture(curDevice.Key);

            if (result == CmCaptureErrorCodeEnum.ERR_NONE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 暂停一次自动拍照
        /// </summary>
        /// <param name="curDevice"></param>
        /// <param name="style">1暂停0恢复</param>
        /// <returns></returns>
        public bool PauseAutoCapture(DeviceModel curDevice, bool style)
        {
            // true maps to 1 (pause) and false to 0 (resume), as the parameter note says.
            int stype = 1;
            if (style == false)
            {
                stype = 0;
            }
            CmCaptureErrorCodeEnum result =
            (CmCaptureErrorCodeEnum)CamSDKHelper.camPauseAutoCapture(curDevice.Key, stype);
            if (result == CmCaptureErrorCodeEnum.ERR_NONE)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region 其他设置

        /// <summary>
        /// 依设备选项设置相关属性值
        /// </summary>
        /// <param name="deviceKey"></param>
        /// <param name="value">自动，精扫，BookCover</param>
        /// <param name="isSpecirType">是否是裁切书本类型 false卡证类型 true</param>
        /// <returns></returns>
        public bool SetCroppingStyle(int deviceKey, CroppingEnum value, bool isSpecirType)
        {

            // Converts the crop choice into the library's numeric mode. Automatic depends on
            // isSpecirType: false gives 1 and true gives 8. Any value not listed leaves 0.
            int name = 0;
            switch (value)
            {
                case CroppingEnum.Automatic:
                    if (isSpecirType == false)
                    {
                        name = 1;
                    }
                    else
                    {
                        name = 8;
                    }

                    break;
                case CroppingEnum.Multi:
                    name = 2;
                    break;
                case CroppingEnum.BookCover:
                    name = 3;
                    break;
                case CroppingEnum.AutomaticDesktop:
                    name = 6;
                    break;
                case CroppingEnum.AutomaticMultiDesktop:
                    name = 7;
                    break;
                case CroppingEnum.AutomaticDesktop64:
                    name = 12;

                    break;
                case CroppingEnum.Portrait:
                    name = 5;
                    break;
                default:
                    break;
            }

            // Success only when the library returns ERR_NONE for the chosen mode.
            CmCaptureErrorCodeEnum result = (CmCaptureErrorCodeEnum)CamSDKHelper.camSetImageAutoCrop(deviceKey, name);
            if (result == CmCaptureErrorCodeEnum.ERR_NONE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取预览窗口的裁剪区域
        /// </summary>
        /// <param name="curDevice"></param>
        /// <returns></returns>

        public List<CmImage.MRectR> GetCroppingPosFromPreview(DeviceModel curDevice)
        {
            List<CmImage.MRectR> lstMrect = new List<CmImage.MRectR>();
            CmImage.MRectRArray rects = new CmImage.MRectRArray();
            // An empty MRectRArray is copied into unmanaged memory of the same size, the library
            // fills it, and it is read back as a new struct.
            IntPtr pTModelsShareDataIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(rects));
            Marshal.StructureToPtr(rects, pTModelsShareDataIntPtr, true);

            CamSDKHelper.camGetRectPos(curDevice.Key, pTModelsShareDataIntPtr);
            object ss = Marshal.PtrToStructure(pTModelsShareDataIntPtr, typeof(CmImage.MRectRArray));
            CmImage.MRectRArray rect = (CmImage.MRectRArray)ss;
            // m_nCount sets how many entries of m_rectR are copied; entries beyond it are skipped.
            for (int index = 0; index < rect.m_nCount; index++)
            {
                CmImage.MRectR r = rect.m_rectR[index];
                lstMrect.Add(r);
            }
            // Freed only after the struct has been read back, since the rectangles are copied out
            // of this block.
            Marshal.FreeHGlobal(pTModelsShareDataIntPtr);
            return lstMrect;
        }
        #endregion

        #region 视频录制(暂时没用)

        public bool StartVideo(List<DeviceModel> deviceList, AudioDeviceModel audioDevice, string path, int videoFormat, int lLayoutMode, int rate, int[] offsetXArray, int[] offsetYArray,
            int[] ImageWidthArray, int[] ImageHeightArray, Action<int> fun, int CompressionRadio = 25)
        {
            // Returns false before touching the library when it is not initialized, the list is
            // null, empty or starts with null, or the path is empty.
            if (!_isInit || deviceList == null || deviceList.Count == 0 || deviceList[0] == null || string.IsNullOrEmpty(path))
            {
                return false;
            }
            RecordParam param = new RecordParam();
            // The first device is the main camera, using the first width and height entries.
            param.MainCamIndex = deviceList[0].Key;
            param.MainWidth = ImageWidthArray[0];
            param.MainHeight = ImageHeightArray[0];
            param.MainCamRotate = -1;
            param.ViceCamIndex = -1;
            // A second camera is set only when a second non-null device with key >= 0 and a
            // positive width exists; otherwise ViceCamIndex stays -1.
            if (deviceList.Count > 1 && deviceList[1] != null && deviceList[1].Key >= 0 && ImageWidthArray[1] > 0)
            {
                param.ViceCamIndex = deviceList[1].Key;
                param.VicePosX = offsetXArray[1];
                param.VicePosY = offsetYArray[1];
                param.ViceWidth = ImageWidthArray[1];
            }
            param.Fps = rate;
            // With no audio device the index is -2; the bitrate is fixed at 10240 here.
            param.AudioDevIndex = audioDevice != null ? audioDevice.Key : -2;
            param.BitrateKbps = 10240;
            param.AudioFilePath = IntPtr.Zero;
            param.OutVideoFilePath = Str2UTF8(path);
            param.windowHWND = IntPtr.Zero;
            IntPtr paramPtr = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            // false because the block was just allocated and holds no earlier structure to
            // release.
            Marshal.StructureToPtr(param, paramPtr, false);
            int result = CamSDKHelper.camStartRecord(paramPtr);
            // The path buffer and the parameter block are both freed as soon as camStartRecord
            // returns.
            Marshal.FreeHGlobal(param.OutVideoFilePath);
            Marshal.FreeHGlobal(paramPtr);
            if (result != (int)CmCaptureErrorCodeEnum.ERR_NONE)
            {
                LogHelper.LogError("camStartRecord errorCode:" + result);
                return false;
            }
            return true;
        }

        public bool StopVideo(int key)
        {
            // The first byte is set to zero so the log reads an empty string if the library writes
            // nothing into the buffer.
            IntPtr outputPath = Marshal.AllocHGlobal(2560);
            Marshal.WriteByte(outputPath, 0, 0);
            int result = CamSDKHelper.camStopRecord(outputPath);
            LogHelper.LogInfo("camStopRecord " + result + ":" + Marshal.PtrToStringAnsi(outputPath));
            Marshal.FreeHGlobal(outputPath);
            return result == (int)CmCaptureErrorCodeEnum.ERR_NONE;
        }

        public bool MixVideo(string targetPath, string imagesDir, int FrameRate, int VideoKbps, string AudioFilePath, int AudioStartSecond, int AudioKbps)
        {
            // True only when the library returns 0.
            int result = CamSDKHelper.camMixVideo(targetPath, imagesDir, FrameRate, VideoKbps, AudioFilePath, AudioStartSecond, AudioKbps);
            if (result == 0)
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// 自动对焦
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public bool Focus(DeviceModel curDevice)
        {
            // camAutoFocus is called with a second argument of 0; success means ERR_NONE.
            // curDevice must be non-null.
            CmCaptureErrorCodeEnum result = (CmCaptureErrorCodeEnum)CamSDKHelper.camAutoFocus(curDevice.Key, 0);
            if (result == CmCaptureErrorCodeEnum.ERR_NONE)
            {
                return true;
            }
            return false;
        }
        #region Key

        public int KeyOpenDevice()
        {
            // These three methods pass straight through to the library and return its result
            // unchanged.
            return CamSDKHelper.KeyOpenDevice();
        }
        public int KeyCloseDevice()
        {
            return CamSDKHelper.KeyCloseDevice();
        }
        public void KeyRegCallBackKeyRecept(KeyReceptHandler handler)
        {
            CamSDKHelper.KeyRegCallBackKeyRecept(handler);
        }
        #endregion

        #region New Add
        /// <summary>
        /// 获取设备是否是A3162机器
        /// </summary>
        /// <param name="curDevice"></param>
        /// <returns></returns>
        public bool GetIs162Device(DeviceModel curDevice)
        {
            int isIs162 = 0;
            // Any value other than exactly 1, including the 0 left when the query fails, gives
            // false.
            CamSDKHelper.camIsSupport162(curDevice.Key, ref isIs162);
            if (isIs162 == 1)
                return true;
            return false;
        }

        public bool GetIsBook(DeviceModel curDevice)
        {
            int isBook = 0;
            // The query's return code is not checked; a failed query leaves 0, which gives false.
            CamSDKHelper.camGetDevModelIntConfig(curDevice.Key, "Book", ref isBook);
            if (isBook == 1)
                return true;
            return false;
        }

        public bool SetLamp(DeviceModel device, int level)
        {
            if (device == null)
                return false;

            return CamSDKHelper.camSetLamp(device.Key, level);
        }

        public bool IsSuportBrightness(DeviceModel device)
        {
            if (device == null)
                return false;
            int isSuport = 0;
            // The config name is passed exactly as written. Support needs both a successful query
            // and a value of 1.
            if (CamSDKHelper.camGetDevModelIntConfig(device.Key, "Birghtness", ref isSuport) == 0)
            {
                return isSuport == 1;
            }
            return false;
        }

        public bool IsSuportBacklightcomp(DeviceModel device)
        {
            if (device == null)
                return false;
            int max = 0, min = 0, def = 0, step = 0, value = 0;
            // Supported when the query succeeds and the range is not empty; min 0 with max 0 gives
            // false, min 0 with max 2 gives true.
            int ret = CamSDKHelper.camGetVideoParameter(device.Key, 0/*IMAGE参数*/, 8/*BACKLIGHT参数*/, ref max, ref min, ref def, ref step, ref value);
            bool isTrue = false;
            if (ret == 0)
            {
                if (min != max)
                {
                    isTrue = true;
                }
            }
            return isTrue;
        }

        public bool IsSuportLamp(DeviceModel device)
        {
            if (device == null)
                return false;
            int isSuport = 0;
            int result = CamSDKHelper.camGetDevModelIntConfig(device.Key, "Lamp", ref isSuport);
            if (result == 0)
            {
                // Unlike the other queries, any positive value counts as supported, not only 1.
                return isSuport > 0;
            }
            // Reached only when result is nonzero, so this always returns false.
            return result == 0;
        }

        public bool IsSupportDeviceScale(DeviceModel device)
        {
            if (device == null)
                return false;
            int isSuport = 0;
            int result = CamSDKHelper.camGetDevModelIntConfig(device.Key, "Scale", ref isSuport);
            if (result == 0)
            {
                // Scale, Rotate, PTZ and IsAutoAiCaptrue follow the same rule: true only when the
                // query succeeds and the value is exactly 1.
                return isSuport == 1;
            }
            return false;
        }

        public bool IsSupportDeviceRotate(DeviceModel device)
        {
            if (device == null)
                return false;
            int isSuport = 0;
            int result = CamSDKHelper.camGetDevModelIntConfig(device.Key, "Rotate", ref isSuport);
            if (result == 0)
            {
                return isSuport == 1;
            }
            return false;
        }

        public bool GetIsSupportPTZ(DeviceModel device)
        {
            // No null check here, so the caller must pass a non-null device.
            int isSuport = 0;
            int result = CamSDKHelper.camGetDevModelIntConfig(device.Key, "PTZ", ref isSuport);
            if (result == 0)
            {
                return isSuport == 1;
            }
            return false;
        }

        public bool GetIsAutoAiCapture(DeviceModel device)
        {
            // The config name is passed exactly as written; the caller must pass a non-null
            // device.
            int isSuport = 0;
            int result = CamSDKHelper.camGetDevModelIntConfig(device.Key, "IsAutoAiCaptrue", ref isSuport);
            if (result == 0)
            {
                return isSuport == 1;
            }
            return false;
        }

        public bool IsCanFigTrans(DeviceModel deviceModel)
        {
            // Always false whatever the device.
            return false;
        }
        #endregion
    }

    /// <summary>
    /// Renders BGR24 frames: InitFrame is called when the frame size changes, then DrawFrame for
    /// each frame, both working on the same FrameModel.
    /// </summary>
    internal class VideoManagerServiceDrawFrameBGR24 : IVideoManagerServiceDrawFrame
    {
        public bool InitFrame(int width, int height, int size, FrameModel model)
        {
            if (model != null)
            {
                // Clears any earlier pixel copy and frees the earlier unmanaged buffer before new
                // ones are made, so reinitializing does not hold two frames' worth of memory.
                if (model._data != null && model._data.Length > 0)
                {
                    Array.Clear(model._data, 0, model._data.Length);
                }
                if (model._tempImageMemory != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(model._tempImageMemory);
                    model._tempImageMemory = IntPtr.Zero;
                }
            }
            model._videoFrame = null;
            // Forces a full collection after the old bitmap reference is dropped, so its memory
            // can be reclaimed before the replacement is created.
            GC.Collect();

            model._videoFrame = new System.Windows.Media.Imaging.WriteableBitmap(width, height, 96, 96, PixelFormats.Bgr24, null);
            model._rect = new System.Windows.Int32Rect(0, 0, width, height);
            // Three bytes per BGR24 pixel; a 1920-pixel-wide frame gives a stride of 5760 bytes.
            model._widthStep = width * 3;
            // The buffer is freed on the next InitFrame; DrawFrame treats a nonzero
            // _tempImageMemory as the sign that InitFrame has already run.
            model._tempImageMemory = Marshal.AllocHGlobal(size); 

            return true;
        }

        public System.Windows.Media.ImageSource DrawImage(IntPtr src, int width, int height, int size)
        {
            // Always returns null; this class draws only through DrawFrame.
            return null;
        }

        public void DrawFrame(IntPtr src, int width, int height, int size, FrameModel model)
        {
            try
            {
                // Copies size bytes from src into the bitmap over _rect at the stored stride. Any
                // exception, such as WritePixels rejecting a buffer shorter than rows times stride
                // or a call from a thread other than the bitmap's, is logged and the frame is
                // skipped.
                if (model._tempImageMemory != IntPtr.Zero)
                {
                    (model._videoFrame as System.Windows.Media.Imaging.WriteableBitmap).WritePixels(model._rect, src, size, model._widthStep);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }

        }

    }
}
