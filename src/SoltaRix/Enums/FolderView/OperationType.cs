namespace SoltaRix.Enums.FolderView
{
    /// <summary>
    /// 临时文件集合的操作类型
    /// </summary>
    public enum OperationType
    {
    }
}
