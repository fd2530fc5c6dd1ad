/*
 * A self-drawn ink element that renders a round-capped polyline through the points it has
 * collected. An optional fade timer can remove it. The caller adds points with AddPoints and calls
 * StartDisppear when the stroke ends. For a disappearing stroke, a one-shot DispatcherTimer waits
 * disppearSeconds, fades Opacity to 0 over 500 ms, and then publishes a ClearStrokeElemEventArg
 * carrying the element's Tag GUID so its owner can remove it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using MToolKit.MVVM.Framework;
using SoltaRix.EventHandlers.VisualizerPanel;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 自绘笔迹元素，支持定时消失(消失笔)
    /// </summary>
    public class StrokeElem : FrameworkElement
    {
        #region 字段

        private readonly List<Point> points = new List<Point>();
        private readonly Pen pen;
        private readonly bool isDisppear;
        private readonly int disppearSeconds;
        private DispatcherTimer disppearTimer;

        #endregion

        #region 构造

        public StrokeElem(int width, bool isDisppear, int disppearSeconds, byte a, byte r, byte g, byte b)
        {
            this.isDisppear = isDisppear;
            this.disppearSeconds = disppearSeconds;
            // A width of 0 or less falls back to a 1-unit pen.
            pen = new Pen(new SolidColorBrush(Color.FromArgb(a, r, g, b)), width > 0 ? width : 1)
            {
                StartLineCap = PenLineCap.Round,
                EndLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round
            };
            // This GUID string is the element's identity in the clear event that the fade
            // publishes.
            Tag = Guid.NewGuid().ToString();
            // Pointer input passes through to whatever lies beneath.
            IsHitTestVisible = false;
        }

        #endregion

        #region 方法

        /// <summary>
        /// 增加笔迹点
        /// </summary>
        /// <param name="newPoints"></param>
        public void AddPoints(Point[] newPoints)
        {
            // New points show only when a render pass runs, since this method requests none.
            points.AddRange(newPoints);
        }

        /// <summary>
        /// 笔迹结束后开始计时，时间到后淡出并通知画布移除
        /// </summary>
        public void StartDisppear()
        {
            // Without this guard, repeated calls while a timer exists would wire up another timer
            // and another fade.
            if (!isDisppear || disppearTimer != null) return;
            disppearTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(disppearSeconds) };
            disppearTimer.Tick += DisppearTimer_Tick;
            disppearTimer.Start();
        }

        private void DisppearTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer here makes it fire only once.
            disppearTimer.Stop();
            var fade = new DoubleAnimation(1, 0, TimeSpan.FromMilliseconds(500));
            fade.Completed += (s, arg) =>
            {
                EventAggregator<ClearStrokeElemEventArg>.Instance.Publish(this, new ClearStrokeElemEventArg() { Guid = Tag.ToString() });
            };
            BeginAnimation(OpacityProperty, fade);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (points.Count == 0) return;
            if (points.Count == 1)
            {
                // A single point is drawn as a dot whose diameter equals the pen thickness.
                drawingContext.DrawEllipse(pen.Brush, null, points[0], pen.Thickness / 2, pen.Thickness / 2);
                return;
            }
            var geometry = new StreamGeometry();
            using (var ctx = geometry.Open())
            {
                ctx.BeginFigure(points[0], false, false);
                for (int i = 1; i < points.Count; i++)
                {
                    ctx.LineTo(points[i], true, true);
                }
            }
            drawingContext.DrawGeometry(null, pen, geometry);
        }

        #endregion
    }
}
