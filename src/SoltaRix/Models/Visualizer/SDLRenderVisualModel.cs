/*
 * Implements a cell's render operations for SDL2 output, where SDLRenderSvc draws the video
 * straight into the window. Zoom and pan only update the inherited Scale, OffsetX and OffsetY,
 * with Scale clamped between MinScale and 3, while the rectangle, angle and flip are read back
 * from the renderer by device key.
 */
using System;
using System.Drawing;
using System.Windows.Media;
using PreViewControl;
using SDL2;
using SoltaRix.Enums.VP;
using SoltaRix.ViewModels.VideoManager;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// SDL2渲染：画面由 PreViewControl.SDLRenderSvc 直接画在窗口上，本类记录状态并从渲染器读取位置与角度
    /// </summary>
    public class SDLRenderVisualModel : VisualizerModel
    {
        private const double MaxScale = 3d;

        public SDLRenderVisualModel(string uid) : base(uid)
        {
        }

        /// <summary>
        /// 由一个图片渲染的格创建 SDL 渲染的格(复制其属性)
        /// </summary>
        public static SDLRenderVisualModel CreateByParent(VisualizerModel parent)
        {
            var model = new SDLRenderVisualModel(parent.Uid);
            // CopyFrom copies references, so the new cell shares the parent's collections and
            // cropping model rather than getting copies.
            model.CopyFrom(parent);
            return model;
        }

        #region IRenderVisualizer

        public override double SoftZoom(int type, int devKey, ref double currentScale)
        {
            // Type 2 zooms in by 10% and -2 zooms out by 10%; any other type multiplies by the
            // passed currentScale. E.g. Scale 2.9 with type 2 gives 3.19, clamped to 3.
            double factor = type == 2 ? 1.1 : type == -2 ? 0.9 : currentScale;
            Scale = Math.Max(MinScale, Math.Min(MaxScale, Scale * factor));
            currentScale = Scale;
            return Scale;
        }

        public override Rectangle GetVideoRect(int devKey, double orignalWidth, double orignalHeight)
        {
            // Both size arguments are ignored; the rectangle comes from the renderer for devKey.
            return SDLRenderSvc.GetRenderRect(devKey);
        }

        public override void OffsetView(bool isMain, ref double offsetX, ref double offsetY)
        {
            // For a non-main view the delta is negated and multiplied by Scale, and the adjusted
            // value is also written back to the caller; e.g. -10 at Scale 2 adds +20.
            if (!isMain)
            {
                offsetX = -offsetX * Scale;
                offsetY = -offsetY * Scale;
            }
            OffsetX += offsetX;
            OffsetY += offsetY;
        }

        public override void SetFreeZeen(MainDevice dv, int winKey, bool isFreeZeen)
        {
            if (dv == null || dv.CurrentDevice == null) return;
            if (isFreeZeen)
            {
                SDLRenderSvc.SDL2_SetEmptyViewToVideo(dv.CurrentDevice.Key, winKey);
            }
            else
            {
                SDLRenderSvc.SDL2_UpdateViewToDev(dv.CurrentDevice.Key, winKey);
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
            SDLRenderSvc.SDL2_WindowResize();
        }

        public override P4WRateEnum GetCurrentAngleByKey(int devKey)
        {
            var flip = SDLRenderSvc.GetCurrentFlipByKey(devKey);
            if (flip == SDL.SDL_RendererFlip.SDL_FLIP_HORIZONTAL) return P4WRateEnum.Mirror;
            if (flip == SDL.SDL_RendererFlip.SDL_FLIP_VERTICAL) return P4WRateEnum.Flip;
            // Flip states are checked before the angle. The angle is wrapped into 0–359, so -90
            // maps to 270 and 450 to 90; anything else than 90, 180 or 270 reports Zero.
            switch ((((int)SDLRenderSvc.GetCurrentAngleByKey(devKey) % 360) + 360) % 360)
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

        public override void SetScaleByAnyCenter(int devKey, double centerX, double centerY, double scaleValue)
        {
            // The center point is ignored; only the clamped value is stored, e.g. 5 becomes 3 and
            // 0.5 becomes MinScale.
            Scale = Math.Max(MinScale, Math.Min(MaxScale, scaleValue));
        }

        #endregion
    }
}
