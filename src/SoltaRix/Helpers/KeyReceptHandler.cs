/*
 * Same shape as AutoCaptureHandler: one int state in, a bool out.
 */
namespace SoltaRix.Helpers
{
    public delegate bool KeyReceptHandler(int state);
}
