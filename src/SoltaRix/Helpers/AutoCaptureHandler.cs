/*
 * Callback shape: one int state in, a bool result out.
 */
namespace SoltaRix.Helpers
{
    public delegate bool AutoCaptureHandler(int state);
}
