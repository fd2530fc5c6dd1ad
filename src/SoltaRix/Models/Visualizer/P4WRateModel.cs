/*
 * One rotation or flip option in a cell's menu: RateEnum identifies the choice, DisplayKey is the
 * language-package key, and DisplayName is the text shown to the user.
 */
using MToolKit.MVVM.Framework;
using SoltaRix.Enums.VP;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 旋转角度选项
    /// </summary>
    public class P4WRateModel : ObservableObject
    {
        #region 属性

        private P4WRateEnum rateEnum;
        public P4WRateEnum RateEnum
        {
            get { return rateEnum; }
            set
            {
                rateEnum = value;
                RaisePropertyChanged("RateEnum");
            }
        }

        private string displayKey;
        public string DisplayKey
        {
            get { return displayKey; }
            set
            {
                displayKey = value;
                RaisePropertyChanged("DisplayKey");
            }
        }

        /// <summary>
        /// Filled by the VisualizerModel constructor from the current language package, falling
        /// back to DisplayKey itself when the key is missing.
        /// </summary>
        private string displayName;
        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        #endregion
    }
}
