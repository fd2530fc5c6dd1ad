/*
 * Builds the ServiceModel a capture runs on and fills its cropping rectangles from the live camera
 * state. CreateServiceModel copies the navigation settings first and the toolbar settings second.
 * It logs and swallows any exception, so a failure can return a partly filled model.
 * SetCroppingRect and SetSubCroppingRect are called separately on an existing model and read the
 * video manager view model through ViewModelLocator. When no detected rectangle is used, they fall
 * back to a single rectangle covering the whole frame at the device's current resolution.
 */
using SoltaRix.Enums;
using SoltaRix.Helpers;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.Services;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.ViewModels.VideoManager;
using System.Collections.Generic;
using SoltaRix.Helpers.CmImage;
using System;

namespace SoltaRix.Services.Navigation
{
    public class ServiceModelFactory : IServiceModelFactory
    {
        public ServiceModel CreateServiceModel(NavigationEnum navigaionEunm, NavigationParameterModel navigationParameter, ToolBarParameterModel toolBarParameter, string srcPath = "")
        {
            // The model is created outside the try, so a partly filled one is still returned when
            // a step throws.
            var service = new ServiceModel();
            try
            {
                MToolkit.Log.LogHelper.LogInfo("UpdateServiceFormNavigationParameter");
                UpdateServiceFormNavigationParameter(service, navigaionEunm, navigationParameter, srcPath);
                MToolkit.Log.LogHelper.LogInfo("UpdateServiceFormToolBarParameter");
                UpdateServiceFormToolBarParameter(service, toolBarParameter);
            }
            catch (Exception ex)
            {
                // An exception in the navigation step also skips the toolbar step, leaving those
                // fields at their defaults.
                MToolkit.Log.LogHelper.LogError(ex);
            }
            return service;
        }

        private void UpdateServiceFormNavigationParameter(ServiceModel service, NavigationEnum navigaionEunm, NavigationParameterModel navigationParameter, string srcPath = "")
        {
            var childPath = navigationParameter.ChildPath;
            // With no explicit source path, a temporary path is built from the navigation kind and
            // the child path's file name without extension. For example, "C:\scans\page.jpg"
            // becomes "page".
            if (string.IsNullOrEmpty(srcPath))
            {
                if (!string.IsNullOrEmpty(childPath))
                    childPath = System.IO.Path.GetFileNameWithoutExtension(childPath);
                service.SrcPath = PathHelper.CreateSrcTempleImageFilePath(navigaionEunm, childPath);
            }
            else
            {
                service.SrcPath = srcPath;
            }

            // ChildPath holds the trimmed name only when srcPath was empty; with an explicit
            // srcPath it keeps the raw value from the parameters.
            service.ChildPath = childPath;
            // These objects must exist before the settings below are written into them; without
            // them, assigning CroppingModel.Cropping would throw.
            service.SubCroppingModel = new ServiceCroppingNormalModel();
            service.CroppingModel = new ServiceCroppingNormalModel();
            service.BookCorpping = new ServiceCorppingBookModel();
            service.OutputInfo = new ServiceOutputImageModel();

            // Language stays unset when no language option is selected.
            if (navigationParameter.SelectLanguageOption != null)
            {
                service.Language = navigationParameter.SelectLanguageOption.DisplayKey;
            }

            service.Navigation = navigaionEunm;
            // Scan, Cropping, NameFormat, OutputFormat and ImageSetting must be non-null. A null
            // one throws here, and the exception is caught in CreateServiceModel.
            service.ScanModel = navigationParameter.Scan.ScanMode;
            service.IsEdgeRestore = navigationParameter.EdgeRestore;
            service.IsPunchHoleRemoval = navigationParameter.PunchHoleRemovalIsChecked;
            service.IsAutoRotate = navigationParameter.AutoRotate;
            service.IsRemoveFinger = navigationParameter.RemoveFinger;
            // The same cropping mode goes to both the normal and the book cropping models.
            service.CroppingModel.Cropping = navigationParameter.Cropping.CroppingMode;
            service.BookCorpping.Cropping = navigationParameter.Cropping.CroppingMode;
            service.OutputInfo.NameFormat = navigationParameter.NameFormat.NameFormatMode;
            service.OutputInfo.OutputFormat = navigationParameter.OutputFormat.OutputFormatMode;
            service.OutputInfo.Prefix = navigationParameter.Prefix;
            service.OutputInfo.ImageSetting = navigationParameter.ImageSetting.ImageSettingMode;

            // The output folder is taken from the navigation view registered for this kind, not
            // from the parameters passed in.
            service.CurrentNavigationFolderPath = NavigationHelper.GetNavigationViewByEnum(navigaionEunm).FolderParameter.CurrentFolderPath;
            service.IsNeedTextEnhancement = navigationParameter.IsNeedEnhancement;
            service.IsUseBookDoubleStretch = navigationParameter.IsUseBookDoubleStretch;
            service.CenterLine = navigationParameter.CenterLine;
            service.BookAngle = navigationParameter.BookAngle;
        }

