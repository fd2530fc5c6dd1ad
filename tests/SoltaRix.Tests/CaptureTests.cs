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
        /// Output format choice: only the searchable/text PDF and the office/text formats go through OCR.
        /// </summary>
        [Theory]
        [InlineData(OutputFormatEnum.PDF_Searchable, true)]
        [InlineData(OutputFormatEnum.PDF_Text, true)]
        [InlineData(OutputFormatEnum.Word, true)]
        [InlineData(OutputFormatEnum.Excel, true)]
        [InlineData(OutputFormatEnum.Text, true)]
        [InlineData(OutputFormatEnum.PDF, false)]
        [InlineData(OutputFormatEnum.JPG, false)]
        [InlineData(OutputFormatEnum.TIF, false)]
        public void OcrIsNeededOnlyForTextFormats(OutputFormatEnum format, bool needOcr)
        {
            Assert.Equal(needOcr, PathHelper.IsNeedOCRFormat(format));
        }

        /// <summary>
        /// Prefix rule: empty is allowed; too long or a character Windows forbids in file names is refused.
        /// </summary>
        [Theory]
        [InlineData("", true)]
        [InlineData("IMG_", true)]
        [InlineData("IMG:", false)]
        [InlineData("a/b", false)]
        [InlineData("a*b", false)]
        [InlineData("0123456789012345678901234567890", false)]
        public void PrefixIsValidated(string prefix, bool valid)
        {
            Assert.Equal(valid, PathHelper.Valid(prefix, 30));
        }

        /// <summary>
        /// Numbering chosen by the user: the number set is used with four digits and counts up.
        /// </summary>
        [Fact]
        public void UserFileNumberHasFourDigitsAndCountsUp()
        {
            PathHelper.SetFileNo("7");
            Assert.Equal("0007", PathHelper.GetFileNoStr());
            Assert.Equal("0007", PathHelper.GetFileNameByNameFormatEnum(folder, NameFormatEnum.Number, true));

            PathHelper.UpdateFileNo();
            Assert.Equal("0008", PathHelper.GetFileNoStr());
        }

        /// <summary>
        /// Saving over an existing file: the new file gets (1), (2)... before the extension.
        /// </summary>
        [Fact]
        public void ExistingFileNameGetsACounter()
        {
            var path = Path.Combine(folder, "scan.jpg");
            Assert.Equal(path, PathHelper.CreateNewNameIsExistSameFileName(path));

            File.WriteAllText(path, string.Empty);
            File.WriteAllText(Path.Combine(folder, "scan(1).jpg"), string.Empty);

            Assert.Equal(Path.Combine(folder, "scan(2).jpg"), PathHelper.CreateNewNameIsExistSameFileName(path));
        }

        /// <summary>
        /// Region geometry: two sloped lines meet where both equations hold; a vertical line is met at its x.
        /// </summary>
        [Fact]
        public void LinesIntersect()
        {
            var sloped = RegionHelper.GetIntersection(new PointF(0, 0), new PointF(10, 10), new PointF(0, 10), new PointF(10, 0));
            var vertical = RegionHelper.GetIntersection(new PointF(0, 0), new PointF(2, 4), new PointF(3, -5), new PointF(3, 5));

            Assert.Equal(new PointF(5, 5), sloped);
            Assert.Equal(new PointF(3, 6), vertical);
        }

        /// <summary>
        /// Region geometry: parallel lines (sloped or both vertical) have no intersection and give (0, 0).
        /// </summary>
        [Fact]
        public void ParallelLinesGiveOrigin()
        {
            Assert.Equal(new PointF(0, 0), RegionHelper.GetIntersection(new PointF(0, 0), new PointF(1, 1), new PointF(0, 2), new PointF(1, 3)));
            Assert.Equal(new PointF(0, 0), RegionHelper.GetIntersection(new PointF(1, 0), new PointF(1, 5), new PointF(4, 0), new PointF(4, 5)));
        }
    }
}
