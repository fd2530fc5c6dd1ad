namespace SoltaRix.Enums.SubWindows
{
    /// <summary>
    /// 自动关闭时的枚举类型
    /// </summary>
    public enum AutoCloseEnum
    {
        /// <summary>
        /// 只关闭提示级别为Info的信息
        /// </summary>
        OnlyInfo,

        /// <summary>
        /// 只关闭提示为警告的信息
        /// </summary>
        OnlyWarn,

        /// <summary>
        /// 关闭提示级别为Info和警告的信息框
        /// </summary>
        WarnInfo
    }; 
}