        private void UpdateServiceFormToolBarParameter(ServiceModel service, ToolBarParameterModel toolBarParameter)
        {
            // A negative angle gets 360 added once, e.g. -90 becomes 270. An angle below -360
            // stays negative (-450 gives -90), and positive values pass through unchanged. The int
            // cast drops any fractional part toward zero.
            var angle = toolBarParameter.Angle;
            if (angle < 0)
                angle = 360 + angle;
            service.VideoAngle = (int)angle;
            service.IsManualCropping = toolBarParameter.IsManualCropping;
            service.IsOpenSubCamera = toolBarParameter.IsOpenSubCamera;
            // A new watermark object is filled through Copy instead of assigning the toolbar's
            // instance.
            service.WatermarkParameter = new Models.ExecuteModel.WatermarkParameterModel();
            service.WatermarkParameter.Copy(toolBarParameter.Watermark);
        }

        public void SetCroppingRect(ServiceModel serviceModel)
        {
            MToolkit.Log.LogHelper.LogInfo("Set Cropping Rect");
            var videoManagerVm = ViewModelLocator.GetInstance().VideoManagerViewModel;
            // Rectangles detected in the preview are used only for automatic desktop cropping with
            // manual cropping off. Every other case starts from one full-frame rectangle of the
            // main device.
            if (serviceModel.CroppingModel.Cropping == CroppingEnum.AutomaticDesktop && !serviceModel.IsManualCropping)
            {
                serviceModel.CroppingModel.ListRect = videoManagerVm.GetCroppingPosFromPreview();
            }
            else
            {
                GetCroppingRect(serviceModel, videoManagerVm);
            }

            // In manual mode the full-frame list stays in place, and the four corners are
            // overwritten with the frame the user placed on the visualizer.
            if (serviceModel.IsManualCropping)
            {
                //手动裁切:用户在画视格上放置的裁切框
                var frame = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.CurVisualModel.CroppingModel;
                serviceModel.CroppingModel.LeftTopPointX = frame.LeftTopPointX;
                serviceModel.CroppingModel.LeftTopPointY = frame.LeftTopPointY;
                serviceModel.CroppingModel.RightTopPointX = frame.RightTopPointX;
                serviceModel.CroppingModel.RightTopPointY = frame.RightTopPointY;
                serviceModel.CroppingModel.RightBottomPointX = frame.RightBottomPointX;
                serviceModel.CroppingModel.RightBottomPointY = frame.RightBottomPointY;
                serviceModel.CroppingModel.LeftBottomPointX = frame.LeftBottomPointX;
                serviceModel.CroppingModel.LeftBottomPointY = frame.LeftBottomPointY;
            }
        }
        /// <summary>
        /// Fills the sub camera's cropping rectangles and reports through isSuccess whether any
        /// were detected. The frame size is the sub device's current resolution, with the main
        /// device's value used for whichever of width or height is 0.
        /// </summary>
        public void SetSubCroppingRect(ServiceModel serviceModel, bool IsNeedCroping, ref bool isSuccess)
        {
            var videoManagerVm = ViewModelLocator.GetInstance().VideoManagerViewModel;
            var list = videoManagerVm.GetSubDeviceCroppingPos();
            int Width = videoManagerVm.SubDevice.CurrentResolution.Width != 0 ? videoManagerVm.SubDevice.CurrentResolution.Width : videoManagerVm.MainDeviceScene.CurrentResolution.Width;
            int Height = videoManagerVm.SubDevice.CurrentResolution.Height != 0 ? videoManagerVm.SubDevice.CurrentResolution.Height : videoManagerVm.MainDeviceScene.CurrentResolution.Height;
            // With no detection (null or empty list), isSuccess is false and one frame-sized
            // rectangle is stored. For example, 1920×1080 gives corners (0,0), (1920,0),
            // (1920,1080) and (0,1080).
            if (list == null || list.Count <= 0)
            {
                isSuccess = false;
                var model = serviceModel.SubCroppingModel;
                var lisRect = new List<MRectR>();
                lisRect.Add(new MRectR { Angle = 0, Points = new MPoint[] { new MPoint() { X = 0, Y = 0 }, new MPoint() { X = Width, Y = 0 }, new MPoint() { X = Width, Y = Height }, new MPoint() { X = 0, Y = Height } } });
                model.ListRect = lisRect;
            }
            else
            {
                isSuccess = true;
                // When enlargement is requested, each detected rectangle is grown outward by one
                // eighth of its width and height at each corner. Otherwise the detected list is
                // stored as it is.
                if (IsNeedCroping)
                {
                    List<MRectR> listtemp = new List<MRectR>();
                    foreach (var item in list)
                    {
                        var temp = new MRectR();
                        temp.Angle = item.Angle;
                        temp.Points = new MPoint[4];
                        // Width is measured from corners 0 and 1 and height from corners 0 and 2.
                        // The moves below follow the corner order left-top, right-top,
                        // right-bottom, left-bottom.
                        var curWidth = Math.Abs(item.Points[1].X - item.Points[0].X);
                        var curHeight = Math.Abs(item.Points[2].Y - item.Points[0].Y);
                        // A corner moves only if both of its new coordinates stay strictly inside
                        // the frame; otherwise it keeps its detected position while other corners
                        // may still move. Example with width 400 and height 200: left-top (100,40)
                        // moves by (50,25) to (50,15). At (30,40) the check 30-50>0 fails, so that
                        // corner stays.
                        if (item.Points[0].X - curWidth / 8 > 0 && item.Points[0].Y - curHeight / 8 > 0)
                        {
                            temp.Points[0].X = item.Points[0].X - curWidth / 8;
                            temp.Points[0].Y = item.Points[0].Y - curHeight / 8;
                        }
                        else
                        {
                            temp.Points[0].X = item.Points[0].X;
                            temp.Points[0].Y = item.Points[0].Y;
                        }
                        if (item.Points[1].X + curWidth / 8 < Width && item.Points[1].Y - curHeight / 8 > 0)
                        {
                            temp.Points[1].X = item.Points[1].X + curWidth / 8;
                            temp.Points[1].Y = item.Points[1].Y - curHeight / 8;
                        }
                        else
                        {
                            temp.Points[1].X = item.Points[1].X;
                            temp.Points[1].Y = item.Points[1].Y;
                        }
                        if (item.Points[2].X + curWidth / 8 < Width && item.Points[2].Y + curHeight / 8 < Height)
                        {
                            temp.Points[2].X = item.Points[2].X + curWidth / 8;
                            temp.Points[2].Y = item.Points[2].Y + curHeight / 8;
                        }
                        else
                        {
                            temp.Points[2].X = item.Points[2].X;
                            temp.Points[2].Y = item.Points[2].Y;
                        }
                        if (item.Points[3].X - curWidth / 8 > 0 && item.Points[3].Y + curHeight / 8 < Height)
                        {
                            temp.Points[3].X = item.Points[3].X - curWidth / 8;
                            temp.Points[3].Y = item.Points[3].Y + curHeight / 8;
                        }
                        else
                        {
                            temp.Points[3].X = item.Points[3].X;
                            temp.Points[3].Y = item.Points[3].Y;
                        }
                        listtemp.Add(temp);
                    }
                    serviceModel.SubCroppingModel.ListRect = listtemp;
                }
                else
                {
                    serviceModel.SubCroppingModel.ListRect = list;
                }

            }

        }


