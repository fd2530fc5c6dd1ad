/*
 * Drives a hand-triggered zoom on one video device's preview. A worker thread copies a frame every
 * 150 ms and runs AlgorithmHelper.Hand_detection; when the midpoint of the two reported points
 * moves far enough, it is mapped into render-window coordinates and a 30 ms DispatcherTimer zooms
 * matching video items around it for 20 ticks. Detection pauses while that timer runs, through the
 * isStop flag that StartDectect, StopDectect and the timer share.
 */
using SoltaRix.Helpers;
using SoltaRix.Helpers.CmImage;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.VideoManager;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Linq;
using System.Text;
using System.Windows.Threading;
using System.Windows;
using System.Threading;
using System.Drawing;
using SoltaRix.Models;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.Helpers.Algorithms;


namespace SoltaRix.Services.VisualizerNavigation
{
   public class HandDetectSvc
    {
       public static HandDetectSvc Instance
       {
           get
           {
               return instance;
           }
       }

       IRenderVisulizerOptionSvc renderSvc;
        /// <summary>
        /// Midpoint of the previous detection, in frame pixels, used to ignore small movements.
        /// </summary>
        private double preFPointX = 0;
       private double preFPointY = 0;
       private double RenderWinWidth { get; set; }  //渲染窗口宽度
       private double RenderWinHeight { get; set; }  //渲染窗口高度

       private DispatcherTimer timer { get; set; } = null;  //定时两指缩放
       private int count { get; set; } //定时器计数
       private double centerX { get; set; } //定时器的缩放的中心点
       private double centerY { get; set; } //定时器的缩放的中心点
       private int deviceKey { get; set; } //两指缩放针对的设备
       private bool isInit { get; set; } //是否已经初始化
       private Thread thread { get; set; }
       /// <summary>
       /// Shared by the worker, StopDectect and the timer: true pauses frame checks.
       /// </summary>
       private bool isStop { get; set; } = false;
       private bool isQuit { get; set; }
       private CopyFrameModel FrameModel { get; set; }   //两指数据的缓存对象
      
       /// <summary>
       /// 初始化
       /// </summary>
       private void Init(int devKey)
       {
           if (!isInit)
           {
               renderSvc = IocContainer.Resolve<IRenderVisulizerOptionSvc>();  //容器注入视频渲染方法对象
               FrameModel = new CopyFrameModel(); //缓存对象只创建一次
               Rectangle rect = renderSvc.GetFirstContainerRect(devKey);  //渲染窗口大小
               // A container with no width or height falls back to the main window's size for the
               // coordinate mapping.
               if (rect.Width > 0 && rect.Height > 0)
               {
                   RenderWinWidth = rect.Width;
                   RenderWinHeight = rect.Height;
               }
               else
               {
                   RenderWinWidth = Application.Current.MainWindow.ActualWidth;
                   RenderWinHeight = Application.Current.MainWindow.ActualHeight;
               }
              
               LogHelper.LogInfo("RenderWinWidth:" + RenderWinWidth.ToString() + ",RenderWinHeight:" + RenderWinHeight.ToString());
                // The DispatcherTimer raises Tick on the dispatcher of the thread that runs Init.
                timer = new DispatcherTimer();
               timer.Interval = TimeSpan.FromMilliseconds(30);
               timer.Tick += new EventHandler(Timer_Tick);  //初始化定时器
               thread = new Thread(Check); //初始化线程
           }
            isInit = true;
       }

       /// <summary>
       /// 退出线程
       /// </summary>
       public void Quit()
       {
           isStop = true;
           isQuit = true;
       }
              
       /// <summary>
       /// 停止两指缩放具体的的行为
       /// </summary>
       public void StopDectect()
       {
           if (!isInit) return;
           TimerStop();
           isStop = true;
       }

       /// <summary>
       /// 启动两指缩放
       /// </summary>
       /// <param name="devKey"></param>
       public void StartDectect(int devKey)
       {
           if (!isInit)
           {
               Init(devKey); //第一次打开两指缩放，进行初始化
           }
           this.deviceKey = devKey;
           if (thread == null)
               return;
           isStop = false;
           // A Thread can be started only once; later calls just clear isStop so the existing loop
           // resumes.
           if (!thread.IsAlive)
           {
               thread.Start(); //第一次打开两指缩放，需要启动检测的线程
               LogHelper.LogInfo("Start two finger check thread");
           }
       }

       /// <summary>
       /// 线程函数
       /// </summary>
       private void Check()
       {
           while (!isQuit)
           {
               Thread.Sleep(150);
               if (!isStop)
               {
                   CopyFrameModel temp = this.FrameModel;
                   DeviceListOps.Instance.CopyDataByDevice(ref temp, deviceKey); //copy视频缓存更新两指缩放的缓存
                   this.FrameModel = temp;
                   if (FrameModel.Data != IntPtr.Zero && FrameModel.Width != 0 && FrameModel.Height != 0)
                   {
                         HandDetection(FrameModel.Data, FrameModel.Width, FrameModel.Height); //进行检测
                   }      
               }
           }
       }

