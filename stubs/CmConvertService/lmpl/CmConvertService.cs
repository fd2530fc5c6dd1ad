// Stand-in for the vendor's CmConvertService converter: written from SoltaRix's callers.
// It does the real work: PDF through PDFsharp (one JPEG page image per page, the page sized to the image),
// multi-page TIF through WPF's TiffBitmapEncoder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CmConvertService.ConvertProcessCallBack;
using CmConvertService.Enum;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace CmConvertService.lmpl
{
    /// <summary>
    /// Converts page images into a PDF or a multi-page TIF file.
    /// </summary>
    public class CmConvertService : ICmConvertService
    {
        #region Result codes

        /// <summary>
        /// The conversion finished.
        /// </summary>
        public const int Success = 0;

        /// <summary>
        /// The conversion was cancelled (the code the multi-page caller treats as a cancel).
        /// </summary>
        public const int Canceled = 26;

        /// <summary>
        /// The conversion failed: no image, an unreadable image or an unwritable destination.
        /// </summary>
        public const int Failed = -1;

        #endregion

        #region Fields

        private volatile bool isCanceled;

        #endregion

        #region ICmConvertService

        /// <summary>
        /// Writes the images, one per page, into the PDF file dstPath.
        /// </summary>
        public int ConvertToPdf(List<string> files, string dstPath, ImageCompressionEnum compress, ProgressCallBack cb = null)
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
                            return Canceled;
                        }

                        var image = LoadImage(files[i]);
                        var jpeg = EncodeJpeg(image, GetJpegQuality(compress));
                        streams.Add(jpeg);

                        var page = document.AddPage();
                        page.Width = XUnit.FromPoint(ToPoints(image.PixelWidth, image.DpiX));
                        page.Height = XUnit.FromPoint(ToPoints(image.PixelHeight, image.DpiY));
                        using (var graphics = XGraphics.FromPdfPage(page))
                        using (var pageImage = XImage.FromStream(jpeg))
                        {
                            graphics.DrawImage(pageImage, 0, 0, page.Width.Point, page.Height.Point);
                        }

                        cb?.Invoke(i + 1, i + 1);
                    }

                    if (isCanceled)
                    {
                        return Canceled;
                    }

                    CreateFolder(dstPath);
                    document.Save(dstPath);
                }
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
        /// Writes the images, one per frame, into the multi-page TIF file dstPath.
        /// </summary>
        public int ConvertToTif(List<string> files, string dstPath, ProgressCallBack cb)
        {
            isCanceled = false;
            if (files == null || files.Count == 0 || string.IsNullOrEmpty(dstPath))
            {
                return Failed;
            }

            try
            {
                var encoder = new TiffBitmapEncoder();
                for (var i = 0; i < files.Count; i++)
                {
                    if (isCanceled)
                    {
                        return Canceled;
                    }

                    encoder.Frames.Add(BitmapFrame.Create(LoadImage(files[i])));
                    cb?.Invoke(i + 1, i + 1);
                }

                if (isCanceled)
                {
                    return Canceled;
                }

                CreateFolder(dstPath);
                using (var stream = File.Create(dstPath))
                {
                    encoder.Save(stream);
                }
                return Success;
            }
            catch (Exception)
            {
                return Failed;
            }
        }

        /// <summary>
        /// Asks the conversion under way to stop after the page it is on.
        /// </summary>
        public void CancelConvert()
        {
            isCanceled = true;
        }

        #endregion

        #region Helpers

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
        private static int GetJpegQuality(ImageCompressionEnum compress)
        {
            switch (compress)
            {
                case ImageCompressionEnum.Low:
                    return 90;
                case ImageCompressionEnum.Standard:
                    return 75;
                case ImageCompressionEnum.High:
                    return 50;
                default:
                    return 85;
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
