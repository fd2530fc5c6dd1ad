#region

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SoltaRix.Controls;
using SoltaRix.Models.Navigation;

#endregion

namespace SoltaRix.Converters
{
    /// <summary>
    /// Passes the bound width through unchanged and, as a side effect, fits the cropping control's
    /// CanvasLayout horizontally to the image area. The values arrive in this order: cropping
    /// option, width, image area minX, image area maxX, cropping control. In SelfDefined mode the
    /// layout spans minX to maxX, and in every mode the corner X points are clamped inside that
    /// range rather than reset.
    /// </summary>
    public class MosaioWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] == DependencyProperty.UnsetValue) return 0;
            var croppingOption = (CroppingOptionModel)values[0];
            var width = (double)values[1];
            var changedWidth = width;
            var imageAreaMinX = (double)values[2];
            var imageAreaMaxX = (double)values[3];
            var croppingControl = (CroppingControl)values[4];

            if (croppingOption.CroppingMode == Enums.CroppingEnum.SelfDefined)
            {
                if (croppingControl.CanvasLayout != null)
                {
                    var tempThickness = croppingControl.CanvasLayout.Margin;
                    // For example, width 800, minX 100 and maxX 700 give left and right margins of
                    // 100 and a layout width of 600.
                    croppingControl.CanvasLayout.Margin = new Thickness(imageAreaMinX,
                        tempThickness.Top, width - imageAreaMaxX,
                        tempThickness.Bottom);
                    croppingControl.CanvasLayout.Width = imageAreaMaxX - imageAreaMinX;
                }
            }

            if (croppingControl.CanvasLayout != null)
            {
                // Only points outside the range move. With minX 100 a left point at 50 goes to
                // 100, and with maxX 700 a right point at 750 goes to 700; points already inside
                // stay where they are.
                if (croppingControl.LeftTopPointX < imageAreaMinX)
                    croppingControl.LeftTopPointX = imageAreaMinX;
                if (croppingControl.LeftBottomPointX < imageAreaMinX)
                    croppingControl.LeftBottomPointX = imageAreaMinX;
                if (croppingControl.RightTopPointX > imageAreaMaxX)
                    croppingControl.RightTopPointX = imageAreaMaxX;
                if (croppingControl.RightBottomPointX > imageAreaMaxX)
                    croppingControl.RightBottomPointX = imageAreaMaxX;
            }

            return changedWidth;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
