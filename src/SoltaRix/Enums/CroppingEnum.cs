/*
 * Cropping methods; None is 0 and therefore the default for an unassigned field.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 裁切方式
    /// </summary>
    public enum CroppingEnum
    {
        None,
        Automatic,
        Multi,
        BookCover,
        AutomaticDesktop,
        AutomaticMultiDesktop,
        AutomaticDesktop64,
        Portrait,
        ManualCust,
        SelfDefined,
        CurveFitting,
        StraightFitting,
        HalfH,
        HalfV,
        QuarterH,
        Videocropping,
        VideoMultiCropping
    }
}
