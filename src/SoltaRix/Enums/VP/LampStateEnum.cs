/*
 * OFF is 0 and the default, and LEVEL1 to LEVEL3 are 1 to 3.
 */
namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 白板专用灯的状态的枚举
    /// </summary>
    public enum LampState
    {
        OFF,
        LEVEL1,
        LEVEL2,
        LEVEL3
    }; 
}
