/*
 * Prepares a capture in three ordered steps on one service model. First it computes point
 * positions from the cropping rectangles, then it applies the preview rotate transform, and last
 * it crops the source image. The cropping step returns the list of image infos handed back to the
 * caller.
 */
using SoltaRix.Helpers;
using SoltaRix.Helpers.ImageManager;
using SoltaRix.Models.Services;
using System.Collections.Generic;

namespace SoltaRix.Services.Navigation
{
    public class NavigationBeforeProcess : INavigationBeforeProcess
    {

        /// <summary>
        /// 拍摄前的预处理
        /// </summary>
        /// <param name="serviceModel"></param>
        /// <param name="previewWidth"></param>
        /// <param name="previewHeight"></param>
        /// <returns></returns>
        public List<ImageInfoModel> BeforeProcess(ServiceModel serviceModel, double previewWidth, double previewHeight, bool isNeedConvertA5 = false)
        {
            //计算坐标

            PointHelper.CalPointPostion(serviceModel.CroppingModel.ListRect, serviceModel);
            //对预览图进行Transform
            ImageProcessHelper.Capture_Rotate4Prview(serviceModel);
            //拍摄     
            var inputPath = ImageProcessHelper.Cropping(serviceModel, serviceModel.CroppingModel, serviceModel.Src, serviceModel.IsManualCropping, serviceModel.IsPunchHoleRemoval, serviceModel.DisplayPathList.Count > 0 ? serviceModel.DisplayPathList[0] : null);

            // The first display path is passed as the last cropping argument, or null when the
            // display path list is empty.
            return inputPath;
        }
    }
}
