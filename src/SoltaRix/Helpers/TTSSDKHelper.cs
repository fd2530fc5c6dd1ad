using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 语言合成SDK 
    /// </summary>
    public class TTSSDKHelper
    {
        //dll地址
        const string TTSSDK_DLL_PATH = "TextToSpeek.dll";
        //播放类型
        const int SPF_ASYNC = 1;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="hWnd">窗口句柄</param>
        /// <param name="WM_TTSAPPCUSTOMEVENT">用户自定义消息</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsInit(IntPtr hWnd, uint WM_TTSAPPCUSTOMEVENT);

        /// <summary>
        /// 卸载
        /// </summary>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsUnInit();

        /// <summary>
        /// 语速设置
        /// </summary>
        /// <param name="nRate">语速等级</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsSetRate(long nRate);

        /// <summary>
        /// 语速获取
        /// </summary>
        /// <param name="nRate">语速等级</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsGetRate(ref long nRate);

        /// <summary>
        /// 设置音量大小
        /// </summary>
        /// <param name="nVolume">音量大小</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsSetVolume(int nVolume);

        /// <summary>
        /// 获取音量大小
        /// </summary>
        /// <param name="nVolume">音量大小</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsGetVolume(ref int nVolume);

        /// <summary>
        /// 设置发音语言
        /// </summary>
        /// <param name="szTokenID">发音语言 为空时第一个发音语言</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttdSetVoice(string szTokenID);

        /// <summary>
        /// 获取发音语言数量
        /// </summary>
        /// <param name="nCount">发音语言数量</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsGetVoiceCount(ref long nCount);

        /// <summary>
        /// 获取发音语言
        /// </summary>
        /// <param name="nIndex">语言索引</param>
        /// <param name="szTokenID">语言内容</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsGetVoice(int nIndex, StringBuilder szTokenID);

        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="strContent">播放文本</param>
        /// <param name="dwFlags">播放类型</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsSpeak(string strContent, int dwFlags = SPF_ASYNC);

        /// <summary>
        /// 保存为wav文件
        /// </summary>
        /// <param name="sText">文本</param>
        /// <param name="sFile">文件路径</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsSaveWav(string sText, string sFile);

        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="nPause">暂停标志</param>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsPause(int nPause);

        /// <summary>
        /// 停止
        /// </summary>
        /// <returns></returns>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsStop();

        /// <summary>
        /// 获取阅读单词信息
        /// </summary>
        /// <returns></returns>
        /// <param name="Pos">阅读单词开始位置</param>
        /// <param name="Len">阅读单词长度</param>
        /// <param name="runingState">阅读状态 1:正在语音播放当前文字 2:语音播放完最后一个文字  0:未在语音播放当前文字</param>
        [DllImport(TTSSDK_DLL_PATH, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public extern static int ttsGetSpeakingWord(ref long Pos, ref long Len, ref UInt32 runingState);
    }
}
