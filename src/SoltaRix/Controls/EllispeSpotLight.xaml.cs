/*
 * Cuts an elliptical hole in an overlay so only the area inside SE stays uncovered, and lets the
 * user move and resize that hole with the mouse. After the grid loads, InitLocation places the
 * resize handle and the two companion controls just outside the lower-right of SE. Each drag then
 * moves or resizes SE, shifts closeBtn and setOpacityGrid to match, and calls SetMask to rebuild
 * the clip. isStarting and startPoint are shared by the press, move and release handlers, which
 * turn pointer motion into step-by-step offsets. Two buttons switch the overlay between full and
 * 70% opacity.
 */
using MTkControl = MToolkit.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System;
using System.Windows.Media;
using PreViewControl;

namespace SoltaRix.Controls
{
    /// <summary>
    /// EllispeSpotLight.xaml 的交互逻辑
    /// </summary>
    public partial class EllispeSpotLight : Grid
    {
        public EllispeSpotLight()
        {
            InitializeComponent();
        }

        void InitLocation()
        {
            double ra = SE.ActualWidth / 2;
            // Center plus radius divided by √2 gives the point at 45° on the lower-right of the
            // ellipse; e.g. left 10 and width 200 give 110 + 70.7 ≈ 180.7.
            double left = Canvas.GetLeft(SE) + SE.ActualWidth / 2 + Math.Sqrt(Math.Pow(SE.ActualWidth / 2, 2) / 2);
            double top = Canvas.GetTop(SE) + SE.ActualHeight / 2 + Math.Sqrt(Math.Pow(SE.ActualHeight / 2, 2) / 2);
            double X = left + 5 + thumbCanvas.ActualWidth / 2;
            double Y = top + 5 + thumbCanvas.ActualHeight / 2;
            // Adding and then subtracting half the handle size leaves the handle's top-left corner
            // 5 px right of and below that point, the same offset Thumb_DragDelta later removes.
            Canvas.SetLeft(thumbCanvas, X - thumbCanvas.ActualWidth / 2);
            Canvas.SetTop(thumbCanvas, Y - thumbCanvas.ActualHeight / 2);
            // 40 / 3 is integer division and yields 13, so closeBtn starts up and to the right of
            // the handle and setOpacityGrid down and to the left.
            Canvas.SetLeft(closeBtn, X + (40 / 3));
            Canvas.SetLeft(setOpacityGrid, X - (40 / 3) - thumbCanvas.ActualWidth);
            Canvas.SetTop(closeBtn, Y - (40 / 3) - thumbCanvas.ActualHeight);
            Canvas.SetTop(setOpacityGrid, Y + (40 / 3));
        }

        void SetMask()
        {
            // GeometryGroup uses the EvenOdd fill rule by default, so the ellipse area, covered by
            // both children, drops out of the clip and mask shows everywhere except inside it.
            GeometryGroup GG = new GeometryGroup();
            EllipseGeometry SEGeo = new EllipseGeometry();
            SEGeo = new EllipseGeometry()
            {
                Center = new Point(Canvas.GetLeft(SE) + SE.ActualWidth / 2, Canvas.GetTop(SE) + SE.ActualHeight / 2),
                RadiusX = SE.ActualWidth / 2,
                RadiusY = SE.ActualHeight / 2
            };
            // The rectangle spans this control's current size, so the clip must be rebuilt
            // whenever that size or SE changes.
            RectangleGeometry RG = new RectangleGeometry()
            {
                Rect = new Rect()
                {
                    X = 0,
                    Y = 0,
                    Width = this.ActualWidth,
                    Height = this.ActualHeight
                }
            };
            GG.Children.Add(SEGeo);
            GG.Children.Add(RG);
            mask.Clip = GG;
        }

