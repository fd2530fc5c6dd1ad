/*
 * Contract for managing visualizer previews by device key and window key. It covers opening,
 * adding, removing and rebinding previews, setting up desktop detection, creating a visualizer and
 * saving an image.
 */
using SoltaRix.Enums.VP;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Models.Visualizer;
using System.Collections.Generic;
using System.Drawing;

namespace SoltaRix.ViewModels.Services.Visualizer
{
    public interface IRenderVisulizerOptionSvc
    {
        void OpenPreview(int key);

        void AddPreview(Dictionary<int, int> keys, VisualPreviewEnum splitType);

        void RemoveOnePreview(int devKey, int winKey);

        void UpdateViewToDev(int devKey, int winKey);

        void SetEmptyViewToVideo(int devKey, int winKey);

        Rectangle GetFirstContainerRect(int devKey);

        void CloseDesktopDetect(int devKey);

        /// <summary>
        /// Fills the caller's list of crop rectangles through ref, using the scale factors and a
        /// points string.
        /// </summary>
        void OpenSetDesktopDetect(int devKey, double scaleX, double scaleY, string points, ref List<MRectR> mRectRs);

        VisualizerModel CreateVisualizer(bool isVideo);

        void SaveImage(int devKey, string path);
    }
}