        /// <summary>
        /// Replaces the model's rectangle list with one zero-angle rectangle covering the main
        /// device's current resolution, corners starting at the origin and going clockwise.
        /// </summary>
        public void GetCroppingRect(ServiceModel serviceModel, VideoManagerViewModel videoManagerVm)
        {
            var model = serviceModel.CroppingModel;
            var list = new List<MRectR>();
            list.Add(new MRectR { Angle = 0, Points = new MPoint[] { new MPoint() { X = 0, Y = 0 }, new MPoint() { X = videoManagerVm.MainDeviceScene.CurrentResolution.Width, Y = 0 }, new MPoint() { X = videoManagerVm.MainDeviceScene.CurrentResolution.Width, Y = videoManagerVm.MainDeviceScene.CurrentResolution.Height }, new MPoint() { X = 0, Y = videoManagerVm.MainDeviceScene.CurrentResolution.Height } } });
            model.ListRect = list;
        }

        private MRectR GetDefaultMRectR(int Width, int Height)
        {
            MRectR curRect;
            curRect = new MRectR { Angle = 0, Points = new MPoint[] { new MPoint() { X = 0, Y = 0 }, new MPoint() { X = Width, Y = 0 }, new MPoint() { X = Width, Y = Height }, new MPoint() { X = 0, Y = Height } }
};
            return curRect;
        }
    }
}
