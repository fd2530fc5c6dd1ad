namespace SoltaRix.Enums
{
    /// <summary>
    /// 合并页类型(A 面 / B 面)
    /// </summary>
    public enum MergePageTypeEnum
    {
        MergePageType_A,
        MergePageType_B
    }
}
