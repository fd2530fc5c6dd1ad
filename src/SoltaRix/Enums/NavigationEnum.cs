/*
 * Navigation features in alphabetical order, numbered from 0, so ADVERT is the default.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 导航功能枚举
    /// </summary>
    public enum NavigationEnum
    {
        ADVERT,
        Barcode,
        Book,
        Document,
        Email,
        HotKey,
        IDCard,
        IDDocument,
        OCR,
        Photo,
        Photocopy,
        STR,
        Translator,
        Video,
        Visitor,
        Visualizer
    }
}
