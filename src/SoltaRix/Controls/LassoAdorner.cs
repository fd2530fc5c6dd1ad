/*
 * Puts an editing frame over a selection on a CustomInkCanvas so the user can move, rotate and
 * resize selected strokes together with a matching UI element, and copy, crop or delete an image.
 * Show is the entry point: it stores the stroke collection and element, sets the controls to their
 * normal state and requests a render. OnRender rebuilds the child visuals and places each thumb
 * and button from the current stroke bounds. The drag handlers transform the strokes in place and,
 * depending on the canvas's DragStrokeType, also the element's MatrixTransform so both stay
 * aligned. Button clicks switch the State field and raise events, and subscribers carry out the
 * crop, copy and delete work.
 */
using SoltaRix.Controls.CustomControls;
using SoltaRix.EventHandlers.VisualizerPanel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Ink;
using SoltaRix.Enums.VP;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Security.Cryptography;
using SoltaRix.Helpers;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Controls
{
    /// <summary>
    /// The adorner draws nothing itself. Every piece of chrome is a child visual held in
    /// visualChildren and exposed through VisualChildrenCount and GetVisualChild, so only the
    /// visuals OnRender adds are shown and hit-tested.
    /// </summary>
    public class LassoAdorner : Adorner
    {
        //获取视频视界的宽度高度
        public double VideoWidth;
        /// <summary>
        /// Both values are copied again from the canvas's Height and Width on every arrange pass,
        /// so a value set from outside lasts only until the next layout. OnMoveHandlerDragDelta
        /// uses them as the right and bottom limits for a move.
        /// </summary>
        public double VideoHeight;
        /// <summary>
        /// Four corner thumbs each scale the selection uniformly about the opposite corner. Only
        /// the horizontal drag change sets the scale factor.
        /// </summary>
        private Thumb leftupResizeHandle;
        private Thumb rightupResizeHandle;
        private Thumb leftdownResizeHandle;
        private Thumb rightdownResizeHandle;
        private Thumb moveHandle;
        /// <summary>
        /// Holds the absolute angle already applied during the current rotate drag, so each
        /// DragDelta applies only the difference. For example, deltas reporting 10° and then 25°
        /// rotate by 10° and then by 15°. It is reset to 0 when the drag completes.
        /// </summary>
        private double lastAngle = 0f;

        private Thumb rotateHandle;
        /// <summary>
        /// Holds the latest absolute rotation of the current drag and is null outside a drag. On
        /// completion its angle is added to ImageGrid.CurAngle.
        /// </summary>
        private RotateTransform rotation;
        /// <summary>
        /// Set once from the centre of the stroke bounds when a rotate drag starts. It stays fixed
        /// for the whole drag, so the pivot does not move as the bounds change during rotation.
        /// </summary>
        private Point rotateCenter;
        //这个绘制边框,默认是类似虚线的形状
        public Rectangle lassoStroke;
        //套索选中的Strokes() 用于鼠标移动和各种处理
        private StrokeCollection clipStrokes;
        //visualCollection用来管理可视化视觉对象
        private VisualCollection visualChildren;
        //内边距
        private const int HANDLEMARGIN = 15;
        private bool IsCanResizeArrow { get; set; } = false;

        //管理的UI元素
        private UIElement clipUI;

        /// <summary>
        /// The adorner expects to be attached to a CustomInkCanvas. The as-cast yields null for any
        /// other element, and the layout and drag code reads this canvas's size, children, strokes
        /// and DragStrokeType directly.
        /// </summary>
        private CustomInkCanvas inkCanvas;
        /// <summary>
        /// Crop and copy are check boxes, so their IsChecked value selects a mode. Delete is a
        /// plain click button.
        /// </summary>
        private ImageCheckBox cropBtn;
        private ImageCheckBox copybtn;

        private ImageFillBtn deleteBtn;
        /// <summary>
        /// Raised when copy is toggled, when crop is unchecked and when Hide runs. When crop is
        /// checked, the args carry a callback that the subscriber must invoke before the adorner
        /// switches into crop mode.
        /// </summary>
        public EventHandler<AdonerStateChangedEventArgs> AdonerStateChangedEvent;
        /// <summary>
        /// Raised only by the confirm button, and only for an image whose laid-out size exceeds 100
        /// in both dimensions.
        /// </summary>
        public EventHandler<ImageCropEventArgs> AdonerCropEvent;
        public EventHandler<CancelAdonerCropEventArgs> CancelCropEvent;
        /// <summary>
        /// Raised once for each clone, after the clone's grid and stroke have both been added to
        /// the canvas.
        /// </summary>
        public EventHandler CopyElementEvent;
        /// <summary>
        /// The adorner raises this event but does not remove anything itself. Removing the element
        /// is left to the subscriber.
        /// </summary>
        public EventHandler<AdonerDeleteElementEventArgs> DeleteElementEvent;
        /// <summary>
        /// In Copy state the move thumb's drag handlers return at once, and the preview mouse and
        /// touch handlers clone the image and drag the clone instead of the original.
        /// </summary>
        public LassoAdornerState State = LassoAdornerState.None;
        /// <summary>
        /// Confirm and cancel are shown only while cropping. OnRender gives them their own Width
        /// and Height, set here to 90 by 25.
        /// </summary>
        private ImageBtn ConfirmBtn;
        private ImageBtn CancelBtn;

        /// <summary>
        /// The constructor only creates the controls and wires their handlers. None are visible
        /// until OnRender adds them, and lassoStroke is created later in Show, so Show must run
        /// before any handler that changes the frame's visibility.
        /// </summary>
        public LassoAdorner(UIElement adornedElement) : base(adornedElement)
        {
            //自定义inkcanvas，增加了现状的拖动类型状态等等
            inkCanvas = adornedElement as CustomInkCanvas;
            // Passing this makes the adorner the visual parent of every visual later added to the
            // collection.
            visualChildren = new VisualCollection(this);

            //移动手柄-用来整个套索选框整个移动
            moveHandle = new Thumb();
            // Replaces the Thumb's default look with a bare Border bound to the Thumb's size and
            // background. With the Transparent background set below, the whole selected area can
            // be hit-tested for dragging while nothing is drawn.
            ControlTemplate ct = new ControlTemplate(typeof(Thumb));
            FrameworkElementFactory f = new FrameworkElementFactory(typeof(Border), "Border");
            f.SetValue(FrameworkElement.WidthProperty, new TemplateBindingExtension(FrameworkElement.WidthProperty));
            f.SetValue(FrameworkElement.HeightProperty, new TemplateBindingExtension(FrameworkElement.HeightProperty));
            f.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            ct.VisualTree = f;
            moveHandle.Template = ct;
            moveHandle.Cursor = Cursors.SizeAll;
            moveHandle.Background = System.Windows.Media.Brushes.Transparent;
            moveHandle.DragStarted += moveHandle_DragStarted;
            moveHandle.DragDelta += OnMoveHandlerDragDelta;
            moveHandle.DragCompleted += moveHandle_DragCompleted;
            // The preview mouse handlers run before the thumb's own drag logic. They act only in
            // Copy state, where they take over the drag to move a fresh clone.
            moveHandle.PreviewMouseLeftButtonDown += MoveHandle_PreviewMouseLeftButtonDown;
            moveHandle.PreviewMouseMove += MoveHandle_PreviewMouseMove;
            moveHandle.PreviewMouseLeftButtonUp += MoveHandle_PreviewMouseLeftButtonUp;
            // Touch input mirrors the mouse path. Touch down clones and captures the touch device,
            // touch move drags the clone, and touch up releases the capture.
            moveHandle.PreviewTouchDown += MoveHandle_PreviewTouchDown;
            moveHandle.TouchMove += MoveHandle_TouchMove;
            moveHandle.PreviewTouchUp += MoveHandle_PreviewTouchUp;
            //添加拖动Thumb
            AddResizeHandle();
            //添加旋转Thumb
            AddRotateHandle();
            //选中操作按钮会依次出现
            AddButtons();
        }

        /// <summary>
        /// 添加旋转Thumb
        /// </summary>
        private void AddRotateHandle()
        {
            rotateHandle = new Thumb();
            // The thumb's final position comes from the rectangle computed in OnRender: centred on
            // the top edge of the selection and lifted above it.
            rotateHandle.Template = (ControlTemplate)Application.Current.Resources["RotateThumb"];
            rotateHandle.Cursor = Cursors.Arrow;
            rotateHandle.Width = 30;
            rotateHandle.Height = 30;
            rotateHandle.HorizontalAlignment = HorizontalAlignment.Center;
            rotateHandle.VerticalAlignment = VerticalAlignment.Top;
            rotateHandle.DragDelta += RotateHandle_DragDelta;
            rotateHandle.DragCompleted += RotateHandle_DragCompleted;
            rotateHandle.DragStarted += RotateHandle_DragStarted;
        }

        /// <summary>
        /// 添加拖动Thumb
        /// </summary>
        private void AddResizeHandle()
        {
            //left top
            leftupResizeHandle = new Thumb();
            // Each corner thumb is 15 by 15, which equals HANDLEMARGIN, so it fills the square
            // OnRender reserves for it just outside each corner of the selection.
            leftupResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            leftupResizeHandle.Width = 15;
            leftupResizeHandle.Height = 15;
            leftupResizeHandle.Cursor = Cursors.Arrow;
            leftupResizeHandle.HorizontalAlignment = HorizontalAlignment.Left;
            leftupResizeHandle.VerticalAlignment = VerticalAlignment.Top;
            leftupResizeHandle.DragStarted += LeftupResizeHandle_DragStarted;
            leftupResizeHandle.DragDelta += LeftupResizeHandle_DragDelta;
            leftupResizeHandle.DragCompleted += LeftupResizeHandle_DragCompleted;
            leftupResizeHandle.PreviewMouseMove += leftupResizeHandle_PreviewMouseMove;
            leftupResizeHandle.PreviewTouchMove += LeftupResizeHandle_PreviewTouchMove;

            //right up
            rightupResizeHandle = new Thumb();
            rightupResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            rightupResizeHandle.Width = 15;
            rightupResizeHandle.Height = 15;
            rightupResizeHandle.Cursor = Cursors.Arrow;
            rightupResizeHandle.HorizontalAlignment = HorizontalAlignment.Right;
            rightupResizeHandle.VerticalAlignment = VerticalAlignment.Top;
            rightupResizeHandle.DragStarted += RightupResizeHandle_DragStarted;
            rightupResizeHandle.DragDelta += RightupResizeHandle_DragDelta;
            rightupResizeHandle.DragCompleted += RightupResizeHandle_DragCompleted;
            rightupResizeHandle.PreviewMouseMove += rightupResizeHandle_PreviewMouseMove;
            rightupResizeHandle.PreviewTouchMove += RightupResizeHandle_PreviewTouchMove;

            //left down
            leftdownResizeHandle = new Thumb();
            leftdownResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            leftdownResizeHandle.Height = 15;
            leftdownResizeHandle.Width = 15;
            leftdownResizeHandle.Cursor = Cursors.Arrow;
            leftdownResizeHandle.HorizontalAlignment = HorizontalAlignment.Left;
            leftdownResizeHandle.VerticalAlignment = VerticalAlignment.Bottom;
            leftdownResizeHandle.DragStarted += leftdownResizeHandle_DragStarted;
            leftdownResizeHandle.DragDelta += leftdownResizeHandle_DragDelta;
            leftdownResizeHandle.DragCompleted += leftdownResizeHandle_DragCompleted;
            leftdownResizeHandle.PreviewMouseMove += leftdownResizeHandle_PreviewMouseMove;
            leftdownResizeHandle.PreviewTouchMove += LeftdownResizeHandle_PreviewTouchMove;

            //right down
            rightdownResizeHandle = new Thumb();
            rightdownResizeHandle.Template = (ControlTemplate)Application.Current.Resources["EllispeThumb"];
            rightdownResizeHandle.Width = 15;
            rightdownResizeHandle.Height = 15;
            rightdownResizeHandle.Cursor = Cursors.Arrow;
            rightdownResizeHandle.HorizontalAlignment = HorizontalAlignment.Right;
            rightdownResizeHandle.VerticalAlignment = VerticalAlignment.Bottom;
            rightdownResizeHandle.DragStarted += rightdownResizeHandle_DragStarted;
            rightdownResizeHandle.DragDelta += rightdownResizeHandle_DragDelta;
            rightdownResizeHandle.DragCompleted += rightdownResizeHandle_DragCompleted;
            rightdownResizeHandle.PreviewMouseMove += rightdownResizeHandle_PreviewMouseMove;
            rightdownResizeHandle.PreviewTouchMove += RightdownResizeHandle_PreviewTouchMove;
        }

        /// <summary>
        /// 添加操作按钮
        /// </summary>
        private void AddButtons()
        {
            cropBtn = new ImageCheckBox();
            // All button images come from application resources, and the hover image doubles as
            // the pressed image for crop and copy.
            cropBtn.Source = (BitmapImage)Application.Current.Resources["CropMatrixNormal"];
            cropBtn.HoverSource = (BitmapImage)Application.Current.Resources["CropMatrixHover"];
            cropBtn.PressSource = (BitmapImage)Application.Current.Resources["CropMatrixHover"];
            cropBtn.CheckedSource = (BitmapImage)Application.Current.Resources["CropMatrixPressed"];
            cropBtn.Cursor = Cursors.Arrow;
            cropBtn.Width = 45;
            cropBtn.Height = 45;
            cropBtn.Click += CropBtn_Click;

            copybtn = new ImageCheckBox();
            copybtn.Source = (BitmapImage)Application.Current.Resources["DuplicateMatrixNormal"];
            copybtn.HoverSource = (BitmapImage)Application.Current.Resources["DuplicateMatrixHover"];
            copybtn.PressSource = (BitmapImage)Application.Current.Resources["DuplicateMatrixHover"];
            copybtn.CheckedSource = (BitmapImage)Application.Current.Resources["DuplicateMatrixPressed"];
            copybtn.Cursor = Cursors.Arrow;
            copybtn.Width = 45;
            copybtn.Height = 45;
            copybtn.Click += Copybtn_Click;


            deleteBtn = new ImageFillBtn();
            deleteBtn.Source = (BitmapImage)Application.Current.Resources["DeleteMatrixNormal"];
            deleteBtn.HoverSource = (BitmapImage)Application.Current.Resources["DeleteMatrixHover"];
            deleteBtn.PressSource = (BitmapImage)Application.Current.Resources["DeleteMatrixPressed"];
            deleteBtn.Cursor = Cursors.Arrow;
            deleteBtn.Width =45;
            deleteBtn.Height = 45;
            deleteBtn.Click += DeleteBtn_Click;


            //确定取消按钮

            ConfirmBtn = new ImageBtn();
            // Confirm and cancel have a white background and a 15 by 15 icon inside the 90 by 25
            // button.
            ConfirmBtn.Source = (BitmapImage)Application.Current.Resources["ConfirmCropNormal"];
            ConfirmBtn.HoverSource = (BitmapImage)Application.Current.Resources["ConfirmCropHover"];
            ConfirmBtn.PressSource = (BitmapImage)Application.Current.Resources["ConfirmCropHover"];
            ConfirmBtn.Background = Brushes.White;
            ConfirmBtn.Width = 90;
            ConfirmBtn.Height =25;
            ConfirmBtn.ImageWidth = 15;
            ConfirmBtn.ImageHeight = 15;
            ConfirmBtn.Click += ConfirmBtn_Click;

            CancelBtn = new ImageBtn();
            CancelBtn.Source = (BitmapImage)Application.Current.Resources["CancelCropNormal"];
            CancelBtn.HoverSource = (BitmapImage)Application.Current.Resources["CancelCropHover"];
            CancelBtn.PressSource= (BitmapImage)Application.Current.Resources["CancelCropHover"];
            CancelBtn.Background = Brushes.White;
            CancelBtn.Width = 90;
            CancelBtn.Height = 25;
            CancelBtn.ImageWidth = 15;
            CancelBtn.ImageHeight = 15;
            CancelBtn.Click += CancelBtn_Click;

        }

        #region 各种鼠标手指按下移动时的处理
        /// <summary>
        /// Holds the last pointer position in canvas coordinates. Each move measures the delta from
        /// it and then replaces it, so a clone moves step by step rather than from the press point.
        /// </summary>
        private Point CopyMoveStartPoint;
        /// <summary>
        /// Refers to the most recent clone. It stays set after the drag ends and is replaced by the
        /// next press in Copy state.
        /// </summary>
        private UIElement CopyElement;

        /// <summary>
        /// Releases the touch capture taken in MoveHandle_PreviewTouchDown.
        /// </summary>
        private void MoveHandle_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            moveHandle.ReleaseTouchCapture(e.TouchDevice);
        }

        /// <summary>
        /// Moves the clone only when a press in Copy state has already created one.
        /// </summary>
        private void MoveHandle_TouchMove(object sender, TouchEventArgs e)
        {
            if (State == LassoAdornerState.Copy)
            {
                if (CopyElement != null)
                {
                    var point = e.GetTouchPoint(inkCanvas).Position;
                    MoveCloneElement(point);
                    CopyMoveStartPoint = point;
                }
            }
        }

        /// <summary>
        /// Each touch press in Copy state creates a new clone at the original's position. Marking
        /// the event handled stops the press from going on to the thumb's own touch handling.
        /// </summary>
        private void MoveHandle_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            if (State == LassoAdornerState.Copy)
            {
                CopyOneElement();
                CopyMoveStartPoint = e.GetTouchPoint(this.inkCanvas).Position;
                moveHandle.CaptureTouch(e.TouchDevice);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Releases the mouse capture taken in MoveHandle_PreviewMouseLeftButtonDown, whatever the
        /// current state.
        /// </summary>
        private void MoveHandle_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            moveHandle.ReleaseMouseCapture();
        }

        /// <summary>
        /// Movement counts only while the left button is held, so hovering over the thumb after a
        /// copy does not move the last clone.
        /// </summary>
        private void MoveHandle_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (State == LassoAdornerState.Copy)
                {
                    if (CopyElement != null)
                    {
                        var point = Mouse.GetPosition(inkCanvas);
                        MoveCloneElement(point);
                        CopyMoveStartPoint = point;
                    }
                }
            }
        }
        
         /// <summary>
         /// 移动复制出来的新元素的方法
         /// </summary>
         /// <param name="point"></param>
        private void MoveCloneElement(Point point)
        {
            // Each axis is checked separately. A step that would bring the stroke bounds to or
            // past any canvas edge is zeroed for that axis only. For example, with bounds left at
            // 5 and a step of -10, the x move becomes 0 while the y move still applies. The
            // clone's grid and its stroke are then shifted by the same amounts.
            var moveX = point.X - CopyMoveStartPoint.X;
            var moveY = point.Y - CopyMoveStartPoint.Y;
            var imgGrid = this.CopyElement as ImageGrid;
            var stroke = imgGrid.Tag as Stroke;
            var r = stroke.GetBounds();
            if (r.Left + moveX <= 0 || r.Left + r.Width + moveX >= inkCanvas.ActualWidth)
            {
                moveX = 0;
            }
            if (r.Top + moveY <= 0 || r.Top + r.Height + moveY >= inkCanvas.ActualHeight)
            {
                moveY = 0;
            }
            // Matrix.Translate appends the offset, so it moves the clone after any rotation or
            // scale already in its render matrix.
            var matrix = (imgGrid.RenderTransform as MatrixTransform).Matrix;
            matrix.Translate(moveX, moveY);
            (imgGrid.RenderTransform as MatrixTransform).Matrix = matrix;
            // Passing false applies the matrix to stylus point positions only, leaving the
            // stroke's drawing attributes unchanged.
            stroke.Transform(new Matrix(1, 0, 0, 1, moveX, moveY), false);
        }

        /// <summary>
        /// 复制一个对象选中状态的副本
        /// </summary>
        private void CopyOneElement()
        {
            //获取复制出来的新的元素
            if (this.clipUI == null) return;
            // Only an ImageGrid selection can be cloned. The clone gets a new CustomImage showing
            // a clone of the original's image source, plus a collapsed ImageCroper placed above it
            // by its ZIndex.
            var grid = new ImageGrid();
            grid.RenderTransform = new MatrixTransform();
            var copyimage = new SoltaRix.Controls.CustomControls.CustomImage();

            var cpui = clipUI as ImageGrid;
            if (cpui == null) return;
            var image = cpui.Children[0] as Image;
            copyimage.Source = image.Source.Clone();
            grid.Children.Add(copyimage);

            var cropper = new ImageCroper();
            cropper.Visibility = Visibility.Collapsed;
            grid.Children.Add(cropper);

            Panel.SetZIndex(cropper, 1);


            // Copies every matrix component, so the clone starts exactly over the original with
            // the same rotation, scale and offset.
            var matrix = (cpui.RenderTransform as MatrixTransform).Matrix;
            (grid.RenderTransform as MatrixTransform).Matrix = new Matrix(
                matrix.M11, matrix.M12, matrix.M21, matrix.M22, matrix.OffsetX, matrix.OffsetY);
            var stroke = cpui.Tag as Stroke;
            // The grid has not been added to the canvas yet, so returning here leaves nothing
            // behind.
            if (stroke == null) return;
            // Only X and Y are copied into new stylus points. Pressure and any other point data
            // take their defaults.
            var sp = new StylusPointCollection();
            foreach (var s in stroke.StylusPoints)
            {
                sp.Add(new StylusPoint() { X = s.X, Y =s.Y});
            }
            var copystroke = new Stroke(sp);
            // With a transparent colour and a 1 by 1 size, the stroke draws nothing visible. It
            // marks the image's bounds among the canvas strokes.
            copystroke.DrawingAttributes = new DrawingAttributes()
            {
                Color = Brushes.Transparent.Color,
                Width = 1,
                Height = 1
            };
            var guid = Guid.NewGuid();
            // Each clone's stroke stores the PictureLine name under a newly generated GUID key.
            copystroke.AddPropertyData(guid, VPDragStrokeEnum.PictureLine.ToString());
            grid.Tag = copystroke;
            grid.CurAngle = cpui.CurAngle;
            // The grid and its stroke must both be on the canvas, because MoveCloneElement moves
            // the grid's render transform and the stroke together.
            this.inkCanvas.Children.Add(grid);
            this.inkCanvas.Strokes.Add(copystroke);
            this.CopyElement = grid;
            CopyElementEvent?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// In Copy state, a press clones the selected image and captures the mouse, so move and
        /// release events keep reaching the thumb even when the pointer leaves it.
        /// </summary>
        private void MoveHandle_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (State == LassoAdornerState.Copy)
            {
                CopyOneElement();
                CopyMoveStartPoint = Mouse.GetPosition(this.inkCanvas);
                moveHandle.CaptureMouse();
            }
        }
        #endregion

        #region 各种按钮点击事件
        /// <summary>
        /// Unchecks both mode buttons, restores the frame, handles and action buttons, hides
        /// confirm and cancel, and returns to None. The cancel event then lets the subscriber undo
        /// the crop on the target element.
        /// </summary>
        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.copybtn.IsChecked = false;
            this.cropBtn.IsChecked = false;
            this.copybtn.Visibility = Visibility.Visible;
            this.cropBtn.Visibility = Visibility.Visible;
            this.deleteBtn.Visibility = Visibility.Visible;
            this.lassoStroke.Visibility = Visibility.Visible;
            this.rotateHandle.Visibility = Visibility.Visible;
            this.moveHandle.Visibility = Visibility.Visible; ;
            this.leftupResizeHandle.Visibility = Visibility.Visible;
            this.leftdownResizeHandle.Visibility = Visibility.Visible;
            this.rightupResizeHandle.Visibility = Visibility.Visible;
            this.rightdownResizeHandle.Visibility = Visibility.Visible;

            this.ConfirmBtn.Visibility = Visibility.Hidden;
            this.CancelBtn.Visibility = Visibility.Hidden;
            this.State = LassoAdornerState.None;

            CancelCropEvent?.Invoke(this, new CancelAdonerCropEventArgs() { TargetElement = this.clipUI });
        }

        private void ConfirmBtn_Click(object sender, RoutedEventArgs e)
        {
            // The size check uses the grid's laid-out ActualWidth and ActualHeight, and both must
            // be strictly above 100. A 100 by 300 image therefore shows the warning instead of
            // raising the crop event.
            if (this.clipUI is ImageGrid)
            {
                //如果宽或者高不大于100,则禁止操作
                var ig = this.clipUI as ImageGrid;
                if(ig.ActualWidth>100&& ig.ActualHeight > 100)
                {
                    AdonerCropEvent?.Invoke(this, new ImageCropEventArgs() { TargetElement = this.clipUI });
                }
                else
                {
                    // Shows a self-closing warning window whose title is taken from the current
                    // language package.
                    ShowDialogHelper.ShowAutoCloseWindow("", LanguageHelper.CurrentPackage["CLEARWARINGKEY"], "已达极限值，无法再进行裁切!");
                }
            }
        }

        private void Copybtn_Click(object sender, RoutedEventArgs e)
        {
            // The handler reads IsChecked after the click has toggled it. Checking copy unchecks
            // crop, shows every control and enters Copy. Unchecking returns to None. The state
            // event is raised in both cases with the resulting state.
            var checkbox = sender as CheckBox;
            if (checkbox.IsChecked.Value)
            {
                this.cropBtn.IsChecked = false;
                this.copybtn.Visibility = Visibility.Visible;
                this.cropBtn.Visibility = Visibility.Visible;
                this.deleteBtn.Visibility = Visibility.Visible;
                this.lassoStroke.Visibility = Visibility.Visible;

                this.rotateHandle.Visibility = Visibility.Visible;
                this.moveHandle.Visibility = Visibility.Visible; ;
                this.leftupResizeHandle.Visibility = Visibility.Visible;
                this.leftdownResizeHandle.Visibility = Visibility.Visible;
                this.rightupResizeHandle.Visibility = Visibility.Visible;
                this.rightdownResizeHandle.Visibility = Visibility.Visible;

                this.ConfirmBtn.Visibility = Visibility.Hidden;
                this.CancelBtn.Visibility = Visibility.Hidden;
                this.State = LassoAdornerState.Copy;
            }
            else
            {
                this.cropBtn.IsChecked = false;
                this.State = LassoAdornerState.None;
            }
            AdonerStateChangedEvent?.Invoke(this, new AdonerStateChangedEventArgs() { AdornerState = this.State,TargetElement=this.clipUI });

        }

        private void CropBtn_Click(object sender, RoutedEventArgs e)
        {
            // Checking crop does not change State here. It only raises the event with CropMask and
            // a callback, and the handles and action buttons are hidden and confirm and cancel
            // shown only if the subscriber runs that callback. Unchecking returns to None straight
            // away.
            var checkbox = sender as CheckBox;
            if (checkbox.IsChecked.Value)
            {
                this.copybtn.IsChecked = false;
                AdonerStateChangedEvent?.Invoke(this, new AdonerStateChangedEventArgs() { AdornerState = LassoAdornerState.CropMask, TargetElement = clipUI, callback = () =>
                  {
                      this.copybtn.Visibility = Visibility.Hidden;
                      this.cropBtn.Visibility = Visibility.Hidden;
                      this.deleteBtn.Visibility = Visibility.Hidden;
                      this.lassoStroke.Visibility = Visibility.Hidden;

                      this.rotateHandle.Visibility = Visibility.Hidden;
                      this.moveHandle.Visibility = Visibility.Hidden;
                      this.leftupResizeHandle.Visibility = Visibility.Hidden;
                      this.leftdownResizeHandle.Visibility = Visibility.Hidden;
                      this.rightupResizeHandle.Visibility = Visibility.Hidden;
                      this.rightdownResizeHandle.Visibility = Visibility.Hidden;

                      this.ConfirmBtn.Visibility = Visibility.Visible;
                      this.CancelBtn.Visibility = Visibility.Visible;
                      this.State = LassoAdornerState.CropMask;
                  }
                });
            }
            else
            {
                this.copybtn.IsChecked = false;
                this.State = LassoAdornerState.None;
                AdonerStateChangedEvent?.Invoke(this, new AdonerStateChangedEventArgs() { AdornerState = this.State, TargetElement = this.clipUI });
            }
        }

        private void LockBtn_Click(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            if (checkbox.IsChecked.Value)
            {
                this.cropBtn.IsChecked = false;
                this.copybtn.IsChecked = false;
                this.State = LassoAdornerState.Lock;
            }
            else
            {
                this.cropBtn.IsChecked = false;
                this.copybtn.IsChecked = false;
                this.State = LassoAdornerState.None;
            }
            AdonerStateChangedEvent?.Invoke(this, new AdonerStateChangedEventArgs() { AdornerState = this.State, TargetElement = this.clipUI });
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // Without a selected element, there is nothing to pass to the delete event.
            if (this.clipUI==null) return;
            DeleteElementEvent?.Invoke(this, new AdonerDeleteElementEventArgs() { element = this.clipUI });
        }
        #endregion

        #region 各种鼠标动作时的ui移动 旋转等等 核心处理
        /// <summary>
        /// 旋转按下事件 开始旋转时开始的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RotateHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
            // Records the pivot and hides the other chrome while rotating. The rotate thumb is
            // faded to 0.01 opacity instead of being hidden like the others, so it stays in the
            // tree and keeps receiving the drag.
            var bounds = this.clipStrokes.GetBounds();

            rotateCenter = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            this.rotateHandle.Visibility = Visibility.Visible;
            this.rotateHandle.Opacity = 0.01;

            this.leftupResizeHandle.Visibility = Visibility.Hidden;
            this.rightupResizeHandle.Visibility = Visibility.Hidden;
            this.leftdownResizeHandle.Visibility = Visibility.Hidden;
            this.rightdownResizeHandle.Visibility = Visibility.Hidden;
            this.deleteBtn.Visibility = Visibility.Hidden;
            this.copybtn.Visibility = Visibility.Hidden;
            this.cropBtn.Visibility = Visibility.Hidden;
            this.lassoStroke.Visibility = Visibility.Hidden;


        }

        /// <summary>
        /// 旋转鼠标放开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RotateHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Resizes the frame to the rotated bounds and brings the chrome back. Because
            // rotation.Angle is this drag's total angle, a drag ending at 30° adds 30 to the
            // image's CurAngle. The per-drag fields are then cleared.
            UpdatelassStroke();
            this.rotateHandle.Visibility = Visibility.Visible;
            this.rotateHandle.Opacity = 1;

            this.leftupResizeHandle.Visibility = Visibility.Visible;
            this.rightupResizeHandle.Visibility = Visibility.Visible;
            this.leftdownResizeHandle.Visibility = Visibility.Visible;
            this.rightdownResizeHandle.Visibility = Visibility.Visible;
            this.deleteBtn.Visibility = Visibility.Visible;
            this.copybtn.Visibility = Visibility.Visible;
            this.cropBtn.Visibility = Visibility.Visible;
            this.lassoStroke.Visibility = Visibility.Visible;
            if (this.clipUI is ImageGrid && rotation != null)
            {
                (this.clipUI as ImageGrid).CurAngle += rotation.Angle;
            }
            rotation = null;
            lastAngle = 0;
            InvalidateVisual();
        }

        /// <summary>
        /// 更新外边框矩形，设置宽高
        /// </summary>
        private void UpdatelassStroke()
        {
            // The frame is the stroke bounds plus 15 in each dimension. OnRender shifts it left
            // and up by 15/2, which is 7 in integer division, so the frame extends 7 beyond the
            // bounds on the left and top and 8 on the right and bottom.
            var rect = clipStrokes.GetBounds();
            this.lassoStroke.Width = rect.Width + HANDLEMARGIN;
            this.lassoStroke.Height = rect.Height + HANDLEMARGIN;
        }

        /// <summary>
        /// 旋转拖动时的处理，不同的图形旋转的方法不一样
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RotateHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // each time a delta change is raised, we re-rerender the stroke
            Point curPoint = Mouse.GetPosition(this);

            // The angle is measured from straight up around the pivot, with positive values to the
            // right and negative to the left. For a pointer 50 right of and 50 above the centre,
            // diffX / diffY is -1 and atan gives -45°, made positive as 45°. For a pointer 50 left
            // of and 50 below the centre, the result becomes 180 - 45 = 135, then -135.
            var diffX = curPoint.X - rotateCenter.X;
            var diffY = curPoint.Y - rotateCenter.Y;
            // A pointer exactly level with the pivot would divide by zero, so that event is
            // skipped and the previous angle is kept.
            if (diffY.Equals(0))
            {
                return;
            }

            var ray = diffX / diffY;
            var degree = Math.Atan(ray);
            degree = degree * 180 / Math.PI;
            if (diffY > 0)
            {
                degree = 180 - Math.Abs(degree);
            }
            if (diffX < 0)
            {
                degree = -Math.Abs(degree);
            }
            else
            {
                degree = Math.Abs(degree);
            }

            if (double.IsNaN(degree))
            {
                return;
            }
            // Text selections are never rotated. They return before any transform is built, so
            // rotation and lastAngle stay unchanged.
            if (inkCanvas.DragStrokeType == VPDragStrokeEnum.TextBox|| inkCanvas.DragStrokeType == VPDragStrokeEnum.TextBoxLine) return;
            // The matrix applies only the step since the last event, because the strokes and
            // elements already carry the earlier steps. For example, going from 40° to 43° rotates
            // by 3° around the fixed pivot.
            rotation = new RotateTransform(degree, rotateCenter.X, rotateCenter.Y);
            Matrix matrix = default(Matrix);
            matrix.RotateAt(rotation.Angle - lastAngle, rotateCenter.X, rotateCenter.Y);
            // For a single picture, the image's tag stroke and its render matrix are rotated by
            // the same step around the same point, so the hidden stroke keeps matching the visible
            // image.
            if (this.inkCanvas.DragStrokeType== VPDragStrokeEnum.Picture)
            {
                var cur = this.clipUI as ImageGrid;
                var stroke = cur.Tag as Stroke;
                stroke.Transform(matrix, false);
                var renderMatrix = ((MatrixTransform)cur.RenderTransform).Matrix;
                renderMatrix.RotateAt(rotation.Angle - lastAngle, rotateCenter.X, rotateCenter.Y);
                ((MatrixTransform)cur.RenderTransform).Matrix = renderMatrix;
            }
            else if (this.inkCanvas.DragStrokeType == VPDragStrokeEnum.TextBoxLine|| this.inkCanvas.DragStrokeType== VPDragStrokeEnum.PictureLine)
            {
                // For line selections, every selected stroke rotates. Then each canvas child whose
                // exact type is TextBox or ImageGrid, and whose Tag is one of those strokes, has
                // its render matrix rotated by the same step. Subclasses of either type are
                // skipped by the exact type comparison.
                if (clipStrokes != null)
                {
                    //旋转高亮时把串在一起的高亮也一起选中
                    clipStrokes.Transform(matrix, false);
                    foreach (var el in inkCanvas.Children)
                    {
                        if (el.GetType() == typeof(TextBox)||el.GetType()== typeof(ImageGrid))
                        {
                            var fe = el as FrameworkElement;
                            if (clipStrokes.Any(o => o.Equals(fe.Tag as Stroke)))
                            {
                                foreach (var target in clipStrokes.Where(o => o.Equals(fe.Tag as Stroke)).ToList())
                                {
                                    var renderMatrix = ((MatrixTransform)fe.RenderTransform).Matrix;
                                    renderMatrix.RotateAt(rotation.Angle - lastAngle, rotateCenter.X, rotateCenter.Y);
                                    ((MatrixTransform)fe.RenderTransform).Matrix = renderMatrix;
                                }
                            }
                        }
                    }
                }
            }
            else if (this.inkCanvas.DragStrokeType == VPDragStrokeEnum.SolidRect ||
                this.inkCanvas.DragStrokeType == VPDragStrokeEnum.SolidEllipse||
                this.inkCanvas.DragStrokeType== VPDragStrokeEnum.SolidTriangle)
            {
                // For solid shapes, the shape element's tag stroke and its render matrix are
                // rotated together, just as for a picture.
                var temp = this.clipUI as FrameworkElement;
                var fd = temp.Tag as Stroke;
                fd.Transform(matrix, false);
                var renderMatrix = ((MatrixTransform)temp.RenderTransform).Matrix;
                renderMatrix.RotateAt(rotation.Angle - lastAngle, rotateCenter.X, rotateCenter.Y);
                ((MatrixTransform)temp.RenderTransform).Matrix = renderMatrix;
            }
            else
            {
                // Any other type, such as plain ink or arrows, has only its strokes rotated.
                clipStrokes.Transform(matrix, false);
            }

            // Stores the absolute angle so the next event applies only the remaining difference,
            // and the redraw moves the handles to the new bounds.
            lastAngle = rotation.Angle;
            InvalidateVisual();
        }
        #endregion

        #region 各种拖动移动触控callback
        private void RightdownResizeHandle_PreviewTouchMove(object sender, TouchEventArgs e)
        {
        }

        private void LeftdownResizeHandle_PreviewTouchMove(object sender, TouchEventArgs e)
        {
        }

        private void RightupResizeHandle_PreviewTouchMove(object sender, TouchEventArgs e)
        {
        }

        private void LeftupResizeHandle_PreviewTouchMove(object sender, TouchEventArgs e)
        {
        }

        private void rightdownResizeHandle_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }

        private void leftdownResizeHandle_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }

        private void rightupResizeHandle_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }

        private void leftupResizeHandle_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 根据离鼠标最近的角点和它的对角点设置拖动手柄的光标
        /// </summary>
        private void SetCursorByRotate(Stroke stroke, Thumb th, Point point)
        {
            int index = 3;
            for (int i = 0; i < 3; i++)
            {
                var sp = stroke.StylusPoints[i];
                if (Math.Sqrt(Math.Pow(point.X - sp.X, 2) + Math.Pow(point.Y - sp.Y, 2)) <= 100)
                {
                    index = i;
                    break;
                }
            }
            int opposite = index == 3 ? 1 : index + 2;
            var from = stroke.StylusPoints[index];
            var to = stroke.StylusPoints[opposite];
            th.Cursor = from.X < to.X && from.Y < to.Y ? Cursors.SizeNWSE : Cursors.SizeNESW;
        }

        /// <summary>
        /// Every corner thumb finishes through DragCompleteFuc, which pulls strokes pushed past the
        /// left or top edge back onto the canvas.
        /// </summary>
        private void rightdownResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
        }

        private void rightdownResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The anchor is the top-left corner and the scale is (width + dx) / width. A width of
            // 200 with dx of +50 gives 1.25. The step is zeroed if the result would be no larger
            // than 15 in both dimensions, or would reach the canvas's Height or Width.
            double widthOffset = e.HorizontalChange;
            if (clipStrokes == null)
                return;
            var rect = clipStrokes.GetBounds();
            var scale = (rect.Width + widthOffset) / rect.Width;
            if (rect.Width * scale <= HANDLEMARGIN&& rect.Height * scale <= HANDLEMARGIN)
                widthOffset = 0;
            if (rect.Top + rect.Height * scale >= inkCanvas.Height)
                widthOffset = 0;
            if (rect.Left + rect.Width * scale >= inkCanvas.Width)
                widthOffset = 0;

            var tp = rect.TopLeft;
            // The scale is recomputed after the guards, so a blocked step becomes a scale of
            // exactly 1. ReSizeUI still runs and refreshes the frame without changing the size.
            scale = (rect.Width + widthOffset) / rect.Width;
            ReSizeUI(tp, scale);
        }

        private void rightdownResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
        }

        private void leftdownResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
        }

        private void leftdownResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Dragging this corner left grows the selection, so the scale is (width - dx) / width
            // with the top-right corner fixed. With Right at 300, a width of 200 and dx of -120,
            // the scale is 1.6 and the new width of 320 is at least 300, which would put the left
            // edge at or past 0, so the step is blocked.
            double widthOffset = e.HorizontalChange;
            if (clipStrokes == null) return;
            var rect = clipStrokes.GetBounds();
            var scale = (rect.Width - widthOffset) / rect.Width;
            if (rect.Width * scale <= HANDLEMARGIN&& rect.Height * scale <= HANDLEMARGIN)
                widthOffset = 0;

            if (rect.Right <= rect.Width * scale)
                widthOffset = 0;
            if (rect.Top + rect.Height * scale >= inkCanvas.Height)
                widthOffset = 0;


            var tp = rect.TopRight;
            scale = (rect.Width - widthOffset) / rect.Width;
            ReSizeUI(tp, scale);
        }

        private void leftdownResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
        }

        /// <summary>
        /// 鼠标移动完成时的处理
        /// </summary>
        private void DragCompleteFuc()
        {
            // After a move or resize, strokes whose bounds start left of or above the canvas
            // origin are shifted back by that distance. For example, a left edge of -12 moves the
            // strokes 12 to the right, so the left edge becomes exactly 0.
            if (clipStrokes != null)
            {
                Rect r = clipStrokes.GetBounds();
                if (r.Left < 0)
                {
                    clipStrokes.Transform(new Matrix(1, 0, 0, 1, Math.Abs(r.Left), 0), false);
                }
                if (r.Top < 0)
                {
                    clipStrokes.Transform(new Matrix(1, 0, 0, 1, 0, Math.Abs(r.Top)), false);
                }
            }
            InvalidateVisual();
        }

        private void RightupResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
        }

        private void RightupResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The bottom-left corner stays fixed while the horizontal change grows or shrinks the
            // selection. The step is zeroed if the scaled width from Left, or the scaled height
            // from Top, would reach the canvas width or height.
            double widthOffset = e.HorizontalChange;
            if (clipStrokes == null) return;
            var rect = clipStrokes.GetBounds();
            var scale = (rect.Width + widthOffset) / rect.Width;
            if (rect.Width * scale <= HANDLEMARGIN&& rect.Height * scale <= HANDLEMARGIN)
                widthOffset = 0;

            if ((rect.Width * scale + rect.Left) >= inkCanvas.Width)
                widthOffset = 0;
            if (rect.Height * scale + rect.Top >= inkCanvas.Height)
                widthOffset = 0;



            var tp = rect.BottomLeft;
            scale = (rect.Width + widthOffset) / rect.Width;
            ReSizeUI(tp, scale);
        }

        private void RightupResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
        }

        private void LeftupResizeHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DragCompleteFuc();
        }

        private void LeftupResizeHandle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The bottom-right corner stays fixed and a leftward drag grows the selection. The
            // step is blocked if the scaled size, measured back from Right or Bottom, would put
            // the left or top edge at or past 0.
            double widthOffset = e.HorizontalChange;
            if (clipStrokes == null) return;
            var rect = clipStrokes.GetBounds();
            var scale = (rect.Width - widthOffset) / rect.Width;
            if (rect.Width * scale <= HANDLEMARGIN&& rect.Height * scale <= HANDLEMARGIN)
                widthOffset = 0;

            if (rect.Right - rect.Width * scale <= 0)
                widthOffset = 0;
            if (rect.Bottom - rect.Height * scale <= 0)
                widthOffset = 0;

            var tp = rect.BottomRight;
            scale = (rect.Width - widthOffset) / rect.Width;
            ReSizeUI(tp, scale);
        }

        /// <summary>
        /// Arrows and unlisted types scale only their strokes. Shapes and pictures also scale the
        /// selected element's render matrix about the same anchor, so stroke and element stay
        /// aligned. Text types are not scaled, but the frame is still refreshed and redrawn.
        /// </summary>
        private void ReSizeUI(Point center, double scale)
        {
            switch (inkCanvas.DragStrokeType)
            {
                case VPDragStrokeEnum.Arrow:
                    ScaleStrokes(center, scale);
                    break;
                case VPDragStrokeEnum.SolidRect:
                case VPDragStrokeEnum.SolidTriangle:
                case VPDragStrokeEnum.SolidEllipse:
                case VPDragStrokeEnum.PictureLine:
                case VPDragStrokeEnum.Picture:
                    ScaleStrokes(center, scale);
                    ScaleElment(center, scale);
                    break;
                case VPDragStrokeEnum.TextBox:
                case VPDragStrokeEnum.TextBoxLine:
                    
                  break;
                default:
                    ScaleStrokes(center, scale);
                    break;
            }
            UpdatelassStroke();
            InvalidateVisual();
        }

        private void ScaleElment(Point center, double scale)
        {
            // ScaleAt appends a scale about the anchor, and the anchor is given in the same
            // coordinates as the stroke bounds it came from.
            var mx = (clipUI.RenderTransform as MatrixTransform).Matrix;
            mx.ScaleAt(scale, scale, center.X, center.Y);
            (clipUI.RenderTransform as MatrixTransform).Matrix = mx;
        }

        private void ScaleStrokes(Point center,double scale)
        {
            // default(Matrix) is the identity in WPF, so after ScaleAt the matrix holds only this
            // scale about the anchor.
            Matrix scaleMatrix;
            scaleMatrix = default(Matrix);
            scaleMatrix.ScaleAt(scale, scale, center.X, center.Y);
            clipStrokes.Transform(scaleMatrix, false);
        }

        private void LeftupResizeHandle_DragStarted(object sender, DragStartedEventArgs e)
        {

        }

        /// <summary>
        /// In Copy state the press belongs to the clone, so the normal move chrome is left alone.
        /// Otherwise the corner handles, buttons and frame are hidden while moving, and the move
        /// thumb stays visible.
        /// </summary>
        private void moveHandle_DragStarted(object sender, DragStartedEventArgs e)
        {
            if (State == LassoAdornerState.Copy) return;
            this.leftupResizeHandle.Visibility = Visibility.Hidden;
            this.rightupResizeHandle.Visibility = Visibility.Hidden;
            this.leftdownResizeHandle.Visibility = Visibility.Hidden;
            this.rightdownResizeHandle.Visibility = Visibility.Hidden;
            this.deleteBtn.Visibility = Visibility.Hidden;
            this.copybtn.Visibility = Visibility.Hidden;
            this.cropBtn.Visibility = Visibility.Hidden;
            this.lassoStroke.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Brings back the chrome hidden at drag start, then pulls strokes that ended past the left
        /// or top edge back onto the canvas.
        /// </summary>
        private void moveHandle_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (State == LassoAdornerState.Copy) return;
            this.leftupResizeHandle.Visibility = Visibility.Visible;
            this.rightupResizeHandle.Visibility = Visibility.Visible;
            this.leftdownResizeHandle.Visibility = Visibility.Visible;
            this.rightdownResizeHandle.Visibility = Visibility.Visible;
            this.deleteBtn.Visibility = Visibility.Visible;
            this.copybtn.Visibility = Visibility.Visible;
            this.cropBtn.Visibility = Visibility.Visible;
            this.lassoStroke.Visibility = Visibility.Visible;
            DragCompleteFuc();
        }

        /// <summary>
        /// Each axis is clamped only in the direction it moves: left and up against 0, right and
        /// down against VideoWidth and VideoHeight. With Right at 630, VideoWidth at 640 and dx of
        /// +15, the x step is dropped entirely rather than shortened to 10.
        /// </summary>
        private void OnMoveHandlerDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (State == LassoAdornerState.Copy) return;
            double offsetX = e.HorizontalChange;
            double offsetY = e.VerticalChange;
            if (clipStrokes == null) return;
            {
                var rect = clipStrokes.GetBounds();
                if (e.HorizontalChange < 0)
                {
                    if (rect.Left + offsetX <= 0)
                    {
                        offsetX = 0;
                    }
                }
                else
                {
                    if (rect.Right + offsetX >= VideoWidth)
                    {
                        offsetX = 0;
                    }
                }
                if (e.VerticalChange < 0)
                {
                    if (rect.Top + offsetY <= 0)
                    {
                        offsetY = 0;
                    }
                }
                else
                {
                    if (rect.Bottom + offsetY >= VideoHeight)
                    {
                        offsetY = 0;
                    }
                }

                // A single text box follows its tag stroke: the stroke is translated, and the box
                // is placed at the stroke's first stylus point through InkCanvas attached Left and
                // Top.
                if (inkCanvas.DragStrokeType == VPDragStrokeEnum.TextBox)
                {
                    var tb = this.clipUI as TextBox;
                    var stroke = tb.Tag as Stroke;
                    stroke.Transform(new Matrix(1, 0, 0, 1, offsetX, offsetY), false);
                    InkCanvas.SetLeft(tb, stroke.StylusPoints.First().X);
                    InkCanvas.SetTop(tb, stroke.StylusPoints.First().Y);
                }
                else if (this.inkCanvas.DragStrokeType == VPDragStrokeEnum.Picture)
                {
                    // A single picture moves its tag stroke and appends the same translation to
                    // its render matrix.
                    var grid = this.clipUI as ImageGrid;
                    var stroke = grid.Tag as Stroke;
                    stroke.Transform(new Matrix(1, 0, 0, 1, offsetX, offsetY), false);
                    SetElemntOffset(grid,offsetX,offsetY);
                }
                else if (inkCanvas.DragStrokeType == VPDragStrokeEnum.TextBoxLine || inkCanvas.DragStrokeType== VPDragStrokeEnum.PictureLine)
                {
                    // Line selections move every selected stroke. Matched image grids move by
                    // their render matrix and matched text boxes by InkCanvas Left and Top. A
                    // matched text box then gets MaxWidth and MaxHeight equal to the canvas space
                    // right of and below its new position. On a canvas 800 wide, a box at left 650
                    // gets a MaxWidth of 150.
                    if (clipStrokes != null)
                    {
                        clipStrokes.Transform(new Matrix(1, 0, 0, 1, offsetX, offsetY), false);
                        foreach (var el in inkCanvas.Children)
                        {
                            if (el.GetType() == typeof(TextBox)||el.GetType()== typeof(ImageGrid))
                            {
                                double tbleft = 0;
                                double tbtop = 0;
                                var tb = el as FrameworkElement;
                                if (clipStrokes.Any(o => o.Equals(tb.Tag as Stroke)))
                                {
                                    foreach (var target in clipStrokes.Where(o => o.Equals(tb.Tag as Stroke)).ToList())
                                    {
                                        if (this.inkCanvas.DragStrokeType == VPDragStrokeEnum.PictureLine)
                                        {
                                            this.SetElemntOffset(tb, offsetX, offsetY);
                                            var mx = (tb.RenderTransform as MatrixTransform).Matrix;
                                            tbleft =mx .OffsetX ;
                                            tbtop = mx.OffsetY;
                                        }
                                        else
                                        {
                                            InkCanvas.SetLeft(tb, InkCanvas.GetLeft(tb) + offsetX);
                                            InkCanvas.SetTop(tb, InkCanvas.GetTop(tb) + offsetY);
                                            tbleft = InkCanvas.GetLeft(tb);
                                            tbtop = InkCanvas.GetTop(tb);
                                        }

                                            
                                    }
                                }
                                if (el.GetType() == typeof(TextBox))
                                {
                                    tb.MaxWidth = inkCanvas.ActualWidth - tbleft;
                                    tb.MaxHeight = inkCanvas.ActualHeight - tbtop;
                                }
                            }
                        }
                    }
                }
                else if (this.inkCanvas.DragStrokeType == VPDragStrokeEnum.SolidEllipse || 
                    inkCanvas.DragStrokeType == VPDragStrokeEnum.SolidRect||
                    this.inkCanvas.DragStrokeType== VPDragStrokeEnum.SolidTriangle)
                {
                    // Solid shapes move their tag stroke and their render matrix by the same
                    // clamped step.
                    var fe = this.clipUI as FrameworkElement;
                    var stroke = fe.Tag as Stroke;
                    stroke.Transform(new Matrix(1, 0, 0, 1, offsetX, offsetY), false);
                    SetElemntOffset(fe, offsetX, offsetY);
                }
                else
                {
                    // Any other type, such as plain ink or arrows, moves only the strokes.
                    clipStrokes.Transform(new Matrix(1, 0, 0, 1, offsetX, offsetY), false);
                }
                InvalidateVisual();

            }

        }

        /// <summary>
        /// Appends the translation, so the element moves in canvas units after its existing
        /// rotation and scale. The element must have a MatrixTransform as its RenderTransform.
        /// </summary>
        private void SetElemntOffset(FrameworkElement fe,double offsetx,double offsety)
        {
            var mx = (fe.RenderTransform as MatrixTransform).Matrix;
            mx.Translate(offsetx, offsety);
            (fe.RenderTransform as MatrixTransform).Matrix = mx;
        }

        #endregion

        #region 各种ui绘制绘制处理
        /// <summary>
        /// The count reflects the collection rebuilt in OnRender, so it is zero whenever there is
        /// no selection.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get => visualChildren.Count;
        }

        /// <summary>
        /// Returning the full constraint makes the adorner as large as the space it is given.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            return constraint;

        }

        /// <summary>
        /// Copies the canvas's set Height and Width, not its ActualHeight and ActualWidth, into the
        /// limits used by moves.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            VideoHeight = inkCanvas.Height;
            VideoWidth = inkCanvas.Width;
            return finalSize;

        }

        /// <summary>
        /// No content is drawn through the drawing context. Each render clears the child visuals
        /// and, when strokes are selected, adds them back and arranges them from the current
        /// bounds. That is why every transform handler ends with InvalidateVisual.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {

            // Once the collection is cleared, a null or empty selection leaves no visible chrome
            // and nothing to hit-test.
            visualChildren.Clear();
            if (clipStrokes != null && clipStrokes.Count > 0)
            {
                //clipStrokes相当于框选范围  获取矩形
                Rect rect = clipStrokes.GetBounds();
                //旋转按钮放在上边框上居中， 大小30x30
                Rect rectRotate = new Rect(rect.Left + rect.Width / 2 - HANDLEMARGIN, rect.Top
                   - HANDLEMARGIN - 30, 30, 30);
                //x,y放在左上角
                Rect rectX = new Rect(rect.Left - HANDLEMARGIN, rect.Top - HANDLEMARGIN,
                        HANDLEMARGIN, HANDLEMARGIN);
                //width放在右上角
                Rect rectW = new Rect(rect.Right, rect.Top - HANDLEMARGIN,
                        HANDLEMARGIN, HANDLEMARGIN);
                //Height放在右下角
                Rect rectH = new Rect(rect.Right, rect.Bottom, HANDLEMARGIN, HANDLEMARGIN);
                Rect rectR = new Rect(rect.Left - HANDLEMARGIN, rect.Bottom, HANDLEMARGIN, HANDLEMARGIN);
                // HANDLEMARGIN is an int, so HANDLEMARGIN / 2 is 7. The frame therefore starts 7
                // left of and above the stroke bounds.
                Rect rectRectangle = new Rect(rect.Left - HANDLEMARGIN / 2, rect.Top - HANDLEMARGIN / 2,
                        rect.Width + HANDLEMARGIN, rect.Height + HANDLEMARGIN);
                visualChildren.Add(this.lassoStroke);
                lassoStroke.Arrange(rectRectangle);
                if (rotateHandle != null)
                {
                    visualChildren.Add(rotateHandle);
                    rotateHandle.Arrange(rectRotate);
                }

                visualChildren.Add(moveHandle);
                // The move thumb covers exactly the stroke bounds, so a press anywhere on the
                // selection starts a move.
                moveHandle.Arrange(clipStrokes.GetBounds());

                visualChildren.Add(this.leftupResizeHandle);
                leftupResizeHandle.Arrange(rectX);
                visualChildren.Add(this.rightupResizeHandle);
                rightupResizeHandle.Arrange(rectW);
                visualChildren.Add(this.leftdownResizeHandle);
                leftdownResizeHandle.Arrange(rectR);
                visualChildren.Add(this.rightdownResizeHandle);
                rightdownResizeHandle.Arrange(rectH);

                // The three action buttons sit in a row 15 below the bounds, aligned to the right
                // edge with 6 between them: delete at Right-45, copy at Right-96 and crop at
                // Right-147.
                Rect clipBtnRect = new Rect(rect.Right - 135 - 12, rect.Bottom + HANDLEMARGIN, 45, 45);

                visualChildren.Add(this.cropBtn);
                cropBtn.Arrange(clipBtnRect);

                Rect copyBtnRect = new Rect(rect.Right - 90 - 6, rect.Bottom + HANDLEMARGIN, 45, 45);

                visualChildren.Add(this.copybtn);
                copybtn.Arrange(copyBtnRect);

                Rect deleteBtnRect = new Rect(rect.Right - 45, rect.Bottom + HANDLEMARGIN, 45, 45);

                visualChildren.Add(this.deleteBtn);
                deleteBtn.Arrange(deleteBtnRect);

                // Confirm spans centre-130 to centre-40 and cancel spans centre+30 to centre+120.
                // For bounds with left at 100 and width 200, the centre is 200, so confirm covers
                // 70 to 160 and cancel covers 230 to 320.
                Rect confirmBtnRect = new Rect(rect.Left + rect.Width / 2 - 100 - 30, rect.Bottom + HANDLEMARGIN,ConfirmBtn.Width,ConfirmBtn.Height);
                visualChildren.Add(this.ConfirmBtn);
                ConfirmBtn.Arrange(confirmBtnRect);

                Rect cancelBtnRect = new Rect(rect.Left + rect.Width / 2 + 30, rect.Bottom + HANDLEMARGIN, CancelBtn.Width, CancelBtn.Height);
                visualChildren.Add(this.CancelBtn);
                CancelBtn.Arrange(cancelBtnRect);

                // This runs on every render and overrides any visibility set by the button
                // handlers, so a selection that is not an image never shows action, confirm or
                // cancel buttons.
                if (!(clipUI is ImageGrid))
                {
                    if (this.copybtn != null) this.copybtn.Visibility = Visibility.Hidden;
                    if (this.cropBtn != null) this.cropBtn.Visibility = Visibility.Hidden;
                    if (this.deleteBtn != null) this.deleteBtn.Visibility = Visibility.Hidden;
                    if (this.CancelBtn != null) this.CancelBtn.Visibility = Visibility.Hidden;
                    if (this.ConfirmBtn != null) this.ConfirmBtn.Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion

        #region 对各个ui显示控制
        //ui恢复正常状态
        private void SetNormalState()
        {
            // Does nothing until Show has created the frame and an element is selected. It then
            // clears the mode, unchecks both toggles and shows the frame and handles. Action
            // buttons appear only for an image, and confirm and cancel are always hidden.
            if (this.lassoStroke == null) return;
            if (this.clipUI == null) return;
            this.lastAngle = 0;
            State = LassoAdornerState.None;
            this.copybtn.IsChecked = false;
            this.cropBtn.IsChecked = false;
            if (this.clipUI is ImageGrid)
            {
                this.copybtn.Visibility = Visibility.Visible;
                this.cropBtn.Visibility = Visibility.Visible;
                this.deleteBtn.Visibility = Visibility.Visible;
            }
            else
            {
                this.copybtn.Visibility = Visibility.Hidden;
                this.cropBtn.Visibility = Visibility.Hidden;
                this.deleteBtn.Visibility = Visibility.Hidden;
            }
            
            this.lassoStroke.Visibility = Visibility.Visible;
            this.moveHandle.Visibility = Visibility.Visible;
            this.leftupResizeHandle.Visibility = Visibility.Visible;
            this.leftdownResizeHandle.Visibility = Visibility.Visible;
            this.rightupResizeHandle.Visibility = Visibility.Visible;
            this.rightdownResizeHandle.Visibility = Visibility.Visible;
            this.ConfirmBtn.Visibility = Visibility.Hidden;
            this.CancelBtn.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 展示整个套索框，以及控制按钮 这是入口
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="selectedstrokes"></param>

        internal void Show(Rect rect, StrokeCollection selectedstrokes, FrameworkElement el)
        {
            // A new frame is created on each call. The old one leaves the tree at the next render,
            // because OnRender clears the child visuals first.
            lassoStroke = new Rectangle();

            lassoStroke.Width = rect.Width + HANDLEMARGIN;
            lassoStroke.Height = rect.Height + HANDLEMARGIN;
            lassoStroke.Stroke = System.Windows.Media.Brushes.Gray;
            lassoStroke.StrokeThickness = 0.5;
            lassoStroke.StrokeDashArray = new DoubleCollection() { 5, 5 };
            lassoStroke.SnapsToDevicePixels = true;
            lassoStroke.RadiusX = 2;
            lassoStroke.RadiusY = 2;
            GenerateClipStrokes(selectedstrokes, el);
            // A text box selection continues even without strokes. Any other type with no strokes
            // goes straight to Hide.
            if (inkCanvas.DragStrokeType != VPDragStrokeEnum.TextBox)
                if (clipStrokes == null || clipStrokes.Count == 0)
                {
                    Hide();
                    return;
                }
            SetNormalState();

            // When strokes exist, the frame is resized from their bounds, which replaces the size
            // taken from the rect argument.
            if (clipStrokes != null && clipStrokes.Count > 0)
                UpdatelassStroke();

            InvalidateVisual();
        }

        /// <summary>
        /// Keeps references to the caller's collection and element rather than copies. Every move,
        /// rotate and scale later changes those same strokes in place.
        /// </summary>
        private void GenerateClipStrokes(StrokeCollection selectStroke, FrameworkElement el)
        {
            //选中的线
            clipStrokes = selectStroke;
            //选中的ui
            clipUI = el;
        }

        internal void Hide()
        {
            // SetNormalState runs first, while clipUI is still set, because it does nothing once
            // clipUI is null. The event carries the element before both fields are cleared, and
            // the redraw then removes all chrome.
            SetNormalState();
            //取消高亮时发出いべんと
            AdonerStateChangedEvent?.Invoke(this, new AdonerStateChangedEventArgs() { TargetElement = clipUI, AdornerState = LassoAdornerState.None });
            clipStrokes = null;
            clipUI = null;
            InvalidateVisual();

        }

        protected override Visual GetVisualChild(int index)
        {
            // The index refers to the collection as last rebuilt by OnRender.
            return visualChildren[index];
        }

        public void Invalidate(Point p)
        {

        }
        #endregion

    }
}
