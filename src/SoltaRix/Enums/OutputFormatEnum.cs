/*
 * Output file formats, numbered from 0 in declaration order; JPG is the default value.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 输出格式枚举
    /// </summary>
    public enum OutputFormatEnum
    {
        JPG,
        JPEG,
        PNG,
        BMP,
        TIF,
        TIFF,
        PDF,
        PDF_Searchable,
        PDF_Text,
        PDFA1A,
        PDFA1B,
        JBIG2,
        Transparent,
        Word,
        Excel,
        Excel_JPG,
        Text,
        Epub_Text,
        MP4,
        Mp3,
        Wav
    }
}
