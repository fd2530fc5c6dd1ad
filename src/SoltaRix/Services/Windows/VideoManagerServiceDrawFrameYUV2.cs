/*
 * Renders video frames through DrawYUV, passing 0 as the last argument to both CreateD3DSource and
 * Draw; the class has no access modifier, so it is internal to its assembly. InitFrame resets a
 * FrameModel for a new width and height. It clears the old byte buffer and frees the old unmanaged
 * block, then sets up a Bgr24 bitmap, a full-frame rect, a new byte array, an unmanaged block of
 * size bytes and a row stride. Only after that does it create the D3D source. DrawFrame and
 * DrawImage then pass raw frame pointers to the same DrawYUV.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SoltaRix.Enums;
using SoltaRix.Models.VideoManager;
using SoltaRix.ViewModels;
using MToolkit.Controls.Draw;
using MToolkit.Log;

namespace SoltaRix.Services.Windows
{
    class VideoManagerServiceDrawFrameYUV2 : IVideoManagerServiceDrawFrame
    {

        /// <summary>
        /// Created with the renderer and reused across frames, so the source built in InitFrame
        /// serves every later draw.
        /// </summary>
        private DrawYUV _drawYUV = new DrawYUV();

        public bool InitFrame(int width, int height, int size, FrameModel model)
        {
            try
            {
                if (model != null)
                {
                    // Zeroes the old frame bytes before the array reference is replaced below.
                    if (model._data != null && model._data.Length != 0)
                        Array.Clear(model._data, 0, model._data.Length);

                    // Frees the previous unmanaged block so that repeated InitFrame calls do not
                    // leave it allocated; IntPtr.Zero marks a model that never got a block.
                    if (model._tempImageMemory != IntPtr.Zero)
                        Marshal.FreeHGlobal(model._tempImageMemory);
                }
                model._videoFrame = null;

                //WriteableBitmap
                model._videoFrame = new WriteableBitmap(width,
                                                        height,
                                                        96, // DpiX
                                                        96, // DpiY
                                                        PixelFormats.Bgr24,
                                                        null);
                model._rect = new Int32Rect(0, 0, width, height);
                model._data = new byte[size];
                // Three bytes per Bgr24 pixel: a frame 640 pixels wide gives a stride of 1920
                // bytes.
                model._widthStep = width * 3;
                model._tempImageMemory = Marshal.AllocHGlobal(size);
                // The result is CreateD3DSource's answer, and any exception above is logged and
                // becomes false.
                return _drawYUV.CreateD3DSource(width, height, 0);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.Message);
                return false;
            }

        }

        public void DrawFrame(IntPtr src, int width, int height, int size, FrameModel model)
        {
            ImageSource newSource = _drawYUV.Draw(src, width, height, size, 0);
            // The bitmap from InitFrame is replaced by whatever ImageSource DrawYUV returns.
            model._videoFrame = newSource;
        }

        public ImageSource DrawImage(IntPtr src, int width, int height, int size)
        {
            return _drawYUV.Draw(src, width, height, size, 0);
        }

        public static bool IsAvailable()
        {
            try
            {
                var draw = new DrawYUV();
                // Probes a fixed frame size, with the same last argument as this class uses, on a
                // throwaway instance; the result is logged and returned.
                var result = draw.CreateD3DSource(4032, 3024, 0);
                LogHelper.LogError("MToolkit.Controls.Draw.DrawYUV - " + result.ToString());
                return result;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return false;
            }
        }
    }
}
