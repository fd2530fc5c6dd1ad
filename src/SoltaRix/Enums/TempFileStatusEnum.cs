namespace SoltaRix.Enums
{
    /// <summary>
    /// 临时文件状态枚举
    /// </summary>
    public enum TempFileStatusEnum
    {
        Normal
    }
}
