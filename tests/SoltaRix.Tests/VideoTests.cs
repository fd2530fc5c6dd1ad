using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using SoltaRix.Helpers;
using SoltaRix.Models.VideoManager;
using SoltaRix.Services.Windows;
using SoltaRix.ViewModels.VideoManager;
using Xunit;

namespace SoltaRix.Tests
{
    public class VideoTests
    {
        /// <summary>
        /// The service's constructor hands the image key to the camera SDK, which is not on this machine:
        /// the service logic is reached on an instance made without it.
        /// </summary>
        private static VideoManagerService ServiceWithoutSdk()
        {
            return (VideoManagerService)FormatterServices.GetUninitializedObject(typeof(VideoManagerService));
        }

        /// <summary>
        /// The description file as the helper checks it (file name) and as XmlDocument reads it (URI); on Windows both are one file.
        /// </summary>
        private static string[] DescriptionFiles()
        {
            string path = ResolutionHelper.ResolutionPath;
            string uriPath = new Uri(path).LocalPath;
            return uriPath == path ? new[] { path } : new[] { path, uriPath };
        }

        private static Dictionary<string, string> WriteDescriptionFiles(string content)
        {
            var saved = new Dictionary<string, string>();
            foreach (string file in DescriptionFiles())
            {
                saved[file] = File.Exists(file) ? File.ReadAllText(file) : null;
                if (content == null)
                {
                    File.Delete(file);
                }
                else
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllText(file, content);
                }
            }
            return saved;
        }

        private static void RestoreDescriptionFiles(Dictionary<string, string> saved)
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

        private static int OperateInitResult(VideoManagerService service, int err)
        {
            MethodInfo method = typeof(VideoManagerService).GetMethod("OperateInitResult", BindingFlags.Instance | BindingFlags.NonPublic);
            return (int)method.Invoke(service, new object[] { err });
        }

        /// <summary>
        /// J7: the SDK init code becomes the start result: 0 ok, 263 (no licence) 1, any other error 2.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(263, 1)]
        [InlineData(3, 2)]
        public void InitResultMapsLicenceAndErrors(int sdkCode, int expected)
        {
            Assert.Equal(expected, OperateInitResult(ServiceWithoutSdk(), sdkCode));
        }

        /// <summary>
        /// J8: devices (and microphones) with the same name are told apart by a running number; unique names stay.
        /// </summary>
        [Fact]
        public void SameDeviceNamesAreNumbered()
        {
            var names = new List<string> { "Camera", "Camera", "Document", "Camera" };

            ServiceWithoutSdk().DissimilateSameNmae4Collection(names.Count, i => names[i], (i, name) => names[i] = name);

            Assert.Equal(new[] { "Camera #1", "Camera #2", "Document", "Camera #3" }, names);
        }

        /// <summary>
        /// J9: a resolution shows the text of resolutiondescription.xml for its size, otherwise "width x height".
        /// </summary>
        [Fact]
        public void ResolutionDescriptionComesFromTheDescriptionFile()
        {
            var saved = WriteDescriptionFiles("<?xml version=\"1.0\"?><Resolutions><Resolution Width=\"3264\" Height=\"2448\" Description=\"8M\" /><Resolution Width=\"bad\" Height=\"1\" Description=\"x\" /></Resolutions>");
            try
            {
                Assert.True(ResolutionHelper.LoadResolutions());

                Assert.Equal("8M", new ResolutionModel(0, 3264, 2448, 5, 15, true, null).Description);
                Assert.Equal("640x480", new ResolutionModel(1, 640, 480, 5, 30, true, null).Description);
            }
            finally
            {
                RestoreDescriptionFiles(saved);
            }
        }

        /// <summary>
        /// J9: without a description file every resolution reads "width x height".
        /// </summary>
        [Fact]
        public void MissingDescriptionFileLeavesPlainSizes()
        {
            var saved = WriteDescriptionFiles(null);
            try
            {
                Assert.False(ResolutionHelper.LoadResolutions());
                Assert.Equal("1920x1080", new ResolutionModel(0, 1920, 1080, 5, 30, true, null).Description);
            }
            finally
            {
                RestoreDescriptionFiles(saved);
            }
        }
    }
}
