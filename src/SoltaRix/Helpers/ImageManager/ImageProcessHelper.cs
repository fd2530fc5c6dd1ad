/*
 * Wraps a native image library (CmImageHelper, reached through IntPtr image handles) with the
 * capture, cropping, book-page, editor and enhancement steps that the scanner screens call. Most
 * pipelines repeat one pattern: a native operation returns a new handle, ReleaseImage frees the
 * previous one, and the variable switches to the new handle. Results either replace entries in a
 * ServiceModel's DstList, which then owns them, or are written to disk through SaveImage with a
 * chosen DPI. Corner data moves between managed point lists and the marshaled MPoint and MRectR
 * structures through the converters at the bottom. A few GDI+ and Win32 helpers handle screen
 * capture, DPI and thumbnails outside the native library.
 */
using SoltaRix.Enums;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Models.ExecuteModel;
using SoltaRix.Models.Services;
using SoltaRix.Models.VP;
using SoltaRix.Enums.VP;
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using SoltaRix.Consts;
using System.Text;
using System.Threading.Tasks;
using DrawingColor = System.Drawing.Color;
using System.Drawing.Imaging;
using SoltaRix.Models.VideoManager;
using SoltaRix.ViewModels;
using Point = System.Windows.Point;

namespace SoltaRix.Helpers.ImageManager
{
    using SubWindows = SoltaRix.Enums.SubWindows;

    public class ImageProcessHelper
    {
        /// <summary>
        /// Fraction of the width at which a spread is split into two pages, where 0.5 is the centre
        /// line. ConvertMRectR2TopBottomPoints also uses it to find the midpoint between the
        /// extreme corners.
        /// </summary>
        private const double c_MiddlePersent = 0.5;
        /// <summary>
        /// SplitByMidline adds this to c_MiddlePersent and subtracts it for curve-fitted books,
        /// which gives cuts at 0.6 and 0.4 of the width. The two page halves therefore overlap by a
        /// fifth of the width around the spine.
        /// </summary>
        private const double c_MiddlePersent_Book = 0.1;

        /// <summary>
        /// GetResolving passes these indices to GetDeviceCaps to read the desktop size in physical
        /// pixels rather than in DPI-scaled units.
        /// </summary>
        private const int DESKTOPVERTRES = 117;
        private const int DESKTOPHORZRES = 118;

        /// <summary>
        /// VERTRES is also passed as the plain numeric argument 10 to mcvFillBorder and
        /// mcvEnhancement3In1 below. Changing its value changes those image calls as well as any
        /// device query.
        /// </summary>
        private const int SM_CXSCREEN = 0;
        private const int SM_CYSCREEN = 1;
        private const int HORZRES = 8;
        private const int VERTRES = 10;


        /// <summary>
        /// GetDC and ReleaseDC must be called in pairs, as GetResolving does, so the screen device
        /// context is returned after the two GetDeviceCaps reads.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);


        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(
            IntPtr hdc,
            int nIndex
            );

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromPoint([In] System.Drawing.Point pt, [In] uint dwFlags);

        [DllImport("Shcore.dll")]
        private static extern IntPtr GetDpiForMonitor([In] IntPtr hmonitor,
            [In] DpiType dpiType, out uint dpiX, out uint dpiY);

        /// <summary>
        /// Mirrors the Shcore monitor DPI kinds: effective (scaled), angular and raw.
        /// </summary>
        public enum DpiType
        {
            Effective = 0,
            Angular = 1,
            Raw = 2,
        }

        #region ImageProcess for Document

        /// <summary>
        /// Capture_DocImageProcess
        /// </summary>
        /// <param name="imageSrc"></param>
        /// <param name="IsEdgeRestore"></param>
        /// <param name="ScanModel"></param>
        /// <returns></returns>
        public static IntPtr Capture_DocImageProcess(IntPtr imageSrc, bool IsEdgeRestore, ScanEnum ScanModel, int PictureClassType)
        {
            // Takes ownership of imageSrc. Every path that produces a new image releases the old
            // handle, so the caller must replace its own handle with the return value and must not
            // release the original afterwards. A zero handle is returned unchanged.
            if (imageSrc == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }
            // Maps the numeric class from picture classification (see RecogImageSeting) to an
            // enhancement mode. The values 2, 3 and 8 all become ColorEnhance, and any value
            // outside 1 to 8 keeps the FullColor default. Example: PictureClassType 5 selects
            // BlackAndWhiteDocument, which later goes through ImageSet.
            var ImageSetType = ImageSettingEnum.FullColor;
            switch (PictureClassType)
            {
                case 1:
                    ImageSetType = ImageSettingEnum.FullColor;
                    break;
                case 2:
                    ImageSetType = ImageSettingEnum.ColorEnhance;
                    break;
                case 3:
                    ImageSetType = ImageSettingEnum.ColorEnhance;
                    break;
                case 4:
                    ImageSetType = ImageSettingEnum.BlueMode;
                    break;
                case 5:
                    ImageSetType = ImageSettingEnum.BlackAndWhiteDocument;
                    break;
                case 6:
                    ImageSetType = ImageSettingEnum.RedMode;
                    break;
                case 7:
                    ImageSetType = ImageSettingEnum.ColorDocument;
                    break;
                case 8:
                    ImageSetType = ImageSettingEnum.ColorEnhance;
                    break;
            }
            // ID-card scans skip edge restoration entirely. For the two colour modes the
            // inpainting variant returns a new image and the input is released. For the other
            // modes EdgeRepair fills the border in place on the same handle, so there is nothing
            // to swap.
            if (IsEdgeRestore && ScanModel != ScanEnum.ScanIdCard)
            {
                if (ImageSetType == ImageSettingEnum.ColorEnhance || ImageSetType == ImageSettingEnum.FullColor)
                {
                    IntPtr imageSrcInpaint = EdgeRepairNew(imageSrc);
                    ReleaseImage(imageSrc);
                    imageSrc = imageSrcInpaint;
                    //Edge Restore - end
                }
                else
                {
                    EdgeRepair(imageSrc);
                }
            }

            // FullColor needs no further work. Mosaic is excluded because ImageSet returns the
            // source handle itself for that mode, so releasing the source here would free the
            // returned image.
            if (ImageSetType != ImageSettingEnum.FullColor && ImageSetType != ImageSettingEnum.Mosaic)
            {
                IntPtr imageSrcTmp = ImageSet(imageSrc, ImageSetType);
                ReleaseImage(imageSrc);
                return imageSrcTmp;
            }
            return imageSrc;
        }

        /// <summary>
        /// Capture_DocImageProcess
        /// </summary>
        /// <param name="serviveModel"></param>
        public static void Capture_DocImageProcess(ServiceModel serviveModel,int index)
        {
            // Runs the document pipeline on DstList[index] in a fixed order: edge restore, text
            // enhancement, book double stretch, then image setting. Each stage returns a new
            // handle and releases the previous one. The final handle is written back into the same
            // slot, so the list keeps ownership. A zero slot is left as it is.
            var imgDst = serviveModel.DstList[index];

            if (imgDst == IntPtr.Zero)
            {
                return;
            }
            //edge repair
            if (serviveModel.IsEdgeRestore && serviveModel.ScanModel != ScanEnum.ScanIdCard)
            {
                IntPtr imgDstTmp = EdgeRepairNew(imgDst);
                ReleaseImage(imgDst);
                imgDst = imgDstTmp;

            }
            //document mode picture is text enhance

            if (serviveModel.IsNeedTextEnhancement)
            {
                IntPtr imgDstTmp = CmImageHelper.mcvBillDocumentEnhance(imgDst);
                ReleaseImage(imgDst);
                imgDst = imgDstTmp;

            }

            if (serviveModel.IsUseBookDoubleStretch)
            {

                // Passes the model's CenterLine and BookAngle as the stretch parameters. See
                // UseBookDoubleStretch for the scratch buffers handed to the native call.
                IntPtr imgDstTmp = UseBookDoubleStretch(imgDst, serviveModel.CenterLine, serviveModel.BookAngle);
                ReleaseImage(imgDst);
                imgDst = imgDstTmp;

            }
            //imageSet
            if (serviveModel.OutputInfo.ImageSetting != ImageSettingEnum.FullColor && serviveModel.OutputInfo.ImageSetting != ImageSettingEnum.Mosaic)
            {
                IntPtr imgDstTmp = ImageSet(imgDst, serviveModel.OutputInfo.ImageSetting);
                ReleaseImage(imgDst);
                imgDst = imgDstTmp;
            }

            serviveModel.DstList[index] = imgDst;
        }

