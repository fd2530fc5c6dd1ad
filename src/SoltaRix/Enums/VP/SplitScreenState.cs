namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// Split screen mode
    /// </summary>
    public enum SplitScreenHVState
    {
        /// <summary>
        /// Horizontal is zero. Member names are their ToString text, including the lowercase
        /// vertical.
        /// </summary>
        Horizontal,
        vertical
    }; 
}
