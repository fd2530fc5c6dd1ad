namespace SoltaRix.Enums.TempFileView
{
    /// <summary>
    /// 图片类型枚举
    /// </summary>
    public enum TempImageFileTypeEnum
    {
        /// <summary>
        /// 源图片
        /// </summary>
        SrcType,

        /// <summary>
        /// 处理后的图片
        /// </summary>
        ProcessType,

        /// <summary>
        /// 书本第单页图片
        /// </summary>
        BookSinglePageType,
        /// <summary>
        /// 显示图片
        /// </summary>
        DisplayType
    } 
}
