/*
 * Event-style handler: a sender plus ProgressEventArgs, as in the usual .NET event pattern.
 */
namespace SoltaRix.Helpers
{
    public delegate void IOProgressHandler(object sender, ProgressEventArgs args);
}
