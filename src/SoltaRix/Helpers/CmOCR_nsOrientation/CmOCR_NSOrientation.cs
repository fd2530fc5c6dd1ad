/*
 * Wraps a native document-orientation library loaded from the NS subfolder and uses it to
 * straighten image files. DetectOrientation drives the whole path: Init checks the NS folder and
 * starts the engine with every language flag, FileToBitmap loads the source into memory,
 * GetOrientation packs the pixels into a 1-bit buffer through ConvertBitmap1Bit and asks the
 * engine for a direction, RotateImage turns the bitmap in place, and the result is written as JPEG
 * before Uninit stops the engine. The engine is started and stopped by separate native calls, so
 * GetOrientation and the instance method AutoRotation must be called between the two. Once the
 * source has been read it is deleted, whether or not it decoded as an image.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;

namespace SoltaRix.Helpers.CmOCR_nsOrientation
{
    class CmOCR_NSOrientation
    {
        #region 自动转向
        /// <summary>
        /// The path is relative, so the loader looks for nsOrientation.dll in an NS folder under
        /// its DLL search locations, such as the application directory.
        /// </summary>
        private const string NSORIENTATION_DLL_PATH = "NS\\nsOrientation.dll";///< 动态链接库名字
        /// <summary>
        /// Orientation codes the engine writes into nsGetDocumentOrientation's Orientation
        /// argument; NS_UNKNOWN makes DetectOrientation save the image unrotated.
        /// </summary>
        private const int NS_UNKNOWN = -1;///< 图像方向类型
        /// <summary>
        /// Upright result: RotateImage leaves the bitmap as it is, and GetOrientation also
        /// substitutes this value when the native call fails.
        /// </summary>
        private const int NS_TO_TOP = 0;///< 图像方向向上
        /// <summary>
        /// Mapped to a 180-degree turn in RotateImage.
        /// </summary>
        private const int NS_TO_BOTTOM = 1;///< 图像方向向下
        /// <summary>
        /// Mapped to a 90-degree clockwise turn in RotateImage.
        /// </summary>
        private const int NS_TO_LEFT = 2;///< 图像方向向左
        /// <summary>
        /// Mapped to a 270-degree clockwise turn, that is, 90 degrees counter-clockwise.
        /// </summary>
        private const int NS_TO_RIGHT = 3;///< 图像方向向右
        /// <summary>
        /// Language bit flags meant to be combined with bitwise OR; each one occupies its own bit,
        /// so no two overlap.
        /// </summary>
        private const int NS_LANGUAGE_CHINESE_TRADITIONAL = 0x0001;///< 文档语言为繁体中文
        private const int NS_LANGUAGE_CHINESE_SIMPLIFIED = 0x0002;///< 文档语言为简体中文
        private const int NS_LANGUAGE_JAPANESE = 0x0004;///< 文档语言为日语
        private const int NS_LANGUAGE_KOREAN = 0x0008;///< 文档语言为韩语
        private const int NS_LANGUAGE_LATIN = 0x0100;///< 文档语言为拉丁语
        private const int NS_LANGUAGE_GREEK = 0x0200;///< 文档语言为希腊语
        private const int NS_LANGUAGE_RUSSIAN = 0x0400;///< 文档语言为俄语 
        /// <summary>
        /// OR of all seven flags: 0x000F from the low four bits plus 0x0700 from the high three
        /// gives 0x070F, which Init passes on to nsSetDocumentLanguage.
        /// </summary>
        private const int NS_LANGUAGE_ALL = (NS_LANGUAGE_CHINESE_TRADITIONAL | NS_LANGUAGE_CHINESE_SIMPLIFIED | NS_LANGUAGE_JAPANESE | NS_LANGUAGE_KOREAN | NS_LANGUAGE_LATIN | NS_LANGUAGE_GREEK | NS_LANGUAGE_RUSSIAN);///< 文档语言为所有语言
        
        #region import method
        /// <summary>
        /// 初始化使用的一些数据
        /// @return true 接口调用成功
        /// @return false 接口调用失败
        /// </summary>
        [DllImport(NSORIENTATION_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool nsInitDocumentOrientation(
            [MarshalAs(UnmanagedType.LPStr)]
            String DBPath);

        /// <summary>
        /// 设置文档图像的语种类型
        /// @param language：类型nsLanguage。在DLL中定义如下：
        /// #define NS_LANGUAGE_CHINESE_TRADITIONAL		0x0001	///< 文档语言为繁体中文
        /// #define NS_LANGUAGE_CHINESE_SIMPLIFIED		0x0002	///< 文档语言为简体中文
        /// #define NS_LANGUAGE_JAPANESE				0x0004	///< 文档语言为日语
        /// #define NS_LANGUAGE_KOREAN					0x0008	///< 文档语言为韩语
        /// #define NS_LANGUAGE_LATIN					0x0100	///< 文档语言为拉丁语
        /// #define NS_LANGUAGE_GREEK					0x0200	///< 文档语言为希腊语
        /// #define NS_LANGUAGE_RUSSIAN					0x0400	///< 文档语言为俄语
        /// #define NS_LANGUAGE_ALL (NS_LANGUAGE_CHINESE_TRADITIONAL | NS_LANGUAGE_CHINESE_SIMPLIFIED | NS_LANGUAGE_JAPANESE | NS_LANGUAGE_KOREAN | NS_LANGUAGE_LATIN | NS_LANGUAGE_GREEK | NS_LANGUAGE_RUSSIAN)
        ///											///< 文档语言为所有语言
        /// @return true 接口调用成功
        /// @return false 接口调用失败
        /// </summary>
        [DllImport(NSORIENTATION_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool nsSetDocumentLanguage(long language);

        /// <summary>
        /// 设置用于检测方向的文字的类型。如果文本很明显，将bNormalText设为true能得到准确的方向。如果文本是小体字或细线条的印刷体，将bNormalText设为false能得到准确的方向。
        /// 目前通过调用API来设置该值，后续版本中改为自动进行设置。
        /// @param bNormalText：如果是常规文本，设为true;否则，设为false。
        /// @return true 接口调用成功
        /// @return false 接口调用失败
        /// </summary>
        [DllImport(NSORIENTATION_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool nsSetNormalText(bool bNormalText);

        /// <summary>
        /// 得到图像方向类型。
        /// @param pBinaryImage:二值化图像。图像宽与高都应是8的倍数。以字节存放每个像素，字节数组的尺寸：Height * ((Width + 7) / 8)字节, 每个字节的低位组成的位串为一个8个像素，1位代表一个像素，每一行结束后用0补。\n
        /// @param Width:图像的宽度，要求是8的倍数。
        /// @param Height:图像的高度，要求是8的倍数。
        /// @param WidthByte:图像每行的字节数，要求是(Width + 31) / 32 * 4
        /// @param Resolution:分辨率,Resolution=0表示未知Width>=500, Resolution>=200
        /// @param Orientation：图像方向类型，返回值是： NS_UNKNOWN, NS_TO_TOP, NS_TO_BOTTOM, NS_TO_RIGHT or NS_TO_LEFT
        /// @param bRejected; 是否拒绝识别或未知，true表示拒绝识别或未知，false表示正常识别
        /// @return true 接口调用成功
        /// @return false 接口调用失败
        /// </summary>
        [DllImport(NSORIENTATION_DLL_PATH, CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool nsGetDocumentOrientation(
            IntPtr pBinaryImage,
            int Width,
            int Height,
            int WidthByte,
            short Resolution,
            ref int Orientation,
            ref bool bRejected
        );

        /// <summary>
        /// 结束识别。
        /// @return true 接口调用成功
        /// @return false 接口调用失败
        /// </summary>
        [DllImport(NSORIENTATION_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool nsTermDocumentOrientation();
        #endregion

        #region Init方法

        /// <summary>
        /// 初始化自动转向引擎，内部未使用bitmap，外部不用销毁。
        /// 初始化--》方向矫正--》结束
        /// </summary>
        /// <returns></returns>
        public static bool Init()
        {
            //必须设置设置类型目录，运行时不被锁定
            string exeRunPath = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
            // CodeBase is a file URI, so it is parsed and unescaped, turning escapes such as %20
            // back into spaces before the directory is taken.
            UriBuilder uri = new UriBuilder(exeRunPath);
            string path = Uri.UnescapeDataString(uri.Path);
            // Dependent files are expected in an NS folder beside the executing assembly; the path
            // ends with a backslash.
            string DependentPath = System.IO.Path.GetDirectoryName(path) + "\\" + "NS" + "\\";
            // A missing folder fails here, before any native call, so there is nothing to
            // terminate.
            if (!System.IO.Directory.Exists(DependentPath))
            {
                return false;
            }

            return AutoRotationInit(NS_LANGUAGE_ALL);
        }

        /// <summary>
        /// 矫正图片方向
        /// </summary>
        /// <param name="src">原始路径</param>
        /// <param name="dst">矫正后保存路径</param>
        /// <returns></returns>
        public static bool DetectOrientation(String src, String dst)
        {
            //初始化自动转向引擎
            bool blStatus = Init();
            // When Init fails, the source file is left in place and Uninit is not called.
            if (!blStatus)
            {
                return false;
            }

            // FileToBitmap returns null when the bytes do not decode as an image; the source is
            // still deleted and the engine stopped before failure is reported.
            Bitmap srcBmp = FileToBitmap(src);
            if (srcBmp == null)
            {
                System.IO.File.Delete(src);
                Uninit();
                return false;
            }
            // The orientation is read before the delete below, and the delete works because srcBmp
            // is an in-memory copy that does not lock the file.
            int iOrientation = GetOrientation(srcBmp);

            //删除临时文件
            System.IO.File.Delete(src);

            //保存文件
            if (iOrientation != NS_UNKNOWN)
            {
                // RotateImage turns srcBmp in place, so dstBmp is the same object; the output is
                // always JPEG, whatever extension dst has.
                Bitmap dstBmp = RotateImage(srcBmp, iOrientation);
                dstBmp.Save(dst, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            else
            {
                // An unknown direction saves the decoded image unchanged.
                srcBmp.Save(dst, System.Drawing.Imaging.ImageFormat.Jpeg);
            }

            //结束自动转向引擎
            Uninit();

            // True means an output file was written, not that a rotation happened.
            return true;
        }

        /// <summary>
        /// Stops the native engine and reports true whatever the native call returned.
        /// </summary>
        public static bool Uninit()
        {
            AutoRotationEnd();
            return true;
        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// 初始化自动旋转引擎
        /// </summary>
        /// <param name="nLanguage">语言种类</param>
        /// <returns>是否成功。true：成功，false：失败</returns>
        private static bool AutoRotationInit(int nLanguage)
        {
            //必须设置设置类型目录，运行时不被锁定
            string exeRunPath = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(exeRunPath);
            string path = Uri.UnescapeDataString(uri.Path);
            string DependentPath = System.IO.Path.GetDirectoryName(path) + "\\" + "NS" + "\\";
            // Checked again here because this method rebuilds the path on its own.
            if (!System.IO.Directory.Exists(DependentPath))
            {
                return false;
            }

            //检测是否已经初始化
            bool blStatus = nsInitDocumentOrientation(DependentPath);
            // The language is set only after a successful init; if either call fails, the method
            // returns false.
            if (blStatus)
            {
                blStatus = nsSetDocumentLanguage(nLanguage);
                if (blStatus)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取方向
        /// </summary>
        /// <param name="srcBmp">位图</param>
        /// <returns>图片方向值</returns>
        private static int GetOrientation(Bitmap srcBmp)
        {
            bool blResult;
            int nWidth = srcBmp.Width;
            int nHeight = srcBmp.Height;
            // The horizontal DPI is truncated to short for the native Resolution parameter, so
            // 96.0 becomes 96 and 299.7 becomes 299.
            short nHResolution = (short)srcBmp.HorizontalResolution;
            // Row length in bytes of the 1-bit image, rounded up to a multiple of 4: a width of
            // 1000 gives (1031 >> 5) << 2 = 128 bytes, where 125 would hold the bits unpadded. It
            // must match the stride ConvertBitmap1Bit uses.
            int nBigBmpByte = (srcBmp.Width + 0x1f) >> 5 << 2;
            int nNSRotateDirection = NS_UNKNOWN;
            bool bRejected = true;
            byte[] data = ConvertBitmap1Bit(srcBmp);
            // Marshal.SizeOf of a byte is 1, so this equals data.Length.
            int nstructSize = Marshal.SizeOf(data[0]) * data.Length;

            // The pixels are copied into unmanaged memory for the native call, and the finally
            // block frees it even if the call throws.
            IntPtr pData = Marshal.AllocHGlobal(nstructSize);
            try
            {
                Marshal.Copy(data, 0, pData, data.Length);

                blResult = nsGetDocumentOrientation(
                    pData,
                    nWidth,
                    nHeight,
                    nBigBmpByte,
                    nHResolution,
                    ref nNSRotateDirection,
                    ref bRejected
                );
            }
            finally
            {
                Marshal.FreeHGlobal(pData);
            }
            // A failed native call is treated as upright, so RotateImage leaves the image alone.
            if (!blResult)
            {
                nNSRotateDirection = NS_TO_TOP;
            }

            return nNSRotateDirection;
        }

        /// <summary>
        /// 自动转向
        /// </summary>
        /// <param name="srcBmp">原始图对象</param>
        /// <returns>转向后图像对象</returns>
        public Bitmap AutoRotation(Bitmap srcBmp)
        {
            // Calls GetOrientation without Init, so the engine must already be started; returns
            // the same bitmap it was given, rotated in place.
            int nNSRotateDirection = GetOrientation(srcBmp);
            Bitmap dstBmp = RotateImage(srcBmp, nNSRotateDirection);

            return dstBmp;
        }

        /// <summary>
        /// 释放方向引擎资源
        /// </summary>
        private static void AutoRotationEnd()
        {
            bool blStatus = false;
            // Native shutdown that pairs with nsInitDocumentOrientation in AutoRotationInit.
            blStatus = nsTermDocumentOrientation();
        }

        /// <summary>
        /// 转换为1位位图
        /// </summary>
        /// <param name="bitmap">原始矩阵</param>
        /// <returns>字节数组</returns>
        private static byte[] ConvertBitmap1Bit(Bitmap bitmap)
        {
            System.Drawing.Imaging.BitmapData bitmapData = null;
            byte[] data = null;
            // Green values below 128 count as dark pixels and set a bit; values of 128 and above
            // leave it 0.
            const int mark = 128;
            // Bit masks by a pixel's position within its byte, most significant bit first: pixel 0
            // uses 128 and pixel 7 uses 1.
            byte[] markData = new byte[8] { 128, 64, 32, 16, 8, 4, 2, 1 };
            try
            {
                // Locking as Format24bppRgb makes GDI+ return 3 bytes per pixel in blue, green,
                // red order whatever the source format, so the offsets below hold for any input.
                bitmapData = bitmap.LockBits(
                    new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                    System.Drawing.Imaging.ImageLockMode.ReadOnly,
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                // For a 10-pixel width this is (41 >> 5) << 2 = 4 bytes: pixels 0 to 7 fill byte
                // 0, pixels 8 and 9 take the top two bits of byte 1, and the rest stay zero.
                int stride1bit = (bitmapData.Width + 0x1f) >> 5 << 2; // stride必须是4的整数倍(32bit对齐)
                int bytes1bit = bitmapData.Height * stride1bit;
                data = new byte[bytes1bit];

                // The 24-bit stride can exceed Width * 3 because of row padding, so rows are
                // copied one at a time rather than as one block.
                int stride = bitmapData.Stride;
                int height = bitmapData.Height;
                IntPtr scan0 = bitmapData.Scan0;

                byte[] data1 = new byte[stride];
                byte[] data2 = new byte[stride1bit];
                for (int h = 0; h < height; h++, scan0 += stride)
                {
                    Marshal.Copy(scan0, data1, 0, data1.Length);

                    // Cleared for each row so bits from the previous row do not carry over; this
                    // also keeps the padding bits at zero.
                    Array.Clear(data2, 0, stride1bit);
                    for (int width = 0; width < bitmapData.Width; width++)
                    {
                        if (data1[width * 3 + 1] < mark) //获取G值就行，没必要转换为灰度，节省时间
                        {
                            // For pixel 9, 9 / 8 = 1 and 9 % 8 = 1, so byte 1 gets mask 64.
                            data2[width / 8] |= markData[width % 8];
                        }
                    }

                    // Row h lands at offset stride1bit * h, matching the WidthByte passed to the
                    // native call.
                    Buffer.BlockCopy(data2, 0, data, stride1bit * h, stride1bit);
                }
            }
            finally
            {
                if (bitmapData != null)
                {
                    // Runs in finally so the bitmap is unlocked even if a copy throws; if LockBits
                    // itself throws, bitmapData stays null and this is skipped.
                    bitmap.UnlockBits(bitmapData);
                }
            }
            return data;
        }

        /// <summary>
        /// 根据不同的旋转情况，返回相应的图片。
        /// </summary>
        /// <param name="srcBmp">原图</param>
        /// <param name="nRotateDirection">旋转信息标识</param>
        /// <returns></returns>
        private static Bitmap RotateImage(Bitmap srcBmp, int nRotateDirection)
        {
            // Maps a direction code to a RotateFlip turn applied in place on srcBmp; RotateFlip
            // angles are clockwise.
            switch (nRotateDirection)
            {
                case NS_TO_TOP:
                    break;
                case NS_TO_BOTTOM:
                    srcBmp.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case NS_TO_LEFT:
                    srcBmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case NS_TO_RIGHT:
                    srcBmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                // NS_UNKNOWN and any other code leave the bitmap untouched.
                default:
                    break;
            }

            // Returns the same instance the caller passed in.
            return srcBmp;
        }

        /// <summary>
        /// 将文件转换为位图
        /// </summary>
        /// <param name="fileName">图片路径</param>
        /// <returns>图片内容为bitmap</returns>
        private static Bitmap FileToBitmap(string fileName)
        {
            // The file is read fully into a byte array and closed, so the returned bitmap does not
            // keep it locked and DetectOrientation can delete it.
            FileStream fs = FileHelper.ReadFileOpen(fileName);
            byte[] data_image = new byte[fs.Length];
            fs.Read(data_image, 0, data_image.Length);
            fs.Close();

            //以流方式重新保存image
            Stream stream = new System.IO.MemoryStream(data_image);
            //大小应根据byte数组长度来确定
            stream.Read(data_image, 0, data_image.Length);
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            System.IO.MemoryStream ms = null;

            try
            {
                ms = new System.IO.MemoryStream(data_image);
                // The outer Bitmap copies the decoded image, so it stays usable after the stream
                // closes in finally; a Bitmap built straight from a stream needs that stream kept
                // open.
                return new Bitmap(new Bitmap(stream));
            }
            catch (ArgumentNullException)
            {

                return null;
            }
            catch (ArgumentException)
            {
                // Bytes that do not form a decodable image make the Bitmap constructor throw
                // ArgumentException, and null is returned.
                return null;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// 展开1位位图数据
        /// </summary>
        /// <param name="fileName">待保存图片文件名</param>
        /// <param name="width">图片宽</param>
        /// <param name="height">图片高</param>
        /// <param name="imageData">待保存图片字节数组</param>
        public void SaveBitmap(string fileName, int width, int height, Byte[] imageData)
        {
            Byte[] changeData = new Byte[8] { 128, 64, 32, 16, 8, 4, 2, 1 };
            Byte[] sourceData = new Byte[width * height * 4];

            int i = 0;
            Byte c;
            for (int x = 0; x < width * height; ++x)
            {
                if ((imageData[x / 8] & changeData[x % 8]) == 0)
                    c = 0;
                else
                    c = 255;
                sourceData[i++] = c;
                sourceData[i++] = c;
                sourceData[i++] = c;
                sourceData[i++] = 0;
            }
        }
        #endregion
        #endregion

    }
}
