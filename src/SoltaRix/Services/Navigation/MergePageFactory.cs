/*
 * Creates new merge page models with an empty file path and ModelType 1. The two variants differ
 * only in whether the page starts in the processing state.
 */
using SoltaRix.Models.TempFile;
using System.Windows;

namespace SoltaRix.Services.Navigation
{
    public class MergePageFactory
    {
        /// <summary>
        /// 创建一条Merge页模型
        /// </summary>
        /// <returns></returns>
        public static MergePageModel CreateMergePage()
        {
            var mergePage = new MergePageModel {FileInfo = new FileModel { Path = string.Empty, ModelType = 1 }, IsProcessing = false };

            return mergePage;
        }

        public static MergePageModel CreateMergePageWithProcess()
        {
            // Same empty file entry, but the page is marked as processing from the start.
            var mergePage = new MergePageModel { FileInfo = new FileModel { Path = string.Empty, ModelType = 1 }, IsProcessing = true };
            return mergePage;
        }
    }
}
