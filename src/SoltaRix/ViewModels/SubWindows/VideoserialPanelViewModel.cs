using MToolKit.MVVM.Framework;

namespace SoltaRix.ViewModels.SubWindows
{
    /// <summary>
    /// VideoserialPanel 的数据上下文
    /// </summary>
    public class VideoserialPanelViewModel : BaseViewModel
    {
    }
}
