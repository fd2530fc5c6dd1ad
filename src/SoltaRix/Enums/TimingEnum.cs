/*
 * Capture timing modes, valued 0 to 3; Manual is the default.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 拍摄定时方式
    /// </summary>
    public enum TimingEnum
    {
        Manual,
        Auto,
        TimingFive,
        TimingSeven
    }
}
