/*
 * Registers service implementations with IocContainer and then hands services and view models to
 * callers through properties. The constructor does every registration, choosing some
 * implementations from App.RenderMode, flags on App.SoftwareModel and the number of attached
 * screens, so those settings must be ready before the locator is built. Service properties resolve
 * once and keep the result in a field. The view-model properties ask the container by name on
 * every read. GetInstance finds the locator stored as the application resource "Locator" rather
 * than building one.
 */
using CmConvertService;
using CmOcrService;
using CmOcrService.Impl;
using SoltaRix.Enums;
using SoltaRix.Services;
using SoltaRix.Services.HeaderBar;
using SoltaRix.Services.Navigation;
using SoltaRix.Services.Print;
using SoltaRix.Services.SubCamera;
using SoltaRix.Services.SubWindows;
using SoltaRix.Services.VideoView;
using SoltaRix.Services.Windows;
using SoltaRix.Services.Windows.Navigation;
using SoltaRix.Services.Windows.Print;
using SoltaRix.Services.Windows.SubWindows;
using SoltaRix.Services.Windows.TempFile;
using SoltaRix.Services.Windows.VideoView;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.ViewModels.SubWindows;
using SoltaRix.ViewModels.SubWindows.CustomMessage;
using SoltaRix.ViewModels.ToolBar;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.ViewModels.Visualizer;
using MToolKit.MVVM.Framework;
using System.Linq;
using System.Windows;

namespace SoltaRix.ViewModels
{
    /// <summary>
    /// Central place where container registrations are made and where services and view models are
    /// handed out; registrations happen once per construction, so nothing can be resolved correctly
    /// before an instance exists.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Filled on the first GetInstance call and reused after that; a locator created with new
        /// elsewhere is not stored here.
        /// </summary>
        private static ViewModelLocator viewModelLocator;
        //服务
        private IVideoManagerService iVideoManagerService = null;
        /// <summary>
        /// These fields stay null until their property is first read, then hold the resolved
        /// service for this locator's lifetime.
        /// </summary>
        private ICaptureAudioDisplay iCaptureAudioDisplay= null;
        private ITextService iTextService = null;
        private IExcelService iExcelService = null;
        private IProcessWindowFactory processWindow;
        private IAutoCloseDialogFactory iAutoCloseDialogFactory;
        private IWarningDialogFactory iWarnFactoory;
        private VideoManagerViewModel videoManagerViewModel;
        private ISubCamaraEnable iSubCamaraEnable;
        /// <summary>
        /// Static, so these window references are shared by every locator instance and can be
        /// reached without one.
        /// </summary>
        public static Window MainViewInstance;
        public static Window OCRMainViewInstance;
        /// <summary>
        /// Fixed interface-to-class registrations come first, then the Register helpers whose
        /// choice depends on runtime settings or hardware.
        /// </summary>
        public ViewModelLocator()
        {
            //服务注入及对应ViewModel创建
            IocContainer.Register<IVideoManagerService, VideoManagerService>();
            IocContainer.Register<ICaptureAudioDisplay, CaptureAudioDisplay>();
            IocContainer.Register<ITextService, TextService>();
            IocContainer.Register<IProcessWindowFactory, ProcessWindowFactory>();
            IocContainer.Register<ISubWindowShowDialog, SubWindowShowDialog>();
            IocContainer.Register<IFileExtension, FileExtension>();
            IocContainer.Register<IAutoCloseDialogFactory, AutoCloseDialogFactory>();
            IocContainer.Register<INavigationBeforeProcess, NavigationBeforeProcess>();
            IocContainer.Register<IServiceModelFactory, ServiceModelFactory>();
            IocContainer.Register<IVideoMinRecordTime, VideoMinRecordTime>();
            IocContainer.Register<ITimingCapture, TimingCaptureService>();
            IocContainer.Register<IPrint, WindowsPrintForNimoPrinter>();
            IocContainer.Register<IWarningDialogFactory, WarningDialogWindow>();
            IocContainer.Register<IImageOutputFormat, ImageOutputFormatService>();

            // Each helper below reads its setting only once, here, so a later change to
            // App.RenderMode, App.SoftwareModel or the screen count does not switch an
            // implementation already registered.
            RegisterScreenByCount();
            RegisterLanguageFilterByVersion();
            RegisterRecoverTempFile();
            RegisterSubCamara();
            RegisterRotateAngle();
            RegisterRenderSvc();
            RegisterTitleSvc();
            RegisterOcrService();
            RegisterConvertService();
        }

        private void RegisterConvertService()
        {
            // The class is qualified with its namespace because the simple name CmConvertService
            // also names the imported namespace.
            IocContainer.Register<ICmConvertService, CmConvertService.lmpl.CmConvertService>();
        }

        private void RegisterOcrService()
        {
            IocContainer.Register<IOcrService, IrisOcrService>();
        }

