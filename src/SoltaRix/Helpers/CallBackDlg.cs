/*
 * Declares callback signatures for device discovery, which report an id with either a name pointer
 * or a StringBuilder buffer, and for frames delivered as a raw pointer with width, height and
 * size.
 */
using System;
using System.Text;

namespace SoltaRix.Helpers
{
    public delegate void BackDeviceDiscovered(int nCamID, IntPtr pszDeviceName);

    public delegate void CallBackDeviceDiscovered(int Id, StringBuilder DeviceName);


    public delegate bool FrameReceivedHandle(IntPtr src, int width, int height, int size);


    public delegate bool CallBackPreviewImage2(IntPtr data, int width, int height, int size);

    public delegate bool FrameReceiceHandle2(IntPtr src, int width, int height, int size, IntPtr pParameter);
}
