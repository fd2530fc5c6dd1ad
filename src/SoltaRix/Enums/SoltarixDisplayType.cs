namespace SoltaRix.Enums
{
    /// <summary>
    /// 显示方式
    /// </summary>
    public enum SoltarixDisplayType
    {
        Normal,
        FullScreen
    }
}
