/*
 * Drives a crop rectangle over the control. The element bd marks the crop area, four corner thumbs
 * resize it, and a darkened mask element is clipped to leave a hole where bd sits. UpdateSize
 * resets bd to a centred box of 80% of the control and places the thumbs on its corners. Every
 * drag handler moves bd and the relevant thumbs by the same delta and then calls SetMask, which
 * rebuilds the clip. Callers read the result through GetCropRect, in the control's layout units.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// ImageCroper.xaml 的互操作逻辑
    /// </summary>
    public partial class ImageCroper : UserControl
    {
        public ImageCroper()
        {
            InitializeComponent();

            // Loaded is wired to a handler, but the initial layout comes from the SizeChanged
            // handler calling UpdateSize.
            Loaded += new RoutedEventHandler(ImageCroper_Loaded);
        }

        private void ImageCroper_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Truncates bd's canvas position and size toward zero. For example, left 100.7 and width
        /// 799.9 give X 100 and Width 799. The result is in the control's layout coordinates and is
        /// not scaled to any image's pixels.
        /// </summary>
        public Int32Rect GetCropRect()
        {
            return new Int32Rect { X = (int)Canvas.GetLeft(bd), Y = (int)Canvas.GetTop(bd), Width = (int)bd.Width, Height = (int)bd.Height };
        }

        /// <summary>
        /// The group holds the crop rectangle and a rectangle covering the whole control.
        /// GeometryGroup's default EvenOdd fill rule excludes their overlap, so the mask stays
        /// visible everywhere except over the crop area. The x and y arguments set the hole's
        /// position; its size always comes from bd's current Width and Height.
        /// </summary>
        private void SetMask(double x, double y, int type)
        {
            GeometryGroup group = new GeometryGroup();
            RectangleGeometry cropRect = new RectangleGeometry();
            cropRect = new RectangleGeometry
            {
                Rect = new Rect
                {
                    X = x,
                    Y = y,
                    Width = bd.Width,
                    Height = bd.Height

                }
            };

            RectangleGeometry rect = new RectangleGeometry
            {
                Rect = new Rect
                {
                    X = 0,
                    Y = 0,
                    Width = ActualWidth,
                    Height = ActualHeight

                }
            };
            group.Children.Add(cropRect);
            group.Children.Add(rect);

            // Replacing Clip on every call is what keeps the hole in step with each drag or
            // resize.
            mask.Clip = group;
        }

        public void UpdateSize()
        {
            // Scales the corner thumbs with the control's width, using 1920 as the reference. A
            // 960-wide control gives 90 * 960 / 1920 = 45 for each thumb's width and height.
            double thump = 90 * this.ActualWidth / 1920;
            THLU.Width = thump;
            THLU.Height = thump;
            THLD.Width = thump;
            THLD.Height = thump;
            THRU.Width = thump;
            THRU.Height = thump;
            THRD.Width = thump;
            THRD.Height = thump;

            // The crop box becomes 80% of the control with a 10% margin on each side. A 1000x500
            // control gives bd 800x400 at (100, 50).
            bd.Width = this.ActualWidth * 4 / 5;
            bd.Height = this.ActualHeight * 4 / 5;
            Canvas.SetLeft(bd, this.ActualWidth / 10);
            Canvas.SetTop(bd, this.ActualHeight / 10);

            // Each thumb is placed inside bd's corner, offset by its own size on the right and
            // bottom. The drag handlers rely on THLU sharing bd's top-left corner.
            Canvas.SetLeft(THLU, Canvas.GetLeft(bd));
            Canvas.SetTop(THLU, Canvas.GetTop(bd));
            Canvas.SetLeft(THRU, Canvas.GetLeft(bd) + bd.Width - THRU.Width);
            Canvas.SetTop(THRU, Canvas.GetTop(bd));

            Canvas.SetLeft(THRD, Canvas.GetLeft(bd) + bd.Width - THRD.Width);
            Canvas.SetTop(THRD, Canvas.GetTop(bd) + bd.Height - THRD.Height);
            Canvas.SetLeft(THLD, Canvas.GetLeft(bd));
            Canvas.SetTop(THLD, Canvas.GetTop(bd) + bd.Height - THLD.Height);

            SetMask(Canvas.GetLeft(bd), Canvas.GetTop(bd), 0);
        }

        /// <summary>
        /// Each size change calls UpdateSize, which discards any crop the user has made and
        /// re-centres the default box.
        /// </summary>
        private void Gr_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateSize();
        }

        /// <summary>
        /// Set on left-button press over bd and cleared on release. Bd_MouseMove moves the box only
        /// while this flag is true.
        /// </summary>
        private bool isStarting { get; set; }

        private Point startPoint = new Point();
        private void Bd_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                startPoint = e.GetPosition(this);
                isStarting = true;
                // Capturing the mouse keeps MouseMove and button-up events arriving at bd even
                // when the cursor leaves it mid-drag.
                bd.CaptureMouse();
            }
        }

        private void Bd_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && isStarting)
            {
                // Positions are taken relative to the whole control, so the delta stays correct
                // while bd itself moves under the cursor.
                var pt = e.GetPosition(this);

                double cx = pt.X - startPoint.X;
                double cy = pt.Y - startPoint.Y;

                double tx = Canvas.GetLeft(bd) + pt.X - startPoint.X;
                double ty = Canvas.GetTop(bd) + pt.Y - startPoint.Y;
                // Each axis is checked on its own against gr's size. A drag that would push the
                // box past one edge still moves it along the other axis.
                if (tx + bd.ActualWidth < gr.ActualWidth && tx > 0)
                {
                    Canvas.SetLeft(bd, tx);
                    Canvas.SetLeft(THLU, Canvas.GetLeft(THLU) + cx);
                    Canvas.SetLeft(THLD, Canvas.GetLeft(THLD) + cx);
                    Canvas.SetLeft(THRD, Canvas.GetLeft(THRD) + cx);
                    Canvas.SetLeft(THRU, Canvas.GetLeft(THRU) + cx);
                }

                if (ty + bd.ActualHeight < gr.ActualHeight && ty > 0)
                {
                    Canvas.SetTop(bd, ty);
                    Canvas.SetTop(THLU, Canvas.GetTop(THLU) + cy);
                    Canvas.SetTop(THLD, Canvas.GetTop(THLD) + cy);
                    Canvas.SetTop(THRU, Canvas.GetTop(THRU) + cy);
                    Canvas.SetTop(THRD, Canvas.GetTop(THRD) + cy);
                }
                SetMask(tx, ty, 0);
                // Resetting the start point makes each later delta incremental, measured from the
                // last move rather than from the press.
                startPoint = pt;
            }
        }

        private void Bd_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isStarting = false;
            bd.ReleaseMouseCapture();
        }

        /// <summary>
        /// Changes bd's width and height by the drag delta while left and top stay fixed. Each
        /// change is applied only while the size stays positive and the far edge stays inside gr.
        /// </summary>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double hChange = e.HorizontalChange;
            double vChange = e.VerticalChange;

            if (bd.Width + hChange > 0 && Canvas.GetLeft(bd) + bd.ActualWidth + hChange < gr.ActualWidth)
            {
                bd.Width += hChange;
            }

            if (bd.Height + vChange > 0 && Canvas.GetTop(bd) + bd.ActualHeight + vChange < gr.ActualHeight)
            {
                bd.Height += vChange;
            }
            SetMask(Canvas.GetLeft(bd), Canvas.GetTop(bd), 0);
        }


        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void Gr_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Drags the top-left corner. Width shrinks by the amount left grows, so the right edge
        /// stays put. For example, left 100 and width 800 with hChange -20 give left 80 and width
        /// 820. An axis's change is zeroed if the new size would be non-positive or reach the
        /// control's size, or if the left or top edge would reach 0.
        /// </summary>
        private void THLU_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double hChange = e.HorizontalChange;
            double vChange = e.VerticalChange;

            if ((bd.Width - hChange <= 0 || bd.Width - hChange >= this.ActualWidth) || (Canvas.GetLeft(bd) + hChange <= 0))
            {
                hChange = 0;
            }

            if ((bd.Height - vChange <= 0 || bd.Height - vChange >= this.ActualHeight) || (Canvas.GetTop(bd) + vChange <= 0))
            {
                vChange = 0;
            }

            bd.Width -= hChange;
            bd.Height -= vChange;

            Canvas.SetLeft(bd, Canvas.GetLeft(bd) + hChange);
            Canvas.SetTop(bd, Canvas.GetTop(bd) + vChange);

            // THLU moves on both axes, THRU only vertically and THLD only horizontally. THRD is
            // untouched because the bottom-right corner does not move.
            Canvas.SetLeft(THLU, Canvas.GetLeft(THLU) + hChange);
            Canvas.SetTop(THLU, Canvas.GetTop(THLU) + vChange);

            Canvas.SetTop(THRU, Canvas.GetTop(THRU) + vChange);
            Canvas.SetLeft(THLD, Canvas.GetLeft(THLD) + hChange);

            SetMask(Canvas.GetLeft(bd), Canvas.GetTop(bd), 0);
        }

        /// <summary>
        /// Drags the top-right corner. Width grows with hChange and the left edge stays fixed,
        /// while the top edge moves and height shrinks by vChange. The horizontal change is zeroed
        /// if the right edge would reach the control's width.
        /// </summary>
        private void THRU_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double hChange = e.HorizontalChange;
            double vChange = e.VerticalChange;

            if ((bd.Width + hChange <= 0 || bd.Width + hChange >= this.ActualWidth) || (Canvas.GetLeft(bd) + bd.Width + hChange >= this.ActualWidth))
            {
                hChange = 0;
            }

            if ((bd.Height - vChange <= 0 || bd.Height - vChange >= this.ActualHeight) || (Canvas.GetTop(bd) + vChange <= 0))
            {
                vChange = 0;
            }

            bd.Width += hChange;
            bd.Height -= vChange;

            Canvas.SetTop(bd, Canvas.GetTop(bd) + vChange);

            Canvas.SetTop(THLU, Canvas.GetTop(THLU) + vChange);
            Canvas.SetLeft(THRU, Canvas.GetLeft(THRU) + hChange);
            Canvas.SetTop(THRU, Canvas.GetTop(THRU) + vChange);

            Canvas.SetLeft(THRD, Canvas.GetLeft(THRD) + hChange);
            SetMask(Canvas.GetLeft(bd), Canvas.GetTop(bd), 0);
        }


        /// <summary>
        /// Drags the bottom-right corner, so bd's position never changes and only its width and
        /// height grow or shrink. Each axis is refused if the far edge would reach the control's
        /// width or height.
        /// </summary>
        private void THRD_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double hChange = e.HorizontalChange;
            double vChange = e.VerticalChange;

            if ((bd.Width + hChange <= 0 || bd.Width + hChange >= this.ActualWidth) || (Canvas.GetLeft(bd) + bd.Width + hChange >= this.ActualWidth))
            {
                hChange = 0;
            }

            if ((bd.Height + vChange <= 0 || bd.Height + vChange >= this.ActualHeight) || (Canvas.GetTop(bd) + bd.Height + vChange >= this.ActualHeight))
            {
                vChange = 0;
            }

            bd.Width += hChange;
            bd.Height += vChange;

            Canvas.SetLeft(THRU, Canvas.GetLeft(THRU) + hChange);

            Canvas.SetLeft(THRD, Canvas.GetLeft(THRD) + hChange);
            Canvas.SetTop(THRD, Canvas.GetTop(THRD) + vChange);

            Canvas.SetTop(THLD, Canvas.GetTop(THLD) + vChange);
            SetMask(Canvas.GetLeft(bd), Canvas.GetTop(bd), 0);
        }


        /// <summary>
        /// Drags the bottom-left corner: left moves with the width change opposite, as in
        /// THLU_DragDelta, and the bottom edge follows vChange as in THRD_DragDelta.
        /// </summary>
        private void THLD_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double hChange = e.HorizontalChange;
            double vChange = e.VerticalChange;

            if ((bd.Width - hChange <= 0 || bd.Width - hChange >= this.ActualWidth) || (Canvas.GetLeft(bd) + hChange <= 0))
            {
                hChange = 0;
            }

            if ((bd.Height + vChange <= 0 || bd.Height + vChange >= this.ActualHeight) || (Canvas.GetTop(bd) + bd.Height + vChange >= this.ActualHeight))
            {
                vChange = 0;
            }

            bd.Width -= hChange;
            bd.Height += vChange;

            Canvas.SetLeft(bd, Canvas.GetLeft(bd) + hChange);

            Canvas.SetLeft(THLU, Canvas.GetLeft(THLU) + hChange);
            Canvas.SetLeft(THLD, Canvas.GetLeft(THLD) + hChange);
            Canvas.SetTop(THLD, Canvas.GetTop(THLD) + vChange);
            Canvas.SetTop(THRD, Canvas.GetTop(THRD) + vChange);
            SetMask(Canvas.GetLeft(bd), Canvas.GetTop(bd), 0);
        }

        /// <summary>
        /// Moves the whole box by the thumb's drag delta, using the same per-axis bounds as
        /// Bd_MouseMove.
        /// </summary>
        private void TMove_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double hChange = e.HorizontalChange;
            double vChange = e.VerticalChange;

            double tx = Canvas.GetLeft(bd) + hChange;
            double ty = Canvas.GetTop(bd) + vChange;
            if (tx + bd.ActualWidth < gr.ActualWidth && tx > 0)
            {
                Canvas.SetLeft(bd, tx);
                Canvas.SetLeft(THLU, Canvas.GetLeft(THLU) + hChange);
                Canvas.SetLeft(THLD, Canvas.GetLeft(THLD) + hChange);
                Canvas.SetLeft(THRD, Canvas.GetLeft(THRD) + hChange);
                Canvas.SetLeft(THRU, Canvas.GetLeft(THRU) + hChange);
            }
            else
            {
                // When a move is refused, the mask falls back to bd's current corner. THLU's
                // position stands in for it because every handler keeps THLU on bd's top-left.
                tx = Canvas.GetLeft(THLU);
            }

            if (ty + bd.ActualHeight < gr.ActualHeight && ty > 0)
            {
                Canvas.SetTop(bd, ty);
                Canvas.SetTop(THLU, Canvas.GetTop(THLU) + vChange);
                Canvas.SetTop(THLD, Canvas.GetTop(THLD) + vChange);
                Canvas.SetTop(THRU, Canvas.GetTop(THRU) + vChange);
                Canvas.SetTop(THRD, Canvas.GetTop(THRD) + vChange);
            }
            else
            {
                ty = Canvas.GetTop(THLU);
            }
            SetMask(tx, ty, 0);
        }
    }
}
