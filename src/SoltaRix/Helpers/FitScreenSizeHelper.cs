/*
 * Computes a thumbnail size that keeps the image's aspect ratio and fits inside the 156 by 105
 * list-item box, never enlarging.
 */
using System;
using System.Drawing;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 缩略图尺寸:按比例缩放到文件列表条目的大小以内
    /// </summary>
    public static class FitScreenSizeHelper
    {
        /// <summary>
        /// 文件列表条目的宽
        /// </summary>
        private const int ThumbnailWidth = 156;

        /// <summary>
        /// 文件列表条目的高
        /// </summary>
        private const int ThumbnailHeight = 105;

        /// <summary>
        /// 保持宽高比,缩放到条目大小以内(不放大)
        /// </summary>
        /// <param name="width">图片宽</param>
        /// <param name="height">图片高</param>
        /// <returns></returns>
        public static Size FitMethod(int width, int height)
        {
            // A zero or negative dimension falls back to the full box size.
            if (width <= 0 || height <= 0) return new Size(ThumbnailWidth, ThumbnailHeight);

            // Example: 1560 by 700 gives ratios 0.1 and 0.15, so 0.1 is used, giving 156 by 70. A
            // 100 by 50 image stays unchanged because the scale is capped at 1.
            double scale = Math.Min(1.0, Math.Min((double)ThumbnailWidth / width, (double)ThumbnailHeight / height));
            // Truncation can reach zero for very thin images, so each side is kept at least 1.
            return new Size(Math.Max(1, (int)(width * scale)), Math.Max(1, (int)(height * scale)));
        }
    }
}
