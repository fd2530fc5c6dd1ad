// Stand-in for the vendor's CmConvertService progress delegate: written from SoltaRix's callers.
namespace CmConvertService.ConvertProcessCallBack
{
    /// <summary>
    /// Called after each page: the page just written (1-based) and the number of pages written so far.
    /// </summary>
    public delegate void ProgressCallBack(int page, int pageCount);
}
