// Stand-in for the vendor's PreViewControl.SDLRenderSvc SDL2 preview renderer: written from SoltaRix's callers.
// It is a plain stand-in, as a renderer is not rebuilt: it renders nothing and SDL2_SaveImage writes no file.
// It keeps what it is told per key (views, split, desktop-detect outline); the geometry getters return empty
// rectangles, a zero offset and angle, and no flip (SoltaRix has no call that sets them), since nothing is drawn.
// SoltaRix ships with the image render mode.
using System.Collections.Generic;
using System.Drawing;
using SDL2;
using SDL2_CS;

namespace PreViewControl
{
    /// <summary>
    /// Shows camera pictures in SDL2 windows, one per view.
    /// </summary>
    public static class SDLRenderSvc
    {
        #region Fields

        private static readonly object locker = new object();

        /// <summary>
        /// The device shown in each view, by view key; -1 when the view shows nothing.
        /// </summary>
        private static readonly Dictionary<int, int> views = new Dictionary<int, int>();

        /// <summary>
        /// The desktop-detect outline drawn over each device's picture.
        /// </summary>
        private static readonly Dictionary<int, SDL.SDL_Point[]> desktopOutlines = new Dictionary<int, SDL.SDL_Point[]>();

        private static ScreenSplitType splitType;

        #endregion

        #region Views

        /// <summary>
        /// Shows the devices (by view key) split as given.
        /// </summary>
        public static void SDL2_AddPreview(Dictionary<int, int> keys, ScreenSplitType split)
        {
            lock (locker)
            {
                splitType = split;
                foreach (var pair in keys)
                {
                    views[pair.Key] = pair.Value;
                }
            }
        }

        /// <summary>
        /// Removes one view.
        /// </summary>
        public static void SDL2_RemoveOnePreView(int devKey, int winKey)
        {
            lock (locker)
            {
                views.Remove(winKey);
            }
        }

        /// <summary>
        /// Shows the device in the view.
        /// </summary>
        public static void SDL2_UpdateViewToDev(int devKey, int winKey)
        {
            lock (locker)
            {
                views[winKey] = devKey;
            }
        }

        /// <summary>
        /// Leaves the view empty.
        /// </summary>
        public static void SDL2_SetEmptyViewToVideo(int devKey, int winKey)
        {
            lock (locker)
            {
                views[winKey] = -1;
            }
        }

        /// <summary>
        /// Fits the views to their window's new size: nothing to do, as nothing is drawn.
        /// </summary>
        public static void SDL2_WindowResize()
        {
        }

        #endregion

        #region Desktop detect

        /// <summary>
        /// Draws the desktop-detect outline over the device's picture.
        /// </summary>
        public static void SDL2_OpenSetDesktopDetect(int devKey, SDL.SDL_Point[] points)
        {
            lock (locker)
            {
                desktopOutlines[devKey] = points;
            }
        }

        /// <summary>
        /// Removes the desktop-detect outline.
        /// </summary>
        public static void SDL2_CloseDesktopDetect(int devKey)
        {
            lock (locker)
            {
                desktopOutlines.Remove(devKey);
            }
        }

        #endregion

        #region Geometry

        /// <summary>
        /// The first view's container of the device: empty, as nothing is drawn.
        /// </summary>
        public static Rectangle GetFirstContainerRect(int devKey)
        {
            return Rectangle.Empty;
        }

        /// <summary>
        /// Where the device's picture is drawn: empty, as nothing is drawn.
        /// </summary>
        public static Rectangle GetRenderRect(int devKey)
        {
            return Rectangle.Empty;
        }

        /// <summary>
        /// Where a picture of width x height would be drawn in the device's first view: empty, as nothing is drawn.
        /// </summary>
        public static Rectangle GetFirstDstRect(int devKey, int width, int height)
        {
            return Rectangle.Empty;
        }

        /// <summary>
        /// The device picture's pan offset: zero, as no caller pans the SDL2 picture.
        /// </summary>
        public static System.Windows.Point GetCurrentOffsetByKey(int devKey)
        {
            return new System.Windows.Point(0, 0);
        }

        /// <summary>
        /// The device picture's rotation in degrees: 0, as no caller rotates the SDL2 picture.
        /// </summary>
        public static double GetCurrentAngleByKey(int devKey)
        {
            return 0;
        }

        /// <summary>
        /// The device picture's mirroring: none, as no caller mirrors the SDL2 picture.
        /// </summary>
        public static SDL.SDL_RendererFlip GetCurrentFlipByKey(int devKey)
        {
            return SDL.SDL_RendererFlip.SDL_FLIP_NONE;
        }

        #endregion

        #region Save

        /// <summary>
        /// Saves the device's rendered picture: writes nothing, as nothing is rendered.
        /// </summary>
        public static void SDL2_SaveImage(int devKey, string path)
        {
        }

        #endregion
    }
}
