/*
 * Draws one red-outlined quadrilateral from the four ManualFree corner coordinates of the
 * CustomRectModel held in DataContext. The control subscribes to the model's PropertyChanged and
 * rebuilds the shape on every notification. When DataContext changes, the old model is unhooked,
 * the new one is hooked, and the shape is rebuilt at once.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using SoltaRix.Models;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 复合选区中的一个四边形选区，按 DataContext(CustomRectModel) 的四个角点绘制
    /// </summary>
    public class CustomRectControl : Canvas
    {
        private readonly Polygon polygon = new Polygon() { Stroke = Brushes.Red, StrokeThickness = 2 };

        public CustomRectControl()
        {
            Children.Add(polygon);
            DataContextChanged += CustomRectControl_DataContextChanged;
        }

        private void CustomRectControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is CustomRectModel oldModel)
            {
                oldModel.PropertyChanged -= Model_PropertyChanged;
            }
            if (e.NewValue is CustomRectModel newModel)
            {
                newModel.PropertyChanged += Model_PropertyChanged;
            }
            // Redraws immediately for the new model. If the new DataContext is not a
            // CustomRectModel, UpdatePoints returns and the previous outline stays.
            UpdatePoints();
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property name triggers a rebuild, including names unrelated to the corners.
            UpdatePoints();
        }

        /// <summary>
        /// 按模型的四个角点更新四边形
        /// </summary>
        private void UpdatePoints()
        {
            var model = DataContext as CustomRectModel;
            if (model == null) return;
            // Corners are listed left-top, right-top, right-bottom, left-bottom, so the outline
            // runs around the shape. A new collection is assigned each time rather than edited in
            // place.
            polygon.Points = new PointCollection()
            {
                new Point(model.ManualFreeLeftTopPointX, model.ManualFreeLeftTopPointY),
                new Point(model.ManualFreeRightTopPointX, model.ManualFreeRightTopPointY),
                new Point(model.ManualFreeRightBottomPointX, model.ManualFreeRightBottomPointY),
                new Point(model.ManualFreeLeftBottomPointX, model.ManualFreeLeftBottomPointY)
            };
        }
    }
}
