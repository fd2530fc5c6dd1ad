/*
 * Runs device-list mode switches on one background worker thread, debouncing requests so rapid
 * switches collapse into the last one. WakeUp records a model and restarts a 50 ms
 * DispatcherTimer; its tick pushes that model onto a locked stack and signals resetEvent; the
 * worker pops the newest model, discards the rest, reconfigures the video manager for list or
 * normal mode and publishes YNModelChangedEventArg. Start must run before WakeUp or Stop because
 * it creates the timer, and Stop sends an abort model through the same path.
 */
using SoltaRix.Enums.VideoManager;
using SoltaRix.Models.Visualizer;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.VideoManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using System.Windows;
using MToolkit.Log;
using SoltaRix.EventHandlers.VideoManager;
using MToolKit.MVVM.Framework;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Enums.VP;
using SoltaRix.Models.VideoManager;
using SoltaRix.VisualizerTool.Views;

namespace SoltaRix.Services
{
    public class SwitchDeviceListModelSvc
    {
        public static SwitchDeviceListModelSvc Instance
        {
            get
            {
                return SwitchDeviceListModelSvc.instance;
            }
        }

        public bool IsSwitching { get; set; }

        private ManualResetEvent resetEvent = new ManualResetEvent(false);
        private DispatcherTimer timer;
        private Thread thread;
        private SwitchDeviceListModel curModel;
        private Stack<SwitchDeviceListModel> taskModels = new Stack<SwitchDeviceListModel>();
        private bool isLoaded {get;set;}

        public void Start()
        {
            // The worker starts blocked on resetEvent until the first tick signals it. The
            // DispatcherTimer raises Tick on the dispatcher of the thread that calls Start.
            thread = new Thread(TaskFuc);
            thread.Start();    
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(50);
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Stop();
        }

        public void Stop()
        {
            WakeUp(new SwitchDeviceListModel { IsAbortThread = true });
        }
        
        public void WakeUp(SwitchDeviceListModel model)
        {
            // Stopping first restarts the 50 ms wait, so with calls at 0, 30 and 60 ms only the
            // model from 60 ms is pushed, at about 110 ms.
            timer.Stop();
            curModel = model;
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            lock (taskModels)
            {
                // Pushing rather than replacing lets several ticks queue before the worker wakes;
                // the worker still runs only the top one.
                taskModels.Push(curModel);
            }
            resetEvent.Set();
        }
      
        private void TaskFuc()
        {
            while (true)
            {
                try
                {
                    resetEvent.Reset();
                    SwitchDeviceListModel model;
                    //先判断当前任务数是否大于0，大于0则为清空线程用，否则将线程挂起
                    if (taskModels.Count > 0)
                    {
                        lock (taskModels)
                        {
                            model = taskModels.Pop();
                            //执行最后一个任务后清空
                            taskModels.Clear();
                        }
                    }
                    else
                    {
                        resetEvent.WaitOne();
                        if (taskModels.Count > 0)
                        {
                            lock (taskModels)
                            {
                                model = taskModels.Pop();
                                //执行最后一个任务后清空
                                taskModels.Clear();
                            }
                        }
                        else
                            continue;
                    }
                    //进入切换过程 避免连续点击造成不同状态间的同步问题
                    IsSwitching = true;
                    // The abort model ends the thread by returning from the loop; it is checked
                    // before App.IsClosing so it still works during shutdown.
                    if (model.IsAbortThread)
                    {
                        LogHelper.LogInfo("switch thread quit...");
                        return;
                    }
                    if (!App.IsClosing)
                    {
                        //SDK初始化返回之前不操作设备,也不读取授权结果
                        App.InitSDKSing.WaitOne();
                        VideoManagerViewModel vm = ViewModelLocator.GetInstance().VideoManagerViewModel;
                        // ListModel initializes the list operations; Normal tears them down,
                        // reselects preview devices and allows the main camera only when it was
                        // enabled and licensed.
                        switch (model.ModelEnum)
                        {
                            case DeviceListModelEnum.ListModel:
                                DeviceListOps.Instance.Init(vm);
                                break;
                            case DeviceListModelEnum.Normal:
                                DeviceListOps.Instance.UnInit(vm);
                                //常规模式打开主摄像头,主摄像头的授权标志取自授权结果
                                DeviceListOps.Instance.ReSetPreDevices(vm);
                                vm.IsMainCameraEnable = vm.IsMainCameraEnable && vm.IsLicense;
                                break;
                        }

                        //处理PC视频授权问题
                        if (isLoaded == false)
                        {
                            // Runs once per service instance: licensing is decided on the first
                            // processed request and then kept in vm.IsLicense, which the Normal
                            // case reads.
                            isLoaded = true;
                            bool isLencense = false;
                            // AP and STA device states are always licensed; otherwise the license
                            // holds unless LoadSDKRes equals 1.
                            if (App.DevieStateEnum == DevieStateEnum.AP || App.DevieStateEnum == DevieStateEnum.STA)
                            {
                                isLencense = true;
                            }
                            else
                            {
                                isLencense = App.LoadSDKRes==1?false:true;
                            }
                            LogHelper.LogInfo("SwitchListModelSvc set lencese " + isLencense);
                            EventAggregator<VideoLecenseChangedArg>.Instance.Publish(null, new VideoLecenseChangedArg
                             {
                                 IsLencense = isLencense
                             });
                            vm.IsLicense = isLencense;
                            vm.IsMainCameraEnable = isLencense;
                            // The persisted flag makes the device-type prompt a first-run-only
                            // step: it is set to 1 before the device check, so even when the
                            // prompt does not open it is not offered again.
                            int IsLoadedDeviceStateModel = LastSettingHelper.ReadValue<int>("Key_IsLoadedDeviceStateModel");
                            if (IsLoadedDeviceStateModel == 0)
                            {
                                LastSettingHelper.WriteValue("Key_IsLoadedDeviceStateModel", 1);
                                if (DeviceListOps.Instance.DeviceList == null || DeviceListOps.Instance.DeviceList.Count() <= 0)
                                {
                                    string content = "";
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        content = ViewModelLocator.GetInstance().CommonMainViewModel.Title.Replace(" ", "_") + ";" + MToolKit.MVVM.Framework.LanguageHelper.CurrentLanguage;
                                    }));
                                    // The window is created and shown through Dispatcher.Invoke
                                    // because WPF windows must be built on the UI thread, not on
                                    // this worker.
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        SelectTypeWin subWin = new SelectTypeWin();
                                        subWin.Owner = ViewModelLocator.MainViewInstance;
                                        subWin.Show();
                                    }));
                                }
                            }
                        }

                        // Published after every non-abort switch while the app is not closing,
                        // carrying the requested mode and toolbar parameter.
                        EventAggregator<YNModelChangedEventArg>.Instance.Publish(null, new YNModelChangedEventArg
                        {
                            ModelEnum = model.ModelEnum,
                            ToolBarParameter = model.ToolBarParameter
                        });
                    }
                    IsSwitching = false;
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop continues, so one failing switch does not
                    // stop later requests.
                    LogHelper.LogError("switch thread error:"+ex.Message+"\r\n"+ex.StackTrace);
                    IsSwitching = false;
                }
            }
        }
    
        static SwitchDeviceListModelSvc instance = new SwitchDeviceListModelSvc();
    }
}
