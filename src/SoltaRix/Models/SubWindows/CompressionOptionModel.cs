using SoltaRix.Enums.SubWindows;

namespace SoltaRix.Models.SubWindows
{
    /// <summary>
    /// 压缩质量选项
    /// </summary>
    public class CompressionOptionModel : BaseOptionModel
    {
        /// <summary>
        /// 压缩方式
        /// </summary>
        public CompressionEnum CompressionType { get; set; }
    }
}
