/*
 * Declares four scale choices, valued 0 through 3 in declared order.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 缩放比例
    /// </summary>
    public enum ScaleEnum
    {
        ScaleOneHundred,
        ScaleFifteenHundred,
        ScaleTwoHundred,
        ScaleThreeHundred
    }
}
