    /*
     * Progress dialog view model exposing a main progress bar plus second, third and fourth bars,
     * each with a visibility, a value and a text. It also exposes a cancel button whose label,
     * visibility and enabled state are bindable. Loaded, cancel and closing events go to static
     * MessageViewModelService handlers. The public Cancel field is an Action delegate that this
     * class never invokes itself. Every setter stores the value and raises change notification,
     * with no validation or clamping.
     */
    using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using SoltaRix.ViewModels.Services.SubWindows;
using MToolKit.MVVM.Framework;

namespace SoltaRix.ViewModels.SubWindows.CustomMessage
{
    /// <summary>
    /// 进度窗体逻辑实现
    /// </summary>
    public class ProcessWindowViewModel : BaseViewModel
    {
        #region Field

        /// <summary>
        /// 取消时执行的操作
        /// </summary>
        public Action Cancel;

        /// <summary>
        /// cancelText and processContent start as empty strings rather than null; processContent
        /// backs ProgressContent.
        /// </summary>
        string cancelText = string.Empty;
        string processContent = string.Empty;
        /// <summary>
        /// The cancel button starts hidden but enabled, so showing a usable button only takes
        /// setting CancelVisibility.
        /// </summary>
        Visibility cancelVisibility = Visibility.Collapsed;
        bool cancelIsEnabled = true;
        /// <summary>
        /// IsShowProPos starts false and is a plain flag with no link to any progress value in this
        /// class.
        /// </summary>
        bool isShowProPos = false;

        /// <summary>
        /// Each extra bar starts Collapsed with its value at 1. Its page text field has no
        /// initializer and stays null until assigned.
        /// </summary>
        Visibility fourVisible = Visibility.Collapsed;
        double fourProgressValue = 1;

        Visibility threeVisible = Visibility.Collapsed;
        double threeProgressValue = 1;

        Visibility secondVisible = Visibility.Collapsed;
        double secondProgressValue = 1;

        string pageContent = string.Empty;
        Visibility progressVisibility = Visibility.Collapsed;

        /// <summary>
        /// ProgressValue and MaxValue both start at 1, so before any update the value equals the
        /// maximum. Nothing here clamps ProgressValue to MaxValue: setting 5 while MaxValue is 3
        /// stores 5.
        /// </summary>
        double progressValue = 1;

        double maxValue = 1;
        #endregion
        #region Property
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
        /// 取消操作
        /// </summary>
        public bool IsCancel { get; set; }

        /// <summary>
        /// 进度条的提示文本
        /// </summary>
        public string ProgressContent
        {
            // Backed by the field processContent, whose name differs from the property.
            get { return processContent; }
            set
            {
                processContent = value;
                RaisePropertyChanged("ProgressContent");
            }
        }

        /// <summary>
        /// 取消按钮是否显示
        /// </summary>
        public Visibility CancelVisibility
        {
            get { return cancelVisibility; }
            set
            {
                cancelVisibility = value;
                RaisePropertyChanged("CancelVisibility");
            }
        }

        /// <summary>
        /// 取消按钮是否启用
        /// </summary>
        public bool CancelIsEnabled
        {
            get { return cancelIsEnabled; }
            set
            {
                // CancelIsEnabled and CancelVisibility are independent, so a visible cancel button
                // can still be disabled.
                cancelIsEnabled = value;
                RaisePropertyChanged("CancelIsEnabled");
            }
        }

        /// <summary>
        /// 是否显示当前进度
        /// </summary>
        public bool IsShowProPos
        {
            get { return isShowProPos; }
            set
            {
                isShowProPos = value;
                RaisePropertyChanged("IsShowProPos");
            }
        }

        /// <summary>
        /// 第四个进度条显示状态
        /// </summary>
        public Visibility FourVisible
        {
            get { return fourVisible; }
            set
            {
                fourVisible = value;
                RaisePropertyChanged("FourVisible");
            }
        }

        /// <summary>
        /// 第四个进度条进度
        /// </summary>
        public double FourProgressValue
        {
            get { return fourProgressValue; }
            set
            {
                fourProgressValue = value;
                RaisePropertyChanged("FourProgressValue");
            }
        }

        /// <summary>
        /// Like the second and third page text fields, this has no initializer and starts null,
        /// unlike pageContent, which starts empty.
        /// </summary>
        string fourPageContent;

        /// <summary>
        /// 第四个进度条文本
        /// </summary>
        public string FourPageContent
        {
            get { return fourPageContent; }
            set
            {
                fourPageContent = value;
                RaisePropertyChanged("FourPageContent");
            }
        }

