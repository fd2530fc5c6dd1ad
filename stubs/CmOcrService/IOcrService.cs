// Stand-in for the vendor's CmOcrService OCR engine interface: written from SoltaRix's callers.
using System.Collections.Generic;
using CmOcrService.Enum;
using CmOcrService.OcrProcessCallBack;

namespace CmOcrService
{
    /// <summary>
    /// Recognises page images into a PDF or text file.
    /// </summary>
    public interface IOcrService
    {
        /// <summary>
        /// The recognition languages by key. Key 0 is a placeholder that callers remove; keys 1..n follow without gaps.
        /// </summary>
        Dictionary<int, string> GetSupportLanguage();

        /// <summary>
        /// Recognises the page images into dstPath in the requested output type.
        /// Returns 0 on success, 26 when cancelled, another value on failure.
        /// </summary>
        int Recognize(List<string> files, string dstPath, CompressionEnum compression, string language, OutTypeEnum outType,
            bool option, bool appendOcrInformation, ProgressCallBack cb);

        /// <summary>
        /// Writes the page image at srcPath, turned upright, to dstPath (the two may be the same file).
        /// </summary>
        bool DetectOrientation(string srcPath, string dstPath, string language);

        /// <summary>
        /// Asks the recognition under way to stop after the page it is on.
        /// </summary>
        void CancelRecognize();
    }
}
