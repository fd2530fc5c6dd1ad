using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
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
        [InlineData("")]
        [InlineData(null)]
        public void IncompleteDesktopDetectLocationIsIgnored(string location)
        {
            var svc = new SDL2RenderVisualizerSvc();
            var rects = new List<MRectR>();

            svc.OpenSetDesktopDetect(0, 1, 1, location, ref rects);

            Assert.Empty(rects);
        }

        /// <summary>
        /// The rectangles handed to the CmImage library marshal as 100 rectangles of four points and an angle, then a count.
        /// </summary>
        [Fact]
        public void RectangleArrayMarshalsForCmImage()
        {
            var array = new MRectRArray { m_rectR = new MRectR[100], m_nCount = 1 };
            for (int i = 0; i < array.m_rectR.Length; i++)
            {
                array.m_rectR[i].Points = new MPoint[4];
            }
            array.m_rectR[0].Points[2] = new MPoint { X = 640, Y = 480 };
            array.m_rectR[0].Angle = 90;

            Assert.Equal(100 * (4 * 8 + 4) + 4, Marshal.SizeOf(typeof(MRectRArray)));
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MRectRArray)));
            try
            {
                Marshal.StructureToPtr(array, ptr, false);
                var back = (MRectRArray)Marshal.PtrToStructure(ptr, typeof(MRectRArray));
                Assert.Equal(1, back.m_nCount);
                Assert.Equal(640, back.m_rectR[0].Points[2].X);
                Assert.Equal(480, back.m_rectR[0].Points[2].Y);
                Assert.Equal(90f, back.m_rectR[0].Angle);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    

        /// <summary>
        /// J26: the manual crop's corners turn with the picture (the capture's CroppingModel.Rotate): a 200x100 picture turned
        /// 90 degrees becomes 100x200 and its corners move clockwise, landing on whole pixels.
        /// </summary>
        [Theory]
        [InlineData(90, 0, 0, 100, 0)]
        [InlineData(90, 200, 100, 0, 200)]
        [InlineData(180, 0, 0, 200, 100)]
        [InlineData(270, 0, 0, 0, 200)]
        [InlineData(0, 50, 20, 50, 20)]
        public void PointTurnsWithThePicture(double angle, double x, double y, double expectedX, double expectedY)
        {
            var crop = new ServiceCroppingNormalModel { LeftTopPointX = x, LeftTopPointY = y };

            crop.Rotate(angle, 200, 100);

            Assert.Equal(expectedX, crop.LeftTopPointX);
            Assert.Equal(expectedY, crop.LeftTopPointY);
        }

        /// <summary>
        /// A crop rectangle whose corners lie within 10 px of each other counts as empty; one corner outside the preview counts as out of bounds.
        /// </summary>
        [Fact]
        public void CropRectangleLimits()
        {
            var tiny = new MRectR { Points = new[] { new MPoint { X = 5, Y = 5 }, new MPoint { X = 8, Y = 5 }, new MPoint { X = 8, Y = 8 }, new MPoint { X = 5, Y = 8 } } };
            var page = new MRectR { Points = new[] { new MPoint { X = 0, Y = 0 }, new MPoint { X = 700, Y = 0 }, new MPoint { X = 700, Y = 500 }, new MPoint { X = 0, Y = 500 } } };

            Assert.True(PointHelper.IsMoreMin(tiny));
            Assert.False(PointHelper.IsMoreMin(page));
            Assert.True(PointHelper.IsMoreMax(page, 1, 640, 480));
            Assert.False(PointHelper.IsMoreMax(page, 0, 640, 480));
        }
    }
}
