namespace SoltaRix.ViewModels.Services.Visualizer
{
    #region using System
    using System.Linq;
    using MToolKit.MVVM.Framework;

    /// <summary>
    /// Defines the <see cref="ImageRenderVisualizerSvc" />
    /// </summary>
    public class ImageRenderVisualizerSvc : IRenderVisulizerOptionSvc
    {
        /// <summary>
        /// The OpenPreview
        /// </summary>
        /// <param name="key">The key<see cref="int"/></param>
        public void OpenPreview(int key)
        {
        }

        /// <summary>
        /// The AddPreview
        /// </summary>
        /// <param name="keys">The keys<see cref="Dictionary{int, int}"/></param>
        /// <param name="splitType">The splitType<see cref="Enums.VP.VisualPreviewEnum"/></param>
        public void AddPreview(System.Collections.Generic.Dictionary<int, int> keys, Enums.VP.VisualPreviewEnum splitType)
        {
        }

        /// <summary>
        /// The RemoveOnePreview
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        /// <param name="winKey">The winKey<see cref="int"/></param>
        public void RemoveOnePreview(int devKey, int winKey)
        {
        }

        /// <summary>
        /// The UpdateViewToDev
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        /// <param name="winKey">The winKey<see cref="int"/></param>
        public void UpdateViewToDev(int devKey, int winKey)
        {
        }

        /// <summary>
        /// The SetViewOpmation
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        public void SetViewOpmation(int devKey)
        {
        }

        /// <summary>
        /// The SetEmptyViewToVideo
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        /// <param name="winKey">The winKey<see cref="int"/></param>
        public void SetEmptyViewToVideo(int devKey, int winKey)
        {
        }
        /// <summary>
        /// devKey is ignored. The rectangle always starts at 0,0 and spans the main window, with
        /// fractional sizes cut off (a width of 1279.6 gives 1279). Reading MainWindow requires the
        /// UI thread.
        /// </summary>
        public System.Drawing.Rectangle GetFirstContainerRect(int devKey)
        {
            return new System.Drawing.Rectangle(0, 0, (int)System.Windows.Application.Current.MainWindow.ActualWidth, (int)System.Windows.Application.Current.MainWindow.ActualHeight);
        }

        /// <summary>
        /// The CloseDesktopDetect
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        public void CloseDesktopDetect(int devKey)
        {
            // A null outline clears the detection frame on every matching video cell.
            SetDesktopDetectPoints(devKey, null);
        }

        /// <summary>
        /// The OpenSetDesktopDetect
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        /// <param name="scaleX">The scaleX<see cref="double"/></param>
        /// <param name="scaleY">The scaleY<see cref="double"/></param>
        /// <param name="points">The points<see cref="string"/></param>
        /// <param name="mRectRs">The mRectRs<see cref="List{MRectR}"/></param>
        public void OpenSetDesktopDetect(int devKey, double scaleX, double scaleY, string points, ref System.Collections.Generic.List<Helpers.CmImage.MRectR> mRectRs)
        {
            // Expects eight comma-separated integers, x then y for each corner, e.g.
            // "10,20,110,20,110,80,10,80". A null or shorter string returns without changing
            // mRectRs or the view.
            string[] arr = (points ?? string.Empty).Split(',');
            if (arr.Length < 8)
            {
                return;
            }
            // 0.左上角 ，1.右上角，  2. 右下脚，3. 左下脚；预览画面的像素坐标，格内的检测框与画面同样缩放
            Helpers.CmImage.MPoint[] corners = new Helpers.CmImage.MPoint[4];
            for (int i = 0; i < 4; i++)
            {
                int x, y;
                // Entries that do not parse become 0, and values after the eighth are ignored.
                int.TryParse(arr[2 * i], out x);
                int.TryParse(arr[2 * i + 1], out y);
                corners[i] = new Helpers.CmImage.MPoint(x, y);
            }
            // mRectRs is replaced by a single unrotated rectangle in preview pixels. scaleX and
            // scaleY are not applied here.
            mRectRs = new System.Collections.Generic.List<Helpers.CmImage.MRectR>() { new Helpers.CmImage.MRectR() { Angle = 0, Points = corners } };
            System.Windows.Media.PointCollection outline = new System.Windows.Media.PointCollection(corners.Select(p => new System.Windows.Point(p.X, p.Y)));
            // Frozen so that the UI thread can use a collection that was built on the caller's
            // thread.
            outline.Freeze();
            SetDesktopDetectPoints(devKey, outline);
        }

        /// <summary>
        /// 在设备 devKey 的格上画出(points 为空时清除)桌面检测框
        /// </summary>
        private void SetDesktopDetectPoints(int devKey, System.Windows.Media.PointCollection points)
        {
            // Queued asynchronously, so the view changes after this method returns. Calls made one
            // after another apply in the same order.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                foreach (var item in ViewModelLocator.GetInstance().VisualizerViewModel.VisualizerModels.SelectMany(o => o.SubItems).Where(o => o.IsVideoModel && o.Key == devKey))
                {
                    item.DesktopDetectPoints = points;
                }
            }));
        }

        public Models.Visualizer.VisualizerModel CreateVisualizer(bool isVideo = false)
        {
            // isVideo is ignored. Every call returns an image-render model keyed by a new GUID.
            return new Models.Visualizer.ImageRenderVisualModel(System.Guid.NewGuid().ToString());
        }

        #region Save Image
        public void SaveImage(int devKey, string path)
        {
            // Blocks until the subscribers have run on the UI thread, so the save request has been
            // published before this method returns.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                EventHandlers.VisualizerPanel.SaveImageStrokesEventArg args = new EventHandlers.VisualizerPanel.SaveImageStrokesEventArg();
                args.Path = path;
                EventAggregator<EventHandlers.VisualizerPanel.SaveImageStrokesEventArg>.Instance.Publish(null, args);
            });
        }
        #endregion
    }
    #endregion
}
