/*
 * Creates new multi-page models that all start disabled, with an empty file path and ModelType 1.
 * The three variants differ in whether the export check is visible and whether the page starts as
 * processing.
 */
using SoltaRix.Helpers.ImageManager;
using SoltaRix.Models.TempFile;
using System.Windows;

namespace SoltaRix.Services.Navigation
{
    public class MultiPageFactory
    {
        public static MultiPageModel CreateMultiPageWithExportAndProcessing()
        {
            var multiPageM = new MultiPageModel { FileInfo = new FileModel{ Path = string.Empty, ModelType = 1 }, ExportCheckedVisibility = Visibility.Visible, IsEnabled = false,IsProcessing =true };
            return multiPageM;
        }

        public static MultiPageModel CreateMultiPageWithExport()
        {
            var multiPageM = new MultiPageModel { FileInfo = new FileModel { Path = string.Empty, ModelType = 1 }, ExportCheckedVisibility = Visibility.Visible, IsEnabled = false};
            return multiPageM;
        }

        public static MultiPageModel CreateMultiPage()
        {
            // Collapsed hides the export check and, unlike Hidden, also frees the layout space it
            // would take.
            var multiPageM = new MultiPageModel { FileInfo = new FileModel { Path = string.Empty, ModelType = 1 }, ExportCheckedVisibility = Visibility.Collapsed,IsEnabled=false};

            return multiPageM;
        }
    }
}
