/*
 * Callback signature taking an integer result and a function name string, returning int.
 */
namespace RecordVideoDemo.Helper
{
    public delegate int CaptureDeskReturn(int ReturnValue, string ReturnFuncName);
}
