/*
 * An ImageFillBtn that adds a bindable CaptureType dependency property. It is registered without
 * metadata, so its value starts at the enum's default until set or bound.
 */
using SoltaRix.Enums.VP;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    public class MaulitiCaptureBtn :ImageFillBtn
    {
        public static readonly DependencyProperty CaptureTypeProperty = 
            DependencyProperty.Register("CaptureType", typeof(CaptureType), typeof(MaulitiCaptureBtn));
      

        public CaptureType CaptureType
        {
            get
            {
                return (CaptureType)GetValue(CaptureTypeProperty);
            }
            set
            {
                SetValue(CaptureTypeProperty, value);
            }
        }
    }
}
