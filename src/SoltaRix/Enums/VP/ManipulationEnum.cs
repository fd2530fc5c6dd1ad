/*
 * None is 0 and the default, then Single 1, Double 2 and Manital 3.
 */
namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// 缩放画视类型
    /// </summary>
    public enum ManipulationEnum
    {
        None,
        Single,
        Double,
        Manital
    }; 
}
