namespace SoltaRix.Models.SubWindows
{
    /// <summary>
    /// 录像帧率选项
    /// </summary>
    public class RecordRateModel : BaseOptionModel
    {
    }
}
