/*
 * Runs desktop detection on frames of one video device and keeps the latest detected rectangles.
 * StartDetect initializes once, resolving the render service and render window size and creating a
 * worker thread, then starts that thread; the thread copies a frame every 150 ms, runs
 * AlgorithmHelper.Desktop_detection and hands the result to the render service, which fills the
 * rectangle list. StopDetect pauses detection and Quit ends the thread loop.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SoltaRix.ViewModels;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Helpers;
using MToolkit.Log;
using SoltaRix.ViewModels.Services.Visualizer;
using System.Threading;
using System.Drawing;
using SoltaRix.Models;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.Helpers.Algorithms;
using System.Windows;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Services.VisualizerNavigation
{
    public class DesktopDetectSvcs
    {
        public static DesktopDetectSvcs Instance
        {
            get
            {
                return instance;
            }
        }

        IRenderVisulizerOptionSvc renderSvc;  //IOC容器注入
        List<MRectR> CropRects = new List<MRectR>();  //单例对象保存上次检测的数据

        private double RenderWinWidth { get; set; }  //渲染窗口宽度
        private double RenderWinHeight { get; set; }  //渲染窗口高度

        private bool isInit { get; set; } //是否已经初始化
        private Thread thread { get; set; }         //检测线程对象
        private CopyFrameModel FrameModel { get; set; } //copy数据的缓存对象
        private int deviceKey { get; set; }         //对应的设备
        private bool isStop { get; set; }               //切换视频参数的时候停止检测
        private bool isQuit { get; set; }               //线程退出的标记
       
        /// <summary>
        /// 初始化
        /// </summary>
        private void Init(int devKey)
        {
            // Everything here runs once: the render size is taken from the first container of the
            // first device key passed and is not updated, so later device keys and window resizes
            // reuse it.
            if (!isInit)
            {
                renderSvc = IocContainer.Resolve<IRenderVisulizerOptionSvc>();  
                FrameModel = new CopyFrameModel();  //缓存对象只创建一次
                Rectangle rect=renderSvc.GetFirstContainerRect(devKey);  //第一一个可见的视频控件的大小
                RenderWinWidth = rect.Width;   
                RenderWinHeight = rect.Height; ;  
                LogHelper.LogInfo("RenderWinWidth:" + RenderWinWidth.ToString() + ",RenderWinHeight:" + RenderWinHeight.ToString());
                thread = new Thread(Detect);
            }
            isInit = true;
        }
              
        /// <summary>
        /// 退出检测线程 在程序关闭的时候调用
        /// </summary>
        public void Quit()
        {
            isQuit = true;
            isStop = true;
        }

        /// <summary>
        /// 停止检测具体的行为
        /// </summary>
        public void StopDetect()
        {
            if (!isInit) return;
            isStop = true;
            renderSvc.CloseDesktopDetect(deviceKey);  //关闭卡片检测控件
        }

        /// <summary>
        /// 启动卡片检测
        /// </summary>
        /// <param name="devKey">设备Key</param>
        public void StartDetect(int devKey)
        {
            if (!isInit)
            {
                Init(devKey);
            }
            if (thread == null)
                return;
            this.deviceKey = devKey;
            isStop = false;
            // A Thread can be started only once, so calls after StopDetect just clear isStop and
            // let the running loop resume.
            if (!thread.IsAlive)
            { 
                thread.Start(); //第一次打开检测，需要启动线程，一直等待检测
                LogHelper.LogInfo("Start desktop detect thread");
            }
        }

        public void SetDeviceKey(int devKey)
        {
            this.deviceKey = devKey;
        }

        /// <summary>
        /// 线程函数
        /// </summary>
        private void Detect()
        {
            while (!isQuit)
            {
                Thread.Sleep(150);
                if (!isStop)
                {
                    // Properties cannot be passed by ref, so the cached frame model goes through a
                    // local and is written back.
                    CopyFrameModel temp = this.FrameModel;
                    DeviceListOps.Instance.CopyDataByDevice(ref temp, deviceKey); //copy数据
                    this.FrameModel = temp;
                    // Frames with no data pointer or a zero dimension are skipped, which also
                    // keeps the scale division in DesktopDetect away from zero.
                    if (FrameModel.Data != IntPtr.Zero && FrameModel.Width != 0 && FrameModel.Height != 0)
                    {                      
                        DesktopDetect(FrameModel.Data, FrameModel.Width, FrameModel.Height); //进行检测
                    }
                }
                else
                {
                    // While stopped, the loop keeps closing the detection overlay every 150 ms
                    // until StartDetect clears isStop.
                    renderSvc.CloseDesktopDetect(deviceKey);
                }
            }
        }
   
        /// <summary>
        /// 检测的具体方法
        /// </summary>
        /// <param name="data">检测主体</param>
        /// <param name="width">检测主体的宽度</param>
        /// <param name="height">检测主体的高度</param>
        private void DesktopDetect(IntPtr data, int width, int height)
        {
            // The builder is pre-filled with 1024 null characters as the buffer the detection
            // routine writes its text result into.
            System.Text.StringBuilder str = new System.Text.StringBuilder(new string('\0', 1024));
            AlgorithmHelper.Desktop_detection(data, width, height, 3, str);  //卡片检测算法
            string res = str.ToString();
            //转换检测框格式
            double scaleW = RenderWinWidth / width;
            // Scale factors map frame pixels to the render window: a 1920x1080 frame in a 960x540
            // window gives 0.5 on each axis.
            double scaleH = RenderWinHeight / height;
            List<MRectR> rects = new List<MRectR>();
            renderSvc.OpenSetDesktopDetect(deviceKey, scaleW, scaleH, res,ref rects);
            CropRects = rects; //保存检测结果
        }

        public List<MRectR> GetCropRects()
        {
            if (isStop)   //在切换过程中不返回缓存
            {
                return new List<MRectR>();
            }
            else
            {
                // Returns the list from the latest detection; each detection assigns a new list,
                // so a list already returned is not refilled here by later frames.
                return CropRects;
            }
        }

        static DesktopDetectSvcs instance = new DesktopDetectSvcs();
    }
}