        private void RegisterTitleSvc()
        {
            // Only SDL2 picks the SDL title bar; every other render mode falls through to
            // ImageRenderTitleSvc.
            if (App.RenderMode == SRenderMode.SDL2)
            {
                IocContainer.Register<ITitleBarSvc, SDLRenderTitleBarSvc>();
            }
            else
            {
                IocContainer.Register<ITitleBarSvc, ImageRenderTitleSvc>();
            }
        }
        private void RegisterRenderSvc()
        {
            // Same split as the title bar: SDL2 gets SDL2RenderVisualizerSvc, any other mode gets
            // ImageRenderVisualizerSvc.
            if (App.RenderMode == SRenderMode.SDL2)
            {
                IocContainer.Register<IRenderVisulizerOptionSvc, SDL2RenderVisualizerSvc>();
            }
            else
            {
                IocContainer.Register<IRenderVisulizerOptionSvc, ImageRenderVisualizerSvc>();
            }
        }

        private void RegisterRotateAngle()
        {
            // Only the exact value 1 enables rotation; 0, 2 or any other number registers
            // NoRotateAngleService.
            if (App.SoftwareModel.IsRotateAngleForA4 == 1)
            {
                IocContainer.Register<IRotateAngle, RotateAngleService>();
            }
            else
            {
                IocContainer.Register<IRotateAngle, NoRotateAngleService>();
            }
        }

        private void RegisterSubCamara()
        {
            IocContainer.Register<ISubCamaraEnable, SubCamaraEnable>();
        }

        private void RegisterRecoverTempFile()
        {
            // As with rotation, only 1 turns temp-file recovery on; any other value registers
            // NoRecoverTempFile.
            if (App.SoftwareModel.IsOpenRecoverTempFile == 1)
            {
                IocContainer.Register<IRecoverTempFile, RecoverTempFile>();
            }
            else
            {
                IocContainer.Register<IRecoverTempFile, NoRecoverTempFile>();
            }
        }

        private void RegisterLanguageFilterByVersion()
        {
            // Three-way choice: 2 gives IRISLanguage, 1 gives AvailableLanguage, and every other
            // value, such as 0 or 3, gives NormalLanguage.
            if (App.SoftwareModel.IsUseAvailableLanguage == 2)
            {
                IocContainer.Register<ILanguageFilter, IRISLanguage>();
            }
            else if (App.SoftwareModel.IsUseAvailableLanguage == 1)
            {
                IocContainer.Register<ILanguageFilter, AvailableLanguage>();
            }
            else
            {
                IocContainer.Register<ILanguageFilter, NormalLanguage>();
            }
        }
        /// <summary>
        /// Static because it uses no instance state; it counts monitors once at construction time.
        /// </summary>
        private static void RegisterScreenByCount()
        {
            var allScreens = System.Windows.Forms.Screen.AllScreens;
            // Count() comes from System.Linq over the Screen array; two monitors register
            // MultiSrceen, while one, or an empty array, registers SingleSrceen.
            if (allScreens.Count() > 1)
            {
                IocContainer.Register<IScreen, MultiSrceen>();
            }
            else
            {
                IocContainer.Register<IScreen, SingleSrceen>();
            }
        }
        /// <summary>
        /// Needs a running WPF application, since it goes through Application.Current. FindResource
        /// throws if no "Locator" resource exists, and the cast fails if that resource is another
        /// type. The result is cached, so every later call returns the same object.
        /// </summary>
        public static ViewModelLocator GetInstance()
        {
            if (viewModelLocator == null)
            {
                viewModelLocator = (ViewModelLocator)System.Windows.Application.Current.FindResource("Locator");
            }
            return viewModelLocator;
        }
        public IVideoManagerService IVideoManagerService
        {
            get
            {
                // Resolves only while the field is null; if Resolve ever returned null, the next
                // read would try again.
                if (iVideoManagerService == null)
                {
                    iVideoManagerService = IocContainer.Resolve<IVideoManagerService>();
                }
                return iVideoManagerService;
            }
        }

        public ICaptureAudioDisplay ICaptureAudioDisplay
        {
            get
            {
                if (iCaptureAudioDisplay == null)
                {
                    iCaptureAudioDisplay = IocContainer.Resolve<ICaptureAudioDisplay>();
                }
                return iCaptureAudioDisplay;
            }
        }

        public ITextService ITextService
        {
            get
            {
                if (iTextService == null)
                {
                    iTextService = IocContainer.Resolve<ITextService>();
                }
                return iTextService;
            }
        }

        public IExcelService IExcelService
        {
            get
            {
                if (iExcelService == null)
                {
                    iExcelService = IocContainer.Resolve<IExcelService>();
                }
                return iExcelService;
            }
        }

        /// <summary>
        /// Same lazy pattern as the properties above, keyed on the processWindow field.
        /// </summary>
        public IProcessWindowFactory ProcessWindow
        {
            get
            {
                if (processWindow == null)
                {
                    processWindow = IocContainer.Resolve<IProcessWindowFactory>();

                }
                return processWindow;
            }
        }

        public IAutoCloseDialogFactory IAutoCloseFactory
        {
            get
            {
                if (iAutoCloseDialogFactory == null)
                {
                    iAutoCloseDialogFactory = IocContainer.Resolve<IAutoCloseDialogFactory>();

                }
                return iAutoCloseDialogFactory;
            }
        }


