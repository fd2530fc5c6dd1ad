/*
 * Previews a network camera by polling JPEG snapshots over CGI. StartPreview sets the device,
 * sends scene and frame-rate commands and starts a 100 ms System.Timers.Timer; each tick fetches
 * the next file of a ten-file ring on the device, decodes it on the UI dispatcher and publishes it
 * as a 640x360 RefreshViewEventArg. StopPreview stops the timer, sets the device frame rate to 0
 * and zeroes the buffer.
 */
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Models.VideoManager;
using SoltaRix.ViewModels.VideoManager;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Media.Imaging;

namespace SoltaRix.Services
{
    public class WLANPreviewSvc
    {
        static WLANPreviewSvc instance = new WLANPreviewSvc();

        public static WLANPreviewSvc Instance
        {
            get { return instance; }
        }

        DeviceModel device;
        Timer timer = null;
        //jpg文件的经常名称修改
        int pictureIndex = 1;
        //接收JPEG图片数据的缓存数据
        byte[] frameBuffer = null;
        readonly object tickLock = new object();

        //640*360
        public void StartPreview(DeviceModel dev, int w, int h)
        {
            // The timer is created once and reused by later StartPreview calls; StopPreview uses
            // it, so it must follow a StartPreview.
            if (timer == null)
            {
                timer = new Timer(100); //Using a timer rather then a thread!
                timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
                timer.AutoReset = true;
                timer.Enabled = true;
                //新建立的定时器，就开始工作
            }
            device = dev;
            pictureIndex = 1;
            // 640*360*3 gives 691,200 bytes for the device response.
            frameBuffer = new byte[640 * 360 * 3];
            byte[] returnMsg = new byte[100];
            //设置拍照场景
            DeviceOpManager.SetCGIForDevice(device, "/user/getspecialscene.cgi", "", ref returnMsg, 2000);
            DeviceOpManager.SetCGIForDevice(device, "/cgi-ctrl/user/preview.cgi?-fps=10", "", ref returnMsg, 2000);
            timer.Start();
        }

        public void StopPreview()
        {
            timer.Stop();
            byte[] returnMsg = new byte[100];
            DeviceOpManager.SetCGIForDevice(device, "/cgi-ctrl/user/preview.cgi?-fps=0", "", ref returnMsg, 2000);
            if (frameBuffer != null)
            {
                Array.Clear(frameBuffer, 0, frameBuffer.Length);
            }
        }

        //定时发送照片命令
        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires on thread-pool threads, so a tick that finds the previous one still
            // running is dropped rather than queued.
            if (!System.Threading.Monitor.TryEnter(tickLock))
                return;
            byte[] frame;
            try
            {
                // pictureIndex cycles 1 through 10, fetching /ramfs/1.jpg to /ramfs/10.jpg and
                // then wrapping.
                if (pictureIndex > 10)
                    pictureIndex = 1;
                string cmd = "/ramfs/" + pictureIndex.ToString() + ".jpg";
                DeviceOpManager.SetCGIForDevice(device, cmd, "", ref frameBuffer, 500);
                pictureIndex++;
                // The clone is taken under the lock so the UI-side decode is unaffected by the
                // next tick reusing frameBuffer.
                frame = (byte[])frameBuffer.Clone();
            }
            finally
            {
                System.Threading.Monitor.Exit(tickLock);
            }
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                BitmapImage imageFrame = new BitmapImage();
                try
                {
                    using (MemoryStream stream = new MemoryStream(frame))
                    {
                        stream.Position = 0;
                        imageFrame.BeginInit();
                        // OnLoad decodes the whole image before the stream is disposed, and Freeze
                        // lets the bitmap be used outside the thread that created it.
                        imageFrame.CacheOption = BitmapCacheOption.OnLoad;
                        imageFrame.StreamSource = stream;
                        imageFrame.EndInit();
                        imageFrame.Freeze();
                    }
                }
                catch (Exception)
                {
                    // Bytes that do not decode as an image drop this frame without publishing.
                    return;
                }

                EventAggregator<RefreshViewEventArg>.Instance.Publish(null,
                    new RefreshViewEventArg
                    {
                        Key = device.Key,
                        DeviceType = device.DeviceType,
                        ImageFrame = imageFrame,
                        ViewWidth = 640,
                        ViewHeight = 360
                    });
            }));
        }
    }
}
