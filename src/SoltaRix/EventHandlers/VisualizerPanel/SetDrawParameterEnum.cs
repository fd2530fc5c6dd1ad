/*
 * Nine members from None at 0 to PenDisappearTime at 8; an unset field reads as None.
 */
namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 设置字体风格的类型
    /// </summary>
    public enum SetDrawParameterEnum
    {
        None,
        Size,
        Color,
        FontSize,
        FontFamily,
        FontBold,
        FontUnderLine,
        FontItalics,
        PenDisappearTime
    };
}
