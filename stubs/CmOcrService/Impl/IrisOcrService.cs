// Stand-in for the vendor's CmOcrService OCR engine: written from SoltaRix's callers.
// It is a plain stand-in, as an OCR engine is not rebuilt: Recognize writes the requested output from the page
// images WITHOUT a text layer (PDF through the CmConvertService stand-in, an empty .txt for Text), and DetectOrientation copies the file.
using System;
using System.Collections.Generic;
using System.IO;
using CmConvertService.Enum;
using CmOcrService.Enum;
using CmOcrService.OcrProcessCallBack;

namespace CmOcrService.Impl
{
    /// <summary>
    /// Writes page images into PDF or text files in place of the OCR engine.
    /// </summary>
    public class IrisOcrService : IOcrService
    {
        #region Result codes

        /// <summary>
        /// The recognition finished.
        /// </summary>
        public const int Success = 0;

        /// <summary>
        /// The recognition was cancelled (the code the multi-page caller treats as a cancel).
        /// </summary>
        public const int Canceled = 26;

        /// <summary>
        /// The recognition failed: no image, an unreadable image or an unwritable destination.
        /// </summary>
        public const int Failed = -1;

        #endregion

        #region Fields

        /// <summary>
        /// The languages offered; the names are the ones SoltaRix stores (LanguageSetHelper.GetOCRLanguageByThumb).
        /// </summary>
        private static readonly string[] languages =
        {
            "None",
            "English",
            "German",
            "French",
            "Italian",
            "Spanish",
            "Portuguese",
            "Dutch",
            "Arabic",
            "Korean",
            "Japanese+English",
            "Simplified chinese+English",
            "Traditional chinese+English"
        };

        private volatile bool isCanceled;

        #endregion

        #region IOcrService

        /// <summary>
        /// A new dictionary on each call, since callers remove key 0 from it.
        /// </summary>
        public Dictionary<int, string> GetSupportLanguage()
        {
            var result = new Dictionary<int, string>();
            for (var i = 0; i < languages.Length; i++)
            {
                result[i] = languages[i];
            }
            return result;
        }

        /// <summary>
        /// Writes the page images into dstPath: a PDF of the images for PDF and PDFSearchable (through the converter
        /// stand-in), an empty text file for Text. The language, the option flag and appendOcrInformation have no effect
        /// here, as nothing is recognised.
        /// </summary>
        public int Recognize(List<string> files, string dstPath, CompressionEnum compression, string language, OutTypeEnum outType,
            bool option, bool appendOcrInformation, ProgressCallBack cb)
        {
            isCanceled = false;
            if (files == null || files.Count == 0 || string.IsNullOrEmpty(dstPath))
            {
                return Failed;
            }

            try
            {
                int result = Success;
                if (outType == OutTypeEnum.Text)
                {
                    for (var i = 0; i < files.Count && !isCanceled; i++)
                    {
                        Report(cb, i + 1, files.Count);
                    }
                    if (!isCanceled)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dstPath)));
                        File.WriteAllText(dstPath, string.Empty);
                    }
                }
                else
                {
                    var converter = new CmConvertService.lmpl.CmConvertService();
                    result = converter.ConvertToPdf(files, dstPath, GetImageCompression(compression), (page, pageCount) =>
                    {
                        if (!Report(cb, page, files.Count))
                        {
                            converter.CancelConvert();
                        }
                    });
                }

                if (isCanceled)
                {
                    cb?.Invoke(0, files.Count, (int)OcrState.State_Cancel, 0);
                    return Canceled;
                }
                if (result == Success)
                {
                    cb?.Invoke(100, files.Count, (int)OcrState.State_Finish, 0);
                }
                return result;
            }
            catch (Exception)
            {
                return Failed;
            }
        }

        /// <summary>
        /// Copies srcPath to dstPath unchanged: no orientation is detected here.
        /// </summary>
        public bool DetectOrientation(string srcPath, string dstPath, string language)
        {
            try
            {
                if (!File.Exists(srcPath))
                {
                    return false;
                }
                if (!string.Equals(Path.GetFullPath(srcPath), Path.GetFullPath(dstPath), StringComparison.OrdinalIgnoreCase))
                {
                    File.Copy(srcPath, dstPath, true);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Asks the recognition under way to stop after the page it is on.
        /// </summary>
        public void CancelRecognize()
        {
            isCanceled = true;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Reports a page done; a false from the callback or CancelRecognize() cancels the recognition.
        /// </summary>
        private bool Report(ProgressCallBack cb, int page, int pageCount)
        {
            if (cb != null && !cb(page * 100 / pageCount, page, (int)OcrState.State_Process, 0))
            {
                isCanceled = true;
            }
            return !isCanceled;
        }

        /// <summary>
        /// The converter's compression for an OCR compression setting.
        /// </summary>
        private static ImageCompressionEnum GetImageCompression(CompressionEnum compression)
        {
            switch (compression)
            {
                case CompressionEnum.Low:
                    return ImageCompressionEnum.Low;
                case CompressionEnum.High:
                    return ImageCompressionEnum.High;
                case CompressionEnum.Disable_IHQC:
                    return ImageCompressionEnum.Default;
                default:
                    return ImageCompressionEnum.Standard;
            }
        }

        #endregion
    }
}
