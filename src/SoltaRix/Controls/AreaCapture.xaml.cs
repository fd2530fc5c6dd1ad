/*
 * Shows a selection rectangle on a canvas: a mask element covers everything outside the rectangle,
 * a button panel sits centred below it, and a lasso adorner is drawn around it. The adorner is
 * created on the first Loaded, attached and shown whenever the control becomes Visible, and hidden
 * otherwise. Each time the adorner raises its location-changed event, the panel and mask are
 * recomputed from the rectangle's current Canvas position and size. The confirm button raises the
 * bubbling AreaCaptureHandle event carrying the rectangle as integers, and the cancel button
 * raises the bubbling CancelHandle event.
 */
using SoltaRix.EventHandlers.VisualizerPanel;
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// AreaCapture.xaml 的交互逻辑
    /// </summary>
    public partial class AreaCapture : UserControl
    {
        /// <summary>
        /// Created once, on the first Loaded; it stays null before then, and the visibility handler
        /// does nothing while it is null.
        /// </summary>
        private LassoAdornerPro adornerPro;
        public static readonly RoutedEvent AreaCaptureEvent =
            EventManager.RegisterRoutedEvent("AreaCaptureHandle", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AreaCapture));
        public event RoutedEventHandler AreaCaptureHandle
        {
            add { AddHandler(AreaCaptureEvent, value); }
            remove { RemoveHandler(AreaCaptureEvent, value); }
        }
        public void OnAreaCapture(int x, int y, int width, int height)
        {
            // The rectangle travels in the Rect property of the event args, so handlers must cast
            // the args to read it.
            var eventArg = new AreaCaptureRoutEventArg { Rect = new System.Windows.Int32Rect(x, y, width, height) };
            eventArg.RoutedEvent = AreaCaptureEvent;
            eventArg.Source = this;
            // Bubbling routing lets any ancestor of this control handle the event without a direct
            // reference to it.
            RaiseEvent(eventArg);
        }
        public static readonly RoutedEvent CancelEvent =
            EventManager.RegisterRoutedEvent("CancelHandle", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AreaCapture));
        public event RoutedEventHandler CancelHandle
        {
            add { AddHandler(CancelEvent, value); }
            remove { RemoveHandler(CancelEvent, value); }
        }
        public void OnCancel()
        {
            RoutedEventArgs eventArg = new RoutedEventArgs();
            eventArg.RoutedEvent = CancelEvent;
            eventArg.Source = this;
            RaiseEvent(eventArg);
        }

        public AreaCapture()
        {
            InitializeComponent();
        }
        private void UC_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again if the control is re-parented; this guard stops a second
            // adorner and duplicate handler subscriptions.
            if (adornerPro == null)
            {
                adornerPro = new LassoAdornerPro(canvas);
                SetPanel();
                SetMask();
                // The mask's outer rectangle is taken from its ActualWidth and ActualHeight, so
                // the clip must be rebuilt whenever the mask is resized.
                mask.SizeChanged += (s, a) => SetMask();
                adornerPro.LocaltionChangedEvent += AdornerPro_LocaltionChangedEvent;
            }
        }
        private void AdornerPro_LocaltionChangedEvent(object sender, System.EventArgs e)
        {
            SetPanel();
            SetMask();
        }

        private void SetPanel()
        {
            // Centres a 190-unit span under the rectangle and places it 20 units below the bottom
            // edge, e.g. left 100, width 400, top 50 and height 300 give panel left 205 and top
            // 370.
            double left = Canvas.GetLeft(rectangle) + (rectangle.Width - 190) / 2;
            double top = rectangle.Height + Canvas.GetTop(rectangle) + 20;
            Canvas.SetLeft(BtnPanel, left);
            Canvas.SetTop(BtnPanel, top);
        }
        private void SetMask()
        {
            // GeometryGroup uses the EvenOdd fill rule by default, so the area where the two
            // rectangles overlap is excluded: the mask shows everywhere except over the selection
            // rectangle.
            GeometryGroup geometryGroup = new GeometryGroup();
            RectangleGeometry rect = new RectangleGeometry
            {
                Rect = new Rect { X = Canvas.GetLeft(rectangle), Y = Canvas.GetTop(rectangle), Width = rectangle.Width, Height = rectangle.Height }
            };
            RectangleGeometry masks = new RectangleGeometry
            {
                Rect = new Rect { X = 0, Y = 0, Width = mask.ActualWidth, Height = mask.ActualHeight }
            };
            geometryGroup.Children.Add(rect);
            geometryGroup.Children.Add(masks);
            mask.Clip = geometryGroup;

        }
        private void ShowAdorner()
        {
            // Four corner points, clockwise from top-left, each pushed 8 units outside the
            // rectangle so the lasso outline does not sit on its edge.
            StylusPointCollection stylusPointCollection = new StylusPointCollection();
            stylusPointCollection.Add(new StylusPoint(Canvas.GetLeft(rectangle) - 8, Canvas.GetTop(rectangle) - 8));
            stylusPointCollection.Add(new StylusPoint(Canvas.GetLeft(rectangle) + rectangle.Width + 8, Canvas.GetTop(rectangle) - 8));
            stylusPointCollection.Add(new StylusPoint(Canvas.GetLeft(rectangle) + rectangle.Width + 8, Canvas.GetTop(rectangle) + rectangle.Height + 8));
            stylusPointCollection.Add(new StylusPoint(Canvas.GetLeft(rectangle) - 8, Canvas.GetTop(rectangle) + rectangle.Height + 8));

            LassoStroke selectStroke = new LassoStroke(stylusPointCollection,
                 new DrawingAttributes
                 {
                     Color = Colors.Gray,
                     FitToCurve = false,
                     Height = 0.5,
                     Width = 0.5,
                     IgnorePressure = true,
                     IsHighlighter = true
                 })
            {
                // A 4-unit dash followed by a 10-unit gap; the lengths are multiples of the pen
                // thickness.
                DashStyle = new DashStyle(new double[] { 4, 10 }, 0)
            };
            // The adorner is attached to the layer before Show is called.
            AddLasso();
            adornerPro.Show(selectStroke, rectangle);
        }

        private void AddLasso()
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(canvas);
            if (layer != null)
            {
                // GetAdorners returns null when the canvas has no adorners yet, so that case adds
                // the adorner directly.
                Adorner[] adorners = layer.GetAdorners(canvas);
                bool selectLassoExist = false;
                if (adorners == null)
                {
                    layer.Add(adornerPro);
                }
                else
                {
                    foreach (var item in adorners)
                    {
                        // Any existing LassoAdornerPro counts, so showing the control repeatedly
                        // never adds a second one to the layer.
                        if (item is LassoAdornerPro)
                        {
                            selectLassoExist = true;
                            break;
                        }
                    }
                    if (!selectLassoExist)
                    {
                        layer.Add(adornerPro);
                    }
                }
            }
        }

        private void UC_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (adornerPro != null)
            {
                // Tests the Visibility property rather than the IsVisible value being reported, so
                // the adorner is shown only when this control itself is set to Visible.
                if (Visibility == System.Windows.Visibility.Visible)
                {
                    ShowAdorner();
                }
                else
                {
                    adornerPro.Hide();
                }
            }
        }

        private void AreaCaptureBtn_Click(object sender, RoutedEventArgs e)
        {
            // The casts truncate toward zero, e.g. a left of 12.7 and a width of 99.9 become 12
            // and 99.
            int x = (int)Canvas.GetLeft(rectangle);
            int y = (int)Canvas.GetTop(rectangle);
            int width = (int)rectangle.Width;
            int height = (int)rectangle.Height;
            OnAreaCapture(x, y, width, height);
            
        }
        private void CancalBtn_Click(object sender, RoutedEventArgs e)
        {
            OnCancel();
        }
    }
}
