namespace SoltaRix.Enums.SubWindows
{
    /// <summary>
    /// Members are not ordered by strength: Standard is 0, Low is 1 and High is 2.
    /// </summary>
    public enum CompressionEnum
    {
        /// <summary>
        /// 标准压缩
        /// </summary>
        Standard,

        /// <summary>
        /// 低压缩
        /// </summary>
        Low,

        /// <summary>
        /// 高压缩
        /// </summary>
        High,

        /// <summary>
        /// 关闭画中画
        /// </summary>
        Disable_IHQC,
    };
}
