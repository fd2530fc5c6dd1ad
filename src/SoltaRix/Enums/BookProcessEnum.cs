/*
 * Three book processing stages, valued 0 to 2 in declaration order.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 书本处理进度
    /// </summary>
    public enum BookProcessEnum
    {
        CroppingComplete,
        LeftProcessComplete,
        RightProcessComplete
    }
}
