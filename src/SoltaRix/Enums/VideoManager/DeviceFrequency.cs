/*
 * Explicit values None 0, FiveTiHZ 1 and SixTiHZ 2; the numbers are codes, not hertz.
 */
namespace SoltaRix.Enums.VideoManager
{
    public enum DeviceFrequency
    {
        None = 0,
        FiveTiHZ = 1,
        SixTiHZ = 2
    }; 
}
