namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// M键可设置的类型
    /// </summary>
    public enum MButtonActionType
    {
        /// <summary>
        /// Capture is zero, so it is the default action for the M key.
        /// </summary>
        Capture,
        Record
    }; 
}
