namespace SoltaRix.Enums.VP
{
    /// <summary>
    /// Visualizer Capture Type
    /// </summary>
    public enum CaptureType
    {
        /// <summary>
        /// Usually Capture
        /// </summary>
        Normal,
        /// <summary>
        /// Stop Motion
        /// </summary>
        StopMotion,
        /// <summary>
        /// Capture Selected Area
        /// </summary>
        AeraCapture,
        /// <summary>
        /// Record
        /// </summary>
        Record,
        /// <summary>
        /// Clip Screen
        /// </summary>
        CropScreen,
        /// <summary>
        /// Interfac Capture
        /// </summary>
        UICapture,
        /// <summary>
        /// Detect Desktop
        /// </summary>
        DesktopDetect,        
        /// <summary>
        /// Delay HandWriting Picture
        /// </summary>
        ManualDetect,
        /// <summary>
        /// Magic Writing
        /// </summary>
        MagicWriting,
        /// <summary>
        /// TwoFingerZoon
        /// </summary>
        TwoFingerZoom,
        /// <summary>
        /// Members have no explicit values, so ordinals follow declaration order. Inserting a
        /// member shifts the number of every later one, including Picture and VCOM.
        /// </summary>
        Picture,
        VCOM
    }; 
}
