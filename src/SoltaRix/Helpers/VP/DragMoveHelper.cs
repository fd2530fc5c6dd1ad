/*
 * Static helpers that apply a drag delta (tmpx, tmpy) to shapes on a WPF InkCanvas: closed
 * five-point rectangle strokes, two-point line strokes, arrow strokes, Image elements, and
 * TextBoxes linked to a rectangle stroke through their Tag. The rectangle methods first work out
 * which of four point orders the stroke has, then move the dragged corner by both deltas and its
 * two neighbours by one delta each, leaving the opposite corner fixed. TextBox corner resizes go
 * stroke first: the stroke is reshaped, then every TextBox child tagged with that stroke is
 * refitted to the box spanned by stroke points 0 and 2. A whole-box move goes the other way,
 * shifting the TextBox and then rebuilding the stroke from its Left, Top, Width and Height. Image
 * resizes write Width, Height and the InkCanvas Left/Top attached properties directly and refuse
 * any change that would make a size non-positive; nothing is kept between calls.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using MToolkit.Log;

namespace SoltaRix.Helpers.VP
{
    /// <summary>
    /// Holds only static methods and no fields, so callers pass the canvas, stroke or element on
    /// every call and see the change on that object at once.
    /// </summary>
    public class DragMoveHelper
    {
        /// <summary>
        /// Finds every TextBox child whose Tag is this very stroke instance and fits it to the
        /// axis-aligned box spanned by points 0 and 2, which are opposite corners in every
        /// orientation the rectangle methods accept.
        /// </summary>
        private static void UpdateElementByStroke(InkCanvas CurrentCanvas, Stroke st)
        {
            foreach (var item in CurrentCanvas.Children)
            {
                var type = item.GetType();
                // The exact type test skips subclasses of TextBox, and ReferenceEquals matches by
                // instance, so a different stroke with equal points does not match.
                if (type == typeof (TextBox) && ReferenceEquals((item as TextBox).Tag, st))
                {
                    var tb = item as TextBox;
                    // Min and Abs make the result independent of which corner point 0 holds: with
                    // point 0 at (50,10) and point 2 at (10,40) the box gets Left 10, Top 10,
                    // Width 40 and Height 30.
                    InkCanvas.SetLeft(tb, Math.Min(st.StylusPoints[0].X, st.StylusPoints[2].X));
                    InkCanvas.SetTop(tb, Math.Min(st.StylusPoints[0].Y, st.StylusPoints[2].Y));
                    tb.Width = Math.Abs(st.StylusPoints[2].X - st.StylusPoints[0].X);
                    tb.Height = Math.Abs(st.StylusPoints[2].Y - st.StylusPoints[0].Y);
                }
            }
        }

        /// <summary>
        /// Drags the bottom-left corner of a TextBox bound to a rectangle stroke through its Tag:
        /// the stroke is resized first and the TextBox then follows it, so the stroke is the source
        /// of the box geometry.
        /// </summary>
        public static void ResizeTextBoxToLeftBottom(double tmpx, double tmpy, InkCanvas inkcanvas, UIElement element,
            double rotate = 0)
        {
            try
            {
                var tb = element as TextBox;
                // The stroke must be a five-point rectangle; a non-TextBox element, a missing Tag
                // or a shorter point list throws inside the try and ends up only in the log.
                var st = tb.Tag as Stroke;
                ResizeRectToBottomLeft(tmpx, tmpy, st); // 八方向移动用

                // Must run after the stroke change, because the TextBox layout is read from the
                // stroke's updated points 0 and 2.
                UpdateElementByStroke(inkcanvas, st);
            }
            catch (Exception ex)
            {
                // Only the stack trace text is logged and nothing is rethrown, so the caller is
                // not told that the resize failed.
                LogHelper.LogError(ex.StackTrace);
            }
        }

        /// <summary>
        /// Same stroke-then-TextBox sequence as the bottom-left variant, with the bottom-right
        /// corner of the stroke following the drag.
        /// </summary>
        public static void ResizeTextBoxToRightBottom(double tmpx, double tmpy, InkCanvas inkcanvas, UIElement element,
            double rotate = 0)
        {
            try
            {
                {
                    var tb = element as TextBox;
                    var st = tb.Tag as Stroke;
                    ResizeRectToBottomRight(tmpx, tmpy, st); // 八方向移动用
                    UpdateElementByStroke(inkcanvas, st);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
            }
        }

        /// <summary>
        /// Top-right corner variant: the stroke's top-right corner takes the full delta before the
        /// TextBox is refitted.
        /// </summary>
        public static void ResizeTextBoxToRightUp(double tmpx, double tmpy, InkCanvas inkcanvas, UIElement element,
            double rotate = 0)
        {
            try
            {
                var tb = element as TextBox;
                var st = tb.Tag as Stroke;
                ResizeRectToTopRightUp(tmpx, tmpy, st); // 八方向移动用
                UpdateElementByStroke(inkcanvas, st);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
            }
        }

        /// <summary>
        /// Top-left corner variant; the bottom-right corner of the stroke stays fixed while the
        /// TextBox is refitted to the new top-left.
        /// </summary>
        public static void ResizeTextBoxToLeftUp(double tmpx, double tmpy, InkCanvas inkcanvas, UIElement element,
            double rotate = 0)
        {
            try
            {
                var tb = element as TextBox;
                var st = tb.Tag as Stroke;
                ResizeRectToLeftUp(tmpx, tmpy, st); // 八方位移动
                UpdateElementByStroke(inkcanvas, st);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
            }
        }

        /// <summary>
        /// Rewrites the rectangle stroke from the TextBox's current InkCanvas Left, Top, Width and
        /// Height, which puts the points in the order top-left, top-right, bottom-right,
        /// bottom-left and back to top-left.
        /// </summary>
        private static void UpdateStrokeByTB(UIElement element, double tmpx, double tmpy)
        {
            try
            {
                var tb = element as TextBox;
                // The box position comes from the InkCanvas attached properties, so it has to be
                // set, as MoveTextBox does, before this runs.
                var left = InkCanvas.GetLeft(tb);
                var top = InkCanvas.GetTop(tb);
                var w = tb.Width;
                var h = tb.Height;
                var st = tb.Tag as Stroke;
                // A slot is replaced only when its test finds a difference; StylusPoint is a
                // struct, so a changed point has to be built new and written back through the
                // indexer rather than edited in place.
                if ((st.StylusPoints[0].X != left) || (st.StylusPoints[0].Y != top))
                {
                    var stp0 = new StylusPoint();
                    stp0.X = left;
                    stp0.Y = top;
                    // The pressure of each slot is carried over so only the position changes.
                    stp0.PressureFactor = st.StylusPoints.First().PressureFactor;
                    st.StylusPoints[0] = stp0;
                }
                if ((st.StylusPoints[1].X != left) || (st.StylusPoints[1].Y != top + h))
                {
                    var stp0 = new StylusPoint();
                    stp0.X = left + w;
                    stp0.Y = top;
                    stp0.PressureFactor = st.StylusPoints[1].PressureFactor;
                    st.StylusPoints[1] = stp0;
                }
                if ((st.StylusPoints[2].X != left + w) || (st.StylusPoints[2].Y != top))
                {
                    var stp0 = new StylusPoint();
                    stp0.X = left + w;
                    stp0.Y = top + h;
                    stp0.PressureFactor = st.StylusPoints[2].PressureFactor;
                    st.StylusPoints[2] = stp0;
                }
                if ((st.StylusPoints[3].X != left + w) || (st.StylusPoints[3].Y != top + h))
                {
                    var stp0 = new StylusPoint();
                    stp0.X = left;
                    stp0.Y = top + h;
                    stp0.PressureFactor = st.StylusPoints[3].PressureFactor;
                    st.StylusPoints[3] = stp0;
                }
                // Slot 4 repeats the top-left corner so the outline closes back on its start.
                if ((st.StylusPoints[4].X != left) || (st.StylusPoints[4].Y != top))
                {
                    var stp0 = new StylusPoint();
                    stp0.X = left;
                    stp0.Y = top;
                    stp0.PressureFactor = st.StylusPoints[4].PressureFactor;
                    st.StylusPoints[4] = stp0;
                }
            }
            catch (Exception ex)
            {
                // Unlike the resize wrappers, this logs the whole exception object.
                LogHelper.LogError(ex);
            }
        }

        /// <summary>
        /// 整体移动文字块
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="element"></param>
        public static void MoveTextBox(double tmpx, double tmpy, UIElement element)
        {
            try
            {
                // Applies the delta to the attached Left and Top first: with Left 10 and tmpx 5
                // the box moves to 15, and the stroke rebuilt next starts at X 15.
                InkCanvas.SetLeft(element, InkCanvas.GetLeft(element) + tmpx);
                InkCanvas.SetTop(element, InkCanvas.GetTop(element) + tmpy);
                // Runs after the move so the stroke is rebuilt from the new position; the stroke
                // then has the top-left-first order whatever orientation it had before.
                UpdateStrokeByTB(element, tmpx, tmpy);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        /// <summary>
        /// 调整箭头
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="stroke"></param>
        /// <param name="pr"></param>
        public static void ResizeArrow(double tmpx, double tmpy, Stroke stroke, double pr = 1)
        {
            try
            {
                // Moves the arrow tip in slot 1 by the delta and recomputes the two barb ends in
                // slots 2 and 3 around the line from the tail in slot 0; slot 4 repeats the tip,
                // so the path runs tail, tip, one barb, the other barb, tip. Each barb leaves the
                // shaft at PI/12, which is 15 degrees.
                var angle = Math.PI / 12; //两边夹角为30度

                // pr scales the barb length; with the default of 1 each barb is 100 units long.
                double len = 100 * pr; // 两边长度, 默认长度为100

                var ps = stroke.StylusPoints[1];
                // The new tip is the old tip plus the delta, keeping its pressure.
                var stp = new StylusPoint(ps.X + tmpx, ps.Y + tmpy);
                stp.PressureFactor = ps.PressureFactor;
                var tmpX = stp.X;
                var tmpY = stp.Y;

                // 直線の傾きを求める
                var k =
                    Math.Atan((tmpY - stroke.StylusPoints[0].Y)
                              /
                              (tmpX - stroke.StylusPoints[0].X));
                // 右に調整
                var kRightArrows = k - angle;
                // 左に調整
                var kLeftArrows = k + angle;

                // Math.Atan only returns angles between -90 and 90 degrees, which point rightward,
                // so -1 turns the barbs back toward the tail when the tip lies right of it; when
                // the tip is left of the tail or at the same X, the atan direction already points
                // back toward the tail and +1 is kept.
                var direction = (tmpX > stroke.StylusPoints[0].X) ? -1 : 1;
                // 右に長さ調整
                var dxRightArrows = tmpX + direction*len*Math.Cos(kRightArrows); // 横座標
                // Example: tail (0,0) and new tip (100,0) give k 0 and a right barb angle of -15
                // degrees; with direction -1 the right barb ends at (100 - 96.6, 25.9) = (3.4,
                // 25.9), and the left barb mirrors it at (3.4, -25.9).
                var dyRightArrows = tmpY + direction*len*Math.Sin(kRightArrows);
                // 左に長さ調整
                var dxLeftArrows = tmpX + direction*len*Math.Cos(kLeftArrows);
                var dyLeftArrows = tmpY + direction*len*Math.Sin(kLeftArrows);
                // The new barb points keep the pressure of the slots they replace.
                var stp1 = new StylusPoint(dxRightArrows, dyRightArrows);
                stp1.PressureFactor = stroke.StylusPoints[2].PressureFactor;
                var stp2 = new StylusPoint(dxLeftArrows, dyLeftArrows);
                stp2.PressureFactor = stroke.StylusPoints[3].PressureFactor;
                var ori = stroke.StylusPoints[0];
                var x = ori.X;
                var y = ori.Y;
                // The arrow is changed only when the right barb end lies strictly between tail and
                // tip in X or in Y. In the example 3.4 lies between 0 and 100, so the update goes
                // through; with the tip at (50,0) the barb X is -46.6 and its Y of 25.9 fits
                // neither range, so the drag is ignored.
                if ((x < dxRightArrows && dxRightArrows < tmpX) || (x > dxRightArrows && dxRightArrows > tmpX) ||
                    (y < dyRightArrows && dyRightArrows < tmpY) || (y > dyRightArrows && dyRightArrows > tmpY))
                {
                    // Slots 1 and 4 both take the new tip so the drawn path keeps returning to it.
                    stroke.StylusPoints[1] = stp;
                    stroke.StylusPoints[2] = stp1;
                    stroke.StylusPoints[3] = stp2;
                    stroke.StylusPoints[4] = stp;
                }
            }
            catch (Exception ex)
            {
                // Failures, such as a stroke with too few points, are logged and not rethrown.
                LogHelper.LogError(ex);
            }
        }

        /// <summary>
        /// 八方向调整文本框左下角
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="stroke"></param>
        public static void ResizeRectToBottomLeft(double tmpx, double tmpy, Stroke stroke)
        {
            //调整长方形的位置
            var sp0 = stroke.StylusPoints[0];
            // The corners are read as struct copies before any write, so all four orientation
            // tests below see the original rectangle. Every branch that writes slot 0 also writes
            // slot 4 with the same point. When a drag carries a corner past the opposite side, the
            // point order flips and the next call matches another branch, which again moves the
            // corner that is then at the bottom-left on screen.
            var sp1 = stroke.StylusPoints[1];
            var sp2 = stroke.StylusPoints[2];
            var sp3 = stroke.StylusPoints[3];
            var sp4 = stroke.StylusPoints[4];
            // Orientation 1: slot 0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left in screen
            // coordinates, where Y grows downward. The four tests differ pairwise in at least one
            // inequality, so at most one branch runs; a rectangle with zero width or height
            // matches none and is left unchanged.
            if ((sp0.X < sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y < sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X > sp3.X))
            {
                // For a bottom-left drag the bottom-left corner takes both deltas, the
                // bottom-right only tmpy, the top-left only tmpx, and the top-right stays put.
                // Example: corners (10,10), (50,10), (50,40), (10,40) dragged by (-5,6) become
                // (5,10), (50,10), (50,46), (5,46).
                var stp2 = new StylusPoint();
                stp2.X = sp3.X + tmpx;
                stp2.Y = sp3.Y + tmpy;
                stp2.PressureFactor = sp3.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp2.X;
                stp3.Y = sp2.Y + tmpy;
                stp3.PressureFactor = sp2.PressureFactor;

                var stp0 = new StylusPoint();
                stp0.X = sp0.X + tmpx;
                stp0.Y = sp0.Y;
                stp0.PressureFactor = sp0.PressureFactor;

                // The local names do not follow the slots: stp3 holds the new bottom-right and
                // stp2 the new bottom-left. Slot 4 gets the same point as slot 0 to keep the
                // outline closed.
                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[2] = stp3;
                stroke.StylusPoints[3] = stp2;
                stroke.StylusPoints[4] = stp0;
            }
            // 回转90度
            if ((sp0.X > sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y < sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X < sp3.X))
            {
                // Orientation 2, where the tests place slot 0 at top-right, 1 top-left, 2
                // bottom-left and 3 bottom-right: the same corner rule applies, and slots 0 and 4,
                // the fixed top-right, are not touched.
                var stp2 = new StylusPoint();
                stp2.X = sp2.X + tmpx;
                stp2.Y = sp2.Y + tmpy;
                stp2.PressureFactor = sp2.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp3.X;
                stp3.Y = sp3.Y + tmpy;
                stp3.PressureFactor = sp3.PressureFactor;

                var stp0 = new StylusPoint();
                stp0.X = sp1.X + tmpx;
                stp0.Y = sp1.Y;
                stp0.PressureFactor = sp1.PressureFactor;

                stroke.StylusPoints[1] = stp0;
                stroke.StylusPoints[2] = stp2;
                stroke.StylusPoints[3] = stp3;
            }
            // 回转180度
            if ((sp0.X < sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y > sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X > sp3.X))
            {
                // Orientation 3: slot 0 bottom-left, 1 bottom-right, 2 top-right, 3 top-left, so
                // the moved bottom-left lands in slots 0 and 4.
                var stp2 = new StylusPoint();
                stp2.X = sp0.X + tmpx;
                stp2.Y = sp0.Y + tmpy;
                stp2.PressureFactor = sp0.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp1.X;
                stp3.Y = sp1.Y + tmpy;
                stp3.PressureFactor = sp1.PressureFactor;

                var stp0 = new StylusPoint();
                stp0.X = sp3.X + tmpx;
                stp0.Y = sp3.Y;
                stp0.PressureFactor = sp3.PressureFactor;

                stroke.StylusPoints[0] = stp2;
                stroke.StylusPoints[1] = stp3;
                stroke.StylusPoints[3] = stp0;
                stroke.StylusPoints[4] = stp2;
            }
            // 回转270度
            if ((sp0.X > sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y > sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X < sp3.X))
            {
                // Orientation 4: slot 0 bottom-right, 1 bottom-left, 2 top-left, 3 top-right; the
                // bottom-right, shifted only by tmpy, goes to slots 0 and 4.
                var stp2 = new StylusPoint();
                stp2.X = sp1.X + tmpx;
                stp2.Y = sp1.Y + tmpy;
                stp2.PressureFactor = sp1.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp0.X;
                stp3.Y = sp0.Y + tmpy;
                stp3.PressureFactor = sp0.PressureFactor;

                var stp0 = new StylusPoint();
                stp0.X = sp2.X + tmpx;
                stp0.Y = sp2.Y;
                stp0.PressureFactor = sp2.PressureFactor;

                stroke.StylusPoints[0] = stp3;
                stroke.StylusPoints[1] = stp2;
                stroke.StylusPoints[2] = stp0;
                stroke.StylusPoints[4] = stp3;
            }
        }

        /// <summary>
        /// 八方向调整向右下方调整
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="stroke"></param>
        public static void ResizeRectToBottomRight(double tmpx, double tmpy, Stroke stroke)
        {
            // Same four orientation tests as the bottom-left method, with the bottom-right corner
            // taking both deltas, the bottom-left only tmpy, the top-right only tmpx, and the
            // top-left fixed.
            var sp0 = stroke.StylusPoints[0];
            var sp1 = stroke.StylusPoints[1];
            var sp2 = stroke.StylusPoints[2];
            var sp3 = stroke.StylusPoints[3];
            var sp4 = stroke.StylusPoints[4];
            if ((sp0.X < sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y < sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X > sp3.X))
            {
                // Orientation 1: slot 2 is the bottom-right and gets both deltas. For
                // (10,10)-(50,40) dragged by (5,6) the corners become (10,10), (55,10), (55,46),
                // (10,46), and slots 0 and 4 are untouched.
                var stp0 = new StylusPoint();
                // X方向上に+は、tmpXの距離
                stp0.X = sp2.X + tmpx;
                stp0.Y = sp2.Y + tmpy;
                stp0.PressureFactor = sp2.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp3.X;
                stp3.Y = sp3.Y + tmpy;
                stp3.PressureFactor = sp3.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp1.X + tmpx;
                stp1.Y = sp1.Y;
                stp1.PressureFactor = sp1.PressureFactor;

                stroke.StylusPoints[1] = stp1;
                stroke.StylusPoints[2] = stp0;
                stroke.StylusPoints[3] = stp3;
            }
            // 回转90度
            if ((sp0.X > sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y < sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X < sp3.X))
            {
                // Orientation 2, with slot 0 at top-right: the top-right, shifted only in X, lands
                // in slots 0 and 4 to keep the outline closed.
                var stp0 = new StylusPoint();
                stp0.X = sp3.X + tmpx;
                stp0.Y = sp3.Y + tmpy;
                stp0.PressureFactor = sp3.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp2.X;
                stp3.Y = sp2.Y + tmpy;
                stp3.PressureFactor = sp2.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp0.X + tmpx;
                stp1.Y = sp0.Y;
                stp1.PressureFactor = sp0.PressureFactor;

                stroke.StylusPoints[0] = stp1;
                stroke.StylusPoints[2] = stp3;
                stroke.StylusPoints[3] = stp0;
                stroke.StylusPoints[4] = stp1;
            }
            // 回转180度
            if ((sp0.X < sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y > sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X > sp3.X))
            {
                // Orientation 3, with slot 0 at bottom-left: the bottom-left gets only tmpy and is
                // written to slots 0 and 4.
                var stp0 = new StylusPoint();
                stp0.X = sp1.X + tmpx;
                stp0.Y = sp1.Y + tmpy;
                stp0.PressureFactor = sp1.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp0.X;
                stp3.Y = sp0.Y + tmpy;
                stp3.PressureFactor = sp0.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp2.X + tmpx;
                stp1.Y = sp2.Y;
                stp1.PressureFactor = sp2.PressureFactor;

                stroke.StylusPoints[0] = stp3;
                stroke.StylusPoints[1] = stp0;
                stroke.StylusPoints[2] = stp1;
                stroke.StylusPoints[4] = stp3;
            }
            // 270度的回转
            if ((sp0.X > sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y > sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X < sp3.X))
            {
                // Orientation 4, with slot 0 at bottom-right: slot 0 itself takes both deltas, so
                // slot 4 is updated with it.
                var stp0 = new StylusPoint();
                stp0.X = sp0.X + tmpx;
                stp0.Y = sp0.Y + tmpy;
                stp0.PressureFactor = sp0.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp1.X;
                stp1.Y = sp1.Y + tmpy;
                stp1.PressureFactor = sp1.PressureFactor;

                var stp2 = new StylusPoint();
                stp2.X = sp3.X + tmpx;
                stp2.Y = sp3.Y;
                stp2.PressureFactor = sp3.PressureFactor;

                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[1] = stp1;
                stroke.StylusPoints[3] = stp2;
                stroke.StylusPoints[4] = stp0;
            }
        }

        /// <summary>
        /// 八方向向右上方调整
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="stroke"></param>
        public static void ResizeRectToTopRightUp(double tmpx, double tmpy, Stroke stroke)
        {
            //调整长方形的位置
            var sp0 = stroke.StylusPoints[0];
            // Top-right drag: the top-right corner takes both deltas, the top-left only tmpy, the
            // bottom-right only tmpx, and the bottom-left stays fixed, using the same orientation
            // tests as the other rectangle methods.
            var sp1 = stroke.StylusPoints[1];
            var sp2 = stroke.StylusPoints[2];
            var sp3 = stroke.StylusPoints[3];
            var sp4 = stroke.StylusPoints[4];

            if ((sp0.X < sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y < sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X > sp3.X))
            {
                // Orientation 1: (10,10)-(50,40) dragged by (5,-4) becomes (10,6), (55,6),
                // (55,40), (10,40); the moved top-left is written to slots 0 and 4.
                var stp0 = new StylusPoint();
                stp0.X = sp1.X + tmpx;
                stp0.Y = sp1.Y + tmpy;
                stp0.PressureFactor = sp1.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp0.X;
                stp3.Y = sp0.Y + tmpy;
                stp3.PressureFactor = sp0.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp2.X + tmpx;
                stp1.Y = sp2.Y;
                stp1.PressureFactor = sp2.PressureFactor;

                stroke.StylusPoints[0] = stp3;
                stroke.StylusPoints[1] = stp0;
                stroke.StylusPoints[2] = stp1;
                stroke.StylusPoints[4] = stp3;
            }

            if ((sp0.X > sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y < sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X < sp3.X))
            {
                // Orientation 2: slot 0 is the top-right, so it and slot 4 take both deltas.
                var stp0 = new StylusPoint();
                stp0.X = sp0.X + tmpx;
                stp0.Y = sp0.Y + tmpy;
                stp0.PressureFactor = sp0.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp1.X;
                stp3.Y = sp1.Y + tmpy;
                stp3.PressureFactor = sp1.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp3.X + tmpx;
                stp1.Y = sp3.Y;
                stp1.PressureFactor = sp2.PressureFactor;

                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[1] = stp3;
                stroke.StylusPoints[3] = stp1;
                stroke.StylusPoints[4] = stp0;
            }

            if ((sp0.X < sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y > sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X > sp3.X))
            {
                // Orientation 3: slot 2 is the top-right; slots 0 and 4 hold the fixed bottom-left
                // and are left alone.
                var stp0 = new StylusPoint();
                stp0.X = sp2.X + tmpx;
                stp0.Y = sp2.Y + tmpy;
                stp0.PressureFactor = sp2.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp3.X;
                stp3.Y = sp3.Y + tmpy;
                stp3.PressureFactor = sp3.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp1.X + tmpx;
                stp1.Y = sp1.Y;
                stp1.PressureFactor = sp1.PressureFactor;

                stroke.StylusPoints[1] = stp1;
                stroke.StylusPoints[2] = stp0;
                stroke.StylusPoints[3] = stp3;
            }

            if ((sp0.X > sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y > sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X < sp3.X))
            {
                // Orientation 4: the bottom-right in slot 0, shifted only in X, goes to slots 0
                // and 4.
                var stp0 = new StylusPoint();
                stp0.X = sp3.X + tmpx;
                stp0.Y = sp3.Y + tmpy;
                stp0.PressureFactor = sp3.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp2.X;
                stp3.Y = sp2.Y + tmpy;
                stp3.PressureFactor = sp2.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp0.X + tmpx;
                stp1.Y = sp0.Y;
                stp1.PressureFactor = sp0.PressureFactor;

                stroke.StylusPoints[0] = stp1;
                stroke.StylusPoints[2] = stp3;
                stroke.StylusPoints[3] = stp0;
                stroke.StylusPoints[4] = stp1;
            }
        }

        /// <summary>
        /// 八方向向左下角
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="image"></param>
        public static bool ReSizeImageToLeftBootom(double tmpx, double tmpy, Image image)
        {
            // A null image returns false with no change. A bottom-left drag moves the left edge
            // with tmpx and the bottom edge with tmpy while the right and top edges stay: Left 20,
            // Width 100 and tmpx 10 give Left 30 and Width 90.
            if (image == null) return false;

            // The change is refused when it would make either size zero or negative; if Width or
            // Height is unset (NaN in WPF) the test is false as well, and false is returned.
            if (image.Width - tmpx > 0 && image.Height + tmpy > 0)
            {
                var left = InkCanvas.GetLeft(image) + tmpx;
                var width = image.Width - tmpx;
                var height = image.Height + tmpy;

                // Left, Width and Height are written only together, so a refused drag leaves the
                // image exactly as it was.
                InkCanvas.SetLeft(image, left);
                image.Width = width;
                image.Height = height;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 八方向向右下方
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="image"></param>

        public static bool ReSizeImageToRightBottom(double tmpx, double tmpy, Image image)
        {
            // A bottom-right drag changes only Width and Height; the top-left position stays, so
            // no attached property is written.
            if (image == null) return false;

            // Example: Width 100 with tmpx -120 gives -20, so false is returned and nothing
            // changes.
            if (image.Width + tmpx > 0 && image.Height + tmpy > 0)
            {
                var width = image.Width + tmpx;
                var height = image.Height + tmpy;

                image.Width = width;
                image.Height = height;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 八方向向右上角调整
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="image"></param>
        public static bool ReSizeImageToRightUp(double tmpx, double tmpy, Image image)
        {
            // Top-right drag: Top moves by tmpy while Height shrinks by it, which keeps the bottom
            // edge fixed.
            if (image == null) return false;
            if (image.Width + tmpx > 0 && image.Height - tmpy > 0)
            {
                // Example: Top 40, Height 60 and tmpy -10 give Top 30 and Height 70.
                var top = InkCanvas.GetTop(image) + tmpy;
                var width = image.Width + tmpx;
                var height = image.Height - tmpy;

                InkCanvas.SetTop(image, top);
                image.Width = width;
                image.Height = height;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 向左上角调整
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="image"></param>
        public static bool ReSizeImageToLeftUp(double tmpx, double tmpy, Image image)
        {
            // Top-left drag moves Left and Top by the delta and shrinks Width and Height by the
            // same amounts, keeping the bottom-right corner fixed.
            if (image == null) return false;

            // Both sizes must stay positive or false is returned with no change; Width 30 with
            // tmpx 30 gives 0 and is refused.
            if (image.Width - tmpx > 0 && image.Height - tmpy > 0)
            {
                var left = InkCanvas.GetLeft(image) + tmpx;
                var top = InkCanvas.GetTop(image) + tmpy;
                var width = image.Width - tmpx;
                var height = image.Height - tmpy;

                InkCanvas.SetTop(image, top);
                InkCanvas.SetLeft(image, left);
                image.Width = width;
                image.Height = height;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 八方向左上角调整
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="stroke"></param>
        public static void ResizeRectToLeftUp(double tmpx, double tmpy, Stroke stroke)
        {
            //调整长方形的大小（8个变化方向,向左上角开始计算）
            var sp0 = stroke.StylusPoints[0];
            // Top-left drag of a rectangle stroke: the top-left corner takes both deltas, the
            // top-right only tmpy, the bottom-left only tmpx, and the bottom-right stays fixed, in
            // each of the four orientations tested below.
            var sp1 = stroke.StylusPoints[1];
            var sp2 = stroke.StylusPoints[2];
            var sp3 = stroke.StylusPoints[3];
            var sp4 = stroke.StylusPoints[4];
            if ((sp0.X < sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y < sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X > sp3.X))
            {
                //新的大小
                var stp0 = new StylusPoint();
                // Orientation 1: (10,10)-(50,40) dragged by (-5,-4) becomes (5,6), (50,6),
                // (50,40), (5,40).
                stp0.X = sp0.X + tmpx;
                stp0.Y = sp0.Y + tmpy;
                stp0.PressureFactor = sp0.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp1.X;
                stp1.Y = sp1.Y + tmpy;
                stp1.PressureFactor = sp1.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp3.X + tmpx;
                stp3.Y = sp3.Y;
                stp3.PressureFactor = sp3.PressureFactor;

                // 変更策のPoint点を適用した
                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[1] = stp1;
                stroke.StylusPoints[3] = stp3;
                stroke.StylusPoints[4] = stp0;
            }
            //顺时针图形转动90度
            if ((sp0.X > sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y < sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X < sp3.X))
            {
                // Orientation 2: slot 1 is the top-left; the top-right in slot 0 moves only in Y,
                // so slots 0 and 4 get that point.
                var stp0 = new StylusPoint();
                stp0.X = sp1.X + tmpx;
                stp0.Y = sp1.Y + tmpy;
                stp0.PressureFactor = sp1.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp0.X;
                stp1.Y = sp0.Y + tmpy;
                stp1.PressureFactor = sp0.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp2.X + tmpx;
                stp3.Y = sp2.Y;
                stp3.PressureFactor = sp2.PressureFactor;

                stroke.StylusPoints[0] = stp1;
                stroke.StylusPoints[1] = stp0;
                stroke.StylusPoints[2] = stp3;
                stroke.StylusPoints[4] = stp1;
            }
            //顺时针图形转动180度
            if ((sp0.X < sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y > sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X > sp3.X))
            {
                // Orientation 3: slot 3 is the top-left; the bottom-left in slot 0, moved only in
                // X, is copied to slot 4 too.
                var stp0 = new StylusPoint();
                stp0.X = sp3.X + tmpx;
                stp0.Y = sp3.Y + tmpy;
                stp0.PressureFactor = sp3.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp2.X;
                stp1.Y = sp2.Y + tmpy;
                stp1.PressureFactor = sp2.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp0.X + tmpx;
                stp3.Y = sp0.Y;
                stp3.PressureFactor = sp0.PressureFactor;

                stroke.StylusPoints[0] = stp3;
                stroke.StylusPoints[2] = stp1;
                stroke.StylusPoints[3] = stp0;
                stroke.StylusPoints[4] = stp3;
            }
            //顺时针图形转动270度
            if ((sp0.X > sp1.X) && (sp0.Y == sp1.Y)
                && (sp1.X == sp2.X) && (sp1.Y > sp2.Y)
                && (sp2.Y == sp3.Y) && (sp2.X < sp3.X))
            {
                // Orientation 4: slot 2 is the top-left; slot 0 is the fixed bottom-right, so
                // slots 0 and 4 are not written.
                var stp0 = new StylusPoint();
                stp0.X = sp2.X + tmpx;
                stp0.Y = sp2.Y + tmpy;
                stp0.PressureFactor = sp2.PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = sp3.X;
                stp1.Y = sp3.Y + tmpy;
                stp1.PressureFactor = sp3.PressureFactor;

                var stp3 = new StylusPoint();
                stp3.X = sp1.X + tmpx;
                stp3.Y = sp1.Y;
                stp3.PressureFactor = sp1.PressureFactor;

                stroke.StylusPoints[1] = stp3;
                stroke.StylusPoints[2] = stp0;
                stroke.StylusPoints[3] = stp1;
            }
        }

        /// <summary>
        /// 八方向线左上角
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="stroke"></param>
        public static void ResizeLienToLeftUp(double tmpx, double tmpy, Stroke stroke)
        {
            //начало координат слева вверх углу

            if (stroke.StylusPoints[0].X < stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y < stroke.StylusPoints[1].Y)
                //позиция в верхнем левом углу
            {
                // For a two-point line the drag moves the top-left corner of the line's bounding
                // box. The branches test the points' relative position, and any tie in X or Y, as
                // on a horizontal or vertical line, falls through to the last branch. Here point 0
                // lies above and left of point 1, so it is that corner and takes both deltas.
                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[0].X + tmpx;
                stp0.Y = stroke.StylusPoints[0].Y + tmpy;
                stp0.PressureFactor = stroke.StylusPoints[0].PressureFactor;
                stroke.StylusPoints[0] = stp0;
            }
            else if (stroke.StylusPoints[0].X > stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y > stroke.StylusPoints[1].Y)
            {
                // Point 1 is the top-left end, so it takes the whole delta.
                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X + tmpx;
                stp1.Y = stroke.StylusPoints[1].Y + tmpy;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;
                stroke.StylusPoints[1] = stp1;
            }
            else if (stroke.StylusPoints[0].X < stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y > stroke.StylusPoints[1].Y)
            {
                // Point 0 is bottom-left and point 1 top-right, so the box's top-left corner is
                // (point 0 X, point 1 Y): point 0 moves in X and point 1 in Y. Example: (0,40) and
                // (30,10) dragged by (-5,-5) become (-5,40) and (30,5).
                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[0].X + tmpx;
                stp0.Y = stroke.StylusPoints[0].Y;
                stp0.PressureFactor = stroke.StylusPoints[0].PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X;
                stp1.Y = stroke.StylusPoints[1].Y + tmpy;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;

                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[1] = stp1;
            }
            else
            {
                // Covers point 0 at top-right with point 1 at bottom-left, and every tie; point 1
                // takes tmpx and point 0 tmpy. For a vertical line (20,0)-(20,50) a drag of (4,4)
                // gives (20,4) and (24,50).
                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X + tmpx;
                stp1.Y = stroke.StylusPoints[1].Y;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;

                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[0].X;
                stp0.Y = stroke.StylusPoints[0].Y + tmpy;
                stp0.PressureFactor = stroke.StylusPoints[0].PressureFactor;

                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[1] = stp1;
            }
        }

        /// <summary>
        /// 八方调整向右上方
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="stroke"></param>
        public static void ResizeLineToRightUp(double tmpx, double tmpy, Stroke stroke)
        {
            //начало координат слева вверх углу

            if (stroke.StylusPoints[0].X < stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y < stroke.StylusPoints[1].Y)
            {
                // The top-right corner of the box is (point 1 X, point 0 Y) when point 0 is
                // top-left and point 1 bottom-right, so point 0 takes tmpy and point 1 tmpx.
                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[0].X;
                stp0.Y = stroke.StylusPoints[0].Y + tmpy;
                stp0.PressureFactor = stroke.StylusPoints[0].PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X + tmpx;
                stp1.Y = stroke.StylusPoints[1].Y;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;

                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[1] = stp1;
            }
            else if (stroke.StylusPoints[0].X > stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y > stroke.StylusPoints[1].Y)
            {
                // Point 0 is bottom-right and point 1 top-left, so point 0 moves in X and point 1
                // in Y; stp1 is the new point 0 and stp0 the new point 1.
                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[0].X + tmpx;
                stp1.Y = stroke.StylusPoints[0].Y;
                stp1.PressureFactor = stroke.StylusPoints[0].PressureFactor;

                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[1].X;
                stp0.Y = stroke.StylusPoints[1].Y + tmpy;
                stp0.PressureFactor = stroke.StylusPoints[1].PressureFactor;

                stroke.StylusPoints[0] = stp1;
                stroke.StylusPoints[1] = stp0;
            }
            else if (stroke.StylusPoints[0].X < stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y > stroke.StylusPoints[1].Y)
            {
                // Point 1 is the top-right end and takes the whole delta.
                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X + tmpx;
                stp1.Y = stroke.StylusPoints[1].Y + tmpy;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;
                stroke.StylusPoints[1] = stp1;
            }
            else
            {
                // The remaining case, point 0 at top-right or any tie, moves point 0 by the whole
                // delta.
                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[0].X + tmpx;
                stp1.Y = stroke.StylusPoints[0].Y + tmpy;
                stp1.PressureFactor = stroke.StylusPoints[0].PressureFactor;

                stroke.StylusPoints[0] = stp1;
            }
        }

        /// <summary>
        /// 八方向右下方
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="stroke"></param>
        public static void ResizeLineToBottomRight(double tmpx, double tmpy, Stroke stroke)
        {
            //начало координат слева вверх углу

            if (stroke.StylusPoints[0].X < stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y < stroke.StylusPoints[1].Y)
            {
                // Bottom-right drag: point 1, the bottom-right end here, takes the whole delta,
                // using the same four position tests as the other line methods.
                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X + tmpx;
                stp1.Y = stroke.StylusPoints[1].Y + tmpy;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;
                stroke.StylusPoints[1] = stp1;
            }
            else if (stroke.StylusPoints[0].X > stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y > stroke.StylusPoints[1].Y)
            {
                // Point 0 is the bottom-right end and takes the whole delta.
                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[0].X + tmpx;
                stp0.Y = stroke.StylusPoints[0].Y + tmpy;
                stp0.PressureFactor = stroke.StylusPoints[0].PressureFactor;

                stroke.StylusPoints[0] = stp0;
            }
            else if (stroke.StylusPoints[0].X < stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y > stroke.StylusPoints[1].Y)
            {
                // With point 0 at bottom-left and point 1 at top-right the corner is (point 1 X,
                // point 0 Y), so point 0 moves in Y and point 1 in X.
                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[0].X;
                stp0.Y = stroke.StylusPoints[0].Y + tmpy;
                stp0.PressureFactor = stroke.StylusPoints[0].PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X + tmpx;
                stp1.Y = stroke.StylusPoints[1].Y;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;

                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[1] = stp1;
            }
            else
            {
                // Point 0 at top-right with point 1 at bottom-left, or a tie: point 0 takes tmpx
                // and point 1 tmpy.
                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[0].X + tmpx;
                stp0.Y = stroke.StylusPoints[0].Y;
                stp0.PressureFactor = stroke.StylusPoints[0].PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X;
                stp1.Y = stroke.StylusPoints[1].Y + tmpy;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;

                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[1] = stp1;
            }
        }

        /// <summary>
        /// 八方向左下方调整
        /// </summary>
        /// <param name="tmpx"></param>
        /// <param name="tmpy"></param>
        /// <param name="stroke"></param>
        public static void ResizeLineToBottomLeft(double tmpx, double tmpy, Stroke stroke)
        {
            //начало координат слева вверх углу

            if (stroke.StylusPoints[0].X < stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y < stroke.StylusPoints[1].Y)
            {
                // Bottom-left drag: with point 0 at top-left and point 1 at bottom-right the
                // corner is (point 0 X, point 1 Y), so point 0 moves in X and point 1 in Y.
                // Example: (0,0)-(40,30) dragged by (-5,5) becomes (-5,0) and (40,35).
                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[0].X + tmpx;
                stp0.Y = stroke.StylusPoints[0].Y;
                stp0.PressureFactor = stroke.StylusPoints[0].PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X;
                stp1.Y = stroke.StylusPoints[1].Y + tmpy;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;

                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[1] = stp1;
            }
            else if (stroke.StylusPoints[0].X > stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y > stroke.StylusPoints[1].Y)
            {
                // Point 0 bottom-right and point 1 top-left put the corner at (point 1 X, point 0
                // Y), so point 0 moves in Y and point 1 in X.
                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[0].X;
                stp0.Y = stroke.StylusPoints[0].Y + tmpy;
                stp0.PressureFactor = stroke.StylusPoints[0].PressureFactor;

                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X + tmpx;
                stp1.Y = stroke.StylusPoints[1].Y;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;

                stroke.StylusPoints[0] = stp0;
                stroke.StylusPoints[1] = stp1;
            }
            else if (stroke.StylusPoints[0].X < stroke.StylusPoints[1].X &&
                stroke.StylusPoints[0].Y > stroke.StylusPoints[1].Y)
            {
                // Point 0 is the bottom-left end and takes the whole delta.
                var stp0 = new StylusPoint();
                stp0.X = stroke.StylusPoints[0].X + tmpx;
                stp0.Y = stroke.StylusPoints[0].Y + tmpy;
                stp0.PressureFactor = stroke.StylusPoints[0].PressureFactor;
                stroke.StylusPoints[0] = stp0;
            }
            else
            {
                // Remaining case, including ties: point 1 takes the whole delta, which for point 0
                // at top-right makes point 1 the bottom-left end.
                var stp1 = new StylusPoint();
                stp1.X = stroke.StylusPoints[1].X + tmpx;
                stp1.Y = stroke.StylusPoints[1].Y + tmpy;
                stp1.PressureFactor = stroke.StylusPoints[1].PressureFactor;
                stroke.StylusPoints[1] = stp1;
            }
        }
    }
}