        public static bool RecogImageSeting(ref int type, IntPtr ptr, Action action)
        {
            // Classification runs synchronously on the calling thread and writes its class number
            // into type. Only the callback is posted to the UI dispatcher with BeginInvoke, so it
            // runs later and this method returns before it does. A running WPF Application is
            // required, because Application.Current is dereferenced.
            var result = CmImageHelper.mcvPictureClassification_text(ptr, ref type);

            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                action?.Invoke();
            }));
            return result;
        }

        #endregion

        #region ImageProcess for Book
        /// <summary>
        /// Capture the image of book mode
        /// </summary>
        /// <param name="serviceModel"></param>
        /// <param name="action"></param>
        /// <param name="imageSetAction"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static List<BookImageInfoModel> Capture_BookImageProcess(ServiceModel serviceModel, Action<BookProcessEnum> action, Action imageSetAction, ref int type)
        {
            // Splits the captured spread into left and right page images, then processes both
            // pages while a background task saves the raw page crops and their display copies. An
            // empty list is returned when the source is zero or the split does not yield two
            // non-zero pages. The action receives CroppingComplete from the worker thread, and
            // LeftProcessComplete then RightProcessComplete from this thread.
            var pathSrc = serviceModel.SrcPath;

            List<BookImageInfoModel> bookInfoList = new List<BookImageInfoModel>();

            var imageSrc = serviceModel.Src;

            if (imageSrc == IntPtr.Zero)
            {
                return bookInfoList;
            }

            List<ImageIntPtrInfoModel> ImageIntPtrInfoModelList = new List<ImageIntPtrInfoModel>();
            ImageIntPtrInfoModelList = SplitBookTo2Pages(serviceModel, imageSrc);

            if (ImageIntPtrInfoModelList.Count != 2 || ImageIntPtrInfoModelList[0].Image == IntPtr.Zero || ImageIntPtrInfoModelList[1].Image == IntPtr.Zero)
            {
                LogHelper.LogInfo("Set the book for two image failed");
                return bookInfoList;
            }
            List<Task> taskList = new List<Task>();

            // Saving runs on a worker thread. Both the worker and the page loop below lock the
            // same list object, so disk writes and page processing never run at the same moment.
            // BookPagePathList and DisplayPathList each need at least two entries.
            var task = Task.Factory.StartNew(() =>
            {
                lock (ImageIntPtrInfoModelList)
                {
                    for (var i = 0; i < ImageIntPtrInfoModelList.Count; i++)
                    {
                        SaveImage(serviceModel.BookPagePathList[i], ImageIntPtrInfoModelList[i].Image, serviceModel.xDPI, serviceModel.yDPI);
                        ConvertImageDPIToCurrentMonitorDPI(ImageIntPtrInfoModelList[i].Image, serviceModel.DisplayPathList[i]);
                    }
                }
                action.Invoke(BookProcessEnum.CroppingComplete);

            });
            taskList.Add(task);

            // Index 0 is processed as the left page and index 1 as the right page, using
            // DstPathList[i]. BookSinglePageImageProcess works on a clone, so the split handles
            // stay valid for the saving task and are released only after WaitAll below.
            for (var i = 0; i < ImageIntPtrInfoModelList.Count; i++)
            {
                lock (ImageIntPtrInfoModelList)
                {
                    var imgCaptured = ImageIntPtrInfoModelList[i].Image;
                    bool isLeft = true;
                    if (i == 1)
                    {
                        isLeft = false;
                    }
                    var model = BookSinglePageImageProcess(imgCaptured, isLeft, serviceModel, serviceModel.DstPathList[i], imageSetAction, ref type);
                    bookInfoList.Add(model);
                }

                if (i == 0)
                {
                    action.Invoke(BookProcessEnum.LeftProcessComplete);
                }
                else
                {
                    action.Invoke(BookProcessEnum.RightProcessComplete);
                }
            }

            // The wait must come before the releases below. The save task reads the page handles,
            // and releasing them first would give SaveImage freed memory.
            Task.WaitAll(taskList.ToArray());

            ReleaseImage(ImageIntPtrInfoModelList[0].Image);
            ReleaseImage(ImageIntPtrInfoModelList[1].Image);

            return bookInfoList;
        }
        #endregion

        #region VP
        public static void Capture_Rotate4Prview(ServiceModel serviveModel)
        {
            // Applies the preview orientation to serviveModel.Src. Flip and Mirror work on a
            // clone, so a failed native flip leaves the original untouched. Otherwise a non-zero
            // VideoAngle or a non-Zero SDLRotate rotates the image. A zero source is ignored.
            IntPtr imgSrc = serviveModel.Src;
            if (imgSrc == IntPtr.Zero) return;
            if (serviveModel.SDLRotate == P4WRateEnum.Flip || serviveModel.SDLRotate == P4WRateEnum.Mirror) //翻转
            {
                IntPtr imgSrcColor = CmImageHelper.mcvClone(imgSrc);
                bool isSuc = false;
                if (serviveModel.SDLRotate == P4WRateEnum.Flip)
                {
                    // Flip maps to native flip type 0, and Mirror below maps to type 1.
                    isSuc = ImageProcessHelper.Flip(imgSrcColor, 0);
                }
                else if (serviveModel.SDLRotate == P4WRateEnum.Mirror)
                {
                    isSuc = ImageProcessHelper.Flip(imgSrcColor, 1);
                }

                if (isSuc)
                {
                    ImageProcessHelper.ReleaseImage(imgSrc);
                    serviveModel.Src = imgSrcColor;
                }
                else
                {
                    ImageProcessHelper.ReleaseImage(imgSrcColor);
                }
            }
            else if (serviveModel.VideoAngle != 0 || serviveModel.SDLRotate != P4WRateEnum.Zero)//旋转
            {
                // SDLRotate overrides VideoAngle when it names a fixed step. For example,
                // VideoAngle 45 with SDLRotate Ninety rotates by 90. With SDLRotate Zero and a
                // non-zero VideoAngle, the video angle is used as it is.
                int angle = serviveModel.VideoAngle;
                if (serviveModel.SDLRotate == P4WRateEnum.Ninety)
                {
                    angle = 90;
                }
                else if (serviveModel.SDLRotate == P4WRateEnum.HundredEighty)
                {
                    angle = 180;
                }
                else if (serviveModel.SDLRotate == P4WRateEnum.TwoHundredSeventy)
                {
                    angle = 270;
                }
                IntPtr imgDstClone = ImageProcessHelper.Rotate(imgSrc, angle);
                // CroppingModel.Rotate receives VideoAngle together with the source's width and
                // height before rotation. This read must therefore happen before Src is released
                // below.
                var model = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgSrc, typeof(MImage));
                serviveModel.CroppingModel.Rotate(serviveModel.VideoAngle, model.Width, model.Height);
                model.xDPI = serviveModel.xDPI;
                model.yDPI = serviveModel.yDPI;

                ImageProcessHelper.ReleaseImage(serviveModel.Src);
                serviveModel.Src = imgDstClone;
            }

        }

        #endregion

        #region CameraWindowSubWindow

        public static bool Capture_WaterMark(ServiceModel serviceModel, int index)
        {
            // When the watermark is enabled, the stamped copy replaces DstList[index] and the old
            // handle is released. When it is disabled, the slot is left untouched. The method
            // returns true in both cases.
            if (serviceModel.WatermarkParameter.IsEnable)
            {
                var imgDst = serviceModel.DstList[index];
                IntPtr dstImage = ImageProcessHelper.WaterMark(imgDst, serviceModel.WatermarkParameter);
                ImageProcessHelper.ReleaseImage(imgDst);
                serviceModel.DstList[index] = dstImage;
            }
            return true;
        }
        #endregion

        #region ToolBar
        /// <summary>
        /// Toolbar rotate
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="dstPath"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static bool ToolBar_Rotate(string srcPath, string dstPath, float angle)
        {
            try
            {
                // DPI is read from the loaded source before rotation, so the rotated file keeps
                // the original resolution. Any exception on the way is logged and reported as
                // false.
                var imgSrc = ImageProcessHelper.LoadImage(srcPath);
                var image = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgSrc, typeof(MImage));
                var imgDst = ImageProcessHelper.Rotate(imgSrc, angle);
                ImageProcessHelper.SaveImage(dstPath, imgDst, image.xDPI, image.yDPI);
                ImageProcessHelper.ReleaseImage(imgSrc);
                ImageProcessHelper.ReleaseImage(imgDst);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// IdCard 图像合成
        /// </summary>
        /// <param name="leftPath"></param>
        /// <param name="rightPath"></param>
        /// <param name="dstPath"></param>
        /// <returns></returns>
        public static bool MergeIdCard(string leftPath, string rightPath, string dstPath)
        {
            // Both inputs must exist and dstPath must be non-empty; otherwise nothing is written
            // and false is returned. The layout is the fixed mode argument 9 of
            // CamSDKHelper.CombineImage, with zero position and size arguments.
            if (!(System.IO.File.Exists(leftPath) && System.IO.File.Exists(rightPath)) || string.IsNullOrEmpty(dstPath))
                return false;
            CamSDKHelper.CombineImage(leftPath, rightPath, dstPath, 9, 0, 0, 0, 0);
            return true;
        }

        /// <summary>
        /// 合并验证码图像
        /// </summary>
        /// <param name="firstPath"></param>
        /// <param name="secondPath"></param>
        /// <param name="dstPath"></param>
        /// <returns></returns>
        public static bool CombineImage(string firstPath, string secondPath, string dstPath)
        {
            LogHelper.LogInfo("Combine Image");
            if (!(System.IO.File.Exists(firstPath) && System.IO.File.Exists(secondPath)) || string.IsNullOrEmpty(dstPath))
                return false;
            // Places the second image as an inset at the bottom-right corner of the first, scaled
            // to a fifth of the first image's width with its aspect ratio kept. Example: a
            // 1000x800 first image and a 400x300 second image give x = 200, y = 300*200/400 = 150,
            // and the inset origin (800, 650).
            var firstSize = FileHelper.GetImageSize(firstPath);
            var secondSize = FileHelper.GetImageSize(secondPath);
            var x = (int)(firstSize.Width * 0.2);
            var y = secondSize.Height * x / secondSize.Width;
            var posX = firstSize.Width - x;
            var posY = firstSize.Height - y;
            CamSDKHelper.CombineImage(firstPath, secondPath, dstPath, 0, posX, posY, x, y);
            return true;
        }

        /// <summary>
        /// GetEncoderInfo
        /// </summary>
        /// <param name="mimeType"></param>
        /// <returns></returns>
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            // Searches the installed GDI+ encoders for an exact MIME string match, one by one.
            // Returns null when none matches.
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (int j = 0; j < encoders.Length; j++)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        /// <summary>
        /// ResizeImage
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="quality"></param>
        /// <param name="multiple"></param>
        /// <returns></returns>
        public static string GResizeImage(string sourceFile, long quality, int multiple)
        {
            try
            {
                // Shrinks the image by an integer divisor and re-encodes it as a temporary JPEG
                // file at the given quality. Example: a 3000x2000 image with multiple 2 and
                // quality 80 yields a 1500x1000 file. Any failure, including an unreadable source,
                // returns an empty string instead of throwing.
                long imgQuality = quality;
                Bitmap objBitmap = new Bitmap(sourceFile);
                //jpg 格式
                ImageCodecInfo myImageCodecInfo = GetEncoderInfo("image/jpeg");
                System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                EncoderParameters myEncoderParameters = new EncoderParameters(1);
                EncoderParameter myEncoderParameter1 = new EncoderParameter(myEncoder, imgQuality);
                myEncoderParameters.Param[0] = myEncoderParameter1;
                float srcWidth = objBitmap.Width;
                float srcHeight = objBitmap.Height;
                // Sizes are truncated toward zero, so a width of 1001 with multiple 2 gives 500.
                Bitmap outBmp = new Bitmap((int)(srcWidth / multiple), (int)(srcHeight / multiple));
                Graphics g = Graphics.FromImage(outBmp);
                g.DrawImage(objBitmap, 0, 0, srcWidth / multiple, srcHeight / multiple);
                g.Dispose();
                string fileName = PathHelper.GenerateTempFileName(".jpg");
                outBmp.Save(fileName, myImageCodecInfo, myEncoderParameters);
                return fileName;
            }
            catch
            {
                return "";
            }
        }

        public static void getMixImage(string strBackImage, string strFrontImage, string destPath)
        {
            //背景图片 
            Bitmap backBmp = new Bitmap(strBackImage);
            //前景图片 
            Bitmap frontBmp = new Bitmap(strFrontImage);
            // The canvas takes the larger width and the larger height of the two images. The front
            // image, however, is stretched onto the back image's own rectangle, so any canvas area
            // beyond the background stays undrawn. Example: an 800x600 back and a 1000x500 front
            // give a 1000x600 canvas, with the front squeezed into 800x600 at the origin.
            int width = backBmp.Width > frontBmp.Width ? backBmp.Width : frontBmp.Width;
            int hegiht = backBmp.Height > frontBmp.Height ? backBmp.Height : frontBmp.Height;
            Bitmap bmp = new Bitmap(width, hegiht);
            Graphics g = Graphics.FromImage(bmp);
            //透明度设置  
            float[][] matrixItems ={ 
                new float[] {1, 0, 0, 0, 0},   
                new float[] {0, 1, 0, 0, 0},   
                new float[] {0, 0, 1, 0, 0},   
                new float[] {0, 0, 0, 1, 0},   
                new float[] {0, 0, 0, 0, 1}};


            // The colour matrix is the identity, so colours and alpha pass through unchanged. Its
            // fourth diagonal entry is the one that scales alpha.
            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(matrixItems);
            System.Drawing.Imaging.ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();
            imgAttributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Default);
            //与运算重叠 
            g.DrawImage(backBmp, new System.Drawing.Point(0, 0));
            g.DrawImage(frontBmp, new Rectangle(0, 0, backBmp.Width, backBmp.Height), 0, 0, frontBmp.Width, frontBmp.Height, GraphicsUnit.Pixel, imgAttributes);
            bmp.Save(destPath);
            bmp.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// 验证码-图像合成
        /// </summary>
        /// <param name="firstPath"></param>
        /// <param name="secondPath"></param>
        /// <param name="dstPath"></param>
        /// <returns></returns>
        public static bool MergeImage(string firstPath, string secondPath, string dstPath, SoltaRix.Enums.SubWindows.SubCameraEnum typeEnum)
        {
            if (!(File.Exists(firstPath) && File.Exists(secondPath)) || string.IsNullOrEmpty(dstPath))
                return false;

            // Translates the sub-camera placement into CamSDKHelper's layout codes 1 to 8. An enum
            // value not listed keeps code 1, the same as LeftTop. Returns false only when an input
            // file is missing or dstPath is empty.
            int type = 1;
            switch (typeEnum)
            {
                case SubWindows.SubCameraEnum.LeftTop:
                    type = 1;
                    break;
                case SubWindows.SubCameraEnum.TopLeft:
                    type = 2;
                    break;
                case SubWindows.SubCameraEnum.TopRight:
                    type = 3;
                    break;
                case SubWindows.SubCameraEnum.RightTop:
                    type = 4;
                    break;
                case SubWindows.SubCameraEnum.RightBottom:
                    type = 5;
                    break;
                case SubWindows.SubCameraEnum.BottomRight:
                    type = 6;
                    break;
                case SubWindows.SubCameraEnum.BottomLeft:
                    type = 7;
                    break;
                case SubWindows.SubCameraEnum.LeftBottom:
                    type = 8;
                    break;
            }
            int succ = CamSDKHelper.CombineImage(firstPath, secondPath, dstPath, type, 0, 0, 0, 0);
            return true;
        }

        /// <summary>
        /// ToolBar_Merge
        /// </summary>
        /// <param name="leftPath"></param>
        /// <param name="rightPath"></param>
        /// <param name="dstPath"></param>
        /// <param name="mergeType"></param>
        /// <returns></returns>
        public static bool ToolBar_Merge(string leftPath, string rightPath, string dstPath, MergeModeEnum mergeType)
        {
            // When only one of the two files loads, the result is a copy of that image and uses
            // its DPI. When both load, the left image's horizontal DPI is used. The saved file
            // gets that value on both axes, starting from a default of 96.
            var imgLeft = ImageProcessHelper.LoadImage(leftPath);
            var imgRight = ImageProcessHelper.LoadImage(rightPath);
            int xDPI = 96;
            IntPtr imgDstFinal = IntPtr.Zero;
            if (imgLeft == IntPtr.Zero && imgRight != IntPtr.Zero)
            {
                var imageRight = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgRight, typeof(MImage));
                imgDstFinal = CmImageHelper.mcvClone(imgRight);
                xDPI = imageRight.xDPI;
            }
            else if (imgRight == IntPtr.Zero && imgLeft != IntPtr.Zero)
            {
                var imageLeft = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgLeft, typeof(MImage));
                imgDstFinal = CmImageHelper.mcvClone(imgLeft);
                xDPI = imageLeft.xDPI;
            }
            else
            {
                var imageLeft = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgLeft, typeof(MImage));
                var imageRight = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgRight, typeof(MImage));
                xDPI = imageLeft.xDPI;
                bool isfit = true;
                // isfit is false for every mode except DoubleVertical and is passed as the third
                // argument of mcvMergerImage. BookAdjust first resizes the left image to the right
                // image's size when either dimension differs. Example: a 1000x1400 left image and
                // a 1020x1380 right image make the left 1020x1380 before merging.
                switch (mergeType)
                {
                    case MergeModeEnum.BookAdjust:
                        isfit = false;
                        if (imageLeft.Height != imageRight.Height || imageLeft.Width != imageRight.Width)
                        {
                            var imgLeftSize = CmImageHelper.mcvResize(imgLeft, imageRight.Width, imageRight.Height, 0, 1);
                            imgDstFinal = CmImageHelper.mcvMergerImage(imgLeftSize, imgRight, isfit, false);
                            ImageProcessHelper.ReleaseImage(imgLeftSize);
                        }
                        else
                        {
                            imgDstFinal = CmImageHelper.mcvMergerImage(imgLeft, imgRight, isfit, false);
                        }
                        break;
                    case MergeModeEnum.DoubleHorizontal:
                        isfit = false;
                        imgDstFinal = CmImageHelper.mcvMergerImage(imgLeft, imgRight, isfit, false);
                        break;
                    case MergeModeEnum.DoubleVertical:
                        isfit = true;
                        imgDstFinal = CmImageHelper.mcvMergerImage(imgLeft, imgRight, isfit, false);
                        break;
                    default:
                        isfit = false;
                        imgDstFinal = CmImageHelper.mcvMergerImage(imgLeft, imgRight, isfit, false);
                        break;
                }

            }
            // Both inputs and the merged image are released after saving. ReleaseImage ignores
            // zero handles, so the branch where one side failed to load needs no special cleanup.
            ImageProcessHelper.SaveImage(dstPath, imgDstFinal, xDPI, xDPI);
            ImageProcessHelper.ReleaseImage(imgLeft);
            ImageProcessHelper.ReleaseImage(imgRight);
            ImageProcessHelper.ReleaseImage(imgDstFinal);
            return true;
        }

        #endregion

        #region BookPageEditor
        /// <summary>
        /// BookPageEditor_BookMode_CurveFitting
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="topPointList"></param>
        /// <param name="bottomPointList"></param>
        /// <param name="isLeft"></param>
        /// <returns></returns>
        public static bool BookPageEditor_BookMode_CurveFitting(string srcPath, ref List<Point> topPointList, ref List<Point> bottomPointList, bool isLeft)
        {
            // Detects the curved top and bottom page-edge landmarks of one page and appends them
            // to the supplied lists, which are not cleared first. The page goes into the left or
            // right slot of mcvBookStretch_Getlandamarks according to isLeft, with the other slot
            // zero. The matching output struct is then read back.
            var imgSrc = ImageProcessHelper.LoadImage(srcPath);
            IntPtr imgSrcLeft = IntPtr.Zero;
            IntPtr imgSrcRight = IntPtr.Zero;

            // The two MBookInfo structs are marshaled into unmanaged blocks that the native call
            // fills. Both blocks are freed at the end of the method.
            var bookInfoLeft = new MBookInfo();
            var size = System.Runtime.InteropServices.Marshal.SizeOf(bookInfoLeft);
            var ptrbookInfoLeft = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(bookInfoLeft, ptrbookInfoLeft, true);

            var bookInfoRight = new MBookInfo();
            size = System.Runtime.InteropServices.Marshal.SizeOf(bookInfoRight);
            var ptrbookInfoRight = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(bookInfoRight, ptrbookInfoRight, true);

            if (isLeft)
            {
                imgSrcLeft = imgSrc;
            }
            else
            {
                imgSrcRight = imgSrc;
            }
            IntPtr imgDst = IntPtr.Zero;
            CmImageHelper.mcvBookStretch_Getlandamarks(imgSrcLeft, imgSrcRight, ptrbookInfoLeft, ptrbookInfoRight);

            MBookInfo bookInfoTmp;
            if (isLeft)
            {
                bookInfoTmp = (MBookInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(ptrbookInfoLeft, typeof(MBookInfo));
            }
            else
            {
                bookInfoTmp = (MBookInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(ptrbookInfoRight, typeof(MBookInfo));
            }

            // TopCount and BottomCount say how many entries of the fixed Top and Bottom arrays
            // hold real landmarks. Entries beyond those counts are not read.
            for (var i = 0; i < bookInfoTmp.TopCount; i++)
            {
                topPointList.Add(new System.Windows.Point(bookInfoTmp.Top[i].X, bookInfoTmp.Top[i].Y));
            }
            for (var i = 0; i < bookInfoTmp.BottomCount; i++)
            {
                bottomPointList.Add(new System.Windows.Point(bookInfoTmp.Bottom[i].X, bookInfoTmp.Bottom[i].Y));
            }

            Marshal.FreeHGlobal(ptrbookInfoLeft);
            Marshal.FreeHGlobal(ptrbookInfoRight);
            ReleaseImage(imgSrc);

            return true;
        }

        /// <summary>
        /// BookPageEditor_BookMode_StraightFitting
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="topPointList"></param>
        /// <param name="bottomPointList"></param>
        /// <param name="isLeft"></param>
        /// <returns></returns>
        public static bool BookPageEditor_BookMode_StraightFitting(string srcPath, ref List<Point> topPointList, ref List<Point> bottomPointList, bool isLeft)
        {
            // Before detection, a sixth of the width is cut from the spine side. A left page keeps
            // x from 0 to five sixths of the width, and a right page keeps x from one sixth to the
            // end. Example: width 1200 gives 0..1000 for a left page and 200..1200 for a right
            // page.
            var imgSrc = ImageProcessHelper.LoadImage(srcPath);
            var model = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgSrc, typeof(MImage));

            int startPosX = 0;
            int endPosX = model.Width;
            int startPosY = 0;
            int endPosY = model.Height;
            MRectR rect = new MRectR();

            if (isLeft)
            {
                endPosX = model.Width - (int)(model.Width / 6.0);
            }
            else
            {
                startPosX = (int)(model.Width / 6.0);
            }
            rect.Points = ConvertInts2MPoints(startPosX, startPosY, endPosX, startPosY,
                endPosX, endPosY, startPosX, endPosY);

            IntPtr dstImgCrop = ImageProcessHelper.CroppingQuadrangle(imgSrc, rect.Points);
            ImageProcessHelper.ReleaseImage(imgSrc);

            // Detection runs on the trimmed image, so any found corners are in the trimmed image's
            // coordinates.
            var rectList = ImageProcessHelper.DetectRectByIntPtr(dstImgCrop);

            MRectR rectFinalTmp = new MRectR();
            if (rectList.Count > 0)
            {
                rectFinalTmp = rectList[0];
            }
            else
            {
                rectFinalTmp = rect;
            }

            // Adding startPosX moves the detected corners back into full-image coordinates. For a
            // right page of width 1200, a detected x of 50 becomes 250. Left pages have startPosX
            // 0, so their corners do not change.
            for (int i = 0; i < 4; i++)
            {
                rectFinalTmp.Points[i].X += startPosX;
            }

            ConvertMRectR2TopBottomPoints(rectFinalTmp, isLeft, ref topPointList, ref bottomPointList);

            ReleaseImage(dstImgCrop);
            return true;
        }

        /// <summary>
        /// BookPageEditor_BookMode_Apply
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="dstPath"></param>
        /// <param name="isLeft"></param>
        /// <param name="isRemoveFinger"></param>
        /// <param name="isEdgeFixing"></param>
        /// <param name="imageSetting"></param>
        /// <param name="topPoints"></param>
        /// <param name="bottomPoints"></param>
        /// <returns></returns>
        public static bool BookPageEditor_BookMode_Apply(string srcPath, string dstPath, bool isLeft, bool isRemoveFinger, bool isEdgeFixing,
            ImageSettingEnum imageSetting, List<Point> topPoints, List<Point> bottomPoints, List<Point> topPointsCopy, List<Point> bottomPointsCopy)
        {
            // Re-flattens a page from edited landmarks. The Copy lists become the infoOld argument
            // of BookCropByMBookInfo, and topPoints and bottomPoints become its info argument. The
            // result is optionally edge-repaired with the book inpaint mode, passed through
            // ImageSet, and saved with the source's horizontal DPI on both axes.
            var imgSrc = ImageProcessHelper.LoadImage(srcPath);
            IntPtr imgSrcCrop = IntPtr.Zero;

            var model = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgSrc, typeof(MImage));
            var xDPI = model.xDPI;
            MBookInfo bookInfoTop = ConvertBookPoint2BookInfo(topPointsCopy, bottomPointsCopy);

            MBookInfo bookInfoBottom = ConvertBookPoint2BookInfo(topPoints, bottomPoints);

            imgSrcCrop = BookCropByMBookInfo(imgSrc, isLeft, bookInfoBottom, bookInfoTop, isRemoveFinger);

            ReleaseImage(imgSrc);
            imgSrc = imgSrcCrop;

            if (isEdgeFixing)
            {
                imgSrcCrop = ImageProcessHelper.BookEdgeRepair(imgSrc);
                ReleaseImage(imgSrc);
                imgSrc = imgSrcCrop;
            }
            // ImageSet runs for FullColor too, where it returns a clone. The image before the
            // setting and the image after it are both released once the file is saved.
            imgSrcCrop = ImageProcessHelper.ImageSet(imgSrc, imageSetting);

            SaveImage(dstPath, imgSrcCrop, xDPI, xDPI);
            ReleaseImage(imgSrc);
            ReleaseImage(imgSrcCrop);
            return true;
        }

        /// <summary>
        /// BookPageEditor_MagazineMode_StraightFitting
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="topPointList"></param>
        /// <param name="bottomPointList"></param>
        /// <param name="isLeft"></param>
        /// <returns></returns>
        public static bool BookPageEditor_MagazineMode_StraightFitting(string srcPath, ref List<Point> topPointList, ref List<Point> bottomPointList, bool isLeft)
        {
            // Unlike the book variant, detection runs on the whole image with no spine trim, so no
            // coordinate shift is needed. When nothing is found, the full image bounds become the
            // page corners.
            var imgSrc = ImageProcessHelper.LoadImage(srcPath);
            var model = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgSrc, typeof(MImage));

            int startPosX = 0;
            int endPosX = model.Width;
            int startPosY = 0;
            int endPosY = model.Height;
            MRectR rect = new MRectR();

            rect.Points = ConvertInts2MPoints(startPosX, startPosY, endPosX, startPosY,
                endPosX, endPosY, startPosX, endPosY);

            var rectList = ImageProcessHelper.DetectRectByIntPtr(imgSrc);

            MRectR rectTmp = new MRectR();
            if (rectList.Count > 0)
            {
                rectTmp = rectList[0];
            }
            else
            {
                rectTmp = rect;
            }

            ConvertMRectR2TopBottomPoints(rectTmp, isLeft, ref topPointList, ref bottomPointList);

            ReleaseImage(imgSrc);
            return true;
        }

        /// <summary>
        /// BookPageEditor_MagazineMode_Apply
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="dstPath"></param>
        /// <param name="isLeft"></param>
        /// <param name="isRemoveFinger"></param>
        /// <param name="isEdgeFixing"></param>
        /// <param name="imageSetting"></param>
        /// <param name="topPoints"></param>
        /// <param name="bottomPoints"></param>
        /// <returns></returns>
        public static bool BookPageEditor_MagazineMode_Apply(string srcPath, string dstPath, bool isLeft, bool isRemoveFinger, bool isEdgeFixing,
            ImageSettingEnum imageSetting, List<Point> topPoints, List<Point> bottomPoints, List<Point> topPointsCopy, List<Point> bottomPointsCopy)
        {
            // Follows the same flow as BookPageEditor_BookMode_Apply, except that edge fixing uses
            // EdgeRepairNew instead of BookEdgeRepair.
            var imgSrc = ImageProcessHelper.LoadImage(srcPath);
            IntPtr imgSrcCrop = IntPtr.Zero;

            var model = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgSrc, typeof(MImage));
            var xDPI = model.xDPI;
            MBookInfo bookInfoTop = ConvertBookPoint2BookInfo(topPointsCopy, bottomPointsCopy);

            MBookInfo bookInfoBottom = ConvertBookPoint2BookInfo(topPoints, bottomPoints);

            imgSrcCrop = BookCropByMBookInfo(imgSrc, isLeft, bookInfoBottom, bookInfoTop, isRemoveFinger);
            ReleaseImage(imgSrc);
            imgSrc = imgSrcCrop;

            if (isEdgeFixing)
            {
                imgSrcCrop = ImageProcessHelper.EdgeRepairNew(imgSrc);
                ReleaseImage(imgSrc);
                imgSrc = imgSrcCrop;
            }

            imgSrcCrop = ImageProcessHelper.ImageSet(imgSrc, imageSetting);

            SaveImage(dstPath, imgSrcCrop, xDPI, xDPI);
            ReleaseImage(imgSrc);
            ReleaseImage(imgSrcCrop);
            return true;
        }

        #endregion

        #region DocumentPageEditor

        /// <summary>
        /// DocumentPageEditor_Automatic
        /// </summary>
        /// <param name="srcPath"></param>
        /// <returns></returns>
        public static List<Point> DocumentPageEditor_Automatic(string srcPath)
        {
            // Returns the detected document corners in clockwise order: top-left, top-right,
            // bottom-right, bottom-left. When detection fails, a rectangle built from a new
            // MPointArray is used instead.
            List<Point> rectPointList = new List<Point>();

            var imgSrc = ImageProcessHelper.LoadImage(srcPath);
            var rectList = ImageProcessHelper.DetectRectByIntPtr(imgSrc);
            var rectTmp = rectList.Count > 0 ? rectList[0] : ConvertMPointArray2MRectR(new MPointArray(), 0);

            List<Point> topPointList = new List<Point>();
            List<Point> bottomPointList = new List<Point>();
            ConvertMRectR2TopBottomPoints(rectTmp, false, ref topPointList, ref bottomPointList);
            // With isLeft false, topPointList and bottomPointList are each ordered [left, right].
            // Taking bottom index 1 before index 0 therefore yields the clockwise order.
            rectPointList.Add(topPointList[0]);
            rectPointList.Add(topPointList[1]);
            rectPointList.Add(bottomPointList[1]);
            rectPointList.Add(bottomPointList[0]);

            ReleaseImage(imgSrc);

            return rectPointList;
        }

        /// <summary>
        /// DocumentPageEditor_Apply
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="dstPath"></param>
        /// <param name="angle"></param>
        /// <param name="isRemoveFinger"></param>
        /// <param name="isEdgeFixing"></param>
        /// <param name="imageSetting"></param>
        /// <param name="croppingRectPoints"></param>
        /// <returns></returns>
        public static bool DocumentPageEditor_Apply(string srcPath, string dstPath, int angle, bool isRemoveFinger, bool isEdgeFixing,
            ImageSettingEnum imageSetting, List<Point> croppingRectPoints)
        {
            // When rotation is requested, the rotated image is written back over srcPath before
            // cropping. The source file on disk changes, so croppingRectPoints must already be in
            // the rotated image's coordinates. Both saves use the DPI reported by the video
            // manager view model rather than the file's own DPI.
            var imgSrc = ImageProcessHelper.LoadImage(srcPath);
            IntPtr imgSrcCrop = IntPtr.Zero;
            var dpi = ViewModelLocator.GetInstance().VideoManagerViewModel.GetCurrentDPI();
            if (angle != 0)
            {
                imgSrcCrop = ImageProcessHelper.Rotate(imgSrc, angle);
                ReleaseImage(imgSrc);
                imgSrc = imgSrcCrop;
                SaveImage(srcPath, imgSrc, dpi, dpi);
            }

            MRectR rect = new MRectR();
            rect.Points = new MPoint[4];
            // croppingRectPoints needs at least four points, in any order.
            // ConvertMRectR2TopBottomPoints sorts them by position, and the rebuilt array is
            // top-left, top-right, bottom-right, bottom-left. Example: (500,40), (20,30),
            // (30,700), (510,690) becomes (20,30), (500,40), (510,690), (30,700).
            for (int i = 0; i < 4; i++)
            {
                rect.Points[i].X = (int)croppingRectPoints[i].X;
                rect.Points[i].Y = (int)croppingRectPoints[i].Y;
            }

            List<Point> topPointList = new List<Point>();
            List<Point> bottomPointList = new List<Point>();
            ConvertMRectR2TopBottomPoints(rect, false, ref topPointList, ref bottomPointList);
            rect.Points = ConvertInts2MPoints((int)topPointList[0].X, (int)topPointList[0].Y,
                (int)topPointList[1].X, (int)topPointList[1].Y,
                (int)bottomPointList[1].X, (int)bottomPointList[1].Y,
                (int)bottomPointList[0].X, (int)bottomPointList[0].Y);

            imgSrcCrop = ImageProcessHelper.CroppingQuadrangle(imgSrc, rect.Points);
            ReleaseImage(imgSrc);
            imgSrc = imgSrcCrop;

            if (isEdgeFixing)
            {
                imgSrcCrop = ImageProcessHelper.EdgeRepairNew(imgSrc);
                ReleaseImage(imgSrc);
                imgSrc = imgSrcCrop;
            }

            // The handle produced by ImageSet is the one saved. imgSrc is set to zero after its
            // release, so the later ReleaseImage call on it does nothing.
            imgSrcCrop = ImageProcessHelper.ImageSet(imgSrc, imageSetting);
            ReleaseImage(imgSrc);
            imgSrc = IntPtr.Zero;
            SaveImage(dstPath, imgSrcCrop, dpi, dpi);
            ReleaseImage(imgSrc);
            ReleaseImage(imgSrcCrop);

            return true;
        }

        /// <summary>
        /// DocumentPageEditor_ApplyCroppForOCR
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="dstPath"></param>
        /// <param name="angle"></param>
        /// <param name="croppingRectPoints"></param>
        /// <returns></returns>
        public static bool DocumentPageEditor_ApplyCroppForOCR(string srcPath, string dstPath, int angle, List<Point> croppingRectPoints)
        {
            // Applies the same optional rotate-and-overwrite of srcPath and the same corner
            // reordering as DocumentPageEditor_Apply. There is no edge fixing or enhancement, and
            // the DPI comes from the loaded file instead of the view model.
            var imgSrc = ImageProcessHelper.LoadImage(srcPath);
            IntPtr imgSrcCrop = IntPtr.Zero;
            var model = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgSrc, typeof(MImage));
            var xDPI = model.xDPI;
            var yDPI = model.yDPI;
            if (angle != 0)
            {
                imgSrcCrop = ImageProcessHelper.Rotate(imgSrc, angle);
                ReleaseImage(imgSrc);
                imgSrc = imgSrcCrop;
                SaveImage(srcPath, imgSrc, xDPI, yDPI);
            }

            MRectR rect = new MRectR();
            rect.Points = new MPoint[4];
            for (int i = 0; i < 4; i++)
            {
                rect.Points[i].X = (int)croppingRectPoints[i].X;
                rect.Points[i].Y = (int)croppingRectPoints[i].Y;
            }

            List<Point> topPointList = new List<Point>();
            List<Point> bottomPointList = new List<Point>();
            ConvertMRectR2TopBottomPoints(rect, false, ref topPointList, ref bottomPointList);
            rect.Points = ConvertInts2MPoints((int)topPointList[0].X, (int)topPointList[0].Y,
                (int)topPointList[1].X, (int)topPointList[1].Y,
                (int)bottomPointList[1].X, (int)bottomPointList[1].Y,
                (int)bottomPointList[0].X, (int)bottomPointList[0].Y);

            imgSrcCrop = ImageProcessHelper.CroppingQuadrangle(imgSrc, rect.Points);
            ReleaseImage(imgSrc);
            imgSrc = IntPtr.Zero;

            SaveImage(dstPath, imgSrcCrop, xDPI, xDPI);
            ReleaseImage(imgSrc);
            ReleaseImage(imgSrcCrop);

            return true;
        }

        /// <summary>
        /// DocumentPageEditor_ApplyForOCR
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="dstPath"></param>
        /// <param name="imageSetting"></param>
        /// <returns></returns>
        public static bool DocumentPageEditor_ApplyForOCR(string srcPath, string dstPath, ImageSettingEnum imageSetting)
        {
            // Applies only the chosen image setting to the file and saves the result with the
            // source's horizontal DPI on both axes.
            var imgSrc = ImageProcessHelper.LoadImage(srcPath);
            IntPtr imgSrcCrop = IntPtr.Zero;
            var model = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgSrc, typeof(MImage));
            var xDPI = model.xDPI;
            var yDPI = model.yDPI;
            imgSrcCrop = ImageProcessHelper.ImageSet(imgSrc, imageSetting);
            ReleaseImage(imgSrc);
            imgSrc = IntPtr.Zero;
            SaveImage(dstPath, imgSrcCrop, xDPI, xDPI);
            ReleaseImage(imgSrc);
            ReleaseImage(imgSrcCrop);

            return true;
        }

        #endregion

        #region System

        public static void GetDpi(Screen screen, out uint dpiX, out uint dpiY)
        {
            // Both outputs take the X value of the current Windows DPI reported by DpiHelper, for
            // whichever screen is passed.
            dpiX = dpiY = (uint)DpiHelper.GetCurrentWindowsDPI().X;
        }


        /// <summary>
        /// Get the desktop resolution
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void GetResolving(ref int width, ref int height)
        {
            // GetDC with a zero window handle returns the device context of the whole screen,
            // which is released right after the two reads. The values are physical pixels, so a
            // 3840x2160 desktop reports 3840x2160 even at 150% scaling.
            IntPtr hdc = GetDC(IntPtr.Zero);

            width = GetDeviceCaps(hdc, DESKTOPHORZRES);
            height = GetDeviceCaps(hdc, DESKTOPVERTRES);
            ReleaseDC(IntPtr.Zero, hdc);
        }

        /// <summary>
        /// GetCurrentWindowToDesktopPosition
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void GetCurrentWindowToDesktopPosition(ref double x, ref double y, ref double width, ref double height)
        {
            // Returns the main window's position and size in physical pixels. The window values
            // are read on the UI thread through a synchronous Dispatcher.Invoke, which also works
            // when the caller is the UI thread. PointFromScreen(0,0) gives the screen origin in
            // window coordinates, so negating it yields the window's top-left in
            // device-independent units.
            double appWidth = 0;
            double X = 0;
            double Y = 0;
            double W = 0;
            double H = 0;
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                Point pDcT = System.Windows.Application.Current.MainWindow.PointFromScreen(new Point(0, 0));
                X = pDcT.X * -1;
                Y = pDcT.Y * -1;
                W = System.Windows.Application.Current.MainWindow.ActualWidth;
                H = System.Windows.Application.Current.MainWindow.ActualHeight;
                appWidth = X + W;
            });
            width = W;
            height = H;
            int w = 0;
            int ssw = 0;
            Screen screen = Screen.AllScreens[0];
            // Walks the screens in AllScreens order, adding each Bounds.Right to a running total,
            // until a screen's span reaches appWidth, the window's right edge. screen holds the
            // last screen stepped past, or stays AllScreens[0] if the first one already covers the
            // window.
            foreach (Screen s in Screen.AllScreens)
            {
                if (ssw < appWidth && (s.Bounds.Right + ssw) > appWidth)
                {
                    break;
                }
                else
                {
                    w++;
                    screen = s;
                    ssw += s.Bounds.Right;
                }

            }
            uint dpiX;
            uint dpiY;
            GetDpi(screen, out dpiX, out dpiY);

            // Scales from 96-DPI units to pixels. At 144 DPI the rate is 1.5, so a window at x 100
            // with width 800 is reported at x 150 with width 1200.
            double xDPIRate = dpiX / 96.0;
            double yDPIRate = dpiY / 96.0;

            x = X * xDPIRate;
            y = Y * yDPIRate;
            width = width * xDPIRate;
            height = height * yDPIRate;
        }

        /// <summary>
        /// GetScreenCapture
        /// </summary>
        /// <returns></returns>
        public static Bitmap GetScreenCapture()
        {
            // Copies the on-screen pixels under the main window into a new bitmap sized to the
            // window's physical width and height. The caller owns the returned bitmap and must
            // dispose it.
            double width = 0;
            double height = 0;
            double x = 0;
            double y = 0;
            GetCurrentWindowToDesktopPosition(ref x, ref y, ref width, ref height);
            //获得 width x height 的图片  
            Bitmap bitmap = new Bitmap((int)width, (int)height);
            Graphics g = Graphics.FromImage(bitmap);

            Rectangle rectangle = new Rectangle(0, 0, (int)width, (int)height);
            //加载图片  
            g.CopyFromScreen((int)x, (int)y, 0, 0, new System.Drawing.Size((int)width, (int)height));
            g.DrawImage(bitmap, 0, 0, rectangle, GraphicsUnit.Pixel);
            g.Dispose();
            return bitmap;
        }

        /// <summary>
        /// ResizeImage
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="srcPath"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void ResizeImage(string filePath, string srcPath, int width, int height)
        {
            // Writes a BMP of width x height holding the source, scaled to fit with its aspect
            // ratio kept and centred with padding. GetThumbnail takes height before width, which
            // is why the arguments are swapped here.
            Bitmap bitSource = (Bitmap)Bitmap.FromFile(srcPath);
            Bitmap bitTarget = ImageProcessHelper.GetThumbnail(bitSource, height, width);
            bitTarget.Save(filePath, System.Drawing.Imaging.ImageFormat.Bmp);
            bitSource.Dispose();
            bitTarget.Dispose();
        }

        /// <summary>
        /// GetThumbnail
        /// </summary>
        /// <param name="b"></param>
        /// <param name="destHeight"></param>
        /// <param name="destWidth"></param>
        /// <returns></returns>
        public static Bitmap GetThumbnail(Bitmap b, int destHeight, int destWidth)
        {
            System.Drawing.Image imageSource = b;
            System.Drawing.Image image = imageSource;
            int width = 0;
            int height = 0;
            // 按比例缩放            
            int w = image.Width;
            int h = image.Height;
            // Cross-multiplication compares the two aspect ratios without division, and the
            // relatively wider side decides the scale. Example: 400x300 into 200x200 gives 80000 >
            // 60000, so the result is width 200 and height 150, drawn at y offset 25.
            if (w * destHeight > h * destWidth)
            {
                width = destWidth;
                height = (destWidth * h) / w;
            }
            else
            {
                height = destHeight;
                width = (w * destHeight) / h;
            }

            // The output is always destWidth x destHeight. The bands outside the scaled image are
            // cleared to transparent.
            Bitmap bitmap = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(DrawingColor.Transparent);
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, new Rectangle((destWidth - width) / 2, (destHeight - height) / 2, width, height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
            g.Dispose();

            // 以下代码为保存图片时，设置压缩质量
            EncoderParameters encoderParams = new EncoderParameters();
            long[] quality = new long[1];
            quality[0] = 100;

            EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
            encoderParams.Param[0] = encoderParam;

            // image refers to the passed bitmap b, so the caller's bitmap is disposed here and
            // must not be used after this call.
            image.Dispose();
            return bitmap;
        }

        #endregion

        public static IntPtr LoadImage(string src)
        {
            // The UTF-8 round trip leaves well-formed strings unchanged; only unpaired surrogates
            // would be replaced. The handle from mcvLoadImage is returned as is, and callers such
            // as ConvertImage compare it with IntPtr.Zero to detect failure.
            src = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(src));
            return CmImageHelper.mcvLoadImage(src);
        }

        public static void ReleaseImage(IntPtr ptSrc)
        {
            // Zero handles are ignored, so cleanup code can release optional handles
            // unconditionally. Setting ptSrc to zero clears only this method's copy of the
            // parameter. Callers that keep using a variable must reset it themselves, as
            // DocumentPageEditor_Apply does.
            if (ptSrc != IntPtr.Zero)
            {
                CmImageHelper.mcvReleaseImage(ptSrc);
                ptSrc = IntPtr.Zero;
            }
        }

        public static bool SaveImage(string dstPath, IntPtr ptSrc, int xDPI, int yDPI, int jpgQuanlity = 100)
        {
            // The native save receives both DPI values and the JPEG quality, which defaults to
            // 100. A zero handle is logged and returns false without writing the file.
            LogHelper.LogInfo("SaveImage:" + dstPath);
            if (ptSrc == IntPtr.Zero)
            {
                LogHelper.LogInfo("SaveImage Error:" + dstPath);
                return false;
            }
            dstPath = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(dstPath));
            var succ = CmImageHelper.mcvSaveImage(dstPath, ptSrc, xDPI, yDPI, jpgQuanlity,false);
            return succ;
        }

        public static string IntPtrConvertImageSource(string path, int width = 200, int height = 200)
        {
            // Loads the file through the width and height overload of mcvLoadImage, which default
            // to 200x200. The image is written to a new temporary JPEG at quality 75, with -1 for
            // both DPI values. Returns the temporary path, or an empty string when loading fails;
            // the caller owns the temporary file.
            path = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(path));
            IntPtr ptr = CmImageHelper.mcvLoadImage(path, width, height);
            if (ptr == IntPtr.Zero)
                return string.Empty;

            string tmpPath = PathHelper.GenerateTempFileName(".jpg");
            tmpPath = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(tmpPath));
            CmImageHelper.mcvSaveImage(tmpPath, ptr, -1, -1, 75, false);
            CmImageHelper.mcvReleaseImage(ptr);

            return tmpPath;
        }

        public static IntPtr Filter2Image(VideoFilterEnum videoFilter, IntPtr src)
        {
            // Consumes src: it is released whatever the filter, so the caller must switch to the
            // returned handle. A filter not listed in the switch returns IntPtr.Zero.
            IntPtr imgDst = IntPtr.Zero;

            switch (videoFilter)
            {
                case VideoFilterEnum.Invel:
                    imgDst = CmImageHelper.mcvRGB2Color_1(src, 0);
                    break;
                case VideoFilterEnum.InvelBW:
                    imgDst = CmImageHelper.mcvRGB2Color_1(src, 5);
                    break;
                case VideoFilterEnum.GreenOnBlack:
                    imgDst = CmImageHelper.mcvRGB2Color_1(src, 1);
                    break;
                case VideoFilterEnum.YellowOnBlack:
                    imgDst = CmImageHelper.mcvRGB2Color_1(src, 2);
                    break;
                case VideoFilterEnum.YellowOnBlue:
                    imgDst = CmImageHelper.mcvRGB2Color_1(src, 3);
                    break;
                case VideoFilterEnum.BW:
                    imgDst = CmImageHelper.mcvOptimalThreshold(src);
                    break;
                case VideoFilterEnum.Grayscale:
                    imgDst = CmImageHelper.mcvGrayStyle(src);
                    break;
            }

            CmImageHelper.mcvReleaseImage(src);
            return imgDst;
        }

        /// <summary>
        /// ConvertImage
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="dstPath"></param>
        /// <returns> return true:OK </returns>
        public static bool ConvertImage(string srcPath, string dstPath, int jpgQuanlity = 75)
        {
            // Re-encodes by loading and saving again, keeping the source's horizontal DPI on both
            // axes. Returns false when loading fails or when the save reports failure.
            var ptr = LoadImage(srcPath);
            if (ptr == IntPtr.Zero)
            {
                return false;
            }
            var model = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(MImage));
            var xDPI = model.xDPI;

            var succ = SaveImage(dstPath, ptr, xDPI, xDPI, jpgQuanlity);
            ReleaseImage(ptr);
            return succ;
        }

        public static WriteableBitmap LoadWriteableBitmap(string path)
        {
            // Copies the native pixel buffer into a Bgr24 WriteableBitmap, so the native image
            // must hold three 8-bit channels per pixel in blue, green, red order. Rows are copied
            // and written with the native stride WidthStep, which carries any row padding over.
            // The handle is released as soon as the bytes are in managed memory.
            IntPtr ptImg = LoadImage(path);
            var image = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(ptImg, typeof(MImage));
            var height = image.Height;
            var width = image.Width;
            WriteableBitmap writeableImage = new WriteableBitmap(width, height, image.xDPI, image.yDPI, PixelFormats.Bgr24, null);
            Int32Rect sourceRect = new Int32Rect(0, 0, width, height);

            byte[] data = new byte[image.WidthStep * height];
            System.Runtime.InteropServices.Marshal.Copy(image.Data, data, 0, data.Length);
            ReleaseImage(ptImg);
            writeableImage.WritePixels(sourceRect, data, image.WidthStep, 0);

            return writeableImage;
        }

        #region Private

        /// <summary>
        /// Split a straight fitting book rect at the middle line into two page rects
        /// </summary>
        /// <param name="rectR"></param>
        /// <param name="W"></param>
        /// <param name="H"></param>
        /// <returns></returns>
        public static List<MRectR> BookStraightFittingManualCropping(MRectR rectR, int W, int H)
        {
            // Splits a book rectangle at x = W * 0.5 into a left-page and a right-page
            // quadrilateral, each in its own coordinates. When any corner lies on the wrong side
            // of the centre line, both pages fall back to plain halves of the full W x H frame.
            List<MRectR> ret = new List<MRectR>();

            List<Point> topPointList = new List<Point>();
            List<Point> bottomPointList = new List<Point>();
            ConvertMRectR2TopBottomPoints(rectR, false, ref topPointList, ref bottomPointList);
            var dx = W * c_MiddlePersent;

            MRectR rect1 = new MRectR();
            MRectR rect2 = new MRectR();
            if (topPointList[0].X >= dx || bottomPointList[0].X >= dx || topPointList[1].X <= dx || bottomPointList[1].X <= dx)
            {
                // In the fallback, (dx - dx) is 0, so the right page spans x 0 to W - dx in its
                // own coordinates.
                rect1.Points = ConvertInts2MPoints(0, 0, (int)dx, 0, 0, H, (int)dx, H);
                rect2.Points = ConvertInts2MPoints((int)(dx - dx), 0, (int)(W - dx), 0, (int)(dx - dx), H, (int)(W - dx), H);
            }
            else
            {
                System.Windows.Point topP = new System.Windows.Point();
                System.Windows.Point bottomP = new System.Windows.Point();
                topP.X = dx;
                // Finds where each slanted edge crosses the centre line by linear interpolation
                // between its two corners. Example: W 2000 gives dx 1000, and a top edge from
                // (100,50) to (1900,90) has slope 40/1800. At x 1000 the cut point is y = 90 -
                // 900*40/1800 = 70.
                topP.Y = ((topPointList[0].Y - topPointList[1].Y) / (topPointList[0].X - topPointList[1].X)) * (topP.X - topPointList[1].X) + topPointList[1].Y;
                bottomP.X = dx;
                bottomP.Y = ((bottomPointList[0].Y - bottomPointList[1].Y) / (bottomPointList[0].X - bottomPointList[1].X)) * (bottomP.X - bottomPointList[1].X) + bottomPointList[1].Y;

                rect1.Points = ConvertInts2MPoints((int)topPointList[0].X, (int)topPointList[0].Y,
                    (int)topP.X, (int)topP.Y,
                    (int)bottomPointList[0].X, (int)bottomPointList[0].Y,
                    (int)bottomP.X, (int)bottomP.Y);
                // Right-page x values are shifted by -dx, so the right page's coordinates start at
                // its own left edge; the top cut (1000,70) becomes (0,70).
                rect2.Points = ConvertInts2MPoints((int)(topP.X - dx), (int)topP.Y,
                (int)(topPointList[1].X - dx), (int)topPointList[1].Y,
                (int)(bottomP.X - dx), (int)bottomP.Y,
                (int)(bottomPointList[1].X - dx), (int)bottomPointList[1].Y);
            }
            ret.Add(rect1);
            ret.Add(rect2);
            return ret;
        }

        public static bool CropingByPoints(string src, string dst,
            int lefttopX, int lefttopY, int righttopX, int righttopY,
            int leftbottomX, int leftbottomY, int rightbottomX, int rightbottomY)
        {
            // Keystone-crops the file by four corners and saves the result with the source's DPI.
            // The corners are stored in parameter order: left-top, right-top, left-bottom,
            // right-bottom.
            var imgSrc = LoadImage(src);

            MPoint[] points = ConvertInts2MPoints(lefttopX, lefttopY, righttopX, righttopY, leftbottomX, leftbottomY, rightbottomX, rightbottomY);
            var imgDst = CroppingQuadrangle(imgSrc, points);

            MImage image = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imgSrc, typeof(MImage));
            SaveImage(dst, imgDst, image.xDPI, image.yDPI);
            ReleaseImage(imgSrc);
            ReleaseImage(imgDst);
            return true;
        }

        public static List<MRectR> GetAutomaticDesktopRects(IntPtr srcPtr)
        {
            // Marshals an empty MRectRArray into unmanaged memory and lets mcvRect_Detection_beta
            // fill it. The first m_nCount rectangles are then copied out, and the block is freed
            // before returning.
            var Rects = new List<MRectR>();
            var rectRArray = new MRectRArray();
            var arraySize = System.Runtime.InteropServices.Marshal.SizeOf(rectRArray);

            IntPtr rectStartPtr =
                System.Runtime.InteropServices.Marshal.AllocHGlobal(arraySize);
            System.Runtime.InteropServices.Marshal.StructureToPtr(rectRArray, rectStartPtr, false);
            bool isSuccess = CmImageHelper.mcvRect_Detection_beta(srcPtr, rectStartPtr);
            rectRArray = (MRectRArray)System.Runtime.InteropServices.Marshal.PtrToStructure(rectStartPtr, typeof(MRectRArray));

            for (int i = 0; i < rectRArray.m_nCount; i++)
            {
                var rectRTmp = rectRArray.m_rectR[i];
                Rects.Add(rectRTmp);
            }

            System.Runtime.InteropServices.Marshal.FreeHGlobal(rectStartPtr);

            return Rects;
        }

        public static IntPtr UseBookDoubleStretch(IntPtr srcImage, int centerLine, int angle)
        {
            // Allocates two MBookInfo-sized scratch blocks for the native double-page stretch and
            // frees both after the call. Only the returned image handle leaves this method, and
            // the caller owns it.
            IntPtr bookInfoIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(new MBookInfo()));
            IntPtr rightBookInfoIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(new MBookInfo()));

            var dstImage = CmImageHelper.mcvBookStretch_landamarksStretch_double(srcImage, bookInfoIntPtr, rightBookInfoIntPtr, true, centerLine, angle);

            Marshal.FreeHGlobal(bookInfoIntPtr);
            Marshal.FreeHGlobal(rightBookInfoIntPtr);
            return dstImage;

        }

        private static void ConvertImageDPIToCurrentMonitorDPI(IntPtr srcImage, string path)
        {
            // Only the DPI tags change: the same pixels are saved to path with
            // ShopConsts.CurrentDPI_X and CurrentDPI_Y.
            SaveImage(path, srcImage, ShopConsts.CurrentDPI_X, ShopConsts.CurrentDPI_Y);
        }

        private static List<ImageIntPtrInfoModel> SplitBookTo2Pages(ServiceModel serviceModel, IntPtr ptSrc)
        {
            // Returns the two page crops for the book pipeline. Cropping modes other than
            // CurveFitting and StraightFitting give an empty list, which Capture_BookImageProcess
            // treats as a failed split.
            List<ImageIntPtrInfoModel> imageIntPtrInfoModelList = new List<ImageIntPtrInfoModel>();
            switch (serviceModel.BookCorpping.Cropping)
            {
                case CroppingEnum.CurveFitting:
                    ImageIntPtrInfoModel imageInfo = new ImageIntPtrInfoModel();
                    // If cropping by the custom book rectangle fails, a clone of the whole source
                    // is split instead. The intermediate crop is released once both halves exist,
                    // while ptSrc stays owned by the caller.
                    imageInfo = CroppingBookByCustomRect(serviceModel, ptSrc);
                    if (imageInfo.Image == IntPtr.Zero)
                    {
                        imageInfo.Image = CmImageHelper.mcvClone(ptSrc);
                    }
                    imageIntPtrInfoModelList = SplitByMidline(imageInfo.Image, true);
                    ReleaseImage(imageInfo.Image);
                    break;
                case CroppingEnum.StraightFitting:
                    imageIntPtrInfoModelList = SplitByMidline(ptSrc, false);
                    break;
            }

            return imageIntPtrInfoModelList;
        }

        private static List<ImageIntPtrInfoModel> SplitByMidline(IntPtr image, bool Isbook)
        {
            List<ImageIntPtrInfoModel> imageIntPtrInfoModelList = new List<ImageIntPtrInfoModel>();

            // Curve-fitted books are cut with an overlap around the spine, and straight ones
            // exactly at the centre. Example for width 3000: book mode gives left 0..1800 and
            // right 1200..3000, while straight mode gives 0..1500 and 1500..3000.
            if (image == IntPtr.Zero)
            {
                return imageIntPtrInfoModelList;
            }
            if (Isbook)
            {
                var dx = c_MiddlePersent;
                var middlepercent = dx + c_MiddlePersent_Book;
                var middlepercent_left = dx - c_MiddlePersent_Book;
                imageIntPtrInfoModelList = CroppingHorizontalByPercent(image, middlepercent, middlepercent_left);
            }
            else
            {
                var dx = c_MiddlePersent;
                var middlepercent = dx;
                var middlepercent_left = dx;
                imageIntPtrInfoModelList = CroppingHorizontalByPercent(image, middlepercent, middlepercent_left);
            }
            return imageIntPtrInfoModelList;
        }

        private static BookImageInfoModel BookSinglePageImageProcess(IntPtr imgSrc, bool isLeftPage,
            ServiceModel serviceModel, string dstPath,
            Action imagesetAction, ref int type)
        {
            // Works on a clone, so the caller's page handle stays valid for the concurrent saving
            // task. The steps are page flattening or straight crop, optional automatic choice of
            // the setting, edge restore, then ImageSet. The final handle is appended to
            // serviceModel.DstList, which takes ownership. The returned model carries dstPath and
            // the page's corner points.
            IntPtr imgDstTmp = CmImageHelper.mcvClone(imgSrc);

            IntPtr imgDst = IntPtr.Zero;
            var topPointList = new List<Point>();
            var bottomPointList = new List<Point>();

            switch (serviceModel.BookCorpping.Cropping)
            {
                case CroppingEnum.CurveFitting:
                    imgDst = BookAdjust(imgDstTmp, isLeftPage, ref topPointList, ref bottomPointList, serviceModel.IsRemoveFinger);
                    if (imgDst != IntPtr.Zero)
                    {
                        // A zero result from BookAdjust keeps the clone. If BookAdjust returns the
                        // very handle it was given, nothing is released and both handles are
                        // logged.
                        if (imgDst != imgDstTmp)
                        {
                            ReleaseImage(imgDstTmp);
                            imgDstTmp = imgDst;
                        }
                        else
                        {
                            LogHelper.LogInfo("imgDstTmp:" + imgDst.ToString());
                            LogHelper.LogInfo("imgDst:" + imgDstTmp.ToString());
                        }
                    }
                    break;
                case CroppingEnum.StraightFitting:
                    var rectInfo = serviceModel.BookCorpping;
                    // Straight fitting uses the stored magazine corners for the chosen side, read
                    // from serviceModel.BookCorpping rather than detected.
                    MPoint[] pointArray;
                    if (isLeftPage)
                    {
                        pointArray = ConvertInts2MPoints(
                            (int)rectInfo.MagazineLeftCroppingLeftTopPointX, (int)rectInfo.MagazineLeftCroppingLeftTopPointY,
                            (int)rectInfo.MagazineLeftCroppingRightTopPointX, (int)rectInfo.MagazineLeftCroppingRightTopPointY,
                            (int)rectInfo.MagazineLeftCroppingLeftBottomPointX, (int)rectInfo.MagazineLeftCroppingLeftBottomPointY,
                            (int)rectInfo.MagazineLeftCroppingRightBottomPointX, (int)rectInfo.MagazineLeftCroppingRightBottomPointY);
                    }
                    else
                    {
                        pointArray = ConvertInts2MPoints(
                            (int)rectInfo.MagazineRightCroppingLeftTopPointX, (int)rectInfo.MagazineRightCroppingLeftTopPointY,
                            (int)rectInfo.MagazineRightCroppingRightTopPointX, (int)rectInfo.MagazineRightCroppingRightTopPointY,
                            (int)rectInfo.MagazineRightCroppingLeftBottomPointX, (int)rectInfo.MagazineRightCroppingLeftBottomPointY,
                            (int)rectInfo.MagazineRightCroppingRightBottomPointX, (int)rectInfo.MagazineRightCroppingRightBottomPointY);
                    }

                    MRectR magazineRect = new MRectR();
                    magazineRect.Points = pointArray;
                    imgDst = MargzinAdjust(imgDstTmp, magazineRect, isLeftPage, ref topPointList, ref bottomPointList);

                    ReleaseImage(imgDstTmp);
                    imgDstTmp = imgDst;

                    break;
            }

            var imgSetType = ImageSettingEnum.Auto;

            imgSetType = serviceModel.OutputInfo.ImageSetting;

            // Only Auto triggers classification. Here class 4 maps to BillDocumentEnhance, whereas
            // the document overload maps 4 to BlueMode. Any class outside 1 to 8 falls back to
            // FullColor.
            if (imgSetType == ImageSettingEnum.Auto)
            {
                RecogImageSeting(ref type, imgDstTmp, imagesetAction);

                if (type == 1)
                {
                    imgSetType = ImageSettingEnum.FullColor;
                }
                else if (type == 2)
                {
                    imgSetType = ImageSettingEnum.ColorEnhance;
                }
                else if (type == 3)
                {
                    imgSetType = ImageSettingEnum.ColorEnhance;
                }
                else if (type == 4)
                {
                    imgSetType = ImageSettingEnum.BillDocumentEnhance;
                }
                else if (type == 5)
                {
                    imgSetType = ImageSettingEnum.BlackAndWhiteDocument;
                }
                else if (type == 6)
                {
                    imgSetType = ImageSettingEnum.RedMode;
                }
                else if (type == 7)
                {
                    imgSetType = ImageSettingEnum.ColorDocument;
                }
                else if (type == 8)
                {
                    imgSetType = ImageSettingEnum.ColorEnhance;
                }
                else
                {
                    imgSetType = ImageSettingEnum.FullColor;
                }
            }
            // The repair mode follows the cropping mode. Curve fitting uses the book inpaint mode
            // and keeps the current image when that returns zero. Straight fitting uses the
            // single-image mode and swaps unconditionally.
            if (serviceModel.IsEdgeRestore)
            {
                switch (serviceModel.BookCorpping.Cropping)
                {
                    case CroppingEnum.CurveFitting:
                        imgDst = ImageProcessHelper.BookEdgeRepair(imgDstTmp);
                        if (imgDst != IntPtr.Zero)
                        {
                            ReleaseImage(imgDstTmp);
                            imgDstTmp = imgDst;
                        }
                        break;
                    case CroppingEnum.StraightFitting:
                        IntPtr imgDstBookEdgeRepair = ImageProcessHelper.EdgeRepairNew(imgDstTmp);
                        ReleaseImage(imgDstTmp);
                        imgDstTmp = imgDstBookEdgeRepair;
                        break;
                }
            }
            //Image set
            imgDst = ImageProcessHelper.ImageSet(imgDstTmp, imgSetType);
            ReleaseImage(imgDstTmp);
            imgDstTmp = imgDst;

            //add image
            serviceModel.DstList.Add(imgDst);

            var model = new BookImageInfoModel();
            model.Path = dstPath;
            model.TopPointList = topPointList;
            model.BottomPointList = bottomPointList;
            return model;
        }

        private static IntPtr BookAdjust(IntPtr imageSrc, bool isLeft, ref List<Point> topPointList, ref List<Point> bottomPointList, bool isRemoveFinger)
        {
            // Flattens one page of a book. The native landmark search first runs with the page in
            // the left or right slot. When both top and bottom landmarks are found, the landmark
            // stretch produces the image and the landmarks become the reported edge points.
            // Otherwise the spine-side sixth is trimmed, a rectangle is detected in what remains
            // and cut out. All three unmanaged info blocks are freed before returning.
            IntPtr imgSrcLeft = IntPtr.Zero;
            IntPtr imgSrcRight = IntPtr.Zero;

            var bookInfoLeft = new MBookInfo();
            var size = System.Runtime.InteropServices.Marshal.SizeOf(bookInfoLeft);
            var ptrbookInfoLeft = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(bookInfoLeft, ptrbookInfoLeft, true);

            var bookInfoRight = new MBookInfo();
            size = System.Runtime.InteropServices.Marshal.SizeOf(bookInfoRight);
            var ptrbookInfoRight = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(bookInfoRight, ptrbookInfoRight, true);
            if (isLeft)
            {
                imgSrcLeft = imageSrc;
            }
            else
            {
                imgSrcRight = imageSrc;
            }
            IntPtr imgDst = IntPtr.Zero;

            CmImageHelper.mcvBookStretch_Getlandamarks(imgSrcLeft, imgSrcRight, ptrbookInfoLeft, ptrbookInfoRight);

            // A default-constructed MBookInfo is marshaled and passed as the second info of both
            // sides in the stretch call.
            var bookInfoEmpty = new MBookInfo();
            size = System.Runtime.InteropServices.Marshal.SizeOf(bookInfoEmpty);
            var ptrbookInfoEmpty = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(bookInfoEmpty, ptrbookInfoEmpty, true);

            MBookInfo bookInfo;
            if (isLeft)
            {
                bookInfo = (MBookInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(ptrbookInfoLeft, typeof(MBookInfo));

            }
            else
            {
                bookInfo = (MBookInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(ptrbookInfoRight, typeof(MBookInfo));
            }

           if(bookInfo.TopCount != 0 && bookInfo.BottomCount != 0)
            {
                 imgDst = CmImageHelper.mcvBookStretch_landamarksStretch(imgSrcLeft, imgSrcRight, ptrbookInfoLeft, ptrbookInfoEmpty, ptrbookInfoRight, ptrbookInfoEmpty, isRemoveFinger);

                for (var i = 0; i < bookInfo.TopCount; i++)
                {
                    topPointList.Add(new System.Windows.Point(bookInfo.Top[i].X, bookInfo.Top[i].Y));
                }
                for (var i = 0; i < bookInfo.BottomCount; i++)
                {
                    bottomPointList.Add(new System.Windows.Point(bookInfo.Bottom[i].X, bookInfo.Bottom[i].Y));
                }
            }
            else
            {
                MImage imageSrcTmp = (MImage) System.Runtime.InteropServices.Marshal.PtrToStructure(imageSrc, typeof(MImage));

                MRectR rect = new MRectR();

                int startPosX = 0;
                int endPosX = imageSrcTmp.Width;
                int startPosY = 0;
                int endPosY = imageSrcTmp.Height;

                if (isLeft)
                {
                    endPosX = imageSrcTmp.Width - (int) (imageSrcTmp.Width / 6.0);
                }
                else
                {
                    startPosX = (int) (imageSrcTmp.Width/6.0);
                }

                rect.Points = ConvertInts2MPoints(startPosX, startPosY, endPosX, startPosY,
                    endPosX, endPosY, startPosX, endPosY);

                IntPtr dstImgCrop = CroppingQuadrangle(imageSrc, rect.Points);

                var rectList = DetectRectByIntPtr(dstImgCrop);

                MRectR rectFinalTmp = new MRectR();
                if (rectList.Count > 0)
                {
                    rectFinalTmp = rectList[0];

                    // A detection result with every corner at (0,0) is treated like no detection,
                    // and the trimmed frame is used instead.
                    if (rectFinalTmp.Points[0].X == 0 && rectFinalTmp.Points[0].Y == 0 &&
                        rectFinalTmp.Points[1].X == 0 && rectFinalTmp.Points[1].Y == 0 && rectFinalTmp.Points[2].X == 0 &&
                        rectFinalTmp.Points[2].Y == 0 && rectFinalTmp.Points[3].X == 0 && rectFinalTmp.Points[3].Y == 0)
                    {
                        rectFinalTmp = rect;
                    }
                }
                else
                {
                    rectFinalTmp = rect;
                }

                var rectPtr = ConvertMRectR2IntPtr(rectFinalTmp);
                imgDst = CmImageHelper.mcvCutR2(dstImgCrop, rectPtr);


                // The cut was made on the trimmed image, so adding startPosX shifts only the
                // reported points back into page coordinates, not the returned image. Example: for
                // a right page of width 1200, a detected x of 30 is reported as 230.
                for (int i = 0; i < 4; i++)
                {
                    rectFinalTmp.Points[i].X += startPosX;
                }

                ConvertMRectR2TopBottomPoints(rectFinalTmp, isLeft, ref topPointList, ref bottomPointList);

                ReleaseImage(dstImgCrop);
            }

            Marshal.FreeHGlobal(ptrbookInfoLeft);
            Marshal.FreeHGlobal(ptrbookInfoRight);
            Marshal.FreeHGlobal(ptrbookInfoEmpty);
            return imgDst;
        }

        private static IntPtr BookCropByMBookInfo(IntPtr imageSrc, bool isLeft, MBookInfo info, MBookInfo infoOld, bool isRemoveFinger)
        {
            // Marshals the new and old landmark sets and a default MBookInfo, then runs the
            // landmark stretch with the page in the left or right slot. For a left page the left
            // side gets (old, new) and the right side gets the default info twice; a right page
            // mirrors this. The result handle belongs to the caller.
            IntPtr result = IntPtr.Zero;

            int size = System.Runtime.InteropServices.Marshal.SizeOf(info);
            var ptrInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(info, ptrInfo, true);

            int sizeOld = System.Runtime.InteropServices.Marshal.SizeOf(infoOld);
            var ptrInfoOld = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeOld);
            System.Runtime.InteropServices.Marshal.StructureToPtr(infoOld, ptrInfoOld, true);

            var bookInfo = new MBookInfo();
            size = System.Runtime.InteropServices.Marshal.SizeOf(bookInfo);
            var ptrBookInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(bookInfo, ptrBookInfo, true);


            if (isLeft)
            {
                result = CmImageHelper.mcvBookStretch_landamarksStretch(imageSrc, IntPtr.Zero, ptrInfoOld, ptrInfo, ptrBookInfo, ptrBookInfo, isRemoveFinger);
            }
            else
            {
                result = CmImageHelper.mcvBookStretch_landamarksStretch(IntPtr.Zero, imageSrc, ptrBookInfo, ptrBookInfo, ptrInfoOld, ptrInfo, isRemoveFinger);
            }

            return result;
        }

        private static IntPtr MargzinAdjust(IntPtr imageSrc, MRectR rect, bool isLeft, ref List<Point> topPointList, ref List<Point> bottomPointList)
        {
            // Keystone-crops the page by the given corners and reports those same corners, sorted
            // by position, as the page's top and bottom points.
            MImage imageSrcTmp = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imageSrc, typeof(MImage));

            IntPtr dstImgCrop = CroppingQuadrangle(imageSrc, rect.Points);
            ConvertMRectR2TopBottomPoints(rect, isLeft, ref topPointList, ref bottomPointList);

            return dstImgCrop;
        }

        #endregion

        #region Image Process

        /// <summary>
        /// Cropping for CameraWindow
        /// </summary>
        /// <param name="croppingModel"></param>
        /// <param name="imageSrc"></param>
        /// <param name="displayPath"></param>
        public static List<ImageIntPtrInfoModel> Cropping(ServiceCroppingNormalModel croppingModel, IntPtr imageSrc, bool ismanual, bool isPunchHoleRemoval, string displayPath, CroppingEnum cropping)
        {
            // Returns the cropped images in a list the caller owns. When displayPath is set, the
            // uncropped source is also saved there with the monitor DPI tags. A zero source gives
            // an empty list.
            if (imageSrc == IntPtr.Zero)
            {
                return new List<ImageIntPtrInfoModel>();
            }

            List<ImageIntPtrInfoModel> imageIntPtrInfoModelList = new List<ImageIntPtrInfoModel>();

            imageIntPtrInfoModelList = Croping(imageSrc, croppingModel, ismanual, isPunchHoleRemoval, cropping);

            if (!string.IsNullOrEmpty(displayPath))
            {
                ConvertImageDPIToCurrentMonitorDPI(imageSrc, displayPath);
            }

            return imageIntPtrInfoModelList;
        }

        /// <summary>
        /// Cropping for Document
        /// </summary>
        /// <param name="croppingModel"></param>
        /// <param name="imageSrc"></param>
        /// <param name="displayPath"></param>
        public static List<ImageInfoModel> Cropping(ServiceModel serviceModel, ServiceCroppingNormalModel croppingModel, IntPtr imageSrc, bool ismanual, bool isPunchHoleRemoval, string displayPath)
        {
            // Crops the same way as the camera overload. It also hands each crop to
            // serviceModel.DstList and builds an ImageInfoModel per crop with path
            // serviceModel.DstPathList[i] and the four corners. DstPathList therefore needs at
            // least as many entries as there are crops.
            List<ImageInfoModel> imageInfoModelList = new List<ImageInfoModel>();

            if (imageSrc == IntPtr.Zero)
            {
                return imageInfoModelList;
            }

            var imageIntPtrInfoModelList = new List<ImageIntPtrInfoModel>();

            //Cropping
            imageIntPtrInfoModelList = Croping(imageSrc, croppingModel, ismanual, isPunchHoleRemoval, croppingModel.Cropping);

            //Display image
            if (!string.IsNullOrEmpty(displayPath))
            {
                ConvertImageDPIToCurrentMonitorDPI(imageSrc, displayPath);
            }

            for (int i = 0; i < imageIntPtrInfoModelList.Count; i++)
            {
                serviceModel.DstList.Add(imageIntPtrInfoModelList[i].Image);

                IntPtr imgSrc = imageIntPtrInfoModelList[i].Image;
                MImage img = (MImage)Marshal.PtrToStructure(imgSrc, typeof(MImage));

                img.xDPI = serviceModel.xDPI;
                img.yDPI = serviceModel.yDPI;

                ImageInfoModel model = new ImageInfoModel();
                model.Path = serviceModel.DstPathList[i];

                var topPointList = new List<Point>();
                var bottomPointList = new List<Point>();

                MRectR rectR = new MRectR();
                rectR.Points = new MPoint[4];
                // The stored corners are copied in the order 2, 3, 0, 1 and then re-sorted by
                // position. With isLeft true each list comes back as [right, left], so index 1 is
                // the left corner and index 0 the right, as assigned below. The model therefore
                // gets geometric corners whatever order the crop stored them in.
                rectR.Points[0].X = imageIntPtrInfoModelList[i].Points.X2;
                rectR.Points[0].Y = imageIntPtrInfoModelList[i].Points.Y2;
                rectR.Points[1].X = imageIntPtrInfoModelList[i].Points.X3;
                rectR.Points[1].Y = imageIntPtrInfoModelList[i].Points.Y3;
                rectR.Points[2].X = imageIntPtrInfoModelList[i].Points.X0;
                rectR.Points[2].Y = imageIntPtrInfoModelList[i].Points.Y0;
                rectR.Points[3].X = imageIntPtrInfoModelList[i].Points.X1;
                rectR.Points[3].Y = imageIntPtrInfoModelList[i].Points.Y1;
                ConvertMRectR2TopBottomPoints(rectR, true, ref topPointList, ref bottomPointList);

                model.LeftTopPointX = topPointList[1].X;
                model.LeftTopPointY = topPointList[1].Y;
                model.RightTopPointX = topPointList[0].X;
                model.RightTopPointY = topPointList[0].Y;
                model.LeftBottomPointX = bottomPointList[1].X;
                model.LeftBottomPointY = bottomPointList[1].Y;
                model.RightBottomPointX = bottomPointList[0].X;
                model.RightBottomPointY = bottomPointList[0].Y;

                imageInfoModelList.Add(model);
            }
            return imageInfoModelList;
        }

        public static IntPtr GetImageByCropPoint(IntPtr imageSrc, Point p1, Point p2)
        {
            // Builds an axis-aligned rectangle with p1 as top-left and p2 as bottom-right.
            // Example: (10,20) and (110,80) give (10,20), (110,20), (110,80), (10,80). Returns the
            // keystone crop, which the caller owns, or IntPtr.Zero.
            List<MRectR> rectRList = new List<MRectR>
            {
                new MRectR
                {
                    Angle = 0,
                    Points = new[] {
                        new MPoint() {X = (int)p1.X, Y = (int)p1.Y},
                        new MPoint() {X = (int)p2.X, Y = (int)p1.Y},
                        new MPoint() {X = (int)p2.X, Y = (int)p2.Y},
                        new MPoint() {X = (int)p1.X, Y = (int)p2.Y}
                    }
                }
            };
            List<ImageIntPtrInfoModel> imageIntPtrList = new List<ImageIntPtrInfoModel>();
            imageIntPtrList = RecanCropping(imageSrc, rectRList);
            if (imageIntPtrList != null && imageIntPtrList.Count > 0)
            {
                return imageIntPtrList[0].Image;
            }
            else
            {
                return IntPtr.Zero;
            }
        }

        public static List<ImageIntPtrInfoModel> RecanCropping(IntPtr imageSrc, List<MRectR> mRectRList)
        {
            List<ImageInfoModel> imageInfoModelList = new List<ImageInfoModel>();

            // Returns null, not an empty list, for a zero source. Only the first rectangle of
            // mRectRList is cropped, and the list must hold at least one.
            if (imageSrc == IntPtr.Zero)
            {
                return null;
            }

            List<ImageIntPtrInfoModel> imageIntPtrInfoModelList = new List<ImageIntPtrInfoModel>();

            ImageIntPtrInfoModel imageIntPtrInfoModel = new ImageIntPtrInfoModel();
            imageIntPtrInfoModel.Points = new MPointArray();

            //rect
            var rectTmp = mRectRList[0];
            imageIntPtrInfoModel.Image = CroppingQuadrangle(imageSrc, rectTmp.Points);
            imageIntPtrInfoModel.Points = ConvertMPoints2MPointArray(rectTmp.Points);
            imageIntPtrInfoModelList.Add(imageIntPtrInfoModel);

            return imageIntPtrInfoModelList;
        }

        /// <summary>
        /// Crop
        /// </summary>
        /// <param name="src">
        /// The src.
        /// </param>
        /// <param name="croppingModel">
        /// The crop.
        /// </param>
        /// <returns>
        /// The crop.
        /// </returns>
        private static List<ImageIntPtrInfoModel> Croping(IntPtr src, ServiceCroppingBaseModel croppingModel, bool isManualCropping, bool isPunchHoleRemoval, CroppingEnum Cropping)
        {
            // Dispatches on the cropping mode. None clones the full frame and reports its bounds,
            // and Multi and AutomaticMultiDesktop cut every rectangle in ListRect. The automatic
            // single modes use the model's corner fields, and SelfDefined keystone-corrects the
            // user's four corners. HalfH, HalfV, QuarterH, BookCover and unknown modes return an
            // empty list.
            List<ImageIntPtrInfoModel> resultList = new List<ImageIntPtrInfoModel>();
            ImageIntPtrInfoModel imageIntPtrInfoModel = new ImageIntPtrInfoModel();
            imageIntPtrInfoModel.Points = new MPointArray();

            switch (Cropping)
            {
                case CroppingEnum.None:
                    imageIntPtrInfoModel.Image = CmImageHelper.mcvClone(src);
                    MImage srcModel = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(src, typeof(MImage));
                    var mPoint = ConvertInts2MPoints(0, 0, srcModel.Width, 0, srcModel.Width, srcModel.Height, 0, srcModel.Height);
                    imageIntPtrInfoModel.Points = ConvertMPoints2MPointArray(mPoint);
                    resultList.Add(imageIntPtrInfoModel);
                    break;
                case CroppingEnum.Multi:
                case CroppingEnum.AutomaticMultiDesktop:
                    // These modes require croppingModel to be a ServiceCroppingNormalModel.
                    ServiceCroppingNormalModel multiModel = croppingModel as ServiceCroppingNormalModel;
                    List<MRectR> rectLits = multiModel.ListRect;
                    foreach (var rectR in rectLits)
                    {
                        IntPtr rectRPtr = ConvertMRectR2IntPtr(rectR);
                        ImageIntPtrInfoModel imageIntPtrInfoModelMulti = new ImageIntPtrInfoModel();
                        imageIntPtrInfoModelMulti.Image = CmImageHelper.mcvCutR2(src, rectRPtr);
                        // Punch-hole removal runs in place on each cut image with the fixed
                        // arguments true, true, 255, 255, 255.
                        if (isPunchHoleRemoval)
                            CmImageHelper.mcvPunchHold(imageIntPtrInfoModelMulti.Image,
                                true,
                                true,
                                255,
                                255,
                                255);
                        imageIntPtrInfoModelMulti.Points = ConvertMPoints2MPointArray(rectR.Points);
                        resultList.Add(imageIntPtrInfoModelMulti);
                    }
                    break;

                case CroppingEnum.Automatic:
                case CroppingEnum.AutomaticDesktop:
                case CroppingEnum.Portrait:
                    ServiceCroppingNormalModel normalModel = croppingModel as ServiceCroppingNormalModel;
                    imageIntPtrInfoModel = AutomaticSingle(normalModel, isManualCropping, src);
                    if (isPunchHoleRemoval)
                        CmImageHelper.mcvPunchHold(imageIntPtrInfoModel.Image,
                            true,
                            true,
                            255,
                            255,
                            255);
                    resultList.Add(imageIntPtrInfoModel);
                    break;
                case CroppingEnum.SelfDefined:
                    ServiceCroppingNormalModel selfDefindModel = croppingModel as ServiceCroppingNormalModel;

                    MRectR mRect = new MRectR();
                    mRect.Points = ConvertInts2MPoints((int)selfDefindModel.CroppingLeftTopPointX, (int)selfDefindModel.CroppingLeftTopPointY,
                        (int)selfDefindModel.CroppingRightTopPointX, (int)selfDefindModel.CroppingRightTopPointY,
                        (int)selfDefindModel.CroppingLeftBottomPointX, (int)selfDefindModel.CroppingLeftBottomPointY,
                        (int)selfDefindModel.CroppingRightBottomPointX, (int)selfDefindModel.CroppingRightBottomPointY);

                    imageIntPtrInfoModel.Image = CroppingQuadrangle(src, mRect.Points);
                    imageIntPtrInfoModel.Points = ConvertMPoints2MPointArray(mRect.Points);
                    resultList.Add(imageIntPtrInfoModel);
                    break;

                case CroppingEnum.HalfH:
                    break;

                case CroppingEnum.HalfV:
                    break;

                case CroppingEnum.QuarterH:
                    break;

                case CroppingEnum.BookCover:
                    break;
                default:
                    break;
            }

            return resultList;
        }

        #region Normal

        /// <summary>
        /// Manual mode keystone-corrects the model's four corner fields. Automatic mode cuts the
        /// first rectangle of ListRect, which must hold at least one entry. The returned handle
        /// belongs to the caller.
        /// </summary>
        public static IntPtr DesktopDetect(ServiceCroppingNormalModel croppingModel, bool isManualCropping, IntPtr src)
        {
            ServiceCroppingNormalModel model = croppingModel;
            if (isManualCropping == true)
            {
                //手动
                MPoint[] points = ConvertInts2MPoints((int)model.LeftTopPointX, (int)model.LeftTopPointY,
                  (int)model.RightTopPointX, (int)model.RightTopPointY,
                 (int)model.RightBottomPointX, (int)model.RightBottomPointY,
                 (int)model.LeftBottomPointX, (int)model.LeftBottomPointY);

                return CroppingQuadrangle(src, points);
            }
            else
            {
                MRectR rectR;

                var list = model.ListRect;
                rectR = list[0];

                IntPtr rectRPtr = ConvertMRectR2IntPtr(rectR);
                return CmImageHelper.mcvCutR2(src, rectRPtr);

            }
        }

        /// <summary>
        /// Automatic Single
        /// </summary>
        /// <param name="croppingModel">
        /// The cropping model.
        /// </param>
        /// <param name="isManualCropping">
        /// The is manual cropping.
        /// </param>
        /// <param name="src">
        /// The src.
        /// </param>
        /// <returns>
        /// The automatic single.
        /// </returns>
        private static ImageIntPtrInfoModel AutomaticSingle(ServiceCroppingNormalModel croppingModel, bool isManualCropping, IntPtr src)
        {
            // Cuts the rotated rectangle formed by the model's corners, passed as left-top,
            // right-top, right-bottom, left-bottom, and records those corners as the crop's
            // points.
            ImageIntPtrInfoModel result = new ImageIntPtrInfoModel();

            ServiceCroppingNormalModel model = croppingModel;
            MRectR mRect = new MRectR();
            mRect.Points = ConvertInts2MPoints((int)model.LeftTopPointX, (int)model.LeftTopPointY,
                (int)model.RightTopPointX, (int)model.RightTopPointY,
                (int)model.RightBottomPointX, (int)model.RightBottomPointY,
                (int)model.LeftBottomPointX, (int)model.LeftBottomPointY);

            var rectPtr = ConvertMRectR2IntPtr(mRect);
            result.Image = CmImageHelper.mcvCutR2(src, rectPtr);
            result.Points = ConvertMPoints2MPointArray(mRect.Points);
            return result;
        }

        #endregion

        #region Book
        /// <summary>
        /// CroppingBookByCustomRect
        /// </summary>
        /// <param name="serviveModel"></param>
        /// <param name="imageSrc"></param>
        /// <returns></returns>
        private static ImageIntPtrInfoModel CroppingBookByCustomRect(ServiceModel serviveModel, IntPtr imageSrc)
        {
            // Cuts the stored book rectangle with angle 0 through mcvCutR2. The corners come from
            // BookCorpping in the order left-top, right-top, left-bottom, right-bottom.
            ImageIntPtrInfoModel result = new ImageIntPtrInfoModel();

            MImage imageSrcTmp = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(imageSrc, typeof(MImage));

            int centerPosX = imageSrcTmp.Width;
            centerPosX++;

            ServiceCorppingBookModel bookRect = serviveModel.BookCorpping;
            MPoint[] pointArray;
            pointArray = ConvertInts2MPoints((int)bookRect.BookCroppingLeftTopPointX, (int)bookRect.BookCroppingLeftTopPointY,
                (int)bookRect.BookCroppingRightTopPointX, (int)bookRect.BookCroppingRightTopPointY,
                (int)bookRect.BookCroppingLeftBottomPointX, (int)bookRect.BookCroppingLeftBottomPointY,
                (int)bookRect.BookCroppingRightBottomPointX, (int)bookRect.BookCroppingRightBottomPointY);

            MRectR bookPaixedRect = new MRectR();
            bookPaixedRect.Points = pointArray;
            bookPaixedRect.Angle = 0;

            result.Image = CroppingRectangle(imageSrc, bookPaixedRect);
            result.Points = ConvertMPoints2MPointArray(pointArray);

            return result;
        }

        /// <summary>
        /// CroppingHorizontalByPercent
        /// </summary>
        /// <param name="image"></param>
        /// <param name="percentleft"></param>
        /// <param name="percentright"></param>
        /// <returns></returns>
        private static List<ImageIntPtrInfoModel> CroppingHorizontalByPercent(IntPtr image, double percentleft, double percentright)
        {
            // percentleft is where the left piece ends and percentright is where the right piece
            // starts, both as fractions of the width. Each piece keeps the full height. Example:
            // width 3000 with 0.6 and 0.4 gives a left piece at x 0..1800 and a right piece at x
            // 1200..3000.
            List<ImageIntPtrInfoModel> resultList = new List<ImageIntPtrInfoModel>();
            MImage imageSrcTmp = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(image, typeof(MImage));
            int w = imageSrcTmp.Width;
            int h = imageSrcTmp.Height;

            int width = (int)(w * percentleft);
            MRectR leftRect = new MRectR();
            leftRect.Points = ConvertInts2MPoints(0, 0, width, 0, width, h, 0, h);
            leftRect.Angle = 0;
            IntPtr rectPtr = ConvertMRectR2IntPtr(leftRect);
            IntPtr imgLeft = CmImageHelper.mcvCutR2(image, rectPtr);
            ImageIntPtrInfoModel imgInfoModelleft = new ImageIntPtrInfoModel();
            imgInfoModelleft.Points = ConvertMPoints2MPointArray(leftRect.Points);
            imgInfoModelleft.Image = imgLeft;
            resultList.Add(imgInfoModelleft);

            width = (int)(w * percentright);
            MRectR rightRect = new MRectR();
            rightRect.Points = ConvertInts2MPoints(width, 0, w, 0, w, h, width, h);
            rightRect.Angle = 0;
            rectPtr = ConvertMRectR2IntPtr(rightRect);
            IntPtr imgRight = CmImageHelper.mcvCutR2(image, rectPtr);

            ImageIntPtrInfoModel imgInfoModelRight = new ImageIntPtrInfoModel();
            imgInfoModelRight.Points = ConvertMPoints2MPointArray(rightRect.Points);
            imgInfoModelRight.Image = imgRight;
            resultList.Add(imgInfoModelRight);
            return resultList;
        }

        #endregion

        /// <summary>
        /// Detect Rect 7.7
        /// beta版 2017年4月20日之前的都是需要对图像进行FillBoard
        /// </summary>
        /// <param name="imageSrc"></param>
        /// <returns></returns>
        private static List<MRectR> DetectRectByIntPtr(IntPtr imageSrc)
        {
            // Gives the native detector two unmanaged output buffers, reads the corner buffer back
            // and wraps it with the angle it wrote. At most one rectangle is returned. An empty
            // list means the source was zero or detection reported failure.
            List<MRectR> result = new List<MRectR>();

            if (imageSrc == IntPtr.Zero)
            {
                return result;
            }

            IntPtr pointPtr = ConvertMPointArray2IntPtr(new MPointArray());
            float angle = 0;
            IntPtr rectPtr = ConvertMRectR2IntPtr(new MRectR() { Points = ConvertInts2MPoints(0, 0, 0, 0, 0, 0, 0, 0) });
            bool success = CmImageHelper.mcvDetectRect(imageSrc, ref angle, pointPtr, rectPtr);
            MPointArray mPointArray = new MPointArray();
            // The object overload of PtrToStructure fills the existing mPointArray instance in
            // place.
            System.Runtime.InteropServices.Marshal.PtrToStructure(pointPtr, mPointArray);

            var mRect = ConvertMPointArray2MRectR(mPointArray, angle);
            if (success)
            {
                result.Add(mRect);
            }
            return result;
        }

        /// <summary>
        /// CroppingRectangle
        /// </summary>
        /// <param name="src"></param>
        /// <param name="mRect"></param>
        /// <returns></returns>
        private static IntPtr CroppingRectangle(IntPtr src, MRectR mRect)
        {
            // Passes the rectangle, angle included, to mcvCutR2 through a newly allocated
            // unmanaged copy.
            int size = System.Runtime.InteropServices.Marshal.SizeOf(mRect);
            var ptrInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(mRect, ptrInfo, true);

            IntPtr result = CmImageHelper.mcvCutR2(src, ptrInfo);
            return result;
        }

        /// <summary>
        ///  CroppingQuadrangle
        /// </summary>
        /// <param name="src"></param>
        /// <param name="mRect"></param>
        /// <returns></returns>
        private static IntPtr CroppingQuadrangle(IntPtr src, MPoint[] mRect)
        {
            // Keystone correction maps the four given corners onto an upright image; the free-form
            // crops in this class are made this way.
            IntPtr dst = CmImageHelper.mcvKeystoneCorrection(src, mRect);
            return dst;
        }

        #endregion

        #region ImageSet

        /// <summary>
        /// Common ImageSet
        /// </summary>
        /// <param name="src"></param>
        /// <param name="ImageSetType">
        /// The image set type.
        /// </param>
        public static IntPtr ImageSet(IntPtr src, ImageSettingEnum ImageSetType)
        {
            // Returns a new handle for every setting except Mosaic, which returns src itself. For
            // Mosaic a caller must not release src and then keep using the result. The branches
            // that clone first run their native effect in place on the clone, leaving src as it
            // was. mRect spans the whole image, so the effect calls cover the full frame.
            IntPtr dst = IntPtr.Zero;
            var model = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(src, typeof(MImage));
            MRect mRect = new MRect
            {
                m_nLeft = 0,
                m_nTop = 0,
                m_nRight = model.Width,
                m_nBotton = model.Height
            };

            switch (ImageSetType)
            {
                case ImageSettingEnum.BillDocumentEnhance:
                    dst = CmImageHelper.mcvBillDocumentEnhance(src);
                    break;
                case ImageSettingEnum.ColorDocument:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvDocumentEnhance(dst);
                    break;
                case ImageSettingEnum.FullColor:
                    dst = CmImageHelper.mcvClone(src);
                    break;
                case ImageSettingEnum.RedMode:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvEnhancement3In1(dst, VERTRES, true);
                    break;
                case ImageSettingEnum.ColorEnhance:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvDocumentEnhance(dst);
                    break;
                case ImageSettingEnum.GrayColor:
                    dst = CmImageHelper.mcvGrayStyle(src);
                    break;
                case ImageSettingEnum.BlackAndWhite:
                    dst = CmImageHelper.mcvAdaptiveThreshold2(src);
                    break;
                case ImageSettingEnum.Painterly:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvPSEffectEx(dst, 3, mRect);
                    break;
                case ImageSettingEnum.Nostalgia:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvPSEffectEx(dst, 4, mRect);
                    break;
                case ImageSettingEnum.Sketch:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvPSEffectEx(dst, 5, mRect);
                    break;
                case ImageSettingEnum.GlowingEdge:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvPSEffectEx(dst, 6, mRect);
                    break;
                case ImageSettingEnum.ColdBlue:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvPSEffectEx(dst, 7, mRect);
                    break;
                case ImageSettingEnum.Mosaic:
                    dst = src;
                    break;
                case ImageSettingEnum.Blurry:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvPSEffectEx(dst, 9, mRect);
                    break;
                case ImageSettingEnum.Negative:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvPSEffectEx(dst, 10, mRect);
                    break;

                case ImageSettingEnum.BlueMode:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvEnhancement3In1(dst, 20, true);
                    break;

                case ImageSettingEnum.BlackAndWhiteDocument:
                    // The grey conversion creates a new image from the clone, so the clone is
                    // released here. Only the brightness-balanced grey image is returned.
                    IntPtr tmp = CmImageHelper.mcvClone(src);
                    dst = CmImageHelper.mcvGrayStyle(tmp);
                    CmImageHelper.mcvBrightBalance(dst, 0);
                    ReleaseImage(tmp);
                    break;
                case ImageSettingEnum.BlackAndWhiteDocument_BookModel:
                    dst = CmImageHelper.mcvBookStretch_Enhance(src);
                    break;

                case ImageSettingEnum.FilterRed:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvColorDropout(dst, 0, 10);
                    break;

                case ImageSettingEnum.FilterBlue:
                    dst = CmImageHelper.mcvClone(src);
                    CmImageHelper.mcvColorDropout(dst, 240, 10);
                    break;
                default:
                    dst = CmImageHelper.mcvClone(src);
                    break;
            }

            return dst;
        }

        public static bool ImageSetForMosaic(IntPtr src, int MosaioLeftTopPointX, int MosaioLeftTopPointY, int MosaioRightBottomPointX, int MosaioRightBottomPointY)
        {
            // Applies effect 8, the code every mosaic method here uses, in place on src within the
            // given rectangle, and returns the native success flag.
            MRect mRect = new MRect
            {
                m_nLeft = MosaioLeftTopPointX,
                m_nTop = MosaioLeftTopPointY,
                m_nRight = MosaioRightBottomPointX,
                m_nBotton = MosaioRightBottomPointY
            };
            var isMosaic= CmImageHelper.mcvPSEffectEx(src, 8, mRect);

            return isMosaic;
        }

        public static bool ImageSetForMultiMosaic(IntPtr src, List<MosaicModelRect> MosaicRectList)
        {
            bool isMosaic = true;


            // Rectangles that are not Visible are skipped. Because && short-circuits, once one
            // rectangle fails the remaining ones are not processed and false is returned. An empty
            // list returns true.
            foreach (var item in MosaicRectList)
            {
                if (item.RectVisible != System.Windows.Visibility.Visible)
                {
                    continue;
                }

                MRect mRect = new MRect
                {
                    m_nLeft = (int)item.TopLeftX,
                    m_nTop = (int)item.TopLeftY,
                    m_nRight = (int)item.BottomRightX,
                    m_nBotton = (int)item.BottomRightY
                };

                isMosaic = isMosaic && CmImageHelper.mcvPSEffectEx(src, 8, mRect);

            }

            return isMosaic;
        }

        public static bool ImageSetForMultiMosaicEx(IntPtr src, List<MosaicModelRect> MosaicRectList)
        {
            // Packs the visible rectangles back to back in one unmanaged block, each written at
            // offset i * size, and applies the effect to all of them in a single native call.
            // Example: three visible rectangles occupy offsets 0, size and 2 * size.
            var rectlist = MosaicRectList.Where(s => s.RectVisible == System.Windows.Visibility.Visible).ToArray();
            MRect[] rects = new MRect[rectlist.Length];
            var size = Marshal.SizeOf(typeof(MRect));
            var arraySize = size * rectlist.Length;
            IntPtr rectStartPtr =
                System.Runtime.InteropServices.Marshal.AllocHGlobal(arraySize);
            var rectTmpPtr = rectStartPtr;

            for (var i = 0; i < rectlist.Length; i++)
            {
                MRect mRect = new MRect
                {
                    m_nLeft = (int)rectlist[i].TopLeftX,
                    m_nTop = (int)rectlist[i].TopLeftY,
                    m_nRight = (int)rectlist[i].BottomRightX,
                    m_nBotton = (int)rectlist[i].BottomRightY
                };
                System.Runtime.InteropServices.Marshal.StructureToPtr(mRect, rectTmpPtr, true);
                if (!(i + 1 > rectlist.Length))
                {
                    rectTmpPtr = rectTmpPtr + size;
                }
            }
            return CmImageHelper.mcvPSEffectEx2(src, 8, rectStartPtr, rectlist.Length);
        }

        #endregion

        #region NormalImage

        private static IntPtr Rotate(IntPtr src, float angle)
        {
            // Returns a new rotated image and leaves src for the caller to release.
            IntPtr dst = CmImageHelper.mcvRotateImage(src, angle);
            return dst;
        }

        private static bool Flip(IntPtr src, int type)
        {
            // Flips src in place and reports success. Capture_Rotate4Prview passes type 0 for Flip
            // and 1 for Mirror.
            return CmImageHelper.mcvFlip(src, type);
        }

        private static bool EdgeRepair(IntPtr src)
        {
            // Fills the border of src in place and returns the native flag. Unlike the inpaint
            // variants, it produces no new handle.
            return CmImageHelper.mcvFillBorder(src, VERTRES, -1, 1, 255, 255, 255);
        }

        /// <summary>
        /// Edge Restore inpaint for single image
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        private static IntPtr EdgeRepairNew(IntPtr src)
        {
            // The mode argument, 1 here and 0 in BookEdgeRepair, is the only difference between
            // the two. Both return a new image that the caller must release.
            var imgDst = CmImageHelper.mcvBookStretch_inpaint(src, 1);
            return imgDst;
        }

        private static IntPtr BookEdgeRepair(IntPtr src)
        {
            var imgDst = CmImageHelper.mcvBookStretch_inpaint(src, 0);
            return imgDst;
        }
        #endregion

        #region waterMark
        public static IntPtr WaterMark(IntPtr src, WatermarkParameterModel waterMarkMoel)
        {
            // A null Color is set to red on the passed model itself, and null Content becomes an
            // empty string. Placement is left to the native call through PositionCode. The source
            // handle is untouched, and the stamped copy belongs to the caller.
            int x = 300;
            int y = 300;

            MImage image = (MImage)System.Runtime.InteropServices.Marshal.PtrToStructure(src, typeof(MImage));
            //9个位置
            double H = image.Width / 3.0;
            double L = image.Height / 3.0;
            var row = waterMarkMoel.PositionCode % 3;
            var line = waterMarkMoel.PositionCode / 3;
            x = (int)(row * H);
            y = (int)(line * L);
            int font_size = waterMarkMoel.FontSize;
            string font_family = waterMarkMoel.FontFamily;
            waterMarkMoel.Color = waterMarkMoel.Color ?? Colors.Red;
            int r = waterMarkMoel.Color.Value.R;
            int g = waterMarkMoel.Color.Value.G;
            int b = waterMarkMoel.Color.Value.B;
            string str = waterMarkMoel.Content ?? string.Empty;
            var dstImage = CmImageHelper.mcvWaterMark2(src,str,font_family , font_size , r , g , b , waterMarkMoel.Opacity , waterMarkMoel.PositionCode);
            return dstImage;
        }
        #endregion

        #region tools

        private static MPoint[] ConvertInts2MPoints(int lefttopX, int lefttopY,
            int righttopX, int righttopY,
            int leftbottomX, int leftbottomY,
            int rightbottomX, int rightbottomY)
        {
            // Slots follow the parameter names: left-top, right-top, left-bottom, right-bottom.
            // Several callers pass a clockwise sequence instead, with bottom-right third, so each
            // call site sets the layout of its array.
            MPoint leftTop = new MPoint
            {
                X = lefttopX,
                Y = lefttopY
            };
            MPoint rightTop = new MPoint
            {
                X = righttopX,
                Y = righttopY
            };
            MPoint leftBottom = new MPoint
            {
                X = leftbottomX,
                Y = leftbottomY
            };
            MPoint rightBottom = new MPoint
            {
                X = rightbottomX,
                Y = rightbottomY
            };
            MPoint[] points = new MPoint[4];
            points[0] = leftTop;
            points[1] = rightTop;
            points[2] = leftBottom;
            points[3] = rightBottom;
            return points;
        }

        private static MPointArray ConvertMPoints2MPointArray(MPoint[] mPoint)
        {
            // Copies slots 0 to 3 straight into X0 through Y3 with no reordering. The array must
            // have at least four points.
            var result = new MPointArray();
            result.X0 = mPoint[0].X;
            result.Y0 = mPoint[0].Y;
            result.X1 = mPoint[1].X;
            result.Y1 = mPoint[1].Y;
            result.X2 = mPoint[2].X;
            result.Y2 = mPoint[2].Y;
            result.X3 = mPoint[3].X;
            result.Y3 = mPoint[3].Y;
            return result;
        }

        private static MRectR ConvertMPointArray2MRectR(MPointArray array, float angle)
        {
            // Reverses ConvertMPoints2MPointArray slot for slot and adds the given angle.
            MRectR rectR = new MRectR();
            rectR.Points = new MPoint[4];
            rectR.Points[0] = new MPoint { X = array.X0, Y = array.Y0 };
            rectR.Points[1] = new MPoint { X = array.X1, Y = array.Y1 };
            rectR.Points[2] = new MPoint { X = array.X2, Y = array.Y2 };
            rectR.Points[3] = new MPoint { X = array.X3, Y = array.Y3 };
            rectR.Angle = angle;
            return rectR;
        }

        private static bool ConvertMRectR2TopBottomPoints(MRectR rect, bool isLeft, ref List<System.Windows.Point> topPointList, ref List<System.Windows.Point> bottomPointList)
        {

            // Sorts four corners by comparing them with the midpoints of their bounding box.
            // Example: (10,20), (110,25), (12,220), (108,215) give middleX 60 and middleY 120, so
            // they become top-left, top-right, bottom-left and bottom-right. With isLeft false
            // each list is [left, right]; with isLeft true it is [right, left]. The starting
            // minimum of 65535 assumes coordinates no larger than that.
            double minX = 65535;
            double maxX = 0;
            double minY = 65535;
            double maxY = 0;

            for (int i = 0; i < 4; i++)
            {
                if (rect.Points[i].X <= minX)
                {
                    minX = rect.Points[i].X;
                }

                if (rect.Points[i].X > maxX)
                {
                    maxX = rect.Points[i].X;
                }

                if (rect.Points[i].Y <= minY)
                {
                    minY = rect.Points[i].Y;
                }

                if (rect.Points[i].Y > maxY)
                {
                    maxY = rect.Points[i].Y;
                }
            }

            double middleX = 0;
            double middleY = 0;
            middleX = minX + (maxX - minX) * c_MiddlePersent;
            middleY = minY + (maxY - minY) * c_MiddlePersent;

            MPoint topLeft = new MPoint();
            MPoint topRight = new MPoint();
            MPoint bottomLeft = new MPoint();
            MPoint bottomRight = new MPoint();

            // A corner lying exactly on a midline matches none of the four tests, and its slot
            // stays (0,0). When two corners fall in the same quadrant, the later one wins and
            // another slot stays (0,0).
            for (int i = 0; i < 4; i++)
            {
                if (rect.Points[i].X < middleX && rect.Points[i].Y < middleY)
                {
                    topLeft = rect.Points[i];
                }
                if (rect.Points[i].X > middleX && rect.Points[i].Y < middleY)
                {
                    topRight = rect.Points[i];
                }
                if (rect.Points[i].X < middleX && rect.Points[i].Y > middleY)
                {
                    bottomLeft = rect.Points[i];
                }
                if (rect.Points[i].X > middleX && rect.Points[i].Y > middleY)
                {
                    bottomRight = rect.Points[i];
                }
            }

            if (isLeft)
            {
                topPointList.Add(new Point(topRight.X, topRight.Y));
                topPointList.Add(new Point(topLeft.X, topLeft.Y));
                bottomPointList.Add(new Point(bottomRight.X, bottomRight.Y));
                bottomPointList.Add(new Point(bottomLeft.X, bottomLeft.Y));
            }
            else
            {
                topPointList.Add(new Point(topLeft.X, topLeft.Y));
                topPointList.Add(new Point(topRight.X, topRight.Y));
                bottomPointList.Add(new Point(bottomLeft.X, bottomLeft.Y));
                bottomPointList.Add(new Point(bottomRight.X, bottomRight.Y));
            }

            return true;
        }

        private static MBookInfo ConvertBookPoint2BookInfo(List<System.Windows.Point> tops, List<System.Windows.Point> bottoms)
        {
            // Top and Bottom are always 5000 entries long. The first Count slots hold the points
            // cast to int, and the rest are (0,0), with the counts carrying the real lengths. The
            // two 30-slot control arrays all end as (0,0), and both control counts are 0.
            MBookInfo info = new MBookInfo();
            info.Top = new MPoint[5000];
            info.Bottom = new MPoint[5000];
            info.TopCount = tops.Count;
            info.BottomCount = bottoms.Count;

            //按5000填满
            for (var i = 0; i < 5000; i++)
            {
                if (i < tops.Count)
                {
                    info.Top[i] = new MPoint((int)tops[i].X, (int)tops[i].Y);
                }
                else
                {
                    info.Top[i] = new MPoint(0, 0);
                }

                if (i < bottoms.Count)
                {
                    info.Bottom[i] = new MPoint((int)bottoms[i].X, (int)bottoms[i].Y);
                }
                else
                {
                    info.Bottom[i] = new MPoint(0, 0);
                }
            }

            info.ControlTop = new MPoint[30];
            info.ControlBottom = new MPoint[30];
            info.TopControlCount = 0;
            info.BottomControlCount = 0;
            for (var i = 0; i < 30; i++)
            {
                if (i < 0)
                {
                    info.ControlTop[i] = new MPoint((int)tops[i].X, (int)tops[i].Y);
                }
                else
                {
                    info.ControlTop[i] = new MPoint(0, 0);
                }
            }

            for (var i = 0; i < 30; i++)
            {
                if (i < 0)
                {
                    info.ControlBottom[i] = new MPoint((int)bottoms[i].X, (int)bottoms[i].Y);
                }
                else
                {
                    info.ControlBottom[i] = new MPoint(0, 0);
                }
            }

            return info;
        }

        public static IntPtr ConvertMPointArray2IntPtr(MPointArray array)
        {
            array = new MPointArray();
            // Returns an unmanaged block holding a newly constructed MPointArray, sized with
            // Marshal.SizeOf. Only Marshal.FreeHGlobal releases it.
            int size = System.Runtime.InteropServices.Marshal.SizeOf(array);
            var ptrInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(array, ptrInfo, true);
            return ptrInfo;
        }

        private static IntPtr ConvertMRectR2IntPtr(MRectR rectR)
        {
            // Copies the rectangle into newly allocated unmanaged memory for the native calls. The
            // block stays allocated until Marshal.FreeHGlobal is called on it.
            int size = System.Runtime.InteropServices.Marshal.SizeOf(rectR);
            var ptrInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(rectR, ptrInfo, true);
            return ptrInfo;
        }
        #endregion
    }
}
