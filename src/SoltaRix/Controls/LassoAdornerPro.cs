/*
 * Draws a selected lasso stroke over a canvas and lets the user move or resize it. A transparent
 * move thumb covers the stroke's bounds, and eight small thumbs sit on its edges and corners. Show
 * stores the stroke and a companion element, and OnRender rebuilds the child thumbs around the
 * current stroke bounds each time the adorner is invalidated. Each drag-delta handler clamps the
 * pointer change against the container size and a 10-unit minimum, then reshapes or translates the
 * stroke, shifts and resizes the companion element by the same amount, redraws, and raises
 * LocaltionChangedEvent. When a drag completes, DragCompleteFuc pulls the stroke back inside the
 * left and top edges, while ArrangeOverride keeps the container limits current.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;
using SoltaRix.Helpers.VP;


namespace SoltaRix.Controls
{
    /// <summary>
    /// Children live in visualChildren and are exposed through VisualChildrenCount and
    /// GetVisualChild. They exist only while a stroke is shown, because OnRender clears the list
    /// and adds the thumbs back on every pass.
    /// </summary>
    public class LassoAdornerPro : Adorner
    {
        /// <summary>
        /// Right and bottom limits used by every drag handler. ArrangeOverride copies them from the
        /// adorned canvas's Width and Height, so they stay zero until the first arrange pass, and
        /// until then any growth to the right or bottom is cancelled.
        /// </summary>
        public double ContainerWidth;
        public double ContainerHeight;
        /// <summary>
        /// Responsible for resizing from the left edge
        /// </summary>
        private Thumb leftResizeHandle = null;
        /// <summary>
        /// Responsible for resizing from the right edge
        /// </summary>
        private Thumb rightResizeHandle = null;

        /// <summary>
        /// Top and bottom edge handles. Like the side handles, each is a 10 by 10 thumb that
        /// OnRender centers on its edge and that changes only one dimension.
        /// </summary>
        private Thumb upResizeHandle = null;
        private Thumb downResizeHandle = null;

        /// <summary>
        /// Corner handles, each changing width and height in one drag from its own corner.
        /// </summary>
        private Thumb leftupResizeHandle = null;
        private Thumb rightupResizeHandle = null;
        private Thumb leftdownResizeHandle = null;
        private Thumb rightdownResizeHandle = null;

        /// <summary>
        /// Responsible for moving / dragging
        /// </summary>
        private Thumb moveHandle = null;

        //避免在绘制过程中遍历笔画出错,现在绘制完毕才赋值
        public Stroke lassoStroke = null;

        /// <summary>
        /// Collection constructed with this adorner as its parent, so items added to it become this
        /// adorner's visual children. It holds nine thumbs while a stroke is shown and none
        /// otherwise.
        /// </summary>
        private VisualCollection visualChildren;

        /// <summary>
        /// Used only by DragCompleteFuc: an element pushed back from a negative left or top edge is
        /// placed at HANDLEMARGIN - 2, that is 8.
        /// </summary>
        private const Int32 HANDLEMARGIN = 10;

        /// <summary>
        /// Raised after every drag step and again when each drag completes, so subscribers see
        /// every intermediate position, not only the final one.
        /// </summary>
        public event EventHandler LocaltionChangedEvent;

        /// <summary>
        /// Element kept in step with the stroke: move and resize handlers change its Canvas.Left,
        /// Canvas.Top, Width and Height by the same clamped amounts applied to the stroke. It is
        /// set in Show, and every handler that touches it first returns or skips when no stroke is
        /// present.
        /// </summary>
        private FrameworkElement clipUI;

        /// <summary>
        /// Running total of the move applied during the current drag, zeroed in
        /// moveHandle_DragStarted and increased by each clamped step.
        /// </summary>
        private double dragOffSetX;
        private double dragOffSetY;

        /// <summary>
        /// Per-corner running totals of the applied change. Each pair is reset by its corner's
        /// DragStarted handler and summed in the matching DragDelta handler.
        /// </summary>
        private double leftUpOffSetX;
        private double leftUpOffSetY;
        private double rightUpOffSetX;
        private double rightUpOffSetY;

        private double leftDownOffSetX;
        private double leftDownOffSetY;
        private double rightDownOffSetX;
        private double rightDownOffSetY;

        /// <summary>
        /// The adorned element viewed as a Canvas. ArrangeOverride reads its Width and Height as
        /// the container limits.
        /// </summary>
        private Canvas inkCanvas;
        public LassoAdornerPro(UIElement adornedElement)
            : base(adornedElement)
        {
            visualChildren = new VisualCollection(this);
            //init MoveHandle
            moveHandle = new Thumb();
            //remove the defalut control
            ControlTemplate ct = new ControlTemplate(typeof(Thumb));
            // The move thumb's template is a single Border bound to the thumb's Width, Height and
            // Background. This replaces the default chrome, so only the background shows.
            FrameworkElementFactory fef = new FrameworkElementFactory(typeof(Border), "Border");
            fef.SetValue(Border.WidthProperty, new TemplateBindingExtension(Border.WidthProperty));
            fef.SetValue(Border.HeightProperty, new TemplateBindingExtension(Border.HeightProperty));
            fef.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            ct.VisualTree = fef;
            moveHandle.Template = ct;

            moveHandle.Cursor = Cursors.SizeAll;
            // In WPF a transparent background, unlike a null one, still takes hit tests, so the
            // whole stroke rectangle stays draggable while looking empty.
            moveHandle.Background = Brushes.Transparent;
            moveHandle.DragStarted += new DragStartedEventHandler(moveHandle_DragStarted);
            moveHandle.DragDelta += new DragDeltaEventHandler(OnMoveHandlerDragDelta);
            moveHandle.DragCompleted += new DragCompletedEventHandler(moveHandle_DragCompleted);

            // Add handles to the extremes of the adorner
            AddResizeHandle();

            inkCanvas = adornedElement as Canvas;
        } 
       /// <summary>
       /// set up 8 direction adoner
       /// </summary>
        private void AddResizeHandle()
        { 
            #region 8个方向的鼠标拖动大小样式
            // Each handle shares the EllispeThumb template from application resources, is 10 by
            // 10, and gets a cursor matching its drag direction. OnRender arranges each one into a
            // 10 by 10 rectangle of its own, which decides where it appears.
            leftResizeHandle = new Thumb();            
            leftResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            leftResizeHandle.Width = 10;
            leftResizeHandle.Height = 10;
            leftResizeHandle.Cursor = Cursors.SizeWE;
            leftResizeHandle.HorizontalAlignment = HorizontalAlignment.Left;
            leftResizeHandle.VerticalAlignment = VerticalAlignment.Center;
            leftResizeHandle.DragStarted += new DragStartedEventHandler(LeftResizeHandle_DragStarted);
            leftResizeHandle.DragDelta += new DragDeltaEventHandler(LeftResizeHandle_DragDelta);
            leftResizeHandle.DragCompleted += new DragCompletedEventHandler(LeftResizeHandle_DragCompleted);

            // Top-left corner gets a diagonal cursor because dragging it changes width and height
            // together.
            leftupResizeHandle = new Thumb();
            leftupResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            leftupResizeHandle.Width = 10;
            leftupResizeHandle.Height = 10;
            leftupResizeHandle.Cursor = Cursors.SizeNWSE;
            leftupResizeHandle.HorizontalAlignment = HorizontalAlignment.Left;
            leftupResizeHandle.VerticalAlignment = VerticalAlignment.Top;
            leftupResizeHandle.DragStarted += new DragStartedEventHandler(LeftupResizeHandle_DragStarted);
            leftupResizeHandle.DragDelta += new DragDeltaEventHandler(LeftupResizeHandle_DragDelta);
            leftupResizeHandle.DragCompleted += new DragCompletedEventHandler(LeftupResizeHandle_DragCompleted);

           

            rightResizeHandle = new Thumb();
            rightResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            rightResizeHandle.Width = 10;
            rightResizeHandle.Height = 10;
            rightResizeHandle.Cursor = Cursors.SizeWE;
            rightResizeHandle.HorizontalAlignment = HorizontalAlignment.Right;
            rightResizeHandle.VerticalAlignment = VerticalAlignment.Center;
            rightResizeHandle.DragStarted += new DragStartedEventHandler(RightResizeHandle_DragStarted);
            rightResizeHandle.DragDelta += new DragDeltaEventHandler(RightResizeHandle_DragDelta);
            rightResizeHandle.DragCompleted += new DragCompletedEventHandler(RightResizeHandle_DragCompleted);

            rightupResizeHandle = new Thumb();
            rightupResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            rightupResizeHandle.Width = 10;
            rightupResizeHandle.Height = 10;
            rightupResizeHandle.Cursor = Cursors.SizeNESW;
            rightupResizeHandle.HorizontalAlignment = HorizontalAlignment.Right;
            rightupResizeHandle.VerticalAlignment = VerticalAlignment.Top;
            rightupResizeHandle.DragStarted += new DragStartedEventHandler(RightupResizeHandle_DragStarted);
            rightupResizeHandle.DragDelta += new DragDeltaEventHandler(RightupResizeHandle_DragDelta);
            rightupResizeHandle.DragCompleted += new DragCompletedEventHandler(RightupResizeHandle_DragCompleted);
            
            upResizeHandle = new Thumb();
            upResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            upResizeHandle.Width = 10;
            upResizeHandle.Height = 10;
            upResizeHandle.Cursor = Cursors.SizeNS;
            upResizeHandle.HorizontalAlignment = HorizontalAlignment.Center;
            upResizeHandle.VerticalAlignment = VerticalAlignment.Top;
            upResizeHandle.DragStarted += new DragStartedEventHandler(UpResizeHandle_DragStarted);
            upResizeHandle.DragDelta += new DragDeltaEventHandler(UpResizeHandle_DragDelta);
            upResizeHandle.DragCompleted += new DragCompletedEventHandler(UpResizeHandle_DragCompleted);

            leftdownResizeHandle = new Thumb();
            
           
            leftdownResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            leftdownResizeHandle.Height = 10;
            leftdownResizeHandle.Width = 10;
            leftdownResizeHandle.Cursor = Cursors.SizeNESW;
            leftdownResizeHandle.HorizontalAlignment = HorizontalAlignment.Left;
            leftdownResizeHandle.VerticalAlignment = VerticalAlignment.Bottom;
            leftdownResizeHandle.DragStarted += new DragStartedEventHandler(leftdownResizeHandle_DragStarted);
            leftdownResizeHandle.DragDelta += new DragDeltaEventHandler(leftdownResizeHandle_DragDelta);
            leftdownResizeHandle.DragCompleted += new DragCompletedEventHandler(leftdownResizeHandle_DragCompleted);

            downResizeHandle = new Thumb();
           
            downResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            downResizeHandle.Width = 10;
            downResizeHandle.Height = 10;
            downResizeHandle.Cursor = Cursors.SizeNS;
            downResizeHandle.HorizontalAlignment = HorizontalAlignment.Center;
            downResizeHandle.VerticalAlignment = VerticalAlignment.Bottom;
            downResizeHandle.DragStarted += new DragStartedEventHandler(DownResizeHandle_DragStarted);
            downResizeHandle.DragDelta += new DragDeltaEventHandler(DownResizeHandle_DragDelta);
            downResizeHandle.DragCompleted += new DragCompletedEventHandler(DownResizeHandle_DragCompleted);


            rightdownResizeHandle = new Thumb();
            
            rightdownResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            rightdownResizeHandle.Width = 10;
            rightdownResizeHandle.Height = 10;
            rightdownResizeHandle.Cursor = Cursors.SizeNWSE;
            rightdownResizeHandle.HorizontalAlignment = HorizontalAlignment.Right;
            rightdownResizeHandle.VerticalAlignment = VerticalAlignment.Bottom;
            rightdownResizeHandle.DragStarted += new DragStartedEventHandler(rightdownResizeHandle_DragStarted);
            rightdownResizeHandle.DragDelta += new DragDeltaEventHandler(rightdownResizeHandle_DragDelta);
            rightdownResizeHandle.DragCompleted += new DragCompletedEventHandler(rightdownResizeHandle_DragCompleted);

            #endregion
        }

        #region 四个方向拖放的实现

        /// <summary>
        /// Every DragCompleted handler does the same two steps in this order: snap the stroke back
        /// inside the left and top edges, then notify listeners of the settled position.
        /// </summary>
        private void DownResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Resizes from the bottom edge. Only the height changes, and the element's Top stays where
        /// it is.
        /// </summary>
        private void DownResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double tempY = e.VerticalChange;

            if (lassoStroke == null)
                return;
            Rect rect = lassoStroke.GetBounds();
            // An upward change is dropped entirely while the stroke already sticks out above the
            // canvas top.
            if (e.VerticalChange < 0)
            {
                if (rect.Top < 0)
                {
                    tempY = 0;
                }
            }

            //底部越界判断
            if (rect.Bottom + tempY > ContainerHeight)
            {
                // Growing past the container bottom cancels the whole step rather than stopping at
                // the edge. For example, Bottom 590 plus a change of 15 gives 605, which exceeds a
                // height of 600, so nothing moves.
                tempY = 0;
            }

            //最小化
            if (clipUI.Height + tempY <= 10)
            {
                // Minimum height is 10. With Height 15 and a change of -8, 15 - 8 = 7 is at most
                // 10, so the change becomes -5 and the height lands on exactly 10.
                tempY = 10 - clipUI.Height;
            }

            // The stroke and the element receive the same clamped change, so their heights stay
            // aligned.
            DragMoveHelper.ResizeRectToBottomRight(0, tempY, lassoStroke);
            clipUI.Height += tempY;
            this.InvalidateVisual();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        private void DownResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
             
        }

        private void UpResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Resizes from the top edge. A downward change shrinks the element from the top, so Top
        /// moves by the change while Height moves by the opposite amount, keeping the bottom fixed.
        /// </summary>
        private void UpResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double tempY = e.VerticalChange;

            if (lassoStroke == null)
                return;
            Rect rect = lassoStroke.GetBounds();
            if (e.VerticalChange < 0)
            {
                if (rect.Top < 0)
                {
                    tempY = 0;
                }
            }

            //底部越界判断
            if (rect.Bottom + tempY > ContainerHeight)
            {
                tempY = 0;
            }

            //最小化
            if (clipUI.Height - tempY <= 10)
            {
                // This mirrors the minimum-height rule for the top edge. With Height 50 and a
                // change of 45, 50 - 45 = 5 is at most 10, so the change becomes 40, Top grows by
                // 40 and Height ends at 10.
                tempY = clipUI.Height - 10;
            }

            DragMoveHelper.ResizeRectToTopRightUp(0, tempY, lassoStroke);

            //后移top
            clipUI.SetValue(Canvas.TopProperty, (double)clipUI.GetValue(Canvas.TopProperty) + tempY);

            clipUI.Height -= tempY;
            this.InvalidateVisual();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        private void UpResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
           
        }

        private void RightResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Resizes from the right edge. Only the width changes, and Canvas.Left is untouched.
        /// </summary>
        private void RightResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double tempX = e.HorizontalChange;

            if (lassoStroke == null)
                return;
            Rect rect = lassoStroke.GetBounds();
            if (e.HorizontalChange < 0)
            {
                if (rect.Left < 0)
                {
                    tempX = 0;
                }
            }

            //右侧越界判断
            if (rect.Right + tempX > ContainerWidth)
            {
                tempX = 0;
            }

            //最小化
            if (clipUI.Width + tempX <= 10)
            {
                // With Width 15 and a change of -8, the change becomes -5 and the width ends at
                // exactly 10.
                tempX = 10 - clipUI.Width;
            }

            DragMoveHelper.ResizeRectToBottomRight(tempX, 0, lassoStroke);
            clipUI.Width += tempX;
            this.InvalidateVisual();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        private void RightResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
            
        }

        private void LeftResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// The left-edge resize mirrors the top-edge case on the horizontal axis. Canvas.Left moves
        /// by the change and Width by its negative, so the right side stays fixed.
        /// </summary>
        private void LeftResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double tempX = e.HorizontalChange;

            if (lassoStroke == null)
                return;
            Rect rect = lassoStroke.GetBounds();
            if (e.HorizontalChange < 0)
            {
                if (rect.Left < 0)
                {
                    tempX = 0;
                }
            }

            //右侧越界判断
            if (rect.Right + tempX > ContainerWidth)
            {
                tempX = 0;
            }

            //最小化
            if (clipUI.Width - tempX <= 10)
            {
                // With Width 30 and a change of 25, 30 - 25 = 5 is at most 10, so the change
                // becomes 20. Left moves right by 20 and Width ends at 10.
                tempX = clipUI.Width - 10;
            }

            DragMoveHelper.ResizeRectToBottomLeft(tempX, 0, lassoStroke);

            //后移left
            clipUI.SetValue(Canvas.LeftProperty, (double)clipUI.GetValue(Canvas.LeftProperty) + tempX);
            clipUI.Width -= tempX;
            this.InvalidateVisual();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        private void LeftResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
            
        }

        #endregion

        void rightdownResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// The bottom-right corner combines the right-edge and bottom-edge rules. Each axis is
        /// clamped on its own, so one axis can be cancelled while the other still moves in the same
        /// step.
        /// </summary>
        void rightdownResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double tempX = e.HorizontalChange;
            double tempY = e.VerticalChange;

            if (lassoStroke == null)
                return;
            Rect rect = lassoStroke.GetBounds();
            if (e.HorizontalChange < 0)
            {
                if (rect.Left < 0)
                {
                    tempX = 0;
                }
            }
             
            if (e.VerticalChange < 0)
            {
                if (rect.Top < 0)
                {
                    tempY = 0;
                }
            }
          
            //右侧越界判断
            if (rect.Right + tempX > ContainerWidth)
            {
                tempX = 0;
            }

            //底部越界判断
            if (rect.Bottom + tempY > ContainerHeight)
            {
                tempY = 0;
            }
         
            //最小化
            if (clipUI.Width + tempX <= 10)
            {
                tempX = 10 - clipUI.Width;
            }
            if (clipUI.Height + tempY <= 10)
            {
                tempY = 10 - clipUI.Height;
            }
            // The offsets add only the clamped values that are actually applied, not the raw
            // pointer movement.
            rightDownOffSetX += tempX;
            rightDownOffSetY += tempY;
            DragMoveHelper.ResizeRectToBottomRight(tempX, tempY, lassoStroke);
            clipUI.Width += tempX;

            clipUI.Height += tempY;

            this.InvalidateVisual();

            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        void rightdownResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
            rightDownOffSetX = 0;
            rightDownOffSetY = 0;
        }

        void leftdownResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// The bottom-left corner applies the left-edge rule to the width, where Left shifts and
        /// Width shrinks by the change. It applies the bottom-edge rule to the height, where Height
        /// grows by the change.
        /// </summary>
        void leftdownResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double tempX = e.HorizontalChange;
            double tempY = e.VerticalChange;

            if (lassoStroke == null)
                return;
            Rect rect = lassoStroke.GetBounds();
            if (e.HorizontalChange < 0)
            {
                if (rect.Left < 0)
                {
                    tempX = 0;
                }
            }

            if (e.VerticalChange < 0)
            {
                if (rect.Top < 0)
                {
                    tempY = 0;
                }
            }

            //右侧越界判断
            if (rect.Right + tempX > ContainerWidth)
            {
                tempX = 0;
            }

            //底部越界判断
            if (rect.Bottom + tempY > ContainerHeight)
            {
                tempY = 0;
            }

            //最小化
            if (clipUI.Width - tempX <= 10)
            {
                tempX = clipUI.Width - 10;
            }
            if (clipUI.Height + tempY <= 10)
            {
                tempY = 10 - clipUI.Height;
            }
            leftDownOffSetX += tempX;
            leftDownOffSetY += tempY;
            DragMoveHelper.ResizeRectToBottomLeft(tempX, tempY, lassoStroke);

            //后移left
            clipUI.SetValue(Canvas.LeftProperty, (double)clipUI.GetValue(Canvas.LeftProperty) + tempX);
            clipUI.Width -= tempX;

            clipUI.Height += tempY;

            this.InvalidateVisual();

            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        void leftdownResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
            leftDownOffSetX = 0;
            leftDownOffSetY = 0;
        }

        /// <summary>
        /// Runs after every drag. If the stroke's bounds start left of 0, the stroke is translated
        /// right by exactly that overhang and the element is placed at 8, and the top edge is
        /// handled the same way. For example, a Left of -12 shifts the stroke by +12 so its left
        /// edge lands on 0. A stroke already inside is left alone, but the adorner still redraws.
        /// </summary>
        private void DragCompleteFuc()
        {
            if (lassoStroke != null)
            {
                Rect rect = lassoStroke.GetBounds();
                if (rect.Left < 0)
                {
                    // Matrix(1, 0, 0, 1, dx, dy) is a pure translation. Passing false to
                    // Stroke.Transform leaves the stylus tip shape untransformed.
                    lassoStroke.Transform(new System.Windows.Media.Matrix(1, 0, 0, 1, Math.Abs(rect.Left), 0), false);
                    clipUI.SetValue(Canvas.LeftProperty, HANDLEMARGIN - 2d);
                }

                if (rect.Top < 0)
                {
                    lassoStroke.Transform(new System.Windows.Media.Matrix(1, 0, 0, 1, 0, Math.Abs(rect.Top)), false);
                    clipUI.SetValue(Canvas.TopProperty, HANDLEMARGIN - 2d);
                }
            }

            this.InvalidateVisual();
        }
        void RightupResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// The top-right corner grows the width by the change, as the right edge does. The height
        /// follows the top-edge rule: Top moves by the change and Height by its negative.
        /// </summary>
        void RightupResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double tempX = e.HorizontalChange;
            double tempY = e.VerticalChange;

            if (lassoStroke == null)
                return;
            Rect rect = lassoStroke.GetBounds();
            if (e.HorizontalChange < 0)
            {
                if (rect.Left < 0)
                {
                    tempX = 0;
                }
            }

            if (e.VerticalChange < 0)
            {
                if (rect.Top < 0)
                {
                    tempY = 0;
                }
            }


            //右侧越界判断
            if (rect.Right + tempX > ContainerWidth)
            {
                tempX = 0;
            }

            //底部越界判断
            if (rect.Bottom + tempY > ContainerHeight)
            {
                tempY = 0;
            }

            //最小化
            if (clipUI.Width + tempX <= 10)
            {
                tempX = 10 - clipUI.Width;
            }
            if (clipUI.Height - tempY <= 10)
            {
                tempY = clipUI.Height - 10;
            }

            rightUpOffSetX += tempX;
            rightUpOffSetY += tempY;  
            DragMoveHelper.ResizeRectToTopRightUp(tempX, tempY, lassoStroke);
          
            //后移top
            clipUI.SetValue(Canvas.TopProperty, (double)clipUI.GetValue(Canvas.TopProperty) + tempY);
            clipUI.Width += tempX;

            clipUI.Height -= tempY;

            this.InvalidateVisual();
           
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        void RightupResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
            rightUpOffSetX = 0;
            rightUpOffSetY = 0;
        }

        void LeftupResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// The top-left corner moves Left and Top by the clamped changes and shrinks Width and
        /// Height by the same amounts, which keeps the bottom-right corner fixed.
        /// </summary>
        void LeftupResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double tempX = e.HorizontalChange;
            double tempY = e.VerticalChange;

            if (lassoStroke == null)
                return;
            Rect rect = lassoStroke.GetBounds();
            if (e.HorizontalChange < 0)
            {
                if (rect.Left < 0)
                {
                    tempX = 0;
                }
            }

            if (e.VerticalChange < 0)
            {
                if (rect.Top < 0)
                {
                    tempY = 0;
                }
            }
            //右侧越界判断
            if (rect.Right + tempX > ContainerWidth)
            {
                tempX = 0;
            }

            //底部越界判断
            if (rect.Bottom + tempY > ContainerHeight)
            {
                tempY = 0;
            }

            //最小化
            if (clipUI.Width - tempX <= 10)
            {
                tempX = clipUI.Width - 10;
            }
            // The two minimum clamps are independent. For example, Width 30 with a change of 25 is
            // cut to 20, while Height 100 with a change of 10 passes unchanged.
            if (clipUI.Height - tempY <= 10)
            {
                tempY = clipUI.Height - 10;
            }

            leftUpOffSetX += tempX;
            leftUpOffSetY += tempY;     

            DragMoveHelper.ResizeRectToLeftUp(tempX, tempY, lassoStroke);

            clipUI.SetValue(Canvas.LeftProperty, (double)clipUI.GetValue(Canvas.LeftProperty) + tempX);
            clipUI.SetValue(Canvas.TopProperty, (double)clipUI.GetValue(Canvas.TopProperty) + tempY);
            clipUI.Width -= tempX;
            clipUI.Height -= tempY;

            this.InvalidateVisual();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        void LeftupResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
            leftUpOffSetX = 0;
            leftUpOffSetY = 0;
        }

        /// <summary>
        /// Check To See If The Adorner Should Be Shown.
        /// </summary>
        internal bool IsLassoVisible
        {
            get
            {
                // OnRender adds nine thumbs when a stroke exists and none otherwise, so a count
                // above two means a stroke is currently rendered. The value changes only after a
                // render pass, not at the moment Show or Hide is called.
                return visualChildren.Count > 2;
            }
        }

        //移动拖动操作
        void moveHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
            if (lassoStroke != null)
            {
                Rect rect = lassoStroke.GetBounds();
            }                 
            // Starts a fresh running total for this move.
            dragOffSetX = 0;
            dragOffSetY = 0;
        }
        void moveHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
           
            DragCompleteFuc();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Translates the stroke and the element together. Each axis is checked only in its
        /// direction of travel, and is cancelled rather than shortened when it would reach an edge.
        /// For example, Right 595 plus a change of 10 gives 605, which is at least a width of 600,
        /// so horizontal motion is dropped for this step while vertical motion can still apply.
        /// </summary>
        void OnMoveHandlerDragDelta(object sender, DragDeltaEventArgs e)
        {
            double tempX = e.HorizontalChange;
            double tempY = e.VerticalChange;

            if (lassoStroke == null)
                return;
            Rect rect = lassoStroke.GetBounds();
            if (e.HorizontalChange < 0)
            {
                // These checks use <= and >=, unlike the resize handlers, so a stroke sitting
                // exactly on an edge cannot move any further past it.
                if (rect.Left <= 0)
                {
                    tempX = 0;
                }
            }
            else
            {
                if (rect.Right + tempX >= ContainerWidth)
                {
                    tempX = 0;
                }
            }
           
            if (e.VerticalChange < 0)
            {
                if (rect.Top <= 0)
                {
                    tempY = 0;
                }
            }
            else
            {
                if (rect.Bottom + tempY >= ContainerHeight)
                {
                    tempY = 0;
                }
            }

            dragOffSetX += tempX;
            dragOffSetY += tempY;
            // The same tempX and tempY go to both the stroke and the element's Canvas.Left and
            // Canvas.Top, so the two do not drift apart.
            lassoStroke.Transform(new System.Windows.Media.Matrix(1, 0, 0, 1, tempX, tempY), false);
            clipUI.SetValue(Canvas.LeftProperty, (double)clipUI.GetValue(Canvas.LeftProperty) + tempX);
            clipUI.SetValue(Canvas.TopProperty, (double)clipUI.GetValue(Canvas.TopProperty) + tempY);
            this.InvalidateVisual();
            if (LocaltionChangedEvent != null)
                LocaltionChangedEvent(this, new EventArgs());
        }









        #region Protected Members       
        /// <summary>
        /// Returns The Number Of Visual Children
        /// </summary>
        protected override Int32 VisualChildrenCount
        {
            get
            {
                // Together with GetVisualChild, this exposes the thumbs to WPF layout, rendering
                // and hit testing. After any render the count is 0 or 9.
                return visualChildren.Count;
            }
        }
        /// <summary>
        /// The Desired Render Size
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Limits are refreshed on every arrange from the canvas's Width and Height properties
            // rather than from its rendered size.
            ContainerHeight = inkCanvas.Height;
            ContainerWidth = inkCanvas.Width; 
            return finalSize;
        }
        /// <summary>
        /// 测量操作
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // Returns the whole offered size, so the adorner claims all the space it is given.
            return constraint;
        }
        /// <summary>
        /// Draws the Adorner
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        { 
            // The child list is rebuilt from scratch on every render. Handle positions therefore
            // always follow the stroke's current bounds, and a null stroke leaves no thumbs
            // behind.
            this.visualChildren.Clear();
            if (lassoStroke != null)
            {
                Rect roundedRect = lassoStroke.GetBounds();
                roundedRect.Height = Math.Abs(roundedRect.Bottom - roundedRect.Top);
                roundedRect.Width = Math.Abs(roundedRect.Right - roundedRect.Left);

                Rect leftResizeHandleRect = new Rect();
                Rect rightResizeHandleRect = new Rect();
                Rect upResizeHandleRect = new Rect();
                Rect downResizeHandleRect = new Rect();
                Rect leftupResizeHandleRect = new Rect();
                Rect rightupResizeHandleRect = new Rect();
                Rect leftdownResizeHandleRect = new Rect();
                Rect rightdownResizeHandleRect = new Rect();
                // Each handle is a 10 by 10 square centered on an edge midpoint or a corner, hence
                // the -5 offsets. With bounds Left 100, Top 50, Width 200 and Height 80, the left
                // handle sits at (95, 85), the right at (295, 85) and the top at (195, 45).
                leftResizeHandleRect = new Rect(roundedRect.Left - 5, roundedRect.Top + roundedRect.Height / 2 - 5, 10, 10);
                rightResizeHandleRect = new Rect(roundedRect.Right - 5, roundedRect.Top + roundedRect.Height / 2 - 5, 10, 10);
                upResizeHandleRect = new Rect(roundedRect.Left + roundedRect.Width / 2 - 5, roundedRect.Top - 5, 10, 10);
                downResizeHandleRect = new Rect(roundedRect.Left + roundedRect.Width / 2 - 5, roundedRect.Bottom - 5, 10, 10);
                leftupResizeHandleRect = new Rect(roundedRect.Left - 5, roundedRect.Top - 5, 10, 10);
                rightupResizeHandleRect = new Rect(roundedRect.Right - 5, roundedRect.Top - 5, 10, 10);
                rightdownResizeHandleRect = new Rect(roundedRect.Right - 5, roundedRect.Bottom - 5, 10, 10);
                leftdownResizeHandleRect = new Rect(roundedRect.Left - 5, roundedRect.Bottom - 5, 10, 10);
           
                // The move thumb is added first and arranged over the full stroke bounds. The
                // resize handles added after it sit above it, so they win hit tests where they
                // overlap.
                visualChildren.Add(moveHandle);
                moveHandle.Arrange(lassoStroke.GetBounds());
                visualChildren.Add(leftResizeHandle);
                leftResizeHandle.Arrange(leftResizeHandleRect);
                visualChildren.Add(rightResizeHandle);
                rightResizeHandle.Arrange(rightResizeHandleRect);
                visualChildren.Add(upResizeHandle);
                upResizeHandle.Arrange(upResizeHandleRect);
                visualChildren.Add(downResizeHandle);
                downResizeHandle.Arrange(downResizeHandleRect);
                visualChildren.Add(leftupResizeHandle);
                leftupResizeHandle.Arrange(leftupResizeHandleRect);
                visualChildren.Add(rightupResizeHandle);
                rightupResizeHandle.Arrange(rightupResizeHandleRect);
                visualChildren.Add(leftdownResizeHandle);
                leftdownResizeHandle.Arrange(leftdownResizeHandleRect);
                visualChildren.Add(rightdownResizeHandle);
                rightdownResizeHandle.Arrange(rightdownResizeHandleRect);
                // The stroke itself is drawn into this adorner's drawing context, and the child
                // thumbs render on top of it.
                lassoStroke.Draw(drawingContext);

                // A fill over the stroke's outlined geometry is drawn with the brush at 0.4
                // opacity.
                SolidColorBrush brush = new SolidColorBrush();
                brush.Opacity = 0.4;
                StreamGeometry stroke = (StreamGeometry)lassoStroke.GetGeometry();
                PathGeometry pathgeo = stroke.GetOutlinedPathGeometry();
                PathGeometry pathgeo2 = new PathGeometry();
                // Copies every outline figure except the last one. With no figures, Count() - 1 is
                // -1 and the loop copies nothing.
                for (int i = 0; i <pathgeo.Figures.Count() - 1; i++)
                { 
                    PathFigure pf = pathgeo.Figures[i];
                    pathgeo2.Figures.Add(pf);                 
                } 
                drawingContext.DrawGeometry(brush, null, pathgeo2);
            }
        }
        /// <summary>
        /// Show The Adorner
        /// </summary>
        internal void Show(Stroke lstroke, FrameworkElement el)
        {
            // Appending a copy of the first stylus point makes the stroke end where it began,
            // closing the lasso outline. The caller's stroke object itself is changed, so each
            // call to Show with the same stroke appends one more point.
            lassoStroke = lstroke;
            lassoStroke.StylusPoints.Add(lstroke.StylusPoints[0]);
            clipUI = el;
            this.InvalidateVisual();
        }
        internal void Hide()
        {
            // Clearing the stroke makes the next render remove every thumb and stop drawing. The
            // element reference is kept, but handlers skip it while the stroke is null.
            lassoStroke = null;
            this.InvalidateVisual();
        }
        /// <summary>
        /// Returns the child at the specified index.
        /// </summary>
        protected override Visual GetVisualChild(Int32 index)
        {
            // The index follows the order in which OnRender adds children: 0 is the move thumb,
            // and 1 to 8 are the resize handles.
            return visualChildren[index];
        }
        #endregion
    }
}
