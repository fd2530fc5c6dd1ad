using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using MToolKit.MVVM.Framework;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.Helpers;
using SoltaRix.Models.VideoManager;
using SoltaRix.Services.Windows;
using SoltaRix.ViewModels.Services.ToolBar;
using SoltaRix.ViewModels.VideoManager;
using Xunit;

namespace SoltaRix.Tests
{
    public class VideoTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// The service's constructor hands the image key to the camera SDK, which is not on this machine:
        /// the service logic is reached on an instance made without it.
        /// </summary>
        private static VideoManagerService ServiceWithoutSdk()
        {
            // This skips the constructor and all field initializers, so every field is null or
            // zero. A test must set any field that the method under test reads (see
            // _cacheDeviceList).
            return (VideoManagerService)FormatterServices.GetUninitializedObject(typeof(VideoManagerService));
        }

        /// <summary>
        /// The SDK init code (InitService at start, ReloadSDK) becomes the start result that decides whether
        /// the preview opens: 0 ok, 263 (no licence) 1, any other error 2.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(263, 1)]
        [InlineData(3, 2)]
        public void InitResultMapsLicenceAndErrors(int sdkCode, int expected)
        {
            // The private method is found by name. After a rename GetMethod returns null and
            // Invoke throws NullReferenceException.
            MethodInfo operateInitResult = typeof(VideoManagerService).GetMethod("OperateInitResult", Private);

            Assert.Equal(expected, (int)operateInitResult.Invoke(ServiceWithoutSdk(), new object[] { sdkCode }));
        }

        /// <summary>
        /// Devices and microphones with the same name are told apart by a running number; unique names stay
        /// (called once over the whole list, as the microphone list does).
        /// </summary>
        [Fact]
        public void SameDeviceNamesAreNumbered()
        {
            var names = new List<string> { "Camera", "Camera", "Document", "Camera" };

            // Names are read and written by index. Numbering follows position: the first duplicate
            // gets #1, and the unique "Document" is left as it is.
            ServiceWithoutSdk().DissimilateSameNmae4Collection(names.Count, i => names[i], (i, name) => names[i] = name);

            Assert.Equal(new[] { "Camera #1", "Camera #2", "Document", "Camera #3" }, names);
        }

        /// <summary>
        /// Hot-plug: a device change that the SDK reports while the device list is being rebuilt is ignored.
        /// </summary>
        [Fact]
        public void DeviceChangeDuringARebuildIsIgnored()
        {
            var viewModel = (VideoManagerViewModel)FormatterServices.GetUninitializedObject(typeof(VideoManagerViewModel));
            MethodInfo onDeviceListChanged = typeof(VideoManagerViewModel).GetMethod("OnDeviceListChanged", Private);
            // This marks a device list rebuild in progress. A false result means the change was
            // ignored.
            DeviceOpManager.isUpdateVideoManager = true;
            try
            {
                Assert.False((bool)onDeviceListChanged.Invoke(viewModel, new object[] { 1, new StringBuilder("Camera") }));
            }
            finally
            {
                // The flag is static, so it is reset even when the assert fails. Otherwise later
                // tests would see a rebuild still running.
                DeviceOpManager.isUpdateVideoManager = false;
            }
        }

