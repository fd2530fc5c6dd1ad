using System;
using System.Collections.Generic;
using SoltaRix.Helpers;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Models.Services;
using SoltaRix.ViewModels.Services.Visualizer;
using Xunit;

namespace SoltaRix.Tests
{
    public class VisualizerTests
    {
        /// <summary>
        /// SDL2 render service: the detected desktop "x1,y1,...,x4,y4" becomes one rectangle of four corners in picture pixels.
        /// </summary>
        [Fact]
        public void DesktopDetectLocationBecomesOneRectangle()
        {
            var svc = new SDL2RenderVisualizerSvc();
            var rects = new List<MRectR>();

            svc.OpenSetDesktopDetect(0, 0.5, 0.5, "10,20,110,20,110,220,10,220", ref rects);

            var rect = Assert.Single(rects);
            Assert.Equal(0, rect.Angle);
            Assert.Equal(new[] { 10, 110, 110, 10 }, Array.ConvertAll(rect.Points, p => p.X));
            Assert.Equal(new[] { 20, 20, 220, 220 }, Array.ConvertAll(rect.Points, p => p.Y));
        }

        /// <summary>
        /// A location with fewer than four corners, or none, leaves the caller's rectangles as they were.
        /// </summary>
        [Theory]
        [InlineData("10,20,110,20,110,220")]
        [InlineData(null)]
        public void IncompleteDesktopDetectLocationIsIgnored(string location)
        {
            var svc = new SDL2RenderVisualizerSvc();
            var rects = new List<MRectR>();

            svc.OpenSetDesktopDetect(0, 1, 1, location, ref rects);

            Assert.Empty(rects);
        }

        /// <summary>
        /// J26: the manual crop's corners turn with the picture (the capture's CroppingModel.Rotate): in a 200x100 picture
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

            crop.Rotate(90, 200, 100);

            Assert.Equal(new[] { 80.0, 10, 80, 190, 10, 190, 10, 10 }, new[] { crop.LeftTopPointX, crop.LeftTopPointY,
                crop.RightTopPointX, crop.RightTopPointY, crop.RightBottomPointX, crop.RightBottomPointY, crop.LeftBottomPointX, crop.LeftBottomPointY });
        }
    }
}
