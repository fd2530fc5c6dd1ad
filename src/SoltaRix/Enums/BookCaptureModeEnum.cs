namespace SoltaRix.Enums
{
    /// <summary>
    /// 书本拍摄模式枚举
    /// </summary>
    public enum BookCaptureModeEnum
    {
        Normal
    }
}
