/*
 * Ways to merge two images, valued 0 to 2.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 两张图的合并方式
    /// </summary>
    public enum MergeModeEnum
    {
        BookAdjust,
        DoubleHorizontal,
        DoubleVertical
    }
}
