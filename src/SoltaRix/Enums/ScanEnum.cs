/*
 * Scan layouts, valued 0 to 3; Single is the default.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 扫描方式枚举
    /// </summary>
    public enum ScanEnum
    {
        Single,
        DoubleHorzontal,
        DoubleVertical,
        ScanIdCard
    }
}
