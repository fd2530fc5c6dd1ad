namespace SoltaRix.Enums
{
    /// <summary>
    /// 文件类型(按扩展名)
    /// </summary>
    public enum FileTypeEnum
    {
        None,
        Picture,
        Video,
        Text,
        Word,
        Excel,
        PDF
    }
}
