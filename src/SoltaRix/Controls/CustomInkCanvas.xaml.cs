/*
 * Extends the WPF InkCanvas into an annotation surface. Mouse and touch handlers, switched on the
 * DrawType property, build several kinds of annotation: pencil and highlighter strokes, fading
 * StrokeElem traces, arrow and line strokes, shapes drawn through CanvasArrowHelper, text boxes
 * and images. Text boxes and images get a transparent five-point rectangle Stroke in their Tag,
 * which selection, erasing, undo, cropping and resolution scaling work through; GetSelectElement
 * maps such a stroke back to its element. A LassoAdorner created on Loaded shows the selection.
 * EventAggregator events restyle the selected annotation, drop the selection or remove fading
 * traces. Changing DrawType reconfigures cursor, editing mode and text boxes, and the CallBack and
 * Clear values also run undo and clear.
 */
using SoltaRix.Controls.CustomControls;
using SoltaRix.Enums;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Helpers.ImageManager;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.VideoManager;
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MToolKit.MVVM.Framework;
using SoltaRix.Enums.VP;
using PreViewControl;
using System.Windows.Threading;
namespace SoltaRix.Controls
{
    /// <summary>
    /// 自定义InkCanvas类，增加文本显示功能
    /// </summary>
    public partial class CustomInkCanvas : InkCanvas
    {
        /// <summary>
        /// The currently selected annotation, set by textBox_LostFocus (a Stroke) and SetSelect (a
        /// FrameworkElement or a Stroke) and reset by VPNavigationSelectedChanged; DarwTypeEvent
        /// reads it as a Stroke.
        /// </summary>
        private object lassoElement;
        /// <summary>
        /// Arrow, two-direction arrow or virtual-line stroke being drawn; InitDrawLine creates it
        /// on press and DrawStroke appends each move point to it.
        /// </summary>
        private PathStrokeK strokeK;
        private Stroke lassoStroke;
        /// <summary>
        /// Thin gray attributes used only to build the temporary Stroke whose bounds
        /// SelectElmentAndStroke hit-tests.
        /// </summary>
        private DrawingAttributes drawAttr;
        /// <summary>
        /// Created once in CurrentCanvas_Loaded; handlers that read lasso.State or call lasso.Hide
        /// depend on that having happened.
        /// </summary>
        public LassoAdorner lasso;
        /// <summary>
        /// Kind of annotation last selected, set by SetSelect, SetSelectElement and
        /// SelectElmentAndStroke; DarwTypeEvent picks its branch from it.
        /// </summary>
        public VPDragStrokeEnum DragStrokeType;
        /// <summary>
        /// Highlighter stroke under construction; strokeElemStartCreate adds it and the move
        /// handlers append points to it.
        /// </summary>
        private Stroke opacityStroke;
        /// <summary>
        /// Gray PathStrokeK that traces a selection drag; created in the preview down handlers,
        /// extended on preview move, and removed from Strokes before hit-testing.
        /// </summary>
        private Stroke selectlassoStroke;
        private Point prePoint;
        /// <summary>
        /// Set on a left-button press and cleared on mouse up; InkCanvas_MouseMove,
        /// CurrentCanvas_MouseUp and CurrentCanvas_PreviewMouseMove only act while it is true.
        /// </summary>
        private bool IsStartDraw = false;

        public CustomInkCanvas()
        {
            InitializeComponent();
            // One-unit gray pen with pressure ignored, used for the hit-test stroke in
            // SelectElmentAndStroke.
            drawAttr = new DrawingAttributes()
            {
                Color = Colors.Gray,
                FitToCurve = false,
                Height = 1,
                Width = 1,
                IgnorePressure = true,
                IsHighlighter = false
            };
            // Creating the LassoAdorner and wiring its events waits until the canvas has loaded.
            CurrentCanvas.Loaded += CurrentCanvas_Loaded;
            // The next three subscriptions let other parts of the program remove a fading trace,
            // restyle the selection, or drop the selection when navigation changes.
            EventAggregator<ClearStrokeElemEventArg>.Instance.Event += ClearStrokeElemEvent;
            EventAggregator<DarwTypeEventArg>.Instance.Event += DarwTypeEvent;
            EventAggregator<VPNavigationSelectedChangedArg>.Instance.Event += VPNavigationSelectedChanged;
            // Every stroke added or removed updates the undo history in callBackList.
            Strokes.StrokesChanged += Strokes_StrokesChanged;
        }

        /// <summary>
        /// Forgets the selection, so DarwTypeEvent does nothing until something new is selected.
        /// </summary>
        private void VPNavigationSelectedChanged(object arg1, VPNavigationSelectedChangedArg arg2)
        {
            lassoElement = null;
        }

        /// <summary>
        /// 修改当前选中批注的大小、颜色、字体等参数
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg"></param>
        private void DarwTypeEvent(object arg1, DarwTypeEventArg arg)
        {
            // Nothing happens unless an annotation is selected; the cast gives null when
            // lassoElement holds an element instead of a stroke.
            if (lassoElement != null)
            {
                var stroke = lassoElement as Stroke;
                // The full switch runs only for a real parameter, in Select or InputText mode,
                // with a known selection kind; otherwise only the text-box case below can apply.
                if (arg.DrawParameter != SetDrawParameterEnum.None && (DrawType == DrawTypeEnum.Select || DrawType == DrawTypeEnum.InputText) && DragStrokeType != VPDragStrokeEnum.None)
                {
                    switch (DragStrokeType)
                    {
                        case VPDragStrokeEnum.LineStdio:
                            switch (arg.DrawParameter)
                            {
                                case SetDrawParameterEnum.Size:
                                    // Freehand strokes use three times the chosen size, the same
                                    // factor InitPen uses, e.g. DrawSize 4 gives width and height
                                    // 12.
                                    stroke.DrawingAttributes.Width = stroke.DrawingAttributes.Height = arg.DrawSize * 3;
                                    break;
                                case SetDrawParameterEnum.Color:
                                    // The stroke keeps its own alpha and only takes RGB from the
                                    // new brush, so a highlighter stroke created with alpha 102
                                    // stays translucent after a colour change.
                                    stroke.DrawingAttributes.Color = Color.FromArgb(stroke.DrawingAttributes.Color.A, arg.DrawColor.Color.R, arg.DrawColor.Color.G, arg.DrawColor.Color.B);
                                    break;
                            }
                            break;
                        case VPDragStrokeEnum.Rect:
                        case VPDragStrokeEnum.Arrow:
                        case VPDragStrokeEnum.Line:
                        case VPDragStrokeEnum.VirtualLine:
                        case VPDragStrokeEnum.TwoDirectionArrow:
                        case VPDragStrokeEnum.Triangle:
                        case VPDragStrokeEnum.Ellipse:
                            switch (arg.DrawParameter)
                            {
                                case SetDrawParameterEnum.Size:
                                    // PathStrokeK shapes get SetSize so their own geometry is
                                    // resized, and the DrawingAttributes are then set to the raw
                                    // size with no scaling.
                                    if (lassoElement is PathStrokeK)
                                    {
                                        (stroke as PathStrokeK).SetSize(arg.DrawSize);
                                    }
                                    stroke.DrawingAttributes.Width = stroke.DrawingAttributes.Height = arg.DrawSize;
                                    break;
                                case SetDrawParameterEnum.Color:
                                    if (lassoElement is PathStrokeK)
                                    {
                                        (stroke as PathStrokeK).SetColor(arg.DrawColor.Color);
                                    }
                                    stroke.DrawingAttributes.Color = arg.DrawColor.Color;
                                    break;
                            }
                            break;
                        case VPDragStrokeEnum.SolidRect:
                        case VPDragStrokeEnum.SolidTriangle:
                        case VPDragStrokeEnum.SolidEllipse:
                            // Filled shapes are drawn by a Polygon or Path child whose Tag is the
                            // selected stroke; both fill and outline take the new brush, and the
                            // loop keeps going after a match so every tagged child is recoloured.
                            foreach (var el in Children)
                            {
                                if (el is System.Windows.Shapes.Polygon)
                                {
                                    var polygon = el as System.Windows.Shapes.Polygon;
                                    if (polygon.Tag == stroke)
                                    {
                                        polygon.Fill = arg.DrawColor;
                                        polygon.Stroke = arg.DrawColor;
                                    }
                                }
                                else if (el is System.Windows.Shapes.Path)
                                {
                                    var path = el as System.Windows.Shapes.Path;
                                    if (path.Tag == stroke)
                                    {
                                        path.Fill = arg.DrawColor;
                                        path.Stroke = arg.DrawColor;
                                    }
                                }
                            }
                            break;
                        // Text annotations are restyled through the TextBox that shares the
                        // stroke.
                        case VPDragStrokeEnum.TextBoxLine:
                            SetTextBoxParameter(arg, stroke);
                            break;
                    }
                }
                else if (DrawType == DrawTypeEnum.InputText && DragStrokeType == VPDragStrokeEnum.None)
                {
                    SetTextBoxParameter(arg, stroke);
                }
            }
        }

        /// <summary>
        /// 修改与stroke对应的文本框的字体参数
        /// </summary>
        /// <param name="arg"></param>
        /// <param name="stroke"></param>
        private void SetTextBoxParameter(DarwTypeEventArg arg, Stroke stroke)
        {
            // Looks for TextBox children whose Tag is the given stroke and applies one font
            // setting; parameter kinds not listed below, such as Size, change nothing here.
            foreach (var el in Children)
            {
                if (el is TextBox)
                {
                    var txt = el as TextBox;
                    if (txt.Tag == stroke)
                    {
                        switch (arg.DrawParameter)
                        {
                            case SetDrawParameterEnum.FontUnderLine:
                                // Turning underline off sets TextDecorations to null, which clears
                                // every decoration on the box.
                                txt.TextDecorations = arg.IsUnderLine ? TextDecorations.Underline : null;
                                break;
                            case SetDrawParameterEnum.FontSize:
                                txt.FontSize = arg.FontSize;
                                break;
                            case SetDrawParameterEnum.FontItalics:
                                txt.FontStyle = arg.IsItalics ? FontStyles.Italic : FontStyles.Normal;
                                break;
                            case SetDrawParameterEnum.FontBold:
                                txt.FontWeight = arg.IsBold ? FontWeights.Bold : FontWeights.Normal;
                                break;
                            case SetDrawParameterEnum.Color:
                                txt.Foreground = arg.DrawColor;
                                break;
                            case SetDrawParameterEnum.FontFamily:
                                txt.FontFamily = arg.CurFontFamily;
                                break;
                        }
                    }
                }
            }
        }

        #region Params

        #region Fonts
        /// <summary>
        /// The font family and the three style flags below have no change callback;
        /// InitContentInput reads them only when it creates a new text box, so existing boxes
        /// change only through DarwTypeEvent.
        /// </summary>
        public static readonly DependencyProperty CurFontFamilyProperty = DependencyProperty.Register("CurFontFamily", typeof(FontFamily), typeof(CustomInkCanvas));
        /// <summary>
        /// 当前字体
        /// </summary>
        public FontFamily CurFontFamily
        {
            get { return (FontFamily)GetValue(CurFontFamilyProperty); }
            set { SetValue(CurFontFamilyProperty, value); }
        }

        public static readonly DependencyProperty IsFontBoldProperty = DependencyProperty.Register("IsFontBold", typeof(bool), typeof(CustomInkCanvas));
        /// <summary>
        /// 当前字体，是否加粗
        /// </summary>
        public bool IsFontBold
        {
            get { return (bool)GetValue(IsFontBoldProperty); }
            set { SetValue(IsFontBoldProperty, value); }
        }

        public static readonly DependencyProperty IsFontItalicsProperty = DependencyProperty.Register("IsFontItalics", typeof(bool), typeof(CustomInkCanvas));
        /// <summary>
        /// 当前字体，是否加倾斜
        /// </summary>
        public bool IsFontItalics
        {
            get { return (bool)GetValue(IsFontItalicsProperty); }
            set { SetValue(IsFontItalicsProperty, value); }
        }

