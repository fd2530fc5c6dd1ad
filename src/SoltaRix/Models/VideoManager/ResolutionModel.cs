/*
 * Describes one resolution of a video format, with its size, frame-rate range and whether it is
 * real, and builds display text from a shared translation table. All values are fixed at
 * construction.
 */
namespace SoltaRix.Models.VideoManager
{
    using System.Windows;

    using SoltaRix.Helpers;

    /// <summary>
    /// 分辨率
    /// </summary>
    public class ResolutionModel
    {
        /// <summary>
        /// Leaves every number at 0 and Format null, so Description gives 0x0 unless the table has
        /// an entry for that size.
        /// </summary>
        public ResolutionModel()
        {
        }

        public ResolutionModel(int key, int width, int height, int minFps, int maxFps, bool isReal, VideoFormatModel format)
        {
            Key = key;
            Width = width;
            Height = height;
            MinFps = minFps;
            MaxFps = maxFps;
            IsReal = isReal;
            Format = format;
        }

        public int Key { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int MinFps { get; private set; }

        public int MaxFps { get; private set; }

        /// <summary>
        /// 是否为设备真实分辨率
        /// </summary>
        public bool IsReal { get; private set; }

        /// <summary>
        /// 所属视频格式
        /// </summary>
        public VideoFormatModel Format { get; private set; }

        /// <summary>
        /// 显示文字: resolutiondescription.xml中有描述则用描述, 否则"宽x高"
        /// </summary>
        public string Description
        {
            get
            {
                string text;
                // The table is loaded on first use. If it is still null afterwards, each later
                // read calls LoadResolutions again before falling back to the plain size.
                if (ResolutionHelper.ResolutionTranslate == null)
                {
                    ResolutionHelper.LoadResolutions();
                }
                // The key is a System.Windows.Size compared by width and height, so 1920 by 1080
                // with no matching entry yields 1920x1080.
                if (ResolutionHelper.ResolutionTranslate != null
                    && ResolutionHelper.ResolutionTranslate.TryGetValue(new Size(Width, Height), out text))
                {
                    return text;
                }
                return Width + "x" + Height;
            }
        }
    }
}
