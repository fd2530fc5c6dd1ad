/*
 * Detection types, valued 0 to 2; NoneDetect is the default.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 识别类型
    /// </summary>
    public enum DetectTypeModel
    {
        NoneDetect,
        NormalDetect,
        BookDetect
    }
}
