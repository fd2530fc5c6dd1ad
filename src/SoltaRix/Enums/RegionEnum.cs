namespace SoltaRix.Enums
{
    /// <summary>
    /// 区域枚举
    /// </summary>
    public enum RegionEnum
    {
        China
    }
}
