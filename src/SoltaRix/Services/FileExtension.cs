/*
 * Maps an output format to a file extension without the leading dot, folding formats that share an
 * extension onto one value.
 */
using SoltaRix.Enums;

namespace SoltaRix.Services
{
    /// <summary>
    /// 输出格式对应的文件扩展名(不带点)
    /// </summary>
    public class FileExtension : IFileExtension
    {
        /// <summary>
        /// 扩展名;isImageOrExcel 时“Excel+图片”格式取图片的扩展名
        /// </summary>
        public string GetExtensionNameFromType(OutputFormatEnum outPut, bool isImageOrExcel = false)
        {
            // Paired cases share a result: JPG and JPEG give jpg, Transparent gives png like PNG,
            // and TIF and TIFF both give tif.
            switch (outPut)
            {
                case OutputFormatEnum.JPG:
                case OutputFormatEnum.JPEG:
                    return "jpg";
                case OutputFormatEnum.PNG:
                case OutputFormatEnum.Transparent:
                    return "png";
                case OutputFormatEnum.BMP:
                    return "bmp";
                case OutputFormatEnum.TIF:
                case OutputFormatEnum.TIFF:
                    return "tif";
                case OutputFormatEnum.Word:
                    return "docx";
                case OutputFormatEnum.Excel:
                    return "xlsx";
                // The combined Excel-and-image format has two outputs: with isImageOrExcel true it
                // yields the image's jpg, otherwise the workbook's xlsx.
                case OutputFormatEnum.Excel_JPG:
                    return isImageOrExcel ? "jpg" : "xlsx";
                case OutputFormatEnum.Text:
                    return "txt";
                case OutputFormatEnum.Epub_Text:
                    return "epub";
                case OutputFormatEnum.MP4:
                    return "mp4";
                case OutputFormatEnum.Mp3:
                    return "mp3";
                case OutputFormatEnum.Wav:
                    return "wav";
                // Every format without its own case, including any enum member not listed here,
                // falls through to pdf.
                default:
                    return "pdf";
            }
        }
    }
}
