namespace SoltaRix.Enums
{
    /// <summary>
    /// 文件类型
    /// </summary>
    public enum FileTypeEnum
    {
        Picture,

        PDF,

        Video,

        Text,

        Word,

        Excel,

        /// <summary>
        /// 不认识的扩展名
        /// </summary>
        None
    }
}
