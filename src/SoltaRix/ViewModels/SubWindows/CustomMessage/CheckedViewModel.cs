    /*
     * View model for a dialog whose title, remark and two button labels all come from the current
     * language package, looked up by key constants on SaveSetting. It has no commands and no
     * attribute setup; the empty overrides only satisfy the BaseViewModel hooks.
     */
    using System.Collections.Generic;
using SoltaRix.Properties;
using SoltaRix.ViewModels.Services.SubWindows;
using MToolKit.MVVM.Framework;

namespace SoltaRix.ViewModels.SubWindows.CustomMessage
{
    public class CheckedViewModel : BaseViewModel
    {
        /// <summary>
        /// Empty constructor; this class has no setup beyond the overridden hooks below.
        /// </summary>
        public CheckedViewModel()
        {

        }

        #region
        private string cancelText;
        private string confimText;
        private string titleText;
        private string remarkText;

        /// <summary>
        /// 取消文本
        /// </summary>
        public string CancelText
        {
            get { return cancelText; }
            set
            {
                cancelText = value;
                RaisePropertyChanged("CancelText");
            }
        }

        /// <summary>
        /// 确定文本
        /// </summary>
        public string ConfimText
        {
            get { return confimText; }
            set
            {
                confimText = value;
                RaisePropertyChanged("ConfimText");
            }
        }

        /// <summary>
        /// 标题文本
        /// </summary>
        public string TitleText
        {
            get { return titleText; }
            set
            {
                titleText = value;
                RaisePropertyChanged("TitleText");
            }
        }

        /// <summary>
        /// 备注文本
        /// </summary>
        public string RemarkText
        {
            get { return remarkText; }
            set
            {
                remarkText = value;
                RaisePropertyChanged("RemarkText");
            }
        }      
        #endregion

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
        }

        protected override void RegisterLanguageHandle()
        {
            // Reads LanguageHelper.CurrentModel.Package. Each indexer call throws
            // KeyNotFoundException if its SaveSetting key is absent, and the remaining texts are
            // then left unset.
            Dictionary<string, string> package = LanguageHelper.CurrentModel.Package;
            // Chained assignment: the same localized string goes to the inherited Title and to the
            // bindable TitleText.
            TitleText = Title = package[SaveSetting.CHECKEDKEYTITLE];
            RemarkText = package[SaveSetting.CHECKREMARKKEY];
            CancelText = package[SaveSetting.CHECKEDCANCELTXT];
            ConfimText = package[SaveSetting.CHECKEDCONFIMTXT];
        }
    }
}
