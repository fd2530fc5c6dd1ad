/*
 * Image color and effect settings, numbered from 0 in declaration order; Auto is the default.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 图像色彩设置枚举
    /// </summary>
    public enum ImageSettingEnum
    {
        Auto,
        FullColor,
        GrayColor,
        BlackAndWhite,
        ColorDocument,
        BlackAndWhiteDocument,
        BlackAndWhiteDocument_BookModel,
        BillDocumentEnhance,
        ColorEnhance,
        BlueMode,
        RedMode,
        FilterBlue,
        FilterRed,
        ColdBlue,
        Blurry,
        GlowingEdge,
        Mosaic,
        Negative,
        Nostalgia,
        Painterly,
        Sketch
    }
}
