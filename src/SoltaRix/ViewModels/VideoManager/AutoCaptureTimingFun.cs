namespace SoltaRix.ViewModels.VideoManager
{
    /// <summary>
    /// The auto capture timing fun.
    /// </summary>
    /// <param name="cur">当前数值.</param>
    /// <param name="total">最终数值.</param>
    public delegate void AutoCaptureTimingFun(int cur, int total);
}
