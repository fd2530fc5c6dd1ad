/*
 * Every member has an explicit value from Normal 0 to Grayscale 7, so reordering the lines keeps
 * the numbers stable.
 */
namespace SoltaRix.Models.VideoManager
{
    /// <summary>
    /// 视频特效
    /// </summary>
    public enum VideoFilterEnum
    {
        Normal = 0,
        Invel = 1, 
        GreenOnBlack = 2,
        YellowOnBlack = 3,
        YellowOnBlue = 4,
        BW = 5,
        InvelBW = 6,
        Grayscale = 7
    }
}
