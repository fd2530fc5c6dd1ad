/*
 * Passes the bound height through unchanged and, as a side effect, fits the cropping control's
 * CanvasLayout vertically to the image area. The values arrive in this order: cropping option,
 * height, image area minY, image area maxY, cropping control. In SelfDefined mode the layout spans
 * minY to maxY, and in every mode the corner Y points are reset 100 units in from the layout's top
 * and bottom.
 */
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
    public class MosaioHeightConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the first value is checked for UnsetValue; the others are cast directly and
            // must already have the right types.
            if (values[0] == DependencyProperty.UnsetValue) return 0;
            var croppingOption = (CroppingOptionModel)values[0];
            var height = (double)values[1];
            var changedHeigth = height;
            var imageAreaMinY = (double)values[2];
            var imageAreaMaxY = (double)values[3];
            var croppingControl = (CroppingControl)values[4];

            if (croppingOption.CroppingMode == Enums.CroppingEnum.SelfDefined)
            {
                if (croppingControl.CanvasLayout != null)
                {
                    var tempThickness = croppingControl.CanvasLayout.Margin;
                    // For example, height 600, minY 50 and maxY 550 give a top margin of 50, a
                    // bottom margin of 50 and a layout height of 500.
                    croppingControl.CanvasLayout.Margin = new Thickness(tempThickness.Left,
                        imageAreaMinY,
                        tempThickness.Right,
                        height - imageAreaMaxY);
                    croppingControl.CanvasLayout.Height = imageAreaMaxY - imageAreaMinY;
                }
            }

            // This runs on every evaluation and in every mode, so corner Y positions are reset
            // each time. With a layout height of 500 the corners go to Y 100 and Y 400.
            if (croppingControl.CanvasLayout != null)
            {
                croppingControl.LeftTopPointY = 100;
                croppingControl.LeftBottomPointY = croppingControl.CanvasLayout.Height - 100;
                croppingControl.RightTopPointY = 100;
                croppingControl.RightBottomPointY = croppingControl.CanvasLayout.Height - 100;
            }
            return changedHeigth;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
