using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using SoltaRix.Enums;
using SoltaRix.Helpers;
using SoltaRix.Models.Services;
using Xunit;

namespace SoltaRix.Tests
{
    /// <summary>
    /// Capture and output: file naming, numbering, output format choice and name rules (PathHelper).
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
        /// J25: a snapshot saved as an image is named prefix + number in the capture folder, and is marked as an image.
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
        /// J25: when the numbered name is taken the next number is used.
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
        /// J25: named by date and time, the file name is prefix + yyyyMMdd_HHmmss.
        /// </summary>
        [Fact]
        public void DateTimeNameUsesTheCaptureTime()
        {
            var path = PathHelper.GetFinalFilePath(CreateServiceModel(OutputFormatEnum.BMP, NameFormatEnum.DateTime), false);

            Assert.Matches(new Regex(@"\\IMG_\d{8}_\d{6}\.bmp$"), path);
        }

        /// <summary>
        /// J27: the multi-page PDF is named PDF_0001; a searchable PDF carries the _SCH mark, a text PDF _TXT.
        /// </summary>
        [Fact]
        public void MultiPagePdfNameMarksSearchableAndTextOutput()
        {
            Assert.Equal(folder + "\\PDF_0001.pdf", PathHelper.CreateFileFullPath(folder, "PDF_", NameFormatEnum.Number, OutputFormatEnum.PDF, "pdf", false));
            Assert.Equal(folder + "\\PDF_0001_SCH.pdf", PathHelper.CreateFileFullPath(folder, "PDF_", NameFormatEnum.Number, OutputFormatEnum.PDF_Searchable, "pdf", false));
            Assert.Equal(folder + "\\PDF_0001_TXT.pdf", PathHelper.CreateFileFullPath(folder, "PDF_", NameFormatEnum.Number, OutputFormatEnum.PDF_Text, "pdf", false));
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
    }
}
