
namespace SoltaRix.Models.TempFile
{
    /// <summary>
    /// 书本模式下的单页(封面)
    /// </summary>
    public class BookSinglePageModel : BasePageModel
    {
    }
}
