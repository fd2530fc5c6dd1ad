// Stand-in for the vendor's CmOcrService output type: written from SoltaRix's callers.
namespace CmOcrService.Enum
{
    /// <summary>
    /// The kind of file Recognize writes.
    /// </summary>
    public enum OutTypeEnum
    {
        PDFSearchable,
        PDF,
        Text
    }
}
