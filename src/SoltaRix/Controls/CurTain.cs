/*
 * Covers the area from the top with a Border; dragging a 16 px Thumb at the cover's lower edge
 * changes the cover's height. CurTainType selects a fully opaque black cover or one at 0.7
 * opacity. Each time the control becomes visible it covers the whole area again; if it has not
 * been laid out yet, the height is set to NaN so that the next SizeChanged fills it.
 * SetCoverHeight keeps the height within 0..ActualHeight and keeps the handle at the cover's lower
 * edge.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using SoltaRix.Enums.VP;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 幕布：从上方盖住画面，拖动下边缘逐步揭开；CurTainType 为黑色或 70% 透明
    /// </summary>
    public class CurTain : Grid
    {
        /// <summary>
        /// The default is Black, and the callback runs only when the value changes, so the cover
        /// starts at opacity 1.
        /// </summary>
        public static readonly DependencyProperty CurTainTypeProperty =
            DependencyProperty.Register("CurTainType", typeof(CurTainType), typeof(CurTain), new FrameworkPropertyMetadata(CurTainType.Black, OnCurTainTypeChanged));

        /// <summary>
        /// 幕布类型
        /// </summary>
        public CurTainType CurTainType
        {
            get { return (CurTainType)GetValue(CurTainTypeProperty); }
            set { SetValue(CurTainTypeProperty, value); }
        }

        private readonly Border cover = new Border() { Background = Brushes.Black, VerticalAlignment = VerticalAlignment.Top };
        private readonly Thumb handle = new Thumb() { Height = 16, VerticalAlignment = VerticalAlignment.Top, Cursor = Cursors.SizeNS };

        public CurTain()
        {
            Children.Add(cover);
            Children.Add(handle);
            handle.DragDelta += Handle_DragDelta;
            SizeChanged += (s, e) =>
            {
                // Fills only while the cover has no explicit height (NaN). After that, resizing
                // the control keeps whatever height was dragged.
                if (double.IsNaN(cover.Height)) SetCoverHeight(e.NewSize.Height);
            };
            IsVisibleChanged += (s, e) =>
            {
                if (!IsVisible) return;
                if (ActualHeight > 0) SetCoverHeight(ActualHeight);
                else cover.Height = double.NaN;//尚未排版，等 SizeChanged 给出高度再盖满
            };
        }

        private static void OnCurTainTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var curTain = d as CurTain;
            // Any value other than PercentSeventy gives full opacity.
            curTain.cover.Opacity = (CurTainType)e.NewValue == CurTainType.PercentSeventy ? 0.7 : 1;
        }

        private void Handle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The new height is the cover's rendered height plus the drag change since the last
            // DragDelta.
            SetCoverHeight(cover.ActualHeight + e.VerticalChange);
        }

        /// <summary>
        /// 设置幕布高度，拖动块跟在幕布下边缘
        /// </summary>
        private void SetCoverHeight(double height)
        {
            height = Math.Max(0, Math.Min(ActualHeight, height));
            cover.Height = height;
            // The handle's top margin is the height minus 16, floored at 0. A 100 px cover puts
            // the handle at 84..100; a 10 px cover leaves the handle at 0..16, reaching below the
            // cover's edge.
            handle.Margin = new Thickness(0, Math.Max(0, height - handle.Height), 0, 0);
        }
    }
}
