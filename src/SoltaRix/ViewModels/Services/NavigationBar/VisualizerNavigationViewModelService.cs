/*
 * Runs visualizer capture and screen recording. A capture registers preview items in the folder
 * list, writes the raw frame to the model's SrcPath, and then queues each model for a background
 * worker. That worker merges strokes, crops, applies image settings and writes the chosen output
 * format. BeforeCapture, CaptureM and AfterCapture run in that order for one shot. AfterCapture
 * matches the model's DstPathList against the static folderView_ItemList that CreatePreviewModel
 * filled, and hands models to SingleCapture, whose queue ImageProcessThread_DoWork drains.
 * StartVideoDesk and StopVideoDesk bracket a native screen recording and share recordItemKey and a
 * countdown worker.
 */
#region using
using Newtonsoft.Json;
using SDL2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.ViewModels.VideoManager;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using CmConvertService;
using CmConvertService.ConvertProcessCallBack;
using CmOcrService;
using CmOcrService.Enum;
using CmOcrService.OcrProcessCallBack;
using SoltaRix.Converters;
using SoltaRix.Enums;
using SoltaRix.Enums.NavigationBar;
using SoltaRix.EventHandlers;
using SoltaRix.EventHandlers.Folder;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Helpers.Algorithms;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Helpers.ImageManager;
using SoltaRix.Helpers.WindowsAPI;
using SoltaRix.Models.FolderView;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.Services;
using SoltaRix.Models.VideoManager;
using SoltaRix.Models.Visualizer;
using SoltaRix.Services.Navigation;
using ImageCompressionEnum = CmConvertService.Enum.ImageCompressionEnum;
using VP = SoltaRix.Enums.VP;


#endregion

namespace SoltaRix.ViewModels.Services.NavigationBar
{
    /// <summary>
    /// All state lives in static fields, so every capture and recording in the process shares the
    /// same pending-item map and processing queue.
    /// </summary>
    public class VisualizerNavigationViewModelService
    {
        /// <summary>
        /// Maps each preview path (the value added to a model's DstPathList) to the folder item
        /// keys created for it. CreatePreviewModel fills it and AfterCapture reads and prunes it.
        /// Keys must be unique, because Dictionary.Add throws on a repeated path.
        /// </summary>
        private static readonly Dictionary<string, List<string>> folderView_ItemList = new Dictionary<string, List<string>>();
        /// <summary>
        /// Queue of source paths waiting to be processed. ImageProcessThread_DoWork always takes
        /// index 0 and keeps looping while the list is non-empty. Adds and takes happen under a
        /// lock on this list.
        /// </summary>
        private static readonly List<string> singleProcessPathList = new List<string>();
        /// <summary>
        /// Pairs each queued ServiceModel with its folder item keys. The worker finds the entry
        /// whose SrcPath equals the head of singleProcessPathList and removes it in its finally
        /// block, just before disposing the model.
        /// </summary>
        private static readonly Dictionary<ServiceModel, List<string>> singleProcessObjectList = new Dictionary<ServiceModel, List<string>>();

        /// <summary>
        /// Folder item key of the recording in progress. StartVideoDesk sets it, and
        /// StopVideoDesk's continuation reads it to end the item's progress state and load its file
        /// size; starting another recording overwrites it.
        /// </summary>
        private static string recordItemKey;
        #region Visualizer Event

        /// <summary>
        /// Prepares the model for one capture. Returns false if UpdateServiceModel rejects the
        /// model or if any step throws; the exception is only logged. The order matters:
        /// CreatePreviewModel counts the crop rectangles that SetCroppingRect fills in, and
        /// AfterCapture later depends on the preview entries it registers.
        /// </summary>
        internal static bool BeforeCapture(ServiceModel serviceModel, VisualizerNavigationViewModel visualizerVM)
        {
            try
            {
                LogHelper.LogInfo("BeforeCapture");
                List<string> fpList = new List<string>();
                // Record and StopMotion each take their own name format from the visualizer
                // parameters; other capture types keep the format already on the model.
                if (serviceModel.captureType == VP.CaptureType.Record)
                    serviceModel.OutputInfo.NameFormat = visualizerVM.VisualizerParameter.RecordNameFormat.NameFormatMode;
                else if (serviceModel.captureType == VP.CaptureType.StopMotion)
                    serviceModel.OutputInfo.NameFormat = visualizerVM.VisualizerParameter.NameFormatForSM.NameFormatMode;

                // UpdateServiceModel takes the model by ref, so it can replace the instance; every
                // later step works on whatever instance it leaves behind.
                if (!visualizerVM.UpdateServiceModel(ref serviceModel)) return false;
                serviceModel.SDLRotate = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.GetSDLRotate();
                IocContainer.Resolve<IServiceModelFactory>().SetCroppingRect(serviceModel);
                serviceModel.IsImage = FileHelper.CheckIsImage(serviceModel);
                // Multi-mode is copied only for DesktopDetect. When it is set, AddItemInFolderList
                // publishes a MultiCaptureAddItemEvent for each item it adds.
                if (serviceModel.captureType == VP.CaptureType.DesktopDetect)
                {
                    serviceModel.IsMulitMode = visualizerVM.VisualizerParameter.IsMultiMode;
                }
                LogHelper.LogInfo("Create Preview Model");
                // Adds one folder entry per crop rectangle, or one entry if there are none; each
                // entry appends a preview path to DstPathList.
                CreatePreviewModel(serviceModel);
                // The sub-camera output path is fixed here, before CaptureM writes the PIP
                // sub-camera frame to it.
                serviceModel.SubCameraSrcPath = PathHelper.CreateDstTempleImageFilePath(NavigationEnum.Visualizer, "");
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs once CaptureM has written the frame(s). Walks the model's DstPathList and, for each
        /// preview path still registered in folderView_ItemList, either queues processing or closes
        /// the folder item. Paths that are not found are skipped, because FirstOrDefault over the
        /// dictionary returns a default pair whose Key is null.
        /// </summary>
        internal static void AfterCapture(ServiceModel serviceModel, VisualizerNavigationViewModel visualizerVM)
        {
            LogHelper.LogInfo("After Capture");
            // Re-enables capture asynchronously on the UI thread; the worker turns the button off
            // again while it processes each queued item.
            ApplicationHelper.BeginInvoke(new Action(() =>
            {
                visualizerVM.CaptureButtonIsEnable = true;
                CommandManager.InvalidateRequerySuggested();
            }));
            int i = serviceModel.DstPathList.Count;
            List<string> tempList = new List<string>();
            for (int k = 0; k < i; k++)
            {
                string dstPath = serviceModel.DstPathList[k];
                KeyValuePair<string, List<string>> model = folderView_ItemList.FirstOrDefault(x => x.Key == dstPath);
                if (string.IsNullOrEmpty(model.Key))
                {
                    continue;
                }
                
                // DesktopDetect leaves several semicolon-separated source paths in SrcPath, one
                // per preview item, and item k is processed on a clone that carries only the k-th
                // path. Example: SrcPath a;b with three preview paths queues clones for a and b,
                // then finishes and deletes the third folder item.
                if (serviceModel.captureType == VP.CaptureType.DesktopDetect)
                {
                    ServiceModel singleVM = serviceModel.Clone();
                    string[] srcPaths = singleVM.SrcPath.Split(';');
                    if (srcPaths.Count() > k)
                    {
                        singleVM.SrcPath = srcPaths[k];
                        SingleCapture(visualizerVM, singleVM, model.Value);
                    }
                    else
                    {
                        // There is no captured file for this item, so on the UI thread,
                        // synchronously, it is marked finished and then deleted from the folder
                        // view.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            EventAggregator<FolderEndItemProcessEventArg>.Instance.Publish(null, new FolderEndItemProcessEventArg(model.Value[0], true));
                            EventAggregator<FolderDeleteItemEventArg>.Instance.Publish(null, new FolderDeleteItemEventArg(model.Value[0]) { ItemPath = null });
                        });
                    }
                }
                else
                {
                    // Other capture types keep a single SrcPath. Only the first preview item is
                    // queued with the model itself; any further items, such as extra crop
                    // rectangles, are finished and removed.
                    if (k == 0)
                        SingleCapture(visualizerVM, serviceModel, model.Value);
                    else
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            EventAggregator<FolderEndItemProcessEventArg>.Instance.Publish(null, new FolderEndItemProcessEventArg(model.Value[0], true));
                            EventAggregator<FolderDeleteItemEventArg>.Instance.Publish(null, new FolderDeleteItemEventArg(model.Value[0]) { ItemPath = null });
                        });
                }
                // Handled keys are collected here and removed after the loop, so a later capture
                // no longer finds these preview paths.
                tempList.Add(model.Key);
            }

