using System.Windows.Controls;

namespace SoltaRix.Controls.CustomControls
{
    /// <summary>
    /// 画板中插入的图片，删除时释放图片源
    /// </summary>
    public class CustomImage : Image
    {
        /// <summary>
        /// 释放图片源
        /// </summary>
        public void Dispose()
        {
            Source = null;
        }
    }
}
