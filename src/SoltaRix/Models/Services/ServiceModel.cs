/*
 * Per-capture job record built from navigation and toolbar settings and passed through capture,
 * image processing and output. File paths are serialized by Newtonsoft, while native CmImage image
 * handles are marked JsonIgnore and released by this model's Dispose. Clone yields one copy per
 * detected page. In a clone, value fields and nested models are shared, the path lists are copied,
 * and the image handles are not carried over, so only the original releases them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;
using SoltaRix.Enums;
using SoltaRix.Enums.VP;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Models.ExecuteModel;
using SoltaRix.Models.VP;

namespace SoltaRix.Models.Services
{
    /// <summary>
    /// 一次拍照(或录像)的服务模型:从导航参数和工具栏参数生成,交给拍照、图像处理和输出
    /// </summary>
    public class ServiceModel : IDisposable
    {
        #region Properties

        /// <summary>
        /// 拍照得到的原图(临时)路径
        /// </summary>
        public string SrcPath { get; set; }

        /// <summary>
        /// 原图(CmImage 图像)
        /// </summary>
        [JsonIgnore]
        public IntPtr Src { get; set; }

        /// <summary>
        /// 最终输出路径
        /// </summary>
        public string DstPath { get; set; }

        /// <summary>
        /// 处理后的图片路径(每个裁切结果一个)
        /// </summary>
        public List<string> DstPathList { get; set; } = new List<string>();

        /// <summary>
        /// 处理后的图像(CmImage 图像,每个裁切结果一个)
        /// </summary>
        [JsonIgnore]
        public List<IntPtr> DstList { get; set; } = new List<IntPtr>();

        /// <summary>
        /// 显示用的图片路径
        /// </summary>
        public List<string> DisplayPathList { get; set; } = new List<string>();

        /// <summary>
        /// 书本左右页的图片路径
        /// </summary>
        public List<string> BookPagePathList { get; set; } = new List<string>();

        /// <summary>
        /// 副摄像头的原图路径
        /// </summary>
        public string SubCameraSrcPath { get; set; }

        /// <summary>
        /// 批注图层保存的路径
        /// </summary>
        public string StrokePath { get; set; }

        public string ChildPath { get; set; }

        /// <summary>
        /// 当前导航的文件夹
        /// </summary>
        public string CurrentNavigationFolderPath { get; set; }

        /// <summary>
        /// OCR 语言
        /// </summary>
        public string Language { get; set; }

        public NavigationEnum Navigation { get; set; }

        public ScanEnum ScanModel { get; set; }

        /// <summary>
        /// 拍照类型
        /// </summary>
        public CaptureType captureType { get; set; }

        /// <summary>
        /// 区域拍照的区域
        /// </summary>
        public Int32Rect AreaCaptureRect { get; set; }

        /// <summary>
        /// 输出 PDF 的压缩方式
        /// </summary>
        public SoltaRix.Enums.SubWindows.CompressionEnum CompressionType { get; set; }

        public bool IsImage { get; set; }

        public bool IsHideInList { get; set; }

        public bool IsMulitMode { get; set; }

        public bool IsCaptureWithAnnotation { get; set; }

        public bool IsManualCropping { get; set; }

        public bool IsPunchHoleRemoval { get; set; }

        public bool IsEdgeRestore { get; set; }

        public bool IsAutoRotate { get; set; }

        public bool IsRemoveFinger { get; set; }

        public bool IsNeedTextEnhancement { get; set; }

        public bool IsUseBookDoubleStretch { get; set; }

        public bool IsOpenSubCamera { get; set; }

        public int CenterLine { get; set; }

        public int BookAngle { get; set; }

        /// <summary>
        /// 视频旋转角度(0..360)
        /// </summary>
        public int VideoAngle { get; set; }

        /// <summary>
        /// SDL 渲染的旋转/翻转
        /// </summary>
        public P4WRateEnum SDLRotate { get; set; }

        public int xDPI { get; set; }

        public int yDPI { get; set; }

        public double SubCameraTopX { get; set; }

        public double SubCameraTopY { get; set; }

        /// <summary>
        /// 多裁切时的文件名
        /// </summary>
        public string MultiCroppingFileName { get; set; }

        /// <summary>
        /// Shared by reference with every clone.
        /// </summary>
        public WatermarkParameterModel WatermarkParameter { get; set; }

        /// <summary>
        /// 打码区域(图片坐标),拍照前由 UpdateServiceModel 填写
        /// </summary>
        public List<MosaicModelRect> MosaicRectList { get; set; }

        /// <summary>
        /// Shared by reference with every clone.
        /// </summary>
        public ServiceCroppingNormalModel CroppingModel { get; set; }

        public ServiceCroppingNormalModel SubCroppingModel { get; set; }

        public ServiceCorppingBookModel BookCorpping { get; set; }

        public ServiceOutputImageModel OutputInfo { get; set; }

        #endregion

        #region Method

        /// <summary>
        /// 复制一份(每个检测到的页一份);图像句柄不复制
        /// </summary>
        /// <returns></returns>
        public ServiceModel Clone()
        {
            // MemberwiseClone is shallow: the watermark, mosaic list, cropping models, book
            // cropping and output info remain shared, so changing them through a clone also
            // changes the original.
            var clone = (ServiceModel)MemberwiseClone();
            // A zero Src and a fresh DstList keep the clone's Dispose from releasing images the
            // original holds; otherwise the same handle would be released twice.
            clone.Src = IntPtr.Zero;
            clone.DstList = new List<IntPtr>();
            // The path lists are copied so that adding a page path to a clone does not grow the
            // original. A null list set from outside makes this throw.
            clone.DstPathList = DstPathList.ToList();
            clone.DisplayPathList = DisplayPathList.ToList();
            clone.BookPagePathList = BookPagePathList.ToList();
            return clone;
        }

        /// <summary>
        /// 释放原图和处理后的图像
        /// </summary>
        public void Dispose()
        {
            // Src is reset to zero after release, so a second Dispose skips it.
            if (Src != IntPtr.Zero)
            {
                CmImageHelper.mcvReleaseImage(Src);
                Src = IntPtr.Zero;
            }

            // Zero handles are skipped.
            foreach (var dst in DstList.Where(d => d != IntPtr.Zero))
            {
                CmImageHelper.mcvReleaseImage(dst);
            }

            // Clearing the list means a repeated Dispose releases nothing again.
            DstList.Clear();
        }

        #endregion
    }
}
