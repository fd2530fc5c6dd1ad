/*
 * Reads an image file's pixel size, caching the last path and its size in public static fields so
 * a repeat query for the same path skips reopening the file.
 */
using System.Windows;

namespace SoltaRix.Helpers
{
    public static class PictureSizeHelper
    {
        public static string _path = string.Empty;
        public static int _width = 0;
        public static int _height = 0;
        public static Size GetPictureSize(string path)
        {
            // An empty path gives 1×1, and any read failure gives 0×0. _path is updated before the
            // file is opened, so the cache key changes even when reading fails.
            if (string.IsNullOrEmpty(path)) return new Size(1d, 1d);
            int height = 0, width = 0;
            try
            {
                if (_path != path)
                {
                    _path = path;
                    using (var fileStream = FileHelper.ReadFileOpen(path))
                    {
                        var picImage = System.Drawing.Image.FromStream(fileStream);
                        width = picImage.Width;
                        height = picImage.Height;
                        _width = width;
                        _height = height;
                    }
                }
                else
                {
                    width = _width;
                    height = _height;
                }
            }
            catch
            {
            }
            return new Size(width, height);
        }
    }
}
