/*
 * Scrolls a TextBlock's text sideways when EnableMarquee becomes true. The constructor sets up a
 * TranslateTransform and a storyboard that repeats forever. The change callback measures the text
 * with the current font settings and adds an animation of the transform's X. It then starts the
 * storyboard, and a change back to false stops and empties it.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Animation;
using System.Globalization;

namespace SoltaRix.Controls
{
    public class MarqueeText : TextBlock
    {
        public static readonly DependencyProperty EnableMarqueeProperty =
            DependencyProperty.Register("EnableMarquee", typeof(Boolean), typeof(MarqueeText), new PropertyMetadata(false, new PropertyChangedCallback(EnableMarqueeMethod)));

         Storyboard _storyboard;
         public MarqueeText()
        {
            // The animation targets RenderTransform.X, so this TranslateTransform must be in place
            // before the storyboard begins.
            RenderTransform = new TranslateTransform { Y = 0 };
            _storyboard = new Storyboard { RepeatBehavior = RepeatBehavior.Forever, AutoReverse = false };
        }

         public bool EnableMarquee
         {
             get
             {
                 return (bool)GetValue(EnableMarqueeProperty);
             }
             set
             {
                 SetValue(EnableMarqueeProperty, value);
             }
         }

         public static void EnableMarqueeMethod(DependencyObject d, DependencyPropertyChangedEventArgs e)
         {
             var marqueeText = d as MarqueeText;
             if (marqueeText != null)
             {
                 if (marqueeText.EnableMarquee)
                 {
                     var typeface = new Typeface(marqueeText.FontFamily, marqueeText.FontStyle, marqueeText.FontWeight, marqueeText.FontStretch);
                     // The width is measured once, at enable time, so later changes to text or
                     // font take effect only after toggling. For example, 200 px of text moves X
                     // from 200 to -200 (400 px) in each five-second cycle.
                     var text = new FormattedText(marqueeText.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, marqueeText.FontSize, Brushes.Black);
                     DoubleAnimation daAnim = new DoubleAnimation();
                     daAnim.From = text.Width;
                     daAnim.To = text.Width * -1;
                     daAnim.Duration = new Duration(TimeSpan.FromSeconds(5));
                     Storyboard.SetTarget(daAnim, marqueeText);
                     Storyboard.SetTargetProperty(daAnim, new PropertyPath("RenderTransform.X"));
                     marqueeText._storyboard.Children.Add(daAnim);
                     marqueeText._storyboard.Begin();
                 }
                 else
                 {
                     // Stop returns X to its base value of 0, and Clear leaves no old animation
                     // behind for the next enable.
                     marqueeText._storyboard.Stop();
                     marqueeText._storyboard.Children.Clear();
                 }
             }
         }
    }
}
