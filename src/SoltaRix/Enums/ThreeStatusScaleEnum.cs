/*
 * Three scale levels, from Mini (0) to Max (2).
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 三档缩放状态
    /// </summary>
    public enum ThreeStatusScaleEnum
    {
        Mini,
        Mid,
        Max
    }
}
