/*
 * Values run 0 to 3, so Twoty stores 3, not a count of twenty.
 */
namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 需要的时间
    /// </summary>
    public enum DisappearinTimeEnum
    {
        Three=0,
        Five,
        Ten,
        Twoty
    }; 
}
