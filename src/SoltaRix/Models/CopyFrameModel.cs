/*
 * Plain field holder for one frame: its data size, width, height and a raw data pointer.
 */
using System;

namespace SoltaRix.Models
{
    public class CopyFrameModel
    {
        public int DataSize;
        public int Width;
        public int Height;
        public IntPtr Data;
    }
}
