/*
 * Builds a PDF or TIFF from a list of image files through CmConvertHelper. Files are queued one by
 * one with AddFileToPDFList or AddFileToTIFList and then written in a single convert call. For
 * PDF, each image that loads is first re-saved in place at the requested JPEG quality and its own
 * DPI; files that fail to load are queued unchanged. Both methods return false at once for an
 * empty list, and otherwise return true only when the converter reports ERR_NONE.
 */
using SoltaRix.Helpers.CmImage;
using SoltaRix.Helpers.ImageManager;
using SoltaRix.Models.VideoManager;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers
{
    public class PdfTifCreateHelper
    {
        public static bool PDF_Image_Create(List<string> listSrc, string dstPathForPdf, int jpgQuality)
        {
            if (listSrc.Count == 0)
            {
                return false;
            }
            foreach (var str in listSrc)
            {
                IntPtr src = ImageProcessHelper.LoadImage(str);
                if (src == IntPtr.Zero)
                {
                    CmConvertHelper.AddFileToPDFList(str);
                }
                else
                {
                    // The handle points to an MImage whose xDPI and yDPI are passed back to
                    // SaveImage so the rewrite keeps the file's resolution. The handle is released
                    // before the file is queued.
                    SoltaRix.Helpers.CmImage.MImage mSrc = (SoltaRix.Helpers.CmImage.MImage)Marshal.PtrToStructure(src, typeof(SoltaRix.Helpers.CmImage.MImage));
                    ImageProcessHelper.SaveImage(str, src, mSrc.xDPI, mSrc.yDPI, jpgQuality);
                    ImageProcessHelper.ReleaseImage(src);
                    CmConvertHelper.AddFileToPDFList(str);
                }
            }

            // All files are queued before this single conversion call; any code other than
            // ERR_NONE yields false.
            var ret = (CmCaptureErrorCodeEnum)CmConvertHelper.ConvertToPDF(dstPathForPdf, jpgQuality);
            if (ret == CmCaptureErrorCodeEnum.ERR_NONE)
            {
                return true;
            }
            return false;
        }

        public static bool TIFCreate(List<string> listSrc, string dstPath)
        {
            if (listSrc.Count == 0)
            {
                return false;
            }

            foreach (var str in listSrc)
            {
                CmConvertHelper.AddFileToTIFList(str);
            }

            // The TIFF path queues files without loading or re-saving them.
            var ret = (CmCaptureErrorCodeEnum)CmConvertHelper.ConvertToTif(dstPath);
            if (ret == CmCaptureErrorCodeEnum.ERR_NONE)
            {
                return true;
            }
            return false;
        }
    }
}
