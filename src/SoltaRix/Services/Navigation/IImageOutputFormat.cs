/*
 * Contract for writing an image in a chosen output format with x and y DPI. Two overloads build
 * the file name from a folder, a prefix and a name format, taking the old path as an IntPtr or as
 * a string. The third writes to an explicit new path.
 */
using SoltaRix.Enums;

namespace SoltaRix.Services.Navigation
{
    public interface IImageOutputFormat
    {
        string ImageOutputFormat(System.IntPtr oldPath, string navigationPath, string prefix, NameFormatEnum nameFormat, OutputFormatEnum output,int xDpi,int yDpi);

        void ImageOutputFormatWithNewPath(System.IntPtr oldPath, string newPath, OutputFormatEnum output, int xDpi, int yDpi);

        string ImageOutputFormatByPath(string oldPath, string navigationPath, string prefix,
            NameFormatEnum nameFormat, OutputFormatEnum output ,int xDpi, int yDpi);
    }
}
