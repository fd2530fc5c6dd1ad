    /*
     * View model for a registration dialog. It exposes bindable texts, a link text and a button
     * label, and wires hyperlink, check, close and register commands to static
     * RegistrationViewModelService handlers. The language handler fills texts only when
     * VersionHelper reports the GALVALIX version mode; in any other mode every text keeps its
     * previous value, null at first. The link text comes from LastSettingHelper, with the setting
     * key chosen by current language.
     */
    using System.Collections.Generic;
using System.Windows.Input;
using SoltaRix.Helpers;

using MToolKit.MVVM.Framework;
using SoltaRix.ViewModels.Services.SubWindows;

namespace SoltaRix.ViewModels.SubWindows
{
    /// <summary>
    /// 注册界面逻辑
    /// </summary>
    public class RegistrationViewModel : BaseViewModel
    {
        public RegistrationViewModel()
        {
        }

        #region Field
        /// <summary>
        /// Several backing fields have names that differ from their properties: preTitle backs
        /// RegistTitle, companyLabelText RegistText1, firmwareVer RegistText2, cameraModel
        /// RegistText3, maxResolution RegistTextCheck and deviceName RegistTextOk.
        /// </summary>
        private string preTitle;
        private string companyLabelText;
        private string firmwareVer;
        private string cameraModel;
        private string registText4;
        private string registText5;
        private string registText6;
        private string registText6Before;
        private string registText6After;
        private string urlLinkText;
        private string registText7;
        private string registText8;
        private string maxResolution;
        private string deviceName;
        private string registerButtonText;
        #endregion

        #region Command
        public ICommand WinCloseCommand { get; set; }
        public ICommand HyperlinkClick { get; set; }
        public ICommand RegisterCommand { get; set; }
        public ICommand RegistCheckCommand { get; set; }
        #endregion


        #region Property
        public string RegistTitle
        {
            get { return preTitle; }
            set { preTitle = value; RaisePropertyChanged("RegistTitle"); }
        }

        public string RegistText1
        {
            get { return companyLabelText; }
            set { companyLabelText = value; RaisePropertyChanged("RegistText1"); }
        }

        public string RegistText2
        {
            get { return firmwareVer; }
            set { firmwareVer = value; RaisePropertyChanged("RegistText2"); }
        }

        public string RegistText3
        {
            get { return cameraModel; }
            set { cameraModel = value; RaisePropertyChanged("RegistText3"); }
        }

        public string RegistText4
        {
            get { return registText4; }
            set { registText4 = value; RaisePropertyChanged("RegistText4"); }
        }

        public string RegistText5
        {
            get { return registText5; }
            set { registText5 = value; RaisePropertyChanged("RegistText5"); }
        }

        public string RegistText6
        {
            get { return registText6; }
            set { registText6 = value; RaisePropertyChanged("RegistText6"); }
        }

        public string RegistText6Before
        {
            get { return registText6Before; }
            set { registText6Before = value; RaisePropertyChanged("RegistText6Before"); }
        }

        public string RegistText6After
        {
            get { return registText6After; }
            set { registText6After = value; RaisePropertyChanged("RegistText6After"); }
        }
        public string UrlLinkText
        {
            get { return urlLinkText; }
            set { urlLinkText = value; RaisePropertyChanged("UrlLinkText"); }
        }
        /// <summary>
        /// RegistText7 and RegistText8 raise no change notification, so a bound view sees only the
        /// value present when it reads them. Neither is set in this class.
        /// </summary>
        public string RegistText7
        {
            get { return registText7; }
            set { registText7 = value; }
        }

        public string RegistText8
        {
            get { return registText8; }
            set { registText8 = value; }
        }

        public string RegistTextCheck
        {
            get { return maxResolution; }
            set { maxResolution = value; RaisePropertyChanged("RegistTextCheck"); }
        }

        public string RegistTextOk
        {
            get { return deviceName; }
            set { deviceName = value; RaisePropertyChanged("RegistTextOk"); }
        }

        public string RegisterButtonText
        {
            get { return registerButtonText; }
            set
            {
                // Returns early on an equal value so no redundant notification is raised. String
                // == compares content, so assigning an equal but separate string instance is also
                // skipped.
                if (registerButtonText == value)
                {
                    return;
                }
                registerButtonText = value;
                RaisePropertyChanged("RegisterButtonText");
            }
        }
        #endregion

        protected override void InitializedAttribute()
        {
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        protected override void InitializedCommand()
        {
            // HyperlinkClick and RegistCheckCommand receive an EventCommandParameter, while
            // WinCloseCommand and RegisterCommand take a plain object, so their bindings supply
            // different parameter types.
            HyperlinkClick = new DelegateCommand<EventCommandParameter>(RegistrationViewModelService.HyperlinkClick);//超链接
            RegistCheckCommand = new DelegateCommand<EventCommandParameter>(RegistrationViewModelService.RegistCheck);//注册
            WinCloseCommand = new DelegateCommand<object>(RegistrationViewModelService.WinClose);
            RegisterCommand = new DelegateCommand<object>(RegistrationViewModelService.Register);
        }

        /// <summary>
        /// 注册本地语言
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            Dictionary<string, string> package = LanguageHelper.CurrentPackage;
            // Only the GALVALIX mode fills texts; with any other mode this method assigns nothing.
            if (VersionHelper.GetVersionMode() == VersionEnum.GALVALIX)
            {
                RegistText1 = package["Key_Regist_GALVALIX_1"];
                RegistText2 = package["Key_Regist_GALVALIX_2"];
                // Compares against the exact lowercase string zh-cn. Any other value, including a
                // different casing, takes the English setting key.
                if (LanguageHelper.CurrentLanguage == "zh-cn")
                {
                    // The link text comes from saved settings via LastSettingHelper.ReadValue, not
                    // from the language package.
                    UrlLinkText =
                        LastSettingHelper.ReadValue<string>("Key_Register_GALVALIXLink");
                }
                else
                {
                    UrlLinkText =
                        LastSettingHelper.ReadValue<string>("Key_Register_GALVALIXLink_EN");
                }
                RegistText3 = package["Key_Regist_GALVALIX_3"];
                RegistText4 = package["Key_Regist_GALVALIX_4"];
                RegistText5 = package["Key_Regist_GALVALIX_5"];
                RegistTextCheck = package["Key_Regist_GALVALIX_6"];
                // The OK label reuses the common confirm text. RegistTitle, RegistText6 with its
                // Before and After parts, RegistText7, RegistText8 and RegisterButtonText are not
                // set in this method.
                RegistTextOk = package["Key_Common_Confirm"];
            }
        }
    }
}
