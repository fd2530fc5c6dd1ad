/*
 * AP is 1 and STA 2, the reverse of DevieStateEnum, so don't cast between them.
 */
namespace SoltaRix.Models.VideoManager
{
    /// <summary>
    /// HDMI连接方式
    /// </summary>
    public enum WlanTypeEnum
    {
        Unknow = 0,
        AP = 1,
        STA = 2
    }
}
