/*
 * Contract for turning a list of source paths into an export at a destination path in a chosen
 * output format, reporting success as a bool.
 */
using System.Collections.Generic;
using System.Windows;
using SoltaRix.Enums;
using SoltaRix.Models.Services;

namespace SoltaRix.Services
{

    /// <summary>
    /// 导出pdf、word、excel、jpg
    /// msexcel图像输出是专用的
    /// </summary>
    public interface IExportNoneImage
    {
        /// <summary>
        /// The optional arguments default to isIHQC false, Standard compression, no view model,
        /// type 0 and an empty voicePath, so callers may pass only the leading ones.
        /// </summary>
        bool Export(string GUID, NavigationEnum nagivation,
            NavigationEnum hotkeyItemNagivation, List<string> srcPathList,
            OutputFormatEnum outputFormat, string desPath,
            string language, Window view, ServiceModel service, bool isIHQC = false, Enums.SubWindows.CompressionEnum compressionType = Enums.SubWindows.CompressionEnum.Standard, ViewModels.VideoManager.VideoManagerViewModel videoManagerViewModel = null, int type = 0, string voicePath = "");
    }
}
