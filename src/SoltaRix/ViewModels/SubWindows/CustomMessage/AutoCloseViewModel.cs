    /*
     * View model for an auto-closing message window. It holds a warning type, title, info text and
     * a "don't show again" flag with its label, each raising change notification when set. Its
     * loaded and cancel commands forward to static handlers on InfoViewModelService. Of the texts,
     * only the warning type is filled from the current language package.
     */
    using System.Collections.Generic;
using System.Windows.Input;
using SoltaRix.Enums.SubWindows;
using SoltaRix.ViewModels.Services.SubWindows;
using MToolKit.MVVM.Framework;

namespace SoltaRix.ViewModels.SubWindows.CustomMessage
{
    /// <summary>
    /// 自动关闭窗体逻辑实现
    /// </summary>
    public class AutoCloseViewModel : BaseViewModel
    {
        /// <summary>
        /// Plain auto-property: assigning it raises no change notification, unlike the text
        /// properties below.
        /// </summary>
        public AutoCloseEnum AutoCloseType { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so WarnType already has a value before the
        /// language handler fills it.
        /// </summary>
        private string warnType = string.Empty;
        /// <summary>
        /// 警告类型文本
        /// </summary>
        public string WarnType
        {
            get { return warnType; }
            set
            {
                warnType = value;
                RaisePropertyChanged("WarnType");
            }
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        public bool IsCancel { get; set; }

        private string warnTitle;

        public string WarnTitle
        {
            get { return warnTitle; }
            set
            {
                warnTitle = value;
                RaisePropertyChanged("WarnTitle");
            }
        }

        private string warnInfo;

        public string WarnInfo
        {
            get { return warnInfo; }
            set
            {
                warnInfo = value;
                RaisePropertyChanged("WarnInfo");
            }
        }

        private bool isDotShowAgain;

        public bool IsDotShowAgain
        {
            get { return isDotShowAgain; }
            set
            {
                isDotShowAgain = value;
                RaisePropertyChanged("IsDotShowAgain");
            }
        }

        private string isDotShowText;

        public string IsDotShowText
        {
            get { return isDotShowText; }
            set
            {
                isDotShowText = value;
                RaisePropertyChanged("IsDotShowText");
            }
        }

        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCommand { get; set; }

        public ICommand LoadedCommand { get; set; }

        protected override void InitializedAttribute()
        {

        }

        protected override void InitializedCommand()
        {
            // Both commands pass the event parameter to static handlers on InfoViewModelService;
            // this view model keeps no command logic of its own.
            LoadedCommand = new DelegateCommand<EventCommandParameter>(InfoViewModelService.LoadedCommand);
            CancelCommand = new DelegateCommand<EventCommandParameter>(InfoViewModelService.CancelCommand);
        }

        /// <summary>
        /// 语言切换时处理
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            // Reads from LanguageHelper.CurrentPackage, and the indexer throws
            // KeyNotFoundException if the key is absent. WarnTitle, WarnInfo and IsDotShowText are
            // not assigned here.
            Dictionary<string, string> package = LanguageHelper.CurrentPackage;
            WarnType = package["CLEARWARINGKEY"];
        }
    }
}
