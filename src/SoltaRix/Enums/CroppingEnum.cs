namespace SoltaRix.Enums
{
    /// <summary>
    /// 裁切方式枚举
    /// </summary>
    public enum CroppingEnum
    {
        None,
        Automatic,
        AutomaticDesktop,
        AutomaticDesktop64,
        AutomaticMultiDesktop,
        Multi,
        BookCover,
        CurveFitting,
        StraightFitting,
        HalfH,
        HalfV,
        QuarterH,
        Portrait,
        ManualCust,
        SelfDefined,
        Videocropping,
        VideoMultiCropping
    }
}
