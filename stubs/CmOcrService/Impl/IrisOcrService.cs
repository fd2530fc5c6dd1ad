// Stand-in for the vendor's CmOcrService OCR engine: written from SoltaRix's callers.
// It is a plain stand-in, as an OCR engine is not rebuilt: Recognize writes the requested output from the page
// images WITHOUT a text layer (PDF through PDFsharp, an empty .txt for Text), and DetectOrientation copies the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CmOcrService.Enum;
using CmOcrService.OcrProcessCallBack;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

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
        /// Writes the page images into dstPath: a PDF of the images for PDF and PDFSearchable, an empty text file for Text.
        /// The language, the option flag and appendOcrInformation have no effect here, as nothing is recognised.
        /// </summary>
        public int Recognize(List<string> files, string dstPath, CompressionEnum compression, string language, OutTypeEnum outType,
            bool option, bool appendOcrInformation, ProgressCallBack cb)
        {
            isCanceled = false;
            if (files == null || files.Count == 0 || string.IsNullOrEmpty(dstPath))
            {
                return Failed;
            }

            var streams = new List<MemoryStream>();
            try
            {
                using (var document = new PdfDocument())
                {
                    for (var i = 0; i < files.Count; i++)
                    {
                        if (isCanceled)
                        {
                            return Cancel(cb, i + 1);
                        }

                        var image = LoadImage(files[i]);
                        if (outType != OutTypeEnum.Text)
                        {
                            var jpeg = EncodeJpeg(image, GetJpegQuality(compression));
                            streams.Add(jpeg);
                            AddPage(document, image, jpeg);
                        }

                        var pos = (i + 1) * 100 / files.Count;
                        if (cb != null && !cb(pos, i + 1, (int)OcrState.State_Process, 0))
                        {
                            isCanceled = true;
                        }
                    }

                    if (isCanceled)
                    {
                        return Cancel(cb, files.Count);
                    }

                    CreateFolder(dstPath);
                    if (outType == OutTypeEnum.Text)
                    {
                        File.WriteAllText(dstPath, string.Empty);
                    }
                    else
                    {
                        document.Save(dstPath);
                    }
                }

                cb?.Invoke(100, files.Count, (int)OcrState.State_Finish, 0);
                return Success;
            }
            catch (Exception)
            {
                return Failed;
            }
            finally
            {
                streams.ForEach(s => s.Dispose());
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
        /// Reports the cancel through the callback and returns the cancel code.
        /// </summary>
        private static int Cancel(ProgressCallBack cb, int page)
        {
            cb?.Invoke(0, page, (int)OcrState.State_Cancel, 0);
            return Canceled;
        }

        /// <summary>
        /// Adds a page sized to the image and draws the JPEG over all of it.
        /// </summary>
        private static void AddPage(PdfDocument document, BitmapSource image, MemoryStream jpeg)
        {
            var page = document.AddPage();
            page.Width = XUnit.FromPoint(ToPoints(image.PixelWidth, image.DpiX));
            page.Height = XUnit.FromPoint(ToPoints(image.PixelHeight, image.DpiY));
            using (var graphics = XGraphics.FromPdfPage(page))
            using (var pageImage = XImage.FromStream(jpeg))
            {
                graphics.DrawImage(pageImage, 0, 0, page.Width.Point, page.Height.Point);
            }
        }

        /// <summary>
        /// Reads the first frame of an image file fully into memory.
        /// </summary>
        private static BitmapSource LoadImage(string file)
        {
            using (var stream = File.OpenRead(file))
            {
                var decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                var frame = decoder.Frames[0];
                frame.Freeze();
                return frame;
            }
        }

        /// <summary>
        /// Encodes the image as a JPEG of the given quality.
        /// </summary>
        private static MemoryStream EncodeJpeg(BitmapSource image, int quality)
        {
            BitmapSource source = image;
            if (source.Format != PixelFormats.Bgr24 && source.Format != PixelFormats.Gray8)
            {
                source = new FormatConvertedBitmap(image, PixelFormats.Bgr24, null, 0);
            }

            var encoder = new JpegBitmapEncoder { QualityLevel = quality };
            encoder.Frames.Add(BitmapFrame.Create(source));
            var stream = new MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// The JPEG quality for a compression setting: the stronger the compression, the lower the quality.
        /// </summary>
        private static int GetJpegQuality(CompressionEnum compression)
        {
            switch (compression)
            {
                case CompressionEnum.Low:
                    return 90;
                case CompressionEnum.High:
                    return 50;
                case CompressionEnum.Disable_IHQC:
                    return 85;
                default:
                    return 75;
            }
        }

        /// <summary>
        /// A length in pixels at the given resolution, in PDF points (1/72 inch).
        /// </summary>
        private static double ToPoints(int pixels, double dpi)
        {
            return pixels * 72.0 / (dpi > 0 ? dpi : 96.0);
        }

        /// <summary>
        /// Creates the folder of a file path when it does not exist.
        /// </summary>
        private static void CreateFolder(string path)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        #endregion
    }
}
