using System.Windows.Controls;

namespace SoltaRix.Controls.CustomControls
{
    /// <summary>
    /// 画板上的画中画(副摄像头)显示控件，清空画板时保留
    /// </summary>
    public class PIPContorl : ContentControl
    {
    }
}