        /// <summary>
        /// Backed by iWarnFactoory; the container maps IWarningDialogFactory to WarningDialogWindow
        /// in the constructor.
        /// </summary>
        public IWarningDialogFactory IWarnFactory
        {
            get
            {
                if (iWarnFactoory == null)
                {
                    iWarnFactoory = IocContainer.Resolve<IWarningDialogFactory>();

                }
                return iWarnFactoory;
            }
        }


        #region 模型实例
        /// <summary>
        /// Built with new rather than through the container, so its dependencies are whatever its
        /// parameterless constructor sets up; one instance is kept per locator.
        /// </summary>
        public VideoManagerViewModel VideoManagerViewModel
        {
            get
            {
                if (videoManagerViewModel == null)
                    videoManagerViewModel = new VideoManagerViewModel();
                return videoManagerViewModel;
            }
        }
        #endregion

        #region 事件ViewModel实例

        /// <summary>
        /// Resolves the SubCamaraEnable registration made by RegisterSubCamara and keeps it for
        /// later reads.
        /// </summary>
        public ISubCamaraEnable ISubCamaraEnable
        {
            get
            {
                if (iSubCamaraEnable == null)
                {
                    iSubCamaraEnable = IocContainer.Resolve<ISubCamaraEnable>();
                }
                return iSubCamaraEnable;
            }
        }
        /// <summary>
        /// From here on, each view model is resolved by a string key on every read, and the locator
        /// keeps no copy. Whether callers share one instance or get a new one each time depends on
        /// how the container handles that key.
        /// </summary>
        public CommonMainViewModel CommonMainViewModel
        {
            get
            {
                // The key string matches the type name; if the two drift apart, the lookup uses
                // the key, not the type.
                return IocContainer.Resolve<CommonMainViewModel>("CommonMainViewModel");
            }
        }
        public ToolBarViewModel ToolBarViewModel
        {
            get
            {
                // Read on every access, so two bindings to this property each trigger their own
                // resolve call.
                return IocContainer.Resolve<ToolBarViewModel>("ToolBarViewModel");
            }
        }
        public VisualizerViewModel VisualizerViewModel
        {
            get
            {
                return IocContainer.Resolve<VisualizerViewModel>("VisualizerViewModel");
            }
        }
        public ClearWaringViewModel ClearWaringViewModel
        {
            get
            {
                return IocContainer.Resolve<ClearWaringViewModel>("ClearWaringViewModel");
            }
        }
        public ProcessWindowViewModel ProcessWindowViewModel
        {
            get
            {
                // This keyed view model is separate from the ProcessWindow factory property, which
                // is resolved by interface and cached.
                return IocContainer.Resolve<ProcessWindowViewModel>("ProcessWindowViewModel");
            }
        }
        public AutoCloseViewModel AutoCloseViewModel
        {
            get
            {
                // Resolved by name on each read, unlike IAutoCloseFactory, which is cached in a
                // field.
                return IocContainer.Resolve<AutoCloseViewModel>("AutoCloseViewModel");
            }
        }
        public FolderViewModel FolderViewModel
        {
            get
            {
                return IocContainer.Resolve<FolderViewModel>("FolderViewModel");
            }
        }


        public VideoNavigationViewModel VideoNavigationViewModel
        {
            get
            {
                // The navigation view models here and below follow the same keyed, uncached
                // pattern.
                return IocContainer.Resolve<VideoNavigationViewModel>("VideoNavigationViewModel");
            }
        }


        public VisualizerNavigationViewModel VisualizerNavigationViewModel
        {
            get
            {
                return IocContainer.Resolve<VisualizerNavigationViewModel>("VisualizerNavigationViewModel");
            }
        }

        public VideoViewModel VideoViewModel
        {
            get
            {
                return IocContainer.Resolve<VideoViewModel>("VideoViewModel");
            }
        }

        public VisualizerSetViewModel VisualizerSetViewModel
        {
            get
            {
                return IocContainer.Resolve<VisualizerSetViewModel>("VisualizerSetViewModel");
            }
        }
        public TitleBarViewModel TitleBarViewModel
        {
            // The expression-bodied getter behaves the same as the block getters above: one keyed
            // resolve per read.
            get => IocContainer.Resolve<TitleBarViewModel>("TitleBarViewModel");
        }

        public MultiPageOutputDialogViewModel MultiPageOutputDialogViewModel 
        {
            // Same keyed lookup in the short getter form.
            get=> IocContainer.Resolve<MultiPageOutputDialogViewModel>("MultiPageOutputDialogViewModel");
        }

        public CheckedViewModel CheckedViewModel
        {
            get=> IocContainer.Resolve<CheckedViewModel>("CheckedViewModel");
        }

        public RegistrationViewModel RegistrationViewModel
        {
            get
            {
                // The last keyed view model; it is not cached, like the others in this region.
                return IocContainer.Resolve<RegistrationViewModel>("RegistrationViewModel");
            }
        }
        #endregion

        /// <summary>
        /// Static, so the value is shared across all locators and is false until something sets it.
        /// </summary>
        public static bool IsEpubEnabled = false;

    }
}
