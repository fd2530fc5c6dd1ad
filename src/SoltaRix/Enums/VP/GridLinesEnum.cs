/*
 * None is 0 and the default; each later member is one higher, so ThirtytwoToThirtytwo is 7.
 */
namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 网格线的类型
    /// </summary>
    public enum GridLinesEnum
    {
        None,
        Horizontal,
        Vertical,
        ThreeToThree,
        FourToFour,
        EightToEight,
        SixteenToSixteen,
        ThirtytwoToThirtytwo
    }; 
}
