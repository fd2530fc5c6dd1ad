/*
 * Hides Image.Source behind a string property. Setting that property decodes every frame of the
 * GIF and animates the base Source through them at a fixed 100 ms per frame, looping forever.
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
                // Every assignment replays from the first frame, including an assignment of the
                // same path.
                gifSource = value;
                Play();
            }
        }

        /// <summary>
        /// 逐帧播放(每帧 100ms，循环)
        /// </summary>
        private void Play()
        {
            // An empty or null path returns here, leaving whatever is already shown.
            if (string.IsNullOrEmpty(gifSource)) return;
            // OnLoad decodes and caches all frames during construction. A path that cannot be
            // opened throws out of the Source setter.
            var decoder = new GifBitmapDecoder(new Uri(gifSource, UriKind.RelativeOrAbsolute), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
            if (decoder.Frames.Count == 0) return;
            base.Source = decoder.Frames[0];
            // Duration is frame count × 100 ms, so the last key frame, at (n−1) × 100 ms, is held
            // for 100 ms before the loop restarts. For example, 5 frames give 500 ms with key
            // frames at 0–400 ms.
            var animation = new ObjectAnimationUsingKeyFrames()
            {
                Duration = TimeSpan.FromMilliseconds(100 * decoder.Frames.Count),
                RepeatBehavior = RepeatBehavior.Forever
            };
            for (int i = 0; i < decoder.Frames.Count; i++)
            {
                animation.KeyFrames.Add(new DiscreteObjectKeyFrame(decoder.Frames[i], KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(100 * i))));
            }
            // While the animation runs it overrides base.Source, and beginning a new animation on
            // the same property replaces the old one.
            BeginAnimation(Image.SourceProperty, animation);
        }
    }
}
