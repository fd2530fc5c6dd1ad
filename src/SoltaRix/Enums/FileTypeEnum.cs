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

        Excel
    }
}
