/*
 * Holds fixed zoom limits of 0.1 to 10 times and a 0.2 aerial zoom percentage.
 */
namespace SoltaRix.Services
{
    public class ZoomService
    {
        public const double ScaleMinValue = 0.1;   //最小缩放倍数
        public const double ScaleMaxValue = 10;      //最大缩放倍数

        public const double AerialPercent = 0.2; //航拍的缩放的百分比
    }
}
