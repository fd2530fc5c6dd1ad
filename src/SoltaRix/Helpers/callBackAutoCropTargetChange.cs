/*
 * Callback taking a crop type and a target count as two ints, with no result.
 */
namespace SoltaRix.Helpers
{
    public delegate void callBackAutoCropTargetChange(int cropType, int targetCount);
}
