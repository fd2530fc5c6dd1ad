using System;
using System.Collections.Generic;
using System.Reflection;
using MToolKit.MVVM.Framework;
using PreViewControl;
using SDL2;
using SoltaRix.EventHandlers.ToolBar;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Models.Services;
using SoltaRix.ViewModels.Services.ToolBar;
using SoltaRix.ViewModels.Services.Visualizer;
using Xunit;

namespace SoltaRix.Tests
{
    public class VisualizerTests
    {
        /// <summary>
        /// Desktop detection, SDL2 render setting: DesktopDetectSvcs hands the detection library's answer (a 1024-char
        /// buffer) to the render service. A buffer with no corners draws nothing; "x1,y1,...,x4,y4" draws a closed outline
        /// scaled to the view and keeps one rectangle of four corners in picture pixels.
        /// </summary>
        [Fact]
        public void DetectedDesktopIsOutlinedInTheView()
        {
            var svc = new SDL2RenderVisualizerSvc();
            var rects = new List<MRectR>();
            // The outlines are held in a static dictionary keyed by the first argument of
            // OpenSetDesktopDetect.
            var outlines = (Dictionary<int, SDL.SDL_Point[]>)typeof(SDLRenderSvc)
                .GetField("desktopOutlines", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            // A buffer of only NUL characters carries no corners.
            svc.OpenSetDesktopDetect(7, 0.5, 2, new string('\0', 1024), ref rects);
            Assert.Empty(rects);
            Assert.False(outlines.ContainsKey(7));

            // The answer is padded with NUL characters to the 1024-character buffer size.
            svc.OpenSetDesktopDetect(7, 0.5, 2, "10,20,110,20,110,220,10,220".PadRight(1024, '\0'), ref rects);

            var rect = Assert.Single(rects);
            // The kept rectangle stays in picture pixels, unscaled.
            Assert.Equal(new[] { "10,20", "110,20", "110,220", "10,220" }, Array.ConvertAll(rect.Points, p => p.X + "," + p.Y));
            // The x values are scaled by 0.5 and the y values by 2: (10,20) becomes (5,40) and
            // (110,220) becomes (55,440). The first point is repeated to close the outline.
            Assert.Equal(new[] { "5,40", "55,40", "55,440", "5,440", "5,40" }, Array.ConvertAll(outlines[7], p => p.x + "," + p.y));
            // Closing id 7 matters because the dictionary is static and would otherwise keep the
            // outline for later tests.
            SDLRenderSvc.SDL2_CloseDesktopDetect(7);
        }

        /// <summary>
        /// Magnifier: the tool bar's x2/x3/x4 button hands its CommandParameter text to ToolBarViewModelService.MagnifierScale,
        /// which publishes the lens scale the visualizer shows.
        /// </summary>
        [Fact]
        public void MagnifierButtonPublishesItsScale()
        {
            int scale = 0;
            Action<object, VideoMagnifierScaleEventArg> handler = (s, e) => scale = e.MagnifierScale;
            EventAggregator<VideoMagnifierScaleEventArg>.Instance.Event += handler;

            ToolBarViewModelService.MagnifierScale("3");

            // The handler is removed before the assert, so a failure does not leave it subscribed.
            EventAggregator<VideoMagnifierScaleEventArg>.Instance.Event -= handler;
            Assert.Equal(3, scale);
        }

        /// <summary>
        /// The manual crop's corners turn with the picture (the capture's CroppingModel.Rotate): in a 200x100 picture
        /// turned 90 degrees (now 100x200) each corner lands where its pixel went.
        /// </summary>
        [Fact]
        public void CropCornersTurnWithThePicture()
        {
            var crop = new ServiceCroppingNormalModel
            {
                LeftTopPointX = 10, LeftTopPointY = 20, RightTopPointX = 190, RightTopPointY = 20,
                RightBottomPointX = 190, RightBottomPointY = 90, LeftBottomPointX = 10, LeftBottomPointY = 90
            };

            // Turning 90 degrees sends (x, y) to (100 - y, x), where 100 is the old height. For
            // example, (10,20) becomes (80,10) and (190,90) becomes (10,190).
            crop.Rotate(90, 200, 100);

            Assert.Equal(new[] { 80.0, 10, 80, 190, 10, 190, 10, 10 }, new[] { crop.LeftTopPointX, crop.LeftTopPointY,
                crop.RightTopPointX, crop.RightTopPointY, crop.RightBottomPointX, crop.RightBottomPointY, crop.LeftBottomPointX, crop.LeftBottomPointY });
        }
    }
}
