/*
 * Shows one video cell as an image, with its zoom kept as a Scale about the cell centre plus an
 * OffsetX/OffsetY pan. The zoom methods change Scale and then call OffsetView to clamp the pan to
 * the new range, so the enlarged picture never leaves the cell. The reset methods put Scale back
 * to MinScale and the offsets to zero. Freezing keeps a snapshot of the current frame.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using SoltaRix.Enums.VP;
using SoltaRix.ViewModels.VideoManager;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 图片渲染：画面(FrameSource)由界面的 Image 显示，旋转、翻转、缩放与平移通过绑定的属性变换
    /// </summary>
    public class ImageRenderVisualModel : VisualizerModel
    {
        /// <summary>
        /// 软件缩放的最大比例
        /// </summary>
        private const double MaxScale = 3d;

        public ImageRenderVisualModel(string uid) : base(uid)
        {
        }

        /// <summary>
        /// 缩放、平移后画面左上角相对于格的偏移
        /// </summary>
        public System.Windows.Point RectOffset
        {
            // Scaling about the centre pushes the top-left out by half the growth, e.g. width 800
            // at Scale 1.5 with no pan gives X = -200.
            get { return new System.Windows.Point(OffsetX - OriginalWidth * (Scale - 1) / 2, OffsetY - OriginalHeight * (Scale - 1) / 2); }
        }

        #region IRenderVisualizer

        /// <summary>
        /// 软件缩放：type 2/-2 工具栏放大/缩小一步，1/-1 滚轮(currentScale 为倍率)，0 手势(currentScale 为倍率)
        /// </summary>
        /// <returns>缩放后的比例(同时写回 currentScale)</returns>
        public override double SoftZoom(int type, int devKey, ref double currentScale)
        {
            // Types 2 and -2 step by 10%; any other type uses currentScale as the multiplier.
            // Scale is clamped to [MinScale, 3].
            double factor = type == 2 ? 1.1 : type == -2 ? 0.9 : currentScale;
            Scale = Math.Max(MinScale, Math.Min(MaxScale, Scale * factor));
            double offsetX = 0, offsetY = 0;
            // A zero move still clamps the old pan to the new range, e.g. width 1000 at Scale 1.1
            // allows only ±50.
            OffsetView(true, ref offsetX, ref offsetY);
            currentScale = Scale;
            return Scale;
        }

        public override Rectangle GetVideoRect(int devKey, double orignalWidth, double orignalHeight)
        {
            // Same geometry as RectOffset but with the caller's sizes, truncated to whole pixels.
            return new Rectangle((int)(OffsetX - orignalWidth * (Scale - 1) / 2), (int)(OffsetY - orignalHeight * (Scale - 1) / 2), (int)(orignalWidth * Scale), (int)(orignalHeight * Scale));
        }

        /// <summary>
        /// 平移画面，超出放大后的范围时截止；鸟瞰图(isMain=false)的移动方向与画面相反并按比例放大
        /// </summary>
        public override void OffsetView(bool isMain, ref double offsetX, ref double offsetY)
        {
            if (!isMain)
            {
                // The bird's-eye view moves against the picture and in scaled units.
                offsetX = -offsetX * Scale;
                offsetY = -offsetY * Scale;
            }
            // At Scale 1 the limits are 0, so no pan is possible.
            double maxX = OriginalWidth * (Scale - 1) / 2;
            double maxY = OriginalHeight * (Scale - 1) / 2;
            double x = Math.Max(-maxX, Math.Min(maxX, OffsetX + offsetX));
            double y = Math.Max(-maxY, Math.Min(maxY, OffsetY + offsetY));
            // Hands back the move actually applied: at Scale 2, width 1000 (limit 500) and OffsetX
            // 450, a request of +100 returns 50.
            offsetX = x - OffsetX;
            offsetY = y - OffsetY;
            OffsetX = x;
            OffsetY = y;
        }

        /// <summary>
        /// 冻结：保留当前画面的副本，之后的帧不再刷新到本格
        /// </summary>
        public override void SetFreeZeen(MainDevice dv, int winKey, bool isFreeZeen)
        {
            if (isFreeZeen && FrameSource != null)
            {
                // CloneCurrentValue copies the frame's current values, so the cell keeps the
                // frozen picture.
                FrameSource = FrameSource.CloneCurrentValue();
            }
        }

        public override void SetViewOrignal(int devKey, bool isOrignal)
        {
            IsOneToOne = isOrignal;
            Scale = MinScale;
            ResetLocaltionByKey(devKey);
        }

        public override void ResetLocaltionByKey(int devKey)
        {
            OffsetX = 0;
            OffsetY = 0;
        }

        public override void SetViewOpmation(int devKey)
        {
            Scale = MinScale;
            ResetLocaltionByKey(devKey);
        }

        public override P4WRateEnum GetCurrentAngleByKey(int devKey)
        {
            // Mirror is checked before Flip and rotation, so a mirrored, rotated view reports
            // Mirror.
            if (VideoScaleX < 0) return P4WRateEnum.Mirror;
            if (VideoScaleY < 0) return P4WRateEnum.Flip;
            // Normalises negative angles (-90 becomes 270). Anything that is not a multiple of 90
            // reports Zero.
            switch (((Rotate % 360) + 360) % 360)
            {
                case 90:
                    return P4WRateEnum.Ninety;
                case 180:
                    return P4WRateEnum.HundredEighty;
                case 270:
                    return P4WRateEnum.TwoHundredSeventy;
                default:
                    return P4WRateEnum.Zero;
            }
        }

        /// <summary>
        /// 以任意点为中心缩放
        /// </summary>
        public override void SetScaleByAnyCenter(int devKey, double centerX, double centerY, double scaleValue)
        {
            double newScale = Math.Max(MinScale, Math.Min(MaxScale, scaleValue));
            // Shifts the pan so the point under the centre stays put: going from Scale 1 to 2 with
            // centerX 100 and OffsetX 0 gives -100, which OffsetView then clamps.
            double offsetX = (centerX - OffsetX) * (1 - newScale / Scale);
            double offsetY = (centerY - OffsetY) * (1 - newScale / Scale);
            Scale = newScale;
            OffsetView(true, ref offsetX, ref offsetY);
        }

        #endregion
    }
}
