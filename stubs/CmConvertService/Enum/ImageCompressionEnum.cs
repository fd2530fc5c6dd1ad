// Stand-in for the vendor's CmConvertService image compression setting: written from SoltaRix's callers.
namespace CmConvertService.Enum
{
    /// <summary>
    /// How strongly the page images are compressed in the PDF (Default is the value of default(ImageCompressionEnum)).
    /// </summary>
    public enum ImageCompressionEnum
    {
        Default,
        Standard,
        Low,
        High
    }
}
