/*
 * Per-device view operations for a rendering surface, each keyed by an integer device key:
 * rotation, mirroring, flipping, zoom, offset, crop rectangle and reset queries. Zoom and offset
 * take their current values by ref, so an implementation can update them in place.
 */
namespace SoltaRix.Models.Visualizer
{
    using System.Windows.Media;
    using SoltaRix.Enums.VP;
    using System.Drawing;

    public interface IRenderVisualizer
    {
        void SetAngle(int devKey, int angle);

        void Mirror(int devKey);

        void Flip(int devKey);

        void RefreshView(ImageSource imageSource);

        /// <summary>
        /// Returns a double and can also rewrite the caller's currentScale through ref.
        /// </summary>
        double SoftZoom(int type, int devKey, ref double currentScale);

        Rectangle GetVideoRect(int devKey, double orignalWidth, double orignalHeight);

        void OffsetView(bool isMain, ref double offsetX, ref double offsetY);

        void SetFreeZeen(ViewModels.VideoManager.MainDevice dv, int winKey, bool isFreeZeen);

        void SetViewOrignal(int devKey, bool isOrignal);

        void ResetLocaltionByKey(int devKey);

        void SetViewOpmation(int devKey);

        P4WRateEnum GetCurrentAngleByKey(int devKey);

        void SetScaleByAnyCenter(int devKey, double centerX, double centerY, double scaleValue);
    }
}
