using System.Collections.Generic;
using SoltaRix.Helpers.ImageManager;
using SoltaRix.Models.Services;

namespace SoltaRix.Services.Navigation
{
    /// <summary>
    /// 导航栏命令 抓拍后处理
    /// </summary>
    public interface INavigationBeforeProcess
    {
        /// <summary>
        /// 返回后处理后的图像路径
        /// </summary>
        List<ImageInfoModel> BeforeProcess(ServiceModel serviceModel, double previewWidth,
            double previewHeight, bool isNeedConvertA5 = false);
    }
}
