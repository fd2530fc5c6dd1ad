/*
 * Option entry carrying one compression type, which notifies bindings through the base class each
 * time it is set.
 */
using SoltaRix.Enums.SubWindows;

namespace SoltaRix.Models.SubWindows
{
    /// <summary>
    /// 压缩方式选项
    /// </summary>
    public class CompressionOptionModel : BaseOptionModel
    {
        private CompressionEnum compressionType;

        public CompressionEnum CompressionType
        {
            get { return compressionType; }
            set
            {
                compressionType = value;
                // The name string must match the property name exactly, or bindings will not
                // refresh.
                RaisePropertyChanged("CompressionType");
            }
        }
    }
}
