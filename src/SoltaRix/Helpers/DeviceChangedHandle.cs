/*
 * Callback with an int type code and the device name in a StringBuilder buffer.
 */
using System.Text;

namespace SoltaRix.Helpers
{
    public delegate bool DeviceChangedHandle(int type, StringBuilder DeviceName);
}