        public static readonly DependencyProperty IsFontUnderLineProperty = DependencyProperty.Register("IsFontUnderLine", typeof(bool), typeof(CustomInkCanvas));
        /// <summary>
        /// 当前字体，是否加下划线
        /// </summary>
        public bool IsFontUnderLine
        {
            get { return (bool)GetValue(IsFontUnderLineProperty); }
            set { SetValue(IsFontUnderLineProperty, value); }
        }
        #endregion

        /// <summary>
        /// DrawType依赖属性，画图类型
        /// 保存Stroke时候，给当前Stroke赋个属性，方便做撤销操作
        /// 保存InputText时候，给当前TextBox赋个属性，方便做撤销操作
        /// </summary>
        public static readonly DependencyProperty DrawTypeProperty = DependencyProperty.Register("DrawType", typeof(DrawTypeEnum), typeof(CustomInkCanvas),
                                                                        new FrameworkPropertyMetadata(DrawTypeChanged) { BindsTwoWayByDefault = true });
        /// <summary>
        /// 当前画布的画图方式
        /// </summary>
        public DrawTypeEnum DrawType
        {
            // DrawTypeChanged runs only when the value actually changes, so selecting CallBack or
            // Clear twice in a row runs undo or clear once unless DrawType moves to another value
            // in between.
            get { return (DrawTypeEnum)GetValue(DrawTypeProperty); }
            set { SetValue(DrawTypeProperty, value); }
        }

        /// <summary>
        /// Applies the new tool's settings and hides any shown selection adorner.
        /// </summary>
        private static void DrawTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var newValue = (DrawTypeEnum)e.NewValue;
            var canvas = d as CustomInkCanvas;
            canvas.SetDrawTypeParameter(newValue);
            canvas.HideLasso();
        }
        /// <summary>
        /// 设置Cursor Penstyle Tag等属性
        /// </summary>
        /// <param name="value"></param>
        public void SetDrawTypeParameter(DrawTypeEnum value)
        {
            // The whole switch is skipped while the canvas is collapsed, and any exception is
            // logged rather than thrown.
            try
            {
                if (Visibility != System.Windows.Visibility.Collapsed)
                {
                    Cursor Tempcursor = null;
                    switch (value)
                    {
                        case DrawTypeEnum.Pencil:
                        case DrawTypeEnum.DisppearPen:
                        case DrawTypeEnum.HighLighterPen:
                            {
                                // All three pen modes set EditingMode to None, so the InkCanvas
                                // collects no ink itself and the mouse and touch handlers build
                                // the strokes.
                                UseCustomCursor = true;
                                Cursor = Cursors.Pen;
                                EditingMode = InkCanvasEditingMode.None;
                                // A null DrawColor falls back to red; a DrawWidth of 0 leaves the
                                // previous default width in place.
                                if (DrawColor == null) DrawColor = Brushes.Red;
                                DefaultDrawingAttributes.Color = this.DrawColor.Color;
                                if (DrawWidth != 0)
                                {
                                    DefaultDrawingAttributes.Width = DrawWidth;
                                    DefaultDrawingAttributes.Height = DrawWidth;
                                };
                                SetTextBoxFocusable(false, Cursors.Pen);
                            }
                            break;
                        case DrawTypeEnum.Eraser:
                            {
                                EditingMode = InkCanvasEditingMode.EraseByPoint;
                                // The cursor file name depends on EraserWidth, e.g. 90 loads
                                // eraser_90.cur; the cursor is only replaced when CursorHelper
                                // returns one.
                                Tempcursor = CreateEraserCursor(EraserWidth);
                                if (Tempcursor != null)
                                {
                                     UseCustomCursor = true;
                                    this.Cursor = Tempcursor;
                                }

                                // A width that is not positive falls back to an eraser of 60.
                                if (EraserWidth > 0) ChangeEraserSize(EraserWidth, this);
                                else ChangeEraserSize(60, this);
                                lasso.Hide();
                            } break;
                        // Text mode makes existing text boxes focusable so they can be edited
                        // again.
                        case DrawTypeEnum.InputText:
                            {
                                if (UseCustomCursor)
                                {
                                    UseCustomCursor = false;
                                    Cursor = Cursors.Arrow;
                                }
                                if (EditingMode != InkCanvasEditingMode.None) EditingMode = InkCanvasEditingMode.None;
                                SetTextBoxFocusable(true, Cursors.Arrow);
                            }
                            break;
                        // Shape modes reset a custom cursor to the arrow and leave text boxes
                        // unfocusable.
                        case DrawTypeEnum.Rectangle:
                        case DrawTypeEnum.StraightLine:
                        case DrawTypeEnum.Arrow:
                        case DrawTypeEnum.VirtualLine:
                        case DrawTypeEnum.TwoDirectionArrow:
                        case DrawTypeEnum.SolidRect:
                        case DrawTypeEnum.Triangle:
                        case DrawTypeEnum.SolidTriangle:
                        case DrawTypeEnum.Ellipse:
                        case DrawTypeEnum.SolidEllipse:
                            {
                                if (UseCustomCursor)
                                {
                                    UseCustomCursor = false;
                                    Cursor = Cursors.Arrow;
                                }
                                if (EditingMode != InkCanvasEditingMode.None) EditingMode = InkCanvasEditingMode.None;
                                SetTextBoxFocusable(false, Cursors.Arrow);
                            }
                            break;
                        // CallBack is a command rather than a tool: choosing it undoes the last
                        // drawing at once.
                        case DrawTypeEnum.CallBack:
                            {
                                CallBackLast();
                            }
                            break;
                        // Clear empties this canvas (keeping a picture-in-picture child) and
                        // resets DrawCount to 0.
                        case DrawTypeEnum.Clear:
                            {
                                if (UseCustomCursor && Visibility != System.Windows.Visibility.Collapsed)
                                {
                                    UseCustomCursor = false;
                                    Cursor = Cursors.Arrow;
                                }
                                EditingMode = InkCanvasEditingMode.None;
                                ClearUIElements(this);
                                DrawCount = 0;
                            }
                            break;
                        case DrawTypeEnum.Move:
                            {
                                UseCustomCursor = true;
                                // The move cursor is loaded from a file under the application
                                // directory.
                                Cursor = CursorHelper.CreateCursor(AppDomain.CurrentDomain.BaseDirectory + "Cursors\\\\Move.cur", 0, 0);
                                if (EditingMode != InkCanvasEditingMode.None) EditingMode = InkCanvasEditingMode.None;
                            }
                            break;
                        // Select mode drops the custom-cursor flag but leaves the Cursor property
                        // as it is.
                        case DrawTypeEnum.Select:
                            if (UseCustomCursor)
                            {
                                UseCustomCursor = false;
                            }
                            EditingMode = InkCanvasEditingMode.None;
                            break;
                    }
                    // Text box borders and hit-testing are on only in InputText mode.
                    if (value == DrawTypeEnum.InputText) EnableTextBox(this, true);
                    else EnableTextBox(this, false);
                }
            }
            catch(Exception err)
            {
                LogHelper.LogError(err);
            }
        }
        /// <summary>
        /// Applies focusability and a cursor to each TextBox child.
        /// </summary>
        private void SetTextBoxFocusable(bool isFocusable,Cursor cursor)
        {
            foreach (var el in Children)
            {
                if (el is TextBox)
                {
                    var txt = el as TextBox;
                    if (txt != null)
                    {
                        txt.Focusable = isFocusable;
                        txt.Cursor = cursor;
                    }
                }
            }
        }

