/*
 * Signal strength levels, ordered from full down to none.
 */
namespace SoltaRix.VisualizerTool.Enums
{
    public enum SingnalEnum
    {
        Full, ThreeSignal, TwoSignal, OneSignal, None
    }
}
