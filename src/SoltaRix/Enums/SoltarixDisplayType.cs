namespace SoltaRix.Enums
{
    /// <summary>
    /// 画视面板的显示方式:正常或全屏
    /// </summary>
    public enum SoltarixDisplayType
    {
        Normal,

        FullScreen
    }
}