        public static readonly DependencyProperty DrawWidthProperty = DependencyProperty.Register("DrawWidth", typeof(int), typeof(CustomInkCanvas),
                                                                            new FrameworkPropertyMetadata(DrawWidthChanged) { BindsTwoWayByDefault = true });
        /// <summary>
        /// Only Pencil mode copies the new width into DefaultDrawingAttributes right away; the
        /// other tools read DrawWidth when a drawing starts.
        /// </summary>
        private static void DrawWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            int newWidth = (int)e.NewValue;
            var inkCanvas = d as CustomInkCanvas;
            if (inkCanvas.Visibility != System.Windows.Visibility.Collapsed)
            {
                DrawTypeEnum type = inkCanvas.DrawType;

                switch (type)
                {
                    case DrawTypeEnum.Pencil:
                        {
                            // A width of 0 is ignored, so the previous default width stays.
                            if (newWidth != 0)
                            {
                                inkCanvas.DefaultDrawingAttributes.Width = newWidth;
                                inkCanvas.DefaultDrawingAttributes.Height = newWidth;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 高亮笔的消失时间
        /// </summary>
        public int DisappearTime
        {
            get { return (int)GetValue(DisappearTimeProperty); }
            set { SetValue(DisappearTimeProperty, value); }
        }
        /// <summary>
        /// Seconds handed to each fading-pen StrokeElem; the default is 3.
        /// </summary>
        public static readonly DependencyProperty DisappearTimeProperty =
                                                   DependencyProperty.Register("DisappearTime", typeof(int), typeof(CustomInkCanvas), new FrameworkPropertyMetadata(3));

        /// <summary>
        /// 当前画笔粗细
        /// </summary>
        public int DrawWidth
        {
            // Also used as the font size for new text boxes, scaled by pr, and tripled for pencil
            // and highlighter stroke widths.
            get { return (int)GetValue(DrawWidthProperty); }
            set { SetValue(DrawWidthProperty, value); }
        }

        /// <summary>
        /// Defaults to a red brush; changes bind back to the source by default.
        /// </summary>
        public static readonly DependencyProperty DrawColorProperty = DependencyProperty.Register("DrawColor", typeof(SolidColorBrush), typeof(CustomInkCanvas),
                                                                        new FrameworkPropertyMetadata(Brushes.Red, DrawColorChanged) { BindsTwoWayByDefault = true });
        /// <summary>
        /// Like DrawWidthChanged, only Pencil mode updates the default attributes at once; a null
        /// brush is ignored.
        /// </summary>
        private static void DrawColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var newColor = (SolidColorBrush)e.NewValue;
            var inkCanvas = d as CustomInkCanvas;
            if (inkCanvas.Visibility != System.Windows.Visibility.Collapsed)
            {
                DrawTypeEnum type = inkCanvas.DrawType;

                switch (type)
                {
                    case DrawTypeEnum.Pencil:
                        {
                            if (newColor != null)
                                inkCanvas.DefaultDrawingAttributes.Color = newColor.Color;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 当前画笔颜色
        /// </summary>
        public SolidColorBrush DrawColor
        {
            get { return (SolidColorBrush)GetValue(DrawColorProperty); }
            set { SetValue(DrawColorProperty, value); }
        }

        /// <summary>
        /// Counts started drawings: it is incremented by shapes, lines, pens, highlighters, text
        /// boxes, images, collected strokes and copies, and set to 0 by Clear. Bound two-way, so
        /// outside code can watch it.
        /// </summary>
        public static readonly DependencyProperty DrawCountProperty = DependencyProperty.Register("DrawCount",
                                                                       typeof(int), typeof(CustomInkCanvas), new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true });
        /// <summary>
        /// Not passed to the property metadata, so it never runs.
        /// </summary>
        private static void DrawCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public int DrawCount
        {
            get { return (int)GetValue(DrawCountProperty); }
            set { SetValue(DrawCountProperty, value); }
        }

        public double EraserWidth
        {
            get { return (double)GetValue(EraserWidthProperty); }
            set { SetValue(EraserWidthProperty, value); }
        }
        /// <summary>
        /// A bindable eraser diameter; EraserWidthChanged applies it only in Eraser mode.
        /// </summary>
        public static readonly DependencyProperty EraserWidthProperty = DependencyProperty.Register("EraserWidth",
                                                        typeof(double), typeof(CustomInkCanvas), new FrameworkPropertyMetadata(EraserWidthChanged) { BindsTwoWayByDefault = true });

        private static void EraserWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Zero or negative widths are ignored.
            if ((double)e.NewValue > 0)
            {
                var newEraserWidth = (double)e.NewValue;
                var inkCanvas = d as CustomInkCanvas;
                if (inkCanvas.Visibility != System.Windows.Visibility.Collapsed && inkCanvas.DrawType == DrawTypeEnum.Eraser)
                {
                    ChangeEraserSize(newEraserWidth, inkCanvas);
                }
            }
        }
        /// <summary>
        /// Static, so it is shared by every CustomInkCanvas: only the first positive Resolution
        /// seen by any instance takes the first branch of ResolutionChanged.
        /// </summary>
        private static bool IsFirstLoad = true;
        public static readonly DependencyProperty ResolutionProperty =
         DependencyProperty.Register("Resolution", typeof(double), typeof(CustomInkCanvas), new FrameworkPropertyMetadata(ResolutionChanged));
        /// <summary>
        /// Reference resolution for pr; e.g. Resolution 2016 gives pr 0.5, which halves shape line
        /// widths, text box font sizes and minimum sizes.
        /// </summary>
        private double defaultResolution=4032;
        /// <summary>
        /// Scale factor Resolution / defaultResolution applied to widths and text sizes as they are
        /// created.
        /// </summary>
        public double pr = 1;
        public double Resolution
        {
            get { return (double)GetValue(ResolutionProperty); }
            set { SetValue(ResolutionProperty, value); }

        }
        /// <summary>
        /// More than one branch can run on the same change: the first only sets pr, the later ones
        /// also rescale existing annotations.
        /// </summary>
        private static void ResolutionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (IsFirstLoad && (double)e.NewValue > 0)
            {
                var inkCanvas = d as CustomInkCanvas;
                IsFirstLoad = false;
                inkCanvas.pr = (double)e.NewValue / inkCanvas.defaultResolution;
            }

            //分辨率改变和设置菜单/图像旋转刷新屏幕处理不一样
            //分辨率改变处理
            if ((double)e.NewValue > 0 && (double)e.OldValue > 0)
            {
                var inkCanvas = d as CustomInkCanvas;
                var times = (double)e.NewValue / (double)e.OldValue;
                inkCanvas.pr = (double)e.NewValue / inkCanvas.defaultResolution;
                ScaleAllStrokes(times, inkCanvas);
            }
            //设置菜单/图像旋转刷新屏幕处理
            if ((double)e.NewValue > 0 && (double)e.OldValue == 0)
            {
                var inkCanvas = d as CustomInkCanvas;
                if ((double)e.NewValue < inkCanvas.defaultResolution) return;
                var times = (double)e.NewValue / inkCanvas.defaultResolution;
                inkCanvas.pr = (double)e.NewValue / inkCanvas.defaultResolution;
                ScaleAllStrokes(times, inkCanvas);
            }
        }

        /// <summary>
        /// Angle for new text boxes: InitContentInput rotates the box by -Rotate and
        /// textBox_LostFocus rotates its tag stroke the same way.
        /// </summary>
        public double Rotate
        {
            get { return (double)GetValue(RotateProperty); }
            set { SetValue(RotateProperty, value); }

        }
        public static readonly DependencyProperty RotateProperty = DependencyProperty.Register("Rotate", typeof(double),
                                                       typeof(CustomInkCanvas), new FrameworkPropertyMetadata());
        /// <summary>
        /// 根据分辨率等比缩放批注
        /// </summary>
        /// <param name="p"></param>
        /// <param name="inkCanvas"></param>
        private static void ScaleAllStrokes(double p, CustomInkCanvas inkCanvas)
        {

            // StylusPoint is a struct, so each point is rebuilt with scaled X and Y and written
            // back; pressure is kept.
            for (int i = 0; i < inkCanvas.Strokes.Count; i++)
            {
                inkCanvas.Strokes[i].DrawingAttributes.Width = inkCanvas.Strokes[i].DrawingAttributes.Width * p;
                inkCanvas.Strokes[i].DrawingAttributes.Height = inkCanvas.Strokes[i].DrawingAttributes.Height * p;
                var stylu = inkCanvas.Strokes[i].StylusPoints;
                for (int j = 0; j < stylu.Count; j++)
                {
                    var t = new StylusPoint()
                    {
                        X = stylu[j].X * p,
                        Y = stylu[j].Y * p,
                        PressureFactor = stylu[j].PressureFactor
                    };
                    stylu[j] = t;
                }
            }

            // Text boxes are not strokes, so each one's font size is scaled and its position and
            // size are copied back from its already-scaled tag stroke.
            for (int i = 0; i < inkCanvas.Children.Count; i++)
            {
                TextBox tb = inkCanvas.Children[i] as TextBox;
                if (tb == null) continue;
                tb.FontSize = tb.FontSize * p;
                var s = tb.Tag as Stroke;
                if (s != null && s.StylusPoints.Count > 0)
                {
                    InkCanvas.SetLeft(tb, s.StylusPoints.First().X);
                    InkCanvas.SetTop(tb, s.StylusPoints.First().Y);
                    // Uses points 0 and 2 of the GetPoints rectangle, the top-left and
                    // bottom-right corners, e.g. (10,20) and (110,70) give 100 by 50.
                    tb.Width = s.StylusPoints[2].X - s.StylusPoints[0].X;
                    tb.Height = s.StylusPoints[2].Y - s.StylusPoints[0].Y;
                    tb.TextAlignment = TextAlignment.Left;
                }
            }
        }
        /// <summary>
        /// 根据tmpX tmpY偏移量给批注平行偏移
        /// </summary>
        /// <param name="tmpX"></param>
        /// <param name="tmpY"></param>
        /// <param name="stroke"></param>
        private void MoveStrokesByConst(double tmpX, double tmpY, Stroke stroke)
        {


            // Shifts every point of one stroke by (tmpX, tmpY); points are rebuilt because
            // StylusPoint is a struct.
            var stylu = stroke.StylusPoints;
            for (int j = 0; j < stylu.Count; j++)
            {
                var t = new StylusPoint()
                {
                    X = stylu[j].X + tmpX,
                    Y = stylu[j].Y + tmpY,
                    PressureFactor = stylu[j].PressureFactor
                };
                stylu[j] = t;
            }

        }

        /// <summary>
        /// Places an image as an ImageGrid: negative positions are clamped to 0, then a matrix
        /// scales the source to the requested size, moves it to point and rotates it about that
        /// point.
        /// </summary>
        public void AddImage(ImageGrid grid, ImageSource source, double width, double height, double sourceWidth, double sourceHeight, Point point, double angle)
        {
            if (point.X < 0) point.X = 0;
            if (point.Y < 0) point.Y = 0;
            Matrix matrix = new Matrix();
            // Scaling is from the grid's own origin before the move, e.g. an 800-pixel-wide source
            // shown 400 wide gets factor 0.5.
            matrix.ScaleAt(width / sourceWidth, height / sourceHeight, 0, 0);
            matrix.Translate(point.X, point.Y);
            if (angle != 0)
            {
                Point p = new Point();
                p.X = point.X;
                p.Y = point.Y;
                matrix.RotateAt(angle, p.X, p.Y);
            }
            MatrixTransform mt = new MatrixTransform(matrix);
            grid.RenderTransform = mt;

            // Child order matters: the image is child 0 and the hidden cropper child 1, which
            // AdonerCrop, AdonerStateChanged and DeleteElement rely on.
            CustomImage img = new CustomImage();
            img.Source = source;
            grid.Children.Add(img);

            ImageCroper croper = new ImageCroper();
            croper.Visibility = System.Windows.Visibility.Collapsed;
            grid.Children.Add(croper);
            Panel.SetZIndex(croper, 1);

            Children.Add(grid);
            // The transparent rectangle stroke, tagged PictureLine under a fresh GUID, stands in
            // for the image in selection, erasing and undo.
            var tmp = GetPoints(width, height, point.X, point.Y);
            var sc = new StylusPointCollection(tmp);
            Stroke stroke = new Stroke(sc);
            stroke.DrawingAttributes = new DrawingAttributes() { Color = Brushes.Transparent.Color, Width = 1, Height = 1 };
            Guid customAttributesId = Guid.NewGuid();
            stroke.AddPropertyData(customAttributesId, VPDragStrokeEnum.PictureLine.ToString());
            CurrentCanvas.Strokes.Add(stroke);
            // The stroke is rotated in place by the same angle about the same point, so its
            // outline follows the rotated image.
            if (angle != 0)
            {
                Point p = new Point();
                p.X = point.X;
                p.Y = point.Y;
                Matrix matrixStroke = new Matrix();
                matrixStroke.RotateAt(angle, p.X, p.Y);
                stroke.Transform(matrixStroke, false);
            }
            // The link GetSelectElement and the adorner handlers use to get from the stroke back
            // to this grid.
            grid.Tag = stroke;
            DrawCount++;

        }
        /// <summary>
        /// 选中图片或者文本根据对应 stroke 圈选
        /// </summary>
        /// <param name="el"></param>
        public void SetSelectElement(FrameworkElement el)
        {
            // Elements without a tag stroke cannot be selected this way.
            var stroke = el.Tag as Stroke;
            if (stroke == null) return;
            var col = new StrokeCollection() { stroke };

            Select(col);
            if (el is TextBox) DragStrokeType = VPDragStrokeEnum.TextBoxLine;
            else DragStrokeType = VPDragStrokeEnum.PictureLine;
            SetCustomAdorner(stroke.GetBounds(), col, el);
        }


        /// <summary>
        /// Closed rectangle of five points, clockwise from the top-left with the first repeated,
        /// e.g. left 10, top 20, 100 by 50 gives (10,20),(110,20),(110,70),(10,70),(10,20).
        /// </summary>
        private List<Point> GetPoints(double imageWidth, double imageHeight, double left, double top)
        {
            List<Point> seg = new List<Point>() {
                new Point() {
                    X = left,
                    Y = top
                },
                new Point() {
                    X = left + imageWidth,
                    Y =  top
                },
                new Point() {
                    X = left + imageWidth,
                    Y = top + imageHeight
                },
                new Point() {
                   X = left,
                   Y = top + imageHeight
                },
                 new Point()
                 {
                     X = left,
                     Y = top
                 }
            };
            return seg;
        }
        /// <summary>
        /// Fading-pen element being drawn; strokeElemAddPoints extends it and mouse or touch up
        /// starts its fade.
        /// </summary>
        StrokeElem m_strokeElem = null;
        /// <summary>
        /// 创建带自定义属性的strokeElem
        /// </summary>
        /// <param name="point"></param>
        /// <param name="isDisppear"></param>
        /// <param name="disppearSeconds"></param>
        private void strokeElemStartCreate(Point point, bool isDisppear, int disppearSeconds)
        {

            // isDisppear false builds a highlighter stroke; true builds a StrokeElem child that
            // fades after disppearSeconds.
            if (!isDisppear)
            {//高亮笔
                DrawingAttributes da1 = new DrawingAttributes();
                // Alpha 255 - 153 = 102 makes the highlighter partly transparent while keeping
                // DrawColor's RGB.
                da1.Color = System.Windows.Media.Color.FromArgb(255 - 153, DrawColor.Color.R, DrawColor.Color.G, DrawColor.Color.B);
                // With a width of 0 nothing is created and opacityStroke keeps its earlier value.
                if (DrawWidth == 0) return;
                da1.Width = DrawWidth * 3;
                da1.Height = DrawWidth * 3;
                StylusPointCollection commentTip =
                      new StylusPointCollection();
                commentTip.Add(new StylusPoint() { X = point.X, Y = point.Y });
                opacityStroke = new Stroke(commentTip, da1);
                Strokes.Add(opacityStroke);
            }
            else
            {
                // The fading trace is a UIElement child at full alpha rather than a Stroke, so it
                // does not enter the stroke undo history.
                m_strokeElem = new StrokeElem(DrawWidth, isDisppear, disppearSeconds, 255, DrawColor.Color.R, DrawColor.Color.G, DrawColor.Color.B);
                m_strokeElem.AddPoints(new Point[1] { new Point(point.X, point.Y) });
                Children.Add(m_strokeElem);
            }

        }
        /// <summary>
        /// Removes the StrokeElem whose Tag text equals the event's Guid; it is removed after the
        /// loop because Children cannot change during foreach, and if several match only the last
        /// one is removed.
        /// </summary>
        private void ClearStrokeElemEvent(Object sender, ClearStrokeElemEventArg e)
        {
            UIElement tmpel = null;
            foreach (UIElement el in Children)
            {
                if (el is StrokeElem)
                {
                    StrokeElem myel = el as StrokeElem;
                    if (myel.Tag.ToString() == e.Guid)
                    {
                        tmpel = el;
                    }
                }
            }
            if (tmpel != null)
            {
                Children.Remove(tmpel);
            }
        }

        #region Pen darw

        /// <summary>
        /// Press position, used as the anchor for shapes, text box placement and selection.
        /// </summary>
        private Point StartPoint;
        /// <summary>
        /// A left press starts the current tool; shape and select modes capture the mouse so the
        /// release still arrives when the pointer leaves the canvas.
        /// </summary>
        private void InkCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                StartPoint = e.GetPosition(CurrentCanvas);
                //左键
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    // Dispatcher priority drops to Background for the gesture; mouse up and touch
                    // up set it back to Normal.
                    DeviceListOps.Instance.SetDispatcherProperty(DispatcherPriority.Background);
                    IsStartDraw = true;
                    switch (DrawType)
                    {
                        case DrawTypeEnum.Rectangle:
                        case DrawTypeEnum.StraightLine:
                        case DrawTypeEnum.SolidRect:
                        case DrawTypeEnum.Triangle:
                        case DrawTypeEnum.SolidTriangle:
                        case DrawTypeEnum.Ellipse:
                        case DrawTypeEnum.SolidEllipse:
                            {
                                CurrentCanvas.CaptureMouse();
                                // Shapes only set colour and width here; each move redraws a
                                // preview and mouse up turns it into the final annotation.
                                InitShape();
                            }
                            break;
                        case DrawTypeEnum.Arrow:
                        case DrawTypeEnum.VirtualLine:
                        case DrawTypeEnum.TwoDirectionArrow:
                            {
                                InitDrawLine(StartPoint);
                            }
                            break;
                        case DrawTypeEnum.Pencil:
                            {
                                InitPen(StartPoint);
                                this.CaptureMouse();
                            }
                            break;
                        case DrawTypeEnum.Eraser:
                            {

                            }
                            break;
                        case DrawTypeEnum.InputText:
                            {
                                // A click in text mode always creates a new text box at the press
                                // point.
                                InitContentInput();
                            }
                            break;
                        case DrawTypeEnum.Select:
                            {
                                this.CaptureMouse();
                            }
                            break;
                        case DrawTypeEnum.Clear:
                            {

                            }
                            break;
                        case DrawTypeEnum.CallBack:
                            {

                            }
                            break;
                        case DrawTypeEnum.DisppearPen:
                            {
                                strokeElemStartCreate(StartPoint, true, DisappearTime);
                                this.CaptureMouse();
                            }
                            break;
                        case DrawTypeEnum.HighLighterPen:
                            {
                                strokeElemStartCreate(StartPoint, false, 0);
                                this.CaptureMouse();
                                // Highlighters are counted here because strokeElemStartCreate does
                                // not touch DrawCount.
                                DrawCount++;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        /// <summary>
        /// Appends points to the fading trace and forces a redraw; nothing happens when no trace
        /// has been started.
        /// </summary>
        private void strokeElemAddPoints(Point[] points)
        {
            if (m_strokeElem != null)
            {
                m_strokeElem.AddPoints(points);
                m_strokeElem.InvalidateVisual();
            }
        }

        /// <summary>
        /// Moves only draw while the left button is down and a press started on this canvas.
        /// </summary>
        private void InkCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                Point endPoint = e.GetPosition(CurrentCanvas);
                //左键绘画
                if (e.LeftButton == MouseButtonState.Pressed && IsStartDraw)
                {
                    switch (DrawType)
                    {
                        case DrawTypeEnum.Rectangle:
                            {
                                // Each move redraws the preview from StartPoint to the pointer,
                                // with width DrawWidth * pr, e.g. 5 * 0.5 = 2.5.
                                CanvasArrowHelper.DrawRectRectangle(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                            }
                            break;
                        case DrawTypeEnum.Triangle:
                            {
                                CanvasArrowHelper.DrawTriangle(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                            }
                            break;
                        case DrawTypeEnum.StraightLine:
                            {
                                CanvasArrowHelper.DrawLine(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                            }
                            break;
                        case DrawTypeEnum.Ellipse:
                            {
                                CanvasArrowHelper.DrawEllipse(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                            }
                            break;
                        case DrawTypeEnum.Arrow:
                        case DrawTypeEnum.VirtualLine:
                        case DrawTypeEnum.TwoDirectionArrow:
                            {
                                DrawStroke(endPoint);
                            }
                            break;
                        case DrawTypeEnum.SolidRect:
                            {
                                CanvasArrowHelper.DrawSolidRectangle(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                            }
                            break;
                        case DrawTypeEnum.SolidTriangle:
                            {
                                CanvasArrowHelper.DrawSolidTriangle(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                            }
                            break;
                        case DrawTypeEnum.SolidEllipse:
                            {
                                CanvasArrowHelper.DrawSolidEllipse(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                            }
                            break;
                        case DrawTypeEnum.Pencil:
                            {
                                // Relies on tipStroke from the InitPen call at press; each move
                                // appends one point to it.
                                StylusPointCollection des = tipStroke.StylusPoints;
                                StylusPointCollection pc = new StylusPointCollection();
                                pc.Add(new StylusPoint()
                                {
                                    X = endPoint.X,
                                    Y = endPoint.Y
                                });
                                // Add pen tip as stylus point to tip stroke
                                des.Add(pc);
                            }
                            break;
                        case DrawTypeEnum.Eraser:
                            {

                            }
                            break;
                        case DrawTypeEnum.InputText:
                            {

                            }
                            break;
                        case DrawTypeEnum.Select:
                            {

                            }
                            break;
                        case DrawTypeEnum.Clear:
                            {

                            }
                            break;
                        case DrawTypeEnum.CallBack:
                            {

                            }
                            break;
                        case DrawTypeEnum.DisppearPen:
                            {
                                strokeElemAddPoints(new Point[1] { new Point(endPoint.X, endPoint.Y) });
                            }
                            break;
                        case DrawTypeEnum.HighLighterPen:
                            {
                                // Same as the pencil, but the point goes to the highlighter
                                // stroke.
                                StylusPointCollection des = opacityStroke.StylusPoints;
                                StylusPointCollection pc = new StylusPointCollection();
                                pc.Add(new StylusPoint()
                                {
                                    X = endPoint.X,
                                    Y = endPoint.Y
                                });
                                // Add pen tip as stylus point to tip stroke
                                des.Add(pc);

                            }
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        /// <summary>
        /// The file name includes the width's ToString, e.g. 120 loads eraser_120.cur; the hotspot
        /// is (0,0).
        /// </summary>
        private static Cursor CreateEraserCursor(double era)
        {
            return CursorHelper.CreateCursor(System.AppDomain.CurrentDomain.BaseDirectory + "Cursors\\eraser_" + era.ToString() + ".cur", 0, 0);
        }
        /// <summary>
        /// Loads pen.cur from the CursorImages folder with hotspot (0,0).
        /// </summary>
        private static Cursor CreateCursor()
        {
            //silver cursor
            String url = System.AppDomain.CurrentDomain.BaseDirectory + "CursorImages\\pen.cur";
            return CursorHelper.CreateCursor(url, 0, 0);
        }
        /// <summary>
        /// 初始化矩形
        /// </summary>
        private void InitShape()
        {
            // Sets colour and pr-scaled width on CurrentCanvas's defaults; a width of 0 keeps the
            // old width.
            CurrentCanvas.DefaultDrawingAttributes.Color = DrawColor.Color;
            if (DrawWidth != 0)
            {
                CurrentCanvas.DefaultDrawingAttributes.Width = DrawWidth * pr;
                CurrentCanvas.DefaultDrawingAttributes.Height = DrawWidth * pr;
            }
            DrawCount++;
        }

        /// <summary>
        /// 初始化Line
        /// </summary>
        private void InitDrawLine(Point pi)
        {
            // Same colour and width setup as InitShape, then a one-point PathStrokeK is started at
            // the press point.
            CurrentCanvas.DefaultDrawingAttributes.Color = DrawColor.Color;
            if (DrawWidth != 0)
            {
                CurrentCanvas.DefaultDrawingAttributes.Width = DrawWidth * pr;
                CurrentCanvas.DefaultDrawingAttributes.Height = DrawWidth * pr;
            }

            StylusPointCollection s = new StylusPointCollection();
            StylusPoint p = new StylusPoint()
            {
                X = pi.X,
                Y = pi.Y
            };
            s.Add(p);
            // Each stroke gets a new GUID as its property key, so readers such as SetSelect and
            // CurrentCanvas_StrokeErasing take the first property id instead of a fixed key.
            Guid customAttributesId = Guid.NewGuid();
            switch (DrawType)
            {
                case DrawTypeEnum.VirtualLine:
                    {
                        // The third argument differs per kind (3 virtual line, 1 arrow, 2
                        // two-direction arrow) and the string tag records the kind.
                        strokeK = new PathStrokeK(s, DrawColor.Color, 3, DrawWidth);
                        strokeK.AddPropertyData(customAttributesId, "VirtualLine");
                    }
                    break;
                case DrawTypeEnum.Arrow:
                    {
                        strokeK = new PathStrokeK(s, DrawColor.Color, 1, DrawWidth);
                        strokeK.AddPropertyData(customAttributesId, "Arrow");
                    }
                    break;
                case DrawTypeEnum.TwoDirectionArrow:
                    {
                        strokeK = new PathStrokeK(s, DrawColor.Color, 2, DrawWidth);
                        strokeK.AddPropertyData(customAttributesId, "TwoDirectionArrow");
                    }
                    break;
            }
            // Added to Strokes as soon as it starts, so the undo history records it once.
            Strokes.Add(strokeK);
            DrawCount++;
        }

        /// <summary>
        /// Pencil stroke being drawn, created by InitPen and extended by the move handlers.
        /// </summary>
        Stroke tipStroke = null;
        private void InitPen(Point point)
        {
            DrawingAttributes da1 = new DrawingAttributes();
            da1.Color = DrawColor.Color;
            if (DrawWidth == 0) return;
            // The pencil is three times DrawWidth, e.g. 4 gives 12; a width of 0 returns with no
            // stroke and no count.
            da1.Width = DrawWidth * 3;
            da1.Height = DrawWidth * 3;
            StylusPointCollection commentTip =
                  new StylusPointCollection();
            commentTip.Add(new StylusPoint() { X = point.X, Y = point.Y });
            tipStroke = new Stroke(commentTip, da1);
            Strokes.Add(tipStroke);
            DrawCount++;
        }
        /// <summary>
        /// Uses an exact type match, so only plain TextBox children get the border and hit-test
        /// change.
        /// </summary>
        private static void EnableTextBox(CustomInkCanvas inkCanvas, bool isEnable)
        {
            if (inkCanvas.Children != null && inkCanvas.Children.Count > 0)
            {
                foreach (var el in inkCanvas.Children)
                {
                    if (el.GetType() == typeof(TextBox))
                    {
                        TextBox tb = el as TextBox;
                        if (isEnable)
                        {
                            // Editable boxes get a 1-pixel transparent border and take input;
                            // otherwise they lose the border and pass clicks through to the
                            // canvas.
                            tb.BorderThickness = new Thickness(1);
                            tb.BorderBrush = Brushes.Transparent;
                            tb.IsHitTestVisible = true;
                        }
                        else
                        {
                            tb.BorderThickness = new Thickness(0);
                            tb.IsHitTestVisible = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Creates an editable text box at StartPoint with the current colour and font settings;
        /// its tag stroke is made later, on the first loss of focus.
        /// </summary>
        private void InitContentInput()
        {
            TextBox t = new TextBox();
            t.LostFocus += textBox_LostFocus;
            t.TextChanged += textBox_TextChanged;
            t.Foreground = DrawColor;
            // DrawWidth doubles as font size, e.g. DrawWidth 20 at pr 0.5 gives 10.
            t.FontSize = DrawWidth * pr;
            t.FontFamily = CurFontFamily;
            t.AcceptsReturn = true;
            t.TextWrapping = TextWrapping.Wrap;
            t.CaretBrush = Brushes.LightBlue;

            if (IsFontBold) { t.FontWeight = FontWeights.Bold; }
            else t.FontWeight = FontWeights.Normal;
            if (IsFontItalics) { t.FontStyle = FontStyles.Italic; }
            else t.FontStyle = FontStyles.Normal;
            if (IsFontUnderLine) { t.TextDecorations = TextDecorations.Underline; }
            else { t.TextDecorations = null; }
            t.Background = Brushes.Transparent;
            // Minimum width is 100 * pr and minimum height is font size plus 20.
            t.MinWidth = 100 * pr;
            t.MinHeight = DrawWidth * pr + 20;
            // The box cannot grow past the canvas edge, e.g. canvas width 1000 and press at x 700
            // gives a maximum width of 300.
            t.MaxWidth = ActualWidth - StartPoint.X;
            t.MaxHeight = ActualHeight - StartPoint.Y;
            InkCanvas.SetLeft(t, StartPoint.X);
            InkCanvas.SetTop(t, StartPoint.Y);
            if (Rotate != 0)
            {
                t.RenderTransform = new RotateTransform(-Rotate);//逆时针旋转，必须取反
            }
            CurrentCanvas.Children.Add(t);
            // Focus lets typing start at once; losing focus later runs textBox_LostFocus.
            t.Focus();
            DrawCount++;
        }


        /// <summary>
        /// In italic mode the text is measured and MinWidth grows with it; any box with a tag
        /// stroke then has the stroke synced to its geometry.
        /// </summary>
        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (IsFontItalics)
            {
                Typeface face = new Typeface(tb.FontFamily, tb.FontStyle, tb.FontWeight, tb.FontStretch);
                FormattedText ft = new FormattedText(tb.Text, System.Globalization.CultureInfo.CurrentCulture,
             FlowDirection.LeftToRight, face, tb.FontSize, Brushes.Black);

                if (ft.Width > 0)
                {
                    if (ft.Width < tb.MaxWidth + 10)
                    {
                        // Adds one average character width, e.g. 200 wide for 10 characters gives
                        // MinWidth 220; it only changes while the measured width is under MaxWidth
                        // + 10.
                        tb.MinWidth = ft.Width + ft.Width / tb.Text.Length;
                    }
                }
                else
                {
                    // Empty text measures 0 wide and MinWidth goes back to 100 * pr.
                    tb.MinWidth = 100 * pr;
                }
            }
            var s = tb.Tag as Stroke;
            if (s != null)
            {
                UpdateTbTag(tb);
            }
        }
        /// <summary>
        /// 更新TexBox对象Tag中的坐标值
        /// </summary>
        /// <param name="tb"></param>
        private void UpdateTbTag(TextBox tb)
        {
            // ActualWidth and ActualHeight come from the last layout pass, so they can lag the
            // text change that led here.
            var x = InkCanvas.GetLeft(tb);
            var y = InkCanvas.GetTop(tb);
            var width = tb.ActualWidth;
            var height = tb.ActualHeight;
            Stroke stroke = tb.Tag as Stroke;
            // Each of the five points is compared with the box's geometry and, when it differs,
            // rebuilt in GetPoints order with its pressure kept; the stroke must have at least
            // five points.
            if (stroke.StylusPoints[0].X != x || stroke.StylusPoints[0].Y != y)
            {
                var p = new StylusPoint()
                {
                    X = x,
                    Y = y,
                    PressureFactor = stroke.StylusPoints.First().PressureFactor
                };
                stroke.StylusPoints[0] = p;
            }

            if (stroke.StylusPoints[1].X != x || stroke.StylusPoints[1].Y != y + height)
            {
                var p = new StylusPoint()
                {
                    X = x + width,
                    Y = y,
                    PressureFactor = stroke.StylusPoints[1].PressureFactor
                };
                stroke.StylusPoints[1] = p;
            }
            if (stroke.StylusPoints[2].X != x + width || stroke.StylusPoints[2].Y != y)
            {
                var p = new StylusPoint()
                {
                    X = x + width,
                    Y = y + height,
                    PressureFactor = stroke.StylusPoints[2].PressureFactor
                };
                stroke.StylusPoints[2] = p;
            }

            if (stroke.StylusPoints[3].X != x + width || stroke.StylusPoints[3].Y != y + height)
            {
                var p = new StylusPoint()
                {
                    X = x,
                    Y = y + height,
                    PressureFactor = stroke.StylusPoints[3].PressureFactor
                };
                stroke.StylusPoints[3] = p;

            }
            if (stroke.StylusPoints[4].X != x || stroke.StylusPoints[4].Y != y)
            {
                var p = new StylusPoint()
                {
                    X = x,
                    Y = y,
                    PressureFactor = stroke.StylusPoints[4].PressureFactor
                };
                stroke.StylusPoints[4] = p;
            }
        }

        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Empty boxes are removed with their stroke, but only when the canvas's last child is
            // a TextBox.
            if (string.IsNullOrEmpty(tb.Text))
            {
                if (CurrentCanvas.Children == null || CurrentCanvas.Children.Count == 0) return;
                if (CurrentCanvas.Children[CurrentCanvas.Children.Count - 1].GetType() == typeof(TextBox))
                {
                    var s = tb.Tag as Stroke;
                    if (s != null) CurrentCanvas.Strokes.Remove(s);
                    CurrentCanvas.Children.Remove(tb);
                    return;
                }
            }
            // A box that already has its stroke just becomes the selection again.
            if (tb.Tag != null)
            {
                lassoElement = tb.Tag;
                return;
            }
            // Rectangle in GetPoints order built from the box's position and rendered size.
            List<Point> tmp = new List<Point>(){
                new Point() {
                    X = InkCanvas.GetLeft(tb),
                    Y = InkCanvas.GetTop(tb)
                },
                new Point() {
                    X = InkCanvas.GetLeft(tb)  +  tb.ActualWidth,
                    Y =  InkCanvas.GetTop(tb)
                },
                new Point() {
                    X = InkCanvas.GetLeft(tb)  + tb.ActualWidth,
                    Y = InkCanvas.GetTop(tb)  + tb.ActualHeight
                },
                new Point() {
                   X = InkCanvas.GetLeft(tb),
                   Y = InkCanvas.GetTop(tb)  + tb.ActualHeight
                },
                 new Point()
                 {
                     X = InkCanvas.GetLeft(tb),
                     Y = InkCanvas.GetTop(tb)
                 }
           };
            StylusPointCollection sp = new StylusPointCollection(tmp);
            Stroke stroke = new Stroke(sp);
            stroke.DrawingAttributes = new DrawingAttributes() { Color = Brushes.Transparent.Color, Width = 1, Height = 1 };
            tb.Tag = stroke;
            // The stroke is stored in Tag every time but only added to the canvas when no stroke
            // already starts at the same top-left point.
            if (!CurrentCanvas.Strokes.Any(o => o.StylusPoints.First().X == tmp[0].X && o.StylusPoints.First().Y == tmp[0].Y))
            {
                Guid customAttributesId = Guid.NewGuid();
                stroke.AddPropertyData(customAttributesId, VPDragStrokeEnum.TextBoxLine.ToString());
                CurrentCanvas.Strokes.Add(stroke);
                // A TextBox's render transform turns about its top-left by default, so rotating
                // the stroke by -Rotate about that point matches the box.
                if (Rotate != 0)
                {
                    Matrix m = new Matrix();
                    m.RotateAt(-Rotate, tmp[0].X, tmp[0].Y);
                    stroke.Transform(m, false);
                }
            }
            tb.BorderBrush = Brushes.Transparent;
            lassoElement = stroke;
        }

        /// <summary>
        /// 画带箭头线，通过画stroke
        /// </summary>
        /// <param name="endPoint"></param>
        private void DrawStroke(Point endPoint)
        {
            // Arrow rendering lives in PathStrokeK; this only extends its point list.
            strokeK.AddPoints(new StylusPoint() { X = endPoint.X, Y = endPoint.Y });
        }

        #region 撤销历史

        /// <summary>
        /// 撤销历史：画布上每加入一条笔画记一条
        /// </summary>
        private readonly List<VPCallBackEnum> callBackList = new List<VPCallBackEnum>();

        /// <summary>
        /// Set during undo so the stroke removed by undo does not pop a second history entry.
        /// </summary>
        private bool isCallingBack = false;

        private void Strokes_StrokesChanged(object sender, StrokeCollectionChangedEventArgs e)
        {
            // One entry per added stroke and one pop per removed stroke, whatever stroke it was,
            // e.g. three added and one erased leaves two entries.
            if (isCallingBack) return;
            foreach (var stroke in e.Added)
            {
                callBackList.Add(VPCallBackEnum.Stroke);
            }
            foreach (var stroke in e.Removed)
            {
                if (callBackList.Count > 0) callBackList.RemoveAt(callBackList.Count - 1);
            }
        }

        /// <summary>
        /// 撤销最后一次绘制：删除最后的笔画，以及以它为选择笔画的元素(实心图形、图片、文本)；
        /// 与清空一样，只作用于所在容器可见的画布(当前白板页或视频画布)
        /// </summary>
        private void CallBackLast()
        {
            // Like Clear, undo applies only when the parent container is visible, and only when
            // there is history.
            var parent = Parent as FrameworkElement;
            if (parent == null || parent.Visibility != System.Windows.Visibility.Visible) return;
            if (callBackList.Count == 0) return;
            // The last stroke is read before DeleteUIElement removes it, so the element tagged
            // with it (text box, image or filled shape) can be removed afterwards.
            Stroke lastStroke = Strokes.Count > 0 ? Strokes[Strokes.Count - 1] : null;
            isCallingBack = true;
            DeleteUIElement(this, callBackList);
            isCallingBack = false;
            if (lastStroke != null)
            {
                var element = GetSelectElement(lastStroke);
                if (element != null) Children.Remove(element);
            }
            // The adorner may still frame the removed annotation, so it is hidden.
            lasso?.Hide();
        }

        #endregion

        /// <summary>
        /// 撤销操作，先删除画布上，然后删除历史记录
        /// </summary>
        /// <param name="inkCanvas"></param>
        /// <param name="list"></param>
        private static void DeleteUIElement(InkCanvas inkCanvas, List<VPCallBackEnum> list)
        {
            // Removes the last stroke or the last child depending on the newest entry, then pops
            // that entry; callBackList only ever receives Stroke entries, so the last stroke is
            // removed.
            VPCallBackEnum enumType = list.LastOrDefault();
            if (enumType == VPCallBackEnum.Stroke)
            {
                if (inkCanvas.Strokes.Count() > 0)
                {
                    inkCanvas.Strokes.RemoveAt(inkCanvas.Strokes.Count - 1);
                }

            }
            else
            {
                if (inkCanvas.Children.Count > 0)
                {
                    inkCanvas.Children.RemoveAt(inkCanvas.Children.Count - 1);
                }
            }
            if (list.Count > 0)
            {
                list.RemoveAt(list.Count - 1);
            }
        }

        private static void ClearUIElements(CustomInkCanvas inkCanvas)
        {
            // Clears only when the parent is visible: every child and stroke goes and the adorner
            // is hidden, but the last picture-in-picture child found is added back.
            var imgparent = inkCanvas.Parent as FrameworkElement;
            PIPContorl pip = null;
            if (imgparent != null)
            {
                if (inkCanvas != null && imgparent.Visibility == System.Windows.Visibility.Visible)
                {
                    if (inkCanvas.Children != null && inkCanvas.Children.Count > 0)
                    {
                        foreach (var el in inkCanvas.Children)
                        {
                            if (el is PIPContorl)
                            {
                                pip = el as PIPContorl;
                            }
                        }
                        inkCanvas.Children.Clear();
                    }
                    if (inkCanvas.Strokes != null && inkCanvas.Strokes.Count > 0)
                    {
                        inkCanvas.Strokes.Clear();
                    }
                    inkCanvas.HideLasso();
                    if (pip != null)
                    {
                        inkCanvas.Children.Add(pip);
                    }
                }
            }

        }

        private void CurrentCanvas_StrokeErased(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Ink collected by the InkCanvas itself also counts as a drawing.
        /// </summary>
        private void CurrentCanvas_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            DrawCount++;
        }

        //如果是文本框或者图像的边框 可以删除
        private void CurrentCanvas_StrokeErasing(object sender, InkCanvasStrokeErasingEventArgs e)
        {
            HideLasso();
            Stroke erasingStroke = e.Stroke;
            StylusPointCollection erasingPoints = erasingStroke.StylusPoints;
            for (int i = 0; i < CurrentCanvas.Children.Count; i++)
            {
                FrameworkElement element = CurrentCanvas.Children[i] as FrameworkElement;
                if (element.Tag != null)
                {
                    var Tstorke = element.Tag as Stroke;
                    if (erasingStroke.Equals(Tstorke))
                    {
                        CurrentCanvas.Children.RemoveAt(i);
                        CurrentCanvas.Strokes.Remove(erasingStroke);
                    }
                }

            }
            if (erasingStroke.GetPropertyDataIds() != null && erasingStroke.GetPropertyDataIds().Count() > 0)
            {
                // The kind string is read from the first property id, because each stroke's key is
                // a random GUID.
                if (erasingStroke.GetPropertyData(erasingStroke.GetPropertyDataIds().FirstOrDefault()).ToString() == "TwoDirectionArrow"
                                || erasingStroke.GetPropertyData(erasingStroke.GetPropertyDataIds().FirstOrDefault()).ToString() == "Arrow")
                {
                    CurrentCanvas.Strokes.Remove(erasingStroke);
                }
                else if (erasingStroke.GetPropertyData(erasingStroke.GetPropertyDataIds().FirstOrDefault()).ToString() == "VirtualLine")
                {
                    CurrentCanvas.Strokes.Remove(erasingStroke);
                }
            }
            //已删除的笔画不再交给橡皮擦处理
            if (!CurrentCanvas.Strokes.Contains(erasingStroke))
                e.Cancel = true;


        }
        /// <summary>
        /// 使用待机设备下的橡皮擦大小
        /// </summary>
        /// <param name="value"></param>
        /// <param name="IC"></param>
        private static void ChangeEraserSize(double value, InkCanvas IC)
        {
            // The main window's DPI sets the eraser size: at 144 DPI the scale is 1.5, so a width
            // of 90 gives a 60-unit ellipse.
            System.Drawing.Graphics m_Graphics = System.Drawing.Graphics.FromHwnd(new System.Windows.Interop.WindowInteropHelper(ViewModelLocator.MainViewInstance).Handle);
            var dpiScaleX = m_Graphics.DpiX / 96.0f;
            if (value <= 0)
            {

            }
            else
            {
                // Makes sure point erasing and the custom cursor are on before the shape is set.
                if (IC.EditingMode != InkCanvasEditingMode.EraseByPoint) IC.EditingMode = InkCanvasEditingMode.EraseByPoint;
                if (!IC.UseCustomCursor) IC.UseCustomCursor = true;

                // Only the listed widths change anything: 60 to 80 use eraser_60.cur, 90 to 110
                // use eraser_90.cur and 120 uses eraser_120.cur; any other positive width leaves
                // the shape and cursor unchanged.
                if (value == 60)
                {
                    IC.EraserShape = new EllipseStylusShape(value / dpiScaleX, value / dpiScaleX);
                    IC.Cursor = new Cursor(AppDomain.CurrentDomain.BaseDirectory + "Cursors\\\\eraser_60.cur");
                }
                else if (value == 70)
                {

                    IC.EraserShape = new EllipseStylusShape(1 * value / dpiScaleX, 1 * value / dpiScaleX);
                    IC.Cursor = new Cursor(AppDomain.CurrentDomain.BaseDirectory + "Cursors\\\\eraser_60.cur");
                }
                else if (value == 80)
                {
                    IC.EraserShape = new EllipseStylusShape(1 * value / dpiScaleX, 1 * value / dpiScaleX);
                    IC.Cursor = new Cursor(AppDomain.CurrentDomain.BaseDirectory + "Cursors\\\\eraser_60.cur");
                }
                else if (value == 90)
                {
                    IC.EraserShape = new EllipseStylusShape(value / dpiScaleX, value / dpiScaleX);
                    IC.Cursor = new Cursor(AppDomain.CurrentDomain.BaseDirectory + "Cursors\\\\eraser_90.cur");
                }
                else if (value == 100)
                {
                    IC.EraserShape = new EllipseStylusShape(1 * value / dpiScaleX, 1 * value / dpiScaleX);
                    IC.Cursor = new Cursor(AppDomain.CurrentDomain.BaseDirectory + "Cursors\\\\eraser_90.cur");
                }
                else if (value == 110)
                {
                    IC.EraserShape = new EllipseStylusShape(1 * value / dpiScaleX, 1 * value / dpiScaleX);
                    IC.Cursor = new Cursor(AppDomain.CurrentDomain.BaseDirectory + "Cursors\\\\eraser_90.cur");
                }
                else if (value == 120)
                {
                    IC.EraserShape = new EllipseStylusShape(value / dpiScaleX, value / dpiScaleX);
                    IC.Cursor = new Cursor(AppDomain.CurrentDomain.BaseDirectory + "Cursors\\\\eraser_120.cur");
                }
            }
        }
        /// <summary>
        /// Resolves a selection gesture in three steps: strokes crossed by the traced path, then
        /// strokes wholly inside the trace's bounding box, then the element under the release
        /// point.
        /// </summary>
        private void SelectElmentAndStroke(Point point)
        {
            var points = new List<Point>();
            if (selectlassoStroke == null) return;
            foreach (var p in selectlassoStroke.StylusPoints)
            {
                points.Add(new Point(p.X, p.Y));
            }
            // The trace is removed before hit-testing so it cannot select itself; its removal also
            // pops the history entry its addition made.
            if (Strokes.Contains(selectlassoStroke)) Strokes.Remove(selectlassoStroke);
            // Strokes touched by a 10-by-10 ellipse dragged along the traced points; only the
            // first is selected.
            var strokes = Strokes.HitTest(points, new EllipseStylusShape(10, 10));

            if (strokes != null && strokes.Count > 0)
            {
                Select(new StrokeCollection() { strokes.FirstOrDefault() });
                SetSelect();
            }
            else
            {
                var s = new StylusPointCollection();
                foreach (var sp in points)
                {
                    s.Add(new StylusPoint(sp.X, sp.Y));
                }
                var lassoStroke = new Stroke(s, drawAttr);
                // The 100 means a stroke must lie entirely inside the trace's bounds, so a loose
                // box around an annotation can select it.
                strokes = Strokes.HitTest(lassoStroke.GetBounds(), 100);
                if (strokes != null && strokes.Count > 0)
                {
                    Select(new StrokeCollection() { strokes.FirstOrDefault() });
                    SetSelect();
                }
                else
                {
                    // Nothing selects when the hit is the canvas itself; other hits are looked at
                    // through their Tag stroke.
                    var element = InputHitTest(point);
                    if (element != null && element is CustomInkCanvas) { }
                    else
                    {
                        var el = element as FrameworkElement;
                        if (el != null)
                        {
                            if (el is TextBox)
                            {
                                DragStrokeType = VPDragStrokeEnum.TextBoxLine;
                            }
                            else if (el is ImageGrid || el is Image)
                            {
                                // A click on the picture itself is moved up to its ImageGrid,
                                // whose Tag holds the stroke.
                                if (el is CustomImage || el is Image)
                                {
                                    el = el.Parent as ImageGrid;
                                }
                                DragStrokeType = VPDragStrokeEnum.PictureLine;
                            }
                            else
                            {
                                // For other elements the drag kind is left as it was; one with a
                                // tag stroke, such as a filled shape, still gets the adorner.
                                EditingMode = InkCanvasEditingMode.None;

                            }
                            var stoke = el.Tag as Stroke;
                            if (stoke != null)
                            {
                                SetCustomAdorner(stoke.GetBounds(), new StrokeCollection() { stoke }, el);
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Ends a gesture: priority goes back to Normal, shapes are finished, a selection is
        /// resolved or a fading trace starts to fade, and mouse capture is always released.
        /// </summary>
        private void CurrentCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            DeviceListOps.Instance.SetDispatcherProperty(DispatcherPriority.Normal);
            Point endPoint = e.GetPosition(CurrentCanvas);

            if (e.LeftButton == MouseButtonState.Released && IsStartDraw)
            {
                IsStartDraw = false;
                //左键结束
                switch (DrawType)
                {
                    case DrawTypeEnum.Rectangle:
                    case DrawTypeEnum.StraightLine:
                    case DrawTypeEnum.SolidRect:
                    case DrawTypeEnum.Triangle:
                    case DrawTypeEnum.SolidTriangle:
                    case DrawTypeEnum.Ellipse:
                    case DrawTypeEnum.SolidEllipse:
                        {
                            //删除之前画的，根据两点重新绘制
                            ReDraw(endPoint);
                        }
                        break;
                    case DrawTypeEnum.None:
                    case DrawTypeEnum.Select:
                        {
                            SelectElmentAndStroke(endPoint);
                        }
                        break;
                    case DrawTypeEnum.DisppearPen:
                        if (m_strokeElem != null)
                        {
                            m_strokeElem.StartDisppear();
                        }
                        break;
                }
            }
            this.ReleaseMouseCapture();
        }

        /// <summary>
        /// Hands the release and press points, in that order, to the CanvasArrowHelper call for the
        /// current shape; other draw types do nothing. Touch passes isMouse false because its
        /// capture is released in CurrentCanvas_TouchUp.
        /// </summary>
        private void ReDraw(Point EndPoint, bool isMouse = true)
        {
            try
            {
                switch (DrawType)
                {
                    case DrawTypeEnum.SolidRect:
                        CanvasArrowHelper.RenderSolidRectStroke(EndPoint, StartPoint, CurrentCanvas);
                        break;
                    case DrawTypeEnum.Rectangle:
                        CanvasArrowHelper.RectToStroke(EndPoint, StartPoint, CurrentCanvas);
                        break;
                    case DrawTypeEnum.SolidTriangle:
                        CanvasArrowHelper.RenderSolidTriangleStroke(EndPoint, StartPoint, CurrentCanvas);
                        break;
                    case DrawTypeEnum.Triangle:
                        CanvasArrowHelper.TriangleToStroke(EndPoint, StartPoint, CurrentCanvas);
                        break;
                    case DrawTypeEnum.StraightLine:
                        CanvasArrowHelper.LineToStroke(EndPoint, StartPoint, CurrentCanvas);
                        break;
                    case DrawTypeEnum.SolidEllipse:
                        {
                            CanvasArrowHelper.RenderSolidEllipseStroke(EndPoint, StartPoint, CurrentCanvas);
                        }
                        break;
                    case DrawTypeEnum.Ellipse:
                        {
                            CanvasArrowHelper.EllipseToStroke(EndPoint, StartPoint, CurrentCanvas);
                        }
                        break;
                }
                if (isMouse) CurrentCanvas.ReleaseMouseCapture();
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        #endregion

        #endregion

        private void CurrentCanvas_SelectionMoved(object sender, EventArgs e)
        {

        }


        private void CurrentCanvas_SelectionResized(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Touch version of InkCanvas_MouseDown: it does not set IsStartDraw and captures nothing
        /// in Select mode.
        /// </summary>
        private void CurrentCanvas_TouchDown(object sender, TouchEventArgs e)
        {
            try
            {
                DeviceListOps.Instance.SetDispatcherProperty(DispatcherPriority.Background);
                StartPoint = e.GetTouchPoint(CurrentCanvas).Position;

                switch (DrawType)
                {
                    case DrawTypeEnum.Rectangle:
                    case DrawTypeEnum.StraightLine:
                    case DrawTypeEnum.SolidRect:
                    case DrawTypeEnum.Triangle:
                    case DrawTypeEnum.SolidTriangle:
                    case DrawTypeEnum.Ellipse:
                    case DrawTypeEnum.SolidEllipse:
                        {
                            CurrentCanvas.CaptureTouch(e.TouchDevice);
                            InitShape();
                        }
                        break;
                    case DrawTypeEnum.Arrow:
                    case DrawTypeEnum.VirtualLine:
                    case DrawTypeEnum.TwoDirectionArrow:
                        {
                            InitDrawLine(StartPoint);
                        }
                        break;
                    case DrawTypeEnum.Pencil:
                        {
                            InitPen(StartPoint);
                            this.CaptureTouch(e.TouchDevice);
                        }
                        break;

                    case DrawTypeEnum.HighLighterPen:
                        {
                            strokeElemStartCreate(StartPoint, false, 0);
                            this.CaptureTouch(e.TouchDevice);
                            DrawCount++;
                        }
                        break;
                    case DrawTypeEnum.DisppearPen:
                        {
                            strokeElemStartCreate(StartPoint, true, DisappearTime);
                            this.CaptureTouch(e.TouchDevice);
                        }
                        break;
                    case DrawTypeEnum.Eraser:
                        {

                        }
                        break;
                    case DrawTypeEnum.InputText:
                        {
                            InitContentInput();
                        }
                        break;
                    case DrawTypeEnum.Select:
                        {

                        }
                        break;
                    case DrawTypeEnum.Clear:
                        {

                        }
                        break;
                    case DrawTypeEnum.CallBack:
                        {

                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }
        private void CurrentCanvas_TouchMove(object sender, TouchEventArgs e)
        {
            try
            {
                // Touch moves have no pressed-button or IsStartDraw check, so every move in a
                // drawing mode extends the current drawing.
                Point endPoint = e.GetTouchPoint(CurrentCanvas).Position;
                switch (DrawType)
                {
                    case DrawTypeEnum.Rectangle:
                        {
                            CanvasArrowHelper.DrawRectRectangle(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                        }
                        break;
                    case DrawTypeEnum.Triangle:
                        {
                            CanvasArrowHelper.DrawTriangle(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                        }
                        break;
                    case DrawTypeEnum.StraightLine:
                        {
                            CanvasArrowHelper.DrawLine(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                        }
                        break;
                    case DrawTypeEnum.Ellipse:
                        {
                            CanvasArrowHelper.DrawEllipse(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                        }
                        break;
                    case DrawTypeEnum.Arrow:
                    case DrawTypeEnum.VirtualLine:
                    case DrawTypeEnum.TwoDirectionArrow:
                        {
                            DrawStroke(endPoint);
                        }
                        break;
                    case DrawTypeEnum.SolidRect:
                        {
                            CanvasArrowHelper.DrawSolidRectangle(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                        }
                        break;
                    case DrawTypeEnum.SolidTriangle:
                        {
                            CanvasArrowHelper.DrawSolidTriangle(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                        }
                        break;
                    case DrawTypeEnum.SolidEllipse:
                        {
                            CanvasArrowHelper.DrawSolidEllipse(StartPoint, endPoint, DrawColor, DrawWidth * pr, CurrentCanvas);
                        }
                        break;
                    case DrawTypeEnum.Pencil:
                        {
                            StylusPointCollection des = tipStroke.StylusPoints;
                            StylusPointCollection pc = new StylusPointCollection();
                            pc.Add(new StylusPoint()
                            {
                                X = endPoint.X,
                                Y = endPoint.Y
                            });
                            // Add pen tip as stylus point to tip stroke
                            des.Add(pc);
                        }
                        break;
                    case DrawTypeEnum.DisppearPen:
                        {
                            strokeElemAddPoints(new Point[1] { new Point(endPoint.X, endPoint.Y) });
                        }
                        break;
                    case DrawTypeEnum.HighLighterPen:
                        {
                            StylusPointCollection des = opacityStroke.StylusPoints;
                            StylusPointCollection pc = new StylusPointCollection();
                            pc.Add(new StylusPoint()
                            {
                                X = endPoint.X,
                                Y = endPoint.Y
                            });
                            // Add pen tip as stylus point to tip stroke
                            des.Add(pc);

                        }
                        break;
                    case DrawTypeEnum.Eraser:
                        {

                        }
                        break;
                    case DrawTypeEnum.InputText:
                        {

                        }
                        break;
                    case DrawTypeEnum.Select:
                        {

                        }
                        break;
                    case DrawTypeEnum.Clear:
                        {

                        }
                        break;
                    case DrawTypeEnum.CallBack:
                        {

                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
            }
        }


        /// <summary>
        /// Selection is resolved only while the adorner is idle; the fading pen starts its fade;
        /// everything else goes to ReDraw, whose switch ignores non-shape modes.
        /// </summary>
        private void CurrentCanvas_TouchUp(object sender, TouchEventArgs e)
        {
            DeviceListOps.Instance.SetDispatcherProperty(DispatcherPriority.Normal);

            Point endPoint = e.GetTouchPoint(CurrentCanvas).Position;

            if (DrawType == DrawTypeEnum.Select && lasso.State == LassoAdornerState.None)
            {
                SelectElmentAndStroke(endPoint);
            }
            else if (DrawType == DrawTypeEnum.DisppearPen)
            {
                // Expects m_strokeElem from a fading-pen press.
                m_strokeElem.StartDisppear();
            }
            else
            {
                ReDraw(endPoint, false);
            }
            CurrentCanvas.ReleaseTouchCapture(e.TouchDevice);
        }

        /// <summary>
        /// Reduces the InkCanvas selection to one item, records its kind in DragStrokeType, shows
        /// the adorner and stores it in lassoElement; elements are checked before strokes.
        /// </summary>
        private void SetSelect()
        {
            //文本批注 可以同时选中 文本框+批注
            if (CurrentCanvas.GetSelectedElements() != null && CurrentCanvas.GetSelectedElements().Count > 0)
            {
                var temp = CurrentCanvas.GetSelectedElements().FirstOrDefault() as FrameworkElement;
                // Re-selecting only the first element drops any strokes or further elements
                // selected with it.
                if (CurrentCanvas.GetSelectedElements() != null && CurrentCanvas.GetSelectedStrokes() != null) CurrentCanvas.Select(new List<UIElement>() { temp });
                if (CurrentCanvas.GetSelectedElements().Count > 1) CurrentCanvas.Select(new List<UIElement>() { temp });
                if (temp is TextBox)
                {
                    DragStrokeType = VPDragStrokeEnum.TextBoxLine;
                }
                else
                {
                    DragStrokeType = VPDragStrokeEnum.PictureLine;
                }
                var stoke = temp.Tag as Stroke;
                if (stoke != null)
                {
                    SetCustomAdorner(stoke.GetBounds(), new StrokeCollection() { stoke }, temp);
                }
                lassoElement = temp;
            }
            else if (CurrentCanvas.GetSelectedStrokes() != null && CurrentCanvas.GetSelectedStrokes().Count > 0)
            {
                var stoke = CurrentCanvas.GetSelectedStrokes().FirstOrDefault();
                if (CurrentCanvas.GetSelectedElements() != null && CurrentCanvas.GetSelectedStrokes() != null) CurrentCanvas.Select(new StrokeCollection() { stoke });
                if (CurrentCanvas.GetSelectedStrokes().Count > 1) CurrentCanvas.Select(new StrokeCollection() { stoke });
                // The stroke's first property value names its kind; strokes with no property data,
                // such as freehand ink, become LineStdio, which DarwTypeEvent sizes at three times
                // the chosen value.
                if (stoke.GetPropertyDataIds() != null && stoke.GetPropertyDataIds().Count() > 0)
                {
                    if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == "Line")
                        DragStrokeType = VPDragStrokeEnum.Line;
                    else if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == "VirtualLine")
                        DragStrokeType = VPDragStrokeEnum.VirtualLine;
                    else if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == "TwoDirectionArrow")
                        DragStrokeType = VPDragStrokeEnum.TwoDirectionArrow;
                    else if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == "Rect")
                        DragStrokeType = VPDragStrokeEnum.Rect;
                    else if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == "SolidRect")
                        DragStrokeType = VPDragStrokeEnum.SolidRect;
                    else if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == "SolidTriangle")
                        DragStrokeType = VPDragStrokeEnum.SolidTriangle;
                    else if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == "Triangle")
                        DragStrokeType = VPDragStrokeEnum.Triangle;
                    else if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == "SolidEllipse")
                        DragStrokeType = VPDragStrokeEnum.SolidEllipse;
                    else if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == "Arrow")
                        DragStrokeType = VPDragStrokeEnum.Arrow;
                    else if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == VPDragStrokeEnum.TextBoxLine.ToString())
                    {
                        DragStrokeType = VPDragStrokeEnum.TextBoxLine;
                    }
                    else if (stoke.GetPropertyData(stoke.GetPropertyDataIds().FirstOrDefault()).ToString() == VPDragStrokeEnum.PictureLine.ToString())
                    {
                        DragStrokeType = VPDragStrokeEnum.PictureLine;
                    }
                    else DragStrokeType = VPDragStrokeEnum.LineStdio;
                }
                else
                {
                    DragStrokeType = VPDragStrokeEnum.LineStdio;
                }
                // The element for the stroke is looked up by Tag and is null for plain strokes.
                SetCustomAdorner(stoke.GetBounds(), CurrentCanvas.GetSelectedStrokes(), GetSelectElement(stoke));
                lassoElement = stoke;
            }
        }
        private void CurrentCanvas_SelectionChanged(object sender, EventArgs e)
        {

            SetSelect();
        }

        /// <summary>
        /// Makes sure the lasso is on the adorner layer, shows it at the given bounds and switches
        /// off InkCanvas editing.
        /// </summary>
        private void SetCustomAdorner(Rect rect, StrokeCollection strokes, FrameworkElement el)
        {
            AddLasso();
            lasso.Show(rect, strokes, el);

            //选择后一定要置空，否则影响对批注的操作
            lassoStroke = null;
            EditingMode = InkCanvasEditingMode.None;
        }

        private void CurrentCanvas_Loaded(object sender, RoutedEventArgs e)
        {

            // Guarded so a second Loaded event does not create a second adorner or double the
            // event handlers.
            if (lasso == null)
            {
                lasso = new LassoAdorner(CurrentCanvas);
                lasso.AdonerStateChangedEvent += AdonerStateChanged;
                lasso.AdonerCropEvent += AdonerCrop;
                lasso.CancelCropEvent += CancelCrop;
                lasso.CopyElementEvent += CopyElement;
                lasso.DeleteElementEvent += DeleteElement;
            }
        }
        //删除 选择的元素和对应stroke
        private void DeleteElement(object sender, AdonerDeleteElementEventArgs e)
        {
            // Images have child 0 disposed and the grid removed; for any element the tag stroke is
            // removed and the adorner hidden.
            if (e.element != null)
            {
                var el = e.element as FrameworkElement;
                var stroke = el.Tag as Stroke;
                if (el is ImageGrid)
                {
                    ImageGrid grid = el as ImageGrid;
                    if (Children.Contains(grid))
                    {
                        (grid.Children[0] as CustomImage)?.Dispose();
                        Children.Remove(grid);
                    }
                }
                if (Strokes.Contains(stroke))
                {
                    Strokes.Remove(stroke);
                }
                lasso.Hide();
            }
        }

        /// <summary>
        /// A copy made through the adorner counts as a new drawing.
        /// </summary>
        private void CopyElement(object sender, EventArgs e)
        {
            DrawCount++;
        }

        /// <summary>
        /// Hides the cropper in the image grid, leaving the picture unchanged.
        /// </summary>
        private void CancelCrop(object sender, CancelAdonerCropEventArgs e)
        {
            if (e.TargetElement is ImageGrid)
            {
                ImageGrid targetElement = e.TargetElement as ImageGrid;
                if (targetElement == null) return;
                ImageCroper croper = null;
                foreach (var child in targetElement.Children)
                {
                    if (child is ImageCroper)
                    {
                        croper = child as ImageCroper;
                        croper.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Cuts the cropper's rectangle out of the picture and swaps the grid for a new one that
        /// shows the cut, at the same offset and angle.
        /// </summary>
        private void AdonerCrop(object sender, ImageCropEventArgs e)
        {
            if (e.TargetElement is ImageGrid)
            {
                ImageGrid targetElement = e.TargetElement as ImageGrid;
                if (targetElement == null) return;
                ImageCroper croper = null;
                foreach (var child in targetElement.Children)
                {
                    if (child is ImageCroper)
                    {
                        croper = child as ImageCroper;
                    }
                }
                if (croper == null) return;
                var rect = croper.GetCropRect();
                if (rect.Width > 0 && rect.Height > 0)
                {
                    CustomImage img = targetElement.Children[0] as CustomImage;
                    if (img == null) return;
                    BitmapSource source = (BitmapSource)img.Source.Clone();
                    // The crop rectangle is converted to pixels with DpiX / 96, e.g. 144 DPI gives
                    // 1.5.
                    double times = source.DpiX / 96.0;
                    rect.X = (int)(times * rect.X);
                    rect.Y = (int)(times * rect.Y);
                    // Width is rounded down to a multiple of 8, e.g. 205 * 1.5 = 307.5, then 307,
                    // then 304.
                    rect.Width = (int)(times * rect.Width) / 8 * 8;
                    rect.Height = (int)(times * rect.Height);
                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        var cropSource = BitmapHelper.CutImage(source, rect);
                        // The image before this crop is kept as OrignalSource of the new grid, so
                        // a later crop can start from it again.
                        var orignalSource = img.Source.Clone();
                        double angle = targetElement.CurAngle;
                        var matrixTransform = targetElement.RenderTransform as MatrixTransform;
                        var matrix = matrixTransform.Matrix;
                        // Only the matrix offset is kept; scale and rotation are rebuilt by
                        // AddImage from the new size and the stored angle.
                        Point point = new Point(matrix.OffsetX, matrix.OffsetY);
                        if (Children.Contains(targetElement))
                        {
                            img.Dispose();
                            Children.Remove(targetElement);
                        }
                        Stroke stroke = targetElement.Tag as Stroke;
                        if (Strokes.Contains(stroke))
                        {
                            Strokes.Remove(stroke);
                        }
                        double width = 0;
                        double height = 0;
                        // Wide results are shown 400 wide with the aspect ratio kept, e.g. 1000 by
                        // 500 becomes 400 by 200.
                        if (cropSource.Width > 400)
                        {
                            width = 400;
                            height = 400 * cropSource.Height / cropSource.Width;
                        }
                        else
                        {
                            width = cropSource.Width;
                            height = cropSource.Height;
                        }
                        ImageGrid grid = new ImageGrid();
                        grid.OrignalSource = orignalSource;
                        grid.CurAngle = angle;
                        this.AddImage(grid, cropSource, width, height, cropSource.Width, cropSource.Height, point, angle);
                        // The new grid is selected at once, so the adorner follows the
                        // replacement.
                        this.SetSelectElement(grid);
                    }
                }

            }
        }

        private void AdonerStateChanged(object sender, AdonerStateChangedEventArgs e)
        {
            // Reacts to adorner state for images: None hides the cropper, and CropMask shows it,
            // rebuilding from the uncropped picture first when one exists.
            if (e.TargetElement is ImageGrid)
            {
                ImageCroper croper = null;
                ImageGrid targetElement = e.TargetElement as ImageGrid;
                if (targetElement == null) return;
                foreach (var child in targetElement.Children)
                {
                    if (child is ImageCroper)
                    {
                        croper = child as ImageCroper;
                    }
                }
                switch (e.AdornerState)
                {
                    case LassoAdornerState.None:
                        if (croper != null)
                        {
                            croper.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        break;
                    case LassoAdornerState.Lock: break;
                    case LassoAdornerState.CropMask:
                        if (croper != null)
                        {
                            // A grid that was never cropped just shows its cropper and then runs
                            // the callback.
                            if (targetElement.OrignalSource == null)
                            {
                                croper.Visibility = System.Windows.Visibility.Visible;
                                e.callback?.Invoke();

                            }
                            else
                            {
                                // A cropped grid is replaced by one built from its original
                                // picture at the same offset and angle, so cropping starts from
                                // the full picture.
                                var orignalSource = targetElement.OrignalSource.Clone();
                                double angle = targetElement.CurAngle;
                                var matrixTransform = targetElement.RenderTransform as MatrixTransform;
                                var matrix = matrixTransform.Matrix;
                                Point point = new Point(matrix.OffsetX, matrix.OffsetY);
                                if (Children.Contains(targetElement))
                                {
                                    (targetElement.Children[0] as CustomImage)?.Dispose();
                                    Children.Remove(targetElement);
                                }
                                Stroke stroke = targetElement.Tag as Stroke;
                                if (Strokes.Contains(stroke))
                                {
                                    Strokes.Remove(stroke);
                                }

                                double width = 0;
                                double height = 0;
                                if (orignalSource.Width > 400)
                                {
                                    width = 400;
                                    height = 400 * orignalSource.Height / orignalSource.Width;
                                }
                                else
                                {
                                    width = orignalSource.Width;
                                    height = orignalSource.Height;
                                }

                                // The new grid gets no OrignalSource, so the next crop treats it
                                // as uncropped.
                                ImageGrid grid = new ImageGrid();
                                grid.CurAngle = angle;
                                this.AddImage(grid, orignalSource, width, height, orignalSource.Width, orignalSource.Height, point, angle);
                                this.SetSelectElement(grid);
                                ((ImageCroper)grid.Children[1]).Visibility = System.Windows.Visibility.Visible;
                                e.callback?.Invoke();
                            }
                        }
                        break;
                    case LassoAdornerState.Copy: break;
                }
            }
        }
        private void AddLasso()
        {
            // Adds the lasso only when the canvas has an adorner layer and no LassoAdorner is on
            // it already.
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(CurrentCanvas);
            if (adornerLayer != null)
            {
                Adorner[] adorners = adornerLayer.GetAdorners(CurrentCanvas);
                bool hasLasso = false;
                if (adorners == null)
                {
                    adornerLayer.Add(lasso);
                }
                else
                {
                    foreach (Adorner adorner in adorners)
                    {
                        if (adorner is LassoAdorner)
                        {
                            hasLasso = true;
                            break;
                        }
                    }
                    if (!hasLasso)
                    {
                        adornerLayer.Add(lasso);
                    }
                }
            }
        }
        private void CurrentCanvas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // While the adorner is idle, any press hides it; in Select mode it also starts the
            // gray selection trace at the press point.
            if (lasso.State == LassoAdornerState.None)
            {
                lasso.Hide();
                if (e.ButtonState == MouseButtonState.Pressed)
                {
                    if (DrawType == DrawTypeEnum.Select)
                    {
                        StartPoint = e.GetPosition(this);
                        StylusPointCollection pointsCollection = new StylusPointCollection();
                        pointsCollection.Add(new StylusPoint(StartPoint.X, StartPoint.Y));
                        // The arguments 7 and 0.5 pass a style number and a width to PathStrokeK;
                        // adding it to Strokes records one history entry, which its later removal
                        // pops.
                        selectlassoStroke = new PathStrokeK(pointsCollection, Colors.Gray, 7, 0.5);
                        Strokes.Add(selectlassoStroke);

                    }
                }
            }
        }

        private void CurrentCanvas_LostFocus(object sender, RoutedEventArgs e)
        {
            // Keeps InkCanvas editing off when focus leaves during an idle selection.
            if (DrawType == DrawTypeEnum.Select && lasso.State == LassoAdornerState.None)
            {
                EditingMode = InkCanvasEditingMode.None;
            }
        }

        public void HideLasso()
        {
            if (lasso != null)
            {
                lasso.Hide();
            }
        }

        private void CurrentCanvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            //左键绘画
            if (e.LeftButton == MouseButtonState.Pressed && IsStartDraw)
            {
                // The trace grows only in Select mode with the adorner idle.
                if (DrawType == DrawTypeEnum.Select && lasso.State == LassoAdornerState.None)
                {
                    if (selectlassoStroke != null)
                    {
                        Point point = e.GetPosition(this);
                        (selectlassoStroke as PathStrokeK).AddPoints(new StylusPoint(point.X, point.Y));
                    }
                }
            }
            else
            {
                // Once the button is up, a leftover trace is removed.
                if (selectlassoStroke != null && DrawType == DrawTypeEnum.Select)
                {
                    Strokes.Remove(selectlassoStroke);
                }
            }

        }

        /// <summary>
        /// The empty override does not call the base InkCanvas handler.
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
        }
        private void CurrentCanvas_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            // Touch version of the selection trace start; it does not hide the adorner.
            if (DrawType == DrawTypeEnum.Select && lasso.State == LassoAdornerState.None)
            {
                StartPoint = e.GetTouchPoint(this).Position;
                StylusPointCollection pointsCollection = new StylusPointCollection();
                pointsCollection.Add(new StylusPoint(StartPoint.X, StartPoint.Y));
                selectlassoStroke = new PathStrokeK(pointsCollection, Colors.Gray, 7, 0.5);
                Strokes.Add(selectlassoStroke);
            }
        }

        private void CurrentCanvas_PreviewTouchMove(object sender, TouchEventArgs e)
        {
            if (DrawType == DrawTypeEnum.Select && lasso.State == LassoAdornerState.None && selectlassoStroke != null)
            {
                Point point = e.GetTouchPoint(this).Position;
                (selectlassoStroke as PathStrokeK).AddPoints(new StylusPoint(point.X, point.Y));
            }
        }

        /// <summary>
        /// Returns the first child whose Tag equals the stroke, or null.
        /// </summary>
        public FrameworkElement GetSelectElement(Stroke stroke)
        {
            foreach (var el in Children)
            {
                if (el is FrameworkElement)
                {
                    var frame = el as FrameworkElement;
                    if (frame.Tag is Stroke)
                    {
                        var sp = frame.Tag as Stroke;
                        if (sp.Equals(stroke))
                        {
                            return frame;
                        }
                    }
                }
            }
            return null;
        }
    }
}
