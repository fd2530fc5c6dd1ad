/*
 * Maps a path's extension to a FileTypeEnum by checking it against FormatKey's supported-format
 * lists in a fixed order. It also maps a type to one of the images in DefaultThumbnails. The two
 * methods chain: CheckFileType's result can go straight into LoadDefaultThumbnail, and None falls
 * to the error thumbnail.
 */
using System.IO;
using System.Windows.Media;
using SoltaRix.Consts;
using SoltaRix.Enums;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 按扩展名判断文件类型,并给出该类型的默认缩略图
    /// </summary>
    public static class FileTypeHelper
    {
        /// <summary>
        /// 按扩展名判断文件类型(扩展名见 FormatKey)
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static FileTypeEnum CheckFileType(string path)
        {
            if (string.IsNullOrEmpty(path)) return FileTypeEnum.None;

            // The dot is removed and the text upper-cased invariantly, so "scan.jpg" and
            // "SCAN.Jpg" both give "JPG" before the lookups.
            string extension = Path.GetExtension(path).TrimStart('.').ToUpperInvariant();
            // Order matters: an extension present in more than one list is reported as the type
            // checked first, Picture before Video, and so on down to PDF.
            if (FormatKey.SUPPORTPICTUREFORMATS.Contains(extension)) return FileTypeEnum.Picture;
            if (FormatKey.SUPPORTVIDEOFORMATS.Contains(extension)) return FileTypeEnum.Video;
            if (FormatKey.SUPPORTTEXTFORMATS.Contains(extension)) return FileTypeEnum.Text;
            if (FormatKey.SUPPORTWORDFORMATS.Contains(extension)) return FileTypeEnum.Word;
            if (FormatKey.SUPPORTEXCELFORMATS.Contains(extension)) return FileTypeEnum.Excel;
            if (FormatKey.SUPPORTPDFFORMATS.Contains(extension)) return FileTypeEnum.PDF;

            return FileTypeEnum.None;
        }

        /// <summary>
        /// 文件类型的默认缩略图
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public static ImageSource LoadDefaultThumbnail(FileTypeEnum fileType)
        {
            switch (fileType)
            {
                case FileTypeEnum.Picture:
                    return DefaultThumbnails.PictureThumbnail;
                case FileTypeEnum.Video:
                    return DefaultThumbnails.VideoThumbnail;
                case FileTypeEnum.Text:
                    return DefaultThumbnails.TextThumbnail;
                case FileTypeEnum.Word:
                    return DefaultThumbnails.WordThumbnail;
                case FileTypeEnum.Excel:
                    return DefaultThumbnails.ExcelThumbnail;
                case FileTypeEnum.PDF:
                    return DefaultThumbnails.PDFThumbnail;
                // None and any enum value without its own case receive the error thumbnail.
                default:
                    return DefaultThumbnails.ErrorThumbnail;
            }
        }
    }
}
