// Stand-in for the vendor's CmOcrService progress state: written from SoltaRix's callers.
namespace CmOcrService.Enum
{
    /// <summary>
    /// The state handed to the progress callback (callers cast it to int).
    /// </summary>
    public enum OcrState
    {
        State_Process,
        State_Finish,
        State_Cancel
    }
}
