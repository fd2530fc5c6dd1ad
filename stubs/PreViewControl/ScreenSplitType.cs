// Stand-in for the vendor's SDL2_CS.ScreenSplitType: written from SoltaRix's callers, which cast
// SoltaRix.Enums.VP.VisualPreviewEnum into it, so the members follow that enum's order.
namespace SDL2_CS
{
    /// <summary>
    /// How the preview area is split between the cameras shown.
    /// </summary>
    public enum ScreenSplitType
    {
        Normal,
        LeftRightSplit,
        TopBottomSplit,
        SameThreeSplit,
        UnSameThreeSplit,
        SameFourSplit,
        UnSameFourSplit
    }
}
