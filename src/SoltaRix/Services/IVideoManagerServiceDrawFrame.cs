/*
 * Contract for rendering raw frame buffers. InitFrame and DrawFrame take a FrameModel with width,
 * height and byte size, while DrawImage returns an ImageSource read from an unmanaged pointer.
 */
using SoltaRix.Models.VideoManager;
using System;
using System.Windows.Media;

namespace SoltaRix.Services
{
    public interface IVideoManagerServiceDrawFrame
    {
        bool InitFrame(int width, int height, int size, FrameModel model);
        void DrawFrame(IntPtr src, int width, int height, int size, FrameModel model);
        ImageSource DrawImage(IntPtr src, int width, int height, int size);
    }
}
