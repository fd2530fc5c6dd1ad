/*
 * Settings holder for a watermark. Although it derives from ObservableObject, its auto-properties
 * raise no change notifications. Copy overwrites every field with values from another instance.
 */
using System.Windows.Media;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.ExecuteModel
{
    /// <summary>
    /// 水印参数:是否启用、位置、字体、颜色、内容和透明度
    /// </summary>
    public class WatermarkParameterModel : ObservableObject
    {
        #region Properties

        public bool IsEnable { get; set; }

        /// <summary>
        /// 位置编号 0..8(九宫格,行 = 编号 % 3,列 = 编号 / 3)
        /// </summary>
        public int PositionCode { get; set; }

        public int FontSize { get; set; }

        public string FontFamily { get; set; }

        public Color? Color { get; set; }

        public string Content { get; set; }

        public int Opacity { get; set; }

        #endregion

        #region Method

        /// <summary>
        /// 从另一个水印参数复制
        /// </summary>
        /// <param name="source"></param>
        public void Copy(WatermarkParameterModel source)
        {
            // A null source leaves this instance unchanged.
            if (source == null) return;

            IsEnable = source.IsEnable;
            PositionCode = source.PositionCode;
            FontSize = source.FontSize;
            FontFamily = source.FontFamily;
            // Color is nullable, so a source with no colour copies null.
            Color = source.Color;
            Content = source.Content;
            Opacity = source.Opacity;
        }

        #endregion
    }
}