        /// <summary>
        /// 第三个进度条显示状态
        /// </summary>
        public Visibility ThreeVisible
        {
            get { return threeVisible; }
            set
            {
                threeVisible = value;
                RaisePropertyChanged("ThreeVisible");
            }
        }

        /// <summary>
        /// 第三个进度条进度
        /// </summary>
        public double ThreeProgressValue
        {
            get { return threeProgressValue; }
            set
            {
                threeProgressValue = value;
                RaisePropertyChanged("ThreeProgressValue");
            }
        }

        string threePageContent;

        /// <summary>
        /// 第三个进度条文本
        /// </summary>
        public string ThreePageContent
        {
            get { return threePageContent; }
            set
            {
                threePageContent = value;
                RaisePropertyChanged("ThreePageContent");
            }
        }

        string secondPageContent;

        /// <summary>
        /// 第二个进度条文本
        /// </summary>
        public string SecondPageContent
        {
            get { return secondPageContent; }
            set
            {
                secondPageContent = value;
                RaisePropertyChanged("SecondPageContent");
            }
        }

        /// <summary>
        /// 第二个进度条显示状态
        /// </summary>
        public Visibility SecondVisible
        {
            get { return secondVisible; }
            set
            {
                secondVisible = value;
                RaisePropertyChanged("SecondVisible");
            }
        }


        /// <summary>
        /// 第二个进度条进度
        /// </summary>
        public double SecondProgressValue
        {
            get { return secondProgressValue; }
            set
            {
                secondProgressValue = value;
                RaisePropertyChanged("SecondProgressValue");
            }
        }


        /// <summary>
        /// 页码文本
        /// </summary>
        public string PageContent
        {
            get { return pageContent; }
            set
            {
                pageContent = value;
                RaisePropertyChanged("PageContent");
            }
        }

        /// <summary>
        /// 进度条显示状态
        /// </summary>
        public Visibility ProgressVisibility
        {
            // ProgressVisibility starts Collapsed like the extra bars, so the main bar is hidden
            // until this is set.
            get { return progressVisibility; }
            set
            {
                progressVisibility = value;
                RaisePropertyChanged("ProgressVisibility");
            }
        }

        /// <summary>
        /// 进度
        /// </summary>
        public double ProgressValue
        {
            get { return progressValue; }
            // The setter calls RaisePropertyChanged on every assignment, even with an unchanged
            // value, so each progress update reaches the view.
            set
            {
                progressValue = value;
                RaisePropertyChanged("ProgressValue");
            }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public double MaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;
                RaisePropertyChanged("MaxValue");
            }
        }

        /// <summary>
        /// Starts null until RegisterLanguageHandle fills it from the EXPORTTIPTITLEKEY entry.
        /// </summary>
        string contentText;
        /// <summary>
        /// 提示文本
        /// </summary>
        public string ContentText
        {
            get { return contentText; }
            set
            {
                contentText = value;
                RaisePropertyChanged("ContentText");
            }
        }

        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCommand { get; set; }

        public ICommand LoadedCommand { get; set; }

        public ICommand ClosingCommand { get; set; }
        #endregion

        /// <summary>
        /// No attribute setup is needed because every field is initialized at its declaration or
        /// left at its default.
        /// </summary>
        protected override void InitializedAttribute()
        {

        }

        protected override void InitializedCommand()
        {
            // All three commands wrap static MessageViewModelService handlers that receive an
            // EventCommandParameter; this class holds no command logic.
            LoadedCommand = new DelegateCommand<EventCommandParameter>(MessageViewModelService.LoadedCommand);
            CancelCommand = new DelegateCommand<EventCommandParameter>(MessageViewModelService.CancelCommand);
            ClosingCommand = new DelegateCommand<EventCommandParameter>(MessageViewModelService.Closing);
        }

        /// <summary>
        /// 语言切换时处理
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            // Uses LanguageHelper.CurrentPackage. A missing key makes the indexer throw
            // KeyNotFoundException and skips the remaining assignments.
            Dictionary<string, string> package = LanguageHelper.CurrentPackage;
            CancelText = package["Key_Common_Cancel"];
            // Appends a literal ellipsis to the localized text, e.g. a value "Exporting" becomes
            // "Exporting...".
            ContentText = package["EXPORTTIPTITLEKEY"] + "...";
            // Pads the localized text with one space on each side, e.g. "X" becomes " X ".
            PageContent = " " + package["EXPORTTIPMIDDLEKEY"] + " ";
        }
    }
}
