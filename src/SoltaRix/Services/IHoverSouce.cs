/*
 * Pairs a normal image with a hover image for one element.
 */
namespace SoltaRix.Services
{
    using System.Windows.Media;

    public interface IHoverSource
    {
        ImageSource Source { get; set; }
        ImageSource HoverSource { get; set; }
    }

}
