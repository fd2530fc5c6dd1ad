// Stand-in for the vendor's CmOcrService progress delegate: written from SoltaRix's callers.
namespace CmOcrService.OcrProcessCallBack
{
    /// <summary>
    /// Called while recognising: percent done, the page (1-based), an OcrState as int and the worker thread index.
    /// Returning false asks the recognition to stop.
    /// </summary>
    public delegate bool ProgressCallBack(int pos, int page, int state, int nThreadIndex);
}
