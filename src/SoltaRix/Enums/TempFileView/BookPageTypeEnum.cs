namespace SoltaRix.Enums.TempFileView
{
    /// <summary>
    /// 左右页类型枚举
    /// </summary>
    public enum BookPageType
    {
        /// <summary>
        /// Left is zero, so a default-initialised page type is Left.
        /// </summary>
        Left,
        Right
    }; 
}
