// Stand-in for the vendor's CmOcrService image compression setting: written from SoltaRix's callers.
namespace CmOcrService.Enum
{
    /// <summary>
    /// How strongly the page images are compressed in the output PDF.
    /// </summary>
    public enum CompressionEnum
    {
        Standard,
        Low,
        High,
        Disable_IHQC
    }
}
