/*
 * File naming schemes, valued 0 to 2; Number is the default.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 文件命名方式枚举
    /// </summary>
    public enum NameFormatEnum
    {
        Number,
        DateTime,
        BarCode
    }
}
