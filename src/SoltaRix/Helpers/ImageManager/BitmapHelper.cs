/*
 * Crops, re-encodes and converts bitmaps between WPF and System.Drawing. The file-based CutImage
 * decodes the input fully into memory, crops it with the BitmapSource overload and writes it with
 * an encoder chosen by GetBitmapEncoder from the output extension. The two conversion methods go
 * from an ImageSource to a GDI+ Bitmap and back through an in-memory BMP.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SoltaRix.Helpers.ImageManager
{
    public class BitmapHelper
    {
        /// <summary>
        /// 裁切图片=选择框框起来的图片
        /// </summary>
        /// <param name="inFileName"></param>
        /// <param name="outFileName"></param>
        /// <param name="cut"></param>
        public static void CutImage(string inFileName, string outFileName, Int32Rect cut)
        {
            BitmapImage bitmapImage;
            BitmapSource bitmapSourceCut;
            BitmapEncoder bitmapEncoder;
            bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // OnLoad makes EndInit decode the whole image, so the stream can be disposed
            // afterwards; Freeze then makes the image read-only and usable from other threads.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            // Reading all the bytes first means the input file is not held open while the image is
            // decoded.
            using (System.IO.Stream stream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(inFileName)))
            {
                bitmapImage.StreamSource = stream;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
                stream.Close();
            }
            bitmapSourceCut = CutImage(bitmapImage, cut);
            bitmapEncoder = GetBitmapEncoder(outFileName);
            bitmapEncoder.Frames.Add(BitmapFrame.Create(bitmapSourceCut));
            using (System.IO.FileStream stream = new System.IO.FileStream(outFileName, System.IO.FileMode.Create))
            {
                bitmapEncoder.Save(stream);
                stream.Close();
            }
        }

        /// <summary>
        /// 获取图片类型
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static BitmapEncoder GetBitmapEncoder(String filePath)
        {
            // The extension is lower-cased so that ".PNG" also gets PNG; any other extension,
            // including none, gets a JPEG encoder.
            String fileExt = System.IO.Path.GetExtension(filePath).ToLower();
            if (fileExt.Equals(".png"))
            {
                return new PngBitmapEncoder();
            }
            else
            {
                return new JpegBitmapEncoder();
            }
        }

        /// <summary>
        /// 切图
        /// </summary>
        /// <param name="bitmapSource"></param>
        /// <param name="cut"></param>
        /// <returns></returns>
        public static BitmapSource CutImage(BitmapSource bitmapSource, Int32Rect cut)
        {
            int stride = 0;
            // The stride is the row size in bytes for the width rounded up to a multiple of 8
            // pixels; for example, width 10 at 32 bits per pixel gives 32 * (1 + 1) = 64 bytes,
            // room for 16 pixels.
            if (cut.Width % 8 == 0)
                stride = bitmapSource.Format.BitsPerPixel * (cut.Width / 8);
            else
                stride = bitmapSource.Format.BitsPerPixel * (cut.Width / 8 + 1);
            //one line
            byte[] bits = new byte[cut.Height * stride];
            // The cut rectangle must lie within the source's pixel bounds, or WPF throws.
            bitmapSource.CopyPixels(cut, bits, stride, 0);
            return BitmapSource.Create(cut.Width, cut.Height, bitmapSource.DpiX, bitmapSource.DpiY, bitmapSource.Format, bitmapSource.Palette, bits, stride);
        }

        /// <summary>
        /// ImageSource to Bitmap
        /// </summary>
        /// <param name="imageSource"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap ImageSourceToBitmap(ImageSource imageSource)
        {
            // The cast succeeds only for a BitmapSource; any other ImageSource throws
            // InvalidCastException.
            BitmapSource m = (BitmapSource)imageSource;
            // Converting to Pbgra32 makes the WPF pixel bytes match the GDI+ Format32bppPArgb
            // layout, so they can be copied across unchanged.
            if (m.Format != PixelFormats.Pbgra32)
                m = new FormatConvertedBitmap(m, PixelFormats.Pbgra32, null, 0);

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(
            m.PixelWidth,
            m.PixelHeight,
            System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            System.Drawing.Imaging.BitmapData data = bmp.LockBits(
            new System.Drawing.Rectangle(System.Drawing.Point.Empty, bmp.Size),
            System.Drawing.Imaging.ImageLockMode.WriteOnly,
            System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            // Int32Rect.Empty copies the whole image, straight into the locked GDI+ buffer of
            // Height * Stride bytes.
            m.CopyPixels(
            Int32Rect.Empty,
            data.Scan0,
            data.Height * data.Stride,
            data.Stride);
            // The bits must be unlocked before the bitmap can be drawn or saved.
            bmp.UnlockBits(data);
            return bmp;
        }

        /// <summary>
        /// Bitmap to BitmapImage
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // BMP is lossless, so the pixels reach WPF unchanged; rewinding the stream lets
                // the decoder read it from the start.
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                ms.Position = 0;
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // OnLoad decodes the image before the using block disposes the stream.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = ms;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
                return bitmapImage;
            }
        }
    }
}