        /// <summary>
        /// The resolution list (DisplayMemberPath Description) shows the text of resolutiondescription.xml for
        /// a size, read on first use, otherwise "width x height"; a broken entry doesn't lose the others.
        /// </summary>
        [Fact]
        public void ResolutionShowsItsDescriptionOrItsSize()
        {
            // The helper checks the file by name and XmlDocument reads it as a URI: one file on Windows, two here.
            string path = ResolutionHelper.ResolutionPath;
            // The original contents are keyed by path, and null means the file did not exist and
            // is deleted afterwards. Distinct is needed because ToDictionary throws on the
            // duplicate path that Windows gives.
            var saved = new[] { path, new Uri(path).LocalPath }.Distinct().ToDictionary(f => f, f => File.Exists(f) ? File.ReadAllText(f) : null);
            try
            {
                foreach (string file in saved.Keys)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    // The first entry's Width cannot be parsed as a number. The second entry must
                    // still be found.
                    File.WriteAllText(file, "<?xml version=\"1.0\"?><Resolutions><Resolution Width=\"bad\" Height=\"1\" Description=\"x\" />"
                        + "<Resolution Width=\"3264\" Height=\"2448\" Description=\"8M\" /></Resolutions>");
                }
                // Clearing the cached table forces the file to be read again on the next
                // Description. The finally block clears it again, so later readers load the
                // restored file.
                ResolutionHelper.ResolutionTranslate = null;

                Assert.Equal("8M", new ResolutionModel(0, 3264, 2448, 5, 15, true, null).Description);
                // No entry exists for 640x480, so the size text is shown instead.
                Assert.Equal("640x480", new ResolutionModel(1, 640, 480, 5, 30, true, null).Description);
            }
            finally
            {
                foreach (var file in saved)
                {
                    if (file.Value == null)
                    {
                        File.Delete(file.Key);
                    }
                    else
                    {
                        File.WriteAllText(file.Key, file.Value);
                    }
                }
                ResolutionHelper.ResolutionTranslate = null;
            }
        }

        /// <summary>
        /// Wi-Fi discovery collects the device numbers that the SDK calls back with until its end mark -1.
        /// </summary>
        [Fact]
        public void DiscoveryCollectsDevicesUntilTheEndMark()
        {
            VideoManagerService service = ServiceWithoutSdk();
            var found = new List<int>();
            // The uninitialized service has no list, so the test supplies one and inspects it
            // afterwards.
            typeof(VideoManagerService).GetField("_cacheDeviceList", Private).SetValue(service, found);
            MethodInfo discoverType = typeof(VideoManagerService).GetMethod("DiscoverType", Private);

            // Device number 2 is collected, and discovery is not over yet.
            discoverType.Invoke(service, new object[] { 2, IntPtr.Zero });
            Assert.False((bool)typeof(VideoManagerService).GetField("_isDiscoverOver", Private).GetValue(service));
            // The end mark -1 finishes discovery and is not added to the list.
            discoverType.Invoke(service, new object[] { -1, IntPtr.Zero });

            Assert.Equal(new[] { 2 }, found);
            Assert.True((bool)typeof(VideoManagerService).GetField("_isDiscoverOver", Private).GetValue(service));
        }

        /// <summary>
        /// The tool bar's zoom buttons ask the video view to enlarge ("Zoom in", ZoomOut) or shrink
        /// ("Zoom out", ZoomIn) the picture.
        /// </summary>
        [Fact]
        public void ToolBarZoomButtonsEnlargeOrShrinkThePicture()
        {
            var requests = new List<bool>();
            Action<object, VideoSizeChangedEventArgs> handler = (sender, e) => requests.Add(e.IsEnlarge);
            EventAggregator<VideoSizeChangedEventArgs>.Instance.Event += handler;
            try
            {
                // ZoomOut asks to enlarge (IsEnlarge true) and ZoomIn to shrink. The requests are
                // recorded in call order.
                ToolBarViewModelService.ZoomOut(null);
                ToolBarViewModelService.ZoomIn(null);
            }
            finally
            {
                // The aggregator instance is shared, so the handler is removed even when a call
                // throws.
                EventAggregator<VideoSizeChangedEventArgs>.Instance.Event -= handler;
            }

            Assert.Equal(new[] { true, false }, requests);
        }

        /// <summary>
        /// The shipped settings put A3/A4 on the tool bar (IsShowA3InTab 0): for an A3 camera btnChangA3A4 is
        /// the only way into ChangA3A4, as the "in tab" form is shown by no view.
        /// </summary>
        [Fact]
        public void ShippedSettingsShowTheToolBarA3A4Button()
        {
            Assert.Equal(0, Models.SoftwareModel.Load().IsShowA3InTab);
        }
    }
}
