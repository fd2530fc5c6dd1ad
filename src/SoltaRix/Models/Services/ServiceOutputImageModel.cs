/*
 * Holds how a capture service names, formats, prefixes and colour-sets its output, and turns the
 * chosen output format into the numeric video format used for recording.
 */
using SoltaRix.Enums;

namespace SoltaRix.Models.Services
{
    /// <summary>
    /// 拍照服务的输出信息:命名方式、输出格式、前缀、色彩模式
    /// </summary>
    public class ServiceOutputImageModel
    {
        #region Properties

        public NameFormatEnum NameFormat { get; set; }

        public OutputFormatEnum OutputFormat { get; set; }

        public string Prefix { get; set; }

        public ImageSettingEnum ImageSetting { get; set; }

        #endregion

        #region Method

        /// <summary>
        /// 把输出格式换算成录像 SDK 的视频格式编号(0 为 MP4)
        /// </summary>
        /// <returns></returns>
        public int VideoOutputFormatConvert()
        {
            // MP4 gives 0 and every other OutputFormatEnum value gives 1, image formats included.
            return OutputFormat == OutputFormatEnum.MP4 ? 0 : 1;
        }

        #endregion
    }
}
