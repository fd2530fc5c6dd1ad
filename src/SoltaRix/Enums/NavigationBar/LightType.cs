namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// 录像时工作灯的状态
    /// </summary>
    public enum LightType
    {
        None,
        Red
    }
}
