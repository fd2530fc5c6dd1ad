/*
 * Implements the render-option interface by forwarding preview, view-to-device mapping,
 * empty-view, container-rectangle, desktop-detection and image-saving calls to the static
 * SDLRenderSvc. OpenPreview, OpenSetDesktopDetect and CreateVisualizer also do work of their own.
 * OpenPreview wraps one device key in a single-entry map, and OpenSetDesktopDetect turns a
 * comma-separated corner string into a scaled SDL outline plus unscaled corners returned by
 * reference. CreateVisualizer picks the model type from its flag.
 */
namespace SoltaRix.ViewModels.Services.Visualizer
{
    #region using
    using SoltaRix.Enums.VP;
    using SoltaRix.ViewModels.Services.Visualizer;
    using PreViewControl;
    using SDL2;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Input;

    /// <summary>
    /// Defines the <see cref="SDL2RenderVisualizerSvc" />
    /// </summary>
    public class SDL2RenderVisualizerSvc : IRenderVisulizerOptionSvc
    {
        /// <summary>
        /// The OpenPreview
        /// </summary>
        /// <param name="key">The key<see cref="int"/></param>
        public void OpenPreview(int key)
        {
            // The only map entry pairs 0 with the device key, and split type 0 is passed.
            // InvalidateRequerySuggested then makes WPF re-evaluate command CanExecute states
            // after the preview is added.
            Dictionary<int, int> keys = new Dictionary<int, int>();
            keys[0] = key;
            SDLRenderSvc.SDL2_AddPreview(keys, (SDL2_CS.ScreenSplitType)0);
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// The AddPreview
        /// </summary>
        /// <param name="keys">The keys<see cref="Dictionary{int, int}"/></param>
        /// <param name="splitType">The splitType<see cref="VisualPreviewEnum"/></param>
        public void AddPreview(Dictionary<int, int> keys, VisualPreviewEnum splitType)
        {
            // The cast keeps the numeric value, so VisualPreviewEnum members must share their
            // numbers with SDL2_CS.ScreenSplitType.
            SDLRenderSvc.SDL2_AddPreview(keys, (SDL2_CS.ScreenSplitType)splitType);
        }

        /// <summary>
        /// The RemoveOnePreview
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        /// <param name="winKey">The winKey<see cref="int"/></param>
        public void RemoveOnePreview(int devKey, int winKey)
        {
            SDLRenderSvc.SDL2_RemoveOnePreView(devKey, winKey);
        }

        /// <summary>
        /// The UpdateViewToDev
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        /// <param name="winKey">The winKey<see cref="int"/></param>
        public void UpdateViewToDev(int devKey, int winKey)
        {
            SDLRenderSvc.SDL2_UpdateViewToDev(devKey, winKey);
        }

        /// <summary>
        /// The SetEmptyViewToVideo
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        /// <param name="winKey">The winKey<see cref="int"/></param>
        public void SetEmptyViewToVideo(int devKey, int winKey)
        {
            SDLRenderSvc.SDL2_SetEmptyViewToVideo(devKey, winKey);
        }

        public Rectangle GetFirstContainerRect(int devKey)
        {
           return SDLRenderSvc.GetFirstContainerRect(devKey);
        }

        /// <summary>
        /// The CloseDesktopDetect
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        public void CloseDesktopDetect(int devKey)
        {
            // Clears the outline for this device in the SDL service; any corner list a caller got
            // from OpenSetDesktopDetect is not touched here.
            SDLRenderSvc.SDL2_CloseDesktopDetect(devKey);
        }

        /// <summary>
        /// The OpenSetDesktopDetect
        /// </summary>
        /// <param name="devKey">The devKey<see cref="int"/></param>
        /// <param name="sx">The sx<see cref="double"/></param>
        /// <param name="sy">The sy<see cref="double"/></param>
        /// <param name="strLocation">The strLocation<see cref="string"/></param>
        /// <param name="mRectRs">The mRectRs<see cref="List{MRectR}"/></param>
        public void OpenSetDesktopDetect(int devKey, double sx, double sy, string strLocation, ref List<Helpers.CmImage.MRectR> mRectRs)
        {
            // A null or empty string, or fewer than eight comma-separated fields, leaves mRectRs
            // untouched and draws nothing. Fields after the eighth are ignored.
            if (!string.IsNullOrEmpty(strLocation))
            {
                string[] arr = strLocation.Split(new char[] { ',' });
                if (arr != null && arr.Count() >= 8)
                {
                    // The fields are x,y pairs for the top-left, top-right, bottom-right and
                    // bottom-left corners. A field that fails TryParse leaves its coordinate at 0;
                    // for example, "a" in the first field puts the top-left at x 0.
                    int x1 = 0;
                    int y1 = 0;
                    int x2 = 0;
                    int y2 = 0;
                    int x3 = 0;
                    int y3 = 0;
                    int x4 = 0;
                    int y4 = 0;

                    // 0.左上角 ，1.右上角，  2. 右下脚，3. 左下脚；
                    if (int.TryParse(arr[0], out x1))
                    {
                        x1 = int.Parse(arr[0]);
                    }

                    if (int.TryParse(arr[1], out y1))
                    {
                        y1 = int.Parse(arr[1]);
                    }

                    if (int.TryParse(arr[2], out x2))
                    {
                        x2 = int.Parse(arr[2]);
                    }

                    if (int.TryParse(arr[3], out y2))
                    {
                        y2 = int.Parse(arr[3]);
                    }

                    if (int.TryParse(arr[4], out x3))
                    {
                        x3 = int.Parse(arr[4]);
                    }

                    if (int.TryParse(arr[5], out y3))
                    {
                        y3 = int.Parse(arr[5]);
                    }

                    if (int.TryParse(arr[6], out x4))
                    {
                        x4 = int.Parse(arr[6]);
                    }

                    if (int.TryParse(arr[7], out y4))
                    {
                        y4 = int.Parse(arr[7]);
                    }

                    // The SDL outline is scaled by sx and sy, truncated toward zero, and has five
                    // points, repeating the first to close the loop. Example: corners 10,20 110,20
                    // 110,80 10,80 with sx 0.5 and sy 2 give (5,40) (55,40) (55,160) (5,160)
                    // (5,40), and 15 * 0.5 = 7.5 would become 7.
                    SDL.SDL_Point[] sDL_Point = new SDL.SDL_Point[5] {
                        new SDL.SDL_Point(){x = (int)(sx * x1) ,y = (int)(sy *  y1)},
                        new SDL.SDL_Point(){x = (int)(sx * x2) ,y = (int)(sy *  y2)},
                        new SDL.SDL_Point(){x = (int)(sx * x3) ,y = (int)(sy *  y3)},
                        new SDL.SDL_Point(){x = (int)(sx * x4) ,y = (int)(sy *  y4)},
                        new SDL.SDL_Point(){x = (int)(sx * x1) ,y = (int)(sy *  y1)},
                    };
                    SDLRenderSvc.SDL2_OpenSetDesktopDetect(devKey, sDL_Point);

                    // The returned rectangle holds the four unscaled corners with Angle 0, so
                    // callers get source coordinates while SDL draws scaled ones.
                    mRectRs = new List<Helpers.CmImage.MRectR>()
                    {
                        new Helpers.CmImage.MRectR()
                        {
                            Angle = 0,
                            Points = new Helpers.CmImage.MPoint[]
                            {
                                new Helpers.CmImage.MPoint(){X = x1,Y = y1},
                                new Helpers.CmImage.MPoint(){X = x2,Y = y2},
                                new Helpers.CmImage.MPoint(){X = x3,Y = y3},
                                new Helpers.CmImage.MPoint(){X = x4,Y = y4},
                            }
                        }
                    };
                }
            }
        }

        public Models.Visualizer.VisualizerModel CreateVisualizer(bool isVideo = false)
        {
            // Video visualizers get an SDL-rendered model and all others an image-rendered one;
            // each gets a fresh GUID string as its identifier.
            if (isVideo)
                return new Models.Visualizer.SDLRenderVisualModel(System.Guid.NewGuid().ToString());
            else
                return new Models.Visualizer.ImageRenderVisualModel(System.Guid.NewGuid().ToString());
        }

        #region Save Image
        public void SaveImage(int devKey,string path) 
        {
            // Saving goes to the SDL service directly with the device key and path, with no event
            // and no dispatcher hop.
            SDLRenderSvc.SDL2_SaveImage(devKey, path);
        }
        #endregion
    }
    #endregion
}