            tempList.ForEach(item => folderView_ItemList.Remove(item));
            tempList.Clear();
        }

        /// <summary>
        /// Enqueues a model with its folder item keys, then starts the background worker only if it
        /// is idle. A worker that is already running still picks up the new entry, because its loop
        /// re-checks the queue length after each item. Dictionary.Add throws if the model is
        /// already a key.
        /// </summary>
        private static void SingleCapture(VisualizerNavigationViewModel visualizerVm, ServiceModel serviceModel, List<string> fpList)
        {
            LogHelper.LogInfo("Add image Prcess");
            // Both collections are updated under the same lock the worker uses to read them, so a
            // queued path always has its model entry when the worker looks it up.
            lock (singleProcessPathList)
            {
                singleProcessPathList.Add(serviceModel.SrcPath);
                singleProcessObjectList.Add(serviceModel, fpList);
            }
            if (!visualizerVm.ImageProcessThread.IsBusy)
            {
                // IsImageProcess is raised before RunWorkerAsync; ImageProcessThread_DoWork clears
                // it again once the queue is empty.
                visualizerVm.IsImageProcess = true;
                visualizerVm.ImageProcessThread.RunWorkerAsync(visualizerVm);
            }
        }
        #endregion

        #region Capture

        /// <summary>
        /// Grabs the whole screen into SrcPath as a JPEG, then loads it back as a frozen
        /// BitmapImage and passes it to FileToIconConverter as the source image.
        /// </summary>
        private static void CropScreen(ServiceModel serviceModel)
        {
            LogHelper.LogInfo("Screen Capture");
            //Capture the Screen
            Bitmap bitmap = ImageProcessHelper.GetScreenCapture();
            // File.Create overwrites any existing file at SrcPath; the bitmap is disposed once it
            // has been written.
            using (FileStream fileStream = File.Create(serviceModel.SrcPath))
            {
                ImageFormat imageFormat = ImageFormat.Jpeg;
                bitmap.Save(fileStream, imageFormat);
                bitmap.Dispose();
            }

            BitmapImage tempImg = new BitmapImage();
            tempImg.BeginInit();

            // OnLoad decodes the whole image during EndInit, so the MemoryStream can be disposed
            // right after. Reading the bytes into memory first also leaves the JPEG file itself
            // unlocked.
            tempImg.CacheOption = BitmapCacheOption.OnLoad;
            using (Stream s = new MemoryStream(File.ReadAllBytes(serviceModel.SrcPath)))
            {
                tempImg.StreamSource = s;
                tempImg.EndInit();
                // Freezing makes the image read-only and usable from threads other than the one
                // that created it.
                tempImg.Freeze();
            }
            if (tempImg != null) FileToIconConverter.SetSrcImageSouce(tempImg);
        }

        #region capture events

        /// <summary>
        /// Writes the raw capture for the model's capture type to SrcPath; for annotation or PIP it
        /// also writes an overlay image to StrokePath. The capture button is first disabled
        /// synchronously on the UI thread, and turning it back on is left to AfterCapture and the
        /// processing worker. Exceptions are logged and become a false return.
        /// </summary>
        internal static bool CaptureM(ServiceModel serviceModel, VisualizerNavigationViewModel visualizerVM)
        {
            ApplicationHelper.Invoke(new Action(() =>
            {
                visualizerVM.CaptureButtonIsEnable = false;
            }));
            try
            {
                // The shutter sound starts first; PlayAudio returns without waiting for it to
                // finish.
                PlayAudio();
                bool flag = false;
                if (serviceModel.captureType == VP.CaptureType.Normal ||
                    serviceModel.captureType == VP.CaptureType.StopMotion ||
                    serviceModel.captureType == VP.CaptureType.ManualDetect)
                {
                    PathHelper.CreateDstTempleImageFilePath(NavigationEnum.Visualizer, string.Empty);
                    // Annotation capture on a Normal shot: the renderer saves the frame to
                    // SrcPath, then the UI thread captures the drawing layer into a new GUID-named
                    // PNG under the temp folder's navigation\process directory.
                    // CombonieStrokeImage later blends SrcPath with StrokePath.
                    if (serviceModel.IsCaptureWithAnnotation && serviceModel.captureType == VP.CaptureType.Normal)
                    {
                        LogHelper.LogInfo("Get Strokes");
                        int n = 0;
                        n = DeviceListOps.Instance.CurSelectedDevice.CurrentDevice.Key;
                        IRenderVisulizerOptionSvc rvos = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
                        rvos.SaveImage(n, serviceModel.SrcPath);

                        // Invoke waits for this block to run on the UI thread before the capture
                        // goes on, so the canvas capture calls are made before CaptureM continues.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            serviceModel.StrokePath = Path.Combine(Path.GetTempPath(), visualizerVM.Navigation.ToString(), "process", Guid.NewGuid() + ".png");
                            string folder = Path.GetDirectoryName(serviceModel.StrokePath);
                            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);

                            bool isPIP = ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsOpenPIP;
                            // With PIP open, the sub-camera canvas and the strokes are captured
                            // into two temporary files. getMixImage merges them into StrokePath,
                            // and the two intermediate files are then deleted.
                            if (isPIP)
                            {
                                string strokepath = PathHelper.CreateDstTemleFilePath(serviceModel);
                                string subImagePath = PathHelper.CreateDstTemleFilePath(serviceModel);

                                ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.CaputreSubCanvas(subImagePath);
                                ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.CaptureStroke(strokepath);
                                ImageProcessHelper.getMixImage(subImagePath, strokepath, serviceModel.StrokePath);

                                FileHelper.DeleteFile(strokepath);
                                FileHelper.DeleteFile(subImagePath);
                            }
                            else
                            {
                                ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.CaptureCanvas(serviceModel.AreaCaptureRect, false, serviceModel.StrokePath);
                            }
                        }));
                    }
                    else if (ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsOpenPIP
                        && serviceModel.captureType == VP.CaptureType.Normal)
                    {
                        LogHelper.LogInfo("Catpure main and sub camera");
                        int n = 0;
                        n = DeviceListOps.Instance.CurSelectedDevice.CurrentDevice.Key;
                        IRenderVisulizerOptionSvc rvos = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
                        rvos.SaveImage(n, serviceModel.SrcPath);

                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            serviceModel.StrokePath = Path.Combine(Path.GetTempPath(), visualizerVM.Navigation.ToString(), "process", Guid.NewGuid() + ".png");
                            string folder = Path.GetDirectoryName(serviceModel.StrokePath);
                            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.CaputreSubCanvas(serviceModel.StrokePath); //截取PIP小视频路径
                        }));
                    }
                    else
                    {
                        //main picture capture                        
                        visualizerVM.VideoManager.CaptureM(serviceModel.SrcPath, DeviceListOps.Instance.CurSelectedDevice.CurrentDevice);
                    }
                    //subcamera capture
                    if (ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsOpenPIP)
                    {
                        // Any PIP capture in this group also saves the sub-camera frame to the
                        // SubCameraSrcPath that BeforeCapture set.
                        DeviceModel subCurrentDeviceModel = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.PIPCamera.CurSubDevice;
                        visualizerVM.VideoManager.VisualSubCamCapture(serviceModel.SubCameraSrcPath, subCurrentDeviceModel);
                    }
                }
                else if (serviceModel.captureType == VP.CaptureType.MagicWriting)
                {
                    // MagicWriting hands SrcPath to AlgorithmHelper.Save_Hand_write as the output
                    // path.
                    AlgorithmHelper.Save_Hand_write(serviceModel.SrcPath);
                }
                else if (serviceModel.captureType == VP.CaptureType.CropScreen)
                {
                    CropScreen(serviceModel);
                }
                else if (serviceModel.captureType == VP.CaptureType.AeraCapture
                    || serviceModel.captureType == VP.CaptureType.UICapture)
                {
                    // Area and UI captures read the visualizer canvas on the UI thread; the second
                    // CaptureCanvas argument is true only for AeraCapture.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.CaptureCanvas(serviceModel.AreaCaptureRect,
                            serviceModel.captureType == VP.CaptureType.AeraCapture,
                            serviceModel.SrcPath);
                    }));
                }
                else if (serviceModel.captureType == VP.CaptureType.DesktopDetect)
                {
                    // The native call writes back into this buffer of 2048 characters. SrcPath is
                    // replaced with what it returns, and AfterCapture splits that on ';' into one
                    // path per item.
                    StringBuilder bufferPath = new StringBuilder(2048);
                    bufferPath.Append(serviceModel.SrcPath);
                    visualizerVM.VideoManager.CaptureToDesktopDetect(bufferPath, DeviceListOps.Instance.CurSelectedDevice.CurrentDevice);
                    serviceModel.SrcPath = bufferPath.ToString(); //Return all path ,include security path!
                    LogHelper.LogInfo("DesktopDetect Path;" + serviceModel.SrcPath);
                }

                return flag;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return false;
            }
        }

        /// <summary>After capture callback action, play the Audio.
        /// </summary>
        public static void PlayAudio()
        {
            LogHelper.LogInfo("Play Audio");
            // Audio plays only when IsCloseCameraAudio is 0; any other value keeps it silent. The
            // ICaptureAudioDisplay call runs on a newly started task.
            if (App.SoftwareModel.IsCloseCameraAudio == 0)
            {
                Task task = new Task(() =>
                {
                    var iad = ViewModelLocator.GetInstance().ICaptureAudioDisplay;
                    iad.AudioDisplay();
                });
                task.Start();
            }
        }

        #endregion

        /// <summary>
        /// Registers one folder entry per crop rectangle, or a single entry when the list is empty.
        /// Each entry maps its preview path to a one-element list holding the new folder item key.
        /// </summary>
        private static void CreatePreviewModel(ServiceModel serviceModel)
        {
            if (serviceModel.CroppingModel.ListRect.Count > 0)
            {
                foreach (MRectR rect in serviceModel.CroppingModel.ListRect)
                {
                    List<string> fpList = new List<string>();
                    folderView_ItemList.Add(AddItemInFolderList(serviceModel, fpList), fpList);
                }
            }
            else
            {
                List<string> fpList = new List<string>();
                folderView_ItemList.Add(AddItemInFolderList(serviceModel, fpList), fpList);
            }
        }

        /// <summary>
        /// Creates a folder item key from a new GUID and publishes the item unless IsHideInList is
        /// set. Then it appends the preview path derived from SrcPath to DstPathList and returns
        /// it. Hidden items still get a key and a preview path, so they still pass through
        /// AfterCapture and the worker.
        /// </summary>
        private static string AddItemInFolderList(ServiceModel serviceModel, List<string> fpList)
        {
            if (serviceModel.IsMulitMode)
            {
                EventAggregator<MultiCaptureAddItemEvent>.Instance.Publish(null, null);
            }
            string previewPath = "";
            previewPath = PathHelper.CreateDstTempleImageFilePath(serviceModel.SrcPath);
            string fpKey = Guid.NewGuid().ToString();
            if (!serviceModel.IsHideInList)
            {
                // Non-image output gets its destination file path here, so the published item
                // carries it; images publish whatever DstPath already holds.
                if (!serviceModel.IsImage)
                {
                    serviceModel.DstPath = PathHelper.CreateDstTemleFilePath(serviceModel);
                }
                EventAggregator<FolderAddItemEventArg>.Instance.Publish(null,
                    new FolderAddItemEventArg(fpKey) { IsImage = serviceModel.IsImage, ModelType = 1, IsProcess = true, ItemPath = serviceModel.DstPath });
            }
            serviceModel.DstPathList.Add(previewPath);
            fpList.Add(fpKey);
            return previewPath;
        }

        #region Image Process

        /// <summary>
        /// Transforms the native image in serviceModel.Src in stages: optional USB rotation, manual
        /// crop, mosaic, then image settings. After each stage that can change the image it saves
        /// to SrcPath with the model's DPI. When cropping or ImageSet produces a new buffer, the
        /// old Src is released before the new pointer is stored.
        /// </summary>
        public static void ProcessImage(ServiceModel serviceModel)
        {            
            // Rotation is skipped only for an annotation capture without cropping. Otherwise it
            // applies just to USB devices, and only to captures that are not UI, CropScreen or
            // area captures.
            if (!serviceModel.IsCaptureWithAnnotation || serviceModel.CroppingModel.Cropping != CroppingEnum.None) //save
            {
                if (serviceModel.captureType != VP.CaptureType.UICapture
                && serviceModel.captureType != VP.CaptureType.CropScreen
                && serviceModel.captureType != VP.CaptureType.AeraCapture
                && App.DevieStateEnum == VP.DevieStateEnum.USB)
                {
                    //USB
                    ImageProcessHelper.Capture_Rotate4Prview(serviceModel);
                }
            }

            #region  write DPI to image
            // Saves the current Src so the file matches before cropping; every later stage saves
            // with these same mcvSaveImage arguments.
            CmImageHelper.mcvSaveImage(serviceModel.SrcPath, serviceModel.Src, serviceModel.xDPI, serviceModel.yDPI, 75, false);
            #endregion
            if (serviceModel.IsManualCropping)
            {
                if (serviceModel.CroppingModel.ListRect != null && serviceModel.CroppingModel.ListRect.Count > 0)
                {
                    // Goes on only when at most four points of the first rectangle sit at (0,0).
                    // CalPointPostion runs first, then the adjustment for the render mode moves
                    // CroppingModel's corner points before Cropping reads them.
                    if (serviceModel.CroppingModel.ListRect[0].Points.Count(q=>q.X==0 && q.Y == 0) <= 4)
                    {
                        PointHelper.CalPointPostion(serviceModel.CroppingModel.ListRect, serviceModel);
                        if (App.RenderMode == SRenderMode.SDL2)
                        {
                            FixManualCropPoint(serviceModel);
                        }
                        else
                        {
                            FixManualCropPointBySoftRender(serviceModel);
                        }
                        // Passes the first DisplayPathList entry, or null when the list is empty;
                        // only the first image returned is used.
                        List<ImageIntPtrInfoModel> images = ImageProcessHelper.Cropping(serviceModel.CroppingModel,
                             serviceModel.Src,
                             serviceModel.IsManualCropping,
                             serviceModel.IsPunchHoleRemoval,
                             serviceModel.DisplayPathList.Count > 0 ? serviceModel.DisplayPathList[0] : null,
                             serviceModel.CroppingModel.Cropping);
                        if (images != null && images.Count > 0)
                        {
                            ImageIntPtrInfoModel imageInfo = images.First();
                            // Src is swapped only when both pointers are non-zero; otherwise the
                            // uncropped image is kept.
                            if (imageInfo.Image != IntPtr.Zero && serviceModel.Src != IntPtr.Zero)
                            {

                                #region  write DPI to image
                                CmImageHelper.mcvSaveImage(serviceModel.SrcPath, imageInfo.Image, serviceModel.xDPI, serviceModel.yDPI, 75, false);
                                #endregion

                                CmImageHelper.mcvReleaseImage(serviceModel.Src);
                                serviceModel.Src = imageInfo.Image;
                            }
                        }
                    }
                }
            }
            // Mosaic rectangles are applied to Src first, then ImageSet builds the image for the
            // selected image setting.
            ImageProcessHelper.ImageSetForMultiMosaic(serviceModel.Src, serviceModel.MosaicRectList);
            IntPtr newImg = ImageProcessHelper.ImageSet(serviceModel.Src, serviceModel.OutputInfo.ImageSetting);
            if (newImg != IntPtr.Zero && serviceModel.Src != IntPtr.Zero)
            {
                //打码时 ImageSet 返回的就是原图,不释放
                if (newImg != serviceModel.Src)
                {
                    CmImageHelper.mcvReleaseImage(serviceModel.Src);
                    serviceModel.Src = newImg;
                }

                #region  write DPI to image
                CmImageHelper.mcvSaveImage(serviceModel.SrcPath, serviceModel.Src, serviceModel.xDPI, serviceModel.yDPI, 75, false);
                #endregion
            }
        }
        /// <summary>
        /// Maps the SDL-rendered crop corners from window coordinates to source-image pixels, on
        /// the UI thread. Corners are scaled by Windows DPI over 96, the drawn image position is
        /// subtracted, and the result is scaled by source width over drawn width. Example: at 144
        /// DPI a corner at 400 becomes 600; with the image drawn from 100 and 1920 px wide over a
        /// 3840 px source, (600−100)×2 = 1000.
        /// </summary>
        private static void FixManualCropPoint(ServiceModel serviceModel)
        {
            if (serviceModel.IsManualCropping)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    int rendKey = DeviceListOps.Instance.CurSelectedDevice.CurrentDevice.Key;
                    double currentDpiX = 1, currentDpiY = 1;
                    currentDpiX = DpiHelper.GetCurrentWindowsDPI().X / 96;
                    currentDpiY = DpiHelper.GetCurrentWindowsDPI().Y / 96;
                    Rectangle renderRect = PreViewControl.SDLRenderSvc.GetRenderRect(rendKey);

                    Rectangle containerRect = PreViewControl.SDLRenderSvc.GetFirstContainerRect(rendKey);

                    System.Windows.Point posOffset = PreViewControl.SDLRenderSvc.GetCurrentOffsetByKey(rendKey);
                    double rotateAngle = PreViewControl.SDLRenderSvc.GetCurrentAngleByKey(rendKey);
                    SDL.SDL_RendererFlip flip = PreViewControl.SDLRenderSvc.GetCurrentFlipByKey(rendKey);
                    double imageWidth = renderRect.Width;
                    double imageHeigth = renderRect.Height;
                    //获取图像的原始大小
                    Bitmap img = new Bitmap(serviceModel.SrcPath);
                    double orginalWidth = img.Width;
                    double orginalHeigth = img.Height;
                    img.Dispose();
                    double scale = 1.0;
                    // The drawn width is the divisor unless the image is turned 90 or 270 degrees,
                    // where the drawn height is used in its place.
                    scale = orginalWidth / imageWidth;

                    double offsetX = 0, offsetY = 0;
                    serviceModel.CroppingModel.LeftTopPointX *= currentDpiX;
                    serviceModel.CroppingModel.LeftTopPointY *= currentDpiY;
                    serviceModel.CroppingModel.RightTopPointX *= currentDpiX;
                    serviceModel.CroppingModel.RightTopPointY *= currentDpiY;
                    serviceModel.CroppingModel.RightBottomPointX *= currentDpiX;
                    serviceModel.CroppingModel.RightBottomPointY *= currentDpiY;
                    serviceModel.CroppingModel.LeftBottomPointX *= currentDpiX;
                    serviceModel.CroppingModel.LeftBottomPointY *= currentDpiY;
                    // A flip with no rotation uses the same offset as angle 0: the render
                    // rectangle origin plus the current pan offset.
                    if (flip != SDL.SDL_RendererFlip.SDL_FLIP_NONE && rotateAngle == 0)
                    {
                        offsetX = renderRect.Left + posOffset.X;
                        offsetY = renderRect.Top + posOffset.Y;
                        serviceModel.CroppingModel.LeftTopPointX -= offsetX;
                        serviceModel.CroppingModel.LeftBottomPointX -= offsetX;
                        serviceModel.CroppingModel.RightTopPointX -= offsetX;
                        serviceModel.CroppingModel.RightBottomPointX -= offsetX;

                        serviceModel.CroppingModel.LeftTopPointY -= offsetY;
                        serviceModel.CroppingModel.RightTopPointY -= offsetY;
                        serviceModel.CroppingModel.RightBottomPointY -= offsetY;
                        serviceModel.CroppingModel.LeftBottomPointY -= offsetY;
                    }
                    else
                    {
                        // Only 0, 90, 180 and 270 move the corners here; any other angle leaves
                        // the offsets at zero and keeps the width-based scale.
                        switch (rotateAngle)
                        {
                            case 0:
                                offsetX = renderRect.Left + posOffset.X;
                                offsetY = renderRect.Top + posOffset.Y;
                                serviceModel.CroppingModel.LeftTopPointX -= offsetX;
                                serviceModel.CroppingModel.LeftBottomPointX -= offsetX;
                                serviceModel.CroppingModel.RightTopPointX -= offsetX;
                                serviceModel.CroppingModel.RightBottomPointX -= offsetX;

                                serviceModel.CroppingModel.LeftTopPointY -= offsetY;
                                serviceModel.CroppingModel.RightTopPointY -= offsetY;
                                serviceModel.CroppingModel.RightBottomPointY -= offsetY;
                                serviceModel.CroppingModel.LeftBottomPointY -= offsetY;
                                break;
                            case 90:
                                // At 90 degrees each offset is half the difference between
                                // container and turned image, plus the pan offset, using integer
                                // division. Example: container 1000×800 and render 600×400 give X
                                // = (1000−400)/2 = 300 and Y = (800−600)/2 = 100.
                                offsetY = (containerRect.Height - renderRect.Width) / 2 + posOffset.Y;
                                offsetX = (containerRect.Width - renderRect.Height) / 2 + posOffset.X;
                                serviceModel.CroppingModel.LeftTopPointX -= offsetX;
                                serviceModel.CroppingModel.LeftBottomPointX -= offsetX;
                                serviceModel.CroppingModel.RightTopPointX -= offsetX;
                                serviceModel.CroppingModel.RightBottomPointX -= offsetX;

                                serviceModel.CroppingModel.LeftTopPointY -= offsetY;
                                serviceModel.CroppingModel.RightTopPointY -= offsetY;
                                serviceModel.CroppingModel.RightBottomPointY -= offsetY;
                                serviceModel.CroppingModel.LeftBottomPointY -= offsetY;

                                scale = orginalWidth / imageHeigth;
                                break;
                            case 180:
                                offsetX = renderRect.Left + posOffset.X;
                                offsetY = renderRect.Top + posOffset.Y;
                                serviceModel.CroppingModel.LeftTopPointX -= offsetX;
                                serviceModel.CroppingModel.LeftBottomPointX -= offsetX;
                                serviceModel.CroppingModel.RightTopPointX -= offsetX;
                                serviceModel.CroppingModel.RightBottomPointX -= offsetX;

                                serviceModel.CroppingModel.LeftTopPointY -= offsetY;
                                serviceModel.CroppingModel.RightTopPointY -= offsetY;
                                serviceModel.CroppingModel.RightBottomPointY -= offsetY;
                                serviceModel.CroppingModel.LeftBottomPointY -= offsetY;
                                break;
                            case 270:
                                offsetY = (containerRect.Height - renderRect.Width) / 2 + posOffset.Y;
                                offsetX = (containerRect.Width - renderRect.Height) / 2 + posOffset.X;
                                serviceModel.CroppingModel.LeftTopPointX -= offsetX;
                                serviceModel.CroppingModel.LeftBottomPointX -= offsetX;
                                serviceModel.CroppingModel.RightTopPointX -= offsetX;
                                serviceModel.CroppingModel.RightBottomPointX -= offsetX;

                                serviceModel.CroppingModel.LeftTopPointY -= offsetY;
                                serviceModel.CroppingModel.RightTopPointY -= offsetY;
                                serviceModel.CroppingModel.RightBottomPointY -= offsetY;
                                serviceModel.CroppingModel.LeftBottomPointY -= offsetY;

                                scale = orginalWidth / imageHeigth;
                                break;
                        }
                    }


                    // One scale factor is applied to both axes of all four corners.
                    serviceModel.CroppingModel.LeftTopPointX *= scale;
                    serviceModel.CroppingModel.LeftTopPointY *= scale;
                    serviceModel.CroppingModel.RightTopPointX *= scale;
                    serviceModel.CroppingModel.RightTopPointY *= scale;
                    serviceModel.CroppingModel.RightBottomPointX *= scale;
                    serviceModel.CroppingModel.RightBottomPointY *= scale;
                    serviceModel.CroppingModel.LeftBottomPointX *= scale;
                    serviceModel.CroppingModel.LeftBottomPointY *= scale;
                }));
            }
        }

        /// <summary>
        /// Software-render counterpart of the SDL version. Resizes Src to the visual model's
        /// unscaled size (axes swapped at 90 and 270) and saves it. Then it shifts the crop corners
        /// by an offset that depends on the rotation and multiplies them by 1/Scale. Example: Scale
        /// 0.5 gives a factor of 2, so a corner 250 px past the offset ends at 500.
        /// </summary>
        private static void FixManualCropPointBySoftRender(ServiceModel serviceModel)
        {
            // RectOffset, Scale, Rotate and the unscaled size all come from the current visual
            // model, cast with as to ImageRenderVisualModel.
            ImageRenderVisualModel visualModel = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.CurVisualModel as ImageRenderVisualModel;
            System.Windows.Point rectOffset = visualModel.RectOffset;
            double width = visualModel.OriginalWidth * visualModel.Scale;
            double height = visualModel.OriginalHeight * visualModel.Scale;
            int imageOriginalWidth = (int)visualModel.OriginalWidth;
            int imageOriginalHeight = (int)visualModel.OriginalHeight;
            double rotate = visualModel.Rotate;
            switch (rotate)
            {
                //calculate after rotate,w,and h are exchanged
                case 90:
                case 270:
                    imageOriginalWidth = (int)visualModel.OriginalHeight;
                    imageOriginalHeight = (int)visualModel.OriginalWidth;
                    break;
            }

            serviceModel.Src = CmImageHelper.mcvResize(serviceModel.Src, imageOriginalWidth, imageOriginalHeight, 0f);

            #region  write DPI to image
            CmImageHelper.mcvSaveImage(serviceModel.SrcPath, serviceModel.Src, serviceModel.xDPI, serviceModel.yDPI, 75, false);
            #endregion

            double scale = 1 / visualModel.Scale;
            double offsetX = 0.0, offsetY = 0.0;
            // At 0 the offset is RectOffset itself. At 90 the drawn height is subtracted from X,
            // and at 270 the drawn width from Y. At 180 the drawn width comes off X and the drawn
            // height off Y; for example, width 800 and RectOffset.X 900 give offsetX 100.
            switch (rotate)
            {
                case 0:
                    offsetX = rectOffset.X;
                    offsetY = rectOffset.Y;
                    break;
                case 90:
                    offsetX = rectOffset.X - height;
                    offsetY = rectOffset.Y;
                    break;
                case 180:
                    offsetX = (width - rectOffset.X) * -1;
                    offsetY = rectOffset.Y - height;
                    break;
                case 270:
                    offsetX = rectOffset.X;
                    offsetY = rectOffset.Y - width;
                    break;
            }
            serviceModel.CroppingModel.LeftTopPointX -= offsetX;
            serviceModel.CroppingModel.LeftBottomPointX -= offsetX;
            serviceModel.CroppingModel.RightTopPointX -= offsetX;
            serviceModel.CroppingModel.RightBottomPointX -= offsetX;

            serviceModel.CroppingModel.LeftTopPointY -= offsetY;
            serviceModel.CroppingModel.RightTopPointY -= offsetY;
            serviceModel.CroppingModel.RightBottomPointY -= offsetY;
            serviceModel.CroppingModel.LeftBottomPointY -= offsetY;


            serviceModel.CroppingModel.LeftTopPointX *= scale;
            serviceModel.CroppingModel.LeftTopPointY *= scale;
            serviceModel.CroppingModel.RightTopPointX *= scale;
            serviceModel.CroppingModel.RightTopPointY *= scale;
            serviceModel.CroppingModel.RightBottomPointX *= scale;
            serviceModel.CroppingModel.RightBottomPointY *= scale;
            serviceModel.CroppingModel.LeftBottomPointX *= scale;
            serviceModel.CroppingModel.LeftBottomPointY *= scale;
        }

        /// <summary>
        /// Background worker loop that takes queued models oldest first. For each one it merges any
        /// stroke overlay, loads SrcPath into Src, adjusts size and filter, runs ProcessImage,
        /// writes the output format and updates the folder item. An exception inside the try is
        /// logged, and the finally block still removes, registers, disposes and re-enables, so the
        /// loop goes on to the next item.
        /// </summary>
        public static void ImageProcessThread_DoWork(object sender, DoWorkEventArgs e)
        {
            VisualizerNavigationViewModel visualizerVM = e.Argument as VisualizerNavigationViewModel;
            while (singleProcessPathList.Count > 0)
            {
                KeyValuePair<ServiceModel, List<string>> pair;
                pair = new KeyValuePair<ServiceModel, List<string>>();
                lock (singleProcessPathList)
                {
                    // The head path identifies the model. The path is dequeued at once, while the
                    // model stays in singleProcessObjectList until the finally block.
                    pair = singleProcessObjectList.First(x => x.Key.SrcPath == singleProcessPathList[0]);
                    if (singleProcessPathList.Count > 0)
                        singleProcessPathList.RemoveAt(0);
                }
                ServiceModel serviceModel = pair.Key;
                List<string> fpList = pair.Value;
                // The first folder item key stands for the whole model in every folder event
                // below.
                string keyP = fpList[0];

                ApplicationHelper.Invoke(new Action(() =>
                {
                    visualizerVM.CaptureButtonIsEnable = false;
                }));
                try
                {
                    string destPath = String.Empty;
                    string folder = keyP;
                    if (!serviceModel.IsHideInList)
                        ApplicationHelper.Invoke(new Action(() =>
                        {
                            EventAggregator<FolderBeginItemProcessEventArg>.Instance.Publish(null, new FolderBeginItemProcessEventArg(folder));
                        }));
                    LogHelper.LogInfo("Combonie Strokes Image");
                    // When a merged annotation or PIP image was produced, processing continues
                    // from it in place of the raw frame.
                    string comboniePath = CombonieStrokeImage(serviceModel);
                    if (!string.IsNullOrEmpty(comboniePath) && File.Exists(comboniePath))
                        serviceModel.SrcPath = comboniePath;
                    //load the image to get ptr
                    LogHelper.LogInfo("Load Image");
                    serviceModel.Src = CmImageHelper.mcvLoadImage(serviceModel.SrcPath, 0, 0);
                    var newPath = String.Empty;
                    bool isPIP = ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsOpenPIP;
                    // mimg stays default when loading fails; a zero Src then skips straight to the
                    // raw-file fallback below.
                    MImage mimg = default(MImage);
                    if (serviceModel.Src != IntPtr.Zero)
                    {
                        // DPI comes from the native MImage header, read by copying the struct out
                        // of Src. These values are reused for every save and for the final output.
                        mimg = (MImage)Marshal.PtrToStructure(serviceModel.Src, typeof(MImage));
                        serviceModel.xDPI = mimg.xDPI;
                        serviceModel.yDPI = mimg.yDPI;
                    }
                    if (serviceModel.Src != IntPtr.Zero)
                    {

                        var visualizerModel = ViewModelLocator.GetInstance().VisualizerViewModel.CurVisualModel;
                        // Resize and filter apply only to plain captures: no annotation and PIP
                        // closed. A Normal shot whose width and height both differ from the
                        // current resolution is resized to the first listed resolution.
                        if (!serviceModel.IsCaptureWithAnnotation && !isPIP)
                        {
                            if (serviceModel.captureType == VP.CaptureType.Normal)
                            {
                                if (mimg.Width != visualizerModel.CurResolution.Width && mimg.Height != visualizerModel.CurResolution.Height)
                                {
                                    IntPtr newImage = CmImageHelper.mcvResize(serviceModel.Src, visualizerModel.Resolutions[0].Width, visualizerModel.Resolutions[0].Height, 0f, 1);

                                    //Replace new image
                                    ImageProcessHelper.ReleaseImage(serviceModel.Src);
                                    serviceModel.Src = newImage;
                                }
                            }
                            // The visualizer's video filter, when it is not Normal, is applied to
                            // the captured image.
                            if (visualizerModel.VideoFilter != VideoFilterEnum.Normal)
                            {
                                IntPtr newImage = ImageProcessHelper.Filter2Image(visualizerModel.VideoFilter, serviceModel.Src);
                                //Replace new image
                                serviceModel.Src = newImage;
                            }
                        }
                            LogHelper.LogInfo("Process Image");
                        ProcessImage(serviceModel);

                        // newPath is a temp destination and destPath the final file path; the
                        // folder item uses destPath whenever it is set.
                        newPath = PathHelper.CreateDstTemleFilePath(serviceModel);
                        // PDF_Searchable and PDF_Text go through OCR Recognize, with the
                        // compression value mapped across the two enums. The searchable PDF passes
                        // OutTypeEnum.PDFSearchable and true as the seventh argument; text passes
                        // Text and false.
                        if (serviceModel.OutputInfo.OutputFormat == OutputFormatEnum.PDF_Searchable ||
                            serviceModel.OutputInfo.OutputFormat == OutputFormatEnum.PDF_Text)
                        {
                            destPath = PathHelper.GetFinalFilePath(serviceModel, false, false);
                            List<string> fpList1 = new List<string> { serviceModel.SrcPath };
                            CompressionEnum compress = CompressionEnum.Standard;
                            switch (serviceModel.CompressionType)
                            {
                                case SoltaRix.Enums.SubWindows.CompressionEnum.Low:
                                    compress = CompressionEnum.Low;
                                    break;
                                case SoltaRix.Enums.SubWindows.CompressionEnum.High:
                                    compress = CompressionEnum.High;
                                    break;
                                case SoltaRix.Enums.SubWindows.CompressionEnum.Standard:
                                    compress = CompressionEnum.Standard;
                                    break;
                                case SoltaRix.Enums.SubWindows.CompressionEnum.Disable_IHQC:
                                    compress = CompressionEnum.Disable_IHQC;
                                    break;
                            }
                            if (serviceModel.OutputInfo.OutputFormat == OutputFormatEnum.PDF_Searchable)
                            {
                                IocContainer.Resolve<IOcrService>().Recognize(fpList1, destPath, compress, serviceModel.Language, OutTypeEnum.PDFSearchable, true, true, null);
                            }
                            else
                            {
                                IocContainer.Resolve<IOcrService>().Recognize(fpList1, destPath, compress, serviceModel.Language, OutTypeEnum.Text, true, false, null);
                            }
                        }
                        else if (serviceModel.OutputInfo.OutputFormat == OutputFormatEnum.PDF)
                        {
                            // Plain PDF: each page first goes to DetectOrientation, using the same
                            // path as input and output, and is then converted. Disable_IHQC keeps
                            // Default compression, while any unlisted value throws into the catch,
                            // which skips the folder update.
                            destPath = PathHelper.GetFinalFilePath(serviceModel, false, false);
                            List<string> fpList1 = new List<string> { serviceModel.SrcPath };
                            ImageCompressionEnum compress = ImageCompressionEnum.Default;
                            switch (serviceModel.CompressionType)
                            {
                                case SoltaRix.Enums.SubWindows.CompressionEnum.Standard:
                                    compress = ImageCompressionEnum.Default;
                                    break;
                                case SoltaRix.Enums.SubWindows.CompressionEnum.Low:
                                    compress = ImageCompressionEnum.Low;
                                    break;
                                case SoltaRix.Enums.SubWindows.CompressionEnum.High:
                                    compress = ImageCompressionEnum.High;
                                    break;
                                case SoltaRix.Enums.SubWindows.CompressionEnum.Disable_IHQC:
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }

                            foreach (string t in fpList1)
                            {
                                IocContainer.Resolve<IOcrService>().DetectOrientation(t, t, serviceModel.Language);
                            }
                            IocContainer.Resolve<ICmConvertService>().ConvertToPdf(fpList1, destPath, compress);
                        }
                        else
                        {
                            // Other formats write the image to newPath, then move it to the final
                            // path only if nothing exists there yet; otherwise the file stays at
                            // newPath.
                            IocContainer.Resolve<IImageOutputFormat>().ImageOutputFormatWithNewPath(serviceModel.Src,
                                newPath,
                                serviceModel.OutputInfo.OutputFormat, serviceModel.xDPI, serviceModel.yDPI);

                            destPath = PathHelper.GetFinalFilePath(serviceModel, false, false);

                            if (!File.Exists(destPath))
                                FileHelper.Move(newPath, destPath);
                        }

                    }
                    else if (File.Exists(serviceModel.SrcPath))
                    {
                        // If the image did not load but the file exists, the raw file path is what
                        // the folder item shows.
                        newPath = serviceModel.SrcPath;
                    }

                    // The folder item gets destPath when one was computed, otherwise newPath;
                    // StopMotion shots also publish a shot count change carrying that path.
                    ApplicationHelper.Invoke(new Action(() =>
                    {
                        string itemPath = newPath;
                        if (!string.IsNullOrEmpty(destPath)) itemPath = destPath;
                        if (!serviceModel.IsHideInList)
                        {
                            EventAggregator<FolderUpdateItemEventArg>.Instance.Publish(null, new FolderUpdateItemEventArg(folder) { ItemPath = itemPath });
                            EventAggregator<FolderEndItemProcessEventArg>.Instance.Publish(null, new FolderEndItemProcessEventArg(folder, true));
                        }
                        if (serviceModel.captureType == VP.CaptureType.StopMotion)
                            EventAggregator<SMShotCountChangedEventArg>.Instance.Publish(null, new SMShotCountChangedEventArg { ImgPath = itemPath, Type = 0 });
                    }));
                }
                catch (Exception ex)
                {
                    LogHelper.LogError(ex);
                }
                finally
                {
                    // This cleanup runs for every dequeued model, whether processing succeeded or
                    // failed.
                    lock (singleProcessObjectList) { singleProcessObjectList.Remove(serviceModel); }
                    SaveImageHelper.AddSaveImage(serviceModel.SrcPath);
                    // The model is disposed only after its SrcPath has been handed to
                    // SaveImageHelper.
                    serviceModel.Dispose();
                    ApplicationHelper.Invoke(new Action(() =>
                    {
                        visualizerVM.CaptureButtonIsEnable = true;
                        CommandManager.InvalidateRequerySuggested();
                    }));
                }
            }
            // Reached once the queue is empty; clears the flag that SingleCapture raised before
            // starting the worker.
            visualizerVM.IsImageProcess = false;
            visualizerVM.ImageProcessThread.CancelAsync();
        }

        /// <summary>
        /// Blends StrokePath over SrcPath into a new temp image when annotation capture or PIP is
        /// on. Returns an empty string when that does not apply, when either input file is missing,
        /// or when no output file appears; the caller then keeps the raw SrcPath.
        /// </summary>
        private static string CombonieStrokeImage(ServiceModel service)
        {
            if (service.IsCaptureWithAnnotation || ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsOpenPIP)
            {
                if (!File.Exists(service.SrcPath))
                    return String.Empty;
                if (!File.Exists(service.StrokePath))
                    return String.Empty;

                string path = PathHelper.CreateDstTempleImageFilePath(service.SrcPath);
                ImageProcessHelper.getMixImage(service.SrcPath, service.StrokePath, path);
                if (File.Exists(path))
                    return path;
            }
            return String.Empty;
        }

        #endregion

        #endregion

        #region ForLight

        /// <summary>
        /// Toggles the light on the first listed device, and only if it has a book device.
        /// LightType.None opens the work light and records Red; any other state closes the pilot
        /// light and records None. The device call runs on a task, while lightType changes at once.
        /// </summary>
        public static void ForLight(VisualizerNavigationViewModel vm)
        {
            VideoManagerViewModel videoManageVm = ViewModelLocator.GetInstance().VideoManagerViewModel;

            if (videoManageVm != null)
            {
                if (DeviceListOps.Instance.DeviceList == null || DeviceListOps.Instance.DeviceList.Count < 0)
                    return;
                var dv = DeviceListOps.Instance.DeviceList.FirstOrDefault();
                if (dv == null)
                    return;
                if (!dv.IsHaveBookDevice)
                    return;
                if (vm.lightType == LightType.None)
                {
                    Task.Factory.StartNew(() =>
                    {
                        videoManageVm.OpenWorkLight(dv.CurrentDevice.Key);
                    });
                    vm.lightType = LightType.Red;
                }
                else
                {
                    Task.Factory.StartNew(() =>
                    {
                        videoManageVm.ClosepPliotLight(dv.CurrentDevice.Key);
                    });
                    vm.lightType = LightType.None;
                }
            }
        }
        #endregion

        #region ForVideo

        /// <summary>
        /// Starts a native screen recording of the main window's area into the final MP4 path. The
        /// video prefix is validated first; if it fails, a warning is shown and the white-border
        /// video is stopped. UI recording state and the countdown are set up before camStartRecord,
        /// so a start error is undone in the catch.
        /// </summary>
        public static void StartVideoDesk(VisualizerNavigationViewModel visualizerVM, NavigationEnum navigaionEunm, NavigationParameterModel navigationParameter)
        {
            MainDevice dv;
            ViewModelLocator.GetInstance().TitleBarViewModel.IsEnableMove = false;
            var commonVm = ViewModelLocator.GetInstance().CommonMainViewModel;
            visualizerVM.ToolBarParameter.FullWindowEnable = false;
            visualizerVM.FullScreenIsEnable = false;

            ServiceModel serviceModel = IocContainer.Resolve<IServiceModelFactory>().CreateServiceModel(navigaionEunm, navigationParameter, visualizerVM.ToolBarParameter);
            if (!visualizerVM.UpdateServiceModel(ref serviceModel)) return;
            serviceModel.OutputInfo.OutputFormat = OutputFormatEnum.MP4;
            serviceModel.OutputInfo.Prefix = visualizerVM.VisualizerParameter.PrefixForVideo;
            serviceModel.OutputInfo.NameFormat = visualizerVM.VisualizerParameter.RecordNameFormat.NameFormatMode;
            if (!PathHelper.Valid(visualizerVM.VisualizerParameter.PrefixForVideo, 30))
            {
                ShowDialogHelper.ShowValidWarn();
                WhiteBorderPanelViewModel whiteBorderVm = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.WhiteBorderPanelViewModel;
                whiteBorderVm.StopVideo(null);
            }
            else
            {
                string finalFilePath = PathHelper.GetFinalFilePath(serviceModel, false);
                if (!string.IsNullOrEmpty(finalFilePath))
                {
                    string finalFilePathF = System.IO.Path.GetDirectoryName(finalFilePath);
                    if (!string.IsNullOrEmpty(finalFilePathF) && !Directory.Exists(finalFilePathF)) Directory.CreateDirectory(finalFilePathF);
                }
                serviceModel.DstPath = finalFilePath;
                int outputFormat = serviceModel.OutputInfo.VideoOutputFormatConvert();

                // The item key is kept in recordItemKey for StopVideoDesk; the same key names the
                // folder item published once recording starts.
                string fileItemKey = PathHelper.GetItemKey();
                recordItemKey = fileItemKey;

                visualizerVM.StopVideoVisibility = Visibility.Visible;
                visualizerVM.StartVideoVisibility = Visibility.Hidden;
                visualizerVM.IsTiming = true;
                visualizerVM.IsImageProcess = true;
                visualizerVM.IsCanStop = false;
                var vm = ViewModelLocator.GetInstance().VideoManagerViewModel;
                // The book-device light is closed on a task for the recording; StopVideoDesk opens
                // it again.
                dv = DeviceListOps.Instance.DeviceList?.FirstOrDefault();
                if (dv != null && dv.IsHaveBookDevice)
                {
                    Task.Factory.StartNew(() =>
                    {
                        DeviceOpManager.CloseLight(dv, true);
                    });
                }
                visualizerVM.lightType = LightType.None;
                visualizerVM.LightTimer.Start();
                CountdownTimeStart(visualizerVM);
                visualizerVM.IsRecording = true;
                ViewModelLocator.GetInstance().ToolBarViewModel.SwitchToolVisible = Visibility.Collapsed;
                EventAggregator<CaptureStatusChangedEventArg>.Instance.Publish(null, new CaptureStatusChangedEventArg() { IsBegin = visualizerVM.IsTiming });
                // -2 is the audio device index when the mic is off; otherwise the selected audio
                // device's key is used.
                int devidx = -2;
                // Bitrate depends on the record compression: Low 20480, Standard 10240 and High
                // 5120 kbps; any other value keeps the 10240 default.
                int BitrateKbps = 10240;
                try
                {
                    // SetViewModel is created on demand so that its record compression and audio
                    // device can be read.
                    if (commonVm.VisualMainViewModel.SetViewModel == null)
                        commonVm.VisualMainViewModel.SetViewModel = new SoltaRix.ViewModels.Visualizer.VisualizerSetViewModel();
                    switch (commonVm.VisualMainViewModel.SetViewModel.CurRecordCompresstionModel.CompressionType)
                    {
                        case SoltaRix.Enums.SubWindows.CompressionEnum.Low:
                            BitrateKbps = 20480;
                            break;
                        case SoltaRix.Enums.SubWindows.CompressionEnum.Standard:
                            BitrateKbps = 10240;
                            break;
                        case SoltaRix.Enums.SubWindows.CompressionEnum.High:
                            BitrateKbps = 5120;
                            break;
                    }
                    if (visualizerVM.VisualizerParameter.IsEnableMic)
                    {
                        devidx = commonVm.VisualMainViewModel.SetViewModel.CurrentAudioDevice.Key;
                    }
                    RecordParam aParam = new RecordParam();
                    int flagstart;

                    #region center 4k Area logic
                    // The area comes from the main window rectangle in screen pixels via
                    // GetWindowRect. The DPI factors (DPI/96, e.g. 1.25 at 120) scale the
                    // PointFromScreen origin before it is subtracted from AreaX and AreaY.
                    IntPtr sourceHWND = new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;
                    WindowsHelper.RECT sourcePoints = new WindowsHelper.RECT();
                    WindowsHelper.GetWindowRect(sourceHWND, ref sourcePoints);
                    System.Windows.Point offsetPoint = System.Windows.Application.Current.MainWindow.PointFromScreen(new System.Windows.Point());
                    System.Windows.Point currentDpi = DpiHelper.GetCurrentWindowsDPI();
                    double currentDpiX = currentDpi.X / 96;
                    double currentDpiY = currentDpi.Y / 96;
                    int nleft = sourcePoints.Left;
                    int ntop = sourcePoints.Top;
                    int width = sourcePoints.Right - nleft;
                    int height = sourcePoints.Bottom - ntop;
                    // Width and height are rounded down to a multiple of 4, e.g. 1366×768 becomes
                    // 1364×768; the same values also set the main output size.
                    width = width - ((width % 4) > 0 ? width % 4 : 0);
                    height = height - ((height % 4) > 0 ? height % 4 : 0);
                    aParam.MainCamIndex = 255;
                    aParam.AreaX = aParam.AreaX - (int)(offsetPoint.X * currentDpiX);
                    aParam.AreaY = aParam.AreaY - (int)(offsetPoint.Y * currentDpiY);
                    aParam.AreaWidth = width;
                    aParam.AreaHeight = height;
                    aParam.ViceCamIndex = -1;
                    aParam.VicePosY = aParam.VicePosX = aParam.ViceWidth = 0;
                    aParam.AudioDevIndex = devidx;
                    aParam.MainCamRotate = -1;
                    aParam.Fps = 30;
                    aParam.SwitchMainVideoCB = false;
                    aParam.MainWidth = width;
                    aParam.MainHeight = height;
                    aParam.BitrateKbps = BitrateKbps;
                    aParam.AudioFilePath = IntPtr.Zero;
                    // The output path is passed as a null-terminated UTF-8 string in unmanaged
                    // memory. That buffer and the marshalled struct are freed as soon as
                    // camStartRecord returns.
                    byte[] _bytes = Encoding.UTF8.GetBytes(serviceModel.DstPath);
                    IntPtr _terminatedString = Marshal.AllocHGlobal(_bytes.Length + 1);
                    Marshal.Copy(_bytes, 0, _terminatedString, _bytes.Length);
                    Marshal.WriteByte(_terminatedString, _bytes.Length, 0); // add null terminator
                    aParam.OutVideoFilePath = _terminatedString;
                    LogHelper.LogInfo("output screen record Path:" + serviceModel.DstPath);
                    aParam.windowHWND = IntPtr.Zero;
                    aParam.UsePrintWindow = false;
                    IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(aParam));
                    Marshal.StructureToPtr(aParam, intPtr, false);
                    flagstart = CamSDKHelper.camStartRecord(intPtr);
                    Marshal.FreeHGlobal(_terminatedString);
                    Marshal.FreeHGlobal(intPtr);
                    // Any return code other than ERR_NONE throws into the catch below.
                    if (flagstart != (int)CmCaptureErrorCodeEnum.ERR_NONE)
                        throw new Exception("camStartRecord errorCode:" + flagstart);
                    #endregion

                    // Only after a successful start does the folder get a processing item for the
                    // video, and the window loses its resize adorner.
                    EventAggregator<FolderAddItemEventArg>.Instance.Publish(null, new FolderAddItemEventArg(fileItemKey) { ItemPath = serviceModel.DstPath, IsProcess = true });
                    EventAggregator<VideoRecordStatusChangedEventArg>.Instance.Publish(null, new VideoRecordStatusChangedEventArg() { VideoRecordingPath = visualizerVM.FolderParameter.CurrentFolderPath, IsBegin = true });
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // The adorner is switched off through mainWin when it is a FucWindow;
                        // otherwise Application.Current.MainWindow is cast to VisualPreviewWin.
                        var win = ViewModelLocator.GetInstance().CommonMainViewModel.mainWin;
                        if (win is SoltaRix.Views.Visualizer.FucWindow)
                        {
                            ((SoltaRix.Views.Visualizer.FucWindow)win).EnableResizeAdorner(false);
                        }
                        else
                        {
                            ((SoltaRix.Views.Visualizer.VisualPreviewWin)System.Windows.Application.Current.MainWindow).EnableResizeAdorner(false);
                        }
                    }));
                }
                catch (Exception ex)
                {
                    // Undoes the recording state: stops the recorder, clears the flags, sets
                    // WorkerCalcel so the countdown loop ends, and resets the timer text.
                    CamSDKHelper.camStopRecord(IntPtr.Zero);
                    visualizerVM.IsRecording = false;
                    visualizerVM.IsTiming = false;
                    visualizerVM.IsImageProcess = false;
                    EventAggregator<CaptureStatusChangedEventArg>.Instance.Publish(null, new CaptureStatusChangedEventArg() { IsBegin = false });
                    visualizerVM.ToolBarParameter.FullWindowEnable = true;
                    visualizerVM.FullScreenIsEnable = true;
                    visualizerVM.WorkerCalcel = true;
                    visualizerVM.StopVideoVisibility = Visibility.Hidden;
                    visualizerVM.StartVideoVisibility = Visibility.Visible;
                    visualizerVM.RecordTime = "00:00:00";
                    LogHelper.LogError(ex);
                }
            }
        }

        /// <summary>
        /// convert p4 angle to sdk record
        /// </summary>
        private static int ConvertAngleToRecord(VP.P4WRateEnum angle)
        {
            // Non-USB devices always get code 0. On USB, Zero to TwoHundredSeventy map to 0 to 3,
            // Mirror to 4, Flip to 5, and anything else to 0.
            if (App.DevieStateEnum != VP.DevieStateEnum.USB)
            {
                return 0;
            }
            else
            {
                switch (angle)
                {
                    case VP.P4WRateEnum.Zero:
                        return 0;
                    case VP.P4WRateEnum.Ninety:
                        return 1;
                    case VP.P4WRateEnum.HundredEighty:
                        return 2;
                    case VP.P4WRateEnum.TwoHundredSeventy:
                        return 3;
                    case VP.P4WRateEnum.Mirror:
                        return 4;
                    case VP.P4WRateEnum.Flip:
                        return 5;
                    default:
                        return 0;
                }
            }

        }

        /// <summary>
        /// Stops the recording and restores the UI in three stages. First come synchronous state
        /// resets. A task then restores lights, stops the recorder and renames the file. Last, a
        /// continuation posted to the UI thread clears recording state, ends the folder item under
        /// recordItemKey and turns full-window controls back on.
        /// </summary>
        public static void StopVideoDesk(VisualizerNavigationViewModel visualizerVM)
        {
            ViewModelLocator.GetInstance().TitleBarViewModel.IsEnableMove = true;
            visualizerVM.IsRecording = false;
            // The switch tool comes back only when neither compare mode nor white border is
            // active.
            if (!visualizerVM.IsCompareModel && !visualizerVM.IsWhiteBorder)
                ViewModelLocator.GetInstance().ToolBarViewModel.SwitchToolVisible = Visibility.Visible;

            visualizerVM.LightTimer.Stop();

            var videoManageVm = ViewModelLocator.GetInstance().VideoManagerViewModel;

            var dv = DeviceListOps.Instance.DeviceList.FirstOrDefault();
            // If the light was on, OpenLight(dv, true) runs on its own task. The stop task below
            // also calls OpenLight(dv, false) and opens the normal light for any book device.
            if (dv != null && dv.IsHaveBookDevice && dv.IsOpenLight)
                Task.Factory.StartNew(() =>
                {
                    DeviceOpManager.OpenLight(dv, true);
                });
            Task.Factory.StartNew(() =>
            {
                if (dv != null && dv.IsHaveBookDevice)
                {
                    DeviceOpManager.OpenLight(dv, false);
                    videoManageVm.OpenNormalLight(dv.CurrentDevice.Key);
                }
                try
                {
                    // camStopRecord writes the saved file's path as an ANSI string into this
                    // 256-byte buffer.
                    IntPtr inPtr = Marshal.AllocHGlobal(256);
                    CamSDKHelper.camStopRecord(inPtr);
                    string strPath = Marshal.PtrToStringAnsi(inPtr);
                    Marshal.FreeHGlobal(inPtr);
                    if (File.Exists(strPath))
                    {
                        // MP4 output stays as recorded. Any other video format just moves the file
                        // to a final path built from a fresh service model with that format, then
                        // updates the last item in FileCollection.
                        if (visualizerVM.VisualizerParameter.OutputFormatForVideo.OutputFormatMode != OutputFormatEnum.MP4)
                        {
                            var outputSM = IocContainer.Resolve<IServiceModelFactory>().CreateServiceModel(visualizerVM.Navigation, visualizerVM.VisualizerParameter, visualizerVM.ToolBarParameter);
                            outputSM.OutputInfo.OutputFormat = visualizerVM.VisualizerParameter.OutputFormatForVideo.OutputFormatMode;
                            outputSM.OutputInfo.Prefix = visualizerVM.VisualizerParameter.PrefixForVideo;
                            outputSM.OutputInfo.NameFormat = visualizerVM.VisualizerParameter.RecordNameFormat.NameFormatMode;
                            string finalFilePath = PathHelper.GetFinalFilePath(outputSM, false);
                            File.Move(strPath, finalFilePath);
                            FolderPreviewModel folderPreviewModel = ViewModelLocator.GetInstance().FolderViewModel.FileCollection.LastOrDefault();
                            EventAggregator<FolderUpdateItemEventArg>.Instance.Publish(null, new FolderUpdateItemEventArg(folderPreviewModel.FolderPreviewItemKey) { ItemPath = finalFilePath });
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogError(ex);
                }
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    var win = ViewModelLocator.GetInstance().CommonMainViewModel.mainWin;
                    if (win is SoltaRix.Views.Visualizer.FucWindow)
                    {
                        ((SoltaRix.Views.Visualizer.FucWindow)win).EnableResizeAdorner(true);
                    }
                    else
                    {
                        ((SoltaRix.Views.Visualizer.VisualPreviewWin)Application.Current.MainWindow).EnableResizeAdorner(true);
                    }
                    // IsBeingSaved is raised on the UI thread once the file work is done, and
                    // commands are requeried.
                    visualizerVM.IsBeingSaved = true;
                    CommandManager.InvalidateRequerySuggested();
                }));
            }).ContinueWith(stopTask =>
            {
                // ContinueWith runs whether the stop task completed or faulted, so the reset below
                // happens in either case; BeginInvoke posts it without blocking the pool thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    visualizerVM.IsTiming = false;
                    visualizerVM.IsImageProcess = false;
                    EventAggregator<CaptureStatusChangedEventArg>.Instance.Publish(null, new CaptureStatusChangedEventArg() { IsBegin = visualizerVM.IsTiming });
                    EventAggregator<FolderEndItemProcessEventArg>.Instance.Publish(null, new FolderEndItemProcessEventArg(recordItemKey, true));
                    visualizerVM.StopVideoVisibility = Visibility.Hidden;
                    visualizerVM.StartVideoVisibility = Visibility.Visible;
                    // Setting WorkerCalcel ends the loop that CountdownTimeStart runs.
                    visualizerVM.WorkerCalcel = true;
                    visualizerVM.RecordTime = "00:00:00";
                    visualizerVM.StartedUI = Visibility.Collapsed;
                    visualizerVM.IsBeingSaved = false;
                    EventAggregator<FolderLoadFileSizeEventArg>.Instance.Publish(null, new FolderLoadFileSizeEventArg { ItemKey = recordItemKey });
                    EventAggregator<VideoRecordStatusChangedEventArg>.Instance.Publish(null, new VideoRecordStatusChangedEventArg() { VideoRecordingPath = string.Empty, IsBegin = false });
                    visualizerVM.ToolBarParameter.FullWindowEnable = true;
                    visualizerVM.FullScreenIsEnable = true;
                }));
            });
        }

        /// <summary>
        /// Runs a BackgroundWorker that updates RecordTime every 500 ms and counts down the minimum
        /// recording time before stopping is allowed. Progress -1 sets the first Stop(N) label;
        /// after that, remaining seconds are reported until IsCanStop turns true. The loop ends
        /// only when WorkerCalcel is set.
        /// </summary>
        private static void CountdownTimeStart(VisualizerNavigationViewModel VisualizerVM)
        {
            int maxSecond = IocContainer.Resolve<IVideoMinRecordTime>().GetMinRecordTime();
            // Each call replaces VisualizerVM.Worker with a new worker.
            VisualizerVM.Worker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            VisualizerVM.Worker.DoWork += (s, e) =>
            {
                VisualizerVM.WorkerCalcel = false;
                int sec = 0;
                DateTime startTime = DateTime.Now;
                VisualizerVM.Worker.ReportProgress(-1, VisualizerVM.RecordTime);
                while (!VisualizerVM.WorkerCalcel)
                {
                    // Hours include whole days, e.g. 1 day 2 h 5 min 9 s shows 26:05:09.
                    TimeSpan elapsed = DateTime.Now - startTime;
                    int i = 0;
                    if (elapsed.Days > 0)
                    {
                        i = 24 * elapsed.Days;
                    }
                    i += elapsed.Hours;
                    VisualizerVM.RecordTime = i.ToString("D2") + ":" + elapsed.Minutes.ToString("D2") + ":" + elapsed.Seconds.ToString("D2");
                    if (!VisualizerVM.IsCanStop)
                    {
                        // Reports the remaining seconds: with maxSecond 5, after 2 s it reports 3,
                        // shown as Stop(3).
                        VisualizerVM.Worker.ReportProgress(sec, maxSecond - elapsed.Seconds);
                    }
                    // Once the minimum is reached, IsCanStop is set and command states are
                    // evaluated again.
                    if (elapsed.Seconds >= maxSecond)
                    {
                        VisualizerVM.IsCanStop = true;
                        ApplicationHelper.Invoke(new Action(() => CommandManager.InvalidateRequerySuggested()));
                    }
                    Thread.Sleep(500);
                }
            };
            VisualizerVM.Worker.ProgressChanged += (s, e) =>
            {
                if (e.ProgressPercentage < 0)
                {
                    VisualizerVM.StopVideoButtonText = LanguageHelper.CurrentPackage["Key_Stop"] + "(" + maxSecond + ")";
                }
                else
                {
                    // A remaining count of 0 drops the number from the label.
                    if (e.UserState.ToString() == "0")
                        ApplicationHelper.Invoke(new Action(() =>
                        {
                            VisualizerVM.StopVideoButtonText = LanguageHelper.CurrentPackage["Key_Stop"];
                            CommandManager.InvalidateRequerySuggested();
                        }));
                    else
                        ApplicationHelper.Invoke(new Action(() =>
                        {
                            VisualizerVM.StopVideoButtonText = LanguageHelper.CurrentPackage["Key_Stop"] + "(" + e.UserState + ")";
                            CommandManager.InvalidateRequerySuggested();
                        }));
                }
            };
            VisualizerVM.Worker.RunWorkerAsync();
        }

        #endregion

        #region write last setting and clear temp file
        /// <summary>
        /// Saves the visualizer, document, stop-motion, video and toolbar choices under fixed keys
        /// through LastSettingHelper; a null view model writes nothing.
        /// </summary>
        public static void WriteLastSetting(VisualizerNavigationViewModel visualizerVM)
        {
            if (visualizerVM == null) return;
            LastSettingHelper.WriteValue("Visualizer_Effect", visualizerVM.VisualizerParameter.ImageSetting.ImageSettingMode);
            LastSettingHelper.WriteValue("Visualizer_OutPut", visualizerVM.VisualizerParameter.OutputFormat.OutputFormatMode);
            LastSettingHelper.WriteValue("Visualizer_Prefix", visualizerVM.VisualizerParameter.Prefix);
            LastSettingHelper.WriteValue("Visualizer_OutputVideo", visualizerVM.VisualizerParameter.OutputFormatForVideo.OutputFormatMode);
            LastSettingHelper.WriteValue("Visualizer_StopMotion_Output", visualizerVM.VisualizerParameter.StopMotionOutputFormat.OutputFormatMode);
            LastSettingHelper.WriteValue("Visualizer_StopMotion_Quality", visualizerVM.VisualizerParameter.CurSMCompression.CompressionType);
            LastSettingHelper.WriteValue("Visualizer_CompressionVideo", visualizerVM.VisualizerParameter.CurRecordCompresstionModel.CompressionType);
            LastSettingHelper.WriteValue("Visualizer_StopMotion_NameFormat", visualizerVM.VisualizerParameter.NameFormatForSM.NameFormatMode);
            LastSettingHelper.WriteValue("Visualizer_PrefixVideo", visualizerVM.VisualizerParameter.PrefixForVideo);
            LastSettingHelper.WriteValue("Visualizer_StopMotion_Prefix", visualizerVM.VisualizerParameter.PrefixForSM);
            LastSettingHelper.WriteValue("Visualizer_DocumentSetting_Prefix", visualizerVM.VisualizerParameter.PrefixForDoc);
            LastSettingHelper.WriteValue("Visualizer_DocumentSetting_NameFormat", visualizerVM.VisualizerParameter.NameFormatDoc.NameFormatMode);
            LastSettingHelper.WriteValue("Visualizer_DocumentSetting_Compression", visualizerVM.VisualizerParameter.DocCompression.CompressionType);
            LastSettingHelper.WriteValue("Visualizer_DocumentSetting_PDFCompression", visualizerVM.VisualizerParameter.DocPDFCompression.CompressionType);
            LastSettingHelper.WriteValue("Visualizer_DocumentSetting_PDFSearchCompression", visualizerVM.VisualizerParameter.DocPDFSearchCompression.CompressionType);
            LastSettingHelper.WriteValue("Visualizer_DocumentSetting_ColorMode", visualizerVM.VisualizerParameter.ColorMode.ImageSettingMode);
            LastSettingHelper.WriteValue("Visualizer_DocumentSetting_OutputFormat", visualizerVM.VisualizerParameter.DocOutputFormat.OutputFormatMode);
            LastSettingHelper.WriteValue("Visualizer_DocumentSetting_IsMultiMode", visualizerVM.VisualizerParameter.IsMultiMode);
            LastSettingHelper.WriteValue("Visualizer_IsCaptureWithAnnotation", visualizerVM.VisualizerParameter.IsCaptureWithAnnotation);
            LastSettingHelper.WriteValue("Visualizer_IsEnableMic", visualizerVM.VisualizerParameter.IsEnableMic);
            LastSettingHelper.WriteValue("Visualizer_DocumentSetting_OCRLanguage", visualizerVM.VisualizerParameter.SelectLanguageOption.DisplayKey);
            LastSettingHelper.WriteValue("Visualizer_Names", visualizerVM.VisualizerParameter.NameFormat.NameFormatMode);
            LastSettingHelper.WriteValue("Visualizer_RecordNames", visualizerVM.VisualizerParameter.RecordNameFormat.NameFormatMode);
            LastSettingHelper.WriteValue("Visualizer_Path", visualizerVM.FolderParameter.CurrentFolderPath);
            LastSettingHelper.WriteValue("Visualizer_LineWeight", visualizerVM.ToolBarParameter.ThicknessValue);
            LastSettingHelper.WriteValue("Visualizer_LineColor", visualizerVM.ToolBarParameter.ThickColor);
            LastSettingHelper.WriteValue("Visualizer_InputWeight", visualizerVM.ToolBarParameter.CurFontSize.SizeValue);
            LastSettingHelper.WriteValue("Visualizer_EraserWeight", visualizerVM.ToolBarParameter.LastSettingEraserSize);
            LastSettingHelper.WriteValue("Visualizer_SelectBtn", visualizerVM.ToolBarParameter.DrawType);
            LastSettingHelper.WriteValue("Visualizer_IsOpenMagnifier", visualizerVM.ToolBarParameter.IsOpenMagnifier);
            LastSettingHelper.WriteValue("Visualizer_MagnifierScale", visualizerVM.SetMagnifierScaleToLastsetting());
            LastSettingHelper.WriteValue("Visualizer_IsEnableAerial", visualizerVM.VisualizerParameter.IsEnableAerial);
            LastSettingHelper.WriteValue("Key_IsCloseAutoWiFiConnection:True", visualizerVM.VisualizerParameter.IsAutoWiFiConnection);
        }

        /// <summary>
        /// Deletes the MultiPages temp folder if present, then the Visualizer temp folder
        /// recursively. Any exception is caught and logged, so a failure on the first folder skips
        /// the second. A missing Visualizer folder also lands in the catch.
        /// </summary>
        public static void DeleteTempFile()
        {
            try
            {
                //多页拍照的临时图片(VisualizerNavigationViewModel 存于 MultiPages)
                string multiPagePath = Path.Combine(PathHelper.GetTempFolderPath(), "MultiPages");
                if (Directory.Exists(multiPagePath))
                    Directory.Delete(multiPagePath, true);
                string dirPath = Path.Combine(PathHelper.GetTempFolderPath(), NavigationEnum.Visualizer.ToString());
                Directory.Delete(dirPath, true);
            }
            catch (Exception)
            {
                LogHelper.LogError("Clear Visualizer directory error");
            }
        }
        #endregion
    }
}
