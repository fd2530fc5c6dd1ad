// Stand-in for the vendor's CmConvertService converter interface: written from SoltaRix's callers.
using System.Collections.Generic;
using CmConvertService.ConvertProcessCallBack;
using CmConvertService.Enum;

namespace CmConvertService
{
    /// <summary>
    /// Turns page images into one PDF or one multi-page TIF file.
    /// </summary>
    public interface ICmConvertService
    {
        /// <summary>
        /// Writes the images, one per page, into the PDF file dstPath.
        /// Returns 0 on success, 26 when cancelled, another value on failure.
        /// </summary>
        int ConvertToPdf(List<string> files, string dstPath, ImageCompressionEnum compress, ProgressCallBack cb = null);

        /// <summary>
        /// Writes the images, one per frame, into the multi-page TIF file dstPath.
        /// Returns 0 on success, 26 when cancelled, another value on failure.
        /// </summary>
        int ConvertToTif(List<string> files, string dstPath, ProgressCallBack cb);

        /// <summary>
        /// Asks the conversion under way to stop after the page it is on.
        /// </summary>
        void CancelConvert();
    }
}
