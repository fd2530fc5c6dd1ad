/*
 * Sets up and drives the video-recording page of the navigation bar, and also saves still captures
 * taken from it. The Initialized and Initailized methods fill a VideoNavigationViewModel's
 * NavigationParameter and option lists, restoring each choice from LastSettingHelper keys that
 * WriteLastSetting later writes back. Start builds a service model and output path, registers the
 * file in the folder list, starts the countdown worker and then opens the recorder on a background
 * task. StopVideo ends the recording and closes that same folder entry through the shared
 * recordItemKey. CanVideo and CanStopVideo gate the commands, and
 * CommandManager.InvalidateRequerySuggested is called whenever their inputs change.
 */
using SoltaRix.Enums;
using SoltaRix.Enums.NavigationBar;
using SoltaRix.EventHandlers.Folder;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.Helpers;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.Services;
using SoltaRix.Services.Navigation;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.ViewModels.VideoManager;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using SoltaRix.Helpers.CmImage;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoltaRix.ViewModels.Services.NavigationBar
{
    /// <summary>
    /// 视频导航栏服务
    /// </summary>
    public class VideoNavigationViewModelService
    {
        #region 初始服务

        /// <summary>
        /// 初始化模型。
        /// </summary>
        /// <param name="videoVm"></param>
        public static void InitializedModel(VideoNavigationViewModel videoVm)
        {
            //模式
            videoVm.Navigation = NavigationEnum.Video;
            videoVm.InitModel();
            //子摄像头显示
            videoVm.ShowSubCameraInRightBootm = true;

            //不保存最后设置参数
            videoVm.IsCanWriteLastSetting = false;

            //导航栏参数
            videoVm.NavigationParameter = new NavigationParameterModel()
            {
                ResolutionType = ResolutionTypeEnum.VideoCapture,
                Cropping = new CroppingOptionModel()
                {
                    CroppingMode = CroppingEnum.None,
                },
                Timing = new TimingOptionModel()
                {
                    TimingMode = TimingEnum.Auto
                }
            };

            // The full-window button is shown only when IsOpenFullScreenForVideo is exactly 1; any
            // other value, such as 0 or 2, keeps it collapsed.
            var visible = Visibility.Collapsed;
            if (App.SoftwareModel.IsOpenFullScreenForVideo == 1)
            {
                visible = Visibility.Visible;
            }

            // Rotation and watermark buttons are hidden in every case on this page; only the
            // full-window button depends on the setting above.
            videoVm.ToolBarParameter.LeftRotateVisibility = Visibility.Collapsed;
            videoVm.ToolBarParameter.RightRotateVisibility = Visibility.Collapsed;
            videoVm.ToolBarParameter.FullWindowVisibility = visible;
            videoVm.ToolBarParameter.WatermarkVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 初始化外部效果
        /// </summary>
        /// <param name="videoVm">视频的导航视图模型</param>
        public static void InitailizedEffect(VideoNavigationViewModel videoVm)
        {
            //外部效果的设置
            videoVm.ImageSettingOptionModels = new ObservableCollection<ImageSettingOptionModel>();
            // The list is fixed at two entries with full colour first, so the fallback below picks
            // FullColor.
            videoVm.ImageSettingOptionModels.Add(new ImageSettingOptionModel()
            {
                ImageSettingMode = ImageSettingEnum.FullColor,
                DisplayKey = "COLORKEY"
            });
            videoVm.ImageSettingOptionModels.Add(new ImageSettingOptionModel()
            {
                ImageSettingMode = ImageSettingEnum.Mosaic,
                DisplayKey = "Mosaic",
                DisplayName = "Mosaic"
            });

            // Reads the saved Video_Effect mode and looks for the option with the same enum value;
            // a stored value that matches neither entry makes the lookup return null.
            var currentImageSettingModel =
                videoVm.ImageSettingOptionModels.FirstOrDefault(
                    x => x.ImageSettingMode == LastSettingHelper.ReadValue<ImageSettingEnum>("Video_Effect"));
            if (currentImageSettingModel != null)
            {
                // Writes into the NavigationParameter instance that InitializedModel creates, so
                // InitializedModel must run before this and the other Initailized methods. Running
                // it afterwards would replace the object and drop these choices.
                videoVm.NavigationParameter.ImageSetting = currentImageSettingModel;
            }
            else
            {
                videoVm.NavigationParameter.ImageSetting =
                    videoVm.ImageSettingOptionModels.FirstOrDefault();
            }
        }

        /// <summary>
        /// 初始化前缀。
        /// </summary>
        /// <param name="videoVm">视频的导航视图模型。</param>
        public static void InitailizedPrefix(VideoNavigationViewModel videoVm)
        {
            //前缀
            videoVm.NavigationParameter.Prefix = LastSettingHelper.ReadValue<string>("Video_Prefix");

            // A null or empty saved Video_Prefix falls back to the default, so a cleared prefix
            // becomes VIDEO_ again the next time this runs.
            if (string.IsNullOrEmpty(videoVm.NavigationParameter.Prefix))
            {
                videoVm.NavigationParameter.Prefix = "VIDEO_";
            }
        }

        /// <summary>
        /// 初始化输出格式
        /// </summary>
        /// <param name="videoVm">视频的导航视图模型</param>
        public static void InitailizedOutputFormat(VideoNavigationViewModel videoVm)
        {
            //输出格式
            videoVm.OutputFormatOptionModels =
                ContextMenuHelper.GetContextMenuCollection<OutputFormatOptionModel, OutputFormatEnum>(
                    App.SoftwareModel.OutputFormatCollectionForVideo);

            // The choices come from OutputFormatCollectionForVideo, so the saved Video_Output
            // value is restored only if that format is still in the collection. Otherwise the
            // first configured format is used, and an empty collection leaves OutputFormat null.
            var currentOutputModel =
                videoVm.OutputFormatOptionModels.FirstOrDefault(
                    x => x.OutputFormatMode == LastSettingHelper.ReadValue<OutputFormatEnum>("Video_Output"));

            if (currentOutputModel != null)
            {
                videoVm.NavigationParameter.OutputFormat = currentOutputModel;
            }
            else
            {
                videoVm.NavigationParameter.OutputFormat =
                    videoVm.OutputFormatOptionModels.FirstOrDefault();
            }
        }

        /// <summary>
        /// 初始化名称
        /// </summary>
        /// <param name="videoVm">视频的导航视图模型</param>
        public static void InitailizedNameFormat(VideoNavigationViewModel videoVm)
        {
            //命名方式
            videoVm.NameFormatOptionModels = new ObservableCollection<NameFormatOptionModel>();
            // Two naming modes are offered, serial number then date-time; a saved Video_Names
            // value that matches neither falls back to Number through FirstOrDefault below.
            videoVm.NameFormatOptionModels.Add(new NameFormatOptionModel()
            {
                NameFormatMode = NameFormatEnum.Number,
                DisplayKey = "Key_NamedBy_Serial"
            });
            videoVm.NameFormatOptionModels.Add(new NameFormatOptionModel()
            {
                NameFormatMode = NameFormatEnum.DateTime,
                DisplayKey = "Key_NamedBy_DateTime"
            });

            var currentNameFormatModel =
                videoVm.NameFormatOptionModels.FirstOrDefault(
                    x => x.NameFormatMode == LastSettingHelper.ReadValue<NameFormatEnum>("Video_Names"));
            if (currentNameFormatModel != null)
            {
                videoVm.NavigationParameter.NameFormat = currentNameFormatModel;
            }
            else
            {
                videoVm.NavigationParameter.NameFormat = videoVm.NameFormatOptionModels.FirstOrDefault();
            }
        }

        /// <summary>
        /// 写最后设置。
        /// </summary>
        public static void WriteLastSetting()
        {
            // Uses the locator's shared page instance; if that instance is null, nothing is
            // written.
            var videoVm = ViewModelLocator.GetInstance().VideoNavigationViewModel;
            //空跳出
            if (videoVm == null)
            {
                return;
            }

            //外部效果
            LastSettingHelper.WriteValue("Video_Effect", videoVm.NavigationParameter.ImageSetting.ImageSettingMode);
            //输出格式
            LastSettingHelper.WriteValue("Video_Output", videoVm.NavigationParameter.OutputFormat.OutputFormatMode);
            //前缀
            LastSettingHelper.WriteValue("Video_Prefix", videoVm.NavigationParameter.Prefix);
            //命名方式
            LastSettingHelper.WriteValue("Video_Names", videoVm.NavigationParameter.NameFormat.NameFormatMode);
            //目录
            LastSettingHelper.WriteValue("Video_Path", videoVm.FolderParameter.CurrentFolderPath);
            //水印设置
            videoVm.WriteWatermarkAndSubCamera("Video_");
        }

        #region 摄像

        /// <summary>
        /// Folder-list key of the recording in progress, shared between Start and the StopVideo
        /// overload that ends the folder entry. Because it is static, only the latest Start is
        /// tracked, and a second Start before a stop overwrites it.
        /// </summary>
        private static string recordItemKey;

        /// <summary>
        /// 按照视频捕获的命令。
        /// </summary>
        public static void StartVideo(object obj)
        {
            #region 转换参数
            // The command parameter is ignored; the page comes from the locator, and its own
            // Navigation and NavigationParameter are passed on.
            var videoVm = ViewModelLocator.GetInstance().VideoNavigationViewModel;

            Start(
                videoVm, videoVm.Navigation, videoVm.NavigationParameter);
            #endregion
        }

        /// <summary>
        /// 刻录视频。
        /// </summary>
        /// <param name="videoVm"></param>
        /// <param name="navigaionEunm"></param>
        /// <param name="navigationParameter"></param>
        public static void Start(VideoNavigationViewModel videoVm, NavigationEnum navigaionEunm, NavigationParameterModel navigationParameter)
        {
            // Read on the calling thread before any work starts, so the background task below uses
            // the sub-camera choice as it was when recording began.
            var isOpenSubCamera = videoVm.ToolBarParameter.IsOpenSubCamera;
            #region 创建服务参数模型
            ServiceModel serviceModel = IocContainer.Resolve<IServiceModelFactory>().CreateServiceModel(navigaionEunm, navigationParameter, videoVm.ToolBarParameter);

            // UpdateServiceModel may change the model through ref. Returning false aborts before
            // any path, folder entry or UI state is touched, so a refused start leaves the page
            // unchanged.
            if (!videoVm.UpdateServiceModel(ref serviceModel)) //必须操作
            {
                return;
            }

            // The final file path is stored as DstPath, so the folder entry and the recorder use
            // the same file; the output format is converted to the integer passed to
            // VideoManager.StartVideo.
            string outputPath = PathHelper.GetFinalFilePath(serviceModel, false);
            serviceModel.DstPath = outputPath;
            int videoFormat = serviceModel.OutputInfo.VideoOutputFormatConvert();
            #endregion

            var item_key = PathHelper.GetItemKey();
            // The folder list gets a processing entry before recording starts. Its key is kept so
            // that either the failure branch below or StopVideo can close that entry.
            EventAggregator<FolderAddItemEventArg>.Instance
                        .Publish(null,
                        new FolderAddItemEventArg(item_key)
                        {
                            ItemPath = serviceModel.DstPath,
                            IsProcess = true
                        });

            recordItemKey = item_key;

            // Swaps the start button for the stop button before the recorder has actually started;
            // the failure paths below swap them back.
            videoVm.StopVideoVisibility = Visibility.Visible;
            videoVm.StartVideoVisibility = Visibility.Collapsed;

            videoVm.IsTiming = true;
            videoVm.IsImageProcess = true;
            // IsCanStop stays false until the countdown worker reaches the minimum record time.
            // Until then CanStopVideo is false and StopVideo ignores the request while the main
            // camera is showing.
            videoVm.IsCanStop = false;
            EventAggregator<CaptureStatusChangedEventArg>.Instance
                .Publish(null,
                new CaptureStatusChangedEventArg()
                {
                    IsBegin = videoVm.IsTiming,
                    IsVideoing = true,
                });
            // The countdown worker starts before the recorder and runs until WorkerCalcel is set,
            // either by StopVideo or by the failure branch below.
            CountdownTimeStart(videoVm);

            Task.Factory.StartNew<bool>(() =>
            {
                #region 相关摄像头操作
                bool bResult = false;
                try
                {
                    // 视频帧率
                    var FrameRate = App.SoftwareModel.RecordRate;

                    // Frame rates outside 1 to 20 fall back to 7: a configured 0 or 25 records at
                    // 7, while 15 is kept.
                    if (FrameRate <= 0 || FrameRate > 20)
                    {
                        FrameRate = 7;
                    }

                    // With the sub-camera open, its top-left position and size from VideoParameter
                    // are also passed to the recorder.
                    if (isOpenSubCamera)
                    {
                        //开启子摄像头录制
                        var 子视频参数 = videoVm.VideoParameter;
                        bResult = videoVm.VideoManager.StartVideo(outputPath, videoFormat, FrameRate,
                            子视频参数.SubCameraTopX,
                            子视频参数.SubCameraTopY,
                            子视频参数.SubCameraWidth,
                            子视频参数.SubCameraHeight);
                    }
                    else
                    {
                        //不开启子摄像头录制
                        bResult = videoVm.VideoManager.StartVideo(outputPath, videoFormat, FrameRate);
                    }

                }
                catch (Exception ex)
                {
                    // This catch runs on a worker thread, so the view-model reset is marshalled to
                    // the UI dispatcher. The task still returns false, so the continuation's
                    // failure branch runs as well and closes the folder entry.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        videoVm.IsTiming = false;
                        videoVm.IsImageProcess = false;
                        EventAggregator<CaptureStatusChangedEventArg>.Instance
                            .Publish(null,
                            new CaptureStatusChangedEventArg()
                            {
                                IsBegin = videoVm.IsTiming,
                                IsVideoing = false
                            });
                        videoVm.StopVideoVisibility = Visibility.Collapsed;
                        videoVm.StartVideoVisibility = Visibility.Visible;
                        videoVm.TimeSpan = new TimeSpan();
                    });
                    bResult = false;
                    LogHelper.LogError(ex);
                }

                return bResult;
                #endregion
            }).ContinueWith(startSucess =>
            {
                // On success only the recording folder is announced; the UI was already switched
                // to the recording state before the task started.
                if (startSucess.Result)
                {
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        EventAggregator<VideoRecordStatusChangedEventArg>.Instance
                            .Publish(null,
                            new VideoRecordStatusChangedEventArg()
                            {
                                VideoRecordingPath = videoVm.FolderParameter.CurrentFolderPath,
                                IsBegin = true
                            });
                    }));
                }
                else
                {
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        // Setting WorkerCalcel ends the countdown loop. The folder entry is closed
                        // as failed using the locally captured key rather than recordItemKey.
                        videoVm.WorkerCalcel = true;
                        videoVm.IsTiming = false;
                        videoVm.IsImageProcess = false;
                        EventAggregator<CaptureStatusChangedEventArg>.Instance
                            .Publish(null,
                            new CaptureStatusChangedEventArg()
                            {
                                IsBegin = videoVm.IsTiming,
                                IsVideoing = false
                            });
                        EventAggregator<FolderEndItemProcessEventArg>.Instance
                            .Publish(null,
                            new FolderEndItemProcessEventArg(item_key, false));
                        videoVm.StopVideoVisibility = Visibility.Collapsed;
                        videoVm.StartVideoVisibility = Visibility.Visible;
                        videoVm.TimeSpan = new TimeSpan();
                        videoVm.StartedUI = Visibility.Collapsed;
                    }));
                }
            });
        }
        #endregion

        /// <summary>
        /// 停止摄像。
        /// </summary>
        public static void StopVideo(object obj)
        {
            // Any exception from the typed overload is logged and swallowed; an argument that is
            // not a VideoNavigationViewModel reaches that overload as null.
            try
            {
                StopVideo(obj as VideoNavigationViewModel);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        public static void StopVideo(VideoNavigationViewModel videoVm)
        {
            // 主摄像头打开且软件未在关闭，如果没在进行视频拍摄，就直接退出
            if (ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.IsVideoShow && !CommoMainViewModelService.SoftClosing)
            {
                if (videoVm.IsTiming == false)
                    return;
                // IsCanStop false means the minimum record time has not passed, so an early stop
                // is dropped. When the camera is hidden or the software is closing, neither check
                // applies and the device is stopped.
                if (videoVm.IsCanStop == false)
                    return;
            }

            // 视频停止时，生成当前的视频信息
            Task.Factory.StartNew(() =>
            {
                #region 摄像头释放
                // The device stop runs off the UI thread. IsBeingSaved is then set on the
                // dispatcher, which makes CanStopVideo false until the continuation clears it.
                DeviceOpManager.StopVideo(videoVm.VideoManager.MainDeviceScene);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    videoVm.IsBeingSaved = true;
                    //解决 停止录像后，Start按钮，不可用，需回调
                    CommandManager.InvalidateRequerySuggested();
                });
                #endregion
            }).ContinueWith(x =>
            {
                // BeginInvoke queues the reset without blocking the continuation thread. The
                // folder entry is closed as successful with recordItemKey before its file size is
                // requested, and WorkerCalcel ends the countdown loop.
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    videoVm.IsTiming = false;
                    videoVm.IsImageProcess = false;
                    EventAggregator<CaptureStatusChangedEventArg>.Instance
                        .Publish(null,
                        new CaptureStatusChangedEventArg()
                        {
                            IsBegin = videoVm.IsTiming,
                        });
                    ////增加停止通知
                    EventAggregator<FolderEndItemProcessEventArg>.Instance
                        .Publish(null,
                        new FolderEndItemProcessEventArg(recordItemKey, true));
                    videoVm.StopVideoVisibility = Visibility.Collapsed;
                    videoVm.StartVideoVisibility = Visibility.Visible;
                    videoVm.WorkerCalcel = true;
                    videoVm.TimeSpan = new TimeSpan();
                    videoVm.StartedUI = Visibility.Collapsed;
                    videoVm.IsBeingSaved = false;

                    //加载目录尺寸
                    EventAggregator<FolderLoadFileSizeEventArg>.Instance
                        .Publish(null,
                        new FolderLoadFileSizeEventArg()
                        {
                            ItemKey = recordItemKey
                        });

                    // An empty path with IsBegin false announces that no recording is active.
                    EventAggregator<VideoRecordStatusChangedEventArg>.Instance
                     .Publish(null,
                     new VideoRecordStatusChangedEventArg()
                     {
                         VideoRecordingPath = string.Empty,
                         IsBegin = false
                     });
                }));
            });
        }

        /// <summary>
        /// 倒计时开始
        /// </summary>
        private static void CountdownTimeStart(VideoNavigationViewModel videoVm)
        {
            // maxSecond is the minimum record time in seconds. It sets both the countdown shown on
            // the stop button and the point at which stopping is allowed.
            int maxSecond = IocContainer.Resolve<IVideoMinRecordTime>().GetMinRecordTime();
            videoVm.Worker = new BackgroundWorker();
            videoVm.Worker.WorkerReportsProgress = true;
            videoVm.Worker.WorkerSupportsCancellation = true;
            // The loop ticks every 100 ms and counts i through 1..9 then 0, so every tenth tick
            // adds one second to TimeSpan. It ends only when WorkerCalcel becomes true.
            videoVm.Worker.DoWork += (s, e) =>
            {
                videoVm.WorkerCalcel = false;
                int i = 0;
                // The first report uses progress -1 to show the full count, for example Stop(5)
                // when maxSecond is 5.
                videoVm.Worker.ReportProgress(-1, videoVm.TimeSpan);
                while (!videoVm.WorkerCalcel)
                {
                    i = (i + 1) % 10;
                    if (i == 0)
                    {
                        videoVm.TimeSpan = videoVm.TimeSpan.Add(TimeSpan.FromSeconds(1));
                        // Progress is reported with i, which is 0 here, and carries the seconds
                        // left. With maxSecond 5, after two seconds the button reads Stop(3), and
                        // at zero it reads plain Stop. No reports are sent once IsCanStop is true.
                        if (!videoVm.IsCanStop)
                            videoVm.Worker.ReportProgress(i, maxSecond - videoVm.TimeSpan.Seconds);
                    }
                    // Only the seconds component of TimeSpan is compared, on every 100 ms tick, so
                    // IsCanStop is set and commands are re-queried repeatedly during the matching
                    // second.
                    if (videoVm.TimeSpan.Seconds == maxSecond)
                    {
                        videoVm.IsCanStop = true;
                        ApplicationHelper.Invoke(() => { CommandManager.InvalidateRequerySuggested(); });
                    }
                    // StartedUI flips when i is 5 or 0, toggling between Visible and Hidden twice
                    // a second.
                    if (i % 5 == 0)
                        videoVm.StartedUI = videoVm.StartedUI == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
                    Thread.Sleep(100);
                }
            };
            videoVm.Worker.ProgressChanged += (s, e) =>
            {
                // Negative progress marks the initial report; later reports carry the seconds left
                // in UserState, and a value of 0 selects the label without a count.
                if (e.ProgressPercentage < 0)
                {
                    videoVm.StopVideoButtonText = Convert.ToString(LanguageHelper.CurrentPackage["Key_Stop"]) + "(" + maxSecond + ")";
                }
                else
                {
                    if (e.UserState.ToString() == "0")
                    {
                        ApplicationHelper.Invoke(() =>
                        {
                            videoVm.StopVideoButtonText = Convert.ToString(LanguageHelper.CurrentPackage["Key_Stop"]);
                            CommandManager.InvalidateRequerySuggested();
                        });

                    }
                    else
                    {
                        ApplicationHelper.Invoke((Action)(() =>
                        {
                            videoVm.StopVideoButtonText = Convert.ToString(LanguageHelper.CurrentPackage["Key_Stop"]) + "(" + e.UserState.ToString() + ")";
                            CommandManager.InvalidateRequerySuggested();
                        }));
                    }
                }
            };
            videoVm.Worker.RunWorkerAsync();
        }

        /// <summary>
        /// 能否捕获视频。
        /// </summary>
        /// <param name="arg">参数</param>
        /// <returns></returns>
        public static bool CanVideo(object arg)
        {
            if (arg == null)
            {
                return false;
            }

            VideoNavigationViewModel videoVm = arg as VideoNavigationViewModel;
            if (videoVm == null)
            {
                return false;
            }
            // Recording can start only when the main camera is enabled and showing, capture is
            // globally allowed, and the page's own capture check passes. Message windows switch
            // IsCanCapture off while open. A null or wrong-type argument disables the command.
            return videoVm.VideoManager.IsMainCameraEnable && MainViewModelService.IsCanCapture
                && videoVm.VideoManager.MainDeviceScene.IsVideoShow && videoVm.CaptureButtonCanIsEnable();
        }

        /// <summary>
        /// 能否停止视频
        /// </summary>
        /// <param name="arg">参数</param>
        /// <returns></returns>
        public static bool CanStopVideo(object arg)
        {
            if (arg == null)
            {
                return false;
            }

            VideoNavigationViewModel videoVm = arg as VideoNavigationViewModel;
            if (videoVm == null)
            {
                return false;
            }

            // Stopping is offered only after the minimum record time and not while StopVideo is
            // saving; this matches the guard inside StopVideo.
            return videoVm.IsBeingSaved == false && videoVm.IsCanStop == true;
        }
        #endregion

        #region 拍照

        /// <summary>
        /// 色彩模式改变:用户选择时通知视频区(打码框等);下拉框加载时自己选中不算
        /// </summary>
        /// <param name="obj"></param>
        public static void ImageSettingChanged(EventCommandParameter obj)
        {
            var videoVm = obj.Parameter as VideoNavigationViewModel;
            var eventArg = obj.EventArgs as SelectionChangedEventArgs;
            if (videoVm == null || eventArg == null || eventArg.RemovedItems.Count == 0)
                return;
            // Published with the page as sender, carrying the mode from NavigationParameter rather
            // than from the event's added items.
            EventAggregator<ImageSettingChangedEventArg>.Instance.Publish(videoVm, new ImageSettingChangedEventArg()
            {
                ImageSetting = videoVm.NavigationParameter.ImageSetting.ImageSettingMode
            });
        }

        /// <summary>
        /// 拍照:常规模式打开的主摄像头拍一张到临时文件
        /// </summary>
        internal static bool CaptureM(ServiceModel serviceModel, VideoNavigationViewModel videoVm)
        {
            // Captures to serviceModel.SrcPath, which AfterCapture then loads, and returns
            // VideoManager's result unchanged.
            return videoVm.VideoManager.Capture(serviceModel.SrcPath);
        }

        /// <summary>
        /// 拍照后:旋转、打码、色彩处理(同画视的处理),存为JPG并加入文件列表
        /// </summary>
        internal static void AfterCapture(ServiceModel serviceModel, VideoNavigationViewModel videoVm)
        {
            try
            {
                // A zero handle means the load failed. Returning here still runs the finally
                // block, so the service model is disposed either way.
                serviceModel.Src = CmImageHelper.mcvLoadImage(serviceModel.SrcPath, 0, 0);
                if (serviceModel.Src == IntPtr.Zero)
                    return;
                VisualizerNavigationViewModelService.ProcessImage(serviceModel);

                //视频导航的输出格式是录像的,照片存为JPG
                serviceModel.OutputInfo.OutputFormat = OutputFormatEnum.JPG;
                // The format was switched to JPG just above, before the temporary path is created
                // and the image is written, replacing the page's video format on this model.
                string newPath = PathHelper.CreateDstTemleFilePath(serviceModel);
                IocContainer.Resolve<IImageOutputFormat>().ImageOutputFormatWithNewPath(serviceModel.Src, newPath,
                    serviceModel.OutputInfo.OutputFormat, serviceModel.xDPI, serviceModel.yDPI);
                // The image is written to a temporary path first and moved to the final name only
                // if nothing exists there. If a file already exists, the folder entry still points
                // at destPath.
                string destPath = PathHelper.GetFinalFilePath(serviceModel, false, false);
                if (!File.Exists(destPath))
                    FileHelper.Move(newPath, destPath);

                // The entry is added as processing and then closed as successful straight away,
                // because the file is already written at this point.
                var item_key = PathHelper.GetItemKey();
                EventAggregator<FolderAddItemEventArg>.Instance.Publish(null,
                    new FolderAddItemEventArg(item_key) { ItemPath = destPath, IsImage = true, IsProcess = true });
                EventAggregator<FolderEndItemProcessEventArg>.Instance.Publish(null, new FolderEndItemProcessEventArg(item_key, true));
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
            finally
            {
                // Dispose runs after success, after the early return and after a logged exception.
                serviceModel.Dispose();
            }
        }

        #endregion

        public static void FolderTooSmall(object sender, FolderTooSmallEventArg ergs)
        {
        }
    }
}
