namespace SoltaRix.VisualizerTool.Enums
{
    /// <summary>
    /// AP is 0 and STA is 1, by declaration order.
    /// </summary>
    public enum WifiMode
    {
        /// <summary>
        /// AP模式
        /// </summary>
        AP,

        /// <summary>
        /// STA模式
        /// </summary>
        STA
    }
}
