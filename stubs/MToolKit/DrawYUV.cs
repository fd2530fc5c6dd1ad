// Stand-in for the maker's MToolKit toolkit (D3D-backed YUV renderer): converts a camera frame (YUY2, I420, YU12)
// to BGR24 in software and writes it into a WriteableBitmap, the picture source the video view shows.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MToolkit.Controls.Draw
{
    /// <summary>
    /// Draws YUV frames into a bitmap source. Format codes: 0 = YUY2 (packed 4:2:2), 1 = I420 (Y, U, V planes),
    /// 2 = YU12 (Y, U, V planes, the same layout as I420).
    /// </summary>
    public class DrawYUV
    {
        private WriteableBitmap bitmap;
        private byte[] yuv;
        private byte[] bgr;
        private int width;
        private int height;
        private int format;

        /// <summary>
        /// Prepares the target bitmap and buffers for frames of the given size and format.
        /// </summary>
        public bool CreateD3DSource(int width, int height, int format)
        {
            if (width <= 0 || height <= 0 || format < 0 || format > 2)
            {
                return false;
            }
            this.width = width;
            this.height = height;
            this.format = format;
            bgr = new byte[width * height * 3];
            bitmap = null;
            return true;
        }

        /// <summary>
        /// Converts one frame at src to BGR and returns the bitmap that shows it.
        /// </summary>
        public ImageSource Draw(IntPtr src, int width, int height, int size, int format)
        {
            if (src == IntPtr.Zero || width <= 0 || height <= 0 || size <= 0)
            {
                return bitmap;
            }
            if (bgr == null || width != this.width || height != this.height || format != this.format)
            {
                if (!CreateD3DSource(width, height, format))
                {
                    return bitmap;
                }
            }
            if (yuv == null || yuv.Length != size)
            {
                yuv = new byte[size];
            }
            Marshal.Copy(src, yuv, 0, size);
            if (format == 0)
            {
                Yuy2ToBgr(yuv, bgr, width, height);
            }
            else
            {
                PlanarToBgr(yuv, bgr, width, height);
            }
            if (bitmap == null)
            {
                bitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgr24, null);
            }
            bitmap.WritePixels(new Int32Rect(0, 0, width, height), bgr, width * 3, 0);
            return bitmap;
        }

        /// <summary>
        /// YUY2: each 4 bytes Y0 U Y1 V hold two pixels.
        /// </summary>
        public static void Yuy2ToBgr(byte[] src, byte[] dst, int width, int height)
        {
            int pairs = width / 2;
            for (int y = 0; y < height; y++)
            {
                int s = y * width * 2;
                int d = y * width * 3;
                for (int x = 0; x < pairs; x++)
                {
                    if (s + 3 >= src.Length)
                    {
                        return;
                    }
                    int u = src[s + 1] - 128;
                    int v = src[s + 3] - 128;
                    Put(dst, d, src[s], u, v);
                    Put(dst, d + 3, src[s + 2], u, v);
                    s += 4;
                    d += 6;
                }
            }
        }

        /// <summary>
        /// I420/YU12: a full Y plane, then a U plane and a V plane of a quarter size each.
        /// </summary>
        public static void PlanarToBgr(byte[] src, byte[] dst, int width, int height)
        {
            int ySize = width * height;
            int cw = width / 2;
            int cSize = cw * (height / 2);
            if (src.Length < ySize + 2 * cSize)
            {
                return;
            }
            int uBase = ySize;
            int vBase = ySize + cSize;
            for (int y = 0; y < height; y++)
            {
                int cRow = (y / 2) * cw;
                int d = y * width * 3;
                for (int x = 0; x < width; x++)
                {
                    int c = cRow + Math.Min(x / 2, cw - 1);
                    Put(dst, d, src[y * width + x], src[uBase + c] - 128, src[vBase + c] - 128);
                    d += 3;
                }
            }
        }

        private static void Put(byte[] dst, int d, int yValue, int u, int v)
        {
            int c = (yValue - 16) * 298;
            dst[d] = Clamp((c + 516 * u + 128) >> 8);
            dst[d + 1] = Clamp((c - 100 * u - 208 * v + 128) >> 8);
            dst[d + 2] = Clamp((c + 409 * v + 128) >> 8);
        }

        private static byte Clamp(int value)
        {
            return (byte)(value < 0 ? 0 : (value > 255 ? 255 : value));
        }
    }
}
