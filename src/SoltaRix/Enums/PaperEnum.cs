namespace SoltaRix.Enums
{
    /// <summary>
    /// 纸张枚举
    /// </summary>
    public enum PaperEnum
    {
        BlackAndWhite
    }
}
