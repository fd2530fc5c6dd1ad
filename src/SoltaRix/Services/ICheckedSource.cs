namespace SoltaRix.Services
{
    using System.Windows.Media;

    /// <summary>
    /// 带选中状态图片的控件（与 IHoverSource 并列）
    /// </summary>
    public interface ICheckedSource
    {
        ImageSource CheckedSource { get; set; }
    }

}
