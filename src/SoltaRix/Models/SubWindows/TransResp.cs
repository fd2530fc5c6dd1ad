namespace SoltaRix.Models.SubWindows
{
    /// <summary>
    /// 图片翻译的结果
    /// </summary>
    public class TransResp
    {
    }
}
