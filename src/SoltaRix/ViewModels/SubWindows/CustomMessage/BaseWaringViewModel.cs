    /*
     * Shared base for the warning dialog view models. It holds the bindable title, content, button
     * labels and alignments, and wires confirm and cancel to static MessageWaringViewModelService
     * handlers. Its language handler sets the common cancel label and title first, then calls the
     * abstract RegisterExtendGlobal with the same dictionary. Each subclass therefore supplies the
     * confirm label and may overwrite any common text. ConfirmClick is static, so every warning
     * dialog shares a single flag.
     */
    using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using SoltaRix.ViewModels.Services.SubWindows;
using MToolKit.MVVM.Framework;

namespace SoltaRix.ViewModels.SubWindows.CustomMessage
{
    public abstract class BaseWaringViewModel : BaseViewModel
    {
        /// <summary>
        /// 是否确认
        /// </summary>
        public static bool ConfirmClick = false;

        #region Field
        private string waringText;
        private string waringContent;
        private string confirmClear;
        private string cancelText;
        /// <summary>
        /// Both alignments default to Stretch. SubDeviceWaringViewModel declares properties with
        /// the same names that default to Center and hide these when reached through the derived
        /// type.
        /// </summary>
        HorizontalAlignment gridHorizontalAlignment = HorizontalAlignment.Stretch;
        HorizontalAlignment confirmBtnHorizontalAlignment = HorizontalAlignment.Stretch;
        #endregion

        #region Property
        /// <summary>
        /// 提示信息
        /// </summary>
        public string WaringText
        {
            get { return waringText; }
            set
            {
                waringText = value;
                RaisePropertyChanged("WaringText");
            }
        }

        /// <summary>
        /// 提示内容
        /// </summary>
        public string WaringContent
        {
            get { return waringContent; }
            set
            {
                waringContent = value;
                RaisePropertyChanged("WaringContent");
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        public string ConfirmClear
        {
            get { return confirmClear; }
            set
            {
                confirmClear = value;
                RaisePropertyChanged("ConfirmClear");
            }
        }

        /// <summary>
        /// 取消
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
        /// 水平对齐方式
        /// </summary>
        public HorizontalAlignment GridHorizontalAlignment
        {
            get { return gridHorizontalAlignment; }
            set
            {
                gridHorizontalAlignment = value;
                RaisePropertyChanged("GridHorizontalAlignment");
            }
        }

        /// <summary>
        /// 水平对齐方式
        /// </summary>
        public HorizontalAlignment ConfirmBtnHorizontalAlignment
        {
            get { return confirmBtnHorizontalAlignment; }
            set
            {
                confirmBtnHorizontalAlignment = value;
                RaisePropertyChanged("ConfirmBtnHorizontalAlignment");
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// 确定命令
        /// </summary>
        public ICommand ConfirmCommand { get; set; }

        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCommand { get; set; }
        #endregion

        /// <summary>
        /// Called at the end of RegisterLanguageHandle with the dictionary already used there, so
        /// whatever it assigns wins over the base values. Every subclass shown sets ConfirmClear
        /// here.
        /// </summary>
        protected abstract void RegisterExtendGlobal(Dictionary<string, string> dic);

        protected override void InitializedAttribute()
        {

        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        protected override void InitializedCommand()
        {
            // 确定
            ConfirmCommand = new DelegateCommand<EventCommandParameter>(MessageWaringViewModelService.Confirm);
            // 取消
            CancelCommand = new DelegateCommand<EventCommandParameter>(MessageWaringViewModelService.Cancel);
        }

        /// <summary>
        /// 多语言切换
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            // This handler reads LanguageHelper.CurrentModel.Package rather than CurrentPackage. A
            // missing key makes the indexer throw KeyNotFoundException before the subclass hook
            // runs.
            Dictionary<string, string> dic = LanguageHelper.CurrentModel.Package;

            CancelText = dic["Key_Common_Cancel"];
            WaringText = dic["CLEARWARINGKEY"];
            // Must run last: DiskSpaceWarningViewModel, for example, replaces the CancelText set
            // two lines above with its retry label.
            RegisterExtendGlobal(dic);
        }
    }
}
