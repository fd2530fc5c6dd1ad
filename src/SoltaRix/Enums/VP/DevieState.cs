/*
 * USB, STA and AP take values 0, 1 and 2, so a default-initialised field is USB.
 */
namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 设备的连接状态
    /// </summary>
    public enum DevieStateEnum
    {
        USB,
        STA,
        AP
    }; 
}
