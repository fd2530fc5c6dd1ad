using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 画视格上的手动裁切框
    /// </summary>
    public class VisualCroppingModel : ObservableObject
    {
        #region 属性

        private bool isShow;
        /// <summary>
        /// 是否显示裁切框
        /// </summary>
        public bool IsShow
        {
            get { return isShow; }
            set
            {
                isShow = value;
                RaisePropertyChanged("IsShow");
            }
        }

        #endregion
    }
}
