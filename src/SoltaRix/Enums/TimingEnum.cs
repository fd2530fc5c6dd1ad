namespace SoltaRix.Enums
{
    /// <summary>
    /// 拍摄方式(手动/定时)枚举
    /// </summary>
    public enum TimingEnum
    {
        Manual,
        Auto,
        TimingFive,
        TimingSeven
    }
}