       //检测成功后的定时器设置
       private void Timer_Tick(object sender, EventArgs e)
       {
           LogHelper.LogInfo("timer is on scale centerx:" + centerX.ToString() + ",centery:" + centerY.ToString());
           // Only video items for this device that are not at one-to-one size are zoomed.
           foreach (var item in ViewModelLocator.GetInstance().VisualizerViewModel.VisualizerModels.SelectMany(o => o.SubItems).Where(o => o.IsVideoModel && o.Key == deviceKey && !o.IsOneToOne))
           {
               //同滚轮放大一步(限于 MinScale..MaxScale)，再平移使检测到的中心(预览画面的像素)留在原处
               double preScale = item.Scale, step = 1.1;
               item.SoftZoom(1, deviceKey, ref step);
               // The offset keeps the detected point fixed: centerX is scaled to the item's
               // original width, measured from its middle and multiplied by the scale change. With
               // OriginalWidth and RenderWinWidth both 960, centerX 400 and Scale going from 1.0
               // to 1.1, offsetX is (400 - 480) * (1.0 - 1.1) = 8.
               double offsetX = (centerX * item.OriginalWidth / RenderWinWidth - item.OriginalWidth / 2) * (preScale - item.Scale);
               double offsetY = (centerY * item.OriginalHeight / RenderWinHeight - item.OriginalHeight / 2) * (preScale - item.Scale);
               item.OffsetView(true, ref offsetX, ref offsetY);
           }
           count++;
           // After 20 ticks, about 600 ms at the nominal 30 ms interval, the zoom stops and
           // detection resumes by clearing isStop.
           if (count >= 20)
           {
               timer.Stop();
               count = 0;
               isStop = false;
           }
       }
       //停止定时器
       private void TimerStop()
       {
           timer.Stop();
           count = 0;
       }
       //启动定时器
       private void TimerStart(double x, double y, double resolutionW, double resolutionH)
       {
           // Maps the frame point to render-window coordinates: x 800 in a 1920-wide frame with a
           // 960-wide render window gives centerX 400.
           centerX = x * RenderWinWidth / resolutionW;
           centerY = y * RenderWinHeight / resolutionH;
           if (timer.IsEnabled)
           {
               timer.Stop();
           }
           timer.Start();
           // Setting isStop pauses frame detection while the zoom runs, so new detections cannot
           // restart it midway.
           isStop = true;
       }    

      /// <summary>
      /// 两指缩放的检测方法
      /// </summary>
      /// <param name="data">检测主体</param>
      /// <param name="width">检测主体的宽度</param>
      /// <param name="height">检测主体的高度</param>
       private void HandDetection(IntPtr data, int width, int height)
       {
           System.Text.StringBuilder str = new System.Text.StringBuilder();
           //调用手指检测的算法
           int handFound = AlgorithmHelper.Hand_detection(data, width, height, 3, str);
           // A zero return means no hand; the remembered midpoint is left as it was.
           if (handFound == 0)
           {
               LogHelper.LogInfo("hand is leave return false");
               return;
           }
          
           string result = str.ToString();
           if (!string.IsNullOrEmpty(result))
           {
               string[] pointLs = result.Split(new char[] {','});
               // The result is read as comma-separated x1, y1, x2, y2; fields past the fourth are
               // ignored and a field that fails to parse stays 0.
               if (pointLs != null && pointLs.Count() >= 4)
               {           
                   double pointX1 = 0, pointY1 = 0, pointX2 = 0, pointY2 = 0;
                   if (double.TryParse(pointLs[0], out pointX1))
                   {
                       pointX1 = double.Parse(pointLs[0]);
                   }
                   if (double.TryParse(pointLs[1], out pointY1))
                   {
                       pointY1 = double.Parse(pointLs[1]);
                   }
                   if (double.TryParse(pointLs[2], out pointX2))
                   {
                       pointX2 = double.Parse(pointLs[2]);
                   }
                   if (double.TryParse(pointLs[3], out pointY2))
                   {
                       pointY2 = double.Parse(pointLs[3]);
                   }

                 LogHelper.LogInfo("HandDetect x1:" + pointX1.ToString() + ",y1:" + pointY1.ToString() + ";x2:" + pointX2.ToString() + ",y2:" + pointY2.ToString());
                   double pointX = (pointX1 + pointX2) / 2;
                   double pointY = (pointY1 + pointY2) / 2;
                   // A restart needs the midpoint to move more than 10 pixels on either axis, e.g.
                   // from (100,100) to (105,120), and all four coordinates to be non-zero, so a
                   // failed parse never triggers a zoom. The midpoint is remembered either way.
                   if (Math.Abs(preFPointX - pointX) > 10 || Math.Abs(preFPointY - pointY) > 10)
                   {
                       if (pointX1 != 0 && pointY1 != 0 && pointX2 != 0 && pointY2 != 0)
                       {
                           LogHelper.LogInfo("x:" + pointX.ToString() + ",y:" + pointY.ToString());
                               TimerStop();
                               TimerStart(pointX, pointY, width, height);
                       }
                   }
                   preFPointX = pointX;
                   preFPointY = pointY;
               }
           }
       }

       static HandDetectSvc instance = new HandDetectSvc();
    }
}
