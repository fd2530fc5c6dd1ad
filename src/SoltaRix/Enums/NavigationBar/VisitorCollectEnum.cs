/*
 * Manual has value 0, so an unset field reads as Manual; Automatic is 1.
 */
namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// 采集访客的方式
    /// </summary>
    public enum VisitorCollectEnum
    {
       Manual,

       Automatic,        
    } 
}
