namespace SoltaRix.Enums
{
    /// <summary>
    /// 文件加载方式枚举
    /// </summary>
    public enum LoadModeEnum
    {
        IgnoreZeroSize
    }
}
