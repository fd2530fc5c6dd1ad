/*
 * Five states from Normal at 0 to OnlySubDevice at 4; an unset field reads as Normal.
 */
namespace SoltaRix.Enums.VideoManager
{
    public enum VideoManagerStatus
    {
        Normal,
        NoDevice,
        ChangingResolution,
        DeviceBusy,
        OnlySubDevice
    }
}
