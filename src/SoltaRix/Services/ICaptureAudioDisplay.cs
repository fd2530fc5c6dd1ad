/*
 * Contract for an audio level display that reports success as a bool.
 */
namespace SoltaRix.Services
{
    public interface ICaptureAudioDisplay
    {
        /// <summary>
        /// 音频初始化返回的音频分贝大小，用来设置进度条的大小
        /// </summary>
        /// <returns></returns>
        bool AudioDisplay();
    }
}
