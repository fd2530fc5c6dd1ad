/*
 * Backs the video-recording navigation entry with bindable state: start and stop button
 * visibility, the recording indicator, whether stopping is allowed, whether a save is in progress,
 * elapsed time and the stop button text. Every setter raises change notification by its
 * property-name string. The base class calls the initialization, command and language hooks, and
 * these hand most of the work to VideoNavigationViewModelService, passing this instance. The
 * capture hooks forward to the same service and ignore the page-model list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using SoltaRix.Helpers;
using SoltaRix.Models.Services;
using SoltaRix.Models.TempFile;
using SoltaRix.ViewModels.Services;
using SoltaRix.ViewModels.Services.NavigationBar;

namespace SoltaRix.ViewModels.NavigationBar
{
    /// <summary>
    /// 视频(摄像头录像)导航
    /// </summary>
    public class VideoNavigationViewModel : BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// At start the start button is shown and the stop button is collapsed. StopTimingCommand
        /// reads StopVideoVisibility as its recording check.
        /// </summary>
        private Visibility startVideoVisibility = Visibility.Visible;

        /// <summary>
        /// 开始录像按钮可见性
        /// </summary>
        public Visibility StartVideoVisibility
        {
            get { return startVideoVisibility; }
            set
            {
                startVideoVisibility = value;
                // The name string must match the property name exactly, or bindings miss the
                // update. Notification is raised even when the value is unchanged.
                RaisePropertyChanged("StartVideoVisibility");
            }
        }

        private Visibility stopVideoVisibility = Visibility.Collapsed;

        /// <summary>
        /// 停止录像按钮可见性
        /// </summary>
        public Visibility StopVideoVisibility
        {
            get { return stopVideoVisibility; }
            set
            {
                stopVideoVisibility = value;
                RaisePropertyChanged("StopVideoVisibility");
            }
        }

        private Visibility startedUI = Visibility.Collapsed;

        /// <summary>
        /// 录像中的闪烁标志
        /// </summary>
        public Visibility StartedUI
        {
            get { return startedUI; }
            set
            {
                startedUI = value;
                RaisePropertyChanged("StartedUI");
            }
        }

        /// <summary>
        /// This is false until something sets it.
        /// </summary>
        private bool isCanStop;

        /// <summary>
        /// 是否已过最短录像时间,可以停止
        /// </summary>
        public bool IsCanStop
        {
            get { return isCanStop; }
            set
            {
                isCanStop = value;
                RaisePropertyChanged("IsCanStop");
            }
        }

        private bool isBeingSaved;

        /// <summary>
        /// 是否正在保存录像
        /// </summary>
        public bool IsBeingSaved
        {
            get { return isBeingSaved; }
            set
            {
                isBeingSaved = value;
                RaisePropertyChanged("IsBeingSaved");
            }
        }

        private TimeSpan timeSpan;

        /// <summary>
        /// 已录像时长
        /// </summary>
        public TimeSpan TimeSpan
        {
            get { return timeSpan; }
            set
            {
                timeSpan = value;
                RaisePropertyChanged("TimeSpan");
            }
        }

        /// <summary>
        /// This stays null until RegisterLanguageHandle assigns the text for the current language.
        /// </summary>
        private string stopVideoButtonText;

        /// <summary>
        /// 停止按钮的文字(含倒计时)
        /// </summary>
        public string StopVideoButtonText
        {
            get { return stopVideoButtonText; }
            set
            {
                stopVideoButtonText = value;
                RaisePropertyChanged("StopVideoButtonText");
            }
        }

        /// <summary>
        /// 录像计时的后台线程
        /// </summary>
        public BackgroundWorker Worker { get; set; }

        /// <summary>
        /// 是否停止计时
        /// </summary>
        public bool WorkerCalcel { get; set; }

        /// <summary>
        /// 开始录像(参数为本视图模型)
        /// </summary>
        public ICommand StartVideoCommand { get; set; }

        /// <summary>
        /// 停止录像(参数为本视图模型)
        /// </summary>
        public ICommand StopVideoCommand { get; set; }

        /// <summary>
        /// 拍照:手动时拍一张,定时时开始定时拍照(参数为本视图模型)
        /// </summary>
        public ICommand CaptureCommand { get; set; }

        /// <summary>
        /// 停止定时拍照(录像时不可用:录像也占用 IsTiming)
        /// </summary>
        public ICommand StopTimingCommand { get; set; }

        /// <summary>
        /// 色彩模式改变(参数为本视图模型)
        /// </summary>
        public ICommand ImageSettingChangedCommand { get; set; }

        #endregion

        #region Method

        /// <summary>
        /// The five service initializers run in this order, each receiving this instance, before
        /// the folder path is resolved.
        /// </summary>
        protected override void InitializedAttribute()
        {
            VideoNavigationViewModelService.InitializedModel(this);
            VideoNavigationViewModelService.InitailizedEffect(this);
            VideoNavigationViewModelService.InitailizedPrefix(this);
            VideoNavigationViewModelService.InitailizedOutputFormat(this);
            VideoNavigationViewModelService.InitailizedNameFormat(this);
            // Restores the last saved video folder. When the setting is null or empty, for example
            // on a first run, DefaultFolderPath is used instead.
            FolderParameter.CurrentFolderPath = LastSettingHelper.ReadValue<string>("Video_Path");
            if (string.IsNullOrEmpty(FolderParameter.CurrentFolderPath))
                FolderParameter.CurrentFolderPath = DefaultFolderPath;
        }

        protected override void InitializedCommand()
        {
            // The command parameter is passed straight to the service methods. CanVideo and
            // CanStopVideo decide when each button is enabled.
            StartVideoCommand = new DelegateCommand<object>(VideoNavigationViewModelService.StartVideo, VideoNavigationViewModelService.CanVideo);
            StopVideoCommand = new DelegateCommand<object>(VideoNavigationViewModelService.StopVideo, VideoNavigationViewModelService.CanStopVideo);
            // Both lambdas ignore the command parameter.
            CaptureCommand = new DelegateCommand<object>(o => ScanCapture(), o => CaptureButtonCanIsEnable());
            // Needs a running timer and an enabled stop-timing button, and the stop-video button
            // must not be visible. While recording shows that button, this command stays disabled
            // even though IsTiming is set.
            StopTimingCommand = new DelegateCommand<object>(o => MainViewModelService.StopAutoCaptureTiming(), o => IsTiming && StopTimingButtonIsEnable && StopVideoVisibility != Visibility.Visible);
            // No CanExecute is given, so this command is always enabled.
            ImageSettingChangedCommand = new DelegateCommand<EventCommandParameter>(VideoNavigationViewModelService.ImageSettingChanged);
        }

        public override bool CaptureM(ServiceModel serviceModel, List<BasePageModel> pageModels)
        {
            // pageModels is not used. The result is whatever the service returns for this view
            // model.
            return VideoNavigationViewModelService.CaptureM(serviceModel, this);
        }

        public override void AfterCapture(ServiceModel serviceModel, List<BasePageModel> pageModels)
        {
            VideoNavigationViewModelService.AfterCapture(serviceModel, this);
        }

        protected override void RegisterLanguageHandle()
        {
            // Re-reads the stop text for the "Key_Stop" key, then refreshes the display names of
            // the output-format, image-setting and name-format option lists.
            StopVideoButtonText = LanguageHelper.CurrentPackage["Key_Stop"];
            UpdateOptionDisplayName(OutputFormatOptionModels);
            UpdateOptionDisplayName(ImageSettingOptionModels);
            UpdateOptionDisplayName(NameFormatOptionModels);
        }

        #endregion
    }
}
