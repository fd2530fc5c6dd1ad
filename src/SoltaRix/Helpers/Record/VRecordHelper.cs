/*
 * Builds a static list of microphone names from the camera SDK. Index 0 is "Auto", followed by one
 * name per SDK audio device, so a device's SDK index is its list index minus one. The list is
 * built separately and swapped in when complete.
 */
namespace SoltaRix.Helpers.Record
{
    using System.Collections.Generic;
    using System.Text;

    using MToolkit.Log;

    /// <summary>
    /// 录像用的麦克风列表(来自相机SDK的音频设备)
    /// </summary>
    public class VRecordHelper
    {
        private static readonly VRecordHelper instance = new VRecordHelper();

        /// <summary>
        /// 麦克风名称: 第一项 "Auto"(下标-1), 之后为设备下标0起的各麦克风
        /// </summary>
        public static List<string> g_vectorAudioMDeviceList = new List<string>();

        public static VRecordHelper Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 读取所有麦克风名称
        /// </summary>
        public void GetAllMicrophoneName()
        {
            var names = new List<string>();
            names.Add("Auto");
            int count = 0;
            CamSDKHelper.camGetAudioDevCount(ref count);
            for (int i = 0; i < count; i++)
            {
                // Each name gets a 256-character buffer that the SDK writes into.
                StringBuilder name = new StringBuilder(new string('\0', 256));
                CamSDKHelper.camGetAudioDevName(i, name);
                names.Add(name.ToString());
            }
            // The previous list stays in place until the new one is fully built.
            g_vectorAudioMDeviceList = names;
            LogHelper.LogInfo("Microphone count:" + count);
        }
    }
}
