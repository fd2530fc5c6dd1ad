namespace SoltaRix.Enums
{
    /// <summary>
    /// 裁切方式
    /// </summary>
    public enum CroppingEnum
    {
        None,

        Automatic,

        AutomaticDesktop,

        AutomaticDesktop64,

        AutomaticMultiDesktop,

        BookCover,

        CurveFitting,

        StraightFitting,

        SelfDefined,

        ManualCust,

        Multi,

        Portrait,

        HalfH,

        HalfV,

        QuarterH,

        Videocropping,

        VideoMultiCropping
    }
}
