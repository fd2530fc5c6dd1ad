using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using MToolKit.MVVM.Framework;
using SoltaRix.Enums;
using SoltaRix.Helpers;
using SoltaRix.Models.Services;
using SoltaRix.Services;
using SoltaRix.Services.Windows.Print;
using Xunit;

namespace SoltaRix.Tests
{
    /// <summary>
    /// Capture and output: file naming and numbering (PathHelper, as the capture and multi-page save call it), print.
    /// </summary>
    public class CaptureTests : IDisposable
    {
        private readonly string folder;

        public CaptureTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "SoltaRixCapture_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);

            // PathHelper joins folder and name with '\': off Windows that makes files beside the folder
            foreach (var file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(folder) + "*"))
            {
                File.Delete(file);
            }
        }

        private ServiceModel CreateServiceModel(OutputFormatEnum output, NameFormatEnum nameFormat)
        {
            return new ServiceModel
            {
                CurrentNavigationFolderPath = folder,
                OutputInfo = new ServiceOutputImageModel { Prefix = "IMG_", OutputFormat = output, NameFormat = nameFormat }
            };
        }

        /// <summary>
        /// A snapshot saved as an image is named prefix + number in the capture folder, and is marked as an image.
        /// </summary>
        [Fact]
        public void SnapshotImageIsNamedWithPrefixAndNumber()
        {
            var serviceModel = CreateServiceModel(OutputFormatEnum.PNG, NameFormatEnum.Number);

            var path = PathHelper.GetFinalFilePath(serviceModel, false);

            Assert.Equal(folder + "\\IMG_0001.png", path);
            Assert.True(serviceModel.IsImage);
        }

        /// <summary>
        /// A transparent image is saved as a PNG file.
        /// </summary>
        [Fact]
        public void TransparentImageTakesThePngExtension()
        {
            var path = PathHelper.GetFinalFilePath(CreateServiceModel(OutputFormatEnum.Transparent, NameFormatEnum.Number), false);

            Assert.Equal(folder + "\\IMG_0001.png", path);
        }

        /// <summary>
        /// When the numbered name is taken the next number is used.
        /// </summary>
        [Fact]
        public void TakenNumberMovesToTheNextNumber()
        {
            var first = PathHelper.GetFinalFilePath(CreateServiceModel(OutputFormatEnum.PNG, NameFormatEnum.Number), false);
            File.WriteAllText(first, string.Empty);

            var second = PathHelper.GetFinalFilePath(CreateServiceModel(OutputFormatEnum.PNG, NameFormatEnum.Number), false);

            Assert.Equal(folder + "\\IMG_0002.png", second);
        }

        /// <summary>
        /// Named by date and time, the file name is prefix + yyyyMMdd_HHmmss.
        /// </summary>
        [Fact]
        public void DateTimeNameUsesTheCaptureTime()
        {
            var path = PathHelper.GetFinalFilePath(CreateServiceModel(OutputFormatEnum.BMP, NameFormatEnum.DateTime), false);

            Assert.Matches(new Regex(@"\\IMG_\d{8}_\d{6}\.bmp$"), path);
        }

        /// <summary>
        /// A capture saved as searchable PDF takes the extension of its format (the service registered at start-up)
        /// and the _SCH mark.
        /// </summary>
        [Fact]
        public void SearchablePdfCaptureIsMarkedSch()
        {
            IocContainer.Register<IFileExtension, FileExtension>();
            var path = PathHelper.GetFinalFilePath(CreateServiceModel(OutputFormatEnum.PDF_Searchable, NameFormatEnum.Number), false, false);

            Assert.Equal(folder + "\\IMG_0001_SCH.pdf", path);
        }

        /// <summary>
        /// The multi-page save names its PDF PDF_0001; the searchable one carries the _SCH mark.
        /// </summary>
        [Fact]
        public void MultiPagePdfNameMarksSearchableOutput()
        {
            Assert.Equal(folder + "\\PDF_0001.pdf", PathHelper.CreateFileFullPath(folder, "PDF_", NameFormatEnum.Number, OutputFormatEnum.PDF, "pdf", false));
            Assert.Equal(folder + "\\PDF_0001_SCH.pdf", PathHelper.CreateFileFullPath(folder, "PDF_", NameFormatEnum.Number, OutputFormatEnum.PDF_Searchable, "pdf", false));
        }

        /// <summary>
        /// Prefix rule: empty is allowed; too long or a character Windows forbids in file names is refused.
        /// </summary>
        [Theory]
        [InlineData("", true)]
        [InlineData("IMG_", true)]
        [InlineData("IMG:", false)]
        [InlineData("0123456789012345678901234567890", false)]
        public void PrefixIsValidated(string prefix, bool valid)
        {
            Assert.Equal(valid, PathHelper.Valid(prefix, 30));
        }

        /// <summary>
        /// Selected pictures go to NimoPrinter beside the program (the print service registered at start-up),
        /// started with "language;Doc;file;file", extensions in lower case.
        /// </summary>
        [Fact]
        public void PicturesArePrintedThroughNimoPrinter()
        {
            // a stand-in printer that writes down its argument; Mono starts the program's '\' path with '/'
            var printer = (AppDomain.CurrentDomain.BaseDirectory + "Dynamics\\NimoPrint\\NimoPrinter 3.1.0.exe").Replace('\\', '/');
            var printed = Path.Combine(folder, "printed.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(printer));
            File.WriteAllText(printer, "#!/bin/sh\nprintf '%s' \"$1\" > '" + printed + "'\n");
            Process.Start("chmod", "+x \"" + printer + "\"").WaitForExit();
            LanguageHelper.ReadCache();
            LanguageHelper.LoadLanguage("de-de");
            try
            {
                new WindowsPrintForNimoPrinter().Print(new List<string> { folder + "/Page.JPG", folder + "/Scan.png" });

                Assert.Equal("DE;Doc;" + folder + "\\Page.jpg;" + folder + "\\Scan.png", File.ReadAllText(printed));
            }
            finally
            {
                LanguageHelper.LoadLanguage("en-us");
                Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(printer)), true);
            }
        }
    }
}
