/*
 * Decodes a GIF from the string Source and plays it by swapping the base Image's source. Each
 * frame is composited onto a canvas the size of the logical screen, frozen, and added as a
 * discrete keyframe 100 ms apart in an endlessly repeating animation. The background and cleared
 * variables carry the canvas left by earlier frames' disposal methods into the next frame.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 播放 GIF 动画的图片控件，Source 为 GIF 的路径或 pack URI
    /// </summary>
    public class GifImage : Image
    {
        private string gifSource;

        /// <summary>
        /// GIF 路径
        /// </summary>
        public new string Source
        {
            get { return gifSource; }
            set
            {
                gifSource = value;
                Play();
            }
        }

        /// <summary>
        /// 逐帧播放(每帧 100ms，循环)；每帧画在它的位置上，叠在按前一帧处置方式留下的画面上
        /// </summary>
        private void Play()
        {
            if (string.IsNullOrEmpty(gifSource)) return;
            var decoder = new GifBitmapDecoder(new Uri(gifSource, UriKind.RelativeOrAbsolute), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
            if (decoder.Frames.Count == 0) return;
            // Canvas size comes from the logical screen descriptor, because individual frames can
            // be smaller and offset within it.
            int width = Convert.ToInt32(decoder.Metadata.GetQuery("/logscrdesc/Width"));
            int height = Convert.ToInt32(decoder.Metadata.GetQuery("/logscrdesc/Height"));
            var screen = new Rect(0, 0, width, height);
            BitmapSource background = null;
            var cleared = new Rect();
            var animation = new ObjectAnimationUsingKeyFrames()
            {
                Duration = TimeSpan.FromMilliseconds(100 * decoder.Frames.Count),
                RepeatBehavior = RepeatBehavior.Forever
            };
            for (int i = 0; i < decoder.Frames.Count; i++)
            {
                var frame = decoder.Frames[i];
                var metadata = (BitmapMetadata)frame.Metadata;
                var frameRect = new Rect(Convert.ToInt32(metadata.GetQuery("/imgdesc/Left")), Convert.ToInt32(metadata.GetQuery("/imgdesc/Top")), frame.PixelWidth, frame.PixelHeight);
                var visual = new DrawingVisual();
                using (var dc = visual.RenderOpen())
                {
                    // The earlier canvas is drawn except for the cleared rectangle, so after a
                    // disposal-2 frame at 10,10 sized 20×20, that square stays transparent before
                    // the next frame draws.
                    dc.PushClip(new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(screen), new RectangleGeometry(cleared)));
                    if (background != null) dc.DrawImage(background, screen);
                    dc.Pop();
                    dc.DrawImage(frame, frameRect);
                }
                // At 96 DPI, pixel and device-independent units coincide, so the frame offsets
                // line up with the bitmap.
                var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(visual);
                bitmap.Freeze();
                if (i == 0) base.Source = bitmap;
                // With 5 frames, keyframes fall at 0 to 400 ms and Duration is 500 ms, so the last
                // frame also shows for 100 ms.
                animation.KeyFrames.Add(new DiscreteObjectKeyFrame(bitmap, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(100 * i))));
                //处置方式 2：该帧区域恢复为背景；3：恢复为该帧之前的画面
                int disposal = Convert.ToInt32(metadata.GetQuery("/grctlext/Disposal"));
                // Disposal 3 leaves background and cleared unchanged, so the next frame draws over
                // the canvas from before this one.
                if (disposal != 3)
                {
                    background = bitmap;
                    cleared = disposal == 2 ? frameRect : new Rect();
                }
            }
            BeginAnimation(Image.SourceProperty, animation);
        }
    }
}