        /// <summary>
        /// Set only by a press and cleared on release, so holding the button down after pressing
        /// elsewhere does not drag.
        /// </summary>
        bool isStarting { get; set; }

        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                startPoint = e.GetPosition(this);
                isStarting = true;
                // Capturing the pointer keeps move and release events going to BSE when the cursor
                // leaves it mid-drag.
                BSE.CaptureMouse();
            }
        }
        Point startPoint = new Point();
        private void Ellipse_MouseMove(object sender, MouseEventArgs e)
        {
            Point curP = e.GetPosition(this);
            //拖动图片
            if (e.LeftButton == MouseButtonState.Pressed && isStarting)
            {
                double changeX = curP.X - startPoint.X;
                double changeY = curP.Y - startPoint.Y;
                double targetX = Canvas.GetLeft(SE) + changeX;
                double targetY = Canvas.GetTop(SE) + changeY;
                // Each axis is checked separately. A step is applied only if SE stays right of 0
                // and its far edge plus the handle width plus 2 stays inside gr. A blocked axis is
                // dropped while the other still moves, and all five elements shift by the same
                // delta so their layout holds.
                if (targetX + SE.ActualWidth + thumbCanvas.ActualWidth + 2 < gr.ActualWidth && targetX > 0)
                {
                    Canvas.SetLeft(SE, targetX);
                    Canvas.SetLeft(BSE, Canvas.GetLeft(BSE) + changeX);
                    Canvas.SetLeft(thumbCanvas, Canvas.GetLeft(thumbCanvas) + changeX);
                    Canvas.SetLeft(closeBtn, Canvas.GetLeft(closeBtn) + changeX);
                    Canvas.SetLeft(setOpacityGrid, Canvas.GetLeft(setOpacityGrid) + changeX);
                }
                if (targetY + SE.ActualHeight + thumbCanvas.ActualHeight + 2 < gr.ActualHeight && targetY > 0)
                {
                    Canvas.SetTop(SE, targetY);
                    Canvas.SetTop(BSE, Canvas.GetTop(BSE) + changeY);
                    Canvas.SetTop(thumbCanvas, Canvas.GetTop(thumbCanvas) + changeY);
                    Canvas.SetTop(closeBtn, Canvas.GetTop(closeBtn) + changeY);
                    Canvas.SetTop(setOpacityGrid, Canvas.GetTop(setOpacityGrid) + changeY);
                }
                SetMask();
                // Resetting the anchor each step makes changeX and changeY deltas per event rather
                // than totals since the press.
                startPoint = curP;
            }
        }

        private void Ellipse_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isStarting = false;
            BSE.ReleaseMouseCapture();
        }

        private void Gr_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetMask();
        }

        private void PerSevenBtn_Click(object sender, RoutedEventArgs e)
        {
            // The two buttons swap visibility so only the one offering the other opacity is shown.
            mask.Opacity = 0.7;
            BlackBtn.Visibility = Visibility.Visible;
            PerSevenBtn.Visibility = Visibility.Collapsed;
        }

        private void BlackBtn_Click(object sender, RoutedEventArgs e)
        {
            mask.Opacity = 1;
            BlackBtn.Visibility = Visibility.Collapsed;
            PerSevenBtn.Visibility = Visibility.Visible;
        }
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //椭圆大小
            double ch = e.HorizontalChange;
            double cv = e.VerticalChange;
            double left = Canvas.GetLeft(thumbCanvas) + ch;
            double top = Canvas.GetTop(thumbCanvas) + cv;
            //拖动圆心与拖动点的值
            double tx = (left - 5);
            double ty = (top - 5);
            //设置椭圆宽度
            double eW = ((tx - Canvas.GetLeft(SE)) / (tx / Math.Sqrt(Math.Pow(tx, 2) + Math.Pow(ty, 2)) + 1)) * 2;
            double eH = ((ty - Canvas.GetTop(SE)) / (ty / Math.Sqrt(Math.Pow(tx, 2) + Math.Pow(ty, 2)) + 1)) * 2;
            // A width of 60 or less is clamped to 60, and the handle moves by the gap between the
            // old width and 60 instead of following the pointer.
            if (eW > 60)
            {
                Canvas.SetLeft(thumbCanvas, left);
                SE.Width = eW;
            }
            else
            {
                ch = 60 - SE.Width;
                left = Canvas.GetLeft(thumbCanvas) + ch;
                Canvas.SetLeft(thumbCanvas, left);
                SE.Width = 60;
            }
            // A second pass caps the width so SE's right edge stays inside gr, moving the handle
            // by the amount cut from the width.
            if (eW > 60 && Canvas.GetLeft(SE) + eW < gr.ActualWidth)
            {
                Canvas.SetLeft(thumbCanvas, left);
                SE.Width = eW;
            }
            else if (eW > 60)
            {
                ch = gr.ActualWidth - Canvas.GetLeft(SE) - SE.Width;
                left = Canvas.GetLeft(thumbCanvas) + ch;
                Canvas.SetLeft(thumbCanvas, left);
                SE.Width = gr.ActualWidth - Canvas.GetLeft(SE);
            }
            // Height uses >= 60 where width uses > 60, so a height of exactly 60 is accepted.
            if (eH >= 60)
            {
                Canvas.SetTop(thumbCanvas, top);
                SE.Height = eH;
            }
            else
            {
                cv = 60 - SE.Height;
                top = Canvas.GetTop(thumbCanvas) + cv;
                Canvas.SetTop(thumbCanvas, top);
                SE.Height = 60;
            }
            if (eH >= 60 && Canvas.GetTop(SE) + eH < gr.ActualHeight)
            {
                Canvas.SetTop(thumbCanvas, top);
                SE.Height = eH;
            }
            else if (eH >= 60)
            {
                cv = gr.ActualHeight - Canvas.GetTop(SE) - SE.Height;
                top = Canvas.GetTop(thumbCanvas) + cv;
                Canvas.SetTop(thumbCanvas, top);
                SE.Height = gr.ActualHeight - Canvas.GetTop(SE);
            }

            double sa = SE.Width / 2;//长轴
            double sb = SE.Height / 2;//短轴
            double sci = Canvas.GetLeft(SE) + SE.Width / 2;//圆心
            double scj = Canvas.GetTop(SE) + SE.Height / 2;//圆心
            //斜率等于椭圆圆心与拖动圆心的斜率
            double tk = Math.Abs(top - scj) / Math.Abs(left - sci);
            //设置简易坐标系，求在椭圆上距拖动圆心最近的点的值
            double bx = (sa * sb) / Math.Sqrt(Math.Pow(sb, 2) + Math.Pow(sa, 2) * Math.Pow(tk, 2));
            double by = (sa * sb * tk) / Math.Sqrt(Math.Pow(sb, 2) + Math.Pow(sa, 2) * Math.Pow(tk, 2));
            //求比   
            double b1 = (bx / Math.Pow(sa, 2));
            double b2 = (by / Math.Pow(sb, 2));
            //求出两点的偏移量   
            double ofsetX = 40 / Math.Sqrt(1 + Math.Pow(b1 / b2, 2));
            Canvas.SetLeft(closeBtn, left + ofsetX);
            Canvas.SetLeft(setOpacityGrid, left - ofsetX);
            double ofsetY = 40 / Math.Sqrt(1 + Math.Pow(b2 / b1, 2));
            Canvas.SetTop(closeBtn, top - ofsetY);
            Canvas.SetTop(setOpacityGrid, top + ofsetY);
            // BSE stays 80 px larger than SE in each dimension, but its position is not changed
            // here.
            BSE.Width = SE.Width + 80;
            BSE.Height = SE.Height + 80;
            SetMask();
        }

        private void Ellipse_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void Ellipse_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void Gr_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on Loaded because ActualWidth and ActualHeight are zero until layout has
            // happened.
            InitLocation();
        }
    }
}
