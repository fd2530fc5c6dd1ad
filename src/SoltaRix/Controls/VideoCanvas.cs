/*
 * Grid subclass with a private static helper that renders a given grid into a PNG file at 96 DPI.
 * The constructor adds nothing beyond Grid's own.
 */
using MToolKit.MVVM.Framework;
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace SoltaRix.Controls
{
    public class VideoCanvas : Grid
    {
        public VideoCanvas() : base() { }

        private static void SaveImageAndStrokes(string filename, Grid canvas)
        {
            try
            {
                // At 96 DPI one device-independent unit equals one pixel. The int cast truncates
                // the size, so a grid 300.6 units wide gives a 300-pixel-wide bitmap.
                int dpi = 96;
                Size canvasSize = new Size(canvas.ActualWidth, canvas.ActualHeight);

                RenderTargetBitmap bmp = new RenderTargetBitmap((int)canvasSize.Width, (int)canvasSize.Height, (double)dpi, (double)dpi, PixelFormats.Pbgra32);
                bmp.Render(canvas);

                PngBitmapEncoder png = new PngBitmapEncoder();
                png.Frames.Add(BitmapFrame.Create(bmp));
                // File.Create replaces any existing file with that name, and the using block
                // closes the stream even if Save throws.
                using (Stream stm = File.Create(filename))
                {
                    png.Save(stm);
                }
            }
            catch (Exception e)
            {
                // Any exception from rendering, encoding or file access is caught and only written
                // to the console. The caller gets no sign that the file was not written.
                System.Console.WriteLine("保存图片与线条出错:" + e.Message);
            }
        }
    }
}
