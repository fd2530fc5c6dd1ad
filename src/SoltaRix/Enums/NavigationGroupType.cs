/*
 * Navigation groups, with EducationModel as 0 and the default.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 导航分组类型
    /// </summary>
    public enum NavigationGroupType
    {
        EducationModel,
        BookScan
    }
}
