/*
 * Writes an image to disk in a chosen output format, either from an IntPtr source through
 * CmImageHelper.mcvSaveImage or from an existing file through ImageProcessHelper.ConvertImage. The
 * two entry points that name the file build the name with GetNewPath, then return that path, or an
 * empty string when the source is missing. TIF output goes through a temporary JPG beside the
 * target, which ICmConvertService turns into the TIF before the JPG is deleted.
 */
using SoltaRix.Enums;
using SoltaRix.Helpers;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Helpers.ImageManager;
using SoltaRix.Services.Navigation;
using CmConvertService;
using CmConvertService.ConvertProcessCallBack;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SoltaRix.Services.Windows.Navigation
{
    public class ImageOutputFormatService : IImageOutputFormat
    {
        public string ImageOutputFormat(IntPtr oldPath, string navigationPath, string prefix,
            NameFormatEnum nameFormat, OutputFormatEnum output, int xDpi, int yDpi)
        {
            // A zero pointer is logged and returns an empty string, so an empty result means no
            // save was attempted.
            if (oldPath == IntPtr.Zero)
            {
                LogHelper.LogError("oldImage IntPtr is Zero");
                return string.Empty;
            }

            var path = GetNewPath(navigationPath, prefix, nameFormat, output);
            SaveImage(oldPath, path, output, xDpi, yDpi);
            return path;
        }

        public string ImageOutputFormatByPath(string oldPath, string navigationPath, string prefix,
            NameFormatEnum nameFormat, OutputFormatEnum output, int xDpi, int yDpi)
        {
            if (!File.Exists(oldPath))
            {
                LogHelper.LogError("oldPath not exist");
                return string.Empty;
            }

            var path = GetNewPath(navigationPath, prefix, nameFormat, output);
            // Every branch converts with quality 75. An OutputFormatEnum value not listed here
            // writes nothing, though the path is still returned.
            switch (output)
            {
                case OutputFormatEnum.BMP:
                case OutputFormatEnum.PNG:
                    ImageProcessHelper.ConvertImage(oldPath, path, 75);
                    break;
                case OutputFormatEnum.TIF:
                    // Temp name example: a target of C:\out\scan_01.tif gives
                    // C:\out\scan_01_tmp.jpg. If ConvertToTif throws, the delete below is skipped
                    // and the temporary file remains.
                    var tmpPath = Path.GetDirectoryName(path) + @"\" + Path.GetFileNameWithoutExtension(path) + "_tmp.jpg";
                    ImageProcessHelper.ConvertImage(oldPath, tmpPath, 75);
                    var list = new List<string>();
                    list.Add(tmpPath);
                    IocContainer.Resolve<ICmConvertService>().ConvertToTif(list, path, (ProgressCallBack)null);
                    File.Delete(tmpPath);
                    break;
                case OutputFormatEnum.JPG:
                case OutputFormatEnum.PDFA1A:
                case OutputFormatEnum.PDFA1B:
                    var quality = 75;
                    ImageProcessHelper.ConvertImage(oldPath, path, quality);
                    break;
            }

            return path;
        }

        /// <summary>
        /// Same save as ImageOutputFormat but to a path the caller chooses. A zero pointer returns
        /// silently, without the error log.
        /// </summary>
        public void ImageOutputFormatWithNewPath(IntPtr oldPath, string newPath, OutputFormatEnum output, int xDpi, int yDpi)
        {
            if (oldPath == IntPtr.Zero) return;
            SaveImage(oldPath, newPath, output, xDpi, yDpi);
        }

        /// <summary>
        /// Resolves IFileExtension from the container on each call to get the extension for the
        /// output type. PathHelper then combines it with the folder, prefix and naming format, with
        /// both flags fixed to false here.
        /// </summary>
        private static string GetNewPath(string navigationPath, string prefix, NameFormatEnum nameFormat, OutputFormatEnum output)
        {
            var fileExtension = IocContainer.Resolve<IFileExtension>();
            var strExtensionName = fileExtension.GetExtensionNameFromType(output, false);
            var path = PathHelper.CreateFileFullPath(navigationPath, prefix, nameFormat, output, strExtensionName, false);
            return path;
        }

        private void SaveImage(IntPtr oldPath, string newPath, OutputFormatEnum output, int xDpi, int yDpi)
        {
            newPath = System.Text.Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(newPath));
            // Mirrors the switch in ImageOutputFormatByPath, but here the DPI values reach the
            // writer; every format is saved with quality 75.
            switch (output)
            {
                case OutputFormatEnum.BMP:
                case OutputFormatEnum.PNG:
                    CmImageHelper.mcvSaveImage(newPath, oldPath, xDpi, yDpi, 75, false);
                    break;
                case OutputFormatEnum.TIF:
                    // The source is first saved as a JPG next to newPath. That single file is
                    // converted into the TIF, and then the JPG is deleted.
                    var tmpPath = Path.GetDirectoryName(newPath) + @"\" + Path.GetFileNameWithoutExtension(newPath) + "_tmp.jpg";
                    CmImageHelper.mcvSaveImage(tmpPath, oldPath, xDpi, yDpi, 75, false);
                    var list = new List<string>();
                    list.Add(tmpPath);
                    IocContainer.Resolve<ICmConvertService>().ConvertToTif(list, newPath, (ProgressCallBack)null);
                    File.Delete(tmpPath);
                    break;
                case OutputFormatEnum.JPG:
                case OutputFormatEnum.PDFA1A:
                case OutputFormatEnum.PDFA1B:
                    var quality = 75;
                    CmImageHelper.mcvSaveImage(newPath, oldPath, xDpi, yDpi, quality, false);
                    break;
            }
        }
    }
}
