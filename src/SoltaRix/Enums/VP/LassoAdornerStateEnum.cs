/*
 * None is 0 and the default; CropMask, Copy and Lock are 1 to 3.
 */
namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 套索工具出来后功能操作按钮的状态
    /// </summary>
    public enum LassoAdornerState
    {
        None,
        CropMask,
        Copy,
        Lock,       
    };
   
}
