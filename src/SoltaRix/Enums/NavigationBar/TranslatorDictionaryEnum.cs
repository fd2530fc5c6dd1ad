namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// 使用的字典
    /// </summary>
    public enum TranslatorDictionaryEnum
    {
        /// <summary>
        /// 自带词库
        /// </summary>
        SyteviaDictionary,

    } 
}
